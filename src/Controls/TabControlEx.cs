using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Tab control that draws its own tabs: the selected tab white, the others in BaseColor, each
    /// with MyLogoImg (when set) before its caption and, when ShowCloser is on, a close mark that
    /// removes the tab when clicked.
    /// </summary>
    public class TabControlEx : TabControl
    {
        private Color _baseColor = SystemColors.Control;
        private Image _myLogoImg;
        private bool _showCloser;

        public TabControlEx()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color BaseColor { get { return _baseColor; } set { _baseColor = value; Invalidate(); } }
        public Image MyLogoImg { get { return _myLogoImg; } set { _myLogoImg = value; Invalidate(); } }
        public bool ShowCloser { get { return _showCloser; } set { _showCloser = value; Invalidate(); } }

        private Rectangle CloserRect(int index)
        {
            Rectangle tab = GetTabRect(index);
            int size = Font.Height;
            return new Rectangle(tab.Right - size - 2, tab.Top + (tab.Height - size) / 2, size, size);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle tab = GetTabRect(e.Index);
            using (Brush back = new SolidBrush(e.Index == SelectedIndex ? Color.White : _baseColor))
                e.Graphics.FillRectangle(back, tab);
            Rectangle text = tab;
            if (_myLogoImg != null)
            {
                int size = tab.Height - 4;
                e.Graphics.DrawImage(_myLogoImg, tab.Left + 2, tab.Top + 2, size, size);
                text = new Rectangle(tab.Left + size + 4, tab.Top, tab.Width - size - 4, tab.Height);
            }
            if (_showCloser)
            {
                text.Width -= Font.Height + 2;
                TextRenderer.DrawText(e.Graphics, "×", Font, CloserRect(e.Index), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, text, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!_showCloser) return;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (CloserRect(i).Contains(e.Location))
                {
                    TabPages.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
