/*
 * Describes one gift entry inside a plus plan. It records the plan it belongs to, the plan
 * subtype, the gift type, code and name, the quantity, validity days, gift amount, the cumulative
 * spend it requires, a memo and a gift day. Instances appear in the plan entity as the new-member
 * gift, the each-month gift and the list of further items. Properties are unchecked pass-throughs,
 * and Clone makes a shallow copy that shares no mutable state, since all fields are strings or
 * value types.
 */
using System;
using System.Data.SqlClient;

namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_plusplan_giftitem:实体类(属性说明自动提取数据库字段的描述信息)优种卡包含赠品项目
    /// </summary>
    [Serializable]
    public class t_zt_vip_plusplan_giftitem : BaseEntity, ICloneable
    {
        #region Model

        /// <summary>
        /// Links this item back to the owning plan's plus_planno.
        /// </summary>
        private string _plus_planno;
        private string _plan_type;
        private string _gift_type;
        private string _gift_no;
        private string _gift_name;
        /// <summary>
        /// gift_qty is decimal, so fractional quantities are accepted; gift_qty and gift_amt are
        /// both stored, and neither is cleared when the other is used.
        /// </summary>
        private decimal _gift_qty;
        private int _valid_day;
        private decimal _gift_amt;
        /// <summary>
        /// Non-nullable, so an item with no spend requirement reads 0 here.
        /// </summary>
        private decimal _gift_acc;
        private string _memo;
        /// <summary>
        /// Defaults to 0; its property comment gives it meaning only for the by-day subtype, so
        /// other subtypes leave it at 0.
        /// </summary>
        private int _gift_day;
        public string plus_planno
        {
            set { _plus_planno = value; }
            get { return _plus_planno; }
        }
        /// <summary>
        /// 方案子类型 01- 买一送一即时赠送,02-按月送计次赠品,03-按天送计次赠品
        /// </summary>
        public string plan_type
        {
            set { _plan_type = value; }
            get { return _plan_type; }
        }
        /// <summary>
        /// 赠品类型。大类为DT，部类为BL，FL-微银,RT-代金券,OT-一线赠品
        /// </summary>
        public string gift_type
        {
            set { _gift_type = value; }
            get { return _gift_type; }
        }
        /// <summary>
        /// 赠品代号（大类或部类或一线赠品编码）
        /// </summary>
        public string gift_no
        {
            set { _gift_no = value; }
            get { return _gift_no; }
        }
        /// <summary>
        /// 赠品名称。大类或部类
        /// </summary>
        public string gift_name
        {
            set { _gift_name = value; }
            get { return _gift_name; }
        }
        /// <summary>
        /// 赠送数量
        /// </summary>
        public decimal gift_qty
        {
            set { _gift_qty = value; }
            get { return _gift_qty; }
        }
        /// <summary>
        /// 有效期限
        /// </summary>
        public int valid_day
        {
            set { _valid_day = value; }
            get { return _valid_day; }
        }
        /// <summary>
        /// 赠送金额，按金额赠送选择的方式
        /// </summary>
        public decimal gift_amt
        {
            set { _gift_amt = value; }
            get { return _gift_amt; }
        }
        /// <summary>
        /// 满足累计消费金额
        /// </summary>
        public decimal gift_acc
        {
            set { _gift_acc = value; }
            get { return _gift_acc; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// 赠送日期,按天赠送才有此日期
        /// </summary>
        public int gift_day
        {
            set { _gift_day = value; }
            get { return _gift_day; }
        }
        #endregion Model
        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Applying this to each gift item a cloned plan shares detaches that item from the
            // original plan.
            return this.MemberwiseClone();
        }

        #endregion


    }
}
