/*
 * Looks up and inserts member types: every method hands its arguments to the GVipTypeDal method of
 * the same name and returns the result unchanged.
 */
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 会员类别业务类：每个方法交给同名的 GVipTypeDal 方法
    /// </summary>
    internal class GVipTypeBll
    {
        /// <summary>
        /// Created with the Bll and shared by all of its methods.
        /// </summary>
        private GVipTypeDal _gTypeDal = new GVipTypeDal();

        /// <summary>
        /// 获取会员类别
        /// </summary>
        internal DataTable GetVipType()
        {
            return _gTypeDal.GetVipType();
        }

        /// <summary>
        /// 类型代码是否允许积分
        /// </summary>
        internal bool GetVipSavCheck(string column, string data)
        {
            // column and data reach the Dal untouched, and the Dal decides which column names it
            // accepts.
            return _gTypeDal.GetVipSavCheck(column, data);
        }

        /// <summary>
        /// 允许积分或累计
        /// </summary>
        internal bool GetVipAccOrSavCheck(string column, string data)
        {
            return _gTypeDal.GetVipAccOrSavCheck(column, data);
        }

        /// <summary>
        /// 获取类型字段显示内容
        /// </summary>
        internal string GetVipTypeColumnData(string column, string data)
        {
            return _gTypeDal.GetVipTypeColumnData(column, data);
        }

        /// <summary>
        /// 插入会员类型
        /// </summary>
        internal bool InsertVipType(List<ztVipTypeRtn> vipType)
        {
            // The list goes to the Dal as given, with no empty or null check here.
            return _gTypeDal.InsertVipType(vipType);
        }
    }
}
