/*
 * Holds one add-on purchase item for one branch under a plan sheet, with its special price, an
 * optional date window and monthly and yearly caps on quantity and spend. It repeats the price and
 * cap fields of t_zt_vip_plusdetail and adds branch_no and the dates; Clone gives a shallow copy.
 */
using System;
using PubVIP;

namespace PubVIP
{
    /// <summary>
    /// 加价换购item_info
    /// </summary>
	[Serializable]
    public class t_zt_vip_plus_iteminfo : BaseEntity, ICloneable
	{
		#region Model
		private string _sheet_no;
		private string _item_no;
		private string _branch_no;
		private decimal _plus_price;
		/// <summary>
		/// Nullable dates, so a missing window is null. Nothing checks that start_date comes before
		/// end_date.
		/// </summary>
		private DateTime? _start_date;
		private DateTime? _end_date;
		/// <summary>
		/// All four caps are decimals starting at 0. This class does not decide whether 0 means no
		/// cap or no purchases allowed; that is left to the code that reads them.
		/// </summary>
		private decimal _limit_month_qty;
		private decimal _limit_month_consume;
		private decimal _limit_year_qty;
		private decimal _limit_year_consume;
		/// <summary>
		/// 活动主表单号
		/// </summary>
		public string sheet_no
		{
			set{ _sheet_no=value;}
			get{return _sheet_no;}
		}
		/// <summary>
		/// item_no
		/// </summary>
		public string item_no
		{
			set{ _item_no=value;}
			get{return _item_no;}
		}
		/// <summary>
		/// 门店业务编号
		/// </summary>
		public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 加价换购价
		/// </summary>
		public decimal plus_price
		{
			set{ _plus_price=value;}
			get{return _plus_price;}
		}
		/// <summary>
		/// 特价起用日
		/// </summary>
		public DateTime? start_date
		{
			set{ _start_date=value;}
			get{return _start_date;}
		}
		/// <summary>
		/// 特价停用日
		/// </summary>
		public DateTime? end_date
		{
			set{ _end_date=value;}
			get{return _end_date;}
		}
		/// <summary>
		/// 单月限购数量
		/// </summary>
		public decimal limit_month_qty
		{
			set{ _limit_month_qty=value;}
			get{return _limit_month_qty;}
		}
		/// <summary>
		/// 单月限购金额
		/// </summary>
		public decimal limit_month_consume
		{
			set{ _limit_month_consume=value;}
			get{return _limit_month_consume;}
		}
		/// <summary>
		/// 年度限购数量
		/// </summary>
		public decimal limit_year_qty
		{
			set{ _limit_year_qty=value;}
			get{return _limit_year_qty;}
		}
		/// <summary>
		/// 年度限购金额
		/// </summary>
		public decimal limit_year_consume
		{
			set{ _limit_year_consume=value;}
			get{return _limit_year_consume;}
		}
		#endregion Model
        #region ICloneable 成员

        /// <summary>
        /// Shallow copy of string, decimal and nullable date fields; the caller casts the object
        /// back to t_zt_vip_plus_iteminfo.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
