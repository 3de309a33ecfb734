namespace PubVIP.ExControl
{
    partial class UCPlusView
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
            this.pnlDate = new PubVIP.PanelEx(this.components);
            this.labelEx2 = new PubVIP.LabelEx(this.components);
            this.lbDate = new PubVIP.LabelEx(this.components);
            this.pnlPrice = new PubVIP.PanelEx(this.components);
            this.lbRealPrice = new PubVIP.LabelEx(this.components);
            this.lbYJ = new PubVIP.LabelEx(this.components);
            this.lbPrice = new PubVIP.LabelEx(this.components);
            this.lbRMB = new PubVIP.LabelEx(this.components);
            this.pnlBack = new PubVIP.PanelEx(this.components);
            this.pnlDate.SuspendLayout();
            this.pnlPrice.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDate
            // 
            this.pnlDate._setRoundRadius = 0;
            this.pnlDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.pnlDate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlDate.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlDate.Controls.Add(this.labelEx2);
            this.pnlDate.Controls.Add(this.lbDate);
            this.pnlDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDate.Location = new System.Drawing.Point(3, 3);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(80, 74);
            this.pnlDate.TabIndex = 0;
            // 
            // labelEx2
            // 
            this.labelEx2.BackColor = System.Drawing.Color.Transparent;
            this.labelEx2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelEx2.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx2.ForeColor = System.Drawing.Color.White;
            this.labelEx2.Location = new System.Drawing.Point(0, 42);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(80, 32);
            this.labelEx2.TabIndex = 1;
            this.labelEx2.Text = "天";
            this.labelEx2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelEx2.UserProperty = "";
            // 
            // lbDate
            // 
            this.lbDate.BackColor = System.Drawing.Color.Transparent;
            this.lbDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbDate.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDate.ForeColor = System.Drawing.Color.White;
            this.lbDate.Location = new System.Drawing.Point(0, 0);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(80, 42);
            this.lbDate.TabIndex = 0;
            this.lbDate.Text = "3654";
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbDate.UserProperty = "";
            // 
            // pnlPrice
            // 
            this.pnlPrice._setRoundRadius = 0;
            this.pnlPrice.BackColor = System.Drawing.Color.White;
            this.pnlPrice.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlPrice.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlPrice.Controls.Add(this.lbRealPrice);
            this.pnlPrice.Controls.Add(this.lbYJ);
            this.pnlPrice.Controls.Add(this.lbPrice);
            this.pnlPrice.Controls.Add(this.lbRMB);
            this.pnlPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPrice.Location = new System.Drawing.Point(83, 3);
            this.pnlPrice.Name = "pnlPrice";
            this.pnlPrice.Size = new System.Drawing.Size(154, 74);
            this.pnlPrice.TabIndex = 1;
            // 
            // lbRealPrice
            // 
            this.lbRealPrice.AutoSize = true;
            this.lbRealPrice.BackColor = System.Drawing.Color.Transparent;
            this.lbRealPrice.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbRealPrice.ForeColor = System.Drawing.Color.Black;
            this.lbRealPrice.Location = new System.Drawing.Point(93, 54);
            this.lbRealPrice.Name = "lbRealPrice";
            this.lbRealPrice.Size = new System.Drawing.Size(42, 14);
            this.lbRealPrice.TabIndex = 3;
            this.lbRealPrice.Text = "￥800";
            this.lbRealPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRealPrice.UserProperty = "";
            // 
            // lbYJ
            // 
            this.lbYJ.AutoSize = true;
            this.lbYJ.BackColor = System.Drawing.Color.Transparent;
            this.lbYJ.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbYJ.ForeColor = System.Drawing.Color.Black;
            this.lbYJ.Location = new System.Drawing.Point(56, 54);
            this.lbYJ.Name = "lbYJ";
            this.lbYJ.Size = new System.Drawing.Size(35, 14);
            this.lbYJ.TabIndex = 2;
            this.lbYJ.Text = "原价";
            this.lbYJ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbYJ.UserProperty = "";
            // 
            // lbPrice
            // 
            this.lbPrice.AutoSize = true;
            this.lbPrice.BackColor = System.Drawing.Color.Transparent;
            this.lbPrice.Font = new System.Drawing.Font("宋体", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPrice.ForeColor = System.Drawing.Color.Red;
            this.lbPrice.Location = new System.Drawing.Point(24, 10);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(129, 35);
            this.lbPrice.TabIndex = 1;
            this.lbPrice.Text = "100.00";
            this.lbPrice.UserProperty = "";
            // 
            // lbRMB
            // 
            this.lbRMB.AutoSize = true;
            this.lbRMB.BackColor = System.Drawing.Color.Transparent;
            this.lbRMB.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbRMB.ForeColor = System.Drawing.Color.Red;
            this.lbRMB.Location = new System.Drawing.Point(2, 19);
            this.lbRMB.Name = "lbRMB";
            this.lbRMB.Size = new System.Drawing.Size(32, 22);
            this.lbRMB.TabIndex = 0;
            this.lbRMB.Text = "￥";
            this.lbRMB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbRMB.UserProperty = "";
            // 
            // pnlBack
            // 
            this.pnlBack._setRoundRadius = 0;
            this.pnlBack.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlBack.BorderType = System.Windows.Forms.DockStyle.None;
            this.pnlBack.Controls.Add(this.pnlPrice);
            this.pnlBack.Controls.Add(this.pnlDate);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(3);
            this.pnlBack.Size = new System.Drawing.Size(240, 80);
            this.pnlBack.TabIndex = 2;
            // 
            // UCPlusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBack);
            this.Name = "UCPlusView";
            this.Size = new System.Drawing.Size(240, 80);
            this.pnlDate.ResumeLayout(false);
            this.pnlPrice.ResumeLayout(false);
            this.pnlPrice.PerformLayout();
            this.pnlBack.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PanelEx pnlDate;
        private PanelEx pnlPrice;
        private LabelEx labelEx2;
        private LabelEx lbDate;
        private LabelEx lbRealPrice;
        private LabelEx lbYJ;
        private LabelEx lbPrice;
        private LabelEx lbRMB;
        private PanelEx pnlBack;
    }
}
