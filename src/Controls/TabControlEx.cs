using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Tab control that draws its own tabs: the selected tab white, the others in BaseColor, each with
    /// its caption centred.
    /// </summary>
    public class TabControlEx : TabControl
    {
        private Color _baseColor = SystemColors.Control;

        public TabControlEx()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color BaseColor { get { return _baseColor; } set { _baseColor = value; Invalidate(); } }

        // Set by the designer file: no logo and no close mark.
        public Image MyLogoImg { get; set; }
        public bool ShowCloser { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle tab = GetTabRect(e.Index);
            using (Brush back = new SolidBrush(e.Index == SelectedIndex ? Color.White : _baseColor))
                e.Graphics.FillRectangle(back, tab);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, tab, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
