/*
 * Property attributes that each check one value and return null on success, or else a FieidEntity
 * with an error message. That message is the attribute's own text when it is not blank, otherwise
 * a built-in default. Values are judged through ToString: non-blank, length range, weighted length
 * via SISString.GetValueLeng, membership in a fixed list, a decimal range, and a phone check via
 * GFunc.CheckPhone. Attributes with a must flag let a missing value pass unless must is set.
 */
using System;
using System.Linq;

namespace PubVIP
{
    /// <summary>
    /// 必填字段验证
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class RequiredAttribute : AbstractCustomAttribute
    {
        string _ErrorMessage = "";

        public RequiredAttribute()
        {
        }
        public RequiredAttribute(string ErrorMessage)
        {
            _ErrorMessage = ErrorMessage;
        }

        /// <summary>
        /// A null value, or one whose text is empty or only whitespace, fails.
        /// </summary>
        public override FieidEntity Validate(object value)
        {
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {
                return null;
            }
            return new FieidEntity
            {
                ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? "字段不能为空" : _ErrorMessage
            };
        }
    }

    /// <summary>
    /// 字符串长度验证
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class StringLengthAttribute : AbstractCustomAttribute
    {
        int _MaxLength;
        int _MinLength;
        string _ErrorMessage;
        /// <summary>
        /// 验证字符串的长度
        /// </summary>
        /// <param name="MinLength">最小长度</param>
        /// <param name="MaxLength">最大长度，如果验证的值为null或为值为0则不验证最大长度</param>
        /// <param name="ErrorMessage">错误消息</param>
        public StringLengthAttribute(int MinLength, int MaxLength, string ErrorMessage = "")
        {
            _MaxLength = MaxLength;
            _MinLength = MinLength;
            _ErrorMessage = ErrorMessage;
        }
        /// <summary>
        /// Both bounds are inclusive on the ToString length, and null always fails. Example:
        /// MinLength 2, MaxLength 5 accepts "abc" and rejects "a" and "abcdef".
        /// </summary>
        public override FieidEntity Validate(object value)
        {
            if (value != null && value.ToString().Length >= _MinLength && value.ToString().Length <= _MaxLength)
            {
                return null;
            }
            return new FieidEntity
            {
                ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? string.Format("字段长度必须大于等于{0}并且小于等于{1}", _MinLength, _MaxLength) : _ErrorMessage
            };
        }
    }

    /// <summary>
    /// 字符串长度验证(英文和汉字区分)英文占一位，汉字占两位。
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class StringLengthExAttribute : AbstractCustomAttribute
    {
        int _MaxLength;
        int _MinLength;
        string _ErrorMessage;
        bool _must;
        /// <summary>
        /// 验证字符串的长度
        /// </summary>
        /// <param name="MinLength">最小长度</param>
        /// <param name="MaxLength">最大长度，如果验证的值为null或为值为0则不验证最大长度</param>
        /// <param name="ErrorMessage">错误消息</param>
        public StringLengthExAttribute(int MinLength, int MaxLength, string ErrorMessage = "", bool must = false)
        {
            _MaxLength = MaxLength;
            _MinLength = MinLength;
            _ErrorMessage = ErrorMessage;
            _must = must;
        }

        /// <summary>
        /// The text is trimmed before measuring; null passes unless must was set.
        /// </summary>
        public override FieidEntity Validate(object value)
        {
            if (value != null)
            {
                var leng = SISString.GetValueLeng(value.ToString().Trim());
                if (leng >= _MinLength && leng <= _MaxLength)
                {
                    return null;
                }

                // The default message shows half of MaxLength, rounded down by integer division;
                // for example, MaxLength 11 reports 5.
                int a = 0;
                return new FieidEntity
                {
                    ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? string.Format("字段占长度不能多于{0}", Math.DivRem(_MaxLength, 2, out a)) : _ErrorMessage
                };
            }
            else if (_must == true)
            {
                int a = 0;
                return new FieidEntity
                {
                    ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? string.Format("字段占长度不能多于{0}", Math.DivRem(_MaxLength, 2, out a)) : _ErrorMessage

                };
            }
            //无添加正则，添加必填只要没有输入都必须满足
            return null;
        }
    }

