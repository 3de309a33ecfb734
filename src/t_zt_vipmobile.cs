/*
 * Pairs a member number with one mobile number. Clone gives a shallow copy, and since both fields
 * are strings, editing either copy leaves the other unchanged.
 */
using System;


namespace PubVIP
{
	[Serializable]
    public class t_zt_vipmobile: BaseEntity, ICloneable
	{
		#region Model
		private string _vip_no;
        private string _vip_mobile;
		public string vip_no
		{
			set{ _vip_no=value;}
			get{return _vip_no;}
		}
		public string vip_mobile
		{
			set{ _vip_mobile=value;}
			get{return _vip_mobile;}
		}
		#endregion Model
        #region ICloneable 成员

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
