/*
 * Temporary member record made of auto-properties with no logic; unlike the other entities it has
 * no base class, no Serializable attribute and no Clone.
 */
using System;

namespace PubVIP
{
    /// <summary>
    ///  临时会员信息
    /// </summary>
    public class t_zt_vip_info_temp
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        public string vip_no { get; set; }
        public string type_no { get; set; }
        /// <summary>
        /// end_date and birthday are nullable, so unset dates stay null.
        /// </summary>
        public DateTime? end_date { get; set; }
        public string vip_mobile { get; set; }
        public string vip_pwd { get; set; }
        public string vip_name { get; set; }
        public string vip_sex { get; set; }
        public DateTime? birthday { get; set; }
        public string vip_add { get; set; }
        public string memo { get; set; }
        public string face_id { get; set; }
        public string ali_face_id { get; set; }
       
    }
}
