/*
 * Records one VIP card's enrolment in a plus plan: the plan and card numbers, the active date
 * range, the stop state and date, the last activity date, a notice flag, a consumption threshold,
 * a validity length and the sale and source prices. It is a bare data holder whose properties pass
 * straight through to their fields, and Clone returns a shallow copy that shares nothing mutable.
 */
using System;
namespace PubVIP
{
	/// <summary>
	/// t_zt_vip_plusinfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    [Serializable]
	public class t_zt_vip_plusinfo : BaseEntity, ICloneable
	{
		#region Model
		private string _plus_planno;
		private string _vip_no;
		private DateTime? _start_date;
		private DateTime? _end_date;
		/// <summary>
		/// stop_flag and stop_date are set independently; no property here ties one to the other.
		/// </summary>
		private string _stop_flag;
		private DateTime? _stop_date;
		private DateTime? _last_date;
		private string _tip_flag;
		/// <summary>
		/// Non-nullable, so an unset threshold reads as 0.
		/// </summary>
		private decimal _limit_consume;
		private string _memo;
        /// <summary>
        /// valid_days is text here, while the plan entity stores its own valid_days as an int, so
        /// copying between the two needs a conversion.
        /// </summary>
        private string _valid_days;
        /// <summary>
        /// sale_price and source_price share their names and decimal type with the plan entity's
        /// price fields, so they can be assigned across directly.
        /// </summary>
        private decimal _sale_price;
        private decimal _source_price;

        public string plus_planno
		{
			set{_plus_planno=value;}
			get{return _plus_planno;}
		}
        public string vip_no
		{
			set{_vip_no=value;}
			get{return _vip_no;}
		}
        public DateTime? start_date
		{
			set{_start_date=value;}
			get{return _start_date;}
		}
        public DateTime? end_date
		{
			set{_end_date=value;}
			get{return _end_date;}
		}
        public string stop_flag
		{
			set{_stop_flag=value;}
			get{return _stop_flag;}
		}
        public DateTime? stop_date
		{
			set{_stop_date=value;}
			get{return _stop_date;}
		}
        public DateTime? last_date
		{
			set{_last_date=value;}
			get{return _last_date;}
		}
        public string tip_flag
		{
			set{_tip_flag=value;}
			get{return _tip_flag;}
		}
        public decimal limit_consume
		{
			set{_limit_consume=value;}
			get{return _limit_consume;}
		}
        public string memo
		{
			set{_memo=value;}
			get{return _memo;}
		}
        public string valid_days
        {
            set { _valid_days = value; }
            get { return _valid_days; }
        }
        public decimal sale_price
        {
            set { _sale_price = value; }
            get { return _sale_price; }
        }
        public decimal source_price
        {
            set { _source_price = value; }
            get { return _source_price; }
        }
        #endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // All fields are strings or value types, so the memberwise copy is fully independent
            // of its source.
            return this.MemberwiseClone();
        }

        #endregion
	}
}
