using System;
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 通用费的Bll层
    /// </summary>
    public static class GCommonBll
    {
        #region 系统参数管理
        /// <summary>
        /// 取系统参数
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="varId">参数标识</param>
        /// <returns></returns>
        public static string GetSysParm(string vipType, string varId)
        {
            // Thin pass-through to GCommonDal; this layer adds no checks or defaults, so any
            // validation has to happen in the caller or the data layer.
            return GCommonDal.GetSysParm(vipType, varId);
        }

        /// <summary>
        /// 设置系统参数
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="varId">标识</param>
        /// <param name="varName">名称</param>
        /// <param name="varValue">值</param>
        /// <returns></returns>
        public static bool SetSysParm(string vipType, string varId, string varName, string varValue)
        {
            // The result is exactly what GCommonDal reports; nothing here retries or rolls back on
            // false.
            return GCommonDal.SetSysParm(vipType, varId, varName, varValue);
        }
        /// <summary>
        /// 获取分店中心参数
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="varId">标识</param>
        /// <returns></returns>
        public static string GetLocalSysValue(string branchNo, string varId)
        {
            // Branch-level settings are looked up by branch number and identifier, separately from
            // the member-type settings read by GetSysParm.
            return GCommonDal.GetLocalSysValue(branchNo, varId);
        }

        /// <summary>
        /// 设置分店中心参数
        /// </summary>
        /// <param name="branchNo">门店</param>
        /// <param name="varId">标识</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static bool SetLocalSysValue(string branchNo, string varId, string value)
        {
            return GCommonDal.SetLocalSysValue(branchNo, varId, value);
        }
        /// <summary>
        /// 取服务器时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetServerDateTime()
        {
            return GCommonDal.GetServerDateTime();
        }

        /// <summary>
        /// 检查数据是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsExistContext(string tableName, string columnName, string value)
        {
            // Table and column names go straight through to the data layer unchanged, so callers
            // choose which table and column are checked.
            return GCommonDal.IsExistContext(tableName, columnName, value);
        }
        #endregion
        #region 积分规则和会员类型
        /// <summary>
        /// 获取会员类别或品牌
        /// </summary>
        /// <param name="typeNo">类型0类别，1品牌</param>
        /// <param name="typeData">要获取的数据</param>
        /// <returns></returns>
        public static DataTable GetItemClsOrBrand(string typeNo, string typeData)
        {
            // typeNo selects the lookup: 0 for categories, 1 for brands, as the parameter doc
            // states.
            return GCommonDal.GetItemClsOrBrand(typeNo, typeData);
        }

        /// <summary>
        /// 获取会员类型商品类别
        /// </summary>
        /// <param name="typeNo">是否只查找一个会员</param>
        /// <param name="jfType">折扣类型</param>
        /// <returns></returns>
        public static DataTable GetVipTypeItemClsJF(string typeNo, string jfType)
        {
            return GCommonDal.GetVipTypeItemClsJF(typeNo, jfType);
        }

        /// <summary>
        /// 查询会员类类别是否存在。N不存在，Y 存在
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="jfGzType">折扣类型</param>
        /// <returns></returns>
        public static bool GetVipTypeItemCls(string vipType, string jfGzType)
        {
            return GCommonDal.GetVipTypeItemCls(vipType, jfGzType);
        }

        /// <summary>
        /// 删除商品类别指定项目
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="jfGzType">会员类型折扣方式</param>
        /// <param name="itemCls">商品类别</param>
        /// <returns></returns>
        public static bool DelVipTypeJFSet(string vipType, string jfGzType, string itemCls)
        {
            return GCommonDal.DelVipTypeJFSet(vipType, jfGzType, itemCls);
        }

        /// <summary>
        /// 获取会员类型品类折价
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="jfGzType">折扣类型</param>
        /// <param name="itemCls">商品类型</param>
        /// <returns></returns>
        public static bool GetVipTypeJFSet(string vipType, string jfGzType, string itemCls)
        {
            return GCommonDal.GetVipTypeJFSet(vipType, jfGzType, itemCls);
        }
        /// <summary>
        /// 获取会员类型等级
        /// </summary>
        /// <param name="typeNo">是否只查找一个会员</param>
        /// <param name="jtType">积分规则: 0累积 1固定</param>
        /// <returns></returns>
        public static DataTable GetVipTypeJT(string typeNo, string jtType)
        {
            return GCommonDal.GetVipTypeJT(typeNo, jtType);
        }

        /// <summary>
        /// 保存会员类型商品类别折扣比例
        /// </summary>
        /// <param name="listVipItem">折扣比例</param>
        /// <returns></returns>
        public static bool SaveVipItemClsJF(List<t_zt_vip_jfset> listVipItem)
        {
            // The whole list is handed to the data layer in one call, so success or failure is
            // reported for the batch as a whole rather than per item.
            return GCommonDal.SaveVipItemClsJF(listVipItem);
        }

        /// <summary>
        /// 获取会员类型的代码
        /// </summary>
        /// <param name="typeNo">会员类型</param>
        /// <returns></returns>
        public static DataTable GetVipTypeCode(string typeNo)
        {
            return GCommonDal.GetVipTypeCode(typeNo);
        }
        #endregion
        #region 商品信息
        /// <summary>
        /// 获取商品的信息,根据商品编号
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public static DataTable GetItemInfoItemNo(string itemNo)
        {
            // Returns the raw table. GetItemInfo below reads the same query into a single model.
            return GCommonDal.GetItemInfo(itemNo);
        }

        /// <summary>
        /// 获取商品的信息,根据商品编号
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public static t_bd_item_info GetItemInfo(string itemNo)
        {
            // Both item lookups share this one query, so a change to its columns affects both
            // methods.
            DataTable dt = GCommonDal.GetItemInfo(itemNo);
            // Stays null when the query returns nothing, so callers must check for null before
            // using the result.
            t_bd_item_info mod = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                // A new model is built for every row and replaces the previous one, so with
                // several matches only the last row is returned. For example, if three rows match,
                // the third row's values are the ones the caller sees.
                foreach (DataRow dr in dt.Rows)
                {
                    mod = new t_bd_item_info();
                    mod.item_no = SISString.TryStr(dr["item_no"]);
                    mod.item_subno = SISString.TryStr(dr["item_subno"]);
                    mod.item_name = SISString.TryStr(dr["item_name"]);
                    mod.item_brand = SISString.TryStr(dr["item_brand"]);
                    mod.brand_name = SISString.TryStr(dr["brand_name"]);
                    mod.item_clsno = SISString.TryStr(dr["item_clsno"]);
                    mod.item_clsname = SISString.TryStr(dr["item_clsname"]);
                    mod.unit_no = SISString.TryStr(dr["unit_no"]);
                    mod.item_size = SISString.TryStr(dr["item_size"]);
                    // The model's sup_no is filled from the main_supcust column; the two names
                    // differ.
                    mod.sup_no = SISString.TryStr(dr["main_supcust"]);
                    // SISString converters read each cell, so DBNull cells become that helper's
                    // default value instead of throwing.
                    mod.price = SISString.TryDec(dr["price"]);
                    mod.sale_price = SISString.TryDec(dr["sale_price"]);
                    mod.vip_price = SISString.TryDec(dr["vip_price"]);
                    mod.base_price = SISString.TryDec(dr["base_price"]);//专柜价（消灰线价）
                }
            }
            // Null means no matching item.
            return mod;
        }

        /// <summary>
        /// 模糊查询商品的信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataTable GetItemInfoVague(string data)
        {
            return GCommonDal.GetItemInfoVague(data);
        }
        #endregion

        /// <summary>
        /// 获取会员支付方式积分
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="payway"></param>
        /// <returns></returns>
        public static DataTable GetPaymentJF(string vipType, string payway)
        {
            // Payment-method points rules are read through the shared data layer; GLocalDBBll
            // exposes the same lookup.
            return GCommonDal.GetPaymentJF(vipType, payway);
        }
        /// <summary>
        /// 设置目录系统菜单
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public static bool SetMenuInfo(string menuId, string menuName)
        {
            return GCommonDal.SetMenuInfo(menuId, menuName);
        }
        /// <summary>
        /// 设置目录系统菜单
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public static bool SetYunMenuInfo(string menuId, string menuName)
        {
            // Same signature as SetMenuInfo but writes through a separate data-layer method.
            return GCommonDal.SetYunMenuInfo(menuId, menuName);
        }
        #region 账户登录部分

        /// <summary>
        /// 获取门店操作员
        /// </summary>
        /// <returns></returns>
        public static DataTable GetMenuDeskInfo()
        {
            return GCommonDal.GetMenuDeskInfo();
        }

        /// <summary>
        /// 获取门店操作员
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSysOperator(string branch)
        {
            // Operators are filtered by the branch passed in.
            return GCommonDal.GetSysOperator(branch);
        }
        #endregion
    }
}
