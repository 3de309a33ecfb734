/*
 * Holds one member's running totals at one branch, with nullable amounts, an operator stamp and
 * spare slots; every property reads and writes its own private field, and the class has no base
 * type, no Clone and no SqlSugar attributes.
 */
using System;

namespace PubVIP
{
		/// <summary>
		/// 销售统计表
		/// </summary>
		[Serializable]
		public class t_zt_vip_acc_sum
		{
				/// <summary>
				/// The empty constructor sets nothing, so a new object has null in every decimal?
				/// and string property and DateTime.MinValue in oper_date.
				/// </summary>
				public t_zt_vip_acc_sum()
				{
				}
				#region Model

				private string _vip_no;
				private string _branch_no;
				/// <summary>
				/// These amounts are decimal?, so null means no figure, which is distinct from 0.
				/// Lifted arithmetic passes null along: sum_salenum + sum_deductionnum with values
				/// 5m and null gives null, not 5m. Callers that want a number should use
				/// GetValueOrDefault() or ?? 0.
				/// </summary>
				private decimal? _sum_salenum;
				private decimal? _sum_deductionnum;
				private decimal? _sum_surplusnum;
				private decimal? _sale_qty;
				private DateTime _time_stamp;
				private string _oper_id;
				/// <summary>
				/// Not nullable, unlike the amounts, so an unset oper_date reads as
				/// DateTime.MinValue and cannot be told apart from a stored minimum date.
				/// </summary>
				private DateTime _oper_date;
				private decimal? _num1;
				private decimal? _num2;
				private decimal? _num3;
				private string _other1;
				private string _other2;
				private string _other3;
				private string _memo;
				private decimal? _sale_sumamt;
				/// <summary>
				/// acc_sum and surplus_num are strings, kept separately from the decimal?
				/// sum_surplusnum. Nothing here converts between them or keeps them in step.
				/// </summary>
				private string _acc_sum;
				private string _surplus_num;

				public string vip_no
				{
						set
						{
								_vip_no = value;
						}
						get
						{
								return _vip_no;
						}
				}
				public string branch_no
				{
						set
						{
								_branch_no = value;
						}
						get
						{
								return _branch_no;
						}
				}
				/// <summary>
				/// 累计消费
				/// </summary>
				public decimal? sum_salenum
				{
						set
						{
								_sum_salenum = value;
						}
						get
						{
								return _sum_salenum;
						}
				}
				/// <summary>
				/// 累计扣减
				/// </summary>
				public decimal? sum_deductionnum
				{
						set
						{
								_sum_deductionnum = value;
						}
						get
						{
								return _sum_deductionnum;
						}
				}
				/// <summary>
				/// 累计剩余
				/// </summary>
				public decimal? sum_surplusnum
				{
						set
						{
								_sum_surplusnum = value;
						}
						get
						{
								return _sum_surplusnum;
						}
				}
				public decimal? sale_qty
				{
						set
						{
								_sale_qty = value;
						}
						get
						{
								return _sale_qty;
						}
				}
				public string oper_id
				{
						set
						{
								_oper_id = value;
						}
						get
						{
								return _oper_id;
						}
				}
				/// <summary>
				/// Setting this never touches sum or count fields; each property is independent.
				/// </summary>
				public DateTime oper_date
				{
						set
						{
								_oper_date = value;
						}
						get
						{
								return _oper_date;
						}
				}
				public decimal? num1
				{
						set
						{
								_num1 = value;
						}
						get
						{
								return _num1;
						}
				}
				public decimal? num2
				{
						set
						{
								_num2 = value;
						}
						get
						{
								return _num2;
						}
				}
				public decimal? num3
				{
						set
						{
								_num3 = value;
						}
						get
						{
								return _num3;
						}
				}
				public string other1
				{
						set
						{
								_other1 = value;
						}
						get
						{
								return _other1;
						}
				}
				public string other2
				{
						set
						{
								_other2 = value;
						}
						get
						{
								return _other2;
						}
				}
				public string other3
				{
						set
						{
								_other3 = value;
						}
						get
						{
								return _other3;
						}
				}
				public string memo
				{
						set
						{
								_memo = value;
						}
						get
						{
								return _memo;
						}
				}
				/// <summary>
				/// 消费总金额
				/// </summary>
				public decimal? sale_sumamt
				{
						set
						{
								_sale_sumamt = value;
						}
						get
						{
								return _sale_sumamt;
						}
				}
				public string acc_sum
				{
						set
						{
								_acc_sum = value;
						}
						get
						{
								return _acc_sum;
						}
				}
				public string surplus_num
				{
						set
						{
								_surplus_num = value;
						}
						get
						{
								return _surplus_num;
						}
				}
				#endregion Model

		}
}
