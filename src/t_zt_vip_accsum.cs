/*
 * Member account entity with vip_no, branch_no and two amount fields, serializable and
 * shallow-cloneable.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 会员账户
    /// </summary>
    [Serializable]
    public class t_zt_vip_accsum : BaseEntity, ICloneable
    {
        private string _vip_no;
        public string vip_no
        {
            get { return _vip_no; }
            set { _vip_no = value; }
        }

        private string _branch_no;
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        private string _acc_sum;
        /// <summary>
        /// acc_sum and surplus_num are strings, unlike the decimal acc_sum on the account flow
        /// entity, so numeric work on them needs a conversion.
        /// </summary>
        public string acc_sum
        {
            get { return _acc_sum; }
            set { _acc_sum = value; }
        }


        private string _surplus_num;
        public string surplus_num
        {
            get { return _surplus_num; }
            set { _surplus_num = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
