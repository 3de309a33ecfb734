namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_recharge_temp:实体类(属性说明自动提取数据库字段的描述信息) vip卡影响后经营投入(充值类) / 卡调整 / 卡换卡 型的操作
    /// </summary>
    public class t_zt_vip_recharge_temp
    {
        /// <summary>
        /// Not serializable and not cloneable; only an operation type and two amounts are kept
        /// here.
        /// </summary>
        public t_zt_vip_recharge_temp()
        { }
        #region Model
        private string _oper_type;
        private decimal _add_amt;
        /// <summary>
        /// after_amt here is a plain, persisted-style property, unlike the ignored after_amt on
        /// t_zt_vip_recharge_flow.
        /// </summary>
        private decimal _after_amt;

        /// <summary>
        /// 操作类型 0:卡充值   1:积分兑换 
        /// </summary>
        public string oper_type
        {
            set { _oper_type = value; }
            get { return _oper_type; }
        }
        /// <summary>
        /// 充值金额。微银 建卡时充值
        /// </summary>
        public decimal add_amt
        {
            set { _add_amt = value; }
            get { return _add_amt; }
        }
        /// <summary>
        /// 充值实付金额。RMB 
        /// </summary>
        public decimal after_amt
        {
            set { _after_amt = value; }
            get { return _after_amt; }
        }
        #endregion Model
    }
}
