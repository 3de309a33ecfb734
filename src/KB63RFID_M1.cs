/*
 * Drives a serial-port RFID reader through the native MasterRDnew.dll to read and write the id,
 * password and stored amount on a Mifare One card. Init validates the port name and the reader
 * key, does a trial open, and saves the port, baud rate and key in fields. Each card method then
 * calls PrepareRwCard, which reopens the port, resets the antenna, finds, selects and
 * authenticates the card, and the method closes the port again in its finally block. The card id
 * sits in block 8, the amount in block 9 and the password in block 10, each stored as a 16-byte
 * text block padded with zeros. Password and amount updates and blanking first re-read block 8 and
 * refuse to write unless it matches the given card id; card methods log errors through LogWriter
 * and rethrow them.
 */
using System;
using System.Runtime.InteropServices;

namespace PubVIP
{
    /// <summary>
    /// 山东昆宝K拍卡读写器操作Mifare one卡
    /// </summary>
    public class KB63RFID_M1 : IReadWriter
    {
        #region

        /// <summary>
        /// Native entry points; the code treats a returned status of 0 as success and checks every
        /// call with devstate != 0.
        /// </summary>
        [DllImport("MasterRDnew.dll", EntryPoint = "rf_init_com")]
        private static extern short rf_init_com(short Icdev, short port, int baud);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_ClosePort")]
        private static extern short rf_ClosePort();

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_antenna_sta")]
        private static extern short rf_antenna_sta(short icdev, byte model);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_init_type")]
        private static extern short rf_init_type(short icdev, byte Tagtype);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_download_key")]
        private static extern short rf_download_key(short icdev, byte mode, byte[] key);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_request")]
        private static extern short rf_request(short icdev, byte mode, out uint TagType);

