using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Shading layer that OpaqueCommand lays over a window while it is busy: it covers its parent,
    /// takes the clicks meant for what lies below and paints black at the given alpha (0 clear,
    /// 255 solid) over the parent's background. The loading picture it would show is missing art,
    /// so isShowLoadingImage draws nothing.
    /// </summary>
    public class MyOpaqueLayer : Control
    {
        public MyOpaqueLayer(int alpha, bool isShowLoadingImage)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.FromArgb(alpha, Color.Black);
        }
    }
}
