/*
 * Serializable entity for t_rm_pospay rows, with no base class and no Clone. No field has an
 * initializer, so strings start null, com_no and flow_id start at 0, and the nullable amounts and
 * rate start null.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 表sep4.t_rm_pospay 的实体类
    /// </summary>
    [Serializable]
    public class t_rm_pospay
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public t_rm_pospay()
        { }


        #region  字段属性
        /// <summary>
        /// 公司编号
        /// </summary>
        private decimal _com_no;
        public decimal com_no
        {
            get { return _com_no; }
            set { _com_no = value; }
        }
        /// <summary>
        /// 收银机号
        /// </summary>
        private string _pos_no;
        public string pos_no
        {
            get { return _pos_no; }
            set { _pos_no = value; }
        }
        /// <summary>
        /// 小票ID
        /// </summary>
        private decimal _flow_id;
        /// <summary>
        /// flow_id is a non-nullable decimal starting at 0, whereas the payment and sale flow
        /// entities start theirs at 1.
        /// </summary>
        public decimal flow_id
        {
            get { return _flow_id; }
            set { _flow_id = value; }
        }
        /// <summary>
        /// 交易金额 
        /// </summary>
        private decimal? _sale_amount;
        /// <summary>
        /// Nullable, so an amount that was never set is null rather than 0, unlike the non-nullable
        /// amounts on the payment flow entity.
        /// </summary>
        public decimal? sale_amount
        {
            get { return _sale_amount; }
            set { _sale_amount = value; }
        }
        /// <summary>
        /// 支付方式
        /// </summary>
        private string _pay_way;
        public string pay_way
        {
            get { return _pay_way; }
            set { _pay_way = value; }
        }
        /// <summary>
        /// 交易方式 
        /// </summary>
        private string _sell_way;
        public string sell_way
        {
            get { return _sell_way; }
            set { _sell_way = value; }
        }
        /// <summary>
        /// 卡/券号 
        /// </summary>
        private string _card_no;
        public string card_no
        {
            get { return _card_no; }
            set { _card_no = value; }
        }
        /// <summary>
        /// 币种 人民币固定位"RMB"
        /// </summary>
        private string _coin_no;
        /// <summary>
        /// No default is assigned here; the RMB value named in the summary has to be set by the
        /// caller.
        /// </summary>
        public string coin_no
        {
            get { return _coin_no; }
            set { _coin_no = value; }
        }
        /// <summary>
        /// 汇率
        /// </summary>
        private decimal? _coin_rate;
        /// <summary>
        /// coin_rate is nullable too, so arithmetic with it yields null while it is unset.
        /// </summary>
        public decimal? coin_rate
        {
            get { return _coin_rate; }
            set { _coin_rate = value; }
        }
        /// <summary>
        /// 支付 
        /// </summary>
        private decimal? _pay_amount;
        public decimal? pay_amount
        {
            get { return _pay_amount; }
            set { _pay_amount = value; }
        }
        /// <summary>
        /// 备注 
        /// </summary>
        private string _memo;
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// checkdata has no summary or default and is stored as given.
        /// </summary>
        private string _checkdata;
        public string checkdata
        {
            get { return _checkdata; }
            set { _checkdata = value; }
        }

        #endregion
    }
}
