/*
 * Drives a dcrf32.dll card reader behind the IReadWriter interface, keeping a card id in block 8
 * and an encrypted stored amount in block 9. Init opens the device once as a test, then records
 * the port, the baud rate and which key path to use. Every later public operation opens its own
 * handle with dc_init and stores it in _CurIcdev. PrepareRwCard then finds and authenticates the
 * card, the method reads or writes its block, and the handle is closed in finally. Any failure
 * inside an operation is logged and rethrown, so callers such as GReader must catch it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace PubVIP
{
    public class D3_M1 : IReadWriter
    {
        /// <summary>
        /// 初始化设备。
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern int dc_init(Int16 port, Int32 baud);
        /// <summary>
        /// 关闭设备。
        /// </summary>
        /// <param name="icdev"></param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern Int16 dc_exit(Int32 icdev);
        /// <summary>
        /// Card search used by PrepareRwCard, which treats any non-zero result as no card in the
        /// field.
        /// </summary>
        [DllImport("dcrf32.dll")]
        public static extern Int16 dc_card_double(Int32 icdev, Byte model, [Out]StringBuilder snr);
        /// <summary>
        /// 密码校验。
        /// </summary>
        /// <param name="icdev">设备表识。</param>
        /// <param name="mode">两个密码中的其中一个 KEYA=0；keyb=4。</param>
        /// <param name="secnr">扇区号。</param>
        /// <param name="nkey">密码。</param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_load_key(Int32 icdev, Int32 mode, Int32 secnr, StringBuilder nkey);
        /// <summary>
        /// 卡验证。
        /// </summary>
        /// <param name="icdev">设备表识。</param>
        /// <param name="_Mode">两个密码中的其中一个 KEYA=0；keyb=4</param>
        /// <param name="_SecNr">扇区号</param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_authentication(Int32 icdev, Int32 _Mode, Int32 _SecNr);
        /// <summary>
        /// 读块数据。
        /// </summary>
        /// <param name="icdev">设备表识。</param>
        /// <param name="adr">要读取的块号。</param>
        /// <param name="sdata">读到的数据。</param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_read(Int32 icdev, Int32 adr, [Out]StringBuilder sdata);
        /// <summary>
        /// 写块数据。
        /// </summary>
        /// <param name="icdev">设备表识。</param>
        /// <param name="adr">要写入的块号</param>
        /// <param name="sdata">要写入的数据。</param>
        /// <returns></returns>
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_write(Int32 icdev, Int32 adr, [In]StringBuilder sdata);
        /// <summary>
        /// Hex-text key calls that take the key as a plain string; PrepareRwCard uses this pair
        /// when Init received an empty password.
        /// </summary>
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_load_key_hex(Int32 icdev, Int32 mode, Int32 secnr, String nkey);
        [DllImport("dcrf32.dll")]
        public static extern Int32 dc_authentication_pass_hex(Int32 icdev, Int32 _Mode, Int32 _SecNr, String nkey);
        /// <summary>
        /// Must run before the other operations, because they reuse the _PortNum and _BaudRate it
        /// stores. A null, empty or NONE port only shows a prompt. A port text that is not a 16-bit
        /// integer is skipped without a message, and TryParse leaves 0 in _PortNum.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            Int32 icdev = -1;
            try
            {
                if (!string.IsNullOrEmpty(port) && !port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (Int16.TryParse(port, out _PortNum))
                    {
                        _BaudRate = baudrate;
                        // The device is opened here only to prove that the port and baud rate
                        // work, and the handle is closed again before returning. A negative handle
                        // shows a message but leaves the new port and baud rate stored.
                        icdev = dc_init(_PortNum, _BaudRate);
                        if (icdev < 0)
                        {
                            MsgBox.Show("初始化读卡器接口失败!");
                            return;
                        }

                        // An empty password keeps the initial _DevRwPass and switches
                        // PrepareRwCard to the hex key calls. Otherwise the given text replaces
                        // _DevRwPass and the StringBuilder key calls are used.
                        if(string.IsNullOrEmpty(devRwPass))
                        {
                            _IsRwPassEmpty = true;
                        }
                        else
                        {
                            _DevRwPass = devRwPass;
                        }
                        dc_exit(icdev);
                    }
                }
                else
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // Resetting the port to -1 means later operations call dc_init with -1 rather than
                // with a partly set port.
                _PortNum = -1;
                throw new ApplicationException(Language.GetString("#0450")+"\r\n\r\n"+ex.Message);
            }
        }

        /// <summary>
        /// Set once by Init; it chooses which key-loading pair PrepareRwCard uses.
        /// </summary>
        private bool _IsRwPassEmpty = false;
        /// <summary>
        /// Handle of the operation in progress. Each public method sets it just before calling
        /// PrepareRwCard, which reads it; it is -1 until the first operation.
        /// </summary>
        private Int32 _CurIcdev = -1;
        /// <summary>
        /// Shared first step of every read and write. It rejects a negative handle, finds a card,
        /// loads the key, then authenticates sector 2 with mode 0 (key A per the import comments).
        /// Each failing step throws an ApplicationException with its own message, so block access
        /// only ever follows a completed authentication.
        /// </summary>
        private void PrepareRwCard() 
        {
            Int32 icdev = _CurIcdev;
            if (icdev < 0)
                throw new ApplicationException("读写器初始化失败");

            StringBuilder sb = new StringBuilder();
            if (dc_card_double(icdev, 0, sb) != 0)
                throw new ApplicationException("寻卡失败，请将卡放置到刷卡区域");

            if (_IsRwPassEmpty)
            {
                if (dc_load_key_hex(icdev, 0, 1, _DevRwPass) != 0)
                {
                    throw new ApplicationException("载入密码失败");

                }

                if (dc_authentication_pass_hex(icdev, 0, 2, _DevRwPass) != 0)
                {
                    throw new ApplicationException("卡验证密码失败");
                }
            }
            else
            {
                if (dc_load_key(icdev, 0, 2, new StringBuilder(_DevRwPass)) != 0)
                {
                    throw new ApplicationException("载入密码失败");
                }

                if (dc_authentication(icdev, 0, 2) != 0)
                {
                    throw new ApplicationException("卡验证密码失败");
                }
            }
        }
        private Int16 _PortNum = -1;
        private Int32 _BaudRate = 115200;
        /// <summary>
        /// Key text used when Init receives an empty password; a non-empty password passed to Init
        /// replaces it.
        /// </summary>
        private string _DevRwPass = "ffffffffffff";
        /// <summary>
        /// 取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            // The handle is stored in _CurIcdev before PrepareRwCard runs, because that method
            // reads the field rather than taking a parameter.
            Int32 icdev = _CurIcdev = dc_init(_PortNum, _BaudRate);
            StringBuilder sb = new StringBuilder();
            try
            {
                PrepareRwCard();
                // Block 8 holds the card id written by SetCardId; whatever text the library places
                // in sb is returned unchanged.
                if (dc_read(icdev, 8, sb) != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));     
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // dc_exit runs only for a handle that dc_init reported as valid, whether the
                // operation succeeded or threw.
                if (icdev >= 0)
                {
                    dc_exit(icdev);
                }
            }
            
        }
        /// <summary>
        /// 写卡号
        /// </summary>
        /// <param name="cardId">由收银机读取VIP物理卡时对应的表面卡号，输入储值卡的卡号写入IC卡。</param>
        /// <returns>是否写卡成功</returns>
        public bool SetCardId(string cardId)
        {
            bool bf = false;
            Int32 icdev = _CurIcdev = dc_init(_PortNum, _BaudRate);
            try
            {
                PrepareRwCard();
                // The card id is written as given, without trimming, while SetCardAmt later
                // compares block 8 against a trimmed id.
                if (dc_write(icdev, 8, new StringBuilder(cardId)) != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }
                // Reached only when the write returns 0; every failure path throws rather than
                // returning false.
                bf = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                {
                    dc_exit(icdev);
                }
            }
            return bf;
        }

        /// <summary>
        /// 读取卡内金额。
        /// </summary>
        /// <returns></returns>
        public decimal GetCardAmt()
        {
            Int32 icdev = _CurIcdev = dc_init(_PortNum, _BaudRate);
            decimal amt = 0;
            try
            {
                PrepareRwCard();
                StringBuilder sb = new StringBuilder();
                // Block 9 holds the amount in the form SetCardAmt writes it: ten-thousandths of
                // the value, run through GFunc.Encrypt.
                if (dc_read(icdev, 9, sb) != 0)
                {
                    throw new ApplicationException(Language.GetString("#0462"));  
                }
                sb = new StringBuilder(GFunc.Decrypt(sb.ToString()));
                // If the decrypted text does not parse, TryParse leaves amt at 0 and the method
                // returns 0 without an error.
                decimal.TryParse(sb.ToString(), out amt);
            }
            catch(Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                {
                    dc_exit(icdev);
                }
            }
            // Example: a block that decrypts to 30000 gives 30000 / 10000 = 3.
            return amt / 10000;
        }
        /// <summary>
        /// 更新卡内金额。
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            Int32 icdev = _CurIcdev = dc_init(_PortNum, _BaudRate);
            try
            {
                PrepareRwCard();
                StringBuilder sb = new StringBuilder();
                // Block 8 is read first so the amount goes only onto the card the caller names; a
                // mismatch throws before block 9 is touched. A null cardId fails at Trim and is
                // logged and rethrown.
                if (dc_read(icdev, 8, sb) != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }

                if (!sb.ToString().Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460")); 
                }
                // The amount is scaled by 10000 before encrypting, so 3 becomes "30000";
                // GetCardAmt divides by the same factor to get 3 back.
                string str = GFunc.Encrypt((amount * 10000).ToString());
                if (dc_write(icdev, 9, new StringBuilder(str)) != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));  
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (icdev >= 0)
                {
                    dc_exit(icdev);
                }
            }
        }
    }
}
