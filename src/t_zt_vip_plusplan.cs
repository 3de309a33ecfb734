/*
 * Defines a plus plan: its number and name, sale and cost price, validity in days, and target
 * member type. It also holds commission and rebate settings, flags for demo, stop, special and
 * check behaviour, an automatic member-type change, spare text fields and the operator stamp.
 * Beyond these scalar settings it holds three references to gift item objects: a single new-member
 * gift, a single each-month gift, and a list of further gift items. These references are the only
 * state a copy can share, because Clone is shallow and a cloned plan points at the same gift item
 * objects and the same list as its source.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_plusplan:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class t_zt_vip_plusplan : BaseEntity, ICloneable
    {
        #region Model

        private string _plus_planno;
        private string _plus_planname;
        private decimal _sale_price;
        private decimal _source_price;
        /// <summary>
        /// Whole days as an int; reads 0 when never set.
        /// </summary>
        private int _valid_days;
        /// <summary>
        /// A code string; the property comment lists the codes, and nothing here rejects other
        /// values.
        /// </summary>
        private string _vip_type;
        private string _comsn_type;
        /// <summary>
        /// comsn_rate and rebate_rate are plain decimals; this class fixes neither their scale nor
        /// a range.
        /// </summary>
        private decimal _comsn_rate;
        private string _demo_flag;
        private string _stop_flag;
        /// <summary>
        /// Non-nullable, so an unset consumption limit reads as 0.
        /// </summary>
        private decimal _limit_consume;
        private string _rebate_flag;
        private decimal _rebate_rate;
        private string _spec_flag;
        private string _check_flag;
        private string _check_items;
        /// <summary>
        /// auto_viptype_flag and auto_viptype are stored separately; setting the flag does not
        /// require or check a target type.
        /// </summary>
        private string _auto_viptype_flag;
        private string _auto_viptype;
        private string _other1;
        private string _other2;
        private string _other3;
        private string _memo;
        private string _oper_id;
        private DateTime? _oper_date;

        /// <summary>
        /// 主题组合编号
        /// </summary>
        public string plus_planno
        {
            set { _plus_planno = value; }
            get { return _plus_planno; }
        }
        /// <summary>
        /// 主题方案名称
        /// </summary>
        public string plus_planname
        {
            set { _plus_planname = value; }
            get { return _plus_planname; }
        }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal sale_price
        {
            set { _sale_price = value; }
            get { return _sale_price; }
        }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal source_price
        {
            set { _source_price = value; }
            get { return _source_price; }
        }
        /// <summary>
        /// 有效期限
        /// </summary>
        public int valid_days
        {
            set { _valid_days = value; }
            get { return _valid_days; }
        }
        /// <summary>
        /// 会员类型   02：普通，，03：VIP，04：VVIP，05：指定营业员（TM）
        /// </summary>
        public string vip_type
        {
            set { _vip_type = value; }
            get { return _vip_type; }
        }
        /// <summary>
        /// 提成方式
        /// </summary>
        public string comsn_type
        {
            set { _comsn_type = value; }
            get { return _comsn_type; }
        }
        /// <summary>
        /// 提成比例
        /// </summary>
        public decimal comsn_rate
        {
            set { _comsn_rate = value; }
            get { return _comsn_rate; }
        }
        /// <summary>
        /// 是否是体验版本
        /// </summary>
        public string demo_flag
        {
            set { _demo_flag = value; }
            get { return _demo_flag; }
        }
        /// <summary>
        /// 1:有效，0：无效
        /// </summary>
        public string stop_flag
        {
            set { _stop_flag = value; }
            get { return _stop_flag; }
        }
        /// <summary>
        /// 累计消费满足金额
        /// </summary>
        public decimal limit_consume
        {
            set { _limit_consume = value; }
            get { return _limit_consume; }
        }
        /// <summary>
        /// 返点标志
        /// </summary>
        public string rebate_flag
        {
            set { _rebate_flag = value; }
            get { return _rebate_flag; }
        }
        /// <summary>
        /// 代理商返点比例
        /// </summary>
        public decimal rebate_rate
        {
            set { _rebate_rate = value; }
            get { return _rebate_rate; }
        }
        /// <summary>
        /// 特殊定制
        /// </summary>
        public string spec_flag
        {
            set { _spec_flag = value; }
            get { return _spec_flag; }
        }
        /// <summary>
        /// 检查标志
        /// </summary>
        public string check_flag
        {
            set { _check_flag = value; }
            get { return _check_flag; }
        }
        /// <summary>
        /// 检查项目
        /// </summary>
        public string check_items
        {
            set { _check_items = value; }
            get { return _check_items; }
        }
        /// <summary>
        /// 自动转型标志 
        /// </summary>
        public string auto_viptype_flag
        {
            set { _auto_viptype_flag = value; }
            get { return _auto_viptype_flag; }
        }
        /// <summary>
        /// 自动转型
        /// </summary>
        public string auto_viptype
        {
            set { _auto_viptype = value; }
            get { return _auto_viptype; }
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
        /// <summary>
        /// 套卡备注
        /// </summary>
        public string other3
        {
            set { _other3 = value; }
            get { return _other3; }
        }
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        public DateTime? oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }

        /// <summary>
        /// Backs newGivGift; it is null until a caller assigns it, and nothing here creates a
        /// default item.
        /// </summary>
        private t_zt_vip_plusplan_giftitem _NewGivGift;

        public t_zt_vip_plusplan_giftitem newGivGift
        {
            get { return _NewGivGift; }
            set { _NewGivGift = value; }
        }

        /// <summary>
        /// Backs eachMonthGiv; it is also null until assigned.
        /// </summary>
        private t_zt_vip_plusplan_giftitem _EachMonthGiv;

        public t_zt_vip_plusplan_giftitem eachMonthGiv
        {
            get { return _EachMonthGiv; }
            set { _EachMonthGiv = value; }
        }

        /// <summary>
        /// givItems starts as null rather than an empty list, so readers must check for null before
        /// iterating or adding.
        /// </summary>
        private List<t_zt_vip_plusplan_giftitem> _GivItems;
        public List<t_zt_vip_plusplan_giftitem> givItems
        {
            get { return _GivItems; }
            set { _GivItems = value; }
        }


        #endregion Model
        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Shallow copy: string and value fields are independent, but newGivGift, eachMonthGiv
            // and the givItems list are shared, so adding to the clone's list or editing one of
            // its gift items also changes the original; each gift item has its own Clone that a
            // caller can apply.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
