/*
 * Records one deposit or gift entry on a VIP card. It holds the card, branch and account number,
 * an entry id, the amount type and the amount granted, how much has been spent and what remains,
 * and the last spend date. It also carries a pay rate, a limit type and class, a validity window
 * with a valid flag, the operator stamp, the plan number and spare fields. It is a plain property
 * bag with no checks, so the relation between the granted, spent and remaining amounts is kept by
 * whoever updates it. Clone returns a shallow copy that shares nothing mutable.
 */
using System;

namespace PubVIP
{
    /// <summary>
	/// t_zt_vip_savgiv_flow:实体类(属性说明自动提取数据库字段的描述信息) VIP卡存赠流水明细
	/// </summary>
    [Serializable]
	public class t_zt_vip_savgiv_flow : BaseEntity,ICloneable
	{
		#region Model
		private string _vip_no;
		private string _branch_no;
		private string _add_flowno;
		/// <summary>
		/// An int that reads 0 when never set.
		/// </summary>
		private int _flow_id;
		/// <summary>
		/// A code string; the property comment lists the codes and how each amount type arises.
		/// </summary>
		private string _givamt_type;
		/// <summary>
		/// giv_amt, dec_num and last_amt are separate decimals, and nothing here recomputes
		/// last_amt when giv_amt or dec_num is set, so all three must be written together.
		/// </summary>
		private decimal _giv_amt;
		private decimal _dec_num;
		private decimal _last_amt;
		private DateTime? _last_date;
		private decimal _pay_rate;
		/// <summary>
		/// Per the property comments, codes 10 and 20 here mean the reverse of 10 and 20 in the
		/// recharge flow's limit_type, so values cannot be copied between the two unchanged.
		/// </summary>
		private string _limit_type;
		private string _check_cls;
		/// <summary>
		/// begin_date and end_date are nullable, and null leaves that end open; nothing here checks
		/// their order or matches valid_flag against them.
		/// </summary>
		private DateTime? _begin_date;
		private DateTime? _end_date;
		private string _valid_flag;
		private string _oper_id;
		private DateTime? _oper_date;
		private string _plan_no;
		private string _memo;
		/// <summary>
		/// num1 to num3 are non-nullable and read 0 when unset.
		/// </summary>
		private decimal _num1;
		private decimal _num2;
		private decimal _num3;
		private string _other1;
		private string _other2;
		private string _other3;
		/// <summary>
		/// VIP卡号
		/// </summary>
        public string vip_no
		{
			set{_vip_no=value;}
			get{return _vip_no;}
		}
		/// <summary>
		/// 机构
		/// </summary>
        public string branch_no
		{
			set{_branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 卡账号
		/// </summary>
        public string add_flowno
		{
			set{_add_flowno=value;}
			get{return _add_flowno;}
		}
		/// <summary>
		/// 赠投资金流水号
		/// </summary>
        public int flow_id
		{
			set{_flow_id=value;}
			get{return _flow_id;}
		}
		/// <summary>
		/// 存入金额类型 0可消费微银  1赠送 23积分  1)充值成功后产生可消费微银 可消费微银账户 
        /// 累计充值金额</=限制金额 否则产生赠送微银用于消费   例：充1000可以获得1000微银、+100元赠送微银用于消费
        /// 2)当天交易产生的积分自动转为可消费微银。当前卡值对应的积分小于普通卡值积分系数，则自动转成可消费微银的积分 
        /// VIP积分账户
		/// </summary>
        public string givamt_type
		{
			set{_givamt_type=value;}
			get{return _givamt_type;}
		}
		/// <summary>
		/// 赠送金额
		/// </summary>
        public decimal giv_amt
		{
			set{_giv_amt=value;}
			get{return _giv_amt;}
		}
		/// <summary>
		/// 消费金额
		/// </summary>
        public decimal dec_num
		{
			set{_dec_num=value;}
			get{return _dec_num;}
		}
		/// <summary>
		/// 剩余金额
		/// </summary>
        public decimal last_amt
		{
			set{_last_amt=value;}
			get{return _last_amt;}
		}
		/// <summary>
		/// 最后消费日期
		/// </summary>
        public DateTime? last_date
		{
			set{_last_date=value;}
			get{return _last_date;}
		}
		/// <summary>
		/// 支付比例
		/// </summary>
        public decimal pay_rate
		{
			set{_pay_rate=value;}
			get{return _pay_rate;}
		}
		/// <summary>
		/// 受限类型 0:不受限 10:限制当前卡值  20:限制累计充值额
		/// </summary>
        public string limit_type
		{
			set{_limit_type=value;}
			get{return _limit_type;}
		}
		/// <summary>
		/// 限制分类
		/// </summary>
        public string check_cls
		{
			set{_check_cls=value;}
			get{return _check_cls;}
		}
		/// <summary>
		/// 有效开始日期
		/// </summary>
        public DateTime? begin_date
		{
			set{_begin_date=value;}
			get{return _begin_date;}
		}
		/// <summary>
		/// 有效结束日期
		/// </summary>
        public DateTime? end_date
		{
			set{_end_date=value;}
			get{return _end_date;}
		}
		/// <summary>
		/// 有效标志
		/// </summary>
        public string valid_flag
		{
			set{_valid_flag=value;}
			get{return _valid_flag;}
		}
		/// <summary>
		/// 操作员
		/// </summary>
        public string oper_id
		{
			set{_oper_id=value;}
			get{return _oper_id;}
		}
		/// <summary>
		/// 操作日期
		/// </summary>
        public DateTime? oper_date
		{
			set{_oper_date=value;}
			get{return _oper_date;}
		}
		/// <summary>
		/// 方案编号
		/// </summary>
        public string plan_no
		{
			set{_plan_no=value;}
			get{return _plan_no;}
		}
		/// <summary>
		/// 备注
		/// </summary>
        public string memo
		{
			set{_memo=value;}
			get{return _memo;}
		}
        public decimal num1
		{
			set{_num1=value;}
			get{return _num1;}
		}
        public decimal num2
		{
			set{_num2=value;}
			get{return _num2;}
		}
        public decimal num3
		{
			set{_num3=value;}
			get{return _num3;}
		}
        public string other1
		{
			set{_other1=value;}
			get{return _other1;}
		}
        public string other2
		{
			set{_other2=value;}
			get{return _other2;}
		}
        public string other3
		{
			set{_other3=value;}
			get{return _other3;}
		}
		#endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Every field is a string or value type, so the copy is independent of the source.
            return this.MemberwiseClone();
        }

        #endregion


    }
}
