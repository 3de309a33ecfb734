namespace PubVIP
{
    partial class UCCombList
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
            this.cbbList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbbList
            // 
            this.cbbList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbList.FormattingEnabled = true;
            this.cbbList.Location = new System.Drawing.Point(0, 0);
            this.cbbList.Name = "cbbList";
            this.cbbList.Size = new System.Drawing.Size(129, 20);
            this.cbbList.TabIndex = 0;
            this.cbbList.SelectedIndexChanged += new System.EventHandler(this.cbbList_SelectedIndexChanged);
            // 
            // UCCombList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbbList);
            this.Name = "UCCombList";
            this.Size = new System.Drawing.Size(129, 25);
            this.Load += new System.EventHandler(this.UCCombList_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cbbList;
    }
}
