/*
 * Runs receipt printing through one shared PosPrint instance for the whole process. Init points it
 * at the Windows default printer and sets the Windows font to 宋体 size 10. PrintStrings and
 * PrintStringsAndCut each open the printer with the stored name, port and model, send the lines,
 * optionally cut, then close it. These settings are static, so every caller shares them.
 */
using System.Collections.Generic;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PubVIP
{
    public static class GPrinter
    {
        #region 字段
        /// <summary>
        /// Empty until Init copies in the default printer name or a caller sets PrinterName; every
        /// print call passes it to OpenPrinter.
        /// </summary>
        private static string _printerName = string.Empty;
        private static string _printerPort = string.Empty;
        private static bool _isWindowPrinter = true;
        private static string _hZPrinter = "1";

        #endregion

        #region 属性
        /// <summary>
        /// No code in this class assigns it, so OpenPrinter receives null; its Windows path does
        /// not read this argument.
        /// </summary>
        private static t_sys_pos_printer _model;
        public static PosPrint PosPrinter { get { return _posPrinter; } }
        public static string PrinterName
        {
            get { return _printerName; }
            set { _printerName = value; }
        }
        #endregion

        #region 方法
        private static PosPrint _posPrinter = new PosPrint();
        //SpContext对象
        static SpContext spCon = SpContext.GetMcContext();
        
        /// <summary>
        /// 初始化打印机
        /// </summary>
        /// <returns></returns>
        public static bool Init(bool isShowMsg)
        {
            string posNo = spCon.Gparam.PosId;
            string Paster = string.Concat(spCon.Gparam.BranchNo, posNo);
            
            Hashtable htInitParams = new Hashtable();
            htInitParams.Add(GetFullName("device", "printername"), "NONE");
            htInitParams.Add(GetFullName("device", "printerport"), "NONE");
            htInitParams.Add(GetFullName("device", "select_win_print"), "0");
            htInitParams.Add(GetFullName("device", "win_printer"), "NONE");
            htInitParams.Add(GetFullName("device", "print_fontname"), "宋体");
            htInitParams.Add(GetFullName("device", "print_fontsize"), "10");
            htInitParams.Add(GetFullName("device", "HZPrinter"), "1");
            _isWindowPrinter = true;
            GWinFont.FontName = "宋体";
            GWinFont.FontSize = 10;
            if (_isWindowPrinter)
            {
                // A new PrintDocument starts on the system default printer, so _printerName
                // becomes that name; PaperSize is in hundredths of an inch, so 100 is one inch.
                PrintDocument pd = new PrintDocument();
                PaperSize pageSize = new PaperSize();
                pageSize.Width = 100;
                pageSize.Height = 100;
                pd.DefaultPageSettings.PaperSize = pageSize;
                _printerName = pd.PrinterSettings.PrinterName;
            }
            return true;
        }

        /// <summary>
        /// Joins section and key with an underscore, e.g. "device" and "printername" give
        /// "device_printername" when TryStr passes them through; an empty section gives the key
        /// alone.
        /// </summary>
        private static string GetFullName(string dic, string value)
        {
            if (SISString.TryStr(dic) == string.Empty)
            {
                return SISString.TryStr(value);
            }
            else
            {
                return SISString.TryStr(dic) + "_" + SISString.TryStr(value);
            }
        }

        /// <summary>
        /// 多行打印
        /// </summary>
        public static bool PrintStrings(List<PrintString> listPrtStr)
        {
            if (_posPrinter != null)
            {
                // OpenPrinter branches on IsWindowPrinter, so the flag is copied in first;
                // OpenPrinter's result is not checked, so true comes back whenever the instance
                // exists.
                _posPrinter.IsWindowPrinter = _isWindowPrinter;
                _posPrinter.OpenPrinter(_printerName, _model, _printerPort);
                _posPrinter.PrintOut(listPrtStr);
                _posPrinter.ClosePrinter();
                return true;
            }
            else
                MsgBox.Show("还未初始化打印机参数！");
            return false;
        }

        /// <summary>
        /// 多行打印，最后切纸
        /// </summary>
        public static bool PrintStringsAndCut(List<PrintString> listPrtStr)
        {
            if (_posPrinter != null)
            {
                _posPrinter.IsWindowPrinter = _isWindowPrinter;
                _posPrinter.OpenPrinter(_printerName, _model, _printerPort);
                _posPrinter.PrintOut(listPrtStr);
                // The cut has to come before ClosePrinter, because closing resets the device type
                // to NONE.
                _posPrinter.PrintCut();
                _posPrinter.ClosePrinter();
                return true;
            }
            else
                MsgBox.Show("还未初始化打印机参数！");
            return false;
        }
        #endregion
    }
}
