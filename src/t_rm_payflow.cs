/*
 * Payment flow entity with pass-through properties. Most string backing fields start as empty
 * strings rather than null, sell_way starts as "A", coin_no as "RMB" and flow_id as 1. It derives
 * from BaseEntity, is Serializable and offers a shallow Clone.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 支付流水
    /// </summary>
    [Serializable]
    public class t_rm_payflow : BaseEntity, ICloneable
    {
        /// <summary>
        /// flow_id begins at 1, not 0, for every new instance.
        /// </summary>
        private decimal _flow_id = 1;
        public decimal flow_id
        {
            get { return _flow_id; }
            set { _flow_id = value; }
        }

        private string _flow_no = string.Empty;
        public string flow_no
        {
            get { return _flow_no; }
            set { _flow_no = value; }
        }

        private decimal _sale_amount;
        public decimal sale_amount
        {
            get { return _sale_amount; }
            set { _sale_amount = value; }
        }

        private string _branch_no = string.Empty;
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        private string _pay_way = string.Empty;
        public string pay_way
        {
            get { return _pay_way; }
            set { _pay_way = value; }
        }

        /// <summary>
        /// sell_way defaults to "A" and coin_no to "RMB"; callers that leave them untouched keep
        /// those values.
        /// </summary>
        private string _sell_way = "A";
        public string sell_way
        {
            get { return _sell_way; }
            set { _sell_way = value; }
        }

        private string _card_no = string.Empty;
        public string card_no
        {
            get { return _card_no; }
            set { _card_no = value; }
        }

        private string _vip_no = string.Empty;
        public string vip_no
        {
            get { return _vip_no; }
            set { _vip_no = value; }
        }

        private string _coin_no = "RMB";
        public string coin_no
        {
            get { return _coin_no; }
            set { _coin_no = value; }
        }

        /// <summary>
        /// coin_rate, pay_amount, sale_amount and convert_amt are non-nullable decimals starting at
        /// 0; nothing in this class derives coin_rate from coin_no.
        /// </summary>
        private decimal _coin_rate;
        public decimal coin_rate
        {
            get { return _coin_rate; }
            set { _coin_rate = value; }
        }

        private decimal _pay_amount;
        public decimal pay_amount
        {
            get { return _pay_amount; }
            set { _pay_amount = value; }
        }

        /// <summary>
        /// oper_date has no initializer, so an unset value is DateTime.MinValue.
        /// </summary>
        private DateTime _oper_date;
        public DateTime oper_date
        {
            get { return _oper_date; }
            set { _oper_date = value; }
        }

        private string _oper_id = string.Empty;
        public string oper_id
        {
            get { return _oper_id; }
            set { _oper_id = value; }
        }

        private string _voucher_no = string.Empty;
        public string voucher_no
        {
            get { return _voucher_no; }
            set { _voucher_no = value; }
        }

        private string _memo = string.Empty;
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// jf_flag starts empty, and this class attaches no meaning to its values.
        /// </summary>
        private string _jf_flag = string.Empty;
        public string jf_flag
        {
            get { return _jf_flag; }
            set { _jf_flag = value; }
        }

        private decimal _convert_amt;
        public decimal convert_amt
        {
            get { return _convert_amt; }
            set { _convert_amt = value; }
        }

        private string _checkdata = string.Empty;
        public string checkdata
        {
            get { return _checkdata; }
            set { _checkdata = value; }
        }

        /// <summary>
        /// These four auto-properties have no initializer and stay null until assigned, unlike the
        /// empty-string backing fields above.
        /// </summary>
        public string flowno_rand { get; set; }
        public string shift_no { get; set; }
        public string pos_no { get; set; }

        public string storeNo { get; set; }

        /// <summary>
        /// Shallow copy of all fields, inherited ones included; assigning members on the copy
        /// leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
