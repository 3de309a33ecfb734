/*
 * Holds one detail line of a member gift plan: branch, threshold amount, gift kind, count and
 * amount, validity settings, an item and the pay and gift ratios. Clone gives a shallow copy; rows
 * belong to a plan through the same plan_no string held by t_zt_vip_plain_master.
 */
using System;


namespace PubVIP
{
    /// <summary>
    /// 会员赠送活动明细
    /// </summary>
	[Serializable]
    public class t_zt_vip_plain_detail: BaseEntity, ICloneable
	{
		#region Model
		/// <summary>
		/// No field is initialized, so ints and decimals start at 0 and the strings and nullable
		/// dates at null.
		/// </summary>
		private string _plan_no;
		private string _branch_no;
		private decimal _start_amt;
		private string _send_type;
		private string _gift_type;
		private int _gift_num;
		private decimal _gift_amt;
		/// <summary>
		/// The day counts valid_day and start_day sit beside the explicit dates valid_bdate and
		/// valid_edate. This class never picks between them or derives one from the other, so
		/// callers must read valid_daymode and act on it themselves.
		/// </summary>
		private string _valid_daymode;
		private int _valid_day;
		private int _start_day;
		/// <summary>
		/// Nullable, so a line with no explicit start date holds null here rather than
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? _valid_bdate;
		private DateTime? _valid_edate;
		private string _item_no;
		private string _memo;
		private string _limit_type;
		private string _check_cls;
		/// <summary>
		/// pay_rate and giv_rate are plain decimals with no range check, so 0, negative or large
		/// values are all stored as given.
		/// </summary>
		private decimal _pay_rate;
		private decimal _giv_rate;
        /// <summary>
        /// 会员赠送活动编号
        /// </summary>
		public string plan_no
		{
			set{ _plan_no=value;}
			get{return _plan_no;}
		}
		/// <summary>
		/// 门店编码
		/// </summary>
		public string branch_no
		{
			set{ _branch_no=value;}
			get{return _branch_no;}
		}
		/// <summary>
		/// 门槛金额
		/// </summary>
		public decimal start_amt
		{
			set{ _start_amt=value;}
			get{return _start_amt;}
		}
		/// <summary>
		/// 赠送方式
		/// </summary>
		public string send_type
		{
			set{ _send_type=value;}
			get{return _send_type;}
		}
		/// <summary>
		/// 优惠类型
		/// </summary>
		public string gift_type
		{
			set{ _gift_type=value;}
			get{return _gift_type;}
		}
		/// <summary>
		/// 优惠件数
		/// </summary>
		public int gift_num
		{
			set{ _gift_num=value;}
			get{return _gift_num;}
		}
		/// <summary>
		/// 优惠金额
		/// </summary>
		public decimal gift_amt
		{
			set{ _gift_amt=value;}
			get{return _gift_amt;}
		}
		/// <summary>
		/// 有效日期方式
		/// </summary>
		public string valid_daymode
		{
			set{ _valid_daymode=value;}
			get{return _valid_daymode;}
		}
		/// <summary>
		/// 有效天数
		/// </summary>
		public int valid_day
		{
			set{ _valid_day=value;}
			get{return _valid_day;}
		}
		/// <summary>
		/// 起至日期(从领取券之日计算)
		/// </summary>
		public int start_day
		{
			set{ _start_day=value;}
			get{return _start_day;}
		}
		/// <summary>
		/// 券有效起始日期
		/// </summary>
		public DateTime? valid_bdate
		{
			set{ _valid_bdate=value;}
			get{return _valid_bdate;}
		}
		/// <summary>
		/// 券有效截至日期
		/// </summary>
		public DateTime? valid_edate
		{
			set{ _valid_edate=value;}
			get{return _valid_edate;}
		}
		/// <summary>
		/// Item 编码
		/// </summary>
		public string item_no
		{
			set{ _item_no=value;}
			get{return _item_no;}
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
		/// 不适用活动
		/// </summary>
		public string limit_type
		{
			set{ _limit_type=value;}
			get{return _limit_type;}
		}
		/// <summary>
		/// 验券方式
		/// </summary>
		public string check_cls
		{
			set{ _check_cls=value;}
			get{return _check_cls;}
		}
		/// <summary>
		/// 支付比例
		/// </summary>
		public decimal pay_rate
		{
			set{ _pay_rate=value;}
			get{return _pay_rate;}
		}
		/// <summary>
		/// 赠送比例
		/// </summary>
		public decimal giv_rate
		{
			set{ _giv_rate=value;}
			get{return _giv_rate;}
		}
		#endregion Model
        #region ICloneable 成员

        /// <summary>
        /// A shallow copy: every field here is a string, int, decimal or nullable date, so setting
        /// a property on the copy leaves the original line alone. The caller casts the returned
        /// object back to t_zt_vip_plain_detail.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
