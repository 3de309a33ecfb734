namespace PubVIP
{
    partial class FrmDaySel
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        ButtonEx btnAll;
        ButtonEx btnDouble;
        ButtonEx btnSign;
        ButtonEx btnNoAll;
        CheckBoxEx cb31;
        CheckBoxEx cb30;
        CheckBoxEx cb29;
        CheckBoxEx cb28;
        CheckBoxEx cb27;
        CheckBoxEx cb26;
        CheckBoxEx cb25;
        CheckBoxEx cb24;
        CheckBoxEx cb23;
        CheckBoxEx cb22;
        CheckBoxEx cb21;
        CheckBoxEx cb20;
        CheckBoxEx cb19;
        CheckBoxEx cb18;
        CheckBoxEx cb17;
        CheckBoxEx cb16;
        CheckBoxEx cb15;
        CheckBoxEx cb14;
        CheckBoxEx cb13;
        CheckBoxEx cb12;
        CheckBoxEx cb11;
        CheckBoxEx cb10;
        CheckBoxEx cb9;
        CheckBoxEx cb8;
        CheckBoxEx cb7;
        CheckBoxEx cb6;
        CheckBoxEx cb5;
        CheckBoxEx cb4;
        CheckBoxEx cb3;
        CheckBoxEx cb2;
        CheckBoxEx cb1;
        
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
            this.btnAll = new PubVIP.ButtonEx(this.components);
            this.btnNoAll = new PubVIP.ButtonEx(this.components);
            this.btnSign = new PubVIP.ButtonEx(this.components);
            this.btnDouble = new PubVIP.ButtonEx(this.components);
            this.cb1 = new PubVIP.CheckBoxEx(this.components);
            this.cb2 = new PubVIP.CheckBoxEx(this.components);
            this.cb3 = new PubVIP.CheckBoxEx(this.components);
            this.cb4 = new PubVIP.CheckBoxEx(this.components);
            this.cb5 = new PubVIP.CheckBoxEx(this.components);
            this.cb6 = new PubVIP.CheckBoxEx(this.components);
            this.cb7 = new PubVIP.CheckBoxEx(this.components);
            this.cb8 = new PubVIP.CheckBoxEx(this.components);
            this.cb9 = new PubVIP.CheckBoxEx(this.components);
            this.cb10 = new PubVIP.CheckBoxEx(this.components);
            this.cb11 = new PubVIP.CheckBoxEx(this.components);
            this.cb12 = new PubVIP.CheckBoxEx(this.components);
            this.cb13 = new PubVIP.CheckBoxEx(this.components);
            this.cb14 = new PubVIP.CheckBoxEx(this.components);
            this.cb15 = new PubVIP.CheckBoxEx(this.components);
            this.cb16 = new PubVIP.CheckBoxEx(this.components);
            this.cb17 = new PubVIP.CheckBoxEx(this.components);
            this.cb18 = new PubVIP.CheckBoxEx(this.components);
            this.cb19 = new PubVIP.CheckBoxEx(this.components);
            this.cb20 = new PubVIP.CheckBoxEx(this.components);
            this.cb21 = new PubVIP.CheckBoxEx(this.components);
            this.cb22 = new PubVIP.CheckBoxEx(this.components);
            this.cb23 = new PubVIP.CheckBoxEx(this.components);
            this.cb24 = new PubVIP.CheckBoxEx(this.components);
            this.cb25 = new PubVIP.CheckBoxEx(this.components);
            this.cb26 = new PubVIP.CheckBoxEx(this.components);
            this.cb27 = new PubVIP.CheckBoxEx(this.components);
            this.cb28 = new PubVIP.CheckBoxEx(this.components);
            this.cb29 = new PubVIP.CheckBoxEx(this.components);
            this.cb30 = new PubVIP.CheckBoxEx(this.components);
            this.cb31 = new PubVIP.CheckBoxEx(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.cb31);
            this.plMain.Controls.Add(this.cb30);
            this.plMain.Controls.Add(this.cb29);
            this.plMain.Controls.Add(this.cb28);
            this.plMain.Controls.Add(this.cb27);
            this.plMain.Controls.Add(this.cb26);
            this.plMain.Controls.Add(this.cb25);
            this.plMain.Controls.Add(this.cb24);
            this.plMain.Controls.Add(this.cb23);
            this.plMain.Controls.Add(this.cb22);
            this.plMain.Controls.Add(this.cb21);
            this.plMain.Controls.Add(this.cb20);
            this.plMain.Controls.Add(this.cb19);
            this.plMain.Controls.Add(this.cb18);
            this.plMain.Controls.Add(this.cb17);
            this.plMain.Controls.Add(this.cb16);
            this.plMain.Controls.Add(this.cb15);
            this.plMain.Controls.Add(this.cb14);
            this.plMain.Controls.Add(this.cb13);
            this.plMain.Controls.Add(this.cb12);
            this.plMain.Controls.Add(this.cb11);
            this.plMain.Controls.Add(this.cb10);
            this.plMain.Controls.Add(this.cb9);
            this.plMain.Controls.Add(this.cb8);
            this.plMain.Controls.Add(this.cb7);
            this.plMain.Controls.Add(this.cb6);
            this.plMain.Controls.Add(this.cb5);
            this.plMain.Controls.Add(this.cb4);
            this.plMain.Controls.Add(this.cb3);
            this.plMain.Controls.Add(this.cb2);
            this.plMain.Controls.Add(this.cb1);
            this.plMain.Location = new System.Drawing.Point(0, 27);
            this.plMain.Size = new System.Drawing.Size(418, 237);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.btnDouble);
            this.plBottom.Controls.Add(this.btnSign);
            this.plBottom.Controls.Add(this.btnNoAll);
            this.plBottom.Controls.Add(this.btnAll);
            this.plBottom.Location = new System.Drawing.Point(0, 222);
            this.plBottom.Size = new System.Drawing.Size(418, 42);
            this.plBottom.Controls.SetChildIndex(this.btnOK, 0);
            this.plBottom.Controls.SetChildIndex(this.btnEsc, 0);
            this.plBottom.Controls.SetChildIndex(this.btnAll, 0);
            this.plBottom.Controls.SetChildIndex(this.btnNoAll, 0);
            this.plBottom.Controls.SetChildIndex(this.btnSign, 0);
            this.plBottom.Controls.SetChildIndex(this.btnDouble, 0);
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lbTitle.Size = new System.Drawing.Size(418, 27);
            this.lbTitle.Text = "日期选择";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(344, 8);
            this.btnEsc.Size = new System.Drawing.Size(62, 23);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(274, 8);
            this.btnOK.Size = new System.Drawing.Size(62, 23);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAll
            // 
            this.btnAll.ForeColor = System.Drawing.Color.Transparent;
            this.btnAll.Location = new System.Drawing.Point(13, 8);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(60, 23);
            this.btnAll.TabIndex = 2;
            this.btnAll.Text = "全选(&A)";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnNoAll
            // 
            this.btnNoAll.ForeColor = System.Drawing.Color.Transparent;
            this.btnNoAll.Location = new System.Drawing.Point(77, 8);
            this.btnNoAll.Name = "btnNoAll";
            this.btnNoAll.Size = new System.Drawing.Size(60, 23);
            this.btnNoAll.TabIndex = 3;
            this.btnNoAll.Text = "全不选(&B)";
            this.btnNoAll.UseVisualStyleBackColor = true;
            this.btnNoAll.Click += new System.EventHandler(this.btnNoAll_Click);
            // 
            // btnSign
            // 
            this.btnSign.ForeColor = System.Drawing.Color.Transparent;
            this.btnSign.Location = new System.Drawing.Point(143, 8);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(60, 23);
            this.btnSign.TabIndex = 4;
            this.btnSign.Text = "单日(&D)";
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnDouble
            // 
            this.btnDouble.ForeColor = System.Drawing.Color.Transparent;
            this.btnDouble.Location = new System.Drawing.Point(207, 8);
            this.btnDouble.Name = "btnDouble";
            this.btnDouble.Size = new System.Drawing.Size(60, 23);
            this.btnDouble.TabIndex = 5;
            this.btnDouble.Text = "双日(&S)";
            this.btnDouble.UseVisualStyleBackColor = true;
            this.btnDouble.Click += new System.EventHandler(this.btnDouble_Click);
            // 
            // cb1
            // 
            this.cb1.AutoSize = true;
            this.cb1.BackColor = System.Drawing.Color.Transparent;
            this.cb1.Location = new System.Drawing.Point(16, 21);
            this.cb1.Name = "cb1";
            this.cb1.Size = new System.Drawing.Size(36, 16);
            this.cb1.TabIndex = 0;
            this.cb1.Text = "01";
            this.cb1.UseVisualStyleBackColor = false;
            // 
            // cb2
            // 
            this.cb2.AutoSize = true;
            this.cb2.BackColor = System.Drawing.Color.Transparent;
            this.cb2.Location = new System.Drawing.Point(73, 21);
            this.cb2.Name = "cb2";
            this.cb2.Size = new System.Drawing.Size(36, 16);
            this.cb2.TabIndex = 1;
            this.cb2.Text = "02";
            this.cb2.UseVisualStyleBackColor = false;
            // 
            // cb3
            // 
            this.cb3.AutoSize = true;
            this.cb3.BackColor = System.Drawing.Color.Transparent;
            this.cb3.Location = new System.Drawing.Point(130, 21);
            this.cb3.Name = "cb3";
            this.cb3.Size = new System.Drawing.Size(36, 16);
            this.cb3.TabIndex = 2;
            this.cb3.Text = "03";
            this.cb3.UseVisualStyleBackColor = false;
            // 
            // cb4
            // 
            this.cb4.AutoSize = true;
            this.cb4.BackColor = System.Drawing.Color.Transparent;
            this.cb4.Location = new System.Drawing.Point(187, 21);
            this.cb4.Name = "cb4";
            this.cb4.Size = new System.Drawing.Size(36, 16);
            this.cb4.TabIndex = 3;
            this.cb4.Text = "04";
            this.cb4.UseVisualStyleBackColor = false;
            // 
            // cb5
            // 
            this.cb5.AutoSize = true;
            this.cb5.BackColor = System.Drawing.Color.Transparent;
            this.cb5.Location = new System.Drawing.Point(244, 21);
            this.cb5.Name = "cb5";
            this.cb5.Size = new System.Drawing.Size(36, 16);
            this.cb5.TabIndex = 4;
            this.cb5.Text = "05";
            this.cb5.UseVisualStyleBackColor = false;
            // 
            // cb6
            // 
            this.cb6.AutoSize = true;
            this.cb6.BackColor = System.Drawing.Color.Transparent;
            this.cb6.Location = new System.Drawing.Point(301, 21);
            this.cb6.Name = "cb6";
            this.cb6.Size = new System.Drawing.Size(36, 16);
            this.cb6.TabIndex = 5;
            this.cb6.Text = "06";
            this.cb6.UseVisualStyleBackColor = false;
            // 
            // cb7
            // 
            this.cb7.AutoSize = true;
            this.cb7.BackColor = System.Drawing.Color.Transparent;
            this.cb7.Location = new System.Drawing.Point(358, 21);
            this.cb7.Name = "cb7";
            this.cb7.Size = new System.Drawing.Size(36, 16);
            this.cb7.TabIndex = 6;
            this.cb7.Text = "07";
            this.cb7.UseVisualStyleBackColor = false;
            // 
            // cb8
            // 
            this.cb8.AutoSize = true;
            this.cb8.BackColor = System.Drawing.Color.Transparent;
            this.cb8.Location = new System.Drawing.Point(16, 51);
            this.cb8.Name = "cb8";
            this.cb8.Size = new System.Drawing.Size(36, 16);
            this.cb8.TabIndex = 7;
            this.cb8.Text = "08";
            this.cb8.UseVisualStyleBackColor = false;
            // 
            // cb9
            // 
            this.cb9.AutoSize = true;
            this.cb9.BackColor = System.Drawing.Color.Transparent;
            this.cb9.Location = new System.Drawing.Point(73, 51);
            this.cb9.Name = "cb9";
            this.cb9.Size = new System.Drawing.Size(36, 16);
            this.cb9.TabIndex = 8;
            this.cb9.Text = "09";
            this.cb9.UseVisualStyleBackColor = false;
            // 
            // cb10
            // 
            this.cb10.AutoSize = true;
            this.cb10.BackColor = System.Drawing.Color.Transparent;
            this.cb10.Location = new System.Drawing.Point(130, 51);
            this.cb10.Name = "cb10";
            this.cb10.Size = new System.Drawing.Size(36, 16);
            this.cb10.TabIndex = 9;
            this.cb10.Text = "10";
            this.cb10.UseVisualStyleBackColor = false;
            // 
            // cb11
            // 
            this.cb11.AutoSize = true;
            this.cb11.BackColor = System.Drawing.Color.Transparent;
            this.cb11.Location = new System.Drawing.Point(187, 51);
            this.cb11.Name = "cb11";
            this.cb11.Size = new System.Drawing.Size(36, 16);
            this.cb11.TabIndex = 10;
            this.cb11.Text = "11";
            this.cb11.UseVisualStyleBackColor = false;
            // 
            // cb12
            // 
            this.cb12.AutoSize = true;
            this.cb12.BackColor = System.Drawing.Color.Transparent;
            this.cb12.Location = new System.Drawing.Point(244, 51);
            this.cb12.Name = "cb12";
            this.cb12.Size = new System.Drawing.Size(36, 16);
            this.cb12.TabIndex = 11;
            this.cb12.Text = "12";
            this.cb12.UseVisualStyleBackColor = false;
            // 
            // cb13
            // 
            this.cb13.AutoSize = true;
            this.cb13.BackColor = System.Drawing.Color.Transparent;
            this.cb13.Location = new System.Drawing.Point(301, 51);
            this.cb13.Name = "cb13";
            this.cb13.Size = new System.Drawing.Size(36, 16);
            this.cb13.TabIndex = 12;
            this.cb13.Text = "13";
            this.cb13.UseVisualStyleBackColor = false;
            // 
            // cb14
            // 
            this.cb14.AutoSize = true;
            this.cb14.BackColor = System.Drawing.Color.Transparent;
            this.cb14.Location = new System.Drawing.Point(358, 51);
            this.cb14.Name = "cb14";
            this.cb14.Size = new System.Drawing.Size(36, 16);
            this.cb14.TabIndex = 13;
            this.cb14.Text = "14";
            this.cb14.UseVisualStyleBackColor = false;
            // 
            // cb15
            // 
            this.cb15.AutoSize = true;
            this.cb15.BackColor = System.Drawing.Color.Transparent;
            this.cb15.Location = new System.Drawing.Point(16, 82);
            this.cb15.Name = "cb15";
            this.cb15.Size = new System.Drawing.Size(36, 16);
            this.cb15.TabIndex = 14;
            this.cb15.Text = "15";
            this.cb15.UseVisualStyleBackColor = false;
            // 
            // cb16
            // 
            this.cb16.AutoSize = true;
            this.cb16.BackColor = System.Drawing.Color.Transparent;
            this.cb16.Location = new System.Drawing.Point(73, 82);
            this.cb16.Name = "cb16";
            this.cb16.Size = new System.Drawing.Size(36, 16);
            this.cb16.TabIndex = 15;
            this.cb16.Text = "16";
            this.cb16.UseVisualStyleBackColor = false;
            // 
            // cb17
            // 
            this.cb17.AutoSize = true;
            this.cb17.BackColor = System.Drawing.Color.Transparent;
            this.cb17.Location = new System.Drawing.Point(130, 82);
            this.cb17.Name = "cb17";
            this.cb17.Size = new System.Drawing.Size(36, 16);
            this.cb17.TabIndex = 16;
            this.cb17.Text = "17";
            this.cb17.UseVisualStyleBackColor = false;
            // 
            // cb18
            // 
            this.cb18.AutoSize = true;
            this.cb18.BackColor = System.Drawing.Color.Transparent;
            this.cb18.Location = new System.Drawing.Point(187, 82);
            this.cb18.Name = "cb18";
            this.cb18.Size = new System.Drawing.Size(36, 16);
            this.cb18.TabIndex = 17;
            this.cb18.Text = "18";
            this.cb18.UseVisualStyleBackColor = false;
            // 
            // cb19
            // 
            this.cb19.AutoSize = true;
            this.cb19.BackColor = System.Drawing.Color.Transparent;
            this.cb19.Location = new System.Drawing.Point(244, 82);
            this.cb19.Name = "cb19";
            this.cb19.Size = new System.Drawing.Size(36, 16);
            this.cb19.TabIndex = 18;
            this.cb19.Text = "19";
            this.cb19.UseVisualStyleBackColor = false;
            // 
            // cb20
            // 
            this.cb20.AutoSize = true;
            this.cb20.BackColor = System.Drawing.Color.Transparent;
            this.cb20.Location = new System.Drawing.Point(301, 82);
            this.cb20.Name = "cb20";
            this.cb20.Size = new System.Drawing.Size(36, 16);
            this.cb20.TabIndex = 19;
            this.cb20.Text = "20";
            this.cb20.UseVisualStyleBackColor = false;
            // 
            // cb21
            // 
            this.cb21.AutoSize = true;
            this.cb21.BackColor = System.Drawing.Color.Transparent;
            this.cb21.Location = new System.Drawing.Point(358, 82);
            this.cb21.Name = "cb21";
            this.cb21.Size = new System.Drawing.Size(36, 16);
            this.cb21.TabIndex = 20;
            this.cb21.Text = "21";
            this.cb21.UseVisualStyleBackColor = false;
            // 
            // cb22
            // 
            this.cb22.AutoSize = true;
            this.cb22.BackColor = System.Drawing.Color.Transparent;
            this.cb22.Location = new System.Drawing.Point(16, 117);
            this.cb22.Name = "cb22";
            this.cb22.Size = new System.Drawing.Size(36, 16);
            this.cb22.TabIndex = 21;
            this.cb22.Text = "22";
            this.cb22.UseVisualStyleBackColor = false;
            // 
            // cb23
            // 
            this.cb23.AutoSize = true;
            this.cb23.BackColor = System.Drawing.Color.Transparent;
            this.cb23.Location = new System.Drawing.Point(73, 117);
            this.cb23.Name = "cb23";
            this.cb23.Size = new System.Drawing.Size(36, 16);
            this.cb23.TabIndex = 22;
            this.cb23.Text = "23";
            this.cb23.UseVisualStyleBackColor = false;
            // 
            // cb24
            // 
            this.cb24.AutoSize = true;
            this.cb24.BackColor = System.Drawing.Color.Transparent;
            this.cb24.Location = new System.Drawing.Point(130, 117);
            this.cb24.Name = "cb24";
            this.cb24.Size = new System.Drawing.Size(36, 16);
            this.cb24.TabIndex = 23;
            this.cb24.Text = "24";
            this.cb24.UseVisualStyleBackColor = false;
            // 
            // cb25
            // 
            this.cb25.AutoSize = true;
            this.cb25.BackColor = System.Drawing.Color.Transparent;
            this.cb25.Location = new System.Drawing.Point(187, 117);
            this.cb25.Name = "cb25";
            this.cb25.Size = new System.Drawing.Size(36, 16);
            this.cb25.TabIndex = 24;
            this.cb25.Text = "25";
            this.cb25.UseVisualStyleBackColor = false;
            // 
            // cb26
            // 
            this.cb26.AutoSize = true;
            this.cb26.BackColor = System.Drawing.Color.Transparent;
            this.cb26.Location = new System.Drawing.Point(244, 117);
            this.cb26.Name = "cb26";
            this.cb26.Size = new System.Drawing.Size(36, 16);
            this.cb26.TabIndex = 25;
            this.cb26.Text = "26";
            this.cb26.UseVisualStyleBackColor = false;
            // 
            // cb27
            // 
            this.cb27.AutoSize = true;
            this.cb27.BackColor = System.Drawing.Color.Transparent;
            this.cb27.Location = new System.Drawing.Point(301, 117);
            this.cb27.Name = "cb27";
            this.cb27.Size = new System.Drawing.Size(36, 16);
            this.cb27.TabIndex = 26;
            this.cb27.Text = "27";
            this.cb27.UseVisualStyleBackColor = false;
            // 
            // cb28
            // 
            this.cb28.AutoSize = true;
            this.cb28.BackColor = System.Drawing.Color.Transparent;
            this.cb28.Location = new System.Drawing.Point(358, 117);
            this.cb28.Name = "cb28";
            this.cb28.Size = new System.Drawing.Size(36, 16);
            this.cb28.TabIndex = 27;
            this.cb28.Text = "28";
            this.cb28.UseVisualStyleBackColor = false;
            // 
            // cb29
            // 
            this.cb29.AutoSize = true;
            this.cb29.BackColor = System.Drawing.Color.Transparent;
            this.cb29.Location = new System.Drawing.Point(16, 151);
            this.cb29.Name = "cb29";
            this.cb29.Size = new System.Drawing.Size(36, 16);
            this.cb29.TabIndex = 28;
            this.cb29.Text = "29";
            this.cb29.UseVisualStyleBackColor = false;
            // 
            // cb30
            // 
            this.cb30.AutoSize = true;
            this.cb30.BackColor = System.Drawing.Color.Transparent;
            this.cb30.Location = new System.Drawing.Point(73, 151);
            this.cb30.Name = "cb30";
            this.cb30.Size = new System.Drawing.Size(36, 16);
            this.cb30.TabIndex = 29;
            this.cb30.Text = "30";
            this.cb30.UseVisualStyleBackColor = false;
            // 
            // cb31
            // 
            this.cb31.AutoSize = true;
            this.cb31.BackColor = System.Drawing.Color.Transparent;
            this.cb31.Location = new System.Drawing.Point(130, 151);
            this.cb31.Name = "cb31";
            this.cb31.Size = new System.Drawing.Size(36, 16);
            this.cb31.TabIndex = 30;
            this.cb31.Text = "31";
            this.cb31.UseVisualStyleBackColor = false;
            // 
            // FrmDaySel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 264);
            this.Name = "FrmDaySel";
            this.Text = "FrmDaySel";
            this.Load += new System.EventHandler(this.FrmDaySel_Load);
            this.plMain.ResumeLayout(false);
            this.plMain.PerformLayout();
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
