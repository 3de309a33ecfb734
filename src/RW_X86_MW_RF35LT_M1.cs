using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Serial model driver. Every public card operation opens the reader, works on sector 2 and
    /// closes the reader again. No handle stays open between calls.
    /// </summary>
    public class RW_X86_MW_RF35LT_M1:IReadWriter
    {
        #region 屬性說明

        /// <summary>
        /// Holds the reader handle only while an operation runs. The finally blocks reset it to -1,
        /// and cleanup tests it for &gt;= 0.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// Holds the 1-based port number parsed in Init. -1 means not configured, and PrepareRwCard
        /// then refuses to run.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// Selects which key slot rf_load_key and rf_authentication use. It is also passed to
        /// rf_check_write, so all three must agree.
        /// </summary>
        private readonly byte _LoadMode = 0;//秘碼 A/B
        private byte[] _DevRwPass;
        /// <summary>
        /// Six 0xFF bytes, used both as the key that unlocks a card before MakCard and as the key B
        /// value written to the card.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xFF,0xFF,0xFF,0xFF,0xFF,0xFF };
        #endregion

        #region 匯入 DLL 說明

        [DllImport("mwrf32.dll")]
        private static extern short rf_init(Int16 port, Int32 baud);
        [DllImport("mwrf32.dll")]
        private static extern short rf_exit(Int16 icdev);
        [DllImport("mwrf32.dll")]
        private static extern short rf_load_key(short icdev, byte mode, byte sec, byte[] nKey);
        [DllImport("mwrf32.dll")]
        private static extern short rf_card(short icdev, byte mode, ref UInt32 Snr);
        [DllImport("mwrf32.dll")]
        private static extern short rf_authentication(short icdev, byte mode, byte sec);
        [DllImport("mwrf32.dll")]
        private static extern short rf_read(short icdev, byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] data);
        [DllImport("mwrf32.dll")]
        private static extern short rf_write(short icdev, byte adr, byte[] data);
        [DllImport("mwrf32.dll")]
        private static extern short rf_check_write(short icdev, UInt32 Snr, byte mode, byte adr, byte[] data);
        [DllImport("mwrf32.dll")]
        private static extern short rf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        [DllImport("mwrf32.dll")]
        private static extern short rf_halt(short icdev);
        [DllImport("mwrf32.dll")]
        private static extern short rf_beep(short icdev, UInt16 p_time);
        [DllImport("mwrf32.dll")]
        private static extern short rf_reset(short icdev, UInt16 p_time);

        #endregion

        #region IReadWriter 位置

        /// <summary>
        /// Stores the settings only and does not open the reader. If the port is invalid it returns
        /// quietly with _PortNum = -1, so the failure shows up later when PrepareRwCard throws.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            try
            {
                if (String.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    _PortNum = -1;
                    return;
                }
                // The port string is expected to look like "COM3". Substring(3) drops the first
                // three characters, so "COM3" gives 3. A string shorter than 3 characters throws
                // and is reported through the catch below.
                if (!short.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                    return;
                }
                // Only ports 1 to 4 are accepted.
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                    return;
                }
                _BaudRate = baudrate;
                // The key is always six bytes. Each character of devRwPass becomes one byte, and
                // any missing positions stay 0xFF. For example, "abc" gives 61 62 63 FF FF FF. A
                // character above U+00FF is truncated by the byte cast, and characters after the
                // sixth are ignored.
                _DevRwPass = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                if (!String.IsNullOrEmpty(devRwPass))
                {
                    char[] ary = devRwPass.ToCharArray();
                    for (int i = 0; i < ary.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)ary[i];
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + ex.Message);
            }
        }
        /// <summary>
        /// Uses the device key from Init. Only MakCard passes its own key.
        /// </summary>
        private UInt32 PrepareRwCard()
        {
            return PrepareRwCard(null);
        }
        /// <summary>
        /// Opens the reader, loads the key for sector 2, selects the card in the field and
        /// authenticates sector 2, in that order. Each step needs the one before it. Returns the
        /// card serial number, which the Set methods pass to rf_check_write. The handle stays open
        /// for the caller to close.
        /// </summary>
        private UInt32 PrepareRwCard(byte[] keyPass)
        {
            short res = -1;
            UInt32 cSnr = 0;
            if (_PortNum < 0)
            {
                throw new ApplicationException(Language.GetString("#0451"));
            }

            // rf_init takes a 0-based port, so COM1 is passed as 0.
            short PortNum = Convert.ToInt16(_PortNum - 1);
            _hDev = rf_init(PortNum, _BaudRate);

            // If this throws, _hDev is negative, so the caller's catch and finally skip beep,
            // reset and exit.
            if (_hDev < 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }
            //set pass key
            if (keyPass != null)
            {
                res = rf_load_key(_hDev, _LoadMode, 2, keyPass);
            }
            else
            {
                res = rf_load_key(_hDev, _LoadMode, 2, _DevRwPass);
            }
            if (res != 0)
            {
                throw new ApplicationException(Language.GetString("#0453"));
            }

            //找卡片
            bool blCard = rf_card(_hDev, 0, ref cSnr) == 0;
            if (!blCard)
            {
                throw new ApplicationException(String.Format(Language.GetString("#0454"), res));
            }

            //確認授權
            res = rf_authentication(_hDev, _LoadMode, 2);
            if (res != 0)
            {
                throw new ApplicationException(Language.GetString("#0455"));
            }
            return cSnr;
        }
        /// <summary>
        /// Turns a card that still uses the all-0xFF key into one that opens with the device key.
        /// cardId is not used.
        /// </summary>
        public void MakCard(String cardId)
        {
            try
            {
                int _res = -1;

                // An unprepared card still uses the all-0xFF key, so the device key would fail to
                // authenticate here.
                PrepareRwCard(_KeyPassNull);//以 NULL Key 作授權

                // Writes the sector 2 trailer: key A becomes the device key and key B becomes all
                // 0xFF. After this, PrepareRwCard without arguments works on the card, and
                // BlankOut reverses the step.
                _res = rf_changeb3(_hDev, 2, _DevRwPass, 0x00, 0x00, 0x00, 0x01, 0x00, _KeyPassNull);// KeyB=NULL  , 可 讀/寫 自身的區塊, 用 0xFF 可取消.
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0464"));
                }
                rf_beep(_hDev, 10);
                return;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                // This throws the same exception object again after the log entry. The finally
                // block still closes the reader.
                throw ex;
            }
            finally
            {
                // Every exit path resets and closes the reader and clears the handle, so the next
                // call starts with a fresh rf_init.
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        /// <summary>
        /// Block 8 holds the card number as up to 16 bytes in the system default code page.
        /// </summary>
        public string GetCardId()
        {
            try
            {
                int _res = -1;
                PrepareRwCard();
                byte[] re_data = new byte[16];
                _res = rf_read(_hDev, 8, re_data);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                rf_beep(_hDev, 10);

                String cardKey = Encoding.Default.GetString(re_data);
                // Cuts at the first NUL. When the NUL is at index 0 (an empty block), idx is 0,
                // the cut is skipped, and TrimEnd reduces the string to empty.
                int idx = cardKey.IndexOf('\0');
                if (idx > 0)
                    cardKey = cardKey.Substring(0, idx);
                return cardKey.TrimEnd((char)0x00);
            }
            catch (Exception ex)
            {
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
        /// Overwrites block 8 without comparing the old number. A null cardId throws on Trim and is
        /// reported like any other failure.
        /// </summary>
        public bool SetCardId(String cardId)
        {
            bool ret = false;
            try
            {
                int _res = -1;
                UInt32 cSnr = PrepareRwCard();

                // The block is always written as 16 bytes. Longer numbers are cut to 16 bytes, and
                // shorter ones are padded with zeros that the readers strip.
                byte[] tmpData = new byte[16];
                byte[] data = Encoding.Default.GetBytes(cardId.Trim());
                if (data.Length > 16)
                    Array.Copy(data, tmpData, 16);
                else
                    Array.Copy(data, tmpData, data.Length);

                _res = rf_write(_hDev, 8, tmpData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }

                //確認寫入
                _res = rf_check_write(_hDev, cSnr, _LoadMode, 8, tmpData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                rf_beep(_hDev, 10);
                ret = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
            return ret;
        }

        /// <summary>
        /// Block 10 holds the password. It is only trimmed at the end, so bytes after an embedded
        /// NUL are kept, unlike the number reads.
        /// </summary>
        public string GetCardPass()
        {
            try
            {
                int _res = -1;
                PrepareRwCard();
                byte[] re_data = new byte[16];
                _res = rf_read(_hDev, 10, re_data);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0459"));
                }
                rf_beep(_hDev, 10);
                string cardKey = Encoding.Default.GetString(re_data);
                return cardKey.TrimEnd((char)0x00);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
        /// Writes the password only when the card's number matches cardId, ignoring case and
        /// surrounding spaces. This keeps a different card that was placed on the reader from being
        /// changed.
        /// </summary>
        public void SetCardPass(String cardId, String password)
        {
            try
            {
                int _res = -1;
                byte[] blockData = new byte[16];
                UInt32 cSnr = PrepareRwCard();
                string tmpCardId = null;
                _res = rf_read(_hDev, 8, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                tmpCardId = Encoding.Default.GetString(blockData);
                int idx = tmpCardId.IndexOf('\0');
                if (idx > 0)
                    tmpCardId = tmpCardId.Substring(0, idx);

                tmpCardId = tmpCardId.TrimEnd((char)0x00);
                if (!tmpCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                blockData = new byte[16];
                // The password is cut or padded to 16 bytes, the same way as the card number.
                byte[] dataBytes = Encoding.Default.GetBytes(password.Trim());
                if (dataBytes.Length > 16)
                    Array.Copy(dataBytes, blockData, 16);
                else
                    Array.Copy(dataBytes, blockData, dataBytes.Length);

                _res = rf_write(_hDev, 10, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }

                //確認寫入
                _res = rf_check_write(_hDev, cSnr, _LoadMode, 10, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
        /// Block 9 holds the balance as encrypted text. It is decrypted and parsed as an integer in
        /// ten-thousandths. For example, 123450 becomes 12.345.
        /// </summary>
        public decimal GetCardAmt()
        {
            try
            {
                int _res = -1;
                PrepareRwCard();
                byte[] re_data = new byte[16];
                _res = rf_read(_hDev, 9, re_data);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0462"));
                }
                rf_beep(_hDev, 10);
                String cardKey = Encoding.Default.GetString(re_data);
                int idx = cardKey.IndexOf('\0');
                if (idx > 0)
                    cardKey = cardKey.Substring(0, idx);
                cardKey = cardKey.TrimEnd((char)0x00);
                cardKey = GFunc.Decrypt(cardKey);

                int tmpAmt = 0;
                // If parsing fails, including on an empty block, the result is 0, so an unreadable
                // balance is returned as 0 instead of an error.
                Int32.TryParse(cardKey, out tmpAmt);
                decimal ret = (decimal)tmpAmt / 10000;
                return ret;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
        /// Writes the balance only after the card number matches cardId, using the same check as
        /// SetCardPass.
        /// </summary>
        public void SetCardAmt(String cardId, decimal amount)
        {
            try
            {
                int _res = -1;
                string tmpCardId = null;
                byte[] blockData = new byte[16];
                UInt32 cSnr = PrepareRwCard();
                _res = rf_read(_hDev, 8, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                tmpCardId = Encoding.Default.GetString(blockData);
                int idx = tmpCardId.IndexOf('\0');
                if (idx > 0)
                    tmpCardId = tmpCardId.Substring(0, idx);

                tmpCardId = tmpCardId.TrimEnd((char)0x00);
                if (!tmpCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }
                // Scales to ten-thousandths and truncates toward zero. For example, 12.34567
                // becomes 123456. An amount above about 214748.3647 does not fit in int and throws
                // OverflowException.
                int newamt = (int)(amount * 10000);
                tmpCardId = GFunc.Encrypt(newamt.ToString());
                blockData = new byte[16];
                byte[] dataBytes = Encoding.Default.GetBytes(tmpCardId);
                // The encrypted text is cut to 16 bytes. Ciphertext longer than that is stored
                // incomplete and will not decrypt in GetCardAmt.
                if (dataBytes.Length > 16)
                    Array.Copy(dataBytes, blockData, 16);
                else
                    Array.Copy(dataBytes, blockData, dataBytes.Length);

                _res = rf_write(_hDev, 9, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }

                //確認寫入
                _res = rf_check_write(_hDev, cSnr, _LoadMode, 9, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0458"));
                }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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
        /// 空白卡
        /// </summary>
        /// <param name="cardId"></param>
        public void BlankOut(String cardId)
        {
            try
            {
                int _res = -1;
                byte[] blockData = new byte[16];
                string tmpCardId = null;
                PrepareRwCard();
                _res = rf_read(_hDev, 8, blockData);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                tmpCardId = Encoding.Default.GetString(blockData);
                int idx = tmpCardId.IndexOf('\0');
                if (idx > 0)
                    tmpCardId = tmpCardId.Substring(0, idx);

                tmpCardId = tmpCardId.TrimEnd((char)0x00);
                if (!tmpCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                // Restores key A to all 0xFF and sets the device key as key B. The session is
                // still authenticated with the old key, so the block writes below still go
                // through.
                _res = rf_changeb3(_hDev, 2, _KeyPassNull, 0x00, 0x00, 0x00, 0x01, 0x00, _DevRwPass);
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0465"));
                }
                // Zeros blocks 8, 9 and 10. A failed write stops with its error, before the success
                // beep.
                blockData = new byte[16];
                _res = rf_write(_hDev, 8, blockData);
                if (_res != 0) { throw new ApplicationException(Language.GetString("#0457")); }
                _res = rf_write(_hDev, 9, blockData);
                if (_res != 0) { throw new ApplicationException(Language.GetString("#0463")); }

                _res = rf_write(_hDev, 10, blockData);
                if (_res != 0) { throw new ApplicationException(Language.GetString("#0461")); }
                rf_beep(_hDev, 10);
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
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

        #endregion
    }
}
