/*
 * Drives two reader libraries behind one card interface: the contactless mwrf32 calls (rf_*) serve
 * MakCard, GetCardPass and BlankOut through PrepareRwCard, while the SLE4442 mwic_32 calls
 * (*_4442) serve the card id, amount and password methods. Init only records the port number, baud
 * rate and sector key, and probes the reader once. The reading and writing methods each open their
 * own reader handle and close it before returning. The 4442 methods first pass Check_ICRW_Pass,
 * which verifies the card's security code and may convert an older card, setting _IsConvert as a
 * side result that GetCardId reads. Card number and amount are each kept as 32 text bytes on the
 * card, at offsets 32 and 96, with a marker at offset 128.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// X86 MW card Dev relization
    /// </summary>
    public class RW_X86_MW_VALNEREN_SLE4442 : IReadWriter
    {
        /// <summary>
        /// Handle from rf_init for the contactless calls; -1 means no open handle, and the finally
        /// blocks of the card methods put it back to -1 after closing.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Zero-based reader port set by Init; it stays below zero until Init has parsed a port
        /// number of at least 1, and PrepareRwCard refuses to run while it is negative.
        /// </summary>
        private int _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// Six 0xFF bytes used as the all-FF sector key: MakCard authenticates with it before
        /// replacing it, and BlankOut writes it back.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF, (byte)0xFF };

        /// <summary>
        /// Key mode passed to both rf_load_key and rf_authentication, so the key that is loaded is
        /// the one that gets checked; nothing in this class assigns it, so it keeps the default 0.
        /// </summary>
        private readonly byte _LoadMode;

        /// <summary>
        /// Set by Check_ICRW_Pass when it converted an old card or wrote the system code to a blank
        /// one; GetCardId clears it before the check and reads it afterwards.
        /// </summary>
        private bool _IsConvert;

        /// <summary>
        /// Six-byte sector key for the rf_ calls, built by Init from the pass text; PrepareRwCard
        /// loads it when no other key is given, and MakCard and BlankOut swap it with _KeyPassNull.
        /// </summary>
        private byte[] _DevRwPass;

        /// <summary>
        /// Method OpenCard Device
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_init")]
        private static extern short rf_init(short port, int baud);

        /// <summary>
        /// Method CloseCard Device
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_exit")]
        private static extern short rf_exit(short icdev);

        /// <summary>
        /// Method Load PassWord for Dev
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_load_key")]
        private static extern short rf_load_key(short icdev, byte mode, byte sec, byte[] nKey);

        /// <summary>
        /// Method Get Card Sns
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_card")]
        private static extern short rf_card(short icdev, byte mode, ref uint Snr);

        /// <summary>
        /// Method to checking Pass
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_authentication")]
        private static extern short rf_authentication(short icdev, byte mode, byte sec);

        /// <summary>
        /// Method BolckRead
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_read")]
        private static extern short rf_read(short icdev, byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] data);

        /// <summary>
        /// Method BlockWrite
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_write")]
        private static extern short rf_write(short icdev, byte adr, byte[] data);

        /// <summary>
        /// Method Complete ReadWrite
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_check_write")]
        private static extern short rf_check_write(short icdev, uint Snr, byte mode, byte adr, byte[] data);

        /// <summary>
        /// Method Change PassWord
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_changeb3")]
        private static extern short rf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1,byte b2, byte b3, byte bk, byte[] keyB);

        /// <summary>
        /// Method Card Halt
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_halt")]
        private static extern short rf_halt(short icdev);

        /// <summary>
        /// Method Dev Beep
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_beep")]
        private static extern short rf_beep(short icdev, ushort p_time);

        /// <summary>
        /// Method Lamp Rest
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_reset")]
        private static extern short rf_reset(short icdev, ushort p_time);

        /// <summary>
        /// Method CheckCard
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "chk_4442")]
        private static extern int chk_4442(int icdev);

        /// <summary>
        /// Method Check Card PassWord
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "csc_4442")]
        private static extern short csc_4442(int icdev, int len, [MarshalAs(UnmanagedType.LPArray)]byte[] p_string);

        /// <summary>
        /// Method Protect Read
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "prd_4442")]
        private static extern int prd_4442(int icdev, int len, ref string r_string);

        /// <summary>
        /// Method Protect Write
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "pwr_4442")]
        private static extern int pwr_4442(int icdev, int offset, int len, ref string w_string);

        /// <summary>
        /// Method Read Card PassWord
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "rsc_4442")]
        private static extern int rsc_4442(int icdev, int len, ref string p_string);

        /// <summary>
        /// Method Read Card PassWord Counter
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "rsct_4442")]
        private static extern int rsct_4442(int icdev, out int counter);

        /// <summary>
        /// Method Read Card SMBits
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "srd_4442")]
        private static extern int srd_4442(int icdev, int offset, int len, StringBuilder r_string);

        /// <summary>
        /// Method Write Card SMBits
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "swr_4442")]
        private static extern int swr_4442(int icdev, int offset, int len, byte[] data);

        /// <summary>
        /// Method Write Card PassWord
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "wsc_4442")]
        private static extern short wsc_4442(int icdev, int len, [MarshalAs(UnmanagedType.LPArray)]byte[] w_string);

        /// <summary>
        /// Method OpenDevice
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "auto_init")]
        private static extern int auto_init(int icdev, int baud);

        /// <summary>
        /// Method ReleaseDevice
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "ic_exit")]
        private static extern int ic_exit(int icdev);
        
        /// <summary>
        /// Methos OpenDevice
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "ic_init")]
        private static extern int ic_init(int port, long baud);
       
        /// <summary>
        /// Method Change Char To Hex
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "asc_hex")]
        private static extern short asc_hex(StringBuilder asc, StringBuilder hex, long le);
        
        /// <summary>
        /// Method Change Hex To Char
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "hex_asc")]
        private static extern int hex_asc(string hex, StringBuilder asc, long le);
        
        /// <summary>
        /// Method Pull Card
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "auto_pull")]
        private static extern int auto_pull(Int64 icdev);

        /// <summary>
        /// Method Dev Beep
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "dv_beep")]
        private static extern int dv_beep(int icdev, int time);

        /// <summary>
        /// Method Check Lamp State
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "get_status")]
        private static extern int get_status(int icdev, ref int state);

        /// <summary>
        /// Method Dev Turn Off
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "turn_off")]
        private static extern int turn_off(int icdev);

        /// <summary>
        /// Method Dev Turn On
        /// </summary>
        [DllImport("mwic_32.dll", EntryPoint = "turn_on")]
        private static extern int turn_on(int icdev);

        /// <summary>
        /// Stores the port, baud rate and key for later calls, then opens the 4442 reader once only
        /// to check that it answers; finally closes that handle again, so no handle stays open. A
        /// missing port shows a message and returns before anything is stored, while a failed open
        /// shows a message and returns without throwing, with the fields already set.
        /// </summary>
        public void Init(string port, int baudrate, string pass)
        {
            int icdev = 0;
            try
            {
                // "NONE" in any letter case is treated like an empty setting.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                // Walks back from the end over trailing digits, so "COM3" gives "3"; a port with
                // no trailing digits gives an empty text, TryParse fails and _PortNum becomes 0.
                int numStart = port.Length;
                while (numStart > 0 && char.IsDigit(port[numStart - 1]))
                    numStart--;
                int.TryParse(port.Substring(numStart), out _PortNum);

                // With "COM3" the device port is 2; a port with no number ends at -1, which
                // PrepareRwCard rejects.
                _PortNum -= 1; // 注意：计算机端口号从1开始，而设备从0开始
                _BaudRate = baudrate;
                // Sector key for the rf_ calls, as the other readers build it: one byte a character, 0xFF where none.
                _DevRwPass = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                // Characters beyond the sixth are ignored, and the char-to-byte cast keeps only
                // the low 8 bits of each character.
                for (int i = 0; pass != null && i < pass.Length && i < 6; i++)
                    _DevRwPass[i] = (byte)pass[i];

                // Open Card Device
                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    ic_exit(icdev);
                    return;
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // Close Card Device
                if (icdev >= 0)
                    ic_exit(icdev);
            }
        }

        /// <summary>
        /// Returns count spaces; zero or a negative count gives an empty string. Callers use it to
        /// pre-fill StringBuilder buffers and to pad text.
        /// </summary>
        public string Space(int count)
        {
            string s = "";
            for (int i = 0; i < count; i++)
                s += " ";

            return s;
        }

        /// <summary>
        /// Checks the 4442 card on a handle that is already open and returns true when later reads
        /// and writes may proceed. Unless the setting newicsystem is "1", it only verifies the
        /// factory code FFFFFF. Otherwise it reads the marker at offset 128: a card without the
        /// marker is offered for conversion through Convert_ICRW_Pass. A marked card is verified
        /// first with 362438 and then with FFFFFF, and a card that only accepts FFFFFF gets 362438
        /// written. Failures beep and show a message, but a declined prompt returns false after the
        /// beep with no message. A failed code write closes the handle and throws.
        /// </summary>
        public bool Check_ICRW_Pass(int ai_icdev)     //检查卡的读写密码，并提示用户转为当前软件所用的密码，如果是新发的卡改写为当前系统的密码
        {
            string as_data;
            string AddDays = "";
            string lsr_msg = "";
            int li_Tem = 0;
            StringBuilder li_temp = new StringBuilder(Space(10));
            StringBuilder hwkeyZH = new StringBuilder(Space(10));
            as_data = Space(7);
            string s_IcHwMode;
            s_IcHwMode = GFunc.GetSysValue(GFunc.SysType, "newicsystem");
            byte[] hwkeyB;
            if (s_IcHwMode != "1")
            {
                li_temp.Remove(0, li_temp.Length);
                li_temp.Append("FFFFFF");
                hwkeyZH.Remove(0, hwkeyZH.Length);
                // Both asc_hex and csc_4442 get the length 3, the byte count of the security code
                // built from the six characters.
                asc_hex(li_temp, hwkeyZH, 3);
                hwkeyB = System.Text.Encoding.Default.GetBytes(hwkeyZH.ToString());
                // Any nonzero result from csc_4442 counts as a failed code check.
                if (csc_4442(ai_icdev, 3, hwkeyB) != 0)
                {
                    lsr_msg = "密码校验失败! 非法卡!";
                    dv_beep(ai_icdev, 20);
                    MsgBox.Show(lsr_msg);
                    return false;
                }
                return true;
            }

            StringBuilder ls_data = new StringBuilder(as_data);
            // Reads 7 bytes from offset 128, where Convert_ICRW_Pass writes the CYDEVO marker,
            // into a buffer pre-filled with seven spaces.
            if (srd_4442(ai_icdev, 128, 7, ls_data) != 0)
            {
                lsr_msg = "读卡数据失败!";
            }
            else
            {
                as_data = ls_data.ToString();
                // A card whose marker text differs from CYDEVO is treated as new or as issued by
                // the older system.
                if (as_data != "CYDEVO")
                {
                    if (AddDays == "" || Convert.ToDateTime(AddDays) >= DateTime.Now)
                    {
                        // Any answer other than No converts the card and returns the result; No
                        // leaves lsr_msg empty, so the tail below beeps and returns false without
                        // a message box.
                        if (
                            MsgBox.Show(
                                "你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？~n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。~n是否继续？",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
                        {
                            _IsConvert = Convert_ICRW_Pass(ai_icdev);
                            return _IsConvert;
                        }
                    }
                    else
                    {
                        lsr_msg = "非本系统所发卡!";
                    }
                }
                else if (rsct_4442(ai_icdev, out li_Tem) < 0)
                {
                    lsr_msg = "读密码计数器失败!";
                }
                else if (li_Tem >= 3 ||
                         MsgBox.Show("你的IC卡操作密码尝试次数只有" + li_Tem + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    // Reached when the card still has at least 3 code attempts left, or when the
                    // user agreed to go on with fewer; li_Tem holds the count read by rsct_4442.
                    li_temp.Remove(0, li_temp.Length);
                    li_temp.Append("362438");
                    hwkeyZH.Remove(0, hwkeyZH.Length);
                    asc_hex(li_temp, hwkeyZH, 3);
                    hwkeyB = System.Text.Encoding.Default.GetBytes(hwkeyZH.ToString());
                    if (csc_4442(ai_icdev, 3, hwkeyB) != 0)
                    {
                        // The system code was refused, so the factory code is tried before the
                        // card is called illegal.
                        li_temp.Remove(0, li_temp.Length);
                        li_temp.Append("ffffff");
                        hwkeyZH.Remove(0, hwkeyZH.Length);
                        asc_hex(li_temp, hwkeyZH, 3);
                        hwkeyB = System.Text.Encoding.Default.GetBytes(hwkeyZH.ToString());
                        if (csc_4442(ai_icdev, 3, hwkeyB) != 0)
                        {
                            lsr_msg = "密码校验失败! 非法卡!";
                        }
                        else
                        {
                            // The card accepted the factory code, so its code is changed to 362438
                            // and _IsConvert is set, which makes GetCardId report a conversion
                            // instead of reading a number.
                            StringBuilder ls_passWord = new StringBuilder();
                            StringBuilder ls_passWord1 = new StringBuilder();
                            ls_passWord.Remove(0, ls_passWord.Length);
                            ls_passWord.Append("362438");
                            ls_passWord1.Remove(0, ls_passWord1.Length);
                            asc_hex(ls_passWord, ls_passWord1, 3);
                            hwkeyB = System.Text.Encoding.Default.GetBytes(ls_passWord1.ToString());
                            // A failed code write closes the handle here and throws, unlike the
                            // other failures, which leave closing to the caller.
                            if (wsc_4442(ai_icdev, 3, hwkeyB) != 0)
                            {
                                ic_exit(ai_icdev);
                                throw new ApplicationException("改密码失败!");
                            }
                            // 空卡改密码成功后,发放该卡
                            _IsConvert = true;
                            return _IsConvert;
                        }
                    }
                    else
                    {
                        // The system code was accepted: the card is ready and _IsConvert stays as
                        // the caller left it.
                        return true;
                    }
                }
            }

            // Shared tail for every failure path that did not return: one short beep, then the
            // message if one was set.
            dv_beep(ai_icdev, 20);

            if (lsr_msg.Length > 0)
                MsgBox.Show(lsr_msg);

            return false;
        }

        /// <summary>
        /// Turns an older card into one of this system. It refuses a card already marked at offset
        /// 128 and a card whose number area at offset 32 looks blank, and asks the user to confirm
        /// when fewer than 3 code attempts remain. It then verifies FFFFFF, writes 362438 and
        /// writes the CYDEVO marker at offset 128. Each of its returns and each exception it throws
        /// calls ic_exit first, so the handle passed in is closed when it comes back, whatever the
        /// outcome.
        /// </summary>
        public bool Convert_ICRW_Pass(int icdev)
        {
            StringBuilder li_temp = new StringBuilder();
            // A failed marker read is fatal here, unlike in Check_ICRW_Pass: it beeps, closes and
            // throws.
            if (srd_4442(icdev, 128, 7, li_temp) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }
            string temp1 = li_temp.ToString();
            // Only the first 7 characters are compared, the length that was requested.
            if (temp1.Length > 7)
                temp1 = temp1.Substring(0, 7);
            if (temp1 == "CYDEVO")
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("这已经是当前系统发放的卡，无需转换，请换卡！");
            }

            li_temp.Remove(0, li_temp.Length);
            // Offset 32 holds the card number written by SetCardId.
            if (srd_4442(icdev, 32, 7, li_temp) != 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("读卡数据失败!不能写卡!");
            }

            string temp2 = li_temp.ToString();
            if (temp2.Length > 7)
                temp2 = temp2.Substring(0, 7);
            // Seven 0xFF bytes, turned into text with the same Encoding.Default used for the card
            // data, mark unwritten memory; a number area that starts with CYDEVO also counts as
            // blank.
            byte[] ff = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            if (temp2.IndexOf(Encoding.Default.GetString(ff)) >= 0 || temp2.IndexOf("CYDEVO") == 0)
            {
                dv_beep(icdev, 20);
                ic_exit(icdev);
                throw new ApplicationException("空卡不能转换，请换卡！");
            }

            int n = 0;
            if (rsct_4442(icdev, out n) < 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("读密码计数器失败!");
            }
            // Fewer than 3 remaining attempts needs the user's consent; a No closes the handle and
            // returns false without changing the card.
            if (n < 3 && MsgBox.Show("你的IC卡操作密码尝试次数只有" + n + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？") == DialogResult.No)
            {
                ic_exit(icdev);
                return false;
            }

            li_temp.Remove(0, li_temp.Length);
            li_temp.Append("FFFFFF");
            StringBuilder hwkeyZH = new StringBuilder();
            int intStatus;
            intStatus = asc_hex(li_temp, hwkeyZH, 3);

            byte[] p_string = Encoding.Default.GetBytes(hwkeyZH.ToString());
            // The card must accept the factory code before wsc_4442 changes it; a refusal closes
            // the handle and throws.
            if (csc_4442(icdev, 3, p_string) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("密码校验失败! 请确认后台数据库中的IC卡标识设置正确!");
            }
            li_temp.Remove(0, li_temp.Length);
            li_temp.Append("362438");
            hwkeyZH.Remove(0, hwkeyZH.Length);
            intStatus = asc_hex(li_temp, hwkeyZH, 3);

            byte[] w_string = Encoding.Default.GetBytes(hwkeyZH.ToString());
            // Order matters: the marker is written only after the new code is in place, so a card
            // that gets the marker through this path also carries the system code.
            if (wsc_4442(icdev, 3, w_string) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("改密码失败!");
            }
            // 写 "CYDEVO" 到卡上
            li_temp.Remove(0, li_temp.Length);
            li_temp.Append("CYDEVO");
            byte[] a1 = Encoding.Default.GetBytes(li_temp.ToString());
            // The marker goes to offset 128, where Check_ICRW_Pass looks for it on the next read.
            if (swr_4442(icdev, 128, 7, a1) != 0)
            {
                ic_exit(icdev);
                throw new ApplicationException("写卡失败!");
            }

            ic_exit(icdev);
            return true;
        }
        
        //检查写卡器的读写密码是否正确
        private uint PrepareRwCard()
        {
            // Uses the system key _DevRwPass.
            return PrepareRwCard(null);
        }

        /// <summary>
        /// Opens the contactless reader into _hDev, loads the given key (or _DevRwPass when null)
        /// for sector 2, selects the card with rf_card, authenticates sector 2 and returns the card
        /// serial number. Each failure throws a localized ApplicationException and leaves _hDev as
        /// it was set, so callers must close it in their finally block, as MakCard, GetCardPass and
        /// BlankOut do.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short status = -1;
            uint snr = 0;
            // Init has not parsed a usable port.
            if (_PortNum < 0)
                throw new ApplicationException(Language.GetString("#0451"));

            _hDev = rf_init((short)_PortNum, _BaudRate);
            if (_hDev < 0)
                throw new ApplicationException(Language.GetString("#0452"));

            if (keyPass != null)
                status = rf_load_key(_hDev, _LoadMode, 2, keyPass); // 装载密本令
            else
                status = rf_load_key(_hDev, _LoadMode, 2, _DevRwPass);

            if (status != 0)
                throw new ApplicationException(Language.GetString("#0453"));

            // Mode 0 is passed to rf_card; a nonzero result means no card was selected.
            bool f = rf_card(_hDev, 0, ref snr) == 0;
            if (f != true)
                throw new ApplicationException(string.Format(Language.GetString("#0454"), status));

            // Authentication uses the same mode and sector as the loaded key.
            status = rf_authentication(_hDev, _LoadMode, 2);
            if (status != 0)
                throw new ApplicationException(Language.GetString("#0455"));

            return snr;
        }

        /// <summary>
        /// Sets up a contactless card for this system. It authenticates sector 2 with the all-FF
        /// key, so it works only on a card whose sector 2 still has that key. It then has
        /// rf_changeb3 write _DevRwPass as key A and the all-FF key as key B, with the access-bit
        /// arguments 0,0,0,1. Success gives a 10 beep; failure gives a 50 beep before the exception
        /// is logged and rethrown. Either way, finally resets and closes the reader.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                int i = -1;

                PrepareRwCard(_KeyPassNull);

                i = rf_changeb3(_hDev, 2, _DevRwPass, 0, 0, 0, 1, 0, _KeyPassNull); // 更改密码1/2
                if (i != 0)
                    throw new ApplicationException(Language.GetString("#0464"));

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                    rf_beep(_hDev, 50);

                throw ex;
            }
            finally
            {
                // Only a handle that was opened is reset and closed; _hDev then goes back to -1
                // for the next call.
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }

        }

        /// <summary>
        /// Reads the card number from the 4442 card: it opens the reader, runs Check_ICRW_Pass and
        /// reads 32 bytes at offset 32. The empty ERROR_CODE is returned for an open failure, a
        /// failed check, a read failure or a blank number area. It is also returned right after a
        /// successful conversion, when GVip.IsConvertCard is set to true instead. A number is
        /// decoded with the shift scheme used for amounts when GVip.IsReadOldCard is set, or with
        /// GFunc.Decrypt otherwise, and its first 31 characters are returned trimmed.
        /// </summary>
        public string GetCardId()
        {
            int icdev = 0;
            const string ERROR_CODE = "";
            try
            {
                string as_data;
                as_data = Space(10);
                as_data = Space(10);
                string hwkeyZH;
                hwkeyZH = Space(32);
                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return ERROR_CODE;
                }

                // Both flags are cleared, so only a conversion done during this call's check can
                // set them.
                _IsConvert = false;
                GVip.IsConvertCard = false;
                if (!Check_ICRW_Pass(icdev))
                {
                    ic_exit(icdev);
                    return ERROR_CODE;
                }

                // _IsConvert在调用Check_ICRW_Pass时被改变
                if (_IsConvert)//转新卡成功
                {
                    // Convert_ICRW_Pass does not write the number area, so the caller is told
                    // about the conversion instead of getting a number.
                    ic_exit(icdev);
                    MsgBox.Show("老卡转新卡成功!");
                    GVip.IsConvertCard = true;
                    return ERROR_CODE;
                }

                StringBuilder li_temp = new StringBuilder(hwkeyZH);
                // The buffer starts with 32 spaces and receives the 32 bytes of the number area.
                if (srd_4442(icdev, 32, 32, li_temp) != 0)
                {
                    dv_beep(icdev, 20);
                    MsgBox.Show("读卡号失败!不能写卡!");
                    ic_exit(icdev);
                    return ERROR_CODE;
                }

                hwkeyZH = li_temp.ToString().Trim();
                string cardNo = hwkeyZH;
                // The all-F text or a leading marker means no number has been written; the empty
                // number then skips decoding.
                if (cardNo == "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" || cardNo.StartsWith("CYDEVO"))
                    cardNo = "";

                if (GVip.IsReadOldCard && cardNo != "")
                {
                    string TempString=string.Empty;
                    cardNo = cardNo.Trim();
                    for (int i = 0; i < cardNo.Length; i++)
                    {
                        // Reverses the shift that SetCardAmt applies: character i moves down by
                        // 2*(length - i - 2), so with 32 characters the first loses 60, the one at
                        // index 30 is unchanged and the last gains 2.
                        TempString += (char)(Convert.ToInt32(cardNo.Substring(i, 1).ToCharArray()[0]) - 2 * (cardNo.Length - i - 2));
                    }
                    // Taking 31 characters drops the 32nd, the '/' that the writers append; a
                    // shorter text makes Substring throw, and the catch logs and rethrows that
                    // exception.
                    cardNo = TempString.Substring(0, 31).Trim();
                }
                else if (cardNo != "")
                {
                    // SetCardId encrypts the id padded to 31 characters plus '/', so the first 31
                    // decrypted characters are the padded id; Decrypt must return at least 31
                    // characters.
                    cardNo = GFunc.Decrypt(cardNo).Substring(0, 31).Trim();
                }
                
                ic_exit(icdev);
                return cardNo;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (icdev >= 0)
                    dv_beep(icdev, 50);

                throw ex;
            }
            finally
            {
                // Runs on every exit, including the early returns, which have already called
                // ic_exit.
                if (icdev >= 0)
                    ic_exit(icdev);
                _hDev = -1;
            }
        }

        /// <summary>
        /// Writes a card number to the 4442 card after Check_ICRW_Pass: the id is padded to 31
        /// characters, followed by '/', encrypted with GFunc.Encrypt and written as 32 bytes at
        /// offset 32. Reader, check and write failures show a message and return false; exceptions
        /// are logged, get a 50 beep and are rethrown.
        /// </summary>
        public bool SetCardId(string cardId)
        {
            bool ret = false;
            int icdev = 0;
            try
            {
                string hwkeyZH;
                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return false;
                }

                if (!Check_ICRW_Pass(icdev))
                {
                    ic_exit(icdev);
                    MsgBox.Show("验卡失败！!");
                    return false;
                }
                // Example: "A12" becomes "A12", 28 spaces and "/", 32 characters in all; an id
                // longer than 31 characters is not shortened by PadRight.
                hwkeyZH = cardId.PadRight(31) + "/";
                hwkeyZH = GFunc.Encrypt(hwkeyZH);
                byte[] w_string = Encoding.Default.GetBytes(hwkeyZH);
                // This is the same 32-byte area at offset 32 that GetCardId and SetCardPass read.
                int ret_val;
                // 卡号统一放入32字节
                ret_val = swr_4442(icdev, 32, 32, w_string);
                if (ret_val != 0)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    MsgBox.Show("写卡号失败！");
                    return false;
                }
                ic_exit(icdev);
                ret = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (icdev >= 0)
                    dv_beep(icdev, 50);

                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                    ic_exit(icdev);
                _hDev = -1;
            }
            return ret;
        }

        /// <summary>
        /// Reads block 10 of the contactless card after PrepareRwCard has authenticated with
        /// _DevRwPass, and returns its 16 bytes as Encoding.Default text with trailing NUL
        /// characters removed; BlankOut zeroes this block, so a cleared card gives an empty string.
        /// </summary>
        public string GetCardPass()
        {
            int status = -1;
            try
            {
                PrepareRwCard();
                byte[] pass = new byte[16];
                status = rf_read(_hDev, 10, pass);
                if (status != 0)
                    throw new ApplicationException(Language.GetString("#0459"));

                rf_beep(_hDev, 10);
                string s_pass = Encoding.Default.GetString(pass);
                return s_pass.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                    rf_beep(_hDev, 50);

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Checks that the card on the 4442 reader carries cardId: it opens the reader, runs
        /// Check_ICRW_Pass, reads and decrypts the number area at offset 32, and compares the first
        /// 31 characters, trimmed, with cardId. A mismatch beeps and shows the number that was
        /// read.
        /// </summary>
        public void SetCardPass(string cardId, string passwordls)
        {
            int icdev = 0;
            try
            {
                string as_data = Space(10);
                as_data = Space(10);
                string cardNo;
                string as_newpass;
                string hwkeyZH = Space(32);
                cardNo = cardId;
                as_newpass = passwordls;

                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return;
                }

                if (!Check_ICRW_Pass(icdev))
                {
                    ic_exit(icdev);
                    return;
                }

                StringBuilder li_temp = new StringBuilder(hwkeyZH);
                if (srd_4442(icdev, 32, 32, li_temp) != 0)
                {
                    dv_beep(icdev, 20);
                    MsgBox.Show("读卡号失败!不能写卡!");
                    ic_exit(icdev);
                    return;
                }
                hwkeyZH = li_temp.ToString();

                cardNo = hwkeyZH;
                cardNo = GFunc.Decrypt(cardNo).Substring(0, 31).Trim();

                // The comparison is case-sensitive and uses cardId as given, so surrounding spaces
                // in cardId cause a mismatch.
                if (cardNo != cardId)
                {
                    dv_beep(icdev, 20);
                    MsgBox.Show("读出的卡号和当前充值的卡号不一致,不能写卡!|" + cardNo);
                    ic_exit(icdev);
                    return;
                }
                // The password is padded to 31 characters plus '/', the layout used for card
                // numbers; a password longer than 31 characters makes Space return an empty
                // string, so no padding is added.
                as_newpass = as_newpass + Space(31 - as_newpass.Length) + '/';
                as_newpass = GFunc.Encrypt(as_newpass);
                ic_exit(icdev);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (icdev >= 0)
                    dv_beep(icdev, 50);

                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                    ic_exit(icdev);
                _hDev = -1;
            }
        }

        /// <summary>
        /// Reads the balance from the 4442 card. After Check_ICRW_Pass it reads 32 bytes at offset
        /// 96, reverses the character shift applied by SetCardAmt, cuts at the first NUL and parses
        /// the rest with Convert.ToDecimal. ERROR_CODE marks a failed open, check or read, while
        /// text that does not parse gives 0 rather than an error.
        /// </summary>
        public decimal GetCardAmt()
        {
            // The failure value is itself a valid decimal, so callers must test for it explicitly.
            const decimal ERROR_CODE = -9999999;

            int icdev = 0;
            try
            {
                string li_temp = Space(10);
                li_temp = Space(10);
                string as_data;
                decimal amt;

                li_temp = Space(32);
                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return ERROR_CODE;
                }

                if (!Check_ICRW_Pass(icdev))
                {
                    ic_exit(icdev);
                    return ERROR_CODE;
                }

                StringBuilder hwkeyZH = new StringBuilder(li_temp);
                if (srd_4442(icdev, 96, 32, hwkeyZH) != 0)
                {
                    dv_beep(icdev, 20);
                    MsgBox.Show("读卡余额失败!");
                    ic_exit(icdev);
                    return ERROR_CODE;
                }
                li_temp = hwkeyZH.ToString().Trim();
                
                as_data = li_temp;

                string pt_cardl = string.Empty;
                as_data = as_data.Trim();
                // Example: SetCardAmt stores '1' at index 0 of 32 characters as code 49 + 60 =
                // 109; here 109 - 2*(32 - 0 - 2) = 49 gives '1' back. The shift depends on the
                // length, so the text must still have 32 characters after Trim.
                for (int i = 0; i < as_data.Length; i++)
                {
                    pt_cardl += (char)(Convert.ToInt32(as_data.Substring(i, 1).ToCharArray()[0]) - 2*(as_data.Length - i - 2));
                }
                // Drops the 32nd character, the '/' after the 31-character padding; Substring
                // throws for shorter text.
                as_data = pt_cardl.Substring(0, 31).Trim();


                // Cuts at the first NUL; a NUL at index 0 is left in place by this step, and
                // TrimEnd then strips only trailing ones.
                int P_ILoc = as_data.IndexOf('\0');
                if (P_ILoc > 0)
                {
                    as_data = as_data.Substring(0, P_ILoc);
                }
                as_data = as_data.TrimEnd('\0');
                int a = 0;
                int.TryParse(as_data, out a);
                amt = 0;
                try
                {
                    // Convert.ToDecimal uses the current culture; a parse error is swallowed and
                    // amt stays 0.
                    amt = Convert.ToDecimal(as_data);
                }
                catch (Exception)
                {
                }

                ic_exit(icdev);
                return amt;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (icdev >= 0)
                    dv_beep(icdev, 50);

                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                    ic_exit(icdev);
                _hDev = -1;
            }
        }

        /// <summary>
        /// Writes amount to the 4442 card after Check_ICRW_Pass. The decimal text is padded to 31
        /// characters and followed by '/', each character is shifted up by 2*(length - i - 2), and
        /// the 32 resulting bytes are written at offset 96. A failed write throws, while open and
        /// check failures return without an error.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            int icdev = 0;
            try
            {
                icdev = auto_init(_PortNum, _BaudRate);
                if (icdev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return;
                }

                if (!Check_ICRW_Pass(icdev))
                {
                    ic_exit(icdev);
                    return;
                }

                // amount.ToString() follows the current culture, as does the Convert.ToDecimal
                // call in GetCardAmt that reads it back.
                string as_amt = amount.ToString().PadRight(31) + "/";
                string w_data = string.Empty;
                // Example for 12.5: with 32 characters, index 0 ('1', code 49) becomes 109, index
                // 30 stays unchanged and the '/' at index 31 becomes code 45. Digits, '.', '-',
                // space and '/' all stay below 128, so Encoding.Default writes one byte for each.
                for (int i = 0; i < as_amt.Length; i++)
                    w_data += (char)(as_amt[i] + 2 * (as_amt.Length - i - 2));
                byte[] w_string = System.Text.Encoding.Default.GetBytes(w_data);
                int ret_val;
                // Offset 96 is where GetCardAmt reads the balance.
                ret_val = swr_4442(icdev, 96, 32, w_string);
                if (ret_val != 0)
                {
                    dv_beep(icdev, 20);
                    ic_exit(icdev);
                    throw new ApplicationException("写卡金额失败！");
                }
                ic_exit(icdev);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (icdev >= 0)
                    dv_beep(icdev, 50);

                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                    ic_exit(icdev);
                _hDev = -1;
            }
        }

        /// <summary>
        /// Clears a contactless card set up by MakCard. After authenticating sector 2 with
        /// _DevRwPass, it checks that block 8 holds cardId, ignoring case and trailing NULs. It
        /// then restores the all-FF key as key A, with _DevRwPass as key B, and writes 16 zero
        /// bytes to blocks 8, 9 and 10. Each failing step throws its own localized message, so a
        /// card can end up with its keys changed but not all blocks cleared.
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                int i = -1;
                byte[] pass = new byte[16];
                string s_pass = null;

                PrepareRwCard();
                i = rf_read(_hDev, 8, pass);
                if (i != 0)
                    throw new ApplicationException(Language.GetString("#0456"));

                s_pass = Encoding.Default.GetString(pass);
                s_pass = s_pass.TrimEnd('\0');
                // cardId is trimmed but the block text loses only trailing NULs, so spaces stored
                // on the card cause a mismatch.
                if (!s_pass.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException(Language.GetString("#0460"));

                // Key A and key B swap roles compared with MakCard, with the same access-bit
                // arguments.
                i = rf_changeb3(_hDev, 2, _KeyPassNull, 0, 0, 0, 1, 0, _DevRwPass);
                if (i != 0)
                    throw new ApplicationException(Language.GetString("#0465"));

                // A new array gives 16 zero bytes, the block size used by rf_read and rf_write
                // here.
                pass = new byte[16];
                i = rf_write(_hDev, 8, pass);
                if (i != 0) { throw new ApplicationException(Language.GetString("#0457")); }
                i = rf_write(_hDev, 9, pass);
                if (i != 0) { throw new ApplicationException(Language.GetString("#0463")); }
                i = rf_write(_hDev, 10, pass);
                if (i != 0) { throw new ApplicationException(Language.GetString("#0461")); }

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                    rf_beep(_hDev, 50);

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
    }
}
