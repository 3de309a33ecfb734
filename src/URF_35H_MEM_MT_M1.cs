/*
 * Drives a USB card reader through native calls in mwhrf_bj.dll to issue, read, update and cancel
 * cards. Each card stores an id in block 8, an encrypted amount in block 9 and a password in block
 * 10, all in sector 2. Init checks the port setting and builds the six-byte device key. Every card
 * operation then goes through PrepareRwCard, which opens the device, loads a key, selects the card
 * and authenticates sector 2, leaving the handle in _hDev. Each operation beeps briefly on
 * success, or logs, beeps longer and rethrows on failure, and its finally block resets, closes and
 * clears _hDev; with the handle in one field, only one operation may run per instance at a time.
 */
using System;

using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;

namespace PubVIP
{
    /// <summary>
    /// 35H读卡器 USB 读写接口
    /// </summary>
    public class URF_35H_MEM_MT_M1 : PubVIP.IReadWriter
    {
        #region private

        #region Dll
        /// <summary>
        /// Returns a device handle, negative on failure; the class releases handles with Close_USB
        /// in finally blocks.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 Open_USB();

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 Close_USB(Int32 icdev);

        /// <summary>
        /// Loads a six-byte key into the key slot for a sector; this class always passes sector 2
        /// and _LoadMode.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_load_key(int icdev, byte mode, byte sec, byte[] nKey);

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_reset(Int16 icdev, UInt16 p_time);


        /// <summary>
        /// Selects a card in the field and returns its serial in Snr, which is later handed to
        /// rf_check_write.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_card(Int16 icdev, byte mode, ref UInt32 Snr);

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_authentication(Int16 icdev, byte mode, byte sec);


        /// <summary>
        /// Rewrites a sector trailer with key A, four access bytes and key B; MakCard and BlankOut
        /// use it with the two keys in swapped positions.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_changeb3(Int16 icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_halt(Int16 icdev);

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_beep(Int16 icdev, UInt16 p_time);

        /// <summary>
        /// The native side fills 16 bytes, so every caller must pass a buffer of at least that
        /// size.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_read(Int16 icdev, byte adr, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] data);

        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_write(Int16 icdev, byte adr, byte[] data);

        /// <summary>
        /// Compares block adr of the card with serial Snr against data; SetCardId, SetCardPass and
        /// SetCardAmt call it after each rf_write.
        /// </summary>
        [DllImport("mwhrf_bj.dll")]
        static extern Int16 rf_check_write(Int16 icdev, UInt32 Snr, byte mode, byte adr, byte[] data);

        #endregion

        /// <summary>
        /// Handle of the currently open device, or -1 when none; PrepareRwCard sets it and each
        /// public operation's finally block puts it back to -1.
        /// </summary>
        private Int16 _hDev = -1;

        //端口 1≤iPort≤16
        private Int16 _PortNum = 1;
        private Int32 _BaudRate = 9600;

        private readonly byte _LoadMode = 0;					//密码装载模式,模式0：把密码装入E2PROM中指定的密码扇区内，
        //模式1：把密码装入RC500内部指定的密码扇区内

        private byte[] _DevRwPass = null;           //设备编程 读写器 密码

        //各阶段默认密码
        readonly byte[] _KeyPassNull = new byte[6] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        #endregion
        /// <summary>
        /// Only the exact, case-sensitive value "USB" passes the port check; any other value sets
        /// _PortNum to -1, which makes PrepareRwCard reject every later operation. The device is
        /// opened here only to prove it responds. The key is the first six characters of devRwPass,
        /// each cast to a byte (keeping the low eight bits) and padded with 0xff, so "abc" gives 61
        /// 62 63 FF FF FF.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            Int16 ret = 0;
            try
            {
                if (String.IsNullOrEmpty(port) || (port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                    || (!port.Equals("USB")))
                {
                    MsgBox.Show("请先设置读卡器的接口数据![该读卡器目前只指出USB口]");
                    _PortNum = -1;
                    return;
                }

                ret = Open_USB();
                if (ret < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    _PortNum = -1;
                    Close_USB(ret); return;
                }

                _BaudRate = baudrate;

                // Starting from the all-0xff key means a short or empty devRwPass leaves 0xff in
                // the unused positions.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

                //用设备的账户做为密码
                if (!String.IsNullOrEmpty(devRwPass))
                {
                    char[] chs = devRwPass.ToCharArray();
                    for (int i = 0; (i < chs.Length) && (i < 6); i++)
                    {
                        _DevRwPass[i] = (byte)chs[i];
                    }
                }

            }
            catch (Exception ex)
            {
                // Init marks the reader unusable before wrapping the error in an
                // ApplicationException, so later operations fail early in PrepareRwCard.
                LogWriter.WriteErrLog(ex);
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + ex.Message);
            }
            finally
            {
                // Closes the probe handle after the key is built; each card operation reopens the
                // device through PrepareRwCard.
                if (ret >= 0) { Close_USB(ret); }
            }
        }


