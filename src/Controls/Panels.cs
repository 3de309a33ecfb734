using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Panel with rounded corners and a border line: the corners named by Roundstyle are cut round
    /// with an arc of _setRoundRadius (0 keeps the panel square), and BorderColor draws a line on the
    /// edge named by BorderType (Fill: all four edges, None: no line).
    /// </summary>
    public class PanelEx : Panel
    {
        private RoundStyle _roundstyle = RoundStyle.All;
        private int _radius = 8;
        private Color _borderColor = Color.FromArgb(165, 172, 181);
        private DockStyle _borderType = DockStyle.None;

        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public PanelEx(IContainer container) : this() { container.Add(this); }

        [DefaultValue(RoundStyle.All)]
        public RoundStyle Roundstyle { get { return _roundstyle; } set { _roundstyle = value; ApplyShape(); } }

        /// <summary>
        /// Negative radii are stored as 0.
        /// </summary>
        public int _setRoundRadius { get { return _radius; } set { _radius = value < 0 ? 0 : value; ApplyShape(); } }

        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public DockStyle BorderType { get { return _borderType; } set { _borderType = value; Invalidate(); } }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyShape();
        }

        private void ApplyShape()
        {
            if (_radius > 0 && _roundstyle != RoundStyle.None && Width > 0 && Height > 0)
                using (GraphicsPath path = RoundPath(new Rectangle(0, 0, Width, Height), _radius, _roundstyle))
                    Region = new Region(path);
            else
                Region = null;
            Invalidate();
        }

        /// <summary>
        /// The outline of r with the corners of the style cut by an arc of diameter d.
        /// </summary>
        internal static GraphicsPath RoundPath(Rectangle r, int d, RoundStyle style)
        {
            bool all = style == RoundStyle.All;
            bool top = all || style == RoundStyle.Top, bottom = all || style == RoundStyle.Bottom;
            bool left = all || style == RoundStyle.Left, right = all || style == RoundStyle.Right;
            GraphicsPath path = new GraphicsPath();
            if (top || left) path.AddArc(r.Left, r.Top, d, d, 180, 90); else path.AddLine(r.Left, r.Top, r.Left + 1, r.Top);
            if (top || right) path.AddArc(r.Right - d, r.Top, d, d, 270, 90); else path.AddLine(r.Right - 1, r.Top, r.Right, r.Top);
            if (bottom || right) path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right - 1, r.Bottom);
            if (bottom || left) path.AddArc(r.Left, r.Bottom - d, d, d, 90, 90); else path.AddLine(r.Left + 1, r.Bottom, r.Left, r.Bottom);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_borderType == DockStyle.None) return;
            int r = Width - 1, b = Height - 1;
            using (Pen pen = new Pen(_borderColor))
            {
                if (_borderType == DockStyle.Fill || _borderType == DockStyle.Top) e.Graphics.DrawLine(pen, 0, 0, r, 0);
                if (_borderType == DockStyle.Fill || _borderType == DockStyle.Bottom) e.Graphics.DrawLine(pen, 0, b, r, b);
                if (_borderType == DockStyle.Fill || _borderType == DockStyle.Left) e.Graphics.DrawLine(pen, 0, 0, 0, b);
                if (_borderType == DockStyle.Fill || _borderType == DockStyle.Right) e.Graphics.DrawLine(pen, r, 0, r, b);
            }
        }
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

        public PanelFrameEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public PanelFrameEx(IContainer container) : this() { container.Add(this); }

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

        public PanelFrameTitleEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public PanelFrameTitleEx(IContainer container) : this() { container.Add(this); }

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