        /// <summary>
        /// pSnr is marshalled as a 32-byte output buffer; the length actually written comes back in
        /// pRLength and is passed unchanged to rf_select.
        /// </summary>
        [DllImport("MasterRDnew.dll", EntryPoint = "rf_anticoll")]
        private static extern short rf_anticoll(short icdev, short bcnt, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 32)] byte[] pSnr, out uint pRLength);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_select")]
        private static extern short rf_select(short icdev, byte[] pSnr, uint srcLen, out uint Size);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_M1_authentication2")]
        private static extern short rf_M1_authentication2(short icdev, byte mode, byte block, byte[] key);

        /// <summary>
        /// Reads one block into pData; every caller allocates exactly 16 bytes to match SizeConst.
        /// </summary>
        [DllImport("MasterRDnew.dll", EntryPoint = "rf_M1_read")]
        private static extern short rf_M1_read(short icdev, byte block, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] pData, out uint pLen);

        [DllImport("MasterRDnew.dll", EntryPoint = "rf_M1_write")]
        private static extern short rf_M1_write(short icdev, byte block, byte[] data);

        #endregion

        /// <summary>
        /// 读写器标识(C接口)
        /// </summary>
        private short _hDev = 0;

        /// <summary>
        /// 通讯端口号
        /// </summary>
        private short _PortNum = -1;

        /// <summary>
        /// 波特率
        /// </summary>
        private int _BaudRate = 19200;

        /// <summary>
        /// 模式
        /// </summary>
        private readonly byte _LoadMode;

        /// <summary>
        /// 扇区密码
        /// </summary>
        private readonly byte[] _KeyPassNull = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        /// <summary>
        /// 读写器读写密码
        /// </summary>
        private byte[] _DevRwPass = null;

        #region IReadWriter 成员

        /// <summary>
        /// Saves the port number, baud rate and six-byte reader key for later card calls, after a
        /// trial open that sets the antenna and card type. Port names are expected as three letters
        /// followed by a number, so "COM3" yields 3, and only 1 to 4 is accepted. Any rejection
        /// leaves _PortNum at -1, which makes PrepareRwCard throw later. Device errors show a
        /// message box and return instead of throwing.
        /// </summary>
        public void Init(string port, int baudrate, string devRwPass)
        {
            // Stays 0 through the port checks, so even an early return reaches the rf_ClosePort
            // call in the finally block.
            short devstate = 0;
            try
            {
                #region
                //确定端口
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    _PortNum = -1;
                    return;
                }
                else
                {
                    // A name shorter than three characters makes Substring throw; the catch turns
                    // that into an ApplicationException. A non-numeric tail such as "COMX" only
                    // fails TryParse and returns.
                    if (!short.TryParse(port.Substring(3), out _PortNum))
                    {
                        _PortNum = -1;
                        return;
                    }
                    else
                    {
                        if (_PortNum < 1 || _PortNum > 4)
                        {
                            _PortNum = -1;
                            return;
                        }
                    }
                }

                short port1 = Convert.ToInt16(_PortNum);

                #region 直接连接读卡器

                _BaudRate = baudrate;
                // This open is a trial only: the finally block closes the port again, and
                // PrepareRwCard reopens it with these saved values for each operation.
                devstate = rf_init_com(_hDev, port1, _BaudRate);

                if (devstate != 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    rf_ClosePort();
                    return;
                }
                #region 设置天线与工作模式
                // The antenna is switched off, the card type is set, and the antenna is switched
                // on again; PrepareRwCard repeats these three steps in the same order.
                devstate = rf_antenna_sta(_hDev, 0);
                if (devstate != 0)
                {
                    MsgBox.Show("关闭天线失败!");
                    rf_ClosePort();
                    return;
                }

                devstate = rf_init_type(_hDev, 0x41);
                if (devstate != 0)
                {
                    MsgBox.Show("设置工作模式失败!");
                    rf_ClosePort();
                    return;
                }

                devstate = rf_antenna_sta(_hDev, 1);
                if (devstate != 0)
                {
                    MsgBox.Show("开启天线失败!");
                    rf_ClosePort();
                    return;
                }
                #endregion

                #region 读写密码

                _BaudRate = baudrate;

                // The low byte of each of the first six characters is used, and missing positions
                // stay 0xff, so "1234" gives 31 32 33 34 FF FF.
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                if (!string.IsNullOrEmpty(devRwPass))
                {
                    char[] devrwpass = devRwPass.ToCharArray();
                    for (int i = 0; i < devrwpass.Length && i < 6; i++)
                    {
                        _DevRwPass[i] = (byte)devrwpass[i];
                    }
                }
                #endregion 读写器密码

                #endregion 直接连接读卡器

                #endregion 通讯端口与波特率

            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                _PortNum = -1;
                // Wraps the original message under the #0450 text, so the caller sees both.
                throw new ApplicationException(Language.GetString("#0450") + "\r\n\r\n" + e.Message);
            }
            finally
            {
                // After a successful run devstate is 0 here, so Init always leaves the port closed
                // when it returns normally.
                if (devstate >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 寻卡并验证块8密码
        /// </summary>
        /// <returns></returns>
        private uint PrepareRwCard()
        {
            return PrepareRwCard(null);
        }

        /// <summary>
        /// 寻卡并验证块8密码
        /// </summary>
        /// <param name="keyPass"></param>
        /// <returns></returns>
        private uint PrepareRwCard(byte[] keyPass)
        {
            short devstate = -1;
            uint result = 0;
            // A negative port means Init has not run or rejected the port name, so no open is
            // attempted.
            if (_PortNum < 0)
            {
                throw new ApplicationException(Language.GetString("#0451"));
            }
            short port1 = Convert.ToInt16(_PortNum);
            // Opens the port for this operation only. Each throw below leaves it open, so callers
            // must call this inside a try block whose finally calls rf_ClosePort.
            devstate = rf_init_com(_hDev, port1, _BaudRate);
            if (devstate != 0)
            {
                throw new ApplicationException(Language.GetString("#0452"));
            }


            devstate = rf_antenna_sta(_hDev, 0);
            if (devstate != 0)
            {
                throw new ApplicationException(string.Format("关闭天线失败！返回{0}", devstate));
            }

            devstate = rf_init_type(_hDev, 0x41);
            if (devstate != 0)
            {
                throw new ApplicationException(string.Format("设置工作模式失败！返回{0}", devstate));
            }

            devstate = rf_antenna_sta(_hDev, 1);
            if (devstate != 0)
            {
                throw new ApplicationException(string.Format("开启天线失败！返回{0}", devstate));
            }

            #region 寻M1卡
            bool devFindCard = false;

            // result receives the tag type reported by the card, and that is what this method
            // returns; the #0454 message includes the failing status code.
            devstate = rf_request(_hDev, 0x52, out result);
            if (devstate == 0)
            {
                devFindCard = true;
            }
            if (!devFindCard)
            {
                throw new ApplicationException(string.Format(Language.GetString("#0454"), devstate));
            }
            #endregion

            #region 防止冲突
            uint rlength = 0;
            uint size = 0;
            byte[] pSnr = new byte[32];
            // The serial number and length from anticollision are passed to rf_select, which locks
            // this single card for the block reads and writes that follow.
            devstate = rf_anticoll(_hDev, 4, pSnr, out rlength);
            if (devstate != 0)
            {
                throw new ApplicationException(string.Format("防止冲突失败！返回{0}", devstate));
            }
            devstate = rf_select(_hDev, pSnr, rlength, out size);
            if (devstate != 0)
            {
                throw new ApplicationException(string.Format("锁定卡失败！返回{0}", devstate));
            }
            #endregion

            #region 读卡密码
            // If Init stopped before loading the reader key, authentication falls back to six 0xff
            // bytes. Authenticating block 8 opens its whole Mifare Classic sector (blocks 8 to
            // 11), so the later reads and writes of blocks 8, 9 and 10 need no further
            // authentication.
            if (_DevRwPass == null)
            {
                _DevRwPass = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            }
            //验证扇区密码
            devstate = rf_M1_authentication2(_hDev, 0x60, 8, _DevRwPass);
            if (devstate != 0)
            {
                throw new ApplicationException(Language.GetString("#0455"));
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Finds, selects and authenticates the card, then closes the port. It writes no block, so
        /// its only effect is to report through an exception whether PrepareRwCard succeeded.
        /// </summary>
        public void MakCard(string cardId)
        {
            try
            {
                #region 制卡初始化

                PrepareRwCard(_KeyPassNull);
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                // _hDev is never reassigned from 0, so this test always passes and the port is
                // closed after both success and failure.
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            int devstate = -1;
            uint pLen = 0;
            byte[] data;
            string strid;

            try
            {
                PrepareRwCard();
                data = new byte[16];
                // Block 8 holds the card id as text.
                devstate = rf_M1_read(_hDev, 8, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                // Decoded with Encoding.Default, the same encoding SetCardId uses to write the id.
                strid = System.Text.Encoding.Default.GetString(data);

                // Keeps only the text before the first NUL, so "A123\0\0..." becomes "A123". When
                // the first byte is NUL the index is 0 and the cut is skipped; TrimEnd then turns
                // an all-zero block into an empty string.
                int index = strid.IndexOf('\0');
                if (index > 0)
                {
                    strid = strid.Substring(0, index);
                }
                strid = strid.TrimEnd('\0');
                return strid;
            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                throw e;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 卡发行
        /// </summary>
        /// <param name="cardId"></param>
        public bool SetCardId(string cardId)
        {
            // Returns true on success. Every failure throws, so false never reaches the caller.
            bool result = false;
            try
            {
                #region 写卡号
                int devstate = -1;
                // Overwrites block 8 without checking what the card already holds.
                PrepareRwCard();
                byte[] data = new byte[16];
                // cardId is trimmed, encoded, and then cut to the 16-byte block or zero-padded, so
                // a 20-byte id keeps only its first 16 bytes. A null cardId throws here, and the
                // exception is logged and rethrown.
                byte[] stridBytes = System.Text.Encoding.Default.GetBytes(cardId.Trim());
                if (stridBytes.Length > 16)
                {
                    Array.Copy(stridBytes, data, 16);
                }
                else
                {
                    Array.Copy(stridBytes, data, stridBytes.Length);
                }
                devstate = rf_M1_write(_hDev, 8, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }

                result = true;
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
            return result;
        }

        /// <summary>
        /// 取密码
        /// </summary>
        /// <returns></returns>
        public string GetCardPass()
        {
            int devstate = -1;
            uint pLen = 0;
            byte[] data;
            string strpass;

            try
            {
                PrepareRwCard();
                data = new byte[16];
                // Block 10 holds the password. Unlike the id reads, only trailing NULs are
                // trimmed, so any text after an embedded NUL is kept.
                devstate = rf_M1_read(_hDev, 10, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0459"));
                }
                strpass = System.Text.Encoding.Default.GetString(data);
                strpass = strpass.TrimEnd('\0');
                return strpass;
            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                throw e;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 写卡密码
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="password"></param>
        public void SetCardPass(string cardId, string password)
        {
            try
            {
                #region 校验卡号是否正确
                int devstate = -1;
                byte[] data = new byte[16];
                PrepareRwCard();
                string readCardId = null;
                uint pLen;
                // The password is written only if block 8 equals cardId, compared after trimming
                // and ignoring case, so it cannot land on a different card placed on the reader.
                devstate = rf_M1_read(_hDev, 8, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                readCardId = System.Text.Encoding.Default.GetString(data);

                int index = readCardId.IndexOf('\0');
                if (index > 0)
                {
                    readCardId = readCardId.Substring(0, index);
                }
                readCardId = readCardId.TrimEnd('\0');
                if (!readCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }
                #endregion

                #region 写密码
                data = new byte[16];
                // Uses the same truncation and zero padding as SetCardId, written to block 10.
                byte[] stridBytes = System.Text.Encoding.Default.GetBytes(password.Trim());
                if (stridBytes.Length > 16)
                {
                    Array.Copy(stridBytes, data, 16);
                }
                else
                {
                    Array.Copy(stridBytes, data, stridBytes.Length);
                }
                devstate = rf_M1_write(_hDev, 10, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        public decimal GetCardAmt()
        {
            int devstate;
            uint pLen;
            byte[] data;
            string strAmt;
            int value;
            decimal result;
            try
            {
                devstate = -1;
                pLen = 0;
                PrepareRwCard();
                data = new byte[16];
                // Block 9 holds the amount as encrypted text.
                devstate = rf_M1_read(_hDev, 9, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0462"));
                }
                strAmt = System.Text.Encoding.Default.GetString(data);

                int index = strAmt.IndexOf('\0');
                if (index > 0)
                {
                    strAmt = strAmt.Substring(0, index);
                }
                strAmt = strAmt.TrimEnd('\0');
                // The text is passed through GFunc.Decrypt before parsing. If the result is not an
                // integer, TryParse leaves value at 0, and the method returns 0 instead of
                // throwing.
                strAmt = GFunc.Decrypt(strAmt);
                value = 0;
                int.TryParse(strAmt, out value);
                // Example: a stored value of 123450 gives 12.345.
                result = ((decimal)value) / 10000M;//保存的是万分之几元

                return result;
            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                throw e;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 金额更新
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        public void SetCardAmt(string cardId, decimal amount)
        {
            try
            {
                int devstate = -1;

                #region 查卡号是否相符

                byte[] data = new byte[16];
                uint pLen;
                PrepareRwCard();
                string ridstr = null;
                devstate = rf_M1_read(_hDev, 8, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                ridstr = System.Text.Encoding.Default.GetString(data);

                int index = ridstr.IndexOf('\0');
                if (index > 0)
                {
                    ridstr = ridstr.Substring(0, index);
                }
                ridstr = ridstr.TrimEnd('\0');
                if (!ridstr.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }
                #endregion

                #region 写卡金额

                // Example: 12.34567 × 10000 = 123456.7, truncated to 123456. Amounts outside the
                // int range (above 214748.3647) make the cast throw OverflowException, which is
                // logged and rethrown.
                int value = (int)(amount * 10000);//保存的是万分之几元
                ridstr = GFunc.Encrypt(value.ToString());
                data = new byte[16];
                // Encrypted text longer than 16 bytes is cut to 16, so only what fits in one block
                // is stored for GetCardAmt to read back.
                byte[] stridBytes = System.Text.Encoding.Default.GetBytes(ridstr);
                if (stridBytes.Length > 16)
                {
                    Array.Copy(stridBytes, data, 16);
                }
                else
                {
                    Array.Copy(stridBytes, data, stridBytes.Length);
                }
                devstate = rf_M1_write(_hDev, 9, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        /// <summary>
        /// 卡号清空
        /// </summary>
        /// <param name="cardId"></param>
        public void BlankOut(string cardId)
        {
            try
            {
                #region 校验卡号是否正确

                int devstate = -1;
                byte[] data = new byte[16];

                PrepareRwCard();
                string readCardId = null;
                uint pLen;
                devstate = rf_M1_read(_hDev, 8, data, out pLen);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0456"));
                }
                readCardId = System.Text.Encoding.Default.GetString(data);

                int index = readCardId.IndexOf('\0');
                if (index > 0)
                {
                    readCardId = readCardId.Substring(0, index);
                }
                readCardId = readCardId.TrimEnd('\0');
                if (!readCardId.Equals(cardId.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ApplicationException(Language.GetString("#0460"));
                }

                #endregion

                #region 写零块

                // A new array is all zeros, and this one buffer clears blocks 8, 9 and 10 in turn.
                data = new byte[16];

                // The order matters on failure: blocks already written stay cleared. For example,
                // a failure on block 9 leaves the id erased but the amount and password intact.
                devstate = rf_M1_write(_hDev, 8, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0457"));
                }
                devstate = rf_M1_write(_hDev, 9, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0463"));
                }
                devstate = rf_M1_write(_hDev, 10, data);
                if (devstate != 0)
                {
                    throw new ApplicationException(Language.GetString("#0461"));
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (_hDev >= 0)
                {
                    rf_ClosePort();
                }
            }
        }

        #endregion
    }
}
