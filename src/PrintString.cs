/*
 * Pads text to a fixed printed width for receipts, measuring width in bytes of the system default
 * encoding, so characters that encode to two bytes count as two columns. PrintString holds one
 * formatted line plus flags for a line break and a large font. Its constructors run the text
 * through PrintStrAlign, first narrowing the width for large-font lines on some printer types.
 * t_pos_printer_out carries finished lines with a big-font flag to WinPrinter, which reads the
 * font name and sizes kept in the static GWinFont.
 */
using System.Drawing;
using System.Text;
using System.IO.Ports;

namespace PubVIP
{
    /// <summary>
    /// 需要打印的字符类
    /// </summary>
    ///

    public class PrintString
    {
        /// <summary>
        /// Set by the printer-aware constructor or the property; setting the property later does
        /// not re-pad PrtSrt.
        /// </summary>
        private bool _isBigSize;
        /// <summary>
        /// 打印的字符
        /// </summary>
        private string _prtSrt = "";

        /// <summary>
        /// 是否需要回车
        /// </summary>
        private bool _needNewLine = true;

        /// <summary>
        /// 构造
        /// </summary>
        public PrintString()
        {
        }

        /// <summary>
        /// 初始化并填充打印
        /// </summary>
        /// <param name="strPrt"></param>
        public PrintString(string strPrt)
        {
            _prtSrt = strPrt;
        }

        /// <summary>
        /// 初始化并填充打印
        /// </summary>
        /// <param name="strPrt"></param>
        /// <param name="newLine"></param>
        public PrintString(string strPrt, bool newLine)
        {
            _prtSrt = strPrt;
            _needNewLine = newLine;
        }

