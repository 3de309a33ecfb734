using System;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 扫描电子会员卡：扫码枪把码输入文本框，回车确认
    /// </summary>
    public partial class FrmScanCode : FrmChild
    {
        private string _strCodeNo = string.Empty;

        /// <summary>
        /// 扫到的码；取消时为空
        /// </summary>
        public string StrCodeNo
        {
            get { return _strCodeNo; }
        }

        public FrmScanCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog over a dimmed layer that covers the caller's window.
        /// </summary>
        public DialogResult ShowDialogWithMack(Point location, int width, int height)
        {
            using (Form mask = new Form())
            {
                mask.FormBorderStyle = FormBorderStyle.None;
                mask.StartPosition = FormStartPosition.Manual;
                mask.ShowInTaskbar = false;
                mask.BackColor = Color.Black;
                mask.Opacity = 0.3;
                mask.Bounds = new Rectangle(location, new Size(width, height));
                mask.Show();
                return this.ShowDialog(mask);
            }
        }

        private void FrmScanCode_Load(object sender, EventArgs e)
        {
            InitBorder();
            this.ActiveControl = txtCode;
        }

        /// <summary>
        /// The scanner ends each code with Enter.
        /// </summary>
        private void txtCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(null, null);
                e.Handled = true;
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            _strCodeNo = txtCode.Text.Trim();
            base.btnOK_Click(sender, e);
        }
    }
}
