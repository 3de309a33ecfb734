/*
 * Static helpers that turn loosely typed values, such as database cells that may be null or
 * DBNull, into trimmed strings, numbers and dates. They also cut strings by byte width, extract
 * text between markers, map full-width characters to half-width and build EAN check digits.
 * TryInt, TryShort and TryLong share one pattern: empty input gives the default, ￥ and $ are
 * stripped, decimals are truncated toward zero, and failed parses give the default. MakePluEAN13
 * builds on TryStr, TryInt and Right.
 */
using System;
using System.Linq;
using System.Text;

namespace PubVIP
{
    /// <summary>
    /// String基础类.
    /// </summary>
    internal static class SISString
    {
        /// <summary>
        /// 空转换.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Str2Str(string str)
        {
            // Null and empty give an empty string; anything else is trimmed.
            string convstr = str;
            if (string.IsNullOrEmpty(convstr))
                return "";
            else
                return convstr.Trim();
        }
        /// <summary>
        /// 空 转 "".
        /// </summary>
        /// <param name="value">值.</param>
        /// <returns>值.</returns>
        public static string TryStr(object obj)
        {
            return TryStr(obj, string.Empty);
        }

        /// <summary>
        /// 空 转 默认值.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string TryStr(object obj, string defstr)
        {
            // DBNull.Value is treated like null, so DataRow cells also fall back; the default is
            // returned untrimmed, while real values are converted with ToString and trimmed.
            if (object.Equals(obj, DBNull.Value) || obj == null)
            {
                return defstr;
            }
            return obj.ToString().Trim();
        }

        /// <summary>
        /// 獲取字符長度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static long GetValueLeng(string str)
        {
            // Counts bytes under Encoding.Default, not characters, so the result depends on that
            // encoding; null and empty give 0.
            if (string.IsNullOrEmpty(str))
                return 0;
            else
                return System.Text.Encoding.Default.GetBytes(str).Length;
        }

        /// <summary>
        /// 实体类字符串属性Trim()
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static T StringTrim<T>(this T entity) where T : class
        {
            // Sets every non-null public property whose type name is String to its trimmed value.
            // If any property read or write throws, such as on a read-only property, the loop
            // stops and earlier properties stay trimmed. The error goes to LogWriter.WriteErrLog
            // and the object is returned without rethrowing; a null entity is logged and returned
            // as null.
            try
            {
                Type type = entity.GetType();
                System.Reflection.PropertyInfo[] propertis = type.GetProperties();

                string t;
                object val;
                foreach (var item in propertis)
                {
                    t = item.PropertyType.Name;
                    switch (t)
                    {
                        case "String":
                            val = item.GetValue(entity, null);
                            if (val != null)
                            {
                                item.SetValue(entity, val.ToString().Trim(), null);
                            }
                            break;
                        default:
                            break;
                    }
                }
                return entity;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                return entity;
            }
        }

        /// <summary>
        /// Returns the last alen characters, or the whole string when it is no longer than alen;
        /// Right("89", 1) is "9", which MakePluEAN13 uses to take a sum's last digit.
        /// </summary>
        public static string Right(string str, int alen)
        {
            int lens = str.Length;
            if (lens <= alen)
                return str;
            else
                return str.Substring(lens - alen, alen);
        }
        /// <summary>
        /// 注意中文计算为2位.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string GetString(string str, int len)
        {
            // Characters are added while their running byte total under Encoding.Default stays
            // within len, stopping at the first that overflows. With two bytes per Chinese
            // character, ("ab中文", 4) counts 1, 2, 4, then 6 and gives "ab中".
            if (string.IsNullOrEmpty(str) || len <= 0)
            {
                return string.Empty;
            }
            string[] strArray = toStringArray(str);
            return GetString(strArray, len);
        }

        public static string[] toStringArray(string str)
        {
            string[] strArray = new string[str.Length];
            for (int i = 0; i < str.Length; i++)
            {
                strArray[i] = str.Substring(i, 1);
            }
            return strArray;
        }

