/*
 * Holds one points rule for a member type and an item class: a spend band, a ratio, a count and
 * free-form spare fields. Properties just read and write private fields, and Clone gives a shallow
 * copy; any matching of a sale against the band happens elsewhere.
 */
using System;


namespace PubVIP
{
    [Serializable]
    public class t_zt_vip_jfset : BaseEntity, ICloneable
    {
        #region Model
        /// <summary>
        /// No field has an initializer, so strings start as null and the numeric fields as 0. A
        /// fresh rule therefore has a band of 0 to 0 and a ratio of 0.
        /// </summary>
        private string _vip_typeno;
        private string _vip_jftype;
        private string _vip_item_cls;
        private string _vip_item_clsname;
        /// <summary>
        /// low_amt and hight_amt are stored as given; nothing compares them, so a band with low_amt
        /// 500 and hight_amt 100 is accepted as is.
        /// </summary>
        private decimal _low_amt;
        private decimal _hight_amt;
        /// <summary>
        /// vip_amt is a decimal and vip_num an int, so fractional ratios are kept exactly but the
        /// count must be whole.
        /// </summary>
        private decimal _vip_amt;
        private int _vip_num;
        private decimal _num1;
        private decimal _num2;
        private decimal _num3;
        private string _other1;
        private string _other2;
        private string _other3;
        private string _memo;
        /// <summary>
        /// 会员类型
        /// </summary>
        public string vip_typeno
        {
            set { _vip_typeno = value; }
            get { return _vip_typeno; }
        }
        /// <summary>
        /// 积分方式
        /// </summary>
        public string vip_jftype
        {
            set { _vip_jftype = value; }
            get { return _vip_jftype; }
        }
        /// <summary>
        /// 积分品类
        /// </summary>
        public string vip_item_cls
        {
            set { _vip_item_cls = value; }
            get { return _vip_item_cls; }
        }
        /// <summary>
        /// 积分品类名称
        /// </summary>
        public string vip_item_clsname
        {
            set { _vip_item_clsname = value; }
            get { return _vip_item_clsname; }
        }
        /// <summary>
        /// 消费下限
        /// </summary>
        public decimal low_amt
        {
            set { _low_amt = value; }
            get { return _low_amt; }
        }
        /// <summary>
        /// 消费上限
        /// </summary>
        public decimal hight_amt
        {
            set { _hight_amt = value; }
            get { return _hight_amt; }
        }
        /// <summary>
        /// 积分贡献比例
        /// </summary>
        public decimal vip_amt
        {
            set { _vip_amt = value; }
            get { return _vip_amt; }
        }
        /// <summary>
        /// 贡献次数
        /// </summary>
        public int vip_num
        {
            set { _vip_num = value; }
            get { return _vip_num; }
        }
        /// <summary>
        /// Spare numeric and text slots with no meaning set by this class. They are copied by Clone
        /// like every other field.
        /// </summary>
        public decimal num1
        {
            set { _num1 = value; }
            get { return _num1; }
        }
        public decimal num2
        {
            set { _num2 = value; }
            get { return _num2; }
        }
        public decimal num3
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
        #region ICloneable 成员

        /// <summary>
        /// Shallow copy: all fields are strings, decimals or an int, so changes to the copy stay on
        /// the copy. The caller casts the returned object back to t_zt_vip_jfset.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
