/*
 * Carries only a card type's type_no and type_name, the same two fields the full card type entity
 * starts with, with a shallow Clone that shares nothing mutable.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// ztVipTypeRtn:VIP会员卡种类型
    /// </summary>
    [Serializable]
    public class ztVipTypeRtn : BaseEntity, ICloneable
    {
        #region Model
        private string _type_no;
        private string _type_name;

        /// <summary>
        /// 卡种
        /// </summary>
        public string type_no
        {
            set { _type_no = value; }
            get { return _type_no; }
        }
        /// <summary>
        /// 卡种名称
        /// </summary>
        public string type_name
        {
            set { _type_name = value; }
            get { return _type_name; }
        }
        #endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // Both fields are strings, so the copy is independent of the source.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
