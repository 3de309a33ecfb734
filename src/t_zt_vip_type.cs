/*
 * Defines a VIP card type. It holds the type number and name, the sale method, the normal and
 * VIP-day discounts, and flags for earning points, accruing stored value and paying with points.
 * It also holds the point rates, the limits on point payments, threshold amounts, a validity
 * window, the operator stamp and spare fields. Several fields start with initializers, so a
 * freshly built type already means no discount, points earned, no stored value and no point
 * payment, per the codes on those properties. Properties are unchecked pass-throughs, and Clone
 * makes a shallow copy that shares nothing mutable.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_type:实体类(属性说明自动提取数据库字段的描述信息) VIP会员卡种类型表
    /// </summary>
    [Serializable]
    public class t_zt_vip_type : BaseEntity, ICloneable
    {
        #region Model
        private string _type_no;
        private string _type_name;
        /// <summary>
        /// sell_way is a free string; the two codes on the property are not enforced.
        /// </summary>
        private string _sell_way;
        /// <summary>
        /// Starts at 1M, which the property comment defines as no discount, so a new type is
        /// undiscounted until set.
        /// </summary>
        private decimal _discount = 1M;
        /// <summary>
        /// This field has no initializer and starts at 0, unlike discount, so a type built without
        /// setting it does not carry the no-discount value 1.
        /// </summary>
        private decimal _vipdate_discount;
        /// <summary>
        /// "1" means points are earned, so a new type earns points until this is set to "0".
        /// </summary>
        private string _acc_flag = "1";
        /// <summary>
        /// "0" means no stored value accrues until this is set to "1".
        /// </summary>
        private string _saving_flag = "0";
        private decimal _acc_rate;
        /// <summary>
        /// "0" disallows paying with points until this is set to "1".
        /// </summary>
        private string _acc_pay = "0";
        private decimal _acc_pay_amt;
        private decimal _acc_pay_dec;
        /// <summary>
        /// limit_qty (int) and jf_pay_limit (decimal) carry the same property comment but are
        /// separate fields, and neither is derived from the other.
        /// </summary>
        private int _limit_qty;
        private decimal _jf_pay_limit;
        /// <summary>
        /// min_jf_amt, max_jf_amt and daymax_jf_amt are independent decimals that all start at 0;
        /// nothing here checks that the minimum stays at or below the maximum.
        /// </summary>
        private decimal _min_jf_amt;
        private decimal _max_jf_amt;
        private decimal _daymax_jf_amt;
        private string _oper_id;
        private DateTime? _oper_date;
        private string _memo;
        private decimal _num1;
        private decimal _num2;
        private decimal _num3;
        private string _other1;
        private string _other2;
        private string _other3;
        /// <summary>
        /// update_acc, update_amt and update_residualacc are threshold amounts that are 0 by
        /// default.
        /// </summary>
        private decimal _update_acc;
        private decimal _update_amt;
        private decimal _update_residualacc;
        /// <summary>
        /// start_date and end_date are nullable; null means that bound is unset.
        /// </summary>
        private DateTime? _start_date;
        private DateTime? _end_date;

        /// <summary>
		/// 卡种号
		/// </summary>
        public string type_no
        {
            set { _type_no = value; }
            get { return _type_no; }
        }
        /// <summary>
		/// 卡种名称
		/// </summary>
        public string type_name
        {
            set { _type_name = value; }
            get { return _type_name; }
        }
        /// <summary>
		/// 售卡方式 1: 零售方式 0:批发方式 0批发  1零售
		/// </summary>
        public string sell_way
        {
            set { _sell_way = value; }
            get { return _sell_way; }
        }
        /// <summary>
		/// 售价折扣 向上取整 1:不打折  
		/// </summary>
        public decimal discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        /// <summary>
		/// VIP日折扣 向上取整   1:不打折  
		/// </summary>
        public decimal vipdate_discount
        {
            set { _vipdate_discount = value; }
            get { return _vipdate_discount; }
        }
        /// <summary>
		/// 累计点数标志 1:累计点数 0:不产生点数
		/// </summary>
        public string acc_flag
        {
            set { _acc_flag = value; }
            get { return _acc_flag; }
        }
        /// <summary>
		/// 累计微银标志 累计微银标志 1:累计微银  0:不产生微银
		/// </summary>
        public string saving_flag
        {
            set { _saving_flag = value; }
            get { return _saving_flag; }
        }
        /// <summary>
		/// 累计点数比例
		/// </summary>
        public decimal acc_rate
        {
            set { _acc_rate = value; }
            get { return _acc_rate; }
        }
        /// <summary>
		/// 允许积分付款 1:允许 0:不允许
		/// </summary>
        public string acc_pay
        {
            set { _acc_pay = value; }
            get { return _acc_pay; }
        }
        /// <summary>
		/// 购卡兑积分比例
		/// </summary>
        public decimal acc_pay_amt
        {
            set { _acc_pay_amt = value; }
            get { return _acc_pay_amt; }
        }
        /// <summary>
		/// 最大抵现比率
		/// </summary>
        public decimal acc_pay_dec
        {
            set { _acc_pay_dec = value; }
            get { return _acc_pay_dec; }
        }
        /// <summary>
		/// 积分付款限量
		/// </summary>
        public int limit_qty
        {
            set { _limit_qty = value; }
            get { return _limit_qty; }
        }
        /// <summary>
		/// 积分付款限量
		/// </summary>
        public decimal jf_pay_limit
        {
            set { _jf_pay_limit = value; }
            get { return _jf_pay_limit; }
        }
        /// <summary>
		/// 最小积分支付金额
		/// </summary>
        public decimal min_jf_amt
        {
            set { _min_jf_amt = value; }
            get { return _min_jf_amt; }
        }
        /// <summary>
		/// 最大积分支付金额
		/// </summary>
        public decimal max_jf_amt
        {
            set { _max_jf_amt = value; }
            get { return _max_jf_amt; }
        }
        /// <summary>
		/// 日最大积分支付金额
		/// </summary>
        public decimal daymax_jf_amt
        {
            set { _daymax_jf_amt = value; }
            get { return _daymax_jf_amt; }
        }
        /// <summary>
		/// 操作员
		/// </summary>
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
		/// 操作日期
		/// </summary>
        public DateTime? oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
		/// 备注
		/// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
		public decimal num1
		{
            set{ _num1=value;}
			get{return _num1;}
		}
		public decimal num2
		{
            set{ _num2=value;}
			get{return _num2;}
		}
		public decimal num3
		{
            set{ _num3=value;}
			get{return _num3;}
		}
		public string other1
		{
            set{ _other1=value;}
			get{return _other1;}
		}
		public string other2
		{
            set{ _other2=value;}
			get{return _other2;}
		}
		public string other3
		{
            set{ _other3=value;}
			get{return _other3;}
		}
		/// <summary>
		/// 累积点数必须满足的金额
		/// </summary>
		public decimal update_acc
		{
            set{ _update_acc=value;}
			get{return _update_acc;}
		}
		/// <summary>
		/// 充值必须满足的余额
		/// </summary>
		public decimal update_amt
		{
            set{ _update_amt=value;}
			get{return _update_amt;}
		}

        public decimal update_residualacc
        {
            set { _update_residualacc = value; }
            get { return _update_residualacc; }
        }

		public DateTime? start_date
		{
            set{ _start_date=value;}
			get{return _start_date;}
		}

		public DateTime? end_date
		{
            set{ _end_date=value;}
			get{return _end_date;}
		}
		#endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // All fields are strings, value types or nullable dates, so the copy is independent.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
