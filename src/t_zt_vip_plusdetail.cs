/*
 * Holds one item line of an add-on purchase sheet: the special price, a stop flag and date, and
 * monthly and yearly caps on quantity and spend. Properties only read and write fields, and Clone
 * gives a shallow copy.
 */
using System;
using PubVIP;


namespace PubVIP
{
    /// <summary>
    /// 加价换购明细表
    /// </summary>
	[Serializable]
    public class t_zt_vip_plusdetail : BaseEntity, ICloneable
	{
		#region Model
		private string _sheet_no;
		private string _item_no;
        /// <summary>
        /// stop_flag is a free string and stop_date a nullable date; nothing here keeps them
        /// consistent, so a stop date can exist while the flag is null.
        /// </summary>
        private string _stop_flag;
		private DateTime? _stop_date;
		private decimal _plus_price;
		/// <summary>
		/// The caps start at 0 and accept any decimal, including negatives.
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
		/// 有效标志
		/// </summary>
		public string stop_flag
		{
			set{ _stop_flag=value;}
			get{return _stop_flag;}
		}
		public DateTime? stop_date
		{
			set{ _stop_date=value;}
			get{return _stop_date;}
		}
		/// <summary>
		/// 加价换购价格
		/// </summary>
		public decimal plus_price
		{
			set{ _plus_price=value;}
			get{return _plus_price;}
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
        /// Shallow copy; every field is a string, decimal or nullable date, so the copy is
        /// independent for edits. The caller casts it to t_zt_vip_plusdetail.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
