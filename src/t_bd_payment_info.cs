/*
 * Payment method entity with a code, a name and an integral flag, serializable and
 * shallow-cloneable through MemberwiseClone.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 支付方式
    /// </summary>
    [Serializable]
    public class t_bd_payment_info : BaseEntity, ICloneable
    {
        private string _pay_way;
        public string pay_way
        {
            get { return _pay_way; }
            set { _pay_way = value; }
        }

        private string _pay_name;
        public string pay_name
        {
            get { return _pay_name; }
            set { _pay_name = value; }
        }

        // 是否积分支付 0 否 1 是
        private string _is_integral = "0";
        /// <summary>
        /// 是否积分支付
        /// </summary>
        public string is_integral
        {
            // Stored as text and starting at "0", so a new instance reads as not integral until
            // set to "1"; any other string is accepted unchecked.
            get { return _is_integral; }
            set { _is_integral = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
