/*
 * Drives an SLE4442 or SLE4428 memory card through sure32wc.dll to read a member ID. The reader is
 * opened by init_com, then sele_card with the stored type code, then power_on. Init closes the
 * port again in its finally block, while anto_Init leaves it open and powered for a following
 * read. GetCardId takes the port from the local ini file and opens it with anto_Init. It then
 * checks the card's security code with CheckIcrwPassSure, which can hand an older card to
 * ConvertIcrwPassSure. Finally it reads the ID, decodes it with DdecryptWord and powers off.
 * _handCardType is set during initialization and picks the code and length for each verification.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 32位神旗SLE系列感应卡读写器操作类
    /// </summary>
    public partial class RW_SURE_32WC : IReadWriter
    {

        #region DLL函数声明
        // 以下这些DLL函数名称必须与C中的不允许修改
        [DllImport("sure32wc.dll")]
        public static extern Int32 init_com(Int32 comport);

        [DllImport("sure32wc.dll")]
        public static extern Int32 close_com();

        [DllImport("sure32wc.dll")]
        public static extern Int32 power_on();

        [DllImport("sure32wc.dll")]
        public static extern Int32 power_off();

        [DllImport("sure32wc.dll")]
        public static extern Int32 sele_card(Int32 card_type);

        [DllImport("sure32wc.dll")]
        public static extern Int32 inquire(ref string buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 rd_str(Int32 zone, Int32 pos, Int32 length, StringBuilder buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 wr_str(Int32 zone, Int32 pos, Int32 length, ref string buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 rd_asc(Int32 zone, Int32 pos, Int32 length, ref string buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 wr_asc(Int32 zone, Int32 pos, Int32 length, ref string buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 chk_sc(Int32 zone, Int32 length, StringBuilder buff);

        [DllImport("sure32wc.dll")]
        public static extern Int32 wr_sc(ref string buff);
        #endregion

        // 32位读卡器句柄
        private Int32 _portNum = -1;
        /// <summary>
        /// Card type code sent to sele_card and switched on when choosing a verification code: 42
        /// for "SLE4442", 43 for "SLE4428"; any other name leaves the previous value, which is 0
        /// before the first match.
        /// </summary>
        private Int32 _handCardType;

        #region IReadWriter 成员

        /// <summary>
        /// 初始化读写卡设备
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void Init(string port, int baudrate, string cardType)
        {
            // Opens the reader once to check the configured port and card. Each step treats a
            // non-zero result as failure, shows a message, closes the port and returns without
            // throwing. The finally block also closes the port whenever res is non-negative, so a
            // successful call leaves it closed.
            Int32 res = 0;
            switch (cardType)
            {
                case "SLE4442":
                    this._handCardType = 42;
                    break;
                case "SLE4428":
                    this._handCardType = 43;
                    break;
            }
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                // The digits after the first three characters name the port, made zero-based for
                // init_com, e.g. "COM3" gives 3 - 1 = 2. A missing or non-numeric suffix makes
                // Int32.Parse throw; the catch logs it and rethrows.
                _portNum = Int32.Parse(port.Substring(3)) - 1;

                res = init_com(_portNum);
                if (res != 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    close_com();
                    return;
                }

                // The card type is selected on the open port before power is applied.
                res = sele_card(_handCardType);
                if (res != 0)
                {
                    MsgBox.Show("设置卡类型失败!");
                    close_com();
                    return;
                }

                //打开电源
                res = power_on();
                if (res != 0)
                {
                    MsgBox.Show("上电操作失败!");
                    close_com();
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
                if (res >= 0)
                {
                    close_com();
                }
            }
        }

        /// <summary>
        /// 初始化读写卡设备(供自动操作的方式)
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baudrate"></param>
        public void anto_Init(string port, int baudrate, string cardType)
        {
            // Runs the same steps as Init, but its finally block closes nothing, so on success the
            // port stays open and powered. GetCardId relies on this and must end with exit_Ic, or
            // with power_off and close_com.
            Int32 res = 0;
            switch (cardType)
            {
                case "SLE4442":
                    this._handCardType = 42;
                    break;
                case "SLE4428":
                    this._handCardType = 43;
                    break;
            }
            try
            {
                if (string.IsNullOrEmpty(port) || port.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                {
                    MsgBox.Show("请先设置读卡器的接口数据!");
                    return;
                }

                _portNum = Int32.Parse(port.Substring(3)) - 1;

                res = init_com(_portNum);
                if (res != 0)
                {
                    MsgBox.Show("初始化读卡器接口失败!");
                    close_com();
                    return;
                }

                res = sele_card(_handCardType);
                if (res != 0)
                {
                    MsgBox.Show("设置卡类型失败!");
                    close_com();
                    return;
                }

                //打开电源
                res = power_on();
                if (res != 0)
                {
                    MsgBox.Show("上电操作失败!");
                    close_com();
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
            }
        }

        /// <summary>
        /// 退出读写卡设备
        /// </summary>
        public void exit_Ic()
        {
            // Undoes the open steps in reverse order: power off first, then release the port.
            power_off();
            close_com();
        }

        /// <summary>
        /// Verifies the card's security code before reading. The scheme comes from the newicsystem
        /// value: anything other than "1" after trimming uses the FF code. "1" requires the marker
        /// that ConvertIcrwPassSure writes, plus the second code. Failures return false, in most
        /// cases after a message.
        /// </summary>
        public bool CheckIcrwPassSure()
        {
            string password = "";
            password.PadRight(10);

            int length = 0, res = 0;
            // A non-empty convertdate changes how both marked and unmarked cards are handled in
            // the new-system branch.
            string convertDate = GFunc.GetSysValue(GFunc.SysType, "convertdate");

            string newIcSystem = GFunc.GetSysValue(GFunc.SysType, "newicsystem");
            if (string.IsNullOrEmpty(newIcSystem) || newIcSystem.Trim() != "1")
            {
                // Code and length per type: six characters with length 3 for 42, four characters
                // with length 2 for 43. Any other type keeps an empty code and length 0.
                switch (this._handCardType)
                {
                    case 42:
                        password = "FFFFFF";
                        length = 3;
                        break;
                    case 43:
                        password = "FFFF";
                        length = 2;
                        break;
                }
                StringBuilder sbPassSure = new StringBuilder(password);
                // Zone 0 is checked here, and any non-zero result rejects the card.
                res = chk_sc(0, length, sbPassSure);
                if (res != 0)
                {
                    MsgBox.Show("密码校验失败FF!");
                    return false;
                }
                return true;
            }
            else
            {
                string flag = new string(' ', 7);
                StringBuilder sbFlag = new StringBuilder(flag);
                // Reads 7 characters from zone 1 at position 128, where ConvertIcrwPassSure writes
                // its marker. Only a negative result counts as a read failure.
                res = rd_str(1, 128, 7, sbFlag);
                if (res < 0)
                {
                    MsgBox.Show("读卡数据失败!不能写卡!");
                    return false;
                }

                // Entered when the marker is missing or convertdate is set. With convertdate
                // empty, the user may choose to convert, and the conversion result is returned
                // directly. With convertdate set, the card is refused even if it carries the
                // marker.
                if (string.IsNullOrEmpty(sbFlag.ToString()) || sbFlag.ToString().Trim() != "CYDEVO"
                    || !string.IsNullOrEmpty(convertDate))
                {
                    if (string.IsNullOrEmpty(convertDate))
                    {
                        if (MsgBox.ShowYesNo("你的IC卡是新卡或是老版本系统发放的，如是老卡请确认是否将其转为当前系统发放的卡？"
                        + "\n注意：一经转换将不能再在原系统中使用，否则可能导致IC卡报废。\n是否继续？") == DialogResult.Yes)
                        {
                            if (ConvertIcrwPassSure())
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        MsgBox.Show("非本系统所发卡!");
                        return false;
                    }
                }

                switch (this._handCardType)
                {
                    case 42:
                        password = "362438";
                        length = 3;
                        break;
                    case 43:
                        password = "3624";
                        length = 2;
                        break;
                }

                StringBuilder sbPass = new StringBuilder(password);
                res = chk_sc(0, length, sbPass);
                // Only a negative result fails this check, while the FF branch above rejects any
                // non-zero result.
                if (res < 0)
                {
                    MsgBox.Show("密码校验失败36!");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Converts a card to the marked scheme. It reads zone 1, verifies the card against the FF
        /// code, writes the second code according to card type, then writes the marker at zone 1
        /// position 128. Returns true only when every step succeeds; an exception inside the try is
        /// shown and becomes false.
        /// </summary>
        private bool ConvertIcrwPassSure()
        {
            string password, flag;
            int length = 0, res = 0;
            flag = "        ";
            password = new string(' ', 7);
            StringBuilder sbFlag = new StringBuilder(password);
            byte zoneFlag = Convert.ToByte(' ');
            byte posFlag = Convert.ToByte(' ');
            byte lengthFlag = Convert.ToByte(' ');
            byte[] dataOffFlag = { Convert.ToByte(' '), Convert.ToByte(' '), Convert.ToByte(' '), Convert.ToByte(' '), Convert.ToByte(' ') };
            res = rd_str(1, 128, 7, sbFlag);

            if (res < 0)
            {
                MsgBox.Show("读卡数据失败!不能写卡!");
                return false;
            }

            if (!string.IsNullOrEmpty(password) && password.Trim() == "CYDEVO")
            { //卡已经被转换过
                return false; ;
            }
            password = new string(' ', 7);
            res = rd_str(1, 32, 7, sbFlag);
            if (res < 0)
            {
                MsgBox.Show("读卡数据失败!不能写卡!");
                return false;
            }

            if (password == "FFFFFFFFFFFFFF" || password == "CYDEVO")
            {
                MsgBox.Show("空卡不能转换，请换卡！");
                return false;
            }


            switch (this._handCardType)
            {
                case 42:
                    flag = "FFFFFF";
                    length = 3;
                    break;
                case 43:
                    flag = "FFFF";
                    length = 2;
                    break;
            }
            try
            {
                StringBuilder sbFlag2 = new StringBuilder(flag);
                // A negative result stops the conversion before anything is written.
                res = chk_sc(0, length, sbFlag2);
                if (res < 0)
                {
                    MsgBox.Show("密码校验失败!");
                    return false;
                }

                switch (this._handCardType)
                {
                    // Type 42 replaces the code with wr_sc. Type 43 writes it with wr_asc at zone
                    // 0, position 1022, length 2, then reads it back; it is accepted only when the
                    // trimmed read-back equals the written text.
                    case 42:
                        flag = "362438";
                        if (wr_sc(ref flag) < 0)
                        {
                            MsgBox.Show("0 写卡失败！");
                            return false;
                        }
                        break;
                    case 43:
                        flag = "3624";
                        if (wr_asc(0, 1022, 2, ref flag) >= 0)
                        {
                            password = "          ";
                            if (rd_asc(0, 1022, 2, ref password) >= 0)
                            {
                                if (password.Trim() != flag)
                                {
                                    MsgBox.Show("0 写卡失败！");
                                    return false;
                                }
                            }
                            else
                            {
                                MsgBox.Show("1 写卡失败！");
                                return false;
                            }
                        }
                        else
                        {
                            MsgBox.Show("2 写卡失败！");
                            return false;
                        }
                        break;
                    default:
                        MsgBox.Show("卡类型不正确！");
                        return false;
                }

                // The marker goes where CheckIcrwPassSure reads it. If this write fails, the card
                // already holds the new code but no marker, so a later check sends it back into
                // conversion.
                password = "CYDEVO";
                if (wr_str(1, 128, 7, ref password) < 0)
                {
                    MsgBox.Show("写卡密码成功，但写标志位失败！");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show("错误！" + ex.Message);
                return false;
            }
        }
  
        /// <summary>
        /// Decodes the stored ID. Each character of the trimmed input at index i is shifted by 2 *
        /// ((length - (i + 1)) - 2), then the result is reversed. For "ABCD" the shifts are 2, 0,
        /// -2 and -4, giving "?BEH", which reverses to "HEB?".
        /// </summary>
        private string DdecryptWord(string sourceWord)
        {
            string newPassword = string.Empty;
            int length = 0;

            char[] passChar = sourceWord.Trim().ToCharArray();
            length = passChar.Length;
            for (int i = 0; i < length; i++)
            {
                newPassword = newPassword + (char)(passChar[i] - 2 * ((length - (i + 1)) - 2));
            }
            StringBuilder sbTemp = new StringBuilder(newPassword.Length);
            for (int i = newPassword.Length - 1; i >= 0; i--)
            {
                sbTemp.Append(newPassword[i]);
            }
            newPassword = sbTemp.ToString();
            return newPassword;
        }

        /// <summary>
        /// 读取卡号
        /// </summary>
        /// <returns></returns>
        public string GetCardId()
        {
            // The port name comes from the local ini file under vip and vip_com. The default is
            // "NONE", which anto_Init refuses with a message.
            SpContext gbl = SpContext.GetMcContext();
            string portNum = string.Empty;
            portNum = GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", gbl.Gparam.IniFilePath).ToUpper();
            portNum = portNum.ToUpper();
            this.anto_Init(portNum, 9600, GVip.VipIcCardType);

            string flag = "";
            string rData = "";
            StringBuilder sbData = new StringBuilder(flag, 33);


            // Each early return powers off and closes the port itself, because anto_Init left it
            // open.
            if (!this.CheckIcrwPassSure()) { 
                power_off();
                close_com();
                return "";
            }

            // The ID takes 32 characters at zone 1 position 32, and any non-zero result counts as
            // failure.
            if (rd_str(1, 32, 32, sbData) != 0)
            {
                MsgBox.Show("读卡号失败!不能读卡!");

                power_off();
                close_com();
                return "";
            }


            rData = sbData.ToString();

            // Padding to 32 keeps Substring(0, 32) from throwing when fewer characters came back.
            // DdecryptWord trims first, so the padding never reaches the decoding.
            rData = this.DdecryptWord(rData.PadRight(32).Substring(0, 32));

            if (!string.IsNullOrEmpty(rData))
            {
                rData = rData.Trim();
                // Longer IDs keep only their first 20 characters, e.g. a 25-character result keeps
                // indexes 0 to 19, and are trimmed again.
                if (rData.Length > 20)
                {
                    rData = rData.Substring(0, 20).Trim();
                }
            }
            // Releases the reader that anto_Init opened.
            this.exit_Ic();
            return rData;
        }

        /// <summary>
        /// 写入卡号
        /// </summary>
        /// <param name="cardId">需写入的卡号</param>
        /// <returns>如果成功返回true</returns>
        public bool SetCardId(string cardId)
        {
            // Returns false without touching the card.
            return false;
        }

        public decimal GetCardAmt()
        {
            // Returns 0 without reading the card.
            return 0;
        }

        public void SetCardAmt(string cardId, decimal amount)
        {
        }
        #endregion
    }
}