        public static string GetString(string[] strArray, int len)
        {
            int Length = 0;
            StringBuilder strBuider = new StringBuilder();
            int lent = 1;
            for (int i = 0; i < strArray.Length; i++)
            {
                lent = System.Text.Encoding.Default.GetByteCount(strArray[i].ToString());
                Length += lent;

                if (Length > len) break;

                strBuider.Append(strArray[i]);
            }
            if (strBuider.Length > 0)
            {
                return strBuider.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 字符在之间内
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strBegin"></param>
        /// <param name="strEnd"></param>
        /// <returns></returns>
        public static string GetString(string str, string strBegin, string strEnd)
        {
            str = TryStr(str).Trim();
            string result = string.Empty;
            // Takes the text from one character past the first strBegin up to the first strEnd:
            // "(abc)" gives begin 1, end 4 and "abc". strEnd must occur after strBegin, or the
            // length is negative and Substring throws.
            int iBeginIndex = str.IndexOf(strBegin) + 1;
            int iEndIndex = str.IndexOf(strEnd);
            result = str.Substring(iBeginIndex, iEndIndex - iBeginIndex);  //去掉两头括号，只留内容
            return result;
        }
        /// <summary>
        /// 字符串在之后
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strBegin"></param>
        /// <returns></returns>
        public static string GetString(string str, string strBegin)
        {
            str = TryStr(str).Trim();
            string result = string.Empty;
            // "k:v" with ":" gives "v"; if strBegin is absent, IndexOf gives -1, the start becomes
            // 0 and the whole trimmed string is returned.
            int iBeginIndex = str.IndexOf(strBegin) + 1;
            result = str.Substring(iBeginIndex);
            return result;
        }

        /// <summary>
        /// 空转0.
        /// </summary>
        /// <param name="value">值.</param>
        /// <returns>值.</returns>
        public static int TryInt(object obj)
        {
            return TryInt(obj, 0);
        }

        /// <summary>
        /// 空转默认值.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public static int TryInt(object obj, int defInt)
        {
            int result = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defInt;
            }
            //去掉非法符号
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            //转换小数点
            if (obj.ToString().Contains("."))
            {
                decimal d;
                // Decimal text is truncated toward zero before the integer parse, so "12.9" gives
                // 12 and "-3.7" gives -3; out-of-range values such as "3000000000" fail TryParse
                // and give the default.
                obj = decimal.TryParse(obj.ToString(), out d) ? (object)decimal.Truncate(d) : obj;
            }
            if (Int32.TryParse(obj.ToString(), out result))
            {
                return result;
            }
            return defInt;
        }

        /// <summary>
        /// 取除导余数,整数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int DivRem(int a, int b)
        {
            int result = 0;
            int quotient = 0;
            // Rounds up on a positive remainder: (10, 3) gives 3 remainder 1, so 4, while (9, 3)
            // gives 3. A negative remainder leaves the truncated quotient, and a b of 0 throws.
            quotient = Math.DivRem(a, b, out result);
            if (result > 0)
            {
                quotient++;
            }
            return quotient;
        }

        /// <summary>
        /// 空转DateTime?.
        /// </summary>
        /// <param name="str">字符串.</param>
        /// <returns>DateTime?.</returns>
        public static DateTime? TryDateTime(object obj)
        {
            // Non-empty input goes to Convert.ToDateTime with no catch, so unparseable text
            // throws.
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
            {
                return null;
            }
            else
                return Convert.ToDateTime(obj);
        }

        /// <summary>
        /// 空或转换错误转DateTime.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defDt"></param>
        /// <returns></returns>
        public static DateTime TryDateTime(object obj, DateTime defDt)
        {
            try
            {
                if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
                {
                    return defDt;
                }
                else
                {
                    // Dates before 1973-01-01 count as missing: defDt is returned after a round
                    // trip through "yyyy-MM-dd HH:mm:ss", which drops its fractional seconds,
                    // while conversion errors return defDt unchanged.
                    if (Convert.ToDateTime(obj) < Convert.ToDateTime("1973-01-01"))
                    {
                        return Convert.ToDateTime(defDt.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {
                        return Convert.ToDateTime(obj);
                    }
                }
            }
            catch
            {
                return defDt;
            }
        }

        /// <summary>
        /// 空或转换错误转DateTime.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defDt"></param>
        /// <returns></returns>
        public static DateTime TryDate(object obj)
        {
            DateTime result;
            System.Globalization.DateTimeFormatInfo dtFormat = new System.Globalization.DateTimeFormatInfo();
            dtFormat.ShortDatePattern = "yyyy-MM-dd";
            // Empty input gives DateTime.Now including its time of day; string input is parsed
            // with a yyyy-MM-dd short date pattern, and parse errors are not caught.
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
            {
                result = Convert.ToDateTime(DateTime.Now, dtFormat);
            }
            else
            {
                result = Convert.ToDateTime(obj, dtFormat);
            }
            return result;
        }
        /// <summary>
        /// 空转 0.
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>值</returns>
        public static decimal TryDec(object obj)
        {
            return TryDec(obj, 0.00m);
        }

        public static decimal TryDec(object obj, decimal defDec)
        {
            decimal result = 0.00m;
            // Works like TryInt but without truncation: "￥12.50" gives 12.50.
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defDec;
            }
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            if (decimal.TryParse(obj.ToString(), out result))
            {
                return result;
            }
            return defDec;
        }
        public static short TryShort(object obj)
        {
            return TryShort(obj, (short)0);
        }

        public static short TryShort(object obj, short defInt)
        {
            // Follows TryInt for short, so "40000", outside -32768 to 32767, gives the default.
            short result = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defInt;
            }
            //去掉非法符号
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            //转换小数点
            if (obj.ToString().Contains("."))
            {
                decimal d;
                obj = decimal.TryParse(obj.ToString(), out d) ? (object)decimal.Truncate(d) : obj;
            }
            if (short.TryParse(obj.ToString(), out result))
            {
                return result;
            }
            return defInt;
        }

        /// <summary>
        /// 空转0.
        /// </summary>
        /// <param name="value">值.</param>
        /// <returns>值.</returns>
        public static long TryLong(object obj)
        {
            return TryLong(obj, 0);
        }

        /// <summary>
        /// 空转默认值.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defInt"></param>
        /// <returns></returns>
        public static long TryLong(object obj, int defLong)
        {
            // Follows TryInt for long; the default is an int widened to long.
            long result = 0;
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
            {
                return defLong;
            }
            //去掉非法符号
            obj = obj.ToString().Replace("￥", "").Replace("$", "");
            //转换小数点
            if (obj.ToString().Contains("."))
            {
                decimal d;
                obj = decimal.TryParse(obj.ToString(), out d) ? (object)decimal.Truncate(d) : obj;
            }
            if (long.TryParse(obj.ToString(), out result))
            {
                return result;
            }
            return defLong;
        }

        /// <summary>
        /// 全角变半角.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static char ToDBCChar(char input)
        {
            // Maps the ideographic space 12288 to an ASCII space and shifts full-width forms 65281
            // to 65374 down by 65248 to ASCII 33 to 126, so 'Ａ' (65313) becomes 'A' (65); other
            // characters pass unchanged.
            if (input == 12288)
            {
                //空格，直接替换成半角的空格
                input = (char)32;
            }
            if (input > 65280 && input < 65375)
            {
                //其他全角符号
                input = (char)(input - 65248);
            }
            return input;
        }

        /// <summary>
        /// Appends an EAN check digit. Seven or eight digits are cut to 7 for EAN-8, and twelve or
        /// thirteen are cut to 12 for EAN-13, so an existing check digit is recomputed. Other
        /// lengths after trimming are returned unchanged, and non-digits count as 0.
        /// </summary>
        public static string MakePluEAN13(string plu)
        {
            int k = 0;
            int v1 = 0, v2 = 0, vc = 0;

            plu = TryStr(plu);
            k = plu.Length;
            //非良码7位和12位
            if (!(k == 7 || k == 8 || k == 12 || k == 13))
            {
                return plu;
            }
            if (k > 8)
            {
                k = 12;
            }
            else
            {
                k = 7;
            }
            plu = plu.Substring(0, k);

            if (k == 7)
            {
                // EAN-8 weights positions 0, 2, 4 and 6 by 3 and positions 1, 3 and 5 by 1.
                v1 += 3 * TryInt(plu.Substring(0, 1));
                for (int i = 1; i <= 3; i++)
                {
                    v1 += 3 * TryInt(plu.Substring(i * 2, 1));
                    v2 += TryInt(plu.Substring(i * 2 - 1, 1));
                }
            }
            else
            {
                // EAN-13 weights odd positions by 3 and even positions by 1; for 400638133393 that
                // is 3 × 23 + 20 = 89.
                for (int i = 1; i <= 6; i++)
                {
                    v1 += 3 * TryInt(plu.Substring(i * 2 - 1, 1));
                    v2 += TryInt(plu.Substring(i * 2 - 2, 1));
                }
            }

            vc = v1 + v2;
            // The check digit is 10 minus the sum's last digit, with 10 written as 0; 89 gives 1,
            // making 4006381333931.
            v1 = 10 - TryInt(Right(TryStr(vc), 1));
            if (v1 == 10)
            {
                plu += '0';
            }
            else
            {
                plu += TryStr(v1);
            }
            return plu;
        }
    }
}
