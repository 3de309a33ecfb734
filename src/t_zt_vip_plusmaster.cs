/*
 * Carries the header of a plus-plan sheet. It holds the sheet and transaction numbers, the plan
 * name and effective dates, the operator and confirming person with their dates, the approval and
 * stop flags, the owning branch, two branch list strings and a memo. Every property is a direct
 * field accessor with no checks, so flag values and date order are left to the code that fills it.
 * Clone returns a shallow copy that shares nothing mutable.
 */
using System;
namespace PubVIP
{
	/// <summary>
	/// t_zt_vip_plusmaster:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    [Serializable]
	public class t_zt_vip_plusmaster : BaseEntity, ICloneable
	{
		#region Model
		private string _sheet_no;
		private string _trans_no;
		private string _plan_name;
		/// <summary>
		/// start_date and end_date are nullable and unchecked; null leaves that end of the range
		/// unset.
		/// </summary>
		private DateTime? _start_date;
		private DateTime? _end_date;
		private string _oper_id;
		private DateTime? _oper_date;
		private string _confirm_man;
		private DateTime? _work_date;
		/// <summary>
		/// approve_flag and stop_flag are free text; no allowed values are enforced here.
		/// </summary>
		private string _approve_flag;
		private string _stop_flag;
		private DateTime? _stop_date;
		private string _branch_no;
		/// <summary>
		/// branch_list and branch_list2 are plain strings; any list format inside them is neither
		/// parsed nor checked by this class.
		/// </summary>
		private string _branch_list;
		private string _branch_list2;
		private string _memo;

        public string sheet_no
		{
			set{_sheet_no=value;}
			get{return _sheet_no;}
		}
        public string trans_no
		{
			set{_trans_no=value;}
			get{return _trans_no;}
		}
        public string plan_name
		{
			set{_plan_name=value;}
			get{return _plan_name;}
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
        public string oper_id
		{
			set{_oper_id=value;}
			get{return _oper_id;}
		}
        public DateTime? oper_date
		{
			set{_oper_date=value;}
			get{return _oper_date;}
		}
        public string confirm_man
		{
			set{_confirm_man=value;}
			get{return _confirm_man;}
		}
        public DateTime? work_date
		{
            set { _work_date = value; }
			get{return _work_date;}
		}
        public string approve_flag
		{
			set{_approve_flag=value;}
			get{return _approve_flag;}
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
        public string branch_no
		{
			set{_branch_no=value;}
			get{return _branch_no;}
		}
        public string branch_list
		{
			set{_branch_list=value;}
			get{return _branch_list;}
		}
        public string branch_list2
		{
			set{_branch_list2=value;}
			get{return _branch_list2;}
		}
        public string memo
		{
			set{_memo=value;}
			get{return _memo;}
		}
		#endregion Model
        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Fields are strings and nullable DateTimes, so the memberwise copy shares nothing
            // mutable with the source.
            return this.MemberwiseClone();
        }

        #endregion
	}
}
