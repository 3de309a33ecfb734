/*
 * Holds one rebate rule of a plus plan: the plan number it belongs to, a flag choosing one of the
 * categories listed on that property, the item it applies to, a rate and a memo. It is an
 * unchecked data holder with a shallow Clone that shares nothing mutable.
 */
using System;
using System.Data.SqlClient;

namespace PubVIP
{
    /// <summary>
	/// t_zt_vip_plusplan_rebateitem:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    [Serializable]
	public class t_zt_vip_plusplan_rebateitem : BaseEntity,ICloneable
	{
		#region Model
		private string _plus_planno;
		/// <summary>
		/// rebate_flag is a free string; the listed codes are not enforced here.
		/// </summary>
		private string _rebate_flag;
		private string _rebate_no;
		/// <summary>
		/// rebate_rate is a bare decimal that defaults to 0; its scale is not fixed here.
		/// </summary>
		private decimal _rebate_rate;
		private string _memo;
		/// <summary>
		/// 组合方案编号
		/// </summary>
        public string plus_planno
		{
			set{ _plus_planno=value;}
			get{return _plus_planno;}
		}
		/// <summary>
		/// DL-分销类 DLF-赠送类 DO-促销选购类
		/// </summary>
        public string rebate_flag
		{
			set{ _rebate_flag=value;}
			get{return _rebate_flag;}
		}
		/// <summary>
		/// 月度代金券名称 优种名称
		/// </summary>
        public string rebate_no
		{
			set{ _rebate_no=value;}
			get{return _rebate_no;}
		}
		/// <summary>
		/// 返点比例
		/// </summary>
        public decimal rebate_rate
		{
			set{ _rebate_rate=value;}
			get{return _rebate_rate;}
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
        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
	}
}
