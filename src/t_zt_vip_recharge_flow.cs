using System;
using System.Data.SqlClient;
using SqlSugar;

namespace PubVIP
{
    /// <summary>
	/// t_zt_vip_recharge_flow:实体类(属性说明自动提取数据库字段的描述信息) VIP卡交易流水
	/// </summary>
    [Serializable]
	public class t_zt_vip_recharge_flow : BaseEntity,ICloneable
	{
		#region Model
		/// <summary>
		/// Private fields are declared inside one Model region and the properties inside a second
		/// region with the same name.
		/// </summary>
		private string _vip_no;
		private string _branch_no;
		private string _flow_no;
		private string _oper_type;
		private string _pay_way;
		/// <summary>
		/// coin_rate is a decimal and reads as zero when unset; this class does not compute add_amt
		/// from pay_amt with it.
		/// </summary>
		private decimal _coin_rate;
		private decimal _add_amt;
		private decimal _pay_amt;
		private decimal _giv_amt;
		private string _limit_type;
		private decimal _limit_amt;
		private decimal _giv_acc;
		private string _oper_id;
		private DateTime? _oper_date;
		private string _memo;
        /// <summary>
        /// after_amt is stored only in memory; the attribute on its property keeps it out of the
        /// table.
        /// </summary>
        private decimal _after_amt;

        #endregion Model

		#region Model
		/// <summary>
		/// VIP卡号
		/// </summary>
        public string vip_no
		{
			set{ _vip_no=value;}
			get{return _vip_no;}
		}
		/// <summary>
		/// 机构
		/// </summary>
        public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 流水号
		/// </summary>
        public string flow_no
		{
			set{ _flow_no=value;}
			get{return _flow_no;}
		}
		/// <summary>
		/// 操作类型 0:卡充值  1:积分兑换
		/// </summary>
        public string oper_type
		{
			set{ _oper_type=value;}
			get{return _oper_type;}
		}
		/// <summary>
		/// 支付方式 XJ-现金  PRO-微杉付
		/// </summary>
        public string pay_way
		{
			set{ _pay_way=value;}
			get{return _pay_way;}
		}
		/// <summary>
		/// 币种汇率
		/// </summary>
        public decimal coin_rate
		{
			set{ _coin_rate=value;}
			get{return _coin_rate;}
		}
		/// <summary>
		/// 充值金额。微银
		/// </summary>
        public decimal add_amt
		{
			set{ _add_amt=value;}
			get{return _add_amt;}
		}
		/// <summary>
		/// 充值实付金额。RMB
		/// </summary>
        public decimal pay_amt
		{
			set{ _pay_amt=value;}
			get{return _pay_amt;}
		}
		/// <summary>
		/// 赠送金额 充值赠送与消费
		/// </summary>
        public decimal giv_amt
		{
			set{ _giv_amt=value;}
			get{return _giv_amt;}
		}
		/// <summary>
		/// 限制类型 0(不限制) 10(累计充值金额) 20(当前卡值) 25(积分限制)
		/// </summary>
        public string limit_type
		{
			set{ _limit_type=value;}
			get{return _limit_type;}
		}
		/// <summary>
		/// 限制金额
		/// </summary>
        public decimal limit_amt
		{
			set{ _limit_amt=value;}
			get{return _limit_amt;}
		}
		/// <summary>
		/// 赠送累计
		/// </summary>
        public decimal giv_acc
		{
			set{ _giv_acc=value;}
			get{return _giv_acc;}
		}
		/// <summary>
		/// 操作员
		/// </summary>
        public string oper_id
		{
			set{ _oper_id=value;}
			get{return _oper_id;}
		}
		/// <summary>
		/// 操作日期
		/// </summary>
        public DateTime? oper_date
		{
			set{ _oper_date=value;}
			get{return _oper_date;}
		}
		/// <summary>
		/// 备注
		/// </summary>
        public string memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}

        /// <summary>
        /// IsIgnore makes SqlSugar skip this column on insert, update and select, so after_amt is
        /// never persisted and is not filled in by queries.
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public decimal after_amt
		{
			set{_after_amt=value;}
			get{return _after_amt;}
		}
		#endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Shallow copy; all members are strings or value types.
            return this.MemberwiseClone();
        }

        #endregion
	}
}
