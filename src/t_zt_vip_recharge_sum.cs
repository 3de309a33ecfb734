/*
 * Keeps the running account totals for one VIP card at a branch. It holds the cumulative top-up
 * and spend amounts and counts, the current card value, the last operator and transaction date,
 * and spare numeric and text fields. Unlike most entities in this namespace, it neither derives
 * from BaseEntity nor implements ICloneable, so a copy must be built field by field. Most numeric
 * totals are nullable, so a missing total is null rather than 0, and sums over them need a null
 * check or a default.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_recharge_sum:实体类(属性说明自动提取数据库字段的描述信息)  VIP帐户汇总表
    /// </summary>
    [Serializable]
    public class t_zt_vip_recharge_sum
    {
        /// <summary>
        /// Each field starts at its type default: null for strings and nullable decimals,
        /// DateTime.MinValue for the two dates.
        /// </summary>
        public t_zt_vip_recharge_sum()
        { }
        #region Model
        private string _vip_no;
        private string _branch_no;
        /// <summary>
        /// Null, not 0, until assigned; for example, adding a top-up of 50 to a null add_sumamt
        /// with plain + yields null.
        /// </summary>
        private decimal? _add_sumamt;
        private decimal? _pay_sumamt;
        /// <summary>
        /// The current card value is held as a string while the other totals are decimals, so
        /// comparing or adding it needs a parse first.
        /// </summary>
        private string _residual_amt;
        private decimal? _add_qty;
        private decimal? _pay_qty;
        private DateTime _time_stamp;
        private string _oper_id;
        /// <summary>
        /// Non-nullable, so an unset last transaction date reads as DateTime.MinValue instead of
        /// null.
        /// </summary>
        private DateTime _oper_date;
        /// <summary>
        /// num1 to num3 are nullable decimals here, unlike the non-nullable num fields on the other
        /// entities.
        /// </summary>
        private decimal? _num1;
        private decimal? _num2;
        private decimal? _num3;
        private string _other1;
        private string _other2;
        private string _other3;
        private string _memo;
        /// <summary>
        /// VIP卡号
        /// </summary>
        public string vip_no
        {
            set { _vip_no = value; }
            get { return _vip_no; }
        }
        /// <summary>
        /// 机构
        /// </summary>
        public string branch_no
        {
            set { _branch_no = value; }
            get { return _branch_no; }
        }
        /// <summary>
        /// 累计充值金额
        /// </summary>
        public decimal? add_sumamt
        {
            set { _add_sumamt = value; }
            get { return _add_sumamt; }
        }
        /// <summary>
        /// 累计消费金额
        /// </summary>
        public decimal? pay_sumamt
        {
            set { _pay_sumamt = value; }
            get { return _pay_sumamt; }
        }
        /// <summary>
        /// 当前卡值
        /// </summary>
        public string residual_amt
        {
            set { _residual_amt = value; }
            get { return _residual_amt; }
        }
        /// <summary>
        /// 累计充值数量
        /// </summary>
        public decimal? add_qty
        {
            set { _add_qty = value; }
            get { return _add_qty; }
        }
        /// <summary>
        /// 累计支付数量
        /// </summary>
        public decimal? pay_qty
        {
            set { _pay_qty = value; }
            get { return _pay_qty; }
        }

        /// <summary>
        /// 最后操作员
        /// </summary>
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
        /// 最后交易日期
        /// </summary>
        public DateTime oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        public decimal? num1
        {
            set { _num1 = value; }
            get { return _num1; }
        }
        public decimal? num2
        {
            set { _num2 = value; }
            get { return _num2; }
        }
        public decimal? num3
        {
            set { _num3 = value; }
            get { return _num3; }
        }
        public string other1
        {
            set { _other1 = value; }
            get { return _other1; }
        }
        public string other2
        {
            set { _other2 = value; }
            get { return _other2; }
        }
        public string other3
        {
            set { _other3 = value; }
            get { return _other3; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        #endregion Model
    }
}
