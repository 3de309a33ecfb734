/*
 * Drives one receipt printer, either through a Windows driver or through a COM port described by a
 * t_sys_pos_printer record. OpenPrinter picks the path from IsWindowPrinter. The Windows path
 * creates a WinPrinter and sets the device type to WIN. The port path parses comma-separated
 * decimal command strings into init, double-width and cut byte arrays. The output methods check
 * the device type first, so callers open, print, then call ClosePrinter, which resets the type to
 * NONE. Line lists reach WinPrinter only while the type is WIN, and byte-level methods return at
 * once on WIN.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace PubVIP
{
    public class PosPrint : IDisposable
    {
        #region 字段

        private string _printerName = "NONE";
        private string _printerPort = "NONE";
        /// <summary>
        /// WIN or COM after OpenPrinter, NONE after ClosePrinter; every output method branches on
        /// it.
        /// </summary>
        private DevPortType _devPortType;
        private WinPrinter _winPrinter;
        /// <summary>
        /// Index of the placeholder byte inside _DoubleWidthCmd where PrintOutBig splices text; -1
        /// means no placeholder was configured.
        /// </summary>
        private int _positionInDoubleWidthCmd = -1;
        

        #endregion

        #region 属性
        public bool isHzPrinter
        {
            get { return _isHzPrinter; }
        }

        public string PrinterPort
        {
            get { return _printerPort; }
        }

        private byte[] _InitCmd;
        public byte[] InitCmd
        {
            get { return _InitCmd; }
            set { _InitCmd = value; }
        }

        private byte[] _DoubleWidthCmd;
        public byte[] DoubleWidthCmd
        {
            get { return _DoubleWidthCmd; }
            set { _DoubleWidthCmd = value; }
        }

        public int PositionInDoubleWidthCmd
        {
            get
            {
                return _positionInDoubleWidthCmd;
            }
            set
            {
                _positionInDoubleWidthCmd = value;
            }
        }

        private byte[] _CutCmd;
        public byte[] CutCmd
        {
            get { return _CutCmd; }
            set { _CutCmd = value; }
        }

        /// <summary>
        /// OpenPrinter sets this from printer_hz, true only when that field is exactly "1"; being
        /// public, callers can also overwrite it.
        /// </summary>
        public bool _isHzPrinter;
        private bool _isWindowPrinter;

        /// <summary>
        /// 是否是Windows系统下的打印机
        /// </summary>
        public bool IsWindowPrinter
        {
            get { return _isWindowPrinter; }
            set { _isWindowPrinter = value; }
        }

        public bool IsOpened { get { return false; } }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Only resets the device type and port through ClosePrinter; the WinPrinter reference and
        /// the parsed command arrays are kept.
        /// </summary>
        public void Dispose()
        {
            ClosePrinter();
        }

        #endregion

        #region 函数

        /// <summary>
        /// 打开打印机
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <param name="portName">打印机端口</param>
        /// <returns>是否打开成功</returns>
        public bool OpenPrinter(string printerName, t_sys_pos_printer printer, string portName)
        {
            try
            {
                _printerName = printerName;
                if (IsWindowPrinter)
                {
                    // With no name the device type keeps its previous value, e.g. NONE after an
                    // earlier ClosePrinter, so later PrintOut calls print nothing.
                    if (string.IsNullOrEmpty(_printerName))
                        MsgBox.Show("请注意: 未指定Windows驱动打印机名称!");
                    else
                    {
                        _winPrinter = new WinPrinter();
                        _devPortType = DevPortType.WIN;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(printerName)
                        || printerName.Equals("NONE", StringComparison.InvariantCultureIgnoreCase)
                        || string.IsNullOrEmpty(portName)
                        || portName.Equals("NONE", StringComparison.InvariantCultureIgnoreCase)
                        )
                        return true;  //没有打印机时无需再执行打印，返回False会导致事务终止
                    // These models also return true before ClosePrinter and any parsing, so the
                    // device type and commands from a previous open stay in place.
                    if (printerName.Contains("托利多ISMART")      ||
                        printerName.Contains("中科英泰ACS-S363")  ||
                        printerName.Contains("中科英泰ACS-S313")    )
                        return true;
                    if (printerName.Contains("NEC嵌入式打印机"))
                        return true;

                    // Clears any earlier device type before the record is checked; a null record
                    // then gives false, the only false result of this method.
                    ClosePrinter();
                    if (printer == null)
                    {
                        MsgBox.Show(string.Format("读取打印机<{0}>信息失败!", printerName));
                        return false;
                    }
 
                    _printerPort = portName.ToUpper();
                    // A non-COM port only shows a message and parsing continues, but the device
                    // type stays NONE, because the final check sets COM only for COM ports.
                    if (!_printerPort.StartsWith("COM"))
                    {
                        MsgBox.Show(string.Format("打印机打开失败!系统不支持端口为{0}的打印机!", _printerPort));
                    }
                    _isHzPrinter = printer.printer_hz == "1" ? true : false;
                    _InitCmd = null;
                    if (!string.IsNullOrEmpty(printer.printer_init))
                    {
                        // Each comma-separated entry is a decimal number, e.g. "27,64" becomes
                        // {27, 64}; a non-number or a value outside 0..255 throws, and the catch
                        // below turns that into a message while still returning true.
                        string[] strs = printer.printer_init.Split(new char[] { ',' });
                        if (strs.Length > 0)
                        {
                            _InitCmd = new byte[strs.Length];
                            for (int i = 0; i < strs.Length; i++)
                                _InitCmd[i] = Convert.ToByte(Convert.ToInt16(strs[i].Trim()));
                        }
                    }
                    // Same format, except that an entry "d" or "D" marks where text goes:
                    // "27,14,d,20" yields {27, 14, 0, 20} with position 2, and if several appear
                    // the last one wins.
                    _DoubleWidthCmd = null;
                    _positionInDoubleWidthCmd = -1;
                    if (!string.IsNullOrEmpty(printer.printer_big))
                    {
                        string[] strs = printer.printer_big.Split(new char[] { ',' });
                        if (strs.Length > 0)
                        {
                            _DoubleWidthCmd = new byte[strs.Length];
                            for (int i = 0; i < strs.Length; i++)
                            {
                                string strTemp = strs[i].Trim();
                                if (strTemp == "d" || strTemp == "D")
                                {
                                    _DoubleWidthCmd[i] = 0x00;
                                    _positionInDoubleWidthCmd = i;
                                }
                                else
                                    _DoubleWidthCmd[i] = Convert.ToByte(Convert.ToInt16(strTemp));
                            }
                        }
                    }
                    // If an entry throws, its array is already allocated and keeps zeros from that
                    // entry on; arrays parsed earlier in this call stay set too.
                    _CutCmd = null;
                    if (!string.IsNullOrEmpty(printer.printer_cut))
                    {
                        string[] strs = printer.printer_cut.Split(new char[] { ',' });
                        if (strs.Length > 0)
                        {
                            _CutCmd = new byte[strs.Length];
                            for (int i = 0; i < strs.Length; i++)
                                _CutCmd[i] = Convert.ToByte(Convert.ToInt16(strs[i].Trim()));
                        }
                    }
                    if (_printerPort.StartsWith("COM"))
                        _devPortType = DevPortType.COM;
                }
            }
            catch (Exception)
            {
                // Any exception, including the parse errors above, ends here; the method still
                // returns true, and on the port path the device type is left at NONE.
                MsgBox.Show("打印机打开失败!");
            }
            return true;
        }

        /// <summary>
        /// 关闭打印机
        /// </summary>
        public void ClosePrinter()
        {
            // Resets only the type and port; the name, command arrays and WinPrinter survive, and
            // the next open replaces the WinPrinter or re-parses the commands.
            _devPortType = DevPortType.NONE;
            _printerPort = "NONE";
        }

        /// <summary>
        /// 打印机初始化
        /// </summary>
        public void PrintInit()
        {
            // Sends the init bytes through PrintOut(byte[]), so nothing happens on WIN or when no
            // init string was configured.
            if (_InitCmd != null)
                PrintOut(_InitCmd);
        }

        /// <summary>
        /// 按行列出打印内容串
        /// </summary>
        /// <param name="listPrtStr">按行列出打印内容串</param>
        public bool PrintOut(List<PrintString> listPrtStr)
        {
            // Needs all three: the Windows flag, a WIN type from OpenPrinter and a WinPrinter.
            // Otherwise it still returns true without printing, so the result says nothing about
            // output. Each PrintString becomes one output row with its text and big-size flag.
            if ( _isWindowPrinter && _devPortType == DevPortType.WIN && _winPrinter!=null)
            {
                List<t_pos_printer_out> listOut = new List<t_pos_printer_out>();
                foreach (PrintString prtStr in listPrtStr)
                {
                    t_pos_printer_out Out = new t_pos_printer_out();
                    Out.BigFont = prtStr.IsBigSize;
                    Out.Text = prtStr.PrtSrt;
                    listOut.Add(Out);
                }
                _winPrinter.PrintOut(_printerName, listOut);

                return true;
            }
            return true;
        }



        /// <summary>
        /// 按普通字体尺寸进行打印
        /// </summary>
        /// <param name="strOut">打印字符串</param>
        public void PrintOut(string strOut)
        {
            // Encoding.Default gives the system ANSI code page bytes on .NET Framework.
            PrintOut(Encoding.Default.GetBytes(strOut));
        }

        /// <summary>
        /// 按普通字体尺寸打印字节数组
        /// </summary>
        /// <param name="bytedata">打印字节数组</param>
        public void PrintOut(byte[] bytedata)
        {
            // Byte output is skipped on WIN, so raw commands such as init and cut do nothing with
            // a Windows driver.
            if (_devPortType == DevPortType.WIN)
            {
                return;
            }
            switch (_devPortType)
            {
                case DevPortType.COM:
                    if (_printerName.ToUpper().Equals("天宝TBOX"))
                    {
                        
                    }
                    break;
                case DevPortType.LPT:
                    break;
                case DevPortType.WIN:
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// 按普通字体尺寸打印字节数组
        /// </summary>
        /// <param name="bytedata">打印字节数组</param>
        public void PrintOutforLM(byte[] bytedata)
        {
            if (_devPortType == DevPortType.WIN)
            {
                return;
            }
            switch (_devPortType)
            {
                case DevPortType.LPT:
                    // Bytes above 127 count as parts of multi-byte characters. Each run of them is
                    // preceded by 0x1C 0x26, and the first low byte after a run by 0x1C 0x2E. E.g.
                    // {0x41, 0xB0, 0xA1, 0x42} becomes {0x41, 0x1C, 0x26, 0xB0, 0xA1, 0x1C, 0x2E,
                    // 0x42}. Data ending in high bytes gets no closing pair.
                    List<byte> lstBytedata = new List<byte>();
                    bool isFw = false;
                    for (int i = 0; i < bytedata.Length; i++)
                    {
                        if (bytedata[i] > 127)
                        {
                            if (!isFw)
                            {
                                lstBytedata.Add(0x1C);
                                lstBytedata.Add(0x26);
                                lstBytedata.Add(bytedata[i]);
                                isFw = true;
                            }
                            else
                            {
                                lstBytedata.Add(bytedata[i]);
                            }
                        }
                        else
                        {
                            if (isFw)
                            {
                                lstBytedata.Add(0x1C);
                                lstBytedata.Add(0x2E);
                                lstBytedata.Add(bytedata[i]);
                                isFw = false;
                            }
                            else
                                lstBytedata.Add(bytedata[i]);
                        }
                    }
                    bytedata = lstBytedata.ToArray();
                    break;

                case DevPortType.COM:
                    break;
                case DevPortType.WIN:
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 按列出的打印内容打印
        /// </summary>
        /// <param name="listOut">按列出的打印内容串</param>
        public void PrintOut(List<t_pos_printer_out> listOut)
        {
            // Unlike the PrintString overload this does not check IsWindowPrinter; a WIN type and
            // a WinPrinter are enough.
            if (_devPortType == DevPortType.WIN && _winPrinter != null)
            {
                _winPrinter.PrintOut(_printerName, listOut);
            }
        }

        /// <summary>
        /// 按大字体尺寸进行打印
        /// </summary>
        /// <param name="strOut">打印字符串</param>
        public void PrintOutBig(string strOut)
        {
            if (_devPortType == DevPortType.WIN)
            {
                return ;
            }
            // Prints only when a "d" placeholder was configured and the text is non-empty;
            // otherwise nothing is sent.
            if (_DoubleWidthCmd != null && _positionInDoubleWidthCmd >= 0 && !string.IsNullOrEmpty(strOut))
            {
                // The text bytes replace the placeholder byte, hence the minus one: command {27,
                // 14, 0, 20} with position 2 and "AB" gives {27, 14, 0x41, 0x42, 20}, length 2 + 4
                // - 1 = 5.
                byte[] bytes = new byte[Encoding.Default.GetByteCount(strOut) + _DoubleWidthCmd.Length - 1];
                if (_positionInDoubleWidthCmd > 0)
                    Array.Copy(_DoubleWidthCmd, 0, bytes, 0, _positionInDoubleWidthCmd);
                byte[] btStrOut = Encoding.Default.GetBytes(strOut);
                if (btStrOut.Length > 0)
                    Array.Copy(btStrOut, 0, bytes, _positionInDoubleWidthCmd, btStrOut.Length);
                // Copies the command bytes after the placeholder behind the text; when the
                // placeholder is the last byte the count is zero.
                if (_positionInDoubleWidthCmd < _DoubleWidthCmd.Length)
                    Array.Copy(_DoubleWidthCmd, _positionInDoubleWidthCmd + 1, bytes, _positionInDoubleWidthCmd + btStrOut.Length, _DoubleWidthCmd.Length - _positionInDoubleWidthCmd - 1);
                PrintOut(bytes);
                
            }
        }

        /// <summary>
        /// 循环打印出打印头的空回车行
        /// </summary>
        /// <param name="NumHeaderNL">空行行数参数给NumHeaderNL</param>
        public void HeaderEmptyLine(int NumHeaderNL)
        {
            if (_devPortType == DevPortType.WIN)
            {
                return ;
            }
            // Writes one CRLF per count, and zero or negative counts print nothing. This exact
            // model name gets no lines; the check is case-sensitive, unlike the Contains checks in
            // OpenPrinter.
            for (int i = 0; i < NumHeaderNL; i++)
            {
                if (_printerName != "中科英泰ACS-S313")
                {
                    PrintOut("\r\n");
                }
                
            }
        }

        /// <summary>
        /// 循环打印出打印尾的空回车行
        /// </summary>
        /// <param name="NumPrinterNL">空行行数参数给NumPrinterNL</param>
        public void FooterEmptyLine(int NumPrinterNL)
        {
            if (_devPortType == DevPortType.WIN)
            {
                return ;
            }
            // Same rule as HeaderEmptyLine, for lines after the receipt body.
            for (int i = 0; i < NumPrinterNL; i++)
            {
                if (_printerName != "中科英泰ACS-S313")
                {
                    PrintOut("\r\n");
                }
            }
        }

        /// <summary>
        /// 打印切纸指令
        /// </summary>
        public void PrintCut()
        {
            // Sends the cut bytes through PrintOut(byte[]), so it does nothing on WIN or when no
            // cut string was set.
            if (_CutCmd != null)
                PrintOut(_CutCmd);
        }
        #endregion
    }
}
//end class PosPrint
