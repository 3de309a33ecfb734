/*
 * Provides a borderless dialog base with a title label, a main panel and an OK/Exit button bar; OK
 * closes with DialogResult OK, while Exit or the Escape key closes with Cancel, and IsCancel
 * records the choice. Derived forms apply styling by overriding InitSkinStyle, which runs before
 * Load handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 子窗体基类
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FrmChild : FrmBase
    {
        #region 定义

        /// <summary>
        /// Starts true, so a form closed any way other than btnOK_Click reports cancelled.
        /// </summary>
        protected bool _isCancel = true;
        public bool IsCancel
        {
            get { return _isCancel; }
        }

        #endregion

        #region 构造函数

        public FrmChild()
            : base()
        {            
            // The base constructor has already run FrmBase's InitializeComponent, so this one adds
            // the child controls on top of that setup.
            InitializeComponent();
            // Lets the form see Escape before the focused control does.
            this.KeyPreview = true;
        }

        #endregion

        #region 重载方法

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises Load, so Load handlers see the styled form.
            InitSkinStyle(); 
            base.OnLoad(e);
        }

        #endregion

        #region 事件处理

        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            _isCancel = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected virtual void btnEsc_Click(object sender, EventArgs e)
        {
            _isCancel = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region 按键响应

        private void FrmChild_KeyDown(object sender, KeyEventArgs e)
        {
            // 按键处理
            if (e.KeyData == Keys.Escape)
            {
                // Sender and args are null here, so overrides of btnEsc_Click must not rely on
                // them.
                this.btnEsc_Click(null, null);
            }
        }

        #endregion

        #region 设计器代码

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbTitle = new System.Windows.Forms.Label();
            this.plMain = new PanelEx(this.components);
            this.plBottom = new PanelEx(this.components);
            this.btnEsc = new ButtonEx(this.components);
            this.btnOK = new ButtonEx(this.components);
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbTitle.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.Location = new System.Drawing.Point(0, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(355, 37);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "标题";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // plMain
            // 
            this.plMain._setRoundRadius = 0;
            this.plMain.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.plMain.BorderType = System.Windows.Forms.DockStyle.None;
            this.plMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plMain.Location = new System.Drawing.Point(0, 37);
            this.plMain.Name = "plMain";
            this.plMain.Roundstyle = PubVIP.RoundStyle.Top;
            this.plMain.Size = new System.Drawing.Size(355, 225);
            this.plMain.TabIndex = 2;
            // 
            // plBottom
            // 
            this.plBottom._setRoundRadius = 0;
            this.plBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.plBottom.BorderColor = System.Drawing.Color.White;
            this.plBottom.BorderType = System.Windows.Forms.DockStyle.None;
            this.plBottom.Controls.Add(this.btnEsc);
            this.plBottom.Controls.Add(this.btnOK);
            this.plBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plBottom.Location = new System.Drawing.Point(0, 262);
            this.plBottom.Name = "plBottom";
            this.plBottom.Roundstyle = PubVIP.RoundStyle.Bottom;
            this.plBottom.Size = new System.Drawing.Size(355, 43);
            this.plBottom.TabIndex = 3;
            // 
            // btnEsc
            // 
            this.btnEsc.ForeColor = System.Drawing.Color.Transparent;
            this.btnEsc.Location = new System.Drawing.Point(192, 7);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(75, 23);
            this.btnEsc.TabIndex = 1;
            this.btnEsc.Text = "退出(&Esc)";
            this.btnEsc.UseVisualStyleBackColor = true;
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // btnOK
            // 
            this.btnOK.ForeColor = System.Drawing.Color.Transparent;
            this.btnOK.Location = new System.Drawing.Point(79, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmChild
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(355, 305);
            this.Controls.Add(this.plMain);
            this.Controls.Add(this.plBottom);
            this.Controls.Add(this.lbTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmChild";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmChild";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmChild_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmChild_KeyDown);
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected Label lbTitle;
        public PanelEx plMain;
        protected PanelEx plBottom;
        protected ButtonEx btnEsc;
        protected ButtonEx btnOK;

        private void FrmChild_Paint(object sender, PaintEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// 初始化界面皮肤样式
        /// </summary>
        protected virtual void InitSkinStyle()
        {

        }

        #endregion
    }
}
