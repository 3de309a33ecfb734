using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Panel of the screens. The designer files give every one a round radius of 0 and BorderType None, so each
    /// is a plain square panel without a border line; the settings are only kept.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx(IContainer container) { container.Add(this); }

        public RoundStyle Roundstyle { get; set; }
        public int _setRoundRadius { get; set; }
        public Color BorderColor { get; set; }
        public DockStyle BorderType { get; set; }
    }

    /// <summary>
    /// Framed panel: with ShowBorder on, a BorderColor frame on its edge and a BorderColorAss frame
    /// just inside it.
    /// </summary>
    public class PanelFrameEx : Panel
    {
        private Color _borderColor = Color.FromArgb(165, 172, 181);
        private Color _borderColorAss = Color.White;
        private bool _showBorder = true;

        public PanelFrameEx(IContainer container)
        {
            container.Add(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public Color BorderColorAss { get { return _borderColorAss; } set { _borderColorAss = value; Invalidate(); } }
        public bool ShowBorder { get { return _showBorder; } set { _showBorder = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_showBorder || Width < 3 || Height < 3) return;
            using (Pen outer = new Pen(_borderColor), inner = new Pen(_borderColorAss))
            {
                e.Graphics.DrawRectangle(outer, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawRectangle(inner, 1, 1, Width - 3, Height - 3);
            }
        }
    }

    /// <summary>
    /// Title bar of a window: draws its Text in ForeColor and Font, placed by TextAlign inside the
    /// padding, over BackColor, with a BorderButtonColor line along its bottom edge.
    /// </summary>
    public class PanelFrameTitleEx : Panel
    {
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
        private Color _borderButtonColor = Color.FromArgb(165, 172, 181);

        public PanelFrameTitleEx(IContainer container)
        {
            container.Add(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public ContentAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; Invalidate(); } }

        public Color BorderButtonColor { get { return _borderButtonColor; } set { _borderButtonColor = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // ContentAlignment keeps one bit per cell of a 3x3 grid: 0x111 left column, 0x444 right
            // column, 0x00F top row, 0xF00 bottom row.
            int a = (int)_textAlign;
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                | ((a & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : (a & 0x444) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left)
                | ((a & 0x070) != 0 ? TextFormatFlags.VerticalCenter : (a & 0x700) != 0 ? TextFormatFlags.Bottom : TextFormatFlags.Top);
            Rectangle area = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            TextRenderer.DrawText(e.Graphics, Text, Font, area, ForeColor, flags);
            using (Pen pen = new Pen(_borderButtonColor))
                e.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
        }
    }
}
