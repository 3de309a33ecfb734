/*
 * Shared static helpers for the VIP module. Text ciphers include managed DES, a native des3
 * library, a character-shift scheme used for card amounts, and LockFunc delegates for phone and
 * amount values. There are also forwarding wrappers around GReader for card work, and parameter
 * reads that use GCommonBll in server mode or GLocalDBBll over context.sqliteHelp otherwise. Last
 * come file helpers under the startup folder, display-width helpers for mixed ASCII and non-ASCII
 * text, and an INI wrapper over the Win32 profile functions. Shared state is _desKey plus the
 * LockFunc delegates, which must be assigned before the phone, 2020 and data helpers are called.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Media;
using System.Security.Cryptography;
using System.IO;
using System.Text.RegularExpressions;

namespace PubVIP
{
    /// <summary>
    /// 公共函数类
    /// </summary>
    public static class GFunc
    {
        #region 调用com函数
        //加密电话
        [DllImport("IssO2O.dll", CharSet = CharSet.Ansi)]
        private static extern int of_encryptphoneno(string lpszServer, string dbName, string source, System.Text.StringBuilder sbBuffer, int size);
        //加密API
        [DllImport("des.dll")]
        internal static extern int des3Encrypt(string as_src, string as_key, byte[] bEncBytes, int ai_size);

        /// <summary>
        /// Counterpart of des3Encrypt; StrDecrypt passes it the same key and a 255-byte output
        /// buffer.
        /// </summary>
        [DllImport("des.dll")]
        internal static extern int des3Decrypt(string as_enc, string as_key, byte[] bDecBytes, int ai_size);
        #endregion
        #region 声名一个模块级的可重写的字节数组静态变量，用于加密
        /// <summary>
        /// Key given to both native des3 calls by StrEncrypt and StrDecrypt.
        /// </summary>
        private static string _desKey = "DESKEY00";
        #endregion
        #region 常量
        internal static string AppId = "PubVIP";
        internal static string SysType = "VIPTYPE";
        #endregion
        #region 备消息

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wparam, int lparam);
        #endregion
        #region 用来指定置顶设置备次击的区域大小 SIZE――LCD 大小设定 (320,240) NONE――不自动调整
        [DllImport("user32.dll")]
        internal static extern int SetWindowPos(IntPtr hWnd, int hWndlnsertAfter, int X, int Y, int cx, int cy, UInt32 Flags);
        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static string DESEncrypt(string originalValue, string key)
        {
            try
            {
                // The IV is built from the same padded text as the key, so both are its first
                // eight characters: key "ab" gives "ab123456" for each. A longer key is cut to
                // eight characters, and a null key becomes "12345678".
                key += "12345678";
                string _iv = key + "12345678";
                key = key.Substring(0, 8);
                _iv = _iv.Substring(0, 8);
                SymmetricAlgorithm RightCSP = new DESCryptoServiceProvider();
                // DES needs exactly 8 key bytes. If the eight characters encode to more UTF-8
                // bytes, the assignment throws and the method returns an empty string.
                RightCSP.Key = Encoding.UTF8.GetBytes(key);
                RightCSP.IV =  Encoding.UTF8.GetBytes(_iv);
                ICryptoTransform aa = RightCSP.CreateEncryptor();
               
                byte[] dataByteArray = Encoding.UTF8.GetBytes(originalValue);//转化为UTF-8
                MemoryStream memStream = new MemoryStream();
                // FlushFinalBlock writes the padded last block, so memStream is read only after it
                // and the whole ciphertext is returned as Base64.
                CryptoStream cStream = new CryptoStream(memStream, aa, CryptoStreamMode.Write);
                cStream.Write(dataByteArray, 0, dataByteArray.Length);
                cStream.FlushFinalBlock();
                cStream.Close();
                return Convert.ToBase64String(memStream.ToArray());
            }
            catch
            {
            }
            // Any failure, including a null input, ends here as an empty string rather than an
            // exception.
            return "";
        }

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static string DESDecrypt(string encryptedValue, string key)
        {
            // Empty or null input returns empty without creating the provider.
            if (string.IsNullOrEmpty(encryptedValue))
            {
                return "";
            }
            try
            {
                // Uses the same key and IV derivation as DESEncrypt, which a round trip requires.
                key += "12345678";
                string _iv = key + "12345678";
                key = key.Substring(0, 8);
                _iv = _iv.Substring(0, 8);
                SymmetricAlgorithm RightCSP = new DESCryptoServiceProvider();
                RightCSP.Key = Encoding.UTF8.GetBytes(key);
                RightCSP.IV =  Encoding.UTF8.GetBytes(_iv);

                ICryptoTransform aa = RightCSP.CreateDecryptor();
                // Text that is not valid Base64, or that decrypts with bad padding, throws here or
                // at FlushFinalBlock and ends as an empty string.
                byte[] DecryptInputByteArray = Convert.FromBase64String(encryptedValue);
                MemoryStream memStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(memStream, aa, CryptoStreamMode.Write);
                cStream.Write(DecryptInputByteArray, 0, DecryptInputByteArray.Length);
                cStream.FlushFinalBlock();
                cStream.Close();                  //解密转换成UTF8编码   
                return Encoding.UTF8.GetString(memStream.ToArray());

            }
            catch
            {

            }
            return "";
        }
        #endregion
        /// <summary>
        /// Runs des3Encrypt with _desKey into a 255-byte buffer, decodes it with Encoding.Default
        /// and drops the trailing NUL bytes left in the buffer. A failing call, such as one with
        /// des.dll absent, is logged and gives an empty string.
        /// </summary>
        public static string StrEncrypt(string src)
        {
            int ai_size = (255);
            byte[] bData = new byte[255];
            try
            {
                des3Encrypt(src, _desKey, bData, ai_size);

                string dz = Encoding.Default.GetString(bData);
                return dz.TrimEnd(new char[] { '\0' });
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
            return "";
        }

        /// <summary>
        /// Mirror of StrEncrypt through des3Decrypt, with the same key, buffer size, decoding and
        /// NUL trimming.
        /// </summary>
        internal static string StrDecrypt(string enc)
        {
            int ai_size = (255);
            byte[] bDecBytes = new byte[255];
            try
            {
                des3Decrypt(enc, _desKey, bDecBytes, ai_size);
                string dz = System.Text.Encoding.Default.GetString(bDecBytes);
                //转为.net 格式
                return dz.TrimEnd(new char[] { '\0' });

            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
            return "";
        }
        /// <summary>
        /// 简单加密算法
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string Encrypt(string source)
        {
            // A null source throws here, and empty text returns empty.
            if (source.Length == 0)
            {
                return "";
            }
            char[] sArr = source.ToCharArray();
            int i;
            // Step one reverses the characters: only indexes in the first half swap with their
            // mirror, so each pair swaps exactly once.
            for (i = 0; i < sArr.Length; i++)
            {
                if (i <= sArr.Length / 2 - 1)
                {
                    char c = sArr[i];
                    sArr[i] = sArr[sArr.Length - 1 - i];
                    sArr[sArr.Length - 1 - i] = c;
                }
            }
            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < sArr.Length; x++)
            {
                // Step two shifts each code by (length - x - 3) * 2, which depends only on length
                // and position. Example "123": reversed to "321", shifts of 0, -2 and -4 give
                // "30-". A code pushed below 0 or above 65535 makes Convert.ToChar throw, and
                // Convert.ToInt16 throws for characters above 32767.
                char tC = Convert.ToChar(Convert.ToInt16(sArr[x]) + (sArr.Length - (x + 1) - 2) * 2);
                sb.Append(tC);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 简单解密算法
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string Decrypt(string source)
        {
            // Undoes Encrypt in reverse order, removing the position shifts first and then
            // reversing. Example "30-": shifts of 0, +2 and +4 give "321", which reverses to
            // "123".
            if (source.Length == 0)
            {
                return "";
            }
            char[] sArr = source.ToCharArray();
            int aLen = sArr.Length;
            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < aLen; x++)
            {
                char tC = Convert.ToChar(Convert.ToInt16(sArr[x]) - (aLen - (x + 1) - 2) * 2);
                sb.Append(tC);
            }
            sArr = sb.ToString().ToCharArray();
            for (int i = 0; i < sArr.Length; i++)
            {
                if (i <= sArr.Length / 2 - 1)
                {
                    char c = sArr[i];
                    sArr[i] = sArr[sArr.Length - 1 - i];
                    sArr[sArr.Length - 1 - i] = c;
                }
            }
            return new string(sArr);
        }



        internal static string StrEncryptPhone(string phone)
        {
            SpContext context = SpContext.GetMcContext();
            
            // Blank input returns empty before the delegate is checked. Any other input needs
            // LockFunc.delegateEncryptPhone assigned, or NotImplementedException is thrown.
            if (string.IsNullOrWhiteSpace(phone))
            {
                return "";
            }

            if (LockFunc.delegateEncryptPhone == null)
            {
                throw new NotImplementedException("delegateEncryptPhone is null");
            }
            return LockFunc.delegateEncryptPhone(phone);
        }

        internal static string StrDeccryptPhone(string phone)
        {

            SpContext context = SpContext.GetMcContext();
            // Same pattern as StrEncryptPhone, through LockFunc.delegateDecryptPhone.
            if (string.IsNullOrWhiteSpace(phone))
            {
                return "";
            }
           
            if (LockFunc.delegateDecryptPhone == null)
            {
                throw new NotImplementedException("delegateDecryptPhone is null");
            }
            return LockFunc.delegateDecryptPhone(phone);
        }

        /// <summary>
        /// 2020加密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string StrEncrypt2020(string source)
        {

           

            // Input for which SISString.TryDec yields 0 encrypts to an empty string.
            if (SISString.TryDec(source) == 0)
                {
                    return "";
                }
            source = source.Trim();
            int x = 0;
            // A single digit is widened to two decimals before encryption, so "5" becomes "5.00";
            // longer text is only trimmed.
            if (source.Length == 1 && int.TryParse(source, out x))
            {
                source = x.ToString("F2");
            }
            
            SpContext context = SpContext.GetMcContext();
            if (LockFunc.delegateEncrypt2020== null)
            {
                throw new NotImplementedException("delegateEncrypt2020 is null");
            }
            return LockFunc.delegateEncrypt2020(source);
        }

        /// <summary>
        /// 2020解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string StrDeccrypt2020(string source)
        {
      

            SpContext context = SpContext.GetMcContext();

            // Blank input decrypts to "0.00" rather than to empty.
            if (string.IsNullOrWhiteSpace(source))
            {
                return "0.00";
            }
           

            if (LockFunc.delegateDecrypt2020 == null)
            {
                throw new NotImplementedException("delegateDecrypt2020 is null");
            }
            return LockFunc.delegateDecrypt2020(source);
        }

        /// <summary>
        /// 2019加密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string StrEncrypt2019(string  source)
        {
            SpContext.GetMcContext();
            return "";
        }

        /// <summary>
        /// 2019解密
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        internal static string StrDeccrypt2019(string source)
        {
            SpContext.GetMcContext();
            return "";
        }
        /// <summary>
        /// 客户生成独立解密密钥
        /// </summary>
        /// <param name="flowNo"></param>
        /// <param name="operDate"></param>
        /// <param name="amt"></param>
        /// <returns></returns>
        internal static string StrDataDeccrypt(string flowNo,string operDate,decimal amt)
        {
            // Passes the three values to LockFunc.delegateDataEncrypt and returns its text; throws
            // NotImplementedException when the delegate is unset.
            if (LockFunc.delegateDataEncrypt == null)
            {
                throw new NotImplementedException("delegateDataEncrypt is null");
            }
            return LockFunc.delegateDataEncrypt(flowNo,operDate,amt);
        }

        /// <summary>
        /// 获取卡ID
        /// </summary>
        /// <returns></returns>
        internal static string GetCardID(bool blankCard = false)
        {
            // This and the card wrappers below only forward to GReader, which shows messages and
            // turns reader exceptions into return values.
            return GReader.GetCardID(blankCard);
        }

        internal static bool SetCardId(string vipNo)
        {
            return GReader.SetCardId(vipNo);
        }
        /// <summary>
        /// 读取卡内金额
        /// </summary>
        /// <returns></returns>
        internal static decimal GetCardAmt()
        {
            return GReader.GetCardAmt();
        }
        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="amount"></param>
        internal static void SetCardAmt(string cardId, decimal amount)
        {
            GReader.SetCardAmt(cardId, amount);
        }
        internal static string ReplaceFix(string cardId)
        {
            // Prefix and postfix are compared after trimming and only when non-empty, and at most
            // one of each is removed, prefix first. With prefix "VIP" and postfix "X", "VIP123X"
            // becomes "123".
            if (SISString.TryStr(GVip.VipNoPrefix).Trim() != string.Empty && cardId.StartsWith(SISString.TryStr(GVip.VipNoPrefix).Trim()))
            {
                //去除前缀
                cardId = cardId.Substring(SISString.TryStr(GVip.VipNoPrefix).Trim().Length);
            }
            if (SISString.TryStr(GVip.VipNoPostfix).Trim() != string.Empty && cardId.EndsWith(SISString.TryStr(GVip.VipNoPostfix).Trim()))
            {
                //去除后缀
                cardId = cardId.Substring(0, cardId.Length - SISString.TryStr(GVip.VipNoPostfix).Trim().Length);
            }
            return cardId;
        }
        /// <summary>
        /// 检查是否刷卡
        /// </summary>
        /// <returns></returns>
        internal static string MsgCheck()
        {
            // Maps GReader.MsgCheck to string codes: "-1" when there is no reader or the user
            // cancels, empty otherwise.
            if (GReader.MsgCheck() == false)
                return "-1";
            return "";
        }
        /// <summary>
        /// 校验器读取SPOS_SysParm表的参数
        /// </summary>
        /// <param name="sysType">类型</param>
        /// <param name="sysValue">键值</param>
        /// <returns>键值对应的字符串值</returns>
        internal static string GetSysValue(string sysType, string sysValue)
        {
            PubVIP.SpContext context = PubVIP.SpContext.GetMcContext();
            // Server mode reads through GCommonBll; local mode builds a new GLocalDBBll over the
            // context's sqliteHelp on each call.
            if (context.Gparam.IsConnectServer)
            {
                return GCommonBll.GetSysParm(sysType, sysValue);
            }
            else
            {

                GLocalDBBll locGcom = new GLocalDBBll(context.sqliteHelp);
                return locGcom.GetSysParm(sysType, sysValue);

            }
        }
        /// <summary>
        /// 校验器读取SPOS_LocSysParm表的参数
        /// </summary>
        /// <param name="branchNo">机构编码</param>
        /// <param name="sysId">键值</param>
        /// <returns>键值对应的字符串值</returns>
        internal static string GetLocalSysValue(string branchNo, string sysId)
        {
            PubVIP.SpContext context = PubVIP.SpContext.GetMcContext();
            if (context.Gparam.IsConnectServer)
            {
                return GCommonBll.GetLocalSysValue(branchNo, sysId);
            }
            else
            {
                // In local mode no lookup happens and an empty string is returned.
                return "";
            }
        }
        /// <summary>
        /// 更新SPOS_LocSysParm表的参数
        /// </summary>
        internal static bool SetLocalSysValue(string branchNo, string sysId, string value)
        {
            PubVIP.SpContext context = PubVIP.SpContext.GetMcContext();
            if (context.Gparam.IsConnectServer)
            {
                return GCommonBll.SetLocalSysValue(branchNo, sysId, value);
            }
            else
            {
                // In local mode nothing is stored, yet true is returned, so callers see success.
                return true;
            }
        }

        /// <summary>
        /// 处理文件数据
        /// </summary>
        /// <param name="type">字符串数据</param>
        internal static string SetFileProcess(string type, string data)
        {
            // Files go in a PubVipData folder under the startup path, named after the trimmed
            // type, and the folder is created on first use. The file is overwritten rather than
            // appended, and write errors propagate to the caller.
            string startUpPath = Application.StartupPath + "\\PubVipData";
            string fileName = startUpPath + "\\" + type.Trim() + ".txt";
            if (!Directory.Exists(startUpPath))
            {
                Directory.CreateDirectory(startUpPath);
            }
            System.IO.StreamWriter sr = new System.IO.StreamWriter(fileName, false);
            sr.Write(data);
            sr.Close();
            sr.Dispose();
            return fileName;
        }

        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static string FileToString(string type)
        {
            string startUpPath = Application.StartupPath + "\\PubVipData";
            string fileName = startUpPath + "\\" + type.Trim() + ".txt";
            string result = "";
            try
            {
                string str;
                using (System.IO.StreamReader sr1 = new System.IO.StreamReader(fileName))
                {
                    // Lines are joined with their line breaks removed; a missing or unreadable
                    // file is logged and gives an empty string.
                    while ((str = sr1.ReadLine()) != null)
                    {
                        result += str;
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
            return result;
        }



        internal static decimal GetVipAcc(string vipNo, string colum)
        {

            GVipAccBll gVipAccBll = new GVipAccBll();
            decimal integral = gVipAccBll.GetVipAccIntegral(vipNo, colum);

            return integral;
        }

        internal static bool CheckPhone(string value)
        {

            if (string.IsNullOrWhiteSpace(value))
            {
                return false;

            }
        
            // Accepts exactly 11 digits: a 1, then a digit from 2 to 9, then nine more digits.
            // Null or blank input returns false before matching.
            string exp ="^(1(2|3|4|5|6|7|8|9)[0-9])\\d{8}$";

            Regex reg = new Regex(exp);//判断电话号码  
            return reg.IsMatch(value);
        }
        public static Int32 StrLength(string inputString)
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            Int32 tempLen = 0;
            // ASCIIEncoding turns each non-ASCII character into '?' (63), which counts as 2
            // display units, while every other byte counts 1. Example: "ab中" gives 4. A literal
            // '?' also counts 2.
            byte[] s = ascii.GetBytes(inputString);
            foreach (byte b in s)
            {
                if (b == 63)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen += 1;
                }
            }
            return tempLen;
        }
        //上边的是计算字符串的长度
        public static string ClipString(string inputString, Int32 len)
        {
            // An odd limit is lowered by one and allows an ellipsis; an even limit never gets one.
            bool isShowFix = false;
            if (len % 2 == 1)
            {
                isShowFix = true;
                len--;
            }
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            Int32 tempLen = 0;
            string tempString = "";
            byte[] s = ascii.GetBytes(inputString);
            // Each character is appended before the width check, so the result can run one or two
            // units past the limit. Example: len 5 becomes 4, and "abcdef" stops after "e" at
            // width 5. Because the input has more than 4 bytes, the result is "abcde…".
            for (int i = 0; i < s.Length; i++)
            {
                if ((Int32)s[i] == 63)
                {
                    tempLen += 2;
                }
                else
                {
                    tempLen += 1;
                }
                try
                {
                    tempString += inputString.Substring(i, 1);
                }
                catch
                {
                    break;
                }
                if (tempLen > len)
                    break;

            }
            // The ellipsis test uses the byte length of the whole input under Encoding.Default,
            // not the width counted in the loop.
            byte[] mybyte = System.Text.Encoding.Default.GetBytes(inputString);
            if (isShowFix && mybyte.Length > len)
                tempString += "…";
            return tempString;
        }



        #region Ini文件操作
        /// <summary>
        /// Thin wrappers over the Win32 profile functions for reading and writing INI files.
        /// </summary>
        internal static class SIIniFile
        {
            /// <summary>
            /// 保存本地设置类
            /// </summary>
            [DllImport("kernel32")]
            private static extern long WritePrivateProfileString(string strSection, string strKey, string strVal, string strFilePath);

            [DllImport("kernel32")]
            private static extern int GetPrivateProfileString(string strSection, string strKey, string strDef, StringBuilder retVal, int iSize, string strfilePath);
            ///// <summary>
            ///// 本地服务器配置
            ///// </summary>
            ///// <param name="section">要写入的区段</param>
            ///// <param name="key">要写入的键值</param>
            ///// <param name="value">要写入的值</param>
            ///// <returns>>0表示成功,小于表示失败</returns>
            internal static long SetLocalSysParam(string section, string key, string value, string filePath)
            {
                return WritePrivateProfileString(section, key, value, filePath);

            }


            /// <summary>
            /// Reads into a 32767-character buffer; when the section or key is absent, the Win32
            /// call returns def.
            /// </summary>
            internal static string GetLocalSysParam(string section, string key, string def, string filePath)
            {
                try
                {
                    StringBuilder temp = new StringBuilder(32767);
                    GetPrivateProfileString(section, key, def, temp, 32767, filePath);
                    return temp.ToString();
                }
                catch (Exception er)
                {
                    throw er;
                }
            }
        }
        #endregion
    }
}
