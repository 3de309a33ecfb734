/*
 * Holds one shared SpContext instance, created eagerly and returned by GetMcContext, so every
 * caller reads the same Gparam settings and SQLite helper.
 */
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 程式環境應用
    /// </summary>
    public class SpContext
    {
        private GParm _gParm;

        /// <summary>
        /// 參數
        /// </summary>
        internal GParm Gparam
        {
            get { return _gParm; }
            set { _gParm = value; }
        }
        internal SqliteHelper sqliteHelp;

        /// <summary>
        /// The private constructor leaves GetMcContext as the only way to get an instance.
        /// </summary>
        private SpContext()
        {
        }

        internal static SpContext GetMcContext()
        {
            if (_mcContext == null)
            {
                _mcContext = new SpContext();
            }
            return _mcContext;
        }

        private static SpContext _mcContext = new SpContext();
    }
}