        #region 私有方法
        /// <summary>
        /// Overload that authenticates with the device key _DevRwPass built in Init.
        /// </summary>
        private UInt32 PrepareRwCard() { return PrepareRwCard(null); }
        /// <summary>
        /// Runs the start-up sequence every card operation needs, in a fixed order: open device,
        /// load key for sector 2, select card, authenticate sector 2. rf_authentication relies on
        /// the key just loaded and on the card selected by rf_card. On success _hDev stays open and
        /// the caller must close it. On failure it throws, and the caller's finally closes any
        /// handle already opened. Returns the card serial for rf_check_write.
        /// </summary>
        private UInt32 PrepareRwCard(byte[] keyPass)
        {
            Int16 ret = -1;
            UInt32 cardSn = 0;

            // A failed Init leaves _PortNum at -1.
            if (_PortNum < 0) { throw new ApplicationException(Language.GetString("#0451")); }

            short p_port = Convert.ToInt16(_PortNum - 1);

            _hDev = Open_USB();
            if (_hDev < 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }
            // A passed key overrides the device key; MakCard uses this to authenticate a new card
            // with the all-0xff key.
            if (keyPass != null)
                ret = rf_load_key(_hDev, this._LoadMode, 0x02, keyPass);
            else
                ret = rf_load_key(_hDev, this._LoadMode, 0x02, _DevRwPass);

            if (ret != 0)
            {
                //下载密钥失败。
                throw new ApplicationException(Language.GetString("#0453"));
            }
            if (rf_card(_hDev, 0, ref cardSn) != 0)
            {
                throw new ApplicationException(String.Format(Language.GetString("#0454"), ret));
            }

            ret = rf_authentication(_hDev, this._LoadMode, 0x02);
            if (ret != 0)
            {
                //验证卡片密码不正确
                throw new ApplicationException(Language.GetString("#0455"));
            }
            return cardSn;
        }
        #endregion

        #region 制卡

        /// <summary>
        /// Issues a card: it authenticates sector 2 with the all-0xff key, then rewrites the
        /// trailer so key A becomes the device key and key B the all-0xff key. After that, the
        /// parameterless PrepareRwCard with _DevRwPass is used for all other operations. Data
        /// blocks are left untouched here; the id is written by SetCardId.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                Int16 ret = -1;

                PrepareRwCard(_KeyPassNull);
                ret = rf_changeb3(_hDev, 0x02, _DevRwPass, 0x00, 0x00, 0x00, 0x01, 0x00, _KeyPassNull);
                if (ret != 0)
                {
                    //更改密钥失败
                    throw new ApplicationException(Language.GetString("#0464"));
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // The long beep marks failure and is only possible when a handle was opened before
                // the error.
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, so the RF field is reset and the handle
                // closed; clearing _hDev keeps later calls from using the closed handle.
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }
        #endregion

