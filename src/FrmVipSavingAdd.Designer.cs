namespace PubVIP
{
    partial class FrmVipSavingAdd
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVipSavingAdd));
            this.pnlTitle = new PanelFrameTitleEx(this.components);
            this.groupBoxEx1 = new GroupBoxEx(this.components);
            this.btnGetIC = new ButtonEx(this.components);
            this.ucbPayWay = new UCCombList();
            this.nudGivAcc = new NumericUpDownEx(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.txtVipNoSel = new TextBoxEx(this.components);
            this.txtMemo = new TextBoxEx(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.nudCheckAmt = new NumericUpDownEx(this.components);
            this.ckbGivCheck = new CheckBoxEx(this.components);
            this.nudGivAmt = new NumericUpDownEx(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.nudPayAmt = new NumericUpDownEx(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.nudAddAmt = new NumericUpDownEx(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnQuery = new ButtonEx(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnAdd = new ButtonEx(this.components);
            this.btnEsc = new ButtonEx(this.components);
            this.groupBoxEx2 = new GroupBoxEx(this.components);
            this.dgvVipDis = new DataGridViewEx();
            this.nudAccIntegral = new NumericUpDownEx(this.components);
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.nudRedAmount = new NumericUpDownEx(this.components);
            this.txtMobile = new TextBoxEx(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.txtSocial = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtVipName = new TextBoxEx(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.ucbStatus = new UCCombList();
            this.label10 = new System.Windows.Forms.Label();
            this.txtVipFlow = new TextBoxEx(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.txtVipNo = new TextBoxEx(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.btnPrint = new ButtonEx(this.components);
            this.groupBoxEx3 = new GroupBoxEx(this.components);
            this.ucbVipType = new UCCombList();
            this.label14 = new System.Windows.Forms.Label();
            this.tlTitle = new ToolStripEx(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBoxEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGivAcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGivAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPayAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddAmt)).BeginInit();
            this.groupBoxEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAccIntegral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedAmount)).BeginInit();
            this.groupBoxEx3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.pnlTitle.BorderButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlTitle.ForeColor = System.Drawing.Color.White;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlTitle.Size = new System.Drawing.Size(733, 27);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.Text = "储值卡充值";
            this.pnlTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlTitle.Visible = false;
            // 
            // groupBoxEx1
            // 
            this.groupBoxEx1.Controls.Add(this.btnGetIC);
            this.groupBoxEx1.Controls.Add(this.ucbPayWay);
            this.groupBoxEx1.Controls.Add(this.nudGivAcc);
            this.groupBoxEx1.Controls.Add(this.label6);
            this.groupBoxEx1.Controls.Add(this.txtVipNoSel);
            this.groupBoxEx1.Controls.Add(this.txtMemo);
            this.groupBoxEx1.Controls.Add(this.label7);
            this.groupBoxEx1.Controls.Add(this.nudCheckAmt);
            this.groupBoxEx1.Controls.Add(this.ckbGivCheck);
            this.groupBoxEx1.Controls.Add(this.nudGivAmt);
            this.groupBoxEx1.Controls.Add(this.label5);
            this.groupBoxEx1.Controls.Add(this.nudPayAmt);
            this.groupBoxEx1.Controls.Add(this.label4);
            this.groupBoxEx1.Controls.Add(this.nudAddAmt);
            this.groupBoxEx1.Controls.Add(this.label3);
            this.groupBoxEx1.Controls.Add(this.label2);
            this.groupBoxEx1.Controls.Add(this.btnQuery);
            this.groupBoxEx1.Controls.Add(this.label1);
            this.groupBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEx1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxEx1.Location = new System.Drawing.Point(0, 82);
            this.groupBoxEx1.Name = "groupBoxEx1";
            this.groupBoxEx1.Size = new System.Drawing.Size(733, 168);
            this.groupBoxEx1.TabIndex = 1;
            this.groupBoxEx1.TabStop = false;
            this.groupBoxEx1.Text = "充值条件";
            // 
            // btnGetIC
            // 
            this.btnGetIC.ForeColor = System.Drawing.Color.Transparent;
            this.btnGetIC.Location = new System.Drawing.Point(528, 16);
            this.btnGetIC.Name = "btnGetIC";
            this.btnGetIC.Size = new System.Drawing.Size(80, 31);
            this.btnGetIC.TabIndex = 17;
            this.btnGetIC.Text = "读IC(&F2)";
            this.btnGetIC.UseVisualStyleBackColor = true;
            this.btnGetIC.Visible = false;
            this.btnGetIC.Click += new System.EventHandler(this.btnGetIC_Click);
            // 
            // ucbPayWay
            // 
            this.ucbPayWay.CombFlag = CombListFlag.VipType;
            this.ucbPayWay.CtlWidth = 149;
            this.ucbPayWay.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ucbPayWay.HashTableData = null;
            this.ucbPayWay.Id = null;
            this.ucbPayWay.isEnable = true;
            this.ucbPayWay.Location = new System.Drawing.Point(538, 55);
            this.ucbPayWay.Name = "ucbPayWay";
            this.ucbPayWay.Size = new System.Drawing.Size(149, 26);
            this.ucbPayWay.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbPayWay.TabIndex = 5;
            this.ucbPayWay.TextType = 0;
            this.ucbPayWay.Value = "";
            // 
            // nudGivAcc
            // 
            this.nudGivAcc.DecimalPlaces = 2;
            this.nudGivAcc.Enabled = false;
            this.nudGivAcc.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudGivAcc.Location = new System.Drawing.Point(317, 94);
            this.nudGivAcc.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudGivAcc.Name = "nudGivAcc";
            this.nudGivAcc.Size = new System.Drawing.Size(124, 26);
            this.nudGivAcc.TabIndex = 7;
            this.nudGivAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(234, 98);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 16;
            this.label6.Text = "赠送积分：";
            // 
            // txtVipNoSel
            // 
            this.txtVipNoSel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNoSel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipNoSel.Location = new System.Drawing.Point(95, 19);
            this.txtVipNoSel.Name = "txtVipNoSel";
            this.txtVipNoSel.Size = new System.Drawing.Size(422, 26);
            this.txtVipNoSel.TabIndex = 1;
            this.txtVipNoSel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVipNoSel_KeyPress);
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMemo.Location = new System.Drawing.Point(95, 129);
            this.txtMemo.MaxLength = 35;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(603, 26);
            this.txtMemo.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(9, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "备    注：";
            // 
            // nudCheckAmt
            // 
            this.nudCheckAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudCheckAmt.DecimalPlaces = 2;
            this.nudCheckAmt.Enabled = false;
            this.nudCheckAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudCheckAmt.Location = new System.Drawing.Point(602, 96);
            this.nudCheckAmt.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudCheckAmt.Name = "nudCheckAmt";
            this.nudCheckAmt.Size = new System.Drawing.Size(96, 26);
            this.nudCheckAmt.TabIndex = 9;
            this.nudCheckAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudCheckAmt.Visible = false;
            // 
            // ckbGivCheck
            // 
            this.ckbGivCheck.AutoSize = true;
            this.ckbGivCheck.BackColor = System.Drawing.Color.Transparent;
            this.ckbGivCheck.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckbGivCheck.Location = new System.Drawing.Point(450, 98);
            this.ckbGivCheck.Name = "ckbGivCheck";
            this.ckbGivCheck.Size = new System.Drawing.Size(275, 20);
            this.ckbGivCheck.TabIndex = 8;
            this.ckbGivCheck.Text = "赠送金额每日限付             元";
            this.ckbGivCheck.UseVisualStyleBackColor = false;
            this.ckbGivCheck.Visible = false;
            this.ckbGivCheck.CheckedChanged += new System.EventHandler(this.ckbGivCheck_CheckedChanged);
            // 
            // nudGivAmt
            // 
            this.nudGivAmt.DecimalPlaces = 2;
            this.nudGivAmt.Enabled = false;
            this.nudGivAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudGivAmt.Location = new System.Drawing.Point(95, 94);
            this.nudGivAmt.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudGivAmt.Name = "nudGivAmt";
            this.nudGivAmt.Size = new System.Drawing.Size(120, 26);
            this.nudGivAmt.TabIndex = 6;
            this.nudGivAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(9, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 9;
            this.label5.Text = "赠送金额：";
            // 
            // nudPayAmt
            // 
            this.nudPayAmt.DecimalPlaces = 2;
            this.nudPayAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudPayAmt.Location = new System.Drawing.Point(317, 55);
            this.nudPayAmt.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudPayAmt.Minimum = new decimal(new int[] {
            9999999,
            0,
            0,
            -2147483648});
            this.nudPayAmt.Name = "nudPayAmt";
            this.nudPayAmt.Size = new System.Drawing.Size(124, 26);
            this.nudPayAmt.TabIndex = 4;
            this.nudPayAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(234, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "实付金额：";
            // 
            // nudAddAmt
            // 
            this.nudAddAmt.DecimalPlaces = 2;
            this.nudAddAmt.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudAddAmt.Location = new System.Drawing.Point(95, 55);
            this.nudAddAmt.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudAddAmt.Minimum = new decimal(new int[] {
            9999999,
            0,
            0,
            -2147483648});
            this.nudAddAmt.Name = "nudAddAmt";
            this.nudAddAmt.Size = new System.Drawing.Size(123, 26);
            this.nudAddAmt.TabIndex = 3;
            this.nudAddAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudAddAmt.Leave += new System.EventHandler(this.nudAddAmt_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(9, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "充值金额：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(451, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "收款方式：";
            // 
            // btnQuery
            // 
            this.btnQuery.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnQuery.ForeColor = System.Drawing.Color.Transparent;
            this.btnQuery.Location = new System.Drawing.Point(623, 16);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(88, 31);
            this.btnQuery.TabIndex = 11;
            this.btnQuery.Text = "查询(&F1)";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Visible = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(9, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员卡号：";
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.ForeColor = System.Drawing.Color.Transparent;
            this.btnAdd.Location = new System.Drawing.Point(422, 496);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(88, 31);
            this.btnAdd.TabIndex = 12;
            this.btnAdd.Text = "充值(&F5)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEsc
            // 
            this.btnEsc.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEsc.ForeColor = System.Drawing.Color.Transparent;
            this.btnEsc.Location = new System.Drawing.Point(635, 496);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(88, 31);
            this.btnEsc.TabIndex = 13;
            this.btnEsc.Text = "退出(&Esc)";
            this.btnEsc.UseVisualStyleBackColor = true;
            this.btnEsc.Visible = false;
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // groupBoxEx2
            // 
            this.groupBoxEx2.Controls.Add(this.dgvVipDis);
            this.groupBoxEx2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEx2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxEx2.Location = new System.Drawing.Point(0, 250);
            this.groupBoxEx2.Name = "groupBoxEx2";
            this.groupBoxEx2.Size = new System.Drawing.Size(733, 212);
            this.groupBoxEx2.TabIndex = 2;
            this.groupBoxEx2.TabStop = false;
            this.groupBoxEx2.Text = "优惠方案";
            // 
            // dgvVipDis
            // 
            this.dgvVipDis.AllowPaging = false;
            this.dgvVipDis.AllowUserToAddRows = false;
            this.dgvVipDis.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dgvVipDis.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVipDis.BackgroundColor = System.Drawing.Color.White;
            this.dgvVipDis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(234)))), ((int)(((byte)(237)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVipDis.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVipDis.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVipDis.Direction = null;
            this.dgvVipDis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVipDis.DtSource = null;
            this.dgvVipDis.Editcolor = System.Drawing.Color.Snow;
            this.dgvVipDis.EnableHeadersVisualStyles = false;
            this.dgvVipDis.FooterVisible = false;
            this.dgvVipDis.IsDataLoading = false;
            this.dgvVipDis.IsDefaultCmdKey = false;
            this.dgvVipDis.ListColumn = ((System.Collections.Generic.List<object>)(resources.GetObject("dgvVipDis.ListColumn")));
            this.dgvVipDis.Location = new System.Drawing.Point(3, 22);
            this.dgvVipDis.Name = "dgvVipDis";
            this.dgvVipDis.PageCount = 0;
            this.dgvVipDis.PageIndex = 1;
            this.dgvVipDis.PageSize = 20;
            this.dgvVipDis.RowHeadersVisible = false;
            this.dgvVipDis.RowNoVisible = true;
            this.dgvVipDis.RowTemplate.Height = 23;
            this.dgvVipDis.Size = new System.Drawing.Size(727, 187);
            this.dgvVipDis.SortName = null;
            this.dgvVipDis.SummaryRowSpace = 0;
            this.dgvVipDis.TabIndex = 0;
            this.dgvVipDis.TotalCount = 0;
            this.dgvVipDis.UserKeyDowns = false;
            this.dgvVipDis.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVipDis_CellContentClick);
            // 
            // nudAccIntegral
            // 
            this.nudAccIntegral.DecimalPlaces = 2;
            this.nudAccIntegral.Enabled = false;
            this.nudAccIntegral.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudAccIntegral.Location = new System.Drawing.Point(324, 88);
            this.nudAccIntegral.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nudAccIntegral.Name = "nudAccIntegral";
            this.nudAccIntegral.Size = new System.Drawing.Size(158, 26);
            this.nudAccIntegral.TabIndex = 23;
            this.nudAccIntegral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label19.Location = new System.Drawing.Point(241, 92);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(88, 16);
            this.label19.TabIndex = 21;
            this.label19.Text = "积    分：";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.Location = new System.Drawing.Point(9, 92);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(88, 16);
            this.label16.TabIndex = 17;
            this.label16.Text = "卡 余 额：";
            // 
            // nudRedAmount
            // 
            this.nudRedAmount.DecimalPlaces = 2;
            this.nudRedAmount.Enabled = false;
            this.nudRedAmount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.nudRedAmount.Location = new System.Drawing.Point(95, 88);
            this.nudRedAmount.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nudRedAmount.Name = "nudRedAmount";
            this.nudRedAmount.Size = new System.Drawing.Size(143, 26);
            this.nudRedAmount.TabIndex = 16;
            this.nudRedAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtMobile
            // 
            this.txtMobile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile.Enabled = false;
            this.txtMobile.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMobile.Location = new System.Drawing.Point(572, 53);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(149, 26);
            this.txtMobile.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(485, 57);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 16);
            this.label13.TabIndex = 10;
            this.label13.Text = "联系电话：";
            // 
            // txtSocial
            // 
            this.txtSocial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSocial.Enabled = false;
            this.txtSocial.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSocial.Location = new System.Drawing.Point(324, 53);
            this.txtSocial.Name = "txtSocial";
            this.txtSocial.Size = new System.Drawing.Size(158, 26);
            this.txtSocial.TabIndex = 9;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.Location = new System.Drawing.Point(241, 57);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 16);
            this.label12.TabIndex = 8;
            this.label12.Text = "身份证号：";
            // 
            // txtVipName
            // 
            this.txtVipName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipName.Enabled = false;
            this.txtVipName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipName.Location = new System.Drawing.Point(95, 53);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.Size = new System.Drawing.Size(143, 26);
            this.txtVipName.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.Location = new System.Drawing.Point(9, 57);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 16);
            this.label11.TabIndex = 6;
            this.label11.Text = "会员姓名：";
            // 
            // ucbStatus
            // 
            this.ucbStatus.CombFlag = CombListFlag.VipType;
            this.ucbStatus.CtlWidth = 149;
            this.ucbStatus.Enabled = false;
            this.ucbStatus.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ucbStatus.HashTableData = null;
            this.ucbStatus.Id = null;
            this.ucbStatus.isEnable = true;
            this.ucbStatus.Location = new System.Drawing.Point(572, 20);
            this.ucbStatus.Name = "ucbStatus";
            this.ucbStatus.Size = new System.Drawing.Size(149, 26);
            this.ucbStatus.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbStatus.TabIndex = 5;
            this.ucbStatus.TextType = 0;
            this.ucbStatus.Value = "";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(485, 26);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 4;
            this.label10.Text = "卡 状 态：";
            // 
            // txtVipFlow
            // 
            this.txtVipFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipFlow.Enabled = false;
            this.txtVipFlow.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipFlow.Location = new System.Drawing.Point(324, 20);
            this.txtVipFlow.Name = "txtVipFlow";
            this.txtVipFlow.Size = new System.Drawing.Size(158, 26);
            this.txtVipFlow.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(241, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 2;
            this.label9.Text = "卡面卡号：";
            // 
            // txtVipNo
            // 
            this.txtVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNo.Enabled = false;
            this.txtVipNo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipNo.Location = new System.Drawing.Point(95, 20);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(143, 26);
            this.txtVipNo.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(9, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = "会员卡号：";
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPrint.ForeColor = System.Drawing.Color.Transparent;
            this.btnPrint.Location = new System.Drawing.Point(527, 496);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(88, 31);
            this.btnPrint.TabIndex = 12;
            this.btnPrint.Text = "打印(&F6)";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Visible = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // groupBoxEx3
            // 
            this.groupBoxEx3.Controls.Add(this.ucbVipType);
            this.groupBoxEx3.Controls.Add(this.label14);
            this.groupBoxEx3.Controls.Add(this.ucbStatus);
            this.groupBoxEx3.Controls.Add(this.txtVipName);
            this.groupBoxEx3.Controls.Add(this.txtVipNo);
            this.groupBoxEx3.Controls.Add(this.txtVipFlow);
            this.groupBoxEx3.Controls.Add(this.nudRedAmount);
            this.groupBoxEx3.Controls.Add(this.txtMobile);
            this.groupBoxEx3.Controls.Add(this.nudAccIntegral);
            this.groupBoxEx3.Controls.Add(this.label8);
            this.groupBoxEx3.Controls.Add(this.label19);
            this.groupBoxEx3.Controls.Add(this.label16);
            this.groupBoxEx3.Controls.Add(this.label9);
            this.groupBoxEx3.Controls.Add(this.label13);
            this.groupBoxEx3.Controls.Add(this.label10);
            this.groupBoxEx3.Controls.Add(this.txtSocial);
            this.groupBoxEx3.Controls.Add(this.label12);
            this.groupBoxEx3.Controls.Add(this.label11);
            this.groupBoxEx3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEx3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxEx3.Location = new System.Drawing.Point(0, 462);
            this.groupBoxEx3.Name = "groupBoxEx3";
            this.groupBoxEx3.Size = new System.Drawing.Size(733, 125);
            this.groupBoxEx3.TabIndex = 14;
            this.groupBoxEx3.TabStop = false;
            this.groupBoxEx3.Text = "会员信息";
            // 
            // ucbVipType
            // 
            this.ucbVipType.CombFlag = CombListFlag.VipType;
            this.ucbVipType.CtlWidth = 149;
            this.ucbVipType.Enabled = false;
            this.ucbVipType.HashTableData = null;
            this.ucbVipType.Id = null;
            this.ucbVipType.isEnable = true;
            this.ucbVipType.Location = new System.Drawing.Point(572, 88);
            this.ucbVipType.Margin = new System.Windows.Forms.Padding(4);
            this.ucbVipType.Name = "ucbVipType";
            this.ucbVipType.Size = new System.Drawing.Size(149, 26);
            this.ucbVipType.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbVipType.TabIndex = 25;
            this.ucbVipType.TextType = 0;
            this.ucbVipType.Value = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(485, 92);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 16);
            this.label14.TabIndex = 24;
            this.label14.Text = "会员类别：";
            // 
            // tlTitle
            // 
            this.tlTitle.AutoSize = false;
            this.tlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlTitle.BackgroundImage")));
            this.tlTitle.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlTitle.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlTitle.Location = new System.Drawing.Point(0, 27);
            this.tlTitle.Name = "tlTitle";
            this.tlTitle.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.tlTitle.Size = new System.Drawing.Size(733, 55);
            this.tlTitle.TabIndex = 15;
            this.tlTitle.Text = "toolStripEx1";
            // 
            // timer1
            // 
            this.timer1.Interval = 600;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmVipSavingAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(733, 590);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.groupBoxEx3);
            this.Controls.Add(this.groupBoxEx2);
            this.Controls.Add(this.groupBoxEx1);
            this.Controls.Add(this.tlTitle);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVipSavingAdd";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "会员充值";
            this.Load += new System.EventHandler(this.FrmVipSavingAdd_Load);
            this.Shown += new System.EventHandler(this.FrmVipSavingAdd_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVipSavingAdd_KeyDown);
            this.groupBoxEx1.ResumeLayout(false);
            this.groupBoxEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGivAcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCheckAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGivAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPayAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddAmt)).EndInit();
            this.groupBoxEx2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVipDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAccIntegral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedAmount)).EndInit();
            this.groupBoxEx3.ResumeLayout(false);
            this.groupBoxEx3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PanelFrameTitleEx pnlTitle;
        private GroupBoxEx groupBoxEx1;
        private ButtonEx btnQuery;
        private TextBoxEx txtVipNoSel;
        private System.Windows.Forms.Label label1;
        private NumericUpDownEx nudPayAmt;
        private System.Windows.Forms.Label label4;
        private NumericUpDownEx nudAddAmt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private UCCombList ucbPayWay;
        private NumericUpDownEx nudGivAmt;
        private System.Windows.Forms.Label label5;
        private NumericUpDownEx nudCheckAmt;
        private CheckBoxEx ckbGivCheck;
        private TextBoxEx txtMemo;
        private System.Windows.Forms.Label label7;
        private ButtonEx btnAdd;
        private ButtonEx btnEsc;
        private GroupBoxEx groupBoxEx2;
        private NumericUpDownEx nudAccIntegral;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private NumericUpDownEx nudRedAmount;
        private TextBoxEx txtMobile;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSocial;
        private System.Windows.Forms.Label label12;
        private TextBoxEx txtVipName;
        private System.Windows.Forms.Label label11;
        private UCCombList ucbStatus;
        private System.Windows.Forms.Label label10;
        private TextBoxEx txtVipFlow;
        private System.Windows.Forms.Label label9;
        private TextBoxEx txtVipNo;
        private System.Windows.Forms.Label label8;
        private ButtonEx btnPrint;
        private NumericUpDownEx nudGivAcc;
        private System.Windows.Forms.Label label6;
        private GroupBoxEx groupBoxEx3;
        private DataGridViewEx dgvVipDis;
        private UCCombList ucbVipType;
        private System.Windows.Forms.Label label14;
        private ButtonEx btnGetIC;
        private ToolStripEx tlTitle;
        private System.Windows.Forms.Timer timer1;
    }
}