    /// <summary>
    /// 指定字符模板验证
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class RequiredDefaultAttribute : AbstractCustomAttribute
    {
        /// <summary>
        /// Starts empty, so with the parameterless constructor every value fails.
        /// </summary>
        string[] _arr = new string[0];
        string _ErrorMessage = "";

        public RequiredDefaultAttribute()
        {
        }
        public RequiredDefaultAttribute(string[] arr, string ErrorMessage)
        {
            _ErrorMessage = ErrorMessage;
            _arr = arr;
        }

        public override FieidEntity Validate(object value)
        {

            // Matching is exact and case-sensitive on the value's text.
            if (value != null && _arr.Contains(value.ToString()))
            {

                return null;
            }
            return new FieidEntity
            {
                ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? "值不符合要求" : _ErrorMessage
            };
        }
    }


    /// <summary>
    ///数值验证与必须填验证
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Property)]
    public class RequiredDecimalAttribute : AbstractCustomAttribute
    {
        private string _min;
        private string _max;
        private bool _must;
        string _ErrorMessage = "";

        public RequiredDecimalAttribute()
        {
        }
        public RequiredDecimalAttribute(string min, string max, string ErrorMessage, bool must = false)
        {
            _ErrorMessage = ErrorMessage;
            _min = min;
            _max = max;
            _must = must;
        }

        /// <summary>
        /// Bounds come from strings, and one that does not parse counts as 0. Example: min "0" and
        /// max "100" accept "50" and "100" and reject "101" and "abc"; a blank value passes unless
        /// must is set.
        /// </summary>
        public override FieidEntity Validate(object value)
        {

            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {

                decimal d = 0;
                decimal d1 = 0;
                decimal d2 = 0;
                decimal.TryParse(_min, out d1);
                decimal.TryParse(_max, out d2);
                if (decimal.TryParse(value.ToString(), out d))
                {

                    if (d >= d1 && d <= d2)
                    {
                        return null;
                    }
                    else
                    {
                        // Setting _must sends a present but out-of-range or unparseable value to
                        // the error below, the same path a required but blank value takes.
                        _must = true;
                    }
                }
                else
                {
                    _must = true;
                }
            }

            //必须验证使用。必须或者验证值中带了值
            if (_must == true)
            {
                return new FieidEntity
                {
                    ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? "数值不符合要求" : _ErrorMessage
                };
            }

            return null;
        }
    }






    [AttributeUsage(System.AttributeTargets.Property)]
    public class RequiredPhoneAttribute : AbstractCustomAttribute
    {
        private bool _must;
        string _ErrorMessage = "";

        public RequiredPhoneAttribute()
        {
        }
        public RequiredPhoneAttribute(string ErrorMessage, bool must = false)
        {
            _ErrorMessage = ErrorMessage;
            _must = must;
        }

        /// <summary>
        /// A blank value passes unless must is set; a non-blank one must satisfy GFunc.CheckPhone.
        /// </summary>
        public override FieidEntity Validate(object value)
        {

            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {

                if (GFunc.CheckPhone(value.ToString()))
                {
                    return null;
                }
                else
                {
                    // As in RequiredDecimalAttribute, a present but rejected value is sent to the
                    // error below.
                    _must = true;
                }
            }

            //必须验证使用。必须或者验证值中带了值
            if (_must == true)
            {
                return new FieidEntity
                {
                    ErrorMessage = string.IsNullOrWhiteSpace(_ErrorMessage) ? "手机格式不正确" : _ErrorMessage

                };
            }

            return null;
        }
    }



}
