namespace PubVIP
{
    partial class FrmScanCode
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TextBoxEx txtCode;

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtCode = new PubVIP.TextBoxEx(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.txtCode);
            this.plMain.Size = new System.Drawing.Size(355, 60);
            // 
            // plBottom
            // 
            this.plBottom.Location = new System.Drawing.Point(0, 97);
            this.plBottom.Size = new System.Drawing.Size(355, 43);
            // 
            // lbTitle
            // 
            this.lbTitle.Size = new System.Drawing.Size(355, 37);
            this.lbTitle.Text = "请扫描电子会员卡";
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCode.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtCode.Location = new System.Drawing.Point(20, 14);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(315, 32);
            this.txtCode.TabIndex = 0;
            this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(192, 10);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(79, 10);
            // 
            // FrmScanCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 140);
            this.Name = "FrmScanCode";
            this.Text = "FrmScanCode";
            this.Load += new System.EventHandler(this.FrmScanCode_Load);
            this.plMain.ResumeLayout(false);
            this.plMain.PerformLayout();
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
