/*
 * Holds grid appearance values in static properties. Any change made through a setter is seen by
 * every later reader in the same application domain.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    public static class SIGListVar
    {
        /// <summary>
        /// Starts as a three-dimensional border until some code replaces it.
        /// </summary>
        private static BorderStyle dgvBorderStyle = BorderStyle.Fixed3D;
        public static BorderStyle DgvBorderStyle
        {
            get { return dgvBorderStyle; }
            set { dgvBorderStyle = value; }
        }

        private static Color dgvBackColor = Color.White;

        public static Color DgvBackColor
        {
            get { return dgvBackColor; }
            set { dgvBackColor = value; }
        }

        /// <summary>
        /// Starts as a light grey shared by every reader of DgvRowColor.
        /// </summary>
        private static Color dgvRowColor = Color.FromArgb(245, 245, 245);

        public static Color DgvRowColor
        {
            get { return dgvRowColor; }
            set { dgvRowColor = value; }
        }
    }
}
