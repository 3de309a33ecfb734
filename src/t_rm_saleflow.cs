/*
 * Sale flow entity holding item codes and class, prices, quantity and amount, operator and shift
 * data, promotion fields and member accrual fields. Strings start as empty strings except
 * temp_dram_flag ("0") and sell_way ("A"), decimals other than flow_id start at 0, and oper_date
 * starts at DateTime.MinValue. It derives from BaseEntity, is Serializable and offers a shallow
 * Clone.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 销售流水
    /// </summary>
    [Serializable]
    public class t_rm_saleflow : BaseEntity, ICloneable
    {
        /// <summary>
        /// Starts at 1 rather than 0 for a new instance; nothing in this class changes it.
        /// </summary>
        private decimal _flow_id = 1;
        /// <summary>
        /// 自增项
        /// </summary>
        public decimal flow_id
        {
            get { return _flow_id; }
            set { _flow_id = value; }
        }

        /// <summary>
        /// String backing fields start as String.Empty, so reading a property never yields null
        /// unless a caller assigns null.
        /// </summary>
        private string _flow_no = string.Empty;
        /// <summary>
        /// 小票号
        /// </summary>
        public string flow_no
        {
            get { return _flow_no; }
            set { _flow_no = value; }
        }

        private string _branch_no = string.Empty;
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        private string _item_no = string.Empty;
        /// <summary>
        /// 商品
        /// </summary>
        public string item_no
        {
            get { return _item_no; }
            set { _item_no = value; }
        }

        private string _item_clsno = string.Empty;
        /// <summary>
        /// 商品品类
        /// </summary>
        public string item_clsno
        {
            get { return _item_clsno; }
            set { _item_clsno = value; }
        }

        private string _item_brand = string.Empty;
        /// <summary>
        /// 商品品牌
        /// </summary>
        public string item_brand
        {
            get { return _item_brand; }
            set { _item_brand = value; }
        }
        private string _main_supcust = string.Empty;
        /// <summary>
        /// 主供应商
        /// </summary>
        public string main_supcust
        {
            get { return _main_supcust; }
            set { _main_supcust = value; }
        }

        /// <summary>
        /// source_price, sale_price, sale_qnty and sale_money are independent values; this class
        /// computes none of them from the others, so any relation between them is set by callers.
        /// </summary>
        private decimal _source_price;
        /// <summary>
        /// 原价
        /// </summary>
        public decimal source_price
        {
            get { return _source_price; }
            set { _source_price = value; }
        }

        private decimal _sale_price;
        /// <summary>
        /// 售价
        /// </summary>
        public decimal sale_price
        {
            get { return _sale_price; }
            set { _sale_price = value; }
        }

        private decimal _sale_qnty;
        /// <summary>
        /// 数量
        /// </summary>
        public decimal sale_qnty
        {
            get { return _sale_qnty; }
            set { _sale_qnty = value; }
        }

        private decimal _sale_money;
        /// <summary>
        /// 实际金额
        /// </summary>
        public decimal sale_money
        {
            get { return _sale_money; }
            set { _sale_money = value; }
        }

        /// <summary>
        /// sell_way defaults to "A", the same default the payment flow entity uses.
        /// </summary>
        private string _sell_way = "A";
        /// <summary>
        /// 交易方式
        /// </summary>
        public string sell_way
        {
            get { return _sell_way; }
            set { _sell_way = value; }
        }

        private string _oper_id = string.Empty;
        /// <summary>
        /// 操作工号
        /// </summary>
        public string oper_id
        {
            get { return _oper_id; }
            set { _oper_id = value; }
        }

        private string _sale_man = string.Empty;
        /// <summary>
        /// 导购员
        /// </summary>
        public string sale_man
        {
            get { return _sale_man; }
            set { _sale_man = value; }
        }

        /// <summary>
        /// No initializer, so an unset oper_date is DateTime.MinValue, unlike the pos flow entity,
        /// which starts with the construction time.
        /// </summary>
        private DateTime _oper_date;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date
        {
            get { return _oper_date; }
            set { _oper_date = value; }
        }

        /// <summary>
        /// remote_flag and com_flag start empty here, while the pos flow entity starts its fields
        /// of the same names at "0".
        /// </summary>
        private string _remote_flag = string.Empty;
        /// <summary>
        /// 异地标志
        /// </summary>
        public string remote_flag
        {
            get { return _remote_flag; }
            set { _remote_flag = value; }
        }

        private string _shift_no = string.Empty;
        /// <summary>
        /// 班次号
        /// </summary>
        public string shift_no
        {
            get { return _shift_no; }
            set { _shift_no = value; }
        }

        private string _com_flag = string.Empty;
        /// <summary>
        /// 券核销
        /// </summary>
        public string com_flag
        {
            get { return _com_flag; }
            set { _com_flag = value; }
        }

        /// <summary>
        /// 特价标志
        /// </summary>
        private string _spec_flag = string.Empty;
        /// <summary>
        /// spec_flag starts empty, and no code in this class ties it to spec_sheetno or plan_no.
        /// </summary>
        public string spec_flag
        {
            get { return _spec_flag; }
            set { _spec_flag = value; }
        }

        /// <summary>
        /// pref_amt and in_price are non-nullable decimals and read as 0 until assigned.
        /// </summary>
        private decimal _pref_amt;
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal pref_amt
        {
            get { return _pref_amt; }
            set { _pref_amt = value; }
        }
        private decimal _in_price;
        /// <summary>
        /// 进价
        /// </summary>
        public decimal in_price
        {
            get { return _in_price; }
            set { _in_price = value; }
        }
        /// <summary>
        /// posid starts empty here, while the pos flow entity's posid starts null.
        /// </summary>
        private string _posid = string.Empty;
        /// <summary>
        /// 收银机ID
        /// </summary>
        public string posid
        {
            get { return _posid; }
            set { _posid = value; }
        }

        private string _spec_sheetno = string.Empty;
        /// <summary>
        /// 特卖单号
        /// </summary>
        public string spec_sheetno
        {
            get { return _spec_sheetno; }
            set { _spec_sheetno = value; }
        }
        private string _voucher_no = string.Empty;
        /// <summary>
        /// 传票号
        /// </summary>
        public string voucher_no
        {
            get { return _voucher_no; }
            set { _voucher_no = value; }
        }

        /// <summary>
        /// Starts as an empty string; vip_acc_num beside it is a separate decimal starting at 0 and
        /// is not updated when this flag changes.
        /// </summary>
        private string _vip_acc_flag = string.Empty;
        /// <summary>
        /// 会员累计标志1 要累计 0 不累计
        /// </summary>
        public string vip_acc_flag
        {
            get { return _vip_acc_flag; }
            set { _vip_acc_flag = value; }
        }
        private decimal _vip_acc_num;
        /// <summary>
        /// 会员累计折扣额
        /// </summary>
        public decimal vip_acc_num
        {
            get { return _vip_acc_num; }
            set { _vip_acc_num = value; }
        }

        /// <summary>
        /// Defaults to "0", so a new line is not marked as a temporary member until it is set to
        /// "1".
        /// </summary>
        private string _temp_dram_flag = "0";
        /// <summary>
        /// 临时会员标志，1为临时会员
        /// </summary>
        public string temp_dram_flag
        {
            get { return _temp_dram_flag; }
            set { _temp_dram_flag = value; }
        }

        private string _plan_no = string.Empty;
        /// <summary>
        /// 促销计划编号
        /// </summary>
        public string plan_no
        {
            get { return _plan_no; }
            set { _plan_no = value; }
        }

        /// <summary>
        /// temp_vip_jf is a plain decimal starting at 0; this class never adds to it, so any
        /// accumulation is done by whoever assigns it.
        /// </summary>
        private decimal _temp_vip_jf;
        /// <summary>
        /// 积分累积,临时会员积分商品临时存储积分
        /// </summary>
        public decimal temp_vip_jf
        {
            get { return _temp_vip_jf; }
            set { _temp_vip_jf = value; }
        }

        /// <summary>
        /// Shallow copy of all fields, including any from BaseEntity; assigning members on the copy
        /// leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
