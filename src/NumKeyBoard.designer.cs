using System;

namespace PubVIP
{
    partial class NumKeyBoard
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 自动控件代码

        private ButtonForPos buttonForPos1;
        private ButtonForPos buttonForPos2;
        private ButtonForPos buttonForPos3;
        private TableLayoutPanelEx tableLayoutPanelEx1;
        private ButtonForPos buttonForPos4;
        private ButtonForPos buttonForPos5;
        private ButtonForPos buttonForPos6;
        private ButtonForPos buttonForPos7;
        private ButtonForPos buttonForPos8;
        private ButtonForPos buttonForPos9;
        private ButtonForPos buttonForPos10;
        private ButtonForPos buttonForPos14;
        private ButtonForPos buttonForPos15;
        private ButtonForPos buttonForPos13;
        private ButtonForPos buttonForPos12;
        private ButtonForPos buttonForPos11;
		#endregion
		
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonForPos1 = new PubVIP.ButtonForPos();
            this.buttonForPos2 = new PubVIP.ButtonForPos();
            this.buttonForPos3 = new PubVIP.ButtonForPos();
            this.tableLayoutPanelEx1 = new PubVIP.TableLayoutPanelEx(this.components);
            this.buttonForPos4 = new PubVIP.ButtonForPos();
            this.buttonForPos5 = new PubVIP.ButtonForPos();
            this.buttonForPos6 = new PubVIP.ButtonForPos();
            this.buttonForPos7 = new PubVIP.ButtonForPos();
            this.buttonForPos8 = new PubVIP.ButtonForPos();
            this.buttonForPos9 = new PubVIP.ButtonForPos();
            this.buttonForPos10 = new PubVIP.ButtonForPos();
            this.buttonForPos14 = new PubVIP.ButtonForPos();
            this.buttonForPos15 = new PubVIP.ButtonForPos();
            this.buttonForPos13 = new PubVIP.ButtonForPos();
            this.buttonForPos12 = new PubVIP.ButtonForPos();
            this.buttonForPos11 = new PubVIP.ButtonForPos();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos3)).BeginInit();
            this.tableLayoutPanelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos11)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonForPos1
            // 
            this.buttonForPos1.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos1.BaseColor = System.Drawing.Color.White;
            this.buttonForPos1.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos1.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos1.IsDirection = false;
            this.buttonForPos1.IsDrawBorder = false;
            this.buttonForPos1.IsGrass = false;
            this.buttonForPos1.Location = new System.Drawing.Point(3, 3);
            this.buttonForPos1.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos1.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos1.MyText = "-";
            this.buttonForPos1.Name = "buttonForPos1";
            this.buttonForPos1.PriceColor = null;
            this.buttonForPos1.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos1.TabIndex = 0;
            this.buttonForPos1.TabStop = false;
            this.buttonForPos1.Tag = "-";
            this.buttonForPos1.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos1.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos2
            // 
            this.buttonForPos2.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos2.BaseColor = System.Drawing.Color.White;
            this.buttonForPos2.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos2.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos2.IsDirection = false;
            this.buttonForPos2.IsDrawBorder = false;
            this.buttonForPos2.IsGrass = false;
            this.buttonForPos2.Location = new System.Drawing.Point(64, 3);
            this.buttonForPos2.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos2.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos2.MyText = "7";
            this.buttonForPos2.Name = "buttonForPos2";
            this.buttonForPos2.PriceColor = null;
            this.buttonForPos2.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos2.TabIndex = 1;
            this.buttonForPos2.TabStop = false;
            this.buttonForPos2.Tag = "7";
            this.buttonForPos2.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos2.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos3
            // 
            this.buttonForPos3.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos3.BaseColor = System.Drawing.Color.White;
            this.buttonForPos3.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos3.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos3.IsDirection = false;
            this.buttonForPos3.IsDrawBorder = false;
            this.buttonForPos3.IsGrass = false;
            this.buttonForPos3.Location = new System.Drawing.Point(125, 3);
            this.buttonForPos3.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos3.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos3.MyText = "8";
            this.buttonForPos3.Name = "buttonForPos3";
            this.buttonForPos3.PriceColor = null;
            this.buttonForPos3.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos3.TabIndex = 2;
            this.buttonForPos3.TabStop = false;
            this.buttonForPos3.Tag = "8";
            this.buttonForPos3.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos3.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // tableLayoutPanelEx1
            // 
            this.tableLayoutPanelEx1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(226)))));
            this.tableLayoutPanelEx1.ColumnCount = 5;
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos4, 3, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos1, 0, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos3, 2, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos2, 1, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos5, 4, 0);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos6, 0, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos7, 1, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos8, 2, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos9, 3, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos10, 4, 1);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos14, 3, 2);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos15, 4, 2);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos13, 2, 2);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos12, 1, 2);
            this.tableLayoutPanelEx1.Controls.Add(this.buttonForPos11, 0, 2);
            this.tableLayoutPanelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelEx1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            this.tableLayoutPanelEx1.RowCount = 3;
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            this.tableLayoutPanelEx1.Size = new System.Drawing.Size(305, 164);
            this.tableLayoutPanelEx1.TabIndex = 0;
            // 
            // buttonForPos4
            // 
            this.buttonForPos4.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos4.BaseColor = System.Drawing.Color.White;
            this.buttonForPos4.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos4.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos4.IsDirection = false;
            this.buttonForPos4.IsDrawBorder = false;
            this.buttonForPos4.IsGrass = false;
            this.buttonForPos4.Location = new System.Drawing.Point(186, 3);
            this.buttonForPos4.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos4.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos4.MyText = "9";
            this.buttonForPos4.Name = "buttonForPos4";
            this.buttonForPos4.PriceColor = null;
            this.buttonForPos4.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos4.TabIndex = 3;
            this.buttonForPos4.TabStop = false;
            this.buttonForPos4.Tag = "9";
            this.buttonForPos4.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos4.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos5
            // 
            this.buttonForPos5.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos5.BaseColor = System.Drawing.Color.White;
            this.buttonForPos5.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos5.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos5.IsDirection = false;
            this.buttonForPos5.IsDrawBorder = false;
            this.buttonForPos5.IsGrass = false;
            this.buttonForPos5.Location = new System.Drawing.Point(247, 3);
            this.buttonForPos5.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos5.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos5.MyText = "退格";
            this.buttonForPos5.Name = "buttonForPos5";
            this.buttonForPos5.PriceColor = null;
            this.buttonForPos5.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos5.TabIndex = 4;
            this.buttonForPos5.TabStop = false;
            this.buttonForPos5.Tag = "{BACKSPACE}";
            this.buttonForPos5.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos5.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos6
            // 
            this.buttonForPos6.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos6.BaseColor = System.Drawing.Color.White;
            this.buttonForPos6.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos6.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos6.IsDirection = false;
            this.buttonForPos6.IsDrawBorder = false;
            this.buttonForPos6.IsGrass = false;
            this.buttonForPos6.Location = new System.Drawing.Point(3, 57);
            this.buttonForPos6.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos6.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos6.MyText = ".";
            this.buttonForPos6.Name = "buttonForPos6";
            this.buttonForPos6.PriceColor = null;
            this.buttonForPos6.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos6.TabIndex = 5;
            this.buttonForPos6.TabStop = false;
            this.buttonForPos6.Tag = ".";
            this.buttonForPos6.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos6.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos7
            // 
            this.buttonForPos7.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos7.BaseColor = System.Drawing.Color.White;
            this.buttonForPos7.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos7.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos7.IsDirection = false;
            this.buttonForPos7.IsDrawBorder = false;
            this.buttonForPos7.IsGrass = false;
            this.buttonForPos7.Location = new System.Drawing.Point(64, 57);
            this.buttonForPos7.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos7.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos7.MyText = "4";
            this.buttonForPos7.Name = "buttonForPos7";
            this.buttonForPos7.PriceColor = null;
            this.buttonForPos7.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos7.TabIndex = 6;
            this.buttonForPos7.TabStop = false;
            this.buttonForPos7.Tag = "4";
            this.buttonForPos7.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos7.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos8
            // 
            this.buttonForPos8.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos8.BaseColor = System.Drawing.Color.White;
            this.buttonForPos8.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos8.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos8.IsDirection = false;
            this.buttonForPos8.IsDrawBorder = false;
            this.buttonForPos8.IsGrass = false;
            this.buttonForPos8.Location = new System.Drawing.Point(125, 57);
            this.buttonForPos8.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos8.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos8.MyText = "5";
            this.buttonForPos8.Name = "buttonForPos8";
            this.buttonForPos8.PriceColor = null;
            this.buttonForPos8.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos8.TabIndex = 7;
            this.buttonForPos8.TabStop = false;
            this.buttonForPos8.Tag = "5";
            this.buttonForPos8.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos8.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos9
            // 
            this.buttonForPos9.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos9.BaseColor = System.Drawing.Color.White;
            this.buttonForPos9.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos9.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos9.IsDirection = false;
            this.buttonForPos9.IsDrawBorder = false;
            this.buttonForPos9.IsGrass = false;
            this.buttonForPos9.Location = new System.Drawing.Point(186, 57);
            this.buttonForPos9.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos9.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos9.MyText = "6";
            this.buttonForPos9.Name = "buttonForPos9";
            this.buttonForPos9.PriceColor = null;
            this.buttonForPos9.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos9.TabIndex = 8;
            this.buttonForPos9.TabStop = false;
            this.buttonForPos9.Tag = "6";
            this.buttonForPos9.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos9.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos10
            // 
            this.buttonForPos10.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos10.BaseColor = System.Drawing.Color.White;
            this.buttonForPos10.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos10.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos10.IsDirection = false;
            this.buttonForPos10.IsDrawBorder = false;
            this.buttonForPos10.IsGrass = false;
            this.buttonForPos10.Location = new System.Drawing.Point(247, 57);
            this.buttonForPos10.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos10.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos10.MyText = "取消";
            this.buttonForPos10.Name = "buttonForPos10";
            this.buttonForPos10.PriceColor = null;
            this.buttonForPos10.Size = new System.Drawing.Size(55, 48);
            this.buttonForPos10.TabIndex = 9;
            this.buttonForPos10.TabStop = false;
            this.buttonForPos10.Tag = "{ESC}";
            this.buttonForPos10.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos10.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos14
            // 
            this.buttonForPos14.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos14.BaseColor = System.Drawing.Color.White;
            this.buttonForPos14.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos14.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos14.IsDirection = false;
            this.buttonForPos14.IsDrawBorder = false;
            this.buttonForPos14.IsGrass = false;
            this.buttonForPos14.Location = new System.Drawing.Point(186, 111);
            this.buttonForPos14.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos14.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos14.MyText = "3";
            this.buttonForPos14.Name = "buttonForPos14";
            this.buttonForPos14.PriceColor = null;
            this.buttonForPos14.Size = new System.Drawing.Size(55, 50);
            this.buttonForPos14.TabIndex = 13;
            this.buttonForPos14.TabStop = false;
            this.buttonForPos14.Tag = "3";
            this.buttonForPos14.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos14.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos15
            // 
            this.buttonForPos15.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos15.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.buttonForPos15.BeginColor = System.Drawing.Color.Empty;
            this.buttonForPos15.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos15.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos15.IsDirection = false;
            this.buttonForPos15.IsDrawBorder = false;
            this.buttonForPos15.IsGrass = false;
            this.buttonForPos15.Location = new System.Drawing.Point(247, 111);
            this.buttonForPos15.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos15.MyForeColor = System.Drawing.Color.White;
            this.buttonForPos15.MyText = "确定";
            this.buttonForPos15.Name = "buttonForPos15";
            this.buttonForPos15.PriceColor = null;
            this.buttonForPos15.Size = new System.Drawing.Size(55, 50);
            this.buttonForPos15.TabIndex = 14;
            this.buttonForPos15.TabStop = false;
            this.buttonForPos15.Tag = "{ENTER}";
            this.buttonForPos15.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos15.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos13
            // 
            this.buttonForPos13.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos13.BaseColor = System.Drawing.Color.White;
            this.buttonForPos13.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos13.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos13.IsDirection = false;
            this.buttonForPos13.IsDrawBorder = false;
            this.buttonForPos13.IsGrass = false;
            this.buttonForPos13.Location = new System.Drawing.Point(125, 111);
            this.buttonForPos13.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos13.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos13.MyText = "2";
            this.buttonForPos13.Name = "buttonForPos13";
            this.buttonForPos13.PriceColor = null;
            this.buttonForPos13.Size = new System.Drawing.Size(55, 50);
            this.buttonForPos13.TabIndex = 12;
            this.buttonForPos13.TabStop = false;
            this.buttonForPos13.Tag = "2";
            this.buttonForPos13.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos13.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos12
            // 
            this.buttonForPos12.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos12.BaseColor = System.Drawing.Color.White;
            this.buttonForPos12.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos12.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos12.IsDirection = false;
            this.buttonForPos12.IsDrawBorder = false;
            this.buttonForPos12.IsGrass = false;
            this.buttonForPos12.Location = new System.Drawing.Point(64, 111);
            this.buttonForPos12.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos12.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos12.MyText = "1";
            this.buttonForPos12.Name = "buttonForPos12";
            this.buttonForPos12.PriceColor = null;
            this.buttonForPos12.Size = new System.Drawing.Size(55, 50);
            this.buttonForPos12.TabIndex = 11;
            this.buttonForPos12.TabStop = false;
            this.buttonForPos12.Tag = "1";
            this.buttonForPos12.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos12.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // buttonForPos11
            // 
            this.buttonForPos11.BackColor = System.Drawing.Color.Transparent;
            this.buttonForPos11.BaseColor = System.Drawing.Color.White;
            this.buttonForPos11.BorderColor = System.Drawing.Color.Silver;
            this.buttonForPos11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonForPos11.DownFont = new System.Drawing.Font("宋体", 9F);
            this.buttonForPos11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.buttonForPos11.IsDirection = false;
            this.buttonForPos11.IsDrawBorder = false;
            this.buttonForPos11.IsGrass = false;
            this.buttonForPos11.Location = new System.Drawing.Point(3, 111);
            this.buttonForPos11.MyFont = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonForPos11.MyForeColor = System.Drawing.Color.Empty;
            this.buttonForPos11.MyText = "0";
            this.buttonForPos11.Name = "buttonForPos11";
            this.buttonForPos11.PriceColor = null;
            this.buttonForPos11.Size = new System.Drawing.Size(55, 50);
            this.buttonForPos11.TabIndex = 10;
            this.buttonForPos11.TabStop = false;
            this.buttonForPos11.Tag = "0";
            this.buttonForPos11.UpFont = new System.Drawing.Font("宋体", 10F);
            this.buttonForPos11.Click += new System.EventHandler(this.NumKeyBoard_Click);
            // 
            // NumKeyBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelEx1);
            this.Name = "NumKeyBoard";
            this.Size = new System.Drawing.Size(305, 164);
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos3)).EndInit();
            this.tableLayoutPanelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonForPos11)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
