using System.ComponentModel;
namespace PubVIP
{
    partial class FrmVipQuery
    {
        /// <summary>
        /// 必须的设计器变量
        /// </summary>
        private IContainer components;

        private NumKeyBoard NKey;
        private ButtonEx btnFace;
        private ButtonEx btnScanCode;
        private ButtonEx btnGetIC;
        private TextBoxEx txtVipNo;
        private System.Windows.Forms.Timer timer1;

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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtVipNo = new PubVIP.TextBoxEx(this.components);
            this.btnGetIC = new PubVIP.ButtonEx(this.components);
            this.btnScanCode = new PubVIP.ButtonEx(this.components);
            this.btnFace = new PubVIP.ButtonEx(this.components);
            this.NKey = new PubVIP.NumKeyBoard();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.NKey);
            this.plMain.Controls.Add(this.btnFace);
            this.plMain.Controls.Add(this.btnScanCode);
            this.plMain.Controls.Add(this.btnGetIC);
            this.plMain.Controls.Add(this.txtVipNo);
            this.plMain.Size = new System.Drawing.Size(362, 231);
            // 
            // plBottom
            // 
            this.plBottom.Location = new System.Drawing.Point(0, 268);
            this.plBottom.Size = new System.Drawing.Size(362, 0);
            // 
            // lbTitle
            // 
            this.lbTitle.Size = new System.Drawing.Size(362, 37);
            this.lbTitle.Text = "会员输入";
            // 
            // txtVipNo
            // 
            this.txtVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNo.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipNo.Location = new System.Drawing.Point(12, 11);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(187, 32);
            this.txtVipNo.TabIndex = 0;
            // 
            // btnGetIC
            // 
            this.btnGetIC.ForeColor = System.Drawing.Color.Transparent;
            this.btnGetIC.Location = new System.Drawing.Point(201, 11);
            this.btnGetIC.Name = "btnGetIC";
            this.btnGetIC.Size = new System.Drawing.Size(49, 32);
            this.btnGetIC.TabIndex = 1;
            this.btnGetIC.Text = "读IC(&F1)";
            this.btnGetIC.UseVisualStyleBackColor = true;
            this.btnGetIC.Click += new System.EventHandler(this.btnGetIC_Click);
            // 
            // btnScanCode
            // 
            this.btnScanCode.ForeColor = System.Drawing.Color.Transparent;
            this.btnScanCode.Location = new System.Drawing.Point(251, 11);
            this.btnScanCode.Name = "btnScanCode";
            this.btnScanCode.Size = new System.Drawing.Size(43, 32);
            this.btnScanCode.TabIndex = 2;
            this.btnScanCode.Text = "电子卡(&F2)";
            this.btnScanCode.UseVisualStyleBackColor = true;
            this.btnScanCode.Click += new System.EventHandler(this.btnScanCode_Click);
            // 
            // btnFace
            // 
            this.btnFace.Enabled = false;
            this.btnFace.ForeColor = System.Drawing.Color.Transparent;
            this.btnFace.Location = new System.Drawing.Point(296, 11);
            this.btnFace.Name = "btnFace";
            this.btnFace.Size = new System.Drawing.Size(61, 32);
            this.btnFace.TabIndex = 3;
            this.btnFace.Text = "人脸识别(&F4)";
            this.btnFace.UseVisualStyleBackColor = true;
            this.btnFace.Click += new System.EventHandler(this.btnFace_Click);
            // 
            // NKey
            // 
            this.NKey._setRoundRadius = 8;
            this.NKey.EnterTag = "{ENTER}";
            this.NKey.Location = new System.Drawing.Point(26, 56);
            this.NKey.Name = "NKey";
            this.NKey.OkBtnBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.NKey.Size = new System.Drawing.Size(305, 164);
            this.NKey.TabIndex = 4;
            // 
            // timer1
            // 
            this.timer1.Interval = 600;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmVipQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 268);
            this.Name = "FrmVipQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmVipQuery";
            this.Load += new System.EventHandler(this.FrmVipQuery_Load);
            this.Shown += new System.EventHandler(this.FrmVipQuery_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVipQuery_KeyDown);
            this.plMain.ResumeLayout(false);
            this.plMain.PerformLayout();
            this.plBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
