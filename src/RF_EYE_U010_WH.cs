/*
 * Drives a card reader through the native mwrf32_U library to issue, read, rewrite and cancel
 * cards, keeping an ID, an encrypted amount and a password in blocks 8, 9 and 10 after
 * authenticating sector 2. Init only test-opens the configured COM port and keeps the port, baud
 * rate and reader key; it leaves no device open. Each public card operation opens the reader
 * through PrepareRwCard, which loads the key, finds the card, authenticates and stores the handle
 * in _hDev. Each operation closes that handle in its own finally block, so no handle is shared
 * between calls. Failures are logged, signalled with a long beep and rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PubVIP
{
    /// <summary>
    /// Every card operation here follows the same pattern: PrepareRwCard, block access, a short
    /// beep, then reset and exit in finally.
    /// </summary>
    public class RF_EYE_U010_WH : IReadWriter
    {
        /// <summary>
        /// The status checks below treat 0 as success for these calls; rf_init instead returns a
        /// device handle that is negative on failure.
        /// </summary>
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_init")]
        private static extern short rf_init(short port, int baud);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_exit")]
        private static extern short rf_exit(short icdev);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_load_key")]
        private static extern short rf_load_key(short icdev, byte mode, byte sec, byte[] nKey);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_card")]
        private static extern short rf_card(short icdev, byte mode, ref uint Snr);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_authentication")]
        private static extern short rf_authentication(short icdev, byte mode, byte sec);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_read")]
        private static extern short rf_read(short icdev, byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] data);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_write")]
        private static extern short rf_write(short icdev, byte adr, byte[] data);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_check_write")]
        private static extern short rf_check_write(short icdev, uint Snr, byte mode, byte adr, byte[] data);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_changeb3")]
        private static extern short rf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_halt")]
        private static extern short rf_halt(short icdev);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_beep")]
        private static extern short rf_beep(short icdev, ushort p_time);
        [DllImport("mwrf32_U.dll", EntryPoint = "rf_reset")]
        private static extern short rf_reset(short icdev, ushort p_time);

        #region Init
        /// <summary>
        /// -1 means no open device. The catch and finally blocks beep or close only when this is 0
        /// or above, and every operation sets it back to -1 at the end.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// One-based COM number from 1 to 4 as parsed by Init, or -1 when unset or invalid; native
        /// calls get it minus one.
        /// </summary>
        private short _PortNum = -1;
        /// <summary>
        /// Used as is when Init never reaches a successful test open.
        /// </summary>
        private int _BaudRate = 9600;
        /// <summary>
        /// Six 0xFF bytes; used as the authentication key in MakCard and written back as key A in
        /// BlankOut.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        /// <summary>
        /// Mode 0, passed to rf_load_key, rf_authentication and rf_check_write alike.
        /// </summary>
        private readonly byte _LoadMode = (byte)0;
        /// <summary>
        /// Six-byte reader key built by Init; it stays null until Init gets past the test open.
        /// </summary>
        private byte[] _DevRwPass = null;
        public void Init(string port, int baudrate, string devRwPass)
        {
            short rv = 0;

            try
            {
                // An empty or NONE port shows a prompt and leaves _PortNum at -1, so every later
                // operation throws from PrepareRwCard.
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    _PortNum = -1;
                    return;
                }

                // Drops the first three characters, so "COM3" gives 3. A non-numeric rest or a
                // number outside 1 to 4 returns silently with -1. A string shorter than three
                // characters makes Substring throw, and the catch wraps that in an
                // ApplicationException.
                if (!short.TryParse(port.Substring(3), out this._PortNum))
                { this._PortNum = -1; return; }
                if (this._PortNum < 1 || this._PortNum > 4)
                { this._PortNum = -1; return; }

                // The native port index is zero-based: COM3 becomes 2.
                short portNum = Convert.ToInt16((int)(this._PortNum - 1));
                // The test open uses the baudrate argument, which is stored only after this
                // succeeds.
                rv = rf_init(portNum, baudrate);
                // On this path _PortNum keeps the parsed value, so later operations still try to
                // open that port.
                if (rv < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    rf_exit(rv);
                    return;
                }

                this._BaudRate = baudrate;

                // Each of the first six characters is cast to a byte, and unfilled positions stay
                // 0xFF. For example, "abc" gives 61 62 63 FF FF FF.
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
                LogWriter.WriteErrLog(ex);

                this._PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + ex.Message);
            }
            finally
            {
                // Releases the successful test handle so Init leaves nothing open; a negative rv
                // was already passed to rf_exit in the failure branch.
                if (rv >= 0)
                    rf_exit(rv);
            }
        }

        /// <summary>
        /// Uses the reader key that Init stored.
        /// </summary>
        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }

        /// <summary>
        /// Opens the reader and prepares sector 2 in a fixed order: open, load key, detect card,
        /// authenticate. The handle is stored in _hDev before any check that can throw, so the
        /// caller's finally closes it even when a later step fails. Returns the card serial number,
        /// which the write methods pass to rf_check_write.
        /// </summary>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short rv = -1;
            uint snrCode = 0;

            if (this._PortNum < 0)
                throw new ApplicationException(Language.GetString("#0451"));

            short portNum = Convert.ToInt16((int)(this._PortNum - 1));
            _hDev = rf_init(portNum, this._BaudRate);
            if (_hDev < 0)
                throw new ApplicationException(Language.GetString("#0452"));

            // MakCard passes _KeyPassNull here; all other callers pass nothing and get the key
            // from Init.
            if (keyPass != null)
                rv = rf_load_key(_hDev, _LoadMode, 2, keyPass);
            else
                rv = rf_load_key(_hDev, _LoadMode, 2, this._DevRwPass);
            if (rv != 0)
                throw new ApplicationException(Language.GetString("#0453"));

            // Mode 0 fills snrCode with the detected card's serial.
            bool findFg = (rf_card(_hDev, 0, ref snrCode) == 0);
            if (!findFg)
                throw new ApplicationException(string.Format(Language.GetString("#0454"), rv));

            rv = rf_authentication(_hDev, _LoadMode, 2);
            if (rv != 0)
                throw new ApplicationException(Language.GetString("#0455"));

            return snrCode;
        }

        /// <summary>
        /// Authenticates with the all-0xFF key, then calls rf_changeb3 on sector 2 with _DevRwPass
        /// as key A and _KeyPassNull as key B. After that, the other operations, which load the
        /// Init key, can authenticate this card.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                int nReturn = -1;

                uint CardSnrCode = PrepareRwCard(this._KeyPassNull);      // 设置卡密码

                nReturn = rf_changeb3(_hDev, 2, this._DevRwPass, 0, 0, 0, 1, 0, this._KeyPassNull);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0464"));

                // A short beep marks success, and the catch block uses a longer one for failure.
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
                throw ex;
            }
            finally
            {
                // Reset and exit run on success and failure alike once a handle exists.
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        #endregion

        /// <summary>
        /// Reads block 8 and returns its text up to the first NUL.
        /// </summary>
        public string GetCardId()
        {
            int nReturn;
            byte[] data;
            string id;
            int pos;
            
            try
            {
                nReturn = -1;

                // 读取卡ID (第8块)
                uint CardSnrCode = PrepareRwCard();

                data = new byte[16];
                nReturn = rf_read(_hDev, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0456"));

                rf_beep(_hDev, 10);

                // Decodes all 16 bytes with Encoding.Default. "V001" followed by twelve zero bytes
                // gives "V001". When byte 0 is NUL, pos is 0 and the cut is skipped, but TrimEnd
                // still strips the trailing NULs, so an all-zero block gives "".
                id = Encoding.Default.GetString(data);
                pos = id.IndexOf('\0');
                if (pos > 0)
                    id = id.Substring(0, pos);
                return id.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
        /// Returns true only when the write and its check both succeed; any failure throws instead
        /// of returning false.
        /// </summary>
        public bool SetCardId(string cardId)
        {
            bool suc = false;

            try
            {
                int nReturn = -1;

                uint CardSnrCode = PrepareRwCard();     // 设置卡密码
                // Zero-padded to 16 bytes. An encoding longer than 16 bytes keeps only its first
                // 16.
                byte[] data = new byte[16];

                // 写入新的ID
                byte[] byData = Encoding.Default.GetBytes(cardId.Trim());
                if (byData.Length > 16)
                    Array.Copy(byData, data, 16);
                else
                    Array.Copy(byData, data, byData.Length);

                nReturn = rf_write(_hDev, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0457"));

                // Checks block 8 against data, using the serial returned by PrepareRwCard.
                nReturn = rf_check_write(_hDev, CardSnrCode, _LoadMode, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0458"));

                rf_beep(_hDev, 10);

                suc = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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

            return suc;
        }

        /// <summary>
        /// Unlike GetCardId, this does not cut at the first NUL; it only trims trailing NULs, so
        /// text after an inner NUL stays in the result.
        /// </summary>
        public string GetCardPass()
        {
            int nReturn;
            byte[] data;
            string id;

            try
            {
                nReturn = -1;

                // 读取卡密码 (第10块)
                uint CardSnrCode = PrepareRwCard();

                data = new byte[16];
                nReturn = rf_read(_hDev, 10, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0459"));

                rf_beep(_hDev, 10);

                id = Encoding.Default.GetString(data);
                return id.TrimEnd('\0');
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
        /// Writes block 10 only when block 8 matches cardId after trimming and ignoring case;
        /// otherwise it throws before touching block 10.
        /// </summary>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                int nReturn = -1;
                byte[] data = new byte[16];
                uint CardSnrCode = PrepareRwCard();     // 设置卡密码
                string idStr = null;

                nReturn = rf_read(_hDev, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0456"));
                idStr = Encoding.Default.GetString(data);
                int pos = idStr.IndexOf('\0');
                if (pos > 0)
                    idStr = idStr.Substring(0, pos);
                idStr = idStr.TrimEnd('\0');
                if (!idStr.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException(Language.GetString("#0460"));

                data = new byte[16];
                byte[] byData = Encoding.Default.GetBytes(password.Trim());
                if (byData.Length > 16)
                    Array.Copy(byData, data, 16);
                else
                    Array.Copy(byData, data, byData.Length);

                nReturn = rf_write(_hDev, 10, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0461"));

                nReturn = rf_check_write(_hDev, CardSnrCode, _LoadMode, 10, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0458"));

                rf_beep(_hDev, 10);

            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
        /// Block 9 holds encrypted text of the amount in ten-thousandths. A decrypted "123456"
        /// gives 12.3456. If the decrypted text is not an int, TryParse leaves 0 and the method
        /// returns 0 rather than throwing.
        /// </summary>
        public decimal GetCardAmt()
        {
            int nReturn;
            byte[] data;
            string id;

            try
            {
                nReturn = -1;

                // 读取卡金额 (第9块)
                uint CardSnrCode = PrepareRwCard();

                data = new byte[16];
                nReturn = rf_read(_hDev, 9, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0462"));

                rf_beep(_hDev, 10);

                id = Encoding.Default.GetString(data);
                int pos = id.IndexOf('\0');
                if (pos > 0)
                    id = id.Substring(0, pos);
                id = id.TrimEnd('\0');

                id = GFunc.Decrypt(id);
                int amount = 0;
                int.TryParse(id, out amount);
                decimal amtRt = (decimal)amount / (decimal)10000;   // 拆分4位小数

                return amtRt;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
        /// Checks the ID in block 8 before writing the encrypted amount to block 9 and verifying
        /// it.
        /// </summary>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                int nReturn = -1;
                string id = null;
                byte[] data = new byte[16];
                uint CardSnrCode = PrepareRwCard();      // 设置卡密码

                // 先读出卡ID
                nReturn = rf_read(_hDev, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0456"));
                id = Encoding.Default.GetString(data);
                int pos = id.IndexOf('\0');
                if (pos > 0)
                    id = id.Substring(0, pos);
                id = id.TrimEnd('\0');
                if (!id.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException(Language.GetString("#0460"));

                // 再写入金额数据
                int iAmt = (int)(amount * (decimal)10000);      // 金额小数位保留最多4位
                // The cast drops digits past four decimals: 12.34567 becomes 123456.7, then
                // 123456. An amount outside the int range makes the cast throw OverflowException,
                // which the catch logs and rethrows.
                id = GFunc.Encrypt(iAmt.ToString());            // 金额数据加密
                data = new byte[16];
                // The encrypted text is padded or cut to 16 bytes, as the ID and password are.
                byte[] byData = Encoding.Default.GetBytes(id);
                if (byData.Length > 16)
                    Array.Copy(byData, data, 16);
                else
                    Array.Copy(byData, data, byData.Length);

                nReturn = rf_write(_hDev, 9, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0463"));

                nReturn = rf_check_write(_hDev, CardSnrCode, _LoadMode, 9, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0458"));

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
        /// After the block 8 ID matches, calls rf_changeb3 with _KeyPassNull as key A and
        /// _DevRwPass as key B, then zeroes blocks 8, 9 and 10. The key change comes first, so if a
        /// block write fails the new keys are already on the card. These writes are not followed by
        /// rf_check_write.
        /// </summary>
        public void BlankOut(string cardId)
        {
            try
            {
                int nReturn = -1;
                byte[] data = new byte[16];
                string id = null;

                PrepareRwCard();

                // 先读出卡ID
                nReturn = rf_read(_hDev, 8, data);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0456"));
                id = Encoding.Default.GetString(data);
                int pos = id.IndexOf('\0');
                if (pos > 0)
                    id = id.Substring(0, pos);
                id = id.TrimEnd('\0');
                if (!id.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    throw new ApplicationException(Language.GetString("#0460"));

                nReturn = rf_changeb3(_hDev, 2, this._KeyPassNull, 0, 0, 0, 1, 0, this._DevRwPass);
                if (nReturn != 0)
                    throw new ApplicationException(Language.GetString("#0465"));

                // 清空卡数据
                data = new byte[16];
                nReturn = rf_write(_hDev, 8, data);
                if (nReturn != 0) { throw new ApplicationException(Language.GetString("#0457")); }
                nReturn = rf_write(_hDev, 9, data);
                if (nReturn != 0) { throw new ApplicationException(Language.GetString("#0463")); }
                nReturn = rf_write(_hDev, 10, data);
                if (nReturn != 0) { throw new ApplicationException(Language.GetString("#0461")); }

                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0) rf_beep(_hDev, 50);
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
