/*
 * Reads a member ID from an SLE4428 card through mwic_32.dll; the other IReadWriter operations do
 * nothing or return empty values. Init takes the trailing digits of the port name, stores the
 * zero-based port and the baud rate, and checks that auto_init opens before closing the handle
 * again. GetCardId reopens with those settings and passes the handle to Check_ICRW_Pass to verify
 * the security code. It then reads 32 characters at offset 32 and decrypts them with
 * GFunc.Decrypt.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    public class RW_X86_MW_VALNEREN_SLE4428 : IReadWriter
    {
        #region M1_32动态声明形式

        ///init 初始化
        [DllImport("mwic_32.dll")]
        static extern Int32 auto_init(Int32 icdev, Int32 baud);
        ///ic_exit 退出串口连接
        [DllImport("mwic_32.dll")]
        static extern Int32 ic_exit(Int32 icdev);
        ///asc_hex 转换
        [DllImport("mwic_32.dll")]
        static extern Int16 asc_hex(StringBuilder asc, StringBuilder hex, Int64 length);

        ///csc_4428 校验密
        [DllImport("mwic_32.dll")]
        static extern Int16 csc_4428(Int32 icdev, Int32 length, [MarshalAs(UnmanagedType.LPArray)]Byte[] p_string);

        ///srd_4428读卡信息
        [DllImport("mwic_32.dll")]
        static extern Int32 srd_4428(Int32 icdev, Int32 offset, Int32 length, StringBuilder data_buffer);

        ///rsct_4428 读试序的次数，在校验成功或64次操作之前，卡片密码会自动加1。
        [DllImport("mwic_32.dll")]
        static extern Int32 rsct_4428(Int32 icdev, out Int32 counter);

        #endregion

        #region IReadWriter 成员
        /// <summary>
        /// Zero-based port from Init: -1 before Init, or when the port name has no trailing digits.
        /// </summary>
        private int _PortNum = -1;
        private int _BaudRate = 9600;

        /// <summary>
        /// 初始化读写卡设备
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void Init(string port, Int32 baudrate, string devRwPass)
        {
            Int32 res = 0;
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                // Takes the run of digits at the end of the name. "COM12" gives 12 and port 11
                // after the decrement; a name with no trailing digits parses as 0 and ends as -1.
                Int32.TryParse(port.Substring(port.TrimEnd("0123456789".ToCharArray()).Length), out _PortNum);
                _PortNum--;
                _BaudRate = baudrate;

                // 初始化读写卡
                res = auto_init(_PortNum, _BaudRate);
                if (res < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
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
                // auto_init returns a handle, and a non-negative one is closed here, so a
                // successful Init leaves the reader closed.
                if (res >= 0)
                {
                    ic_exit(res);
                }
            }
        }

        /// <summary>
        /// 读取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            //打开接口
            Int32 res = 0;
            String rData = "";
            // 32 spaces pre-size the buffer that srd_4428 fills.
            StringBuilder sbData = new StringBuilder(Space(32));
            try
            {
                // res is the device handle; the finally block closes it on every exit where it is
                // non-negative, exceptions included.
                res = auto_init(_PortNum, _BaudRate);
                if (res < 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    return "";
                }

                if (!this.Check_ICRW_Pass(res))
                {
                    ic_exit(res);
                    return "";
                }

                if (srd_4428(res, 32, 32, sbData) != 0)
                {
                    MsgBox.Show("读卡号失败! 不能写卡!");
                    ic_exit(res);
                    return "";
                }

                rData = sbData.ToString().Trim();

                // An area of 32 F's, or text starting with the marker, counts as no ID and yields
                // an empty string.
                if (rData == "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" || rData.StartsWith("CYDEVO", StringComparison.Ordinal))
                {
                    rData = "";
                }
                else
                {
                    // The decrypted text needs at least 31 characters; a shorter result makes
                    // Substring throw, which is logged and rethrown.
                    rData = GFunc.Decrypt(rData).Substring(0, 31).Trim();
                }

                ic_exit(res);

                return rData;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
            finally
            {
                if (res >= 0)
                {
                    ic_exit(res);
                }
            }
        }

        /// <summary>
        /// 制卡
        /// </summary>
        /// <param name="cardId">需写入的卡号</param>
        public void MakCard(string cardId)
        {
        }

        /// <summary>
        /// 写入卡号
        /// </summary>
        /// <param name="cardId">需写入的卡号</param>
        /// <returns>如果成功返回true</returns>
        public bool SetCardId(string cardId)
        {
            return false;
        }

        public string GetCardPass()
        {
            return string.Empty;
        }

        public void SetCardPass(string cardId, string password)
        {
        }

        public decimal GetCardAmt()
        {
            return 0;
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
        }

        /// <summary>
        /// 将卡重新初始化
        /// </summary>
        /// <param name="cardId">清空的卡号</param>
        public void BlankOut(string cardId)
        {
        }

        #endregion

        #region 工具函数
        /// <summary>
        /// Builds a string of count spaces for pre-sizing buffers; a count of 0 gives an empty
        /// string.
        /// </summary>
        private string Space(int count)
        {
            string tmpVal = "";
            for (int nIdx = 0; nIdx < count; nIdx++)
            {
                tmpVal = tmpVal + " ";
            }
            return tmpVal;
        }

        /// <summary>
        /// Verifies the 4428 security code on an open handle, choosing the code by comparing the
        /// newicsystem value exactly with "1", with no trimming. The old scheme passes as soon as
        /// csc_4428 accepts the code. The new scheme also needs the 7-character read at offset 128
        /// to succeed, then reads the remaining try counter. A count of 3 or more passes; fewer
        /// asks the user, and any answer but No continues. Check and read failures are collected in
        /// err and shown once at the end, while declining the prompt returns false without a
        /// message.
        /// </summary>
        public bool Check_ICRW_Pass(Int32 ai_icdev)
        {
            string newIcSystem;
            string err = string.Empty;
            int readCount = 0;
            StringBuilder sbPass = new StringBuilder(Space(10));
            StringBuilder sbHex = new StringBuilder(Space(10));
            StringBuilder sbFlag = new StringBuilder(Space(7));

            newIcSystem = GFunc.GetSysValue(GFunc.SysType, "newicsystem");
            if (newIcSystem != "1")
            {
                sbPass = new StringBuilder("FFFF");
                sbHex.Remove(0, sbHex.Length);

                // asc_hex converts the code text into sbHex, whose text is then passed to csc_4428
                // as default-code-page bytes with length 2.
                asc_hex(sbPass, sbHex, 2);
                Byte[] bt = System.Text.Encoding.Default.GetBytes(sbHex.ToString());

                if (csc_4428(ai_icdev, 2, bt) != 0)
                {
                    err = "密码校验失败! 非法卡!";
                }
                else
                {
                    return true;
                }
            }
            else
            {
                sbPass = new StringBuilder("3624");
                sbHex.Remove(0, sbHex.Length);

                asc_hex(sbPass, sbHex, 2);
                Byte[] bt = System.Text.Encoding.Default.GetBytes(sbHex.ToString());

                if (csc_4428(ai_icdev, 2, bt) != 0)
                {
                    err = "密码校验失败! 非法卡!";
                }
                else
                {
                    if (srd_4428(ai_icdev, 128, 7, sbFlag) != 0)
                    {
                        err = "读卡数据失败! 不能写卡!";
                    }
                    else
                    {
                        rsct_4428(ai_icdev, out readCount);
                        if (readCount >= 3)
                            return true;
                        else
                        {
                            if (MsgBox.Show("你的IC卡操作密码尝试次数只有" + readCount + "次,少于正常的3次。可能是在其它设备上被错误读写。多次尝试不正确的密码可能导致IC卡报废。是否继续？",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                                return true;
                        }
                    }
                }
            }
            if (err.Length > 0)
                MsgBox.Show(err);

            return false;
        }

        #endregion

    }
}
