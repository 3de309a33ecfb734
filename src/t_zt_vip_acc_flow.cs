/*
 * Member account flow entity with vip, branch, flow and operator strings, several decimal amounts
 * and a nullable operation date. It derives from BaseEntity, is Serializable, offers a shallow
 * Clone, and marks acc_sum so that SqlSugar does not map it to a column.
 */
using SqlSugar;
using System;

namespace PubVIP
{
    /// <summary>
    /// 会员账户流水
    /// </summary>
    [Serializable]
    public class t_zt_vip_acc_flow : BaseEntity, ICloneable
    {
        private string _vip_no;
        public string vip_no
        {
            get { return _vip_no; }
            set { _vip_no = value; }
        }

        private string _branch_no;
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }


        private string _flow_no;
        public string flow_no
        {
            get { return _flow_no; }
            set { _flow_no = value; }
        }

        private string _oper_type;
        public string oper_type
        {
            get { return _oper_type; }
            set { _oper_type = value; }
        }

        private decimal _acc_num;
        public decimal acc_num
        {
            get { return _acc_num; }
            set { _acc_num = value; }
        }

        /// <summary>
        /// old_accnum, new_accnum and after_num are stored independently; no member here derives
        /// one of them from acc_num or from the others.
        /// </summary>
        private decimal _old_accnum;
        public decimal old_accnum
        {
            get { return _old_accnum; }
            set { _old_accnum = value; }
        }

        private decimal _new_accnum;
        public decimal new_accnum
        {
            get { return _new_accnum; }
            set { _new_accnum = value; }
        }

        private decimal _after_num;
        public decimal after_num
        {
            get { return _after_num; }
            set { _after_num = value; }
        }


        private string _oper_id;
        public string oper_id
        {
            get { return _oper_id; }
            set { _oper_id = value; }
        }

        /// <summary>
        /// Nullable, so an unset operation date is null.
        /// </summary>
        private DateTime? _oper_date;
        public DateTime? oper_date
        {
            get { return _oper_date; }
            set { _oper_date = value; }
        }

        private string _memo;
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// branchNo has its own backing field, separate from branch_no, so setting one leaves the
        /// other unchanged.
        /// </summary>
        private string _branchNo;
        public string branchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }

        private decimal _sale_amt;
        public decimal sale_amt
        {
            get { return _sale_amt; }
            set { _sale_amt = value; }
        }

        private decimal _acc_sum;
        /// <summary>
        /// IsIgnore keeps SqlSugar from reading or writing this property against the table, so it
        /// carries a value only in memory.
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal acc_sum
        {
            get { return _acc_sum; }
            set { _acc_sum = value; }
        }

        /// <summary>
        /// Shallow copy; assigning members on the copy leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