        /// <summary>
        /// 初始化并填充打印
        /// </summary>
        /// <param name="strPrt"></param>
        /// <param name="intLen"></param>
        public PrintString(string strPrt, int intLen)
        {
            // Pads the text left-aligned to intLen columns.
            _prtSrt = PrintStrAlign(strPrt, intLen, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// 输出的字符串
        /// </summary>
        public string PrtSrt
        {
            set { _prtSrt = value; }
            get { return _prtSrt; }
        }

        /// <summary>
        /// 是否需要回车
        /// </summary>
        public bool NeedNewLine
        {
            set { _needNewLine = value; }
            get { return _needNewLine; }
        }

        /// <summary>
        /// 是否大号字体
        /// </summary>
        public bool IsBigSize
        {
            get { return _isBigSize; }
            set { _isBigSize = value; }
        }

        /// <summary>
        /// 初始化并填充打印
        /// 扩充按照对齐方式 输出字符串
        /// </summary>
        /// <param name="strPrt"></param>
        /// <param name="intLen"></param>
        /// <param name="align"></param>
        public PrintString(string strPrt, int intLen, ContentAlignment align)
        {
            _prtSrt = PrintStrAlign(strPrt, intLen, align);
        }

        /// <summary>
        /// 初始化并填充打印
        /// 扩充按照对齐方式 输出字符串 
        /// 并根据打印机打印机类型截取长度
        /// </summary>
        /// <param name="strPrt"></param>
        /// <param name="intLen"></param>
        /// <param name="isWindowPrinter"></param>
        /// <param name="isHzPrinter"></param>
        /// <param name="align"></param>
        /// <param name="isBigSize"></param>
        public PrintString(string strPrt, int intLen, bool isWindowPrinter,
            bool isHzPrinter, ContentAlignment align, bool isBigSize)
        {
            _isBigSize = isBigSize;
            // Large-font lines get fewer columns: the width is divided by 1.23 when
            // isWindowPrinter is set and by 1.8 for isHzPrinter, truncated to an integer. Example:
            // intLen 32 gives 26 and 17 respectively, while other printers and normal-size text
            // keep 32.
            if (isBigSize)
            {
                if (isWindowPrinter)
                {
                    _prtSrt = PrintStrAlign(strPrt, (int)(intLen / 1.23), align);
                }
                else if (isHzPrinter)
                {
                    _prtSrt = PrintStrAlign(strPrt, (int)(intLen / 1.8), align);
                }
                else
                {
                    _prtSrt = PrintStrAlign(strPrt, intLen, align);
                }
            }
            else
            {
                _prtSrt = PrintStrAlign(strPrt, intLen, align);
            }
        }
        /// <summary>
        /// 格式化需要打印的字符串 按照要你个求扩充
        /// </summary>
        /// <param name="str"></param>
        /// <param name="intLen"></param>
        /// <param name="align"></param>
        /// <returns></returns>
        public static string PrintStrAlign(string str, int intLen, ContentAlignment align)
        {
            // PadLeft and PadRight count characters, but the target width counts bytes, so the pad
            // target is intLen minus byte count plus character count. Example, left-aligned with
            // intLen 5: "ab" has 2 bytes and 2 chars, giving offset 5 and "ab   ". One two-byte
            // character plus "a" has 3 bytes and 2 chars, giving offset 4, which also fills 5
            // bytes.
            int offset = 0;
            int iByteCount = Encoding.Default.GetByteCount(str);
            int iCharCount = str.Length;

            // Width zero yields an empty string; text at least intLen characters long is returned
            // unchanged, not truncated.
            if (intLen == 0)
            {
                str = "";
            }
            else if (str.Length < intLen)
            {
                switch (align)
                {
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        // Centering happens only when at least two columns are free. Example with
                        // intLen 6 and "ab": offset (6-2)/2+2 = 4 gives "  ab", then the 2 missing
                        // bytes are appended, giving "  ab  ". An odd leftover puts the extra
                        // space on the right.
                        if (iByteCount + 1 < intLen)
                        {
                            offset = (intLen - iByteCount) / 2 + iCharCount;
                            str = str.PadLeft(offset < 0 ? 0 : offset, ' ');
                            iByteCount = Encoding.Default.GetByteCount(str);
                            if (iByteCount < intLen)
                            {
                                str += GetEmptyChar(intLen - iByteCount);
                            }
                        }
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        if (str.Length < intLen)
                        {
                            offset = intLen - iByteCount + iCharCount;
                            // When the byte count already exceeds intLen, the offset falls below
                            // the string's length and PadLeft leaves the string unchanged.
                            str = str.PadLeft(offset < 0 ? 0 : offset, ' ');
                        }
                        break;
                    default:
                        if (str.Length < intLen)
                        {
                            offset = intLen - iByteCount + iCharCount;
                            str = str.PadRight(offset < 0 ? 0 : offset, ' ');
                        }
                        break;
                }
            }
            return str;
        }

        /// <summary>
        /// Returns count spaces; zero or a negative count gives an empty string.
        /// </summary>
        public static string GetEmptyChar(int count)
        {
            string blank = string.Empty;
            for (int i = 0; i < count; i++)
            {
                blank += " ";
            }
            return blank;
        }

        /// <summary>
        /// 扩充按照对齐方式 输出字符串
        /// (全角，半角混合处理)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="intLen"></param>
        /// <param name="align"></param>
        /// <returns></returns>
        public static string PrintStrAlignEx(string str, int intLen, ContentAlignment align)
        {
            // When the padded result is wider than intLen bytes, it is passed to
            // SISString.GetString with intLen. If that returns fewer than intLen bytes, one space
            // is appended.
            string strBack = PrintStrAlign(str, intLen, align);
            if (Encoding.Default.GetByteCount(strBack) > intLen)
            {
                strBack = SISString.GetString(strBack, intLen);
                if (Encoding.Default.GetByteCount(strBack) < intLen)
                {
                    return strBack + " ";
                }
                else
                {
                    return strBack;
                }
            }
            return strBack;
        }

    }

    /// <summary>
    /// One output line for WinPrinter: BigFont scales its font by 1.25 there, and Text is drawn as
    /// is.
    /// </summary>
    public class t_pos_printer_out
    {
        public bool BigFont;

        public int nType;

        public string Text = "";
    }

    /// <summary>
    /// Process-wide font settings that WinPrinter.PrintOrShowContent reads for each line; FontName
    /// starts null and the sizes start at zero, so they must be set before printing.
    /// </summary>
    public static class GWinFont
    {
        /// <summary>
        /// 字体大小
        /// </summary>
        private static int _fontSize;

        /// <summary>
        /// 字体名称
        /// </summary>
        private static string _fontName;

        /// <summary>
        /// 字体大小
        /// </summary>
        public static int FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }

        /// <summary>
        /// 字体类型
        /// </summary>
        public static string FontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                _fontName = value;
            }
        }

        /// <summary>
        /// 厨房打印字体大小
        /// </summary>
        public static int KitchenPrintFontSize { get; set; }

        /// <summary>
        /// 厨房排号字体大小
        /// </summary>
        public static int KitchenRankingPrintFontSize { get; set; }

    }
}
