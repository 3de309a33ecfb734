/*
 * Holds one add-on purchase record for a member card: plan and flow numbers, branch, sale, paid
 * and returned amounts, operator and salesperson, validity and delivery flags. Properties only
 * store values, so any totals or date arithmetic happen in other code; Clone gives a shallow copy.
 */
using System;


namespace PubVIP
{
    /// <summary>
    /// 加购流水表
    /// </summary>
	[Serializable]
    public class t_zt_vip_plusflow: BaseEntity, ICloneable
	{
		#region Model
		private string _vip_no;
		private string _card_no;
		private string _card_type;
		private string _plus_no;
		private string _branch_no;
		private string _flow_no;
		/// <summary>
		/// sale_amt, real_amt and return_amt are separate decimals. Nothing here derives one from
		/// another, so a partial return of 20 against a real_amt of 100 is stored as return_amt 20
		/// and real_amt stays 100.
		/// </summary>
		private decimal _sale_amt;
		private decimal _real_amt;
		private string _sell_way;
		private string _oper_id;
		private DateTime? _oper_date;
		private string _sale_man;
		private decimal _return_amt;
		private string _com_flag;
		/// <summary>
		/// valid_days is an int kept next to the nullable start_date and end_date. The class never
		/// computes end_date from start_date plus valid_days, so the caller has to keep them in
		/// step.
		/// </summary>
		private int _valid_days;
		private DateTime? _start_date;
		private DateTime? _end_date;
		/// <summary>
		/// return_flowno, send_flag and month_flag are free strings that start as null.
		/// </summary>
		private string _return_flowno;
        private string _send_flag;
		private string _month_flag;
        private string _memo;
		public string vip_no
		{
			set{ _vip_no=value;}
			get{return _vip_no;}
		}
		public string card_no
		{
			set{ _card_no=value;}
			get{return _card_no;}
		}
		public string card_type
		{
			set{ _card_type=value;}
			get{return _card_type;}
		}
		public string plus_no
		{
			set{ _plus_no=value;}
			get{return _plus_no;}
		}
		public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		public string flow_no
		{
			set{ _flow_no=value;}
			get{return _flow_no;}
		}
		public decimal sale_amt
		{
			set{ _sale_amt=value;}
			get{return _sale_amt;}
		}
		public decimal real_amt
		{
			set{ _real_amt=value;}
			get{return _real_amt;}
		}
		public string sell_way
		{
			set{ _sell_way=value;}
			get{return _sell_way;}
		}
		public string oper_id
		{
			set{ _oper_id=value;}
			get{return _oper_id;}
		}
		public DateTime? oper_date
		{
			set{ _oper_date=value;}
			get{return _oper_date;}
		}
		/// <summary>
		/// 导购员
		/// </summary>
		public string sale_man
		{
			set{ _sale_man=value;}
			get{return _sale_man;}
		}
		/// <summary>
		/// 退部部分金额
		/// </summary>
		public decimal return_amt
		{
			set{ _return_amt=value;}
			get{return _return_amt;}
		}
		/// <summary>
		/// 补录标志
		/// </summary>
		public string com_flag
		{
			set{ _com_flag=value;}
			get{return _com_flag;}
		}
		/// <summary>
		/// 有效期
		/// </summary>
		public int valid_days
		{
			set{ _valid_days=value;}
			get{return _valid_days;}
		}
		/// <summary>
		/// 有效期起始日期
		/// </summary>
		public DateTime? start_date
		{
			set{ _start_date=value;}
			get{return _start_date;}
		}
		/// <summary>
		/// 有效期截至日期
		/// </summary>
		public DateTime? end_date
		{
			set{ _end_date=value;}
			get{return _end_date;}
		}
		/// <summary>
		/// 退库单号（退货使用）
		/// </summary>
		public string return_flowno
		{
			set{ _return_flowno=value;}
			get{return _return_flowno;}
		}
		/// <summary>
		/// 是否允许送货
		/// </summary>
        public string send_flag
		{
			set{ _send_flag=value;}
			get{return _send_flag;}
		}
		/// <summary>
		/// 当月使用
		/// </summary>
		public string month_flag
		{
			set{ _month_flag=value;}
			get{return _month_flag;}
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		#endregion Model
        #region ICloneable 成员

        /// <summary>
        /// Shallow copy of string, int, decimal and nullable date fields; edits to the copy stay on
        /// the copy. The caller casts it to t_zt_vip_plusflow.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
