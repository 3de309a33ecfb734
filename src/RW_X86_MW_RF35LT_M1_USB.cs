/*
 * Drives a card reader through the native mwrf32_U.dll, using the same block layout as
 * RW_X86_MW_RF35LT_M1: a card id in block 8, an encrypted amount in block 9 and a password in
 * block 10, all behind sector 2. Init checks the port, opens the reader once as a probe and closes
 * it again. A reader that cannot be opened is therefore rejected during setup, and later
 * operations refuse with "#0451". Each card operation opens the reader through PrepareRwCard, does
 * its block work and beeps. Its finally block then resets and closes the reader and sets _hDev
 * back to -1.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Implements IReadWriter; every operation reuses the port, baud rate and key that Init last
    /// stored in this instance.
    /// </summary>
    public class RW_X86_MW_RF35LT_M1_USB : IReadWriter
    {
        #region 屬性說明

        /// <summary>
        /// Handle from rf_init for the running operation; a negative value means no reader is open,
        /// and each catch and finally checks it before beeping or closing.
        /// </summary>
        private short _hDev = -1;
        /// <summary>
        /// One-based port from 1 to 4 set by Init; -1 means unconfigured, failed probe or rejected
        /// input, and PrepareRwCard then throws before calling the DLL.
        /// </summary>
        private short _PortNum = -1;
        private int _BaudRate = 9600;
        /// <summary>
        /// Passed as the mode to rf_load_key, rf_authentication and rf_check_write, so loading,
        /// authenticating and verifying all refer to the same key slot.
        /// </summary>
        private readonly byte _LoadMode = 0; //秘碼 A/B
        /// <summary>
        /// Six-byte key built by Init after a successful probe; callers of PrepareRwCard() load it
        /// by default.
        /// </summary>
        private byte[] _DevRwPass;
        /// <summary>
        /// Six 0xFF bytes: MakCard authenticates with it and installs it as key B, and BlankOut
        /// installs it as key A.
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        #endregion

        #region 匯入 DLL 說明

        /// <summary>
        /// Each import returns a short status that callers accept only when it is 0, except
        /// rf_init, which returns a handle that is negative on failure.
        /// </summary>
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_init(Int16 port, Int32 baud);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_exit(Int16 icdev);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_load_key(short icdev, byte mode, byte sec, byte[] nKey);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_card(short icdev, byte mode, ref UInt32 Snr);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_authentication(short icdev, byte mode, byte sec);
        /// <summary>
        /// Marshalled as a 16-byte array, so one block fits exactly in the new byte[16] buffers the
        /// callers pass.
        /// </summary>
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_read(short icdev, byte adr, [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 16)]byte[] data);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_write(short icdev, byte adr, byte[] data);
        /// <summary>
        /// Receives the serial that rf_card returned; callers run it right after rf_write, passing
        /// the same buffer, to confirm what was stored.
        /// </summary>
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_check_write(short icdev, UInt32 Snr, byte mode, byte adr, byte[] data);
        /// <summary>
        /// Both callers use sector 2 and the fixed bytes 0, 0, 0, 1, 0; they differ only in whether
        /// _DevRwPass or _KeyPassNull goes to keyA, with the other going to keyB.
        /// </summary>
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_changeb3(short icdev, byte set, byte[] keyA, byte b0, byte b1, byte b2, byte b3, byte bk, byte[] keyB);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_halt(short icdev);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_beep(short icdev, UInt16 p_time);
        [DllImport("mwrf32_U.dll")]
        private static extern short rf_reset(short icdev, UInt16 p_time);

        #endregion

        #region IReadWriter 位置

        /// <summary>
        /// Parses the port from the fourth character on, so "COM2" gives 2; values that fail to
        /// parse or fall outside 1 to 4 return quietly with _PortNum at -1. An empty value or
        /// "NONE" also shows a prompt first. A string shorter than three characters makes Substring
        /// throw, which the catch turns into an ApplicationException.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Local probe handle, so Init never changes the shared _hDev field.
            short hDev = 0;
            try
            {
                if (String.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    _PortNum = -1;
                    return;
                }
                // On failure TryParse leaves 0 in _PortNum, which would pass the negative check in
                // PrepareRwCard and open port -1, so it must be set back to -1.
                if (!short.TryParse(port.Substring(3), out _PortNum))
                {
                    _PortNum = -1;
                    return;
                }
                if (_PortNum < 1 || _PortNum > 4)
                {
                    _PortNum = -1;
                    return;
                }

                // rf_init takes a zero-based port, so 1 to 4 becomes 0 to 3.
                short PortNum = Convert.ToInt16(_PortNum - 1);
                // The probe uses the baudrate argument, which is stored only after it succeeds.
                hDev = rf_init(PortNum, baudrate);
                // On failure _PortNum is cleared, as for a bad port, because the device key is
                // not built yet; later operations refuse with "#0451".
                if (hDev < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    rf_exit(hDev);
                    _PortNum = -1;
                    return;
                }
                // The baud rate is stored only once the probe has shown that the reader opens at
                // this rate.
                _BaudRate = baudrate;
                // Starts from six 0xFF bytes and overwrites the leading ones with the low 8 bits
                // of each character; "ab" gives 61 62 FF FF FF FF, and an empty password keeps all
                // six as 0xFF.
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
                // This catch also receives a failure to load mwrf32_U.dll, since the probe is the
                // first call into it; the port is cleared and the original message is appended to
                // the "#0450" text.
                LogWriter.WriteErrLog(ex);
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + ex.Message);
            }
            finally
            {
                // After a successful probe the reader is closed again here; each card operation
                // reopens it through PrepareRwCard.
                if (hDev >= 0)
                {
                    rf_exit(hDev);
                }
            }
        }
        /// <summary>
        /// Overload that authenticates with the device key from Init.
        /// </summary>
        private UInt32 PrepareRwCard()
        {
            return PrepareRwCard(null);
        }
        /// <summary>
        /// Opens the reader, loads a key for sector 2, selects the card and authenticates, then
        /// returns the card serial for later rf_check_write calls. The open handle is left in _hDev
        /// for the caller, whose catch beeps and whose finally closes it. Any throw after a
        /// successful rf_init therefore still ends with the reader closed.
        /// </summary>
        private UInt32 PrepareRwCard(byte[] keyPass)
        {
            short res = -1;
            UInt32 cSnr = 0;
            if (_PortNum < 0)
            {
                throw new ApplicationException(Language.GetString("#0451"));
            }

            short PortNum = Convert.ToInt16(_PortNum - 1);
            _hDev = rf_init(PortNum, _BaudRate);

            if (_hDev < 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }
            //set pass key
            if (keyPass != null)
            {
                // A non-null keyPass, used only by MakCard, replaces the device key for this one
                // operation.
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
            // rf_card writes the selected card's serial into cSnr; a nonzero status means no card
            // was selected.
            if (!blCard)
            {
                throw new ApplicationException(String.Format(Language.GetString("#0454"), res));
            }

            //確認授權
            res = rf_authentication(_hDev, _LoadMode, 2);
            // The block reads and writes that callers perform run only after this authentication
            // with the loaded key has succeeded.
            if (res != 0)
            {
                throw new ApplicationException(Language.GetString("#0455"));
            }
            return cSnr;
        }
        /// <summary>
        /// Sets up a blank card. It authenticates sector 2 with the 0xFF key and then installs the
        /// device key as key A and the 0xFF key as key B. After that, the key that PrepareRwCard()
        /// loads by default matches the card's key A. BlankOut performs the reverse swap.
        /// </summary>
        public void MakCard(String cardId)
        {
            try
            {
                int _res = -1;

                PrepareRwCard(_KeyPassNull);//以 NULL Key 作授權

                _res = rf_changeb3(_hDev, 2, _DevRwPass, 0x00, 0x00, 0x00, 0x01, 0x00, _KeyPassNull);// KeyB=NULL  , 可 讀/寫 自身的區塊, 用 0xFF 可取消.
                if (_res != 0)
                {
                    throw new ApplicationException(Language.GetString("#0464"));
                }
                // A beep time of 10 signals success; the catch blocks use 50 to signal failure.
                rf_beep(_hDev, 10);
                return;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // A negative handle means rf_init never opened the reader, so there is nothing to
                // beep on or close.
                if (_hDev >= 0)
                {
                    rf_beep(_hDev, 50);
                }
                throw ex;
            }
            finally
            {
                // Runs on every exit: it resets and closes an open reader and clears _hDev so the
                // next operation starts closed.
                if (_hDev >= 0)
                {
                    rf_reset(_hDev, 10);
                    rf_exit(_hDev);
                }
                _hDev = -1;
            }
        }
        /// <summary>
        /// Reads block 8 and returns it as text decoded with the default system encoding. The text
        /// is cut at the first NUL, for example "A123" followed by twelve zero bytes gives "A123".
        /// When the very first byte is NUL the cut is skipped and only trailing NULs are trimmed,
        /// so an all-zero block returns "".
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
                int idx = cardKey.IndexOf('\0');
                if (idx > 0)
                    cardKey = cardKey.Substring(0, idx);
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
        /// Writes the trimmed cardId into block 8 and verifies it against the card serial. Every
        /// failure throws, so the method only ever returns true.
        /// </summary>
        public bool SetCardId(String cardId)
        {
            bool ret = false;
            try
            {
                int _res = -1;
                UInt32 cSnr = PrepareRwCard();

                byte[] tmpData = new byte[16];
                byte[] data = Encoding.Default.GetBytes(cardId.Trim());
                // Fits the bytes into one 16-byte block: shorter input is zero-padded and anything
                // past the 16th byte is dropped; "AB12" becomes 41 42 31 32 followed by twelve
                // zeros.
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
        /// Reads block 10 and trims only trailing NULs, with no cut at the first NUL as GetCardId
        /// does, so any bytes after an embedded zero stay in the result.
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
        /// Writes the password to block 10, but only when block 8 matches cardId. The stored id is
        /// cut and trimmed as in GetCardId and then compared with cardId.Trim() ignoring case, so
        /// "ab12 " matches "AB12". A mismatch throws before anything is written.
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

                // A fresh zeroed buffer keeps the id just read out of the password block's
                // padding.
                blockData = new byte[16];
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
        /// Reads block 9, strips NULs, decrypts the text with GFunc.Decrypt and parses it as
        /// ten-thousandths; "125000" returns 12.5. Text that does not parse leaves tmpAmt at 0, so
        /// the method returns 0 rather than throwing.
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
        /// Stores amount in block 9 in the form that GetCardAmt reads back, after the same block 8
        /// id check that SetCardPass makes.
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
                // Truncates toward zero at four decimals, so 12.34567 gives 123456. The
                // decimal-to-int cast throws OverflowException from 214748.3648 upward or from
                // -214748.3649 downward, and the catch logs and rethrows it.
                int newamt = (int)(amount * 10000);
                tmpCardId = GFunc.Encrypt(newamt.ToString());
                blockData = new byte[16];
                // The encrypted text, not the number, is what fills the block, zero-padded or cut
                // to 16 bytes like the other writes.
                byte[] dataBytes = Encoding.Default.GetBytes(tmpCardId);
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
                // Clears a card after checking that block 8 holds cardId. It authenticates with
                // the device key from Init and swaps the keys back, putting the 0xFF key as key A
                // and the device key as key B, before zeroing the data blocks.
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

                // Because the key swap comes first, a failure here leaves blocks 8 to 10
                // untouched.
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
