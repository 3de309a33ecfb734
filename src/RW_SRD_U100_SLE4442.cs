/*
 * Reads and writes an SLE4442 card through a reader library called by P/Invoke. Init turns a port
 * name into the library's zero-based port number and stores it with the baud rate. Each card read
 * or write method then opens its own session with auto_init from those stored values and closes it
 * with ic_exit before returning or throwing. Before touching data, each of them runs
 * Check_ICRW_Pass, which presents a 3-byte code to the card and, for cards without the "CYDEVO"
 * mark at 0x80, can hand over to Convert_ICRW_Pass. Card number, password and balance sit in
 * 32-byte areas at 0x20, 0x40 and 0x60; each is written as text padded to 31 characters plus '/',
 * then passed through GFunc.Encrypt. On reading, each is cut at a NUL, decrypted, and its last
 * character is removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SQLite;
using PubVIP;

namespace PubVIP
{
    /// <summary>
    /// 读卡器 SRD-U100驱动接口实现,封装读卡器动态库函数
    /// </summary>
    public class RW_SRD_U100_SLE4442 : IReadWriter
    {
        private short _hDev = -1;//端口句柄所指向的内存地址
        /// <summary>
        /// Init sets this before it tests the reader, so it is set even when that test fails; the
        /// card methods read it instead of taking a port argument, so Init must run first.
        /// </summary>
        private int _PortNum = -1;//端口号;_PortNum它等于0-ComA/ 1-ComB/2..../FE'H-USB /FF'H-Auto
        /// <summary>
        /// Init replaces this with the caller's baud rate; every later auto_init call uses the
        /// stored value.
        /// </summary>
        private int _BaudRate = 9600;        ////波特率9600
        private readonly Byte[] _KeyPassNull = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };//4442卡验证空白卡的密码

        /// <summary>
        /// Stays null until Init opens the reader once; SetCardAmt decodes it with
        /// Encoding.GetString, which throws on null, so SetCardAmt needs a successful Init first.
        /// </summary>
        private byte[] _DevRwPass = null;

        /// <summary>
        /// Callers treat a negative return as failure; any other value is used as the device handle
        /// for every later call in the same session.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int auto_init(int poud, int baud);

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int ic_init(Int16 poud, int baud);

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int ic_usbinit();
        /// <summary>
        /// Each card method calls this on its exit paths, because every method opens its own
        /// session rather than keeping one open.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 ic_exit(int icdev);

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 srd_ver(int icdev, int len, byte[] ver);

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 get_status(int icdev, ref Int16 number);

        /// <summary>
        /// The second argument is 20 on ordinary failures and 50 in GetCardId's catch block.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 dv_beep(int icdev, Int16 time);

        #region 4442 卡函数

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 chk_4442(int icdev);

        /// <summary>
        /// The counter comes back through the out parameter; only a negative return value is
        /// treated as a failed read.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int rsct_4442(int icdev, out int counter);

        /// <summary>
        /// Writes len bytes from w_string starting at offset; callers treat any nonzero result as
        /// failure.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int swr_4442(int icdev, int offset, int len, byte[] w_string);

        /// <summary>
        /// Declared without CharSet or calling convention, so the DllImport defaults apply; callers
        /// size the buffer by building the StringBuilder from a string of spaces.
        /// </summary>
        [DllImport("Mwic_32_new.dll")]
        public static extern int srd_4442(int icdev, short offset, short len, System.Text.StringBuilder r_string);

        /// <summary>
        /// Always called with len 3 and the 3 bytes packed by asc_hex1; a nonzero result is
        /// reported as a failed code check.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 csc_4442(int icdev, Int16 len, byte[] p_string);

        /// <summary>
        /// Replaces the card's 3-byte code; only Convert_ICRW_Pass calls it, and only after
        /// csc_4442 has accepted the old code.
        /// </summary>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 wsc_4442(int icdev, Int16 len, byte[] p_string);

        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rsc_4442(int icdev, Int16 len, byte[] p_string);

        #endregion 4442 卡函数

        /// <summary>
        /// 将ASCII格式的16进制字符组转为hex格式
        /// </summary>
        /// <param name="asc">ASCII格式</param>
        /// <param name="hex">hex格式</param>
        /// <param name="length">要转换的长度,hex格式长度的2倍</param>
        /// <returns>ASCII格式</returns>
        [DllImport("Mwic_32_new.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 asc_hex(StringBuilder asc, StringBuilder hex, int length);


        /// <summary>
        /// 将HEX格式的16进制字符组转为asc格式
        /// </summary>
        /// <param name="hex">hex格式</param>
        /// <param name="asc">ASCII格式</param>
        /// <param name="length">要转换的长度,hex格式长度的2倍</param>
        /// <returns>hex格式</returns>
        [DllImport("Mwic_32_new.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 hex_asc(byte[] hex, byte[] asc, int length);


        /// <summary>
        /// SLE4442逻辑加密卡复位
        /// </summary>
        /// <param name="icdev">ic卡设备号</param>
        /// <param name="cardSet">设置选项
        ///     波特率 : '1'    30                 60                120 
        ///         57600 : '0'    240                480               960 
        ///         38400 : '1'    160                320               640 
        ///         19200 : '2'     80                160               320 
        ///         9600  : '3'     40                 80               160 
        ///         4800  : '4'     20                 40                80 
        ///         2400  : '5'     10                 20                40 
        ///         1200  : '6'      5                 10                20
        /// </param>
        /// <param name="len">接收缓冲区的长度(SetLen)</param>
        /// <param name="receive_data">接收缓存区</param>
        /// <returns>该函数返回值为0失败，大于0则成功</returns>
        [DllImport("Mwic_32_new.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 sam_slt_reset(int icdev, byte cardSet, ref Int16 len, Byte[] receive_data);

        /// <summary>
        /// 发送APDU指定指定数据到位置卡（只适用于PSAM 卡）
        /// </summary>
        /// <param name="icdev">ic卡设备号</param>
        /// <param name="CardType">‘15’：CPU;'5':M卡</param>
        /// <param name="sLen">发送的数据长度</param>
        /// <param name="send_cmd">发送数据的Byte数组</param>
        /// <param name="rLen">接收数据的长度</param>
        /// <param name="receive_data">接收数据的Byte数组</param>
        /// <returns>该函数返回值为0失败，大于0则成功</returns>
        [DllImport("Mwic_32_new.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 sam_slt_protocol(int icdev, byte CardType, Int16 sLen, Byte[] send_cmd, ref Int16 rLen, Byte[] receive_data);



        /// <summary>
        /// Binds the same asc_hex entry point, but in Mwic_32.dll rather than Mwic_32_new.dll, and
        /// with byte arrays. It packs a 6-character hex text into the first 3 bytes of a 4-byte
        /// array. Per asc_hex's length rule, the length argument is twice the packed length.
        /// </summary>
        [DllImport("Mwic_32.dll", EntryPoint = "asc_hex", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 asc_hex1(Byte[] asc, Byte[] hex, int length);


        #region 工具

        /// <summary>
        /// Empty or "NONE" ports only show a message and return without throwing. Otherwise the
        /// method stores the port and baud rate, opens the reader once to test it, and closes that
        /// test session again, so no handle is kept.
        /// </summary>
        public void Init(string port, int baudrate, string pass)
        {
            int ic_dev = 0;
            try
            {
                if ((string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase)))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                // The trailing digits of the port name are used, so "COM12" gives port 12. A name
                // without them leaves _PortNum at 0, which the next line turns into -1.
                int.TryParse(port.Substring(port.TrimEnd("0123456789".ToCharArray()).Length), out this._PortNum);
                // Worked example: "COM3" parses to 3 and is stored as 2.
                _PortNum = _PortNum - 1; //在DLL里，COM1对应的端口是0

                this._BaudRate = baudrate;

                // On failure the method beeps, shows a message, calls ic_exit and returns. The
                // finally block skips its own ic_exit because the handle is negative.
                ic_dev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);        // ok! 
                if (ic_dev < 0)
                {
                    RW_SRD_U100_SLE4442.dv_beep(ic_dev, 20);
                    MsgBox.Show("初始化读卡器接口失败!");
                    RW_SRD_U100_SLE4442.ic_exit(ic_dev);
                    return;
                }
                else
                {
                    // This is the only place _DevRwPass gets a value, so it is set only when the
                    // test open succeeded.
                    _DevRwPass = new byte[6] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // Runs after both the success path and the rethrow, closing the test session
                // whenever auto_init returned a usable handle.
                if (ic_dev >= 0)
                {
                    RW_SRD_U100_SLE4442.ic_exit(ic_dev);
                }
            }
        }

        ///<summary>
        ///生成指定空格数的字符串
        ///</summary>
        public string Space(int count)
        {
            // Built by repeated concatenation; a count of zero or less gives an empty string.
            string str = "";
            for (int i = 0; i < count; i++)
            {
                str += " ";
            }
            return str;
        }
        /// <summary>
        /// 检查IC卡的读写权限控制并增加合理性检查[写IC卡"操作密码"整合代码]
        /// </summary>
        /// <param name="ai_icdev">读卡器设备句柄</param>
        /// <returns>返回值</returns>
        public bool Check_ICRW_Pass(int ai_icdev)
        {
            string sys_sign, Maxdate, sign, msg;
            int tryKeyNum;
            sign = Space(10);
            Maxdate = "";
            msg = "";

            sys_sign = Space(7);

            //新IC卡
            if (GFunc.GetSysValue(GFunc.SysType, "newicsystem") != "1")  //用户未启用新IC卡系统
            {
                sign = "FFFFFF";

                Byte[] lp_password1 = new Byte[4];

                byte[] b1 = System.Text.Encoding.Default.GetBytes(sign);//把字符串变成byte数组
                // "FFFFFF" is 6 characters, so 3 bytes are packed into lp_password1 and its fourth
                // byte stays zero; csc_4442 is given length 3.
                RW_SRD_U100_SLE4442.asc_hex1(b1, lp_password1, b1.Length);

                Byte[] lp_password = lp_password1;
                if (RW_SRD_U100_SLE4442.csc_4442(ai_icdev, 3, lp_password) != 0)
                {
                    msg = "密码校验失败! 非法卡!";
                    RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                    MsgBox.Show(msg);
                    return false;
                }
                return true;
            }


            //读发卡标记
            System.Text.StringBuilder s4 = new System.Text.StringBuilder(sys_sign);
            // Reads the 7-byte area at 0x80 into s4, whose buffer comes from a string of 7 spaces.
            if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, (short)0x80, 7, s4) != 0)
            {
                msg = "读卡数据失败!";
            }
            else
            {
                sys_sign = s4.ToString();
                // The value is compared exactly as returned, with no Trim; Convert_ICRW_Pass trims
                // before its own comparison.
                if (sys_sign != "CYDEVO") //非当前系统发卡
                {
                    // Maxdate is still "" at this point, so the user is asked about conversion
                    // rather than getting the "not issued by this system" message.
                    if ((Maxdate == "") || (Convert.ToDateTime(Maxdate) >= DateTime.Now))
                    {
                        // Any answer other than No runs the conversion, and its result becomes
                        // this method's result. No leaves msg empty, so the method only beeps and
                        // returns false.
                        if (MsgBox.Show("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Hand) != DialogResult.No)
                        {
                            return Convert_ICRW_Pass(ai_icdev);
                        }
                    }
                    else
                    {
                        msg = "非本系统所发卡!";
                    }
                }
                else//判断计数器
                {
                    if (RW_SRD_U100_SLE4442.rsct_4442(ai_icdev, out tryKeyNum) < 0)
                    {
                        msg = "读密码计数器失败!";
                    }
                    else if (tryKeyNum >= 3 || MsgBox.Show("你的IC卡操作密码尝试次数只有" + tryKeyNum + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) != DialogResult.No)
                    {
                        // Marked cards are checked against "000000", the code that
                        // Convert_ICRW_Pass writes when it adds the mark.
                        sign = "000000";

                        Byte[] lp_password1 = new Byte[4];

                        byte[] b1 = System.Text.Encoding.Default.GetBytes(sign);//把字符串变成byte数组
                        RW_SRD_U100_SLE4442.asc_hex1(b1, lp_password1, b1.Length);

                        Byte[] lp_password = lp_password1;
                        if (RW_SRD_U100_SLE4442.csc_4442(ai_icdev, 3, lp_password) != 0)
                        {
                            msg = "密码校验失败! 非法卡!";
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            // Every failing path of the marked-card branch ends here.
            RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
            if (msg.Length > 0)
            {
                MsgBox.Show(msg);
            }
            return false;
        }
        /// <summary>
        /// 转换IC卡密码、口令和发卡版本标记[写IC卡"操作密码"后继操作代码]
        /// </summary>
        /// <param name="ai_icdev">读卡器设备句柄</param>
        /// <returns></returns>
        public bool Convert_ICRW_Pass(int ai_icdev)
        {
            string oldsys_sign, msg, sign;
            int tryKeyNum;
            sign = Space(10);
            oldsys_sign = Space(10);
            msg = "";


            oldsys_sign = Space(7);

            System.Text.StringBuilder s = new System.Text.StringBuilder(oldsys_sign);
            if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x80, 7, s) != 0)
            {
                msg = "读卡数据失败!不能写卡!";
            }
            else
            {
                oldsys_sign = s.ToString();

                // Trimmed before comparing, so padding around the mark still counts as already
                // converted.
                if (oldsys_sign.Trim() == "CYDEVO")
                {
                    msg = "这已经是当前系统发放的卡，无需转换，请换卡！";
                }
                else
                {
                    System.Text.StringBuilder s1 = new System.Text.StringBuilder(oldsys_sign);
                    // s1 starts from the 7-character value just read; only its length matters as
                    // buffer size before srd_4442 fills it.
                    if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x20, 7, s1) != 0)
                    {
                        msg = "读卡数据失败!";
                    }
                    else
                    {
                        oldsys_sign = s1.ToString();
                        // Seven 'F' characters or the mark in the first 7 bytes at 0x20 are taken
                        // as an empty card.
                        if (oldsys_sign == "FFFFFFF" || oldsys_sign == "CYDEVO")
                        {
                            msg = "空卡不能转换，请换卡！";
                        }
                        else if (RW_SRD_U100_SLE4442.rsct_4442(ai_icdev, out tryKeyNum) < 0)
                        {
                            msg = "读密码计数器失败!";
                        }
                        else if (tryKeyNum >= 3 || MsgBox.Show("你的IC卡操作密码尝试次数只有" + tryKeyNum + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) != DialogResult.No)
                        {
                            sign = "FFFFFF";

                            Byte[] lp_password1 = new Byte[4];

                            byte[] b1 = System.Text.Encoding.Default.GetBytes(sign);//把字符串变成byte数组
                            RW_SRD_U100_SLE4442.asc_hex1(b1, lp_password1, b1.Length);

                            Byte[] lp_password = lp_password1;
                            // A nonzero result here stops the conversion before the card's code or
                            // mark is changed.
                            if (RW_SRD_U100_SLE4442.csc_4442(ai_icdev, 3, lp_password) != 0)
                            {
                                msg = "密码校验失败! 请确认后台数据库中的IC卡标识设置正确";
                            }
                            else
                            {
                                sign = "000000";

                                Byte[] lp_passwordnew2 = new Byte[4];

                                byte[] b2 = System.Text.Encoding.Default.GetBytes(sign);//把字符串变成byte数组
                                RW_SRD_U100_SLE4442.asc_hex1(b2, lp_passwordnew2, b2.Length);

                                Byte[] lp_password2 = lp_passwordnew2;
                                // After this succeeds, the card's code is "000000" even if the
                                // mark write below fails.
                                if (RW_SRD_U100_SLE4442.wsc_4442(ai_icdev, 0x3, lp_password2) != 0)
                                {
                                    msg = "改密码失败!";
                                }
                                else
                                {
                                    oldsys_sign = "CYDEVO";

                                    Byte[] buf = System.Text.Encoding.Default.GetBytes(oldsys_sign.ToString());
                                    // Writing the mark at 0x80 is the last step. Once it is there,
                                    // Check_ICRW_Pass takes its marked-card path with code
                                    // "000000".
                                    if (RW_SRD_U100_SLE4442.swr_4442(ai_icdev, 0x80, 7, buf) != 0)
                                    {
                                        msg = "写卡失败!";
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
            if (msg.Length > 0)
            {
                MsgBox.Show(msg);
            }
            return false;
        }

        #endregion
        /// <summary>
        /// 读取卡号[仅针对course ic card]
        /// </summary>
        public string GetCardId()
        {
            int ai_icdev = 0;
            string cardId;
            try
            {
                cardId = Space(32);

                ai_icdev = auto_init(_PortNum, _BaudRate);        // ok! 

                if (ai_icdev < 0)
                {
                    dv_beep(ai_icdev, 20);
                    ic_exit(ai_icdev);
                    MsgBox.Show("初始化读卡器接口失败!");

                    return "";
                }
                //检查是否是发卡系统的卡
                if (!Check_ICRW_Pass(ai_icdev))
                {
                    dv_beep(ai_icdev, 20);
                    ic_exit(ai_icdev);
                    MsgBox.Show("初始化读卡器接口失败!");
                    return "";
                }

                StringBuilder str1 = new StringBuilder(cardId);
                // Reads the whole 32-byte card-number area at 0x20.
                if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x20, 32, str1) != 0)   //读取卡号
                {
                    dv_beep(ai_icdev, 20);
                    ic_exit(ai_icdev);
                    MsgBox.Show("读卡号失败!不能写卡!");
                    return "";
                }
                cardId = str1.ToString();

                // Twenty-four 0xff bytes, decoded with Encoding.Default so they can be searched
                // for as text in the value read.
                Byte[] lp_password = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, };

                // A match anywhere, or the mark at the very start, blanks the value, and the later
                // steps then return an empty string.
                if (cardId.IndexOf(System.Text.Encoding.Default.GetString(lp_password)) >= 0 || cardId.IndexOf("CYDEVO") == 0)
                {
                    cardId = "";
                }

                // 去掉\0后面的数据
                int pos = cardId.IndexOf('\0');
                // A NUL at index 0 is not cut here, and the TrimEnd below only removes NULs at the
                // end.
                if (pos > 0)
                    cardId = cardId.Substring(0, pos);
                cardId = cardId.TrimEnd(new char[] { '\0' });
                if (cardId.Length > 32)   //解密时,不应该大于32位
                    cardId = cardId.Substring(0, 32);

                // If Decrypt reverses SetCardId's Encrypt, the result is the ID followed by spaces
                // and '/'. Trim only strips the outer ends, so the '/' is still last.
                cardId = GFunc.Decrypt(cardId).Trim();
                if (cardId.Length > 0)          //数据解密后最后一位为控制字符，要去掉
                {
                    cardId = cardId.Remove(cardId.Length - 1);
                }
                // Worked example: "A123" was written as "A123", 27 spaces and "/". Removing the
                // '/' leaves "A123" plus 27 spaces, and the pad, cut to 32 and Trim yield "A123".
                cardId = cardId.PadLeft(32).Substring(0, 32).Trim();

                // The finally block also calls ic_exit for any non-negative handle, including on
                // this path.
                ic_exit(ai_icdev);
                return cardId;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (ai_icdev >= 0)
                {
                    RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 50);
                }
                throw ex;
            }
            finally
            {
                if (ai_icdev >= 0)
                {
                    RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                }

                // The finally block resets _hDev whether the method returned or threw.
                this._hDev = -1;
            }
        }

        /// <summary>
        /// 写卡，仅针对课程版专用的IC卡读卡器
        /// </summary>
        /// <param name="cardId">卡号</param>
        public bool SetCardId(string cardId)
        {
            #region 连接设备

            int ai_icdev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);        // ok! 
            if (ai_icdev < 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                return false;
            }

            //检查是否是发卡系统的卡
            if (!Check_ICRW_Pass(ai_icdev))
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                return false;
            }

            #endregion 连接设备

            // Worked example: "A123" becomes "A123", 27 spaces and "/", 32 characters in all. An
            // ID longer than 31 characters is not shortened. A null ID throws at PadRight after
            // the session is already open.
            cardId = cardId.PadRight(31) + '/';
            cardId = GFunc.Encrypt(cardId);

            Byte[] buf = System.Text.Encoding.Default.GetBytes(cardId);
            // Only 32 bytes are written, whatever length the encrypted text has.
            int icResult = RW_SRD_U100_SLE4442.swr_4442(ai_icdev, 0x20, 32, buf);

            if (icResult != 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);

                // The message text is taken from the language resources rather than written here.
                throw new ApplicationException(Language.GetString("#0457"));
            }

            RW_SRD_U100_SLE4442.ic_exit(ai_icdev);

            return true;
        }


        /// <summary>
        /// 读取IC卡密码,仅针对course ic card
        /// </summary>
        public string GetCardPass()
        {

            #region 连接设备

            int ai_icdev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);
            // If the open fails, the method stops with an exception. The same holds for the
            // failed check below, as in SetCardPass and GetCardAmt.
            if (ai_icdev < 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }

            //检查是否是发卡系统的卡
            if (!Check_ICRW_Pass(ai_icdev))
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }

            #endregion 连接设备

            System.Text.StringBuilder s = new System.Text.StringBuilder(Space(32));
            // A StringBuilder of 32 spaces is passed as the receive buffer for the 32-byte password
            // area at offset 0x40.
            if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x40, 32, s) != 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                throw new System.ApplicationException("读密码失败!");
            }

            // Only the first NUL after index 0 cuts the text; trailing NULs are trimmed
            // separately.
            string cardPass = s.ToString();
            // 去掉\0后面的数据
            int pos = cardPass.IndexOf('\0');
            if (pos > 0)
                cardPass = cardPass.Substring(0, pos);
            cardPass = cardPass.TrimEnd(new char[] { '\0' });

            if (cardPass.Length > 32)   //解密时,不应该大于32位
                cardPass = cardPass.Substring(0, 32);

            cardPass = GFunc.Decrypt(cardPass).Trim();

            if (cardPass.Length > 0)          //数据解密后最后一位为控制字符，要去掉
            {
                // Removing the last character drops the '/' added at write time, and the extra
                // Trim clears the padding spaces before it.
                cardPass = cardPass.Remove(cardPass.Length - 1).Trim();
            }
            RW_SRD_U100_SLE4442.ic_exit(ai_icdev);

            return cardPass;
        }

        /// <summary>
        /// 对IC卡写密码,仅针对course ic card
        /// </summary>
        /// <param name="cardId">卡号(key)</param>
        /// <param name="passwordls">新密码</param>
        public void SetCardPass(string cardId, string passwordls)
        {
            #region 连接设备
            int ai_icdev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);        // ok! 

            if (ai_icdev < 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }
            //检查是否是发卡系统的卡
            if (!Check_ICRW_Pass(ai_icdev))
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }
            #endregion


            try
            {
                System.Text.StringBuilder s = new System.Text.StringBuilder(Space(32));
                if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x20, 32, s) != 0)
                {
                    RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                    throw new System.ApplicationException("读卡号失败!不能写卡!");
                }
                string cardid = s.ToString();
                // Cut to 32 characters before the NUL handling, so the later length check cannot
                // trigger on this path.
                if (cardid.Length >= 32)
                {
                    cardid = cardid.Substring(0, 32);
                }
                int pos = cardid.IndexOf('\0');
                if (pos > 0)
                    cardid = cardid.Substring(0, pos);
                cardid = cardid.TrimEnd(new char[] { '\0' });
                if (cardid.Length > 32)   //解密时,不应该大于32位
                    cardid = cardid.Substring(0, 32);
                cardid = GFunc.Decrypt(cardid).Trim();
                if (cardid.Length > 0)          //数据解密后最后一位为控制字符，要去掉
                {
                    cardid = cardid.Remove(cardid.Length - 1).Trim();
                }
                // The mismatch message carries the ID read from the card after a '|'.
                if (cardid != cardId)
                {
                    RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                    throw new System.ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cardid);
                }

                string s1 = passwordls.PadRight(31) + '/';
                s1 = GFunc.Encrypt(s1);  //加密
                // Unlike SetCardId and SetCardAmt, the encrypted text is trimmed before it is
                // turned into bytes.
                byte[] buf = System.Text.Encoding.Default.GetBytes(s1.Trim());
                int Result = RW_SRD_U100_SLE4442.swr_4442(ai_icdev, 0x40, 32, buf);

                if (Result != 0)
                {
                    RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                    string ss = Result.ToString() + ",";
                    // The message holds only the numeric result of swr_4442 followed by a comma.
                    throw new System.ApplicationException(ss);
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // Runs for both the normal end and any exception from the try block.
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
            }
        }

        /// <summary>
        /// 读取卡上余额，仅针对course ic card
        /// </summary>
        public decimal GetCardAmt()
        {
            #region 连接设备

            int ai_icdev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);
            if (ai_icdev < 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }

            //检查是否是发卡系统的卡
            if (!Check_ICRW_Pass(ai_icdev))
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                MsgBox.Show("初始化读卡器接口失败!");
                throw new System.ApplicationException("初始化读卡器接口失败!");
            }

            #endregion 连接设备

            System.Text.StringBuilder s = new System.Text.StringBuilder(Space(32));
            // The handle is cast to Int16 before being passed to srd_4442.
            if (RW_SRD_U100_SLE4442.srd_4442((Int16)ai_icdev, 0x60, 32, s) != 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                // The message starts with the device handle value.
                string ss = ai_icdev.ToString() + ",读卡余额失败!";
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                throw new System.ApplicationException(ss);
            }

            string cardAmt = s.ToString();
            // 去掉\0后面的数据
            int pos = cardAmt.IndexOf('\0');
            if (pos > 0)
                cardAmt = cardAmt.Substring(0, pos);
            cardAmt = cardAmt.TrimEnd(new char[] { '\0' });

            if (cardAmt.Length > 32)   //解密时,不应该大于32位
                cardAmt = cardAmt.Substring(0, 32);

            cardAmt = GFunc.Decrypt(cardAmt).Trim();

            if (cardAmt.Length > 0)          //数据解密后最后一位为控制字符，要去掉
            {
                cardAmt = cardAmt.Remove(cardAmt.Length - 1).Trim();
            }
            decimal amount;
            // Parsing uses the current culture, matching the culture-dependent ToString in
            // SetCardAmt.
            decimal.TryParse(cardAmt, out amount);
            RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
            return amount;
        }

        /// <summary>
        /// 写卡上余额，仅针对course ic card
        /// </summary>
        /// <param name="cardId">卡号(key)</param>
        /// <param name="amount">当前余额(value)</param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            string crdId = cardId;
            decimal amt = amount;
            // Decoding _DevRwPass is the reason Init must have opened the reader before this
            // method runs.
            string pass = System.Text.Encoding.Default.GetString(_DevRwPass);
            #region 连接设备
            int ai_icdev = RW_SRD_U100_SLE4442.auto_init(_PortNum, _BaudRate);

            if (ai_icdev < 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                string ss = ai_icdev.ToString() + ",初始读写器失败!";
                throw new System.ApplicationException(ss);
            }
            //检查是否是发卡系统的卡
            if (!Check_ICRW_Pass(ai_icdev))
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                string ss = ai_icdev.ToString() + ",初始读写器失败!";
                throw new System.ApplicationException(ss);
            }

            #endregion


            System.Text.StringBuilder s = new System.Text.StringBuilder(Space(32));
            if (RW_SRD_U100_SLE4442.srd_4442(ai_icdev, 0x20, 32, s) != 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                throw new System.ApplicationException("读卡号失败!不能写卡!");
            }
            string cardid = s.ToString();
            int pos = cardid.IndexOf('\0');
            if (pos > 0)
                cardid = cardid.Substring(0, pos);
            cardid = cardid.TrimEnd(new char[] { '\0' });
            if (cardid.Length > 32)   //解密时,不应该大于32位
                cardid = cardid.Substring(0, 32);
            cardid = GFunc.Decrypt(cardid).Trim();
            if (cardid.Length > 0)          //数据解密后最后一位为控制字符，要去掉
            {
                cardid = cardid.Remove(cardid.Length - 1).Trim();
            }
            if (cardid != crdId)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                throw new System.ApplicationException("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cardid);
            }
            // Worked example: 12.50m becomes "12.50" in a culture that uses '.', and then "12.50",
            // 26 spaces and "/" before encryption.
            string s1 = amt.ToString();
            s1 = s1.PadRight(31) + '/';
            s1 = GFunc.Encrypt(s1);  //加密

            byte[] buf = System.Text.Encoding.Default.GetBytes(s1);
            // A failed write here beeps and throws, so the caller can tell it from a successful
            // write.
            if (RW_SRD_U100_SLE4442.swr_4442(ai_icdev, 0x60, 32, buf) != 0)
            {
                RW_SRD_U100_SLE4442.dv_beep(ai_icdev, 20);
                RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
                throw new System.ApplicationException("写卡余额失败!");
            }
            RW_SRD_U100_SLE4442.ic_exit(ai_icdev);
        }

        /// <summary>
        /// 格式化IC卡，仅针对course ic card
        /// </summary>
        /// <param name="cardId">卡号</param>
        public void BlankOut(string cardId)
        {
            // Throws NotSupportedException on every call.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws NotSupportedException on every call.
        /// </summary>
        public void MakCard(string cardId)
        {
            throw new NotSupportedException();
        }
    }
}
