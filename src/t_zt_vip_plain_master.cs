/*
 * Holds the header of a member gift plan: name, member type, date window, the maker and the
 * confirmer, and the approval, stacking and WeChat flags. Detail lines in t_zt_vip_plain_detail
 * carry the same plan_no, and Clone gives a shallow copy.
 */
using System;


namespace PubVIP
{
    /// <summary>
    /// 会员赠送活动主表
    /// </summary>
	[Serializable]
    public class t_zt_vip_plain_master: BaseEntity, ICloneable
	{
		#region Model
		private string _plan_no;
		private string _plan_name;
		private string _vip_type;
		/// <summary>
		/// begin_date and end_date are nullable and are never compared here, so a window with no
		/// dates, or with end before begin, is stored as is.
		/// </summary>
		private DateTime? _begin_date;
		private DateTime? _end_date;
		private string _oper_id;
		private DateTime? _oper_date;
		/// <summary>
		/// confirm_man and work_date are set apart from oper_id and oper_date, so a plan can hold
		/// its maker's stamp while the confirmation fields are still null.
		/// </summary>
		private string _confirm_man;
		private DateTime? _work_date;
		/// <summary>
		/// approve_flag, mult_flag and wx_flag are free strings with no default, so they start as
		/// null and hold whatever the caller writes.
		/// </summary>
		private string _approve_flag;
		private string _mult_flag;
		private string _wx_flag;
		private string _plan_memo;
        private string _rate_type;
        private decimal _buy_fullamt;
        /// <summary>
        /// 会员赠送活动编号
        /// </summary>
		public string plan_no
		{
			set{ _plan_no=value;}
			get{return _plan_no;}
		}
		/// <summary>
		/// 会员赠送活动名称
		/// </summary>
		public string plan_name
		{
			set{ _plan_name=value;}
			get{return _plan_name;}
		}
		/// <summary>
		/// 会员类型
		/// </summary>
		public string vip_type
		{
			set{ _vip_type=value;}
			get{return _vip_type;}
		}
		/// <summary>
		/// 适用开始日期
		/// </summary>
		public DateTime? begin_date
		{
			set{ _begin_date=value;}
			get{return _begin_date;}
		}
		/// <summary>
		/// 适用截至日期
		/// </summary>
		public DateTime? end_date
		{
			set{ _end_date=value;}
			get{return _end_date;}
		}
		/// <summary>
		/// 制单人
		/// </summary>
		public string oper_id
		{
			set{ _oper_id=value;}
			get{return _oper_id;}
		}
		/// <summary>
		/// 制单时间
		/// </summary>
		public DateTime? oper_date
		{
			set{ _oper_date=value;}
			get{return _oper_date;}
		}
		/// <summary>
		/// 确认人
		/// </summary>
		public string confirm_man
		{
			set{ _confirm_man=value;}
			get{return _confirm_man;}
		}
		/// <summary>
		/// 确认时间
		/// </summary>
		public DateTime? work_date
		{
			set{ _work_date=value;}
			get{return _work_date;}
		}
		/// <summary>
		/// 审核状态
		/// </summary>
		public string approve_flag
		{
			set{ _approve_flag=value;}
			get{return _approve_flag;}
		}
		/// <summary>
		/// 与其他赠送活动叠加
		/// </summary>
		public string mult_flag
		{
			set{ _mult_flag=value;}
			get{return _mult_flag;}
		}
		/// <summary>
		/// 微信公众号送券
		/// </summary>
		public string wx_flag
		{
			set{ _wx_flag=value;}
			get{return _wx_flag;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string plan_memo
		{
			set{ _plan_memo=value;}
			get{return _plan_memo;}
		}
        /// <summary>
        /// rate_type has no summary or attribute; like the other strings, it starts as null.
        /// </summary>
        public string rate_type
		{
			set{ _rate_type=value;}
			get{return _rate_type;}
		}
        /// <summary>
        /// 购商品满..可领取详单
        /// </summary>
        public decimal buy_fullamt
		{
			// A plain decimal, so a plan that never set it reads as 0.
			set{ _buy_fullamt=value;}
			get{return _buy_fullamt;}
        }
		#endregion Model
        #region ICloneable 成员

        /// <summary>
        /// Shallow copy; every field is a string, decimal or nullable date, so the copy can be
        /// edited on its own. The caller casts the result to t_zt_vip_plain_master.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
