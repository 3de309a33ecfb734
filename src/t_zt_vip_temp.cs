/*
 * Carries intermediate account figures for one VIP card during an operation. It holds the
 * operation type, the old and new cumulative amounts, the points granted, two remaining-amount
 * strings, the card number and a set-card cumulative total. It has no base class, no serialization
 * attribute and no Clone, and its properties pass straight to their fields.
 */
namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_temp:实体类(属性说明自动提取数据库字段的描述信息) VIP会员账户临时表
    /// </summary>
    public class t_zt_vip_temp
    {
        /// <summary>
        /// Fields start at their type defaults: 0 for the decimals and null for the strings.
        /// </summary>
        public t_zt_vip_temp()
        { }
        #region Model
        private decimal _old_accnum;
        /// <summary>
        /// new_accnum is not derived from old_accnum here; callers set both.
        /// </summary>
        private decimal _new_accnum;
        private decimal _acc_integral;
        private string _oper_type;
        /// <summary>
        /// surplus_num and residual_amt are both strings documented as the remaining amount; they
        /// are separate fields, and setting one leaves the other unchanged.
        /// </summary>
        private string _surplus_num;
        private string _residual_amt;
        private string _vip_no;
        /// <summary>
        /// Non-nullable, so an unset set-card total reads 0.
        /// </summary>
        private decimal _acc_sum;
        
        /// <summary>
        /// 操作类型
        /// </summary>
        public string oper_type
        {
            set { _oper_type = value; }
            get { return _oper_type; }
        }
        /// <summary>
        /// 原累计金额
        /// </summary>
        public decimal old_accnum
        {
            set { _old_accnum = value; }
            get { return _old_accnum; }
        }
        /// <summary>
        /// 新累计金额
        /// </summary>
        public decimal new_accnum
        {
            set { _new_accnum = value; }
            get { return _new_accnum; }
        }
        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal acc_integral
        {
            set { _acc_integral = value; }
            get { return _acc_integral; }
        }
        /// <summary>
        /// 剩余金额
        /// </summary>
        public string surplus_num
        {
            set { _surplus_num = value; }
            get { return _surplus_num; }
        }
        /// <summary>
        /// 剩余金额
        /// </summary>
        public string residual_amt
        {
            set { _residual_amt = value; }
            get { return _residual_amt; }
        }
        /// <summary>
        /// 卡号
        /// </summary>
        public string vip_no
        {
            set { _vip_no = value; }
            get { return _vip_no; }
        }
        /// <summary>
        /// 套卡累计
        /// </summary>
        public decimal acc_sum
        {
            set { _acc_sum = value; }
            get { return _acc_sum; }
        }
        #endregion Model
    }
}
