/*
 * Implements the reader interface for a variant that can read only the card ID; the other members
 * throw NotSupportedException, return false or do nothing. Init only parses and stores the port,
 * baud rate and key, and GetCardId does not read those fields. Instead, GetCardId takes the COM
 * port from GFunc.SIIniFile.GetLocalSysParam, opens it at 9600, finds the card, loads the M1 key
 * from GFunc.GetSysValue, authenticates sector 2 and reads block 8. It keeps the handle in icDev,
 * closes it through set_reset on each return path, and reports failure with an empty string
 * instead of an exception.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace PubVIP
{
    public class RF_EYE_U010_WH_M1_Pass : IReadWriter
    {
        /// <summary>
        /// GetCardId calls rf_init, the Int32 overloads of rf_card, rf_load_key_hex,
        /// rf_authentication and rf_read, plus rf_beep and rf_exit.
        /// </summary>
        [DllImport("mwrf32.dll")]
        public static extern Int16 rf_read_hex(IntPtr icdev, Byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] Byte[] data);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_init(int port, int baud);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_exit(int icdev);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_request(int icdev, int mode, ref int r_type);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_anticoll(int icdev, int Bcnt, ref int Snr);

        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_select(int icdev, int Snr, ref int size);
        [DllImport("mwrf32_U010.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_card(Int32 icdev, Int32 mode, Byte[] snr);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_load_key(int icdev, int mode, int sec, string nkey);
        [DllImport("mwrf32_U010.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_load_key_hex(Int32 icdev, Int32 mode, Int32 secnr, Byte[] keybuff);
        [DllImport("mwrf32_U010.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_authentication(Int32 icdev, Int32 mode, Int32 secnr);
        [DllImport("mwrf32_U010.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Int16 rf_read(Int32 icdev, Int32 blocknr, Byte[] databuff);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_read_hex(int icdev, int adr, ref string data);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_write(int icdev, int adr, ref string data);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_write_hex(int icdev, int adr, ref string data);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_halt(int icdev);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_authentication_2(int icdev, int p_mode, int keynr, int adr);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_reset(int icdev, int p_time);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_get_status(int icdev, ref string state);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_beep(int icdev, int p_time);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_changeb3(int icdev, int set, ref string key, int b0, int b1, int b2, int b3, int bk, ref string keyb);
        [DllImport("mwrf32_U010.dll")]
        public static extern int a_hex(ref string a, ref string hex, int len);
        [DllImport("mwrf32_U010.dll")]
        public static extern int hex_a(ref string hex, ref string a, int len);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_pro_rst(int icdev, ref string resetData);
        [DllImport("mwrf32_U010.dll")]
        public static extern int rf_pro_trn(int icdev, ref string sendCmd, ref string returndata);

        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private IntPtr _hDev = INVALID_HANDLE_VALUE;
        /// <summary>
        /// After Init this is zero-based, so "COM3" stores 2; it is -1 when the port is unset or
        /// invalid.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        private readonly byte[] _KeyPassNull = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        private readonly byte _LoadMode = (byte)0;
        private byte[] _DevRwPass = null;
        /// <summary>
        /// Opens no device, so a port that cannot be opened goes unnoticed here. A bad or
        /// out-of-range number returns silently with -1, and a string shorter than three characters
        /// throws from Substring and is rethrown wrapped.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    _PortNum = -1;
                    return;
                }

                if (!short.TryParse(port.Substring(3), out this._PortNum))
                { this._PortNum = -1; return; }
                if (this._PortNum < 1 || this._PortNum > 4)
                { this._PortNum = -1; return; }

                this._PortNum--;

                this._BaudRate = baudrate;

                // Builds the key the same way as the other reader: up to six characters cast to
                // bytes over a 0xFF default.
                this._DevRwPass = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] pass = devRwPass.ToCharArray();
                    for (int i = 0; i < pass.Length && i < 6; i++)
                        this._DevRwPass[i] = (byte)pass[i];
                }
            }
            catch (Exception ex)
            {
                this._PortNum = -1;
                throw new ApplicationException("读卡器参数初始失败!\r\n\r\n" + ex.Message);
            }
        }

        public void MakCard(string cardId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handle shared by GetCardId and set_reset. It is 0 before the first open, a negative
        /// value after a failed open, and -1 after set_reset closes it.
        /// </summary>
        int icDev;
        public string GetCardId()
        {
            string id = string.Empty;
            int iState = 0;
            string getVal = string.Empty;
            byte[] _KeyPass;
            int iTmp = 0;
            SpContext context = SpContext.GetMcContext();
            string port = string.Empty;
            port = GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", context.Gparam.IniFilePath).ToUpper();
            // The value is already upper-cased, so "none" also stops here, before anything is
            // opened.
            if (port.ToUpper() == "NONE")
            {
                MsgBox.Show("请先设置读卡器的接口数据!");
                return "";
            }
            try
            {
                // Takes the digits after "COM" as the port number, e.g. "COM3" gives index 2. A
                // parse failure or "COM0" falls back to index 0, so it never stops here.
                iTmp = int.Parse(port.Substring(3)) - 1;
            }
            catch (Exception)
            {
                iTmp = -1;
            }
            if (iTmp < 0)
            {
                iTmp = 0;
            }
            // Uses a fixed 9600 baud rather than any rate passed to Init.
            icDev = rf_init(iTmp, 9600);
            if (icDev < 0)
            {
                MsgBox.Show("初始化端口失败!");
                set_reset();
                return "";
            }

            Byte[] snr = new Byte[5];
            // Mode 1 with a 5-byte serial buffer; a non-zero status returns "" after showing the
            // status code.
            iState = rf_card(icDev, 1, snr);
            if (iState != 0)
            {
                MsgBox.Show("寻卡失败，请将卡放置到刷卡区域" + iState.ToString());
                set_reset();
                return "";
            }

            // The configured M1 text is passed to rf_load_key_hex as its encoded characters, not
            // as converted bytes.
            string pass = GFunc.GetSysValue(GFunc.SysType, "M1");
            if (string.IsNullOrEmpty(pass))
            {
                // If no M1 key is configured, this 12-character fallback is passed to
                // rf_load_key_hex.
                _KeyPass = Encoding.Default.GetBytes("000000000000");
            }
            else
            {
                _KeyPass = Encoding.Default.GetBytes(pass);
            }

            iState = rf_load_key_hex(icDev, 0, 2, _KeyPass);
            if (iState != 0)
            {
                MsgBox.Show("载入密码失败!" + iState.ToString());
                set_reset();
                return "";
            }

            // Authenticates sector 2 in mode 0 with the key just loaded.
            iState = rf_authentication(icDev, 0, 2);
            if (iState != 0)
            {
                MsgBox.Show("验证密码失败!" + iState.ToString());
                set_reset();
                return "";
            }
            // The buffer is 32 bytes while a block is 16, so the unused tail stays zero.
            byte[] data = new byte[32];
            // A read failure returns "" without a message, unlike the earlier steps.
            iState = rf_read(icDev, 8, data);
            if (iState != 0)
            {
                set_reset();
                return "";
            }
            id = Encoding.Default.GetString(data);
            // Keeps the text up to the first NUL, so "V001" followed by zero bytes gives "V001".
            if (!string.IsNullOrEmpty(id) && id.Contains("\0")) { id = id.Substring(0, id.Trim().IndexOf('\0')); }
            rf_beep(icDev, 10);
            // Closes the handle before the ID is returned.
            set_reset();
            return id;
        }

        public bool SetCardId(string cardId)
        {
            // Always reports failure without touching the device.
            return false;
        }

        public string GetCardPass()
        {
            throw new NotSupportedException();
        }
        public void SetCardPass(string cardId, string password)
        {
        }

        public decimal GetCardAmt()
        {
            throw new NotSupportedException();
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
        }

        public void BlankOut(string cardId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Calls rf_exit only when icDev is above 0, then sets it to -1, so a second call returns
        /// false without calling rf_exit again.
        /// </summary>
        public bool set_reset()
        {
            if (icDev > 0)
            {
                rf_exit(icDev);
                icDev = -1;
                return true;
            }
            return false;
        }
    }
}
