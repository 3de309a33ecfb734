using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Touch key of the till screens (number pad, pay keys). It paints itself: the face in BaseColor;
    /// a BorderColor frame when IsDrawBorder is on; MyText centred in MyFont and MyForeColor
    /// (ForeColor when MyForeColor is empty, grey when disabled).
    /// </summary>
    public class ButtonForPos : Button, ISupportInitialize
    {
        private Color _baseColor = Color.White;
        private Color _borderColor = Color.Silver;
        private Color _myForeColor = Color.Empty;
        private bool _isDrawBorder;
        private Font _myFont;
        private string _myText = "";

        public Color BaseColor { get { return _baseColor; } set { _baseColor = value; Invalidate(); } }
        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }
        public Color MyForeColor { get { return _myForeColor; } set { _myForeColor = value; Invalidate(); } }
        public bool IsDrawBorder { get { return _isDrawBorder; } set { _isDrawBorder = value; Invalidate(); } }
        public Font MyFont { get { return _myFont; } set { _myFont = value; Invalidate(); } }
        public string MyText { get { return _myText; } set { _myText = value; Invalidate(); } }

        // Set by the designer files; the keys here show a single caption on a plain face (IsGrass and
        // IsDirection are always off), so nothing draws with them.
        public Color BeginColor { get; set; }
        public Color DirectionColor { get; set; }
        public bool IsDirection { get; set; }
        public bool IsGrass { get; set; }
        public Font UpFont { get; set; }
        public Font DownFont { get; set; }
        public Color? PriceColor { get; set; }

        // The designer files wrap the keys in BeginInit/EndInit; there is nothing to defer.
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (Brush face = new SolidBrush(BaseColor))
                g.FillRectangle(face, r);
            if (IsDrawBorder)
                using (Pen pen = new Pen(BorderColor))
                    g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
            Color text = !Enabled ? SystemColors.GrayText : MyForeColor.IsEmpty ? ForeColor : MyForeColor;
            TextRenderer.DrawText(g, MyText, MyFont ?? Font, r, text,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
