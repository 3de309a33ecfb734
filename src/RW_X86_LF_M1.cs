/*
 * Reads and writes an M1 card through lf_pos_dll.dll. The member ID is kept in block 8, an
 * encrypted amount in block 9 and a password in block 10. Init only checks that the reader opens
 * and stores the zero-based port, the baud rate and the sector key. Each public operation opens
 * its own session through PrepareRwCard, which finds the card and authenticates sector 2, then
 * works on _hDev and beeps. In its finally block it closes the device and resets _hDev to -1.
 * MakCard and BlankOut switch sector 2 between the all-0xFF key and the configured key, and the
 * card-bound writes first compare block 8 with the given ID.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// X86架构的力方读写M1卡类(圆环卡)
    /// </summary>
    public class RW_X86_LF_M1 : IReadWriter
    {
        /// <summary>
        /// Handle of the current session, set by PrepareRwCard and -1 between operations. Each
        /// public method's finally block closes it.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Zero-based port after a successful Init, or -1 when Init found no usable port or threw.
        /// PrepareRwCard refuses to run while it is negative.
        /// </summary>
        private short _PortNum = -1;
        private Int32 _BaudRate = 115200;
        /// <summary>
        /// Mode passed to every key load and authentication call.
        /// </summary>
        private readonly byte _LoadMode = (byte)0;
        /// <summary>
        /// Six 0xFF bytes: the key MakCard authenticates with, and the key A that BlankOut
        /// restores.
        /// </summary>
        private readonly byte[] _KeyPassNull = { 255, 255, 255, 255, 255, 255 };
        /// <summary>
        /// Key for normal sessions, built in Init from the devRwPass text.
        /// </summary>
        private Byte[] _DevRwPass;


        #region DLL函数声明
        // 以下这些DLL函数
        //名称必须与C中的不允许修改
        [DllImport("lf_pos_dll.dll")]
        static extern short lf_init(short port, Int32 baud);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_exit(short icdev);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_load_key_hex")]
        static extern short lf_load_key_hex(short icdev, byte mode, byte sec, byte[] nKey);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_load_key")]
        static extern short lf_load_key(short icdev, byte mode, byte sec, byte[] nKey);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_card(short icdev, byte mode, ref UInt32 Snr);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_authentication")]
        static extern short lf_authentication(short icdev, byte mode, byte sec);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_read(short icdev, byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] data);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_write(short icdev, byte adr, byte[] data);

        [DllImport("lf_pos_dll.dll", EntryPoint = "rf_changeb3")]
        static extern short lf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_changeb3Ex(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);

        [DllImport("lf_pos_dll.dll")]
        static extern short lf_beep(short icdev, ushort p_time);

        #endregion

        #region IReadWriter 成员

        /// <summary>
        /// 初始化读写卡设备
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void Init(string port, Int32 baudrate, string devRwPass)
        {
            // Checks the port by opening and closing the reader, then records the port, baud rate
            // and key. A reader error shows a message and returns. An exception is logged, sets
            // _PortNum to -1 and is rethrown as ApplicationException using text #0450 plus the
            // original message.
            short a = 0;
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    _PortNum = -1;
                    return;
                }
                // Digits after the first three characters pick the port; anything unparsable or
                // outside 1 to 4 becomes -1.
                if (!short.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                }
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                }
                // Made zero-based and floored at 0. For example, "COM2" opens port 1, while "COM9"
                // is out of range, becomes -1, then -2, and falls back to port 0.
                short portnum = Convert.ToInt16(_PortNum - 1);
                if (portnum < 0)
                {
                    portnum = 0;
                }
                a = lf_init(portnum, baudrate);
                if (a < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    lf_exit(a);
                    return;
                }
                // Stored only after lf_init succeeds; from here on _PortNum is zero-based.
                _PortNum = portnum;
                _BaudRate = baudrate;

                //< 1. 0xFFFFFFFFFFFF 出厂密码
                //< 2. 0xFFFFFFFFFFFF＋Access bits(ff 07 80 xx)

                _DevRwPass = new Byte[6];
                // Starts from six 0xFF bytes.
                _DevRwPass[0] = (Byte)255;
                _DevRwPass[1] = (Byte)255;
                _DevRwPass[2] = (Byte)255;
                _DevRwPass[3] = (Byte)255;
                _DevRwPass[4] = (Byte)255;
                _DevRwPass[5] = (Byte)255;

                // Up to six leading characters replace the leading bytes with their character
                // codes cut to one byte. For example, "abc" gives 97, 98, 99, 255, 255, 255, and
                // an empty value keeps the all-0xFF key.
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    var PassArr = devRwPass.ToCharArray();

                    for (int i = 0; i < PassArr.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)PassArr[i];
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + ex.Message);
            }
            finally
            {
                // A non-negative a is an open handle, released here whether or not the later steps
                // succeeded.
                if (a >= 0)
                {
                    lf_exit(a);
                }
            }
        }

        /// <summary>
        /// Starts a session using the key stored by Init.
        /// </summary>
        UInt32 PrepareRwCard()
        {
            return this.PrepareRwCard((byte[])null);
        }

        /// <summary>
        /// Opens a session on the stored port and baud rate and keeps the handle in _hDev. It
        /// selects the card to get its serial, loads keyPass (or _DevRwPass when null) for sector 2
        /// and authenticates that sector. Each failure throws ApplicationException with its own
        /// text and may leave _hDev open, so callers close it in finally, as every public method
        /// here does. Returns the card serial.
        /// </summary>
        UInt32 PrepareRwCard(byte[] keyPass)
        {
            short a = -1;
            UInt32 serial = 0;
            if (_PortNum < 0)
            {
                throw new ApplicationException(Language.GetString("#0451"));
            }
            _hDev = lf_init(_PortNum, _BaudRate);
            if (_hDev < 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }
            // Only a zero result from lf_card counts as a card found.
            bool isOk = lf_card(_hDev, 0, ref serial) == 0;
            if (!isOk)
            {
                throw new ApplicationException(string.Format(Language.GetString("#0454"), a));
            }
            if (keyPass != null)
            {
                a = lf_load_key(_hDev, _LoadMode, 2, keyPass);
            }
            else
            {
                a = lf_load_key(_hDev, _LoadMode, 2, _DevRwPass);
            }
            if (a != 0)
            {
                throw new ApplicationException(Language.GetString("#0453"));
            }
            a = lf_authentication(_hDev, _LoadMode, 2);
            if (a != 0)
            {
                throw new ApplicationException(Language.GetString("#0455"));
            }

            return serial;
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="cardId">需写入的卡号</param>
        public void MakCard(string cardId)
        {
            // Issues a card. It authenticates sector 2 with the all-0xFF key, then lf_changeb3Ex
            // rewrites sector 2 with _DevRwPass as keyA and the all-0xFF bytes as keyB. Afterwards
            // the key PrepareRwCard() uses by default is the one the card expects. A time value of
            // 10 beeps on success. On failure the exception is logged, a beep with time 50 sounds
            // if a handle is open, and the exception is rethrown.
            try
            {
                Int32 res = -1;

                this.PrepareRwCard(_KeyPassNull);

                res = lf_changeb3Ex(_hDev, 2, _DevRwPass, 0, 0, 0, 1, 0, _KeyPassNull);
                if (res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0464"));
                }

                lf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 读取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            // Reads block 8 and decodes the 16 bytes with the system default code page. The text
            // is cut at the first NUL unless that NUL is the first byte, then trailing NULs are
            // trimmed. Bytes "12345" followed by eleven zeros give "12345", and an all-zero block
            // gives an empty string.
            try
            {
                Int32 res = -1;
                this.PrepareRwCard();
                byte[] data = new byte[16];

                res = lf_read(_hDev, 8, data);
                if (res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }

                lf_beep(_hDev, 10);


                string s = System.Text.Encoding.Default.GetString(data);
                int n = s.IndexOf('\0');
                if (n > 0)
                {
                    s = s.Substring(0, n);
                }
                s = s.TrimEnd('\0');

                return s;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 写入卡号
        /// </summary>
        /// <param name="cardId">需写入的卡号</param>
        /// <returns>如果成功返回true</returns>
        public bool SetCardId(string cardId)
        {
            // Writes the trimmed ID to block 8 as default-code-page bytes, zero-filled to 16;
            // longer text keeps only its first 16 bytes. Failures throw instead of returning
            // false, and a null cardId also throws and is rethrown, so true is the only value
            // returned.
            bool res = false;

            try
            {
                var resInt = -1;
                this.PrepareRwCard();

                byte[] data = new byte[16];

                byte[] bt = System.Text.Encoding.Default.GetBytes(cardId.Trim());

                if (bt.Length > 16)
                {
                    Array.Copy(bt, data, 16);
                }
                else
                {
                    Array.Copy(bt, data, bt.Length);
                }

                resInt = lf_write(_hDev, 8, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }

                lf_beep(_hDev, 10);

                res = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }

            return res;
        }

        /// <summary>
        /// Returns block 10 as text with only trailing NULs removed, so unlike GetCardId a NUL
        /// inside the data stays in the result.
        /// </summary>
        public string GetCardPass()
        {
            try
            {
                Int32 resInt = -1;
                this.PrepareRwCard();
                byte[] data = new byte[16];
                resInt = lf_read(_hDev, 10, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0459"));
                }

                lf_beep(_hDev, 10);

                string s = System.Text.Encoding.Default.GetString(data);

                s = s.TrimEnd('\0');

                return s;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Changes the password only for the expected card. Block 8 is read and compared with
        /// cardId, trimmed and case-insensitive, and a mismatch throws with text #0460 before
        /// anything is written. The trimmed password then goes to block 10, cut to 16 bytes and
        /// zero-filled like SetCardId.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                Int32 resInt = -1;
                byte[] data = new byte[16];

                this.PrepareRwCard();

                string str = null;

                resInt = lf_read(_hDev, 8, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }

                str = System.Text.Encoding.Default.GetString(data);
                int n = str.IndexOf('\0');
                if (n > 0)
                {
                    str = str.Substring(0, n);
                }
                str = str.TrimEnd('\0');
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // A fresh zeroed array, so no bytes of the ID read above remain after the
                // password.
                data = new byte[16];
                byte[] bt = System.Text.Encoding.Default.GetBytes(password.Trim());

                if (bt.Length > 16)
                {
                    Array.Copy(bt, data, 16);
                }
                else
                {
                    Array.Copy(bt, data, bt.Length);
                }

                resInt = lf_write(_hDev, 10, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }

                lf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Block 9 holds the amount as encrypted text of an integer count of ten-thousandths. After
        /// the same NUL handling as for IDs, GFunc.Decrypt gives the text and int.TryParse reads
        /// it, yielding 0 when it does not parse. Dividing by 10000 restores the amount, e.g.
        /// "125000" gives 12.5.
        /// </summary>
        public decimal GetCardAmt()
        {
            try
            {
                Int32 resInt = -1;

                this.PrepareRwCard();
                byte[] data = new byte[16];
                resInt = lf_read(_hDev, 9, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0462"));
                }

                lf_beep(_hDev, 10);

                string s = System.Text.Encoding.Default.GetString(data);

                int n = s.IndexOf('\0');
                if (n > 0)
                {
                    s = s.Substring(0, n);
                }
                s = s.TrimEnd('\0');

                s = GFunc.Decrypt(s);
                int z = 0;
                int.TryParse(s, out z);
                decimal res = decimal.Divide(z, 10000M);

                return res;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// Stores an amount for the card whose block 8 matches cardId. The amount is scaled to
        /// ten-thousandths, encrypted with GFunc.Encrypt and written to block 9, cut to 16 bytes if
        /// the encrypted text is longer.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                Int32 resInt = -1;
                string s = null;
                byte[] data = new byte[16];

                this.PrepareRwCard();

                resInt = lf_read(_hDev, 8, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }

                s = System.Text.Encoding.Default.GetString(data);
                int n = s.IndexOf('\0');
                if (n > 0)
                {
                    s = s.Substring(0, n);
                }
                s = s.TrimEnd('\0');
                if (!s.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // The cast drops digits past the fourth decimal, e.g. 12.34567 becomes 123456.7
                // and then 123456. A scaled value outside the int range makes the conversion throw
                // OverflowException, which is logged and rethrown.
                int z = (int)(amount * 10000M);


                s = GFunc.Encrypt(z.ToString());

                data = new byte[16];
                byte[] bt = System.Text.Encoding.Default.GetBytes(s);

                if (bt.Length > 16)
                {
                    Array.Copy(bt, data, 16);
                }
                else
                {
                    Array.Copy(bt, data, bt.Length);
                }

                resInt = lf_write(_hDev, 9, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }

                lf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }

                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 将卡重新初始化
        /// </summary>
        /// <param name="cardId">清空的卡号</param>
        public void BlankOut(string cardId)
        {
            // Returns a card to blank. After block 8 matches cardId, lf_changeb3Ex sets sector 2
            // back to keyA all 0xFF with _DevRwPass as keyB. Blocks 8, 9 and 10 are then each
            // overwritten with 16 zero bytes. The key change comes first, so a failing block write
            // leaves a card with reset keys but some data kept; each write failure throws with its
            // own text.
            try
            {
                Int32 resInt = -1;
                byte[] data = new byte[16];
                string s = null;

                this.PrepareRwCard();

                resInt = lf_read(_hDev, 8, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }

                s = System.Text.Encoding.Default.GetString(data);
                int n = s.IndexOf('\0');
                if (n > 0)
                {
                    s = s.Substring(0, n);
                }
                s = s.TrimEnd('\0');
                if (!s.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                resInt = lf_changeb3Ex(_hDev, 2, _KeyPassNull, 0, 0, 0, 1, 0, _DevRwPass);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0465"));
                }

                // One zeroed array serves all three writes.
                data = new byte[16];
                resInt = lf_write(_hDev, 8, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }
                resInt = lf_write(_hDev, 9, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }
                resInt = lf_write(_hDev, 10, data);
                if (resInt != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }

                lf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    lf_beep(_hDev, 50); //响警告声  
                }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    lf_exit(_hDev);
                }
                _hDev = -1;
            }
        }

        #endregion

    }
}
