namespace PubVIP.ExControl
{
    partial class UCPayButtonEx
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlback = new PubVIP.PanelEx(this.components);
            this.lbPay = new PubVIP.LabelEx(this.components);
            this.lbPayName = new PubVIP.LabelEx(this.components);
            this.pnlback.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlback
            // 
            this.pnlback._setRoundRadius = 0;
            this.pnlback.BackColor = System.Drawing.Color.White;
            this.pnlback.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlback.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlback.Controls.Add(this.lbPay);
            this.pnlback.Controls.Add(this.lbPayName);
            this.pnlback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlback.Location = new System.Drawing.Point(0, 0);
            this.pnlback.Name = "pnlback";
            this.pnlback.Padding = new System.Windows.Forms.Padding(3);
            this.pnlback.Size = new System.Drawing.Size(100, 60);
            this.pnlback.TabIndex = 0;
            // 
            // lbPay
            // 
            this.lbPay.AutoSize = true;
            this.lbPay.BackColor = System.Drawing.Color.Transparent;
            this.lbPay.Location = new System.Drawing.Point(71, 3);
            this.lbPay.Name = "lbPay";
            this.lbPay.Size = new System.Drawing.Size(23, 12);
            this.lbPay.TabIndex = 1;
            this.lbPay.Text = "RMB";
            this.lbPay.UserProperty = "";
            this.lbPay.Visible = false;
            // 
            // lbPayName
            // 
            this.lbPayName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.lbPayName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbPayName.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPayName.ForeColor = System.Drawing.Color.White;
            this.lbPayName.Location = new System.Drawing.Point(3, 3);
            this.lbPayName.Name = "lbPayName";
            this.lbPayName.Size = new System.Drawing.Size(94, 54);
            this.lbPayName.TabIndex = 0;
            this.lbPayName.Text = "微信支付";
            this.lbPayName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbPayName.UserProperty = "";
            // 
            // UCPayButtonEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlback);
            this.Name = "UCPayButtonEx";
            this.Size = new System.Drawing.Size(100, 60);
            this.pnlback.ResumeLayout(false);
            this.pnlback.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PanelEx pnlback;
        private LabelEx lbPayName;
        private LabelEx lbPay;
    }
}