        #region 卡ID
        /// <summary>
        /// Reads block 8 and returns its text, decoded with Encoding.Default, up to the first NUL.
        /// </summary>
        public string GetCardId()
        {
            Int16 ret = -1;
            byte[] cnt;
            try
            {
                ret = -1;
                PrepareRwCard();

                cnt = new byte[16];
                ret = rf_read(_hDev, 0x08, cnt);
                if (ret != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                rf_beep(_hDev, 10);
                string str = System.Text.Encoding.Default.GetString(cnt);
                // Example: bytes 41 42 00 00 ... give "AB". When the block starts with a NUL,
                // index is 0 and no substring is taken, so only TrimEnd runs; an all-zero block,
                // as BlankOut leaves it, yields an empty string.
                int index = str.IndexOf('\0');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }
                return str.TrimEnd(new char[1] { '\0' });
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }
        /// <summary>
        /// Writes the trimmed cardId, encoded with Encoding.Default, into block 8, zero-padded to
        /// 16 bytes; a longer encoding keeps only its first 16 bytes. Returns true only when both
        /// the write and the verification pass, otherwise it throws.
        /// </summary>
        public bool SetCardId(String cardId)
        {
            bool ret = false;
            try
            {
                Int16 ret1 = -1;
                UInt32 cardsn = PrepareRwCard();

                byte[] wrDat = new byte[16];
                byte[] check = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                // Example: "A1001" fills five bytes followed by eleven zeros, which GetCardId
                // strips again on reading.
                if (check.Length > 16) { Array.Copy(check, wrDat, 16); }
                else { Array.Copy(check, wrDat, check.Length); }

                ret1 = rf_write(_hDev, 0x08, wrDat);
                if (ret1 != 0)
                {
                    //写卡失败
                    throw new ApplicationException(Language.GetString("#0457"));
                }
                // Verification uses the serial returned by PrepareRwCard, tying the check to the
                // card that was just written.
                ret1 = rf_check_write(_hDev, cardsn, this._LoadMode, 0x08, wrDat);
                if (ret1 != 0)
                {
                    //验证写卡失败
                    throw new ApplicationException(Language.GetString("#0458"));
                }

                rf_beep(_hDev, 10);
                ret = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
            return ret;
        }
        #endregion


        #region 卡上读取的信息

        //访问密码
        public string GetCardPass()
        {
            // Reads block 10; unlike GetCardId it only trims trailing NULs, so bytes after an
            // embedded NUL stay in the result.
            Int16 ret = -1;
            byte[] cnt;
            try
            {
                ret = -1;
                PrepareRwCard();

                cnt = new byte[16];
                ret = rf_read(_hDev, 0x0a, cnt);
                if (ret != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0459"));
                }
                rf_beep(_hDev, 10);
                string str = System.Text.Encoding.Default.GetString(cnt);
                return str.TrimEnd(new char[1] { '\0' });
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }
        /// <summary>
        /// Writes the password to block 10 only after block 8 matches cardId, compared
        /// case-insensitively against the trimmed cardId, so the call fails when a different card
        /// is in the field.
        /// </summary>
        public void SetCardPass(String cardId, String password)
        {
            try
            {
                Int16 ret = -1;

                byte[] cnt = new byte[16];
                UInt32 cardsn = 0;
                String str = null;

                cardsn = PrepareRwCard();

                ret = rf_read(_hDev, 0x08, cnt);
                if (ret != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                str = System.Text.Encoding.Default.GetString(cnt);

                int index = str.IndexOf('\0');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }

                str = str.TrimEnd(new char[1] { '\0' });
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    //卡号不符
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // A fresh zeroed buffer replaces the id block just read, so the password is
                // zero-padded to 16 bytes.
                cnt = new byte[16];

                byte[] check = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (check.Length > 16) { Array.Copy(check, cnt, 16); }
                else { Array.Copy(check, cnt, check.Length); }

                ret = rf_write(_hDev, 0x0a, cnt);
                if (ret != 0)
                {
                    //写卡失败
                    throw new ApplicationException(Language.GetString("#0461"));
                }
                ret = rf_check_write(_hDev, cardsn, this._LoadMode, 0x0a, cnt);
                if (ret != 0)
                {
                    //验证写卡失败
                    throw new ApplicationException(Language.GetString("#0458"));
                }

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }

        /// <summary>
        /// 金额
        /// </summary>
        /// <returns></returns>
        public decimal GetCardAmt()
        {
            // Reads block 9, strips NULs the way GetCardId does, decrypts with GFunc.Decrypt and
            // parses an integer counted in ten-thousandths.
            try
            {
                String str = null;
                int value = 0;
                decimal ret;

                Int16 ret1 = -1;
                PrepareRwCard();

                byte[] cnt = new byte[16];
                ret1 = rf_read(_hDev, 0x09, cnt);
                if (ret1 != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0462"));
                }
                rf_beep(_hDev, 10);

                str = System.Text.Encoding.Default.GetString(cnt);

                int index = str.IndexOf('\0');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }

                str = str.TrimEnd(new char[1] { '\0' });
                str = PubVIP.GFunc.Decrypt(str);

                value = 0;
                // A parse failure is ignored and leaves value at 0, so an empty or unparsable
                // amount block reads as 0.
                int.TryParse(str, out value);

                // Example: a stored 125000 becomes 12.5.
                ret = (decimal)value / 10000;
                return ret;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }
        /// <summary>
        /// Checks block 8 against cardId as SetCardPass does, then stores the amount in block 9 as
        /// the encrypted text of amount times 10000.
        /// </summary>
        public void SetCardAmt(String cardId, Decimal amount)
        {
            try
            {
                Int16 ret = -1;

                byte[] cnt = new byte[16];
                UInt32 cardsn = 0;
                String str = null;

                cardsn = PrepareRwCard();

                ret = rf_read(_hDev, 0x08, cnt);
                if (ret != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                str = System.Text.Encoding.Default.GetString(cnt);

                int index = str.IndexOf('\0');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }

                str = str.TrimEnd(new char[1] { '\0' });
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    //卡号不符
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // The cast truncates toward zero and throws OverflowException outside the int
                // range. For example, 12.5 becomes 125000 and 1.23456 becomes 12345, while amounts
                // above 214748.3647 fail and are logged and rethrown by the catch below.
                int value = (int)(amount * 10000);
                str = GFunc.Encrypt(value.ToString());

                cnt = new byte[16];

                // Only the first 16 bytes of the encrypted text fit in the block; GetCardAmt
                // decrypts whatever was stored.
                byte[] check = System.Text.Encoding.Default.GetBytes(str);
                if (check.Length > 16) { Array.Copy(check, cnt, 16); }
                else { Array.Copy(check, cnt, check.Length); }

                ret = rf_write(_hDev, 0x09, cnt);
                if (ret != 0)
                {
                    //写卡失败
                    throw new ApplicationException(Language.GetString("#0463"));
                }
                ret = rf_check_write(_hDev, cardsn, this._LoadMode, 0x09, cnt);
                if (ret != 0)
                {
                    //验证写卡失败
                    throw new ApplicationException(Language.GetString("#0458"));
                }

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }

        #endregion

        #region 卡片销毁
        /// <summary>
        /// Cancels the card whose block 8 matches cardId. It rewrites the sector 2 trailer with the
        /// keys in the opposite positions from MakCard: all-0xff as key A and the device key as key
        /// B. It then zeroes blocks 8, 9 and 10 within the same authenticated session.
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                Int16 ret = -1;
                byte[] cnt = new byte[16];
                String str = null;

                PrepareRwCard();

                ret = rf_read(_hDev, 0x08, cnt);
                if (ret != 0)
                {
                    //读卡失败
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                str = System.Text.Encoding.Default.GetString(cnt);

                int index = str.IndexOf('\0');
                if (index > 0)
                {
                    str = str.Substring(0, index);
                }

                str = str.TrimEnd(new char[1] { '\0' });
                if (!str.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    //卡号不符
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                ret = rf_changeb3(_hDev, 0x02, _KeyPassNull, 0x00, 0x00, 0x00, 0x01, 0x00, _DevRwPass);
                if (ret != 0)
                {
                    //更改密钥失败
                    throw new ApplicationException(Language.GetString("#0465"));
                }

                // One zeroed buffer clears all three data blocks in order; each write that fails
                // throws its own message and stops the remaining writes.
                cnt = new byte[16];
                ret = rf_write(_hDev, 0x08, cnt);
                if (ret != 0) { throw new ApplicationException(Language.GetString("#0457")); }
                ret = rf_write(_hDev, 0x09, cnt);
                if (ret != 0) { throw new ApplicationException(Language.GetString("#0463")); }
                ret = rf_write(_hDev, 0x0a, cnt);
                if (ret != 0) { throw new ApplicationException(Language.GetString("#0461")); }

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) { rf_beep(_hDev, 50); }
                throw ex;
            }
            finally
            {
                if (_hDev >= 0) { rf_reset(_hDev, 10); Close_USB(_hDev); }
                _hDev = -1;
            }
        }
        #endregion
    }
}
