using PubVIP.ExControl;

namespace PubVIP
{
    partial class FrmPOSPlusPurchase
    {
        private System.ComponentModel.IContainer components = null;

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
            this.plVip = new PanelEx(this.components);
            this.gpbPlusvip = new GroupBoxEx(this.components);
            this.btnPOSSaleMan = new ButtonForPos();
            this.txtSaleMan = new TextBoxEx(this.components);
            this.labelEx2 = new LabelEx(this.components);
            this.lbDate = new LabelEx(this.components);
            this.labelEx8 = new LabelEx(this.components);
            this.gpbVip = new GroupBoxEx(this.components);
            this.lbMobile = new LabelEx(this.components);
            this.labelEx4 = new LabelEx(this.components);
            this.lbSocialID = new LabelEx(this.components);
            this.labelEx6 = new LabelEx(this.components);
            this.lbVipName = new LabelEx(this.components);
            this.labelEx1 = new LabelEx(this.components);
            this.lbVipNo = new LabelEx(this.components);
            this.lbVip = new LabelEx(this.components);
            this.plPlusView = new PanelEx(this.components);
            this.plContainer = new PanelEx(this.components);
            this.pnlPlusInfo = new PanelEx(this.components);
            this.gpbdis = new GroupBoxEx(this.components);
            this.lbInfo4 = new LabelEx(this.components);
            this.lbInfo3 = new LabelEx(this.components);
            this.lbInfo2 = new LabelEx(this.components);
            this.lbInfo1 = new LabelEx(this.components);
            this.pnlBtton = new PanelEx(this.components);
            this.gbBtton = new GroupBoxEx(this.components);
            this.btnPOSOK = new ButtonForPos();
            this.btnPOSEsc = new ButtonForPos();
            this.pnlMPay = new PanelEx(this.components);
            this.gbPay = new GroupBoxEx(this.components);
            this.plPay = new PanelEx(this.components);
            this.labelEx5 = new LabelEx(this.components);
            this.labelEx3 = new LabelEx(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblOutDate = new LabelEx(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.plVip.SuspendLayout();
            this.gpbPlusvip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSSaleMan)).BeginInit();
            this.gpbVip.SuspendLayout();
            this.plPlusView.SuspendLayout();
            this.pnlPlusInfo.SuspendLayout();
            this.gpbdis.SuspendLayout();
            this.pnlBtton.SuspendLayout();
            this.gbBtton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSEsc)).BeginInit();
            this.pnlMPay.SuspendLayout();
            this.gbPay.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.plPlusView);
            this.plMain.Controls.Add(this.pnlPlusInfo);
            this.plMain.Controls.Add(this.plVip);
            this.plMain.Size = new System.Drawing.Size(761, 452);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.labelEx5);
            this.plBottom.Controls.Add(this.labelEx3);
            this.plBottom.Controls.Add(this.label5);
            this.plBottom.Controls.Add(this.label4);
            this.plBottom.Controls.Add(this.label3);
            this.plBottom.Controls.Add(this.label2);
            this.plBottom.Controls.Add(this.label1);
            this.plBottom.Controls.Add(this.pnlBtton);
            this.plBottom.Location = new System.Drawing.Point(0, 489);
            this.plBottom.Size = new System.Drawing.Size(761, 118);
            this.plBottom.Controls.SetChildIndex(this.btnOK, 0);
            this.plBottom.Controls.SetChildIndex(this.btnEsc, 0);
            this.plBottom.Controls.SetChildIndex(this.pnlBtton, 0);
            this.plBottom.Controls.SetChildIndex(this.label1, 0);
            this.plBottom.Controls.SetChildIndex(this.label2, 0);
            this.plBottom.Controls.SetChildIndex(this.label3, 0);
            this.plBottom.Controls.SetChildIndex(this.label4, 0);
            this.plBottom.Controls.SetChildIndex(this.label5, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx3, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx5, 0);
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Size = new System.Drawing.Size(761, 37);
            this.lbTitle.Text = "PLUS会员购买";
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(669, 97);
            this.btnEsc.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(556, 98);
            this.btnOK.Visible = false;
            // 
            // plVip
            // 
            this.plVip._setRoundRadius = 0;
            this.plVip.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.plVip.BorderType = System.Windows.Forms.DockStyle.None;
            this.plVip.Controls.Add(this.gpbPlusvip);
            this.plVip.Controls.Add(this.gpbVip);
            this.plVip.Dock = System.Windows.Forms.DockStyle.Top;
            this.plVip.Location = new System.Drawing.Point(0, 0);
            this.plVip.Name = "plVip";
            this.plVip.Size = new System.Drawing.Size(761, 80);
            this.plVip.TabIndex = 1;
            // 
            // gpbPlusvip
            // 
            this.gpbPlusvip.Controls.Add(this.lblOutDate);
            this.gpbPlusvip.Controls.Add(this.btnPOSSaleMan);
            this.gpbPlusvip.Controls.Add(this.txtSaleMan);
            this.gpbPlusvip.Controls.Add(this.labelEx2);
            this.gpbPlusvip.Controls.Add(this.lbDate);
            this.gpbPlusvip.Controls.Add(this.labelEx8);
            this.gpbPlusvip.Location = new System.Drawing.Point(406, 3);
            this.gpbPlusvip.Name = "gpbPlusvip";
            this.gpbPlusvip.Size = new System.Drawing.Size(352, 74);
            this.gpbPlusvip.TabIndex = 1;
            this.gpbPlusvip.TabStop = false;
            this.gpbPlusvip.Text = "PLUS会员信息";
            // 
            // btnPOSSaleMan
            // 
            this.btnPOSSaleMan.BackColor = System.Drawing.Color.Transparent;
            this.btnPOSSaleMan.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSSaleMan.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSSaleMan.BorderColor = System.Drawing.Color.Silver;
            this.btnPOSSaleMan.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnPOSSaleMan.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnPOSSaleMan.IsDirection = false;
            this.btnPOSSaleMan.IsDrawBorder = true;
            this.btnPOSSaleMan.IsGrass = false;
            this.btnPOSSaleMan.Location = new System.Drawing.Point(269, 43);
            this.btnPOSSaleMan.MyFont = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.btnPOSSaleMan.MyForeColor = System.Drawing.Color.White;
            this.btnPOSSaleMan.MyText = "...";
            this.btnPOSSaleMan.Name = "btnPOSSaleMan";
            this.btnPOSSaleMan.PriceColor = null;
            this.btnPOSSaleMan.Size = new System.Drawing.Size(38, 23);
            this.btnPOSSaleMan.TabIndex = 12;
            this.btnPOSSaleMan.TabStop = false;
            this.btnPOSSaleMan.UpFont = new System.Drawing.Font("宋体", 10F);
            this.btnPOSSaleMan.Click += new System.EventHandler(this.btnPOSSaleMan_Click);
            // 
            // txtSaleMan
            // 
            this.txtSaleMan.Location = new System.Drawing.Point(120, 45);
            this.txtSaleMan.Name = "txtSaleMan";
            this.txtSaleMan.Size = new System.Drawing.Size(143, 21);
            this.txtSaleMan.TabIndex = 0;
            // 
            // labelEx2
            // 
            this.labelEx2.AutoSize = true;
            this.labelEx2.BackColor = System.Drawing.Color.Transparent;
            this.labelEx2.Location = new System.Drawing.Point(53, 49);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(65, 12);
            this.labelEx2.TabIndex = 10;
            this.labelEx2.Text = "营 业 员：";
            this.labelEx2.UserProperty = "";
            // 
            // lbDate
            // 
            this.lbDate.AutoSize = true;
            this.lbDate.BackColor = System.Drawing.Color.Transparent;
            this.lbDate.Location = new System.Drawing.Point(124, 22);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(65, 12);
            this.lbDate.TabIndex = 9;
            this.lbDate.Text = "(尚未购买)";
            this.lbDate.UserProperty = "";
            // 
            // labelEx8
            // 
            this.labelEx8.AutoSize = true;
            this.labelEx8.BackColor = System.Drawing.Color.Transparent;
            this.labelEx8.Location = new System.Drawing.Point(29, 22);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new System.Drawing.Size(89, 12);
            this.labelEx8.TabIndex = 8;
            this.labelEx8.Text = "PLUS截止日期：";
            this.labelEx8.UserProperty = "";
            // 
            // gpbVip
            // 
            this.gpbVip.Controls.Add(this.lbMobile);
            this.gpbVip.Controls.Add(this.labelEx4);
            this.gpbVip.Controls.Add(this.lbSocialID);
            this.gpbVip.Controls.Add(this.labelEx6);
            this.gpbVip.Controls.Add(this.lbVipName);
            this.gpbVip.Controls.Add(this.labelEx1);
            this.gpbVip.Controls.Add(this.lbVipNo);
            this.gpbVip.Controls.Add(this.lbVip);
            this.gpbVip.Location = new System.Drawing.Point(5, 3);
            this.gpbVip.Name = "gpbVip";
            this.gpbVip.Size = new System.Drawing.Size(396, 74);
            this.gpbVip.TabIndex = 0;
            this.gpbVip.TabStop = false;
            this.gpbVip.Text = "会员信息";
            // 
            // lbMobile
            // 
            this.lbMobile.AutoSize = true;
            this.lbMobile.BackColor = System.Drawing.Color.Transparent;
            this.lbMobile.Location = new System.Drawing.Point(284, 49);
            this.lbMobile.Name = "lbMobile";
            this.lbMobile.Size = new System.Drawing.Size(77, 12);
            this.lbMobile.TabIndex = 7;
            this.lbMobile.Text = "XXXXXXXXXXXX";
            this.lbMobile.UserProperty = "";
            // 
            // labelEx4
            // 
            this.labelEx4.AutoSize = true;
            this.labelEx4.BackColor = System.Drawing.Color.Transparent;
            this.labelEx4.Location = new System.Drawing.Point(213, 49);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(65, 12);
            this.labelEx4.TabIndex = 6;
            this.labelEx4.Text = "会员手机：";
            this.labelEx4.UserProperty = "";
            // 
            // lbSocialID
            // 
            this.lbSocialID.AutoSize = true;
            this.lbSocialID.BackColor = System.Drawing.Color.Transparent;
            this.lbSocialID.Location = new System.Drawing.Point(82, 49);
            this.lbSocialID.Name = "lbSocialID";
            this.lbSocialID.Size = new System.Drawing.Size(113, 12);
            this.lbSocialID.TabIndex = 5;
            this.lbSocialID.Text = "XXXXXXXXXXXXXXXXXX";
            this.lbSocialID.UserProperty = "";
            // 
            // labelEx6
            // 
            this.labelEx6.AutoSize = true;
            this.labelEx6.BackColor = System.Drawing.Color.Transparent;
            this.labelEx6.Location = new System.Drawing.Point(11, 49);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new System.Drawing.Size(65, 12);
            this.labelEx6.TabIndex = 4;
            this.labelEx6.Text = "身份证号：";
            this.labelEx6.UserProperty = "";
            // 
            // lbVipName
            // 
            this.lbVipName.AutoSize = true;
            this.lbVipName.BackColor = System.Drawing.Color.Transparent;
            this.lbVipName.Location = new System.Drawing.Point(284, 24);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new System.Drawing.Size(77, 12);
            this.lbVipName.TabIndex = 3;
            this.lbVipName.Text = "XXXXXXXXXXXX";
            this.lbVipName.UserProperty = "";
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.BackColor = System.Drawing.Color.Transparent;
            this.labelEx1.Location = new System.Drawing.Point(213, 24);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(65, 12);
            this.labelEx1.TabIndex = 2;
            this.labelEx1.Text = "会员姓名：";
            this.labelEx1.UserProperty = "";
            // 
            // lbVipNo
            // 
            this.lbVipNo.AutoSize = true;
            this.lbVipNo.BackColor = System.Drawing.Color.Transparent;
            this.lbVipNo.Location = new System.Drawing.Point(82, 24);
            this.lbVipNo.Name = "lbVipNo";
            this.lbVipNo.Size = new System.Drawing.Size(77, 12);
            this.lbVipNo.TabIndex = 1;
            this.lbVipNo.Text = "XXXXXXXXXXXX";
            this.lbVipNo.UserProperty = "";
            // 
            // lbVip
            // 
            this.lbVip.AutoSize = true;
            this.lbVip.BackColor = System.Drawing.Color.Transparent;
            this.lbVip.Location = new System.Drawing.Point(11, 24);
            this.lbVip.Name = "lbVip";
            this.lbVip.Size = new System.Drawing.Size(65, 12);
            this.lbVip.TabIndex = 0;
            this.lbVip.Text = "会员卡号：";
            this.lbVip.UserProperty = "";
            // 
            // plPlusView
            // 
            this.plPlusView._setRoundRadius = 0;
            this.plPlusView.AutoScroll = true;
            this.plPlusView.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.plPlusView.BorderType = System.Windows.Forms.DockStyle.None;
            this.plPlusView.Controls.Add(this.plContainer);
            this.plPlusView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plPlusView.Location = new System.Drawing.Point(0, 80);
            this.plPlusView.Name = "plPlusView";
            this.plPlusView.Size = new System.Drawing.Size(761, 280);
            this.plPlusView.TabIndex = 2;
            // 
            // plContainer
            // 
            this.plContainer._setRoundRadius = 0;
            this.plContainer.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.plContainer.BorderType = System.Windows.Forms.DockStyle.None;
            this.plContainer.Location = new System.Drawing.Point(0, 0);
            this.plContainer.Name = "plContainer";
            this.plContainer.Size = new System.Drawing.Size(758, 146);
            this.plContainer.TabIndex = 0;
            // 
            // pnlPlusInfo
            // 
            this.pnlPlusInfo._setRoundRadius = 0;
            this.pnlPlusInfo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlPlusInfo.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlPlusInfo.Controls.Add(this.gpbdis);
            this.pnlPlusInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPlusInfo.Location = new System.Drawing.Point(0, 360);
            this.pnlPlusInfo.Name = "pnlPlusInfo";
            this.pnlPlusInfo.Size = new System.Drawing.Size(761, 92);
            this.pnlPlusInfo.TabIndex = 3;
            // 
            // gpbdis
            // 
            this.gpbdis.Controls.Add(this.lbInfo4);
            this.gpbdis.Controls.Add(this.lbInfo3);
            this.gpbdis.Controls.Add(this.lbInfo2);
            this.gpbdis.Controls.Add(this.lbInfo1);
            this.gpbdis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpbdis.Location = new System.Drawing.Point(0, 0);
            this.gpbdis.Name = "gpbdis";
            this.gpbdis.Size = new System.Drawing.Size(761, 92);
            this.gpbdis.TabIndex = 0;
            this.gpbdis.TabStop = false;
            this.gpbdis.Text = "方案信息";
            // 
            // lbInfo4
            // 
            this.lbInfo4.AutoSize = true;
            this.lbInfo4.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo4.Location = new System.Drawing.Point(65, 70);
            this.lbInfo4.Name = "lbInfo4";
            this.lbInfo4.Size = new System.Drawing.Size(347, 12);
            this.lbInfo4.TabIndex = 3;
            this.lbInfo4.Text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            this.lbInfo4.UserProperty = "";
            this.lbInfo4.Visible = false;
            // 
            // lbInfo3
            // 
            this.lbInfo3.AutoSize = true;
            this.lbInfo3.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo3.Location = new System.Drawing.Point(65, 51);
            this.lbInfo3.Name = "lbInfo3";
            this.lbInfo3.Size = new System.Drawing.Size(347, 12);
            this.lbInfo3.TabIndex = 2;
            this.lbInfo3.Text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            this.lbInfo3.UserProperty = "";
            // 
            // lbInfo2
            // 
            this.lbInfo2.AutoSize = true;
            this.lbInfo2.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo2.Location = new System.Drawing.Point(65, 32);
            this.lbInfo2.Name = "lbInfo2";
            this.lbInfo2.Size = new System.Drawing.Size(347, 12);
            this.lbInfo2.TabIndex = 1;
            this.lbInfo2.Text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            this.lbInfo2.UserProperty = "";
            // 
            // lbInfo1
            // 
            this.lbInfo1.AutoSize = true;
            this.lbInfo1.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo1.Location = new System.Drawing.Point(65, 13);
            this.lbInfo1.Name = "lbInfo1";
            this.lbInfo1.Size = new System.Drawing.Size(347, 12);
            this.lbInfo1.TabIndex = 0;
            this.lbInfo1.Text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            this.lbInfo1.UserProperty = "";
            // 
            // pnlBtton
            // 
            this.pnlBtton._setRoundRadius = 0;
            this.pnlBtton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlBtton.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlBtton.Controls.Add(this.gbBtton);
            this.pnlBtton.Controls.Add(this.pnlMPay);
            this.pnlBtton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBtton.Location = new System.Drawing.Point(0, 0);
            this.pnlBtton.Name = "pnlBtton";
            this.pnlBtton.Size = new System.Drawing.Size(761, 92);
            this.pnlBtton.TabIndex = 13;
            // 
            // gbBtton
            // 
            this.gbBtton.Controls.Add(this.btnPOSOK);
            this.gbBtton.Controls.Add(this.btnPOSEsc);
            this.gbBtton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBtton.Location = new System.Drawing.Point(484, 0);
            this.gbBtton.Name = "gbBtton";
            this.gbBtton.Size = new System.Drawing.Size(277, 92);
            this.gbBtton.TabIndex = 6;
            this.gbBtton.TabStop = false;
            // 
            // btnPOSOK
            // 
            this.btnPOSOK.BackColor = System.Drawing.Color.Transparent;
            this.btnPOSOK.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSOK.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSOK.BorderColor = System.Drawing.Color.Silver;
            this.btnPOSOK.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnPOSOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnPOSOK.IsDirection = false;
            this.btnPOSOK.IsDrawBorder = true;
            this.btnPOSOK.IsGrass = false;
            this.btnPOSOK.Location = new System.Drawing.Point(15, 35);
            this.btnPOSOK.MyFont = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.btnPOSOK.MyForeColor = System.Drawing.Color.White;
            this.btnPOSOK.MyText = "购买(F5)";
            this.btnPOSOK.Name = "btnPOSOK";
            this.btnPOSOK.PriceColor = null;
            this.btnPOSOK.Size = new System.Drawing.Size(118, 34);
            this.btnPOSOK.TabIndex = 0;
            this.btnPOSOK.TabStop = false;
            this.btnPOSOK.UpFont = new System.Drawing.Font("宋体", 10F);
            this.btnPOSOK.Click += new System.EventHandler(this.btnPOSOK_Click);
            // 
            // btnPOSEsc
            // 
            this.btnPOSEsc.BackColor = System.Drawing.Color.Transparent;
            this.btnPOSEsc.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSEsc.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnPOSEsc.BorderColor = System.Drawing.Color.Silver;
            this.btnPOSEsc.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnPOSEsc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnPOSEsc.IsDirection = false;
            this.btnPOSEsc.IsDrawBorder = true;
            this.btnPOSEsc.IsGrass = false;
            this.btnPOSEsc.Location = new System.Drawing.Point(146, 33);
            this.btnPOSEsc.MyFont = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.btnPOSEsc.MyForeColor = System.Drawing.Color.White;
            this.btnPOSEsc.MyText = "取消(Esc)";
            this.btnPOSEsc.Name = "btnPOSEsc";
            this.btnPOSEsc.PriceColor = null;
            this.btnPOSEsc.Size = new System.Drawing.Size(118, 34);
            this.btnPOSEsc.TabIndex = 1;
            this.btnPOSEsc.TabStop = false;
            this.btnPOSEsc.UpFont = new System.Drawing.Font("宋体", 10F);
            this.btnPOSEsc.Click += new System.EventHandler(this.btnPOSEsc_Click);
            // 
            // pnlMPay
            // 
            this.pnlMPay._setRoundRadius = 0;
            this.pnlMPay.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlMPay.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlMPay.Controls.Add(this.gbPay);
            this.pnlMPay.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMPay.Location = new System.Drawing.Point(0, 0);
            this.pnlMPay.Name = "pnlMPay";
            this.pnlMPay.Size = new System.Drawing.Size(484, 92);
            this.pnlMPay.TabIndex = 4;
            // 
            // gbPay
            // 
            this.gbPay.Controls.Add(this.plPay);
            this.gbPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPay.Location = new System.Drawing.Point(0, 0);
            this.gbPay.Name = "gbPay";
            this.gbPay.Size = new System.Drawing.Size(484, 92);
            this.gbPay.TabIndex = 4;
            this.gbPay.TabStop = false;
            this.gbPay.Text = "支付方式";
            // 
            // plPay
            // 
            this.plPay._setRoundRadius = 0;
            this.plPay.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.plPay.BorderType = System.Windows.Forms.DockStyle.None;
            this.plPay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plPay.Location = new System.Drawing.Point(3, 17);
            this.plPay.Name = "plPay";
            this.plPay.Size = new System.Drawing.Size(478, 72);
            this.plPay.TabIndex = 2;
            // 
            // labelEx5
            // 
            this.labelEx5.AutoSize = true;
            this.labelEx5.BackColor = System.Drawing.Color.Transparent;
            this.labelEx5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx5.ForeColor = System.Drawing.Color.Red;
            this.labelEx5.Location = new System.Drawing.Point(508, 95);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(88, 16);
            this.labelEx5.TabIndex = 20;
            this.labelEx5.Text = "选择营业员";
            this.labelEx5.UserProperty = "";
            // 
            // labelEx3
            // 
            this.labelEx3.AutoSize = true;
            this.labelEx3.BackColor = System.Drawing.Color.Transparent;
            this.labelEx3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.labelEx3.Location = new System.Drawing.Point(482, 95);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(26, 16);
            this.labelEx3.TabIndex = 19;
            this.labelEx3.Text = "F7";
            this.labelEx3.UserProperty = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(347, 95);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 16);
            this.label5.TabIndex = 18;
            this.label5.Text = "选择支付方式，按";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.label4.Location = new System.Drawing.Point(286, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 16);
            this.label4.TabIndex = 17;
            this.label4.Text = "F3，F4";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(103, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(184, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "选择需要购买的方案，按";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.label2.Location = new System.Drawing.Point(44, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 16);
            this.label2.TabIndex = 15;
            this.label2.Text = "F1，F2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(5, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 14;
            this.label1.Text = "请按";
            // 
            // lblOutDate
            // 
            this.lblOutDate.AutoSize = true;
            this.lblOutDate.BackColor = System.Drawing.Color.Transparent;
            this.lblOutDate.Font = new System.Drawing.Font("宋体", 13F);
            this.lblOutDate.ForeColor = System.Drawing.Color.Red;
            this.lblOutDate.Location = new System.Drawing.Point(222, 18);
            this.lblOutDate.Name = "lblOutDate";
            this.lblOutDate.Size = new System.Drawing.Size(62, 18);
            this.lblOutDate.TabIndex = 13;
            this.lblOutDate.Text = "已过期";
            this.lblOutDate.UserProperty = "";
            this.lblOutDate.Visible = false;
            // 
            // FrmPOSPlusPurchase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 607);
            this.Name = "FrmPOSPlusPurchase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmPOSPlusPurchase_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPOSPlusPurchase_KeyDown);
            this.plMain.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.plBottom.PerformLayout();
            this.plVip.ResumeLayout(false);
            this.gpbPlusvip.ResumeLayout(false);
            this.gpbPlusvip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSSaleMan)).EndInit();
            this.gpbVip.ResumeLayout(false);
            this.gpbVip.PerformLayout();
            this.plPlusView.ResumeLayout(false);
            this.pnlPlusInfo.ResumeLayout(false);
            this.gpbdis.ResumeLayout(false);
            this.gpbdis.PerformLayout();
            this.pnlBtton.ResumeLayout(false);
            this.gbBtton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPOSEsc)).EndInit();
            this.pnlMPay.ResumeLayout(false);
            this.gbPay.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PanelEx plVip;
        private GroupBoxEx gpbPlusvip;
        private ButtonForPos btnPOSSaleMan;
        private TextBoxEx txtSaleMan;
        private LabelEx labelEx2;
        private LabelEx lbDate;
        private LabelEx labelEx8;
        private GroupBoxEx gpbVip;
        private LabelEx lbMobile;
        private LabelEx labelEx4;
        private LabelEx lbSocialID;
        private LabelEx labelEx6;
        private LabelEx lbVipName;
        private LabelEx labelEx1;
        private LabelEx lbVipNo;
        private LabelEx lbVip;
        private PanelEx plPlusView;
        private PanelEx plContainer;
        private PanelEx pnlPlusInfo;
        private GroupBoxEx gpbdis;
        private LabelEx lbInfo4;
        private LabelEx lbInfo3;
        private LabelEx lbInfo2;
        private LabelEx lbInfo1;
        private PanelEx pnlBtton;
        private PanelEx pnlMPay;
        private GroupBoxEx gbPay;
        private PanelEx plPay;
        private GroupBoxEx gbBtton;
        private ButtonForPos btnPOSOK;
        private ButtonForPos btnPOSEsc;
        private LabelEx labelEx5;
        private LabelEx labelEx3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private LabelEx lblOutDate;
    }
}
