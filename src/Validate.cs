/*
 * Defines the validation result shapes and the base attribute. Each AbstractCustomAttribute
 * subclass checks one property value and returns a FieidEntity describing the failure, or null
 * when the value passes. ValidateResultEntity gathers such entries under one success flag.
 */
using System;
using System.Collections.Generic;

namespace PubVIP
{
    /// <summary>
    /// 验证结果类
    /// </summary>
    public class ValidateResultEntity
    {
        /// <summary>
        /// 验证是否成功
        /// </summary>
        public bool IsValidateSuccess { get; set; }

        /// <summary>
        /// 验证失败消息
        /// </summary>
        List<FieidEntity> _validatemessage = new List<FieidEntity>();
        public List<FieidEntity> ValidateMessage
        {
            get { return _validatemessage; }
            set { _validatemessage = value; }
        }
    }

    public class FieidEntity
    {
        //字段名称
        public string FieidName { get; set; }
        //字段类型 只能是value或者message
        public string FieidType { get; set; }
        //错误信息
        public string ErrorMessage { get; set; }
    }


    /// <summary>
    /// 验证基类
    /// </summary>
    public abstract class AbstractCustomAttribute : Attribute
    {
        /// <summary>
        /// Return null for a valid value and a FieidEntity otherwise; the subclasses here fill only
        /// ErrorMessage.
        /// </summary>
        public abstract FieidEntity Validate(object value);

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMessage { get; set; }
    }


}
