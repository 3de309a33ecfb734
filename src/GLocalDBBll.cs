/*
 * Forwards local member-database reads and writes to one GLocalDBDal, using the SqliteHelper
 * passed to the constructor. The Dal is created by a field initializer that does not give it a
 * helper, and the constructor only stores the helper. So every method first copies the stored
 * helper into gLocDB.sqlHelp and then forwards its arguments. Most methods return the Dal's result
 * unchanged. Three reshape it: GetVipInfoDt rewrites the vip_mobile column in place,
 * GetPlusVipPlan folds rows into one plan model, and GetPlusVipDisPrice turns rows into a list of
 * item discount models.
 */
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 本地会员数据库Bll
    /// </summary>
    class GLocalDBBll
    {
        #region sqlHelper对象
        /// <summary>
        /// sql语句对象
        /// </summary>
        SqliteHelper _sqliteHelp;

        /// <summary>
        /// 实例化本地会员数据库
        /// </summary>
        GLocalDBDal gLocDB = new GLocalDBDal();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="help"></param>
        internal GLocalDBBll(SqliteHelper help)
        {
            // The helper is only stored here and is handed to gLocDB later by each method. Nothing
            // checks it at construction time, so a bad helper shows up only when the first query
            // runs.
            _sqliteHelp = help;
        }
        #endregion

        #region 积分规则参数
        /// <summary>
        /// 取系统参数
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="varId">参数标识</param>
        /// <returns></returns>
        internal string GetSysParm(string vipType, string varId)
        {
            // Pushes the stored helper into the Dal before the query. Without this step, gLocDB
            // would run on whatever sqlHelp it already held instead of the helper chosen in the
            // constructor. Every method below repeats the same two steps in the same order.
            gLocDB.sqlHelp = _sqliteHelp;
            // Returns the parameter text the Dal finds for this member type and parameter id. How
            // a missing parameter comes back is decided by the Dal.
            return gLocDB.GetSysParm(vipType, varId);
        }
        #endregion
        #region 积分计算相关（折扣积分数据库集合）
        /// <summary>
        /// 保存会员积分
        /// </summary>
        /// <param name="vipType">会员类型</param>
        /// <param name="itemNo">商品编号</param>
        /// <param name="priceType">积分计算方式(1:正常商品 2:特价商品 3:正常非折扣商品 4:所有商品 5:非商品 8:正做特卖商品 9:促特卖商品)</param>
        /// <returns></returns>
        internal decimal GetVipJfValue(string vipType, string itemNo, string priceType)
        {
            // The helper must be assigned before the call, as in every method here, or the Dal
            // would not use the constructor's helper.
            gLocDB.sqlHelp = _sqliteHelp;
            // priceType is passed through as text, for example "2" for the special-price mode in
            // the summary list. Any code outside that list is handled only by the Dal.
            return gLocDB.GetVipJfValue(vipType, itemNo, priceType);
        }
        #endregion
        #region 获取会员类型积分设置本地
        /// <summary>
        /// 获取会员类型积分设置
        /// </summary>
        /// <param name="vip_type"></param>
        /// <param name="jf_type"></param>
        /// <returns></returns>
        internal DataTable GetVipSet(string vip_type, string jf_type, string item_clsno)
        {
            // Overload keyed by an item category: item_clsno narrows the settings for this member
            // type and jf_type to one category number.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetVipSet(vip_type, jf_type, item_clsno);
        }
        /// <summary>
        /// 获取会员价格计算方式
        /// </summary>
        /// <param name="vip_type"></param>
        /// <param name="js_type"></param>
        /// <param name="amt"></param>
        /// <returns></returns>
        internal DataTable GetVipSet(string vip_type, string js_type, decimal amt)
        {
            // Overload keyed by an amount: the decimal amt goes to the Dal in place of a category.
            // Overload resolution picks this version when the third argument is a decimal and the
            // other one when it is a string.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetVipSet(vip_type, js_type, amt);
        }

        #endregion
        #region 会员资金流水表
        /// <summary>
        /// 插入t_zt_vip_acc_flow会员资金流水数据
        /// t_zt_vip_acc_flow 为会员资金流水表，存的是会员变动的流水
        /// </summary>
        /// <param name="modelInterface">Model模型对象</param>
        /// <returns>返回影响行数</returns>
        ///  CardID=@pDecCardID【会员卡号】
        ///  BranchNo=@pDecBranchNo【门店】
        ///  TotalPoints=@pDecTotalPoints【累计积分】
        ///  SaleAmt=@pDecSaleAmt【累计消费金额】
        internal int Insert(t_zt_vip_acc_flow modelInterface)
        {
            // Writes one row to the member account flow table. The returned count is the Dal's
            // affected-row figure, so 0 means no row was written.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.Insert(modelInterface);
        }

        /// <summary>
        /// 根据卡号、门店更新t_zt_vip_info会员积分信息表的累计积分/累计消费 列信息
        /// </summary>
        /// <param name="cardID">会员卡号</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="totalPoints">累计积分</param>
        /// <param name="saleAmt">累计消费金额</param>
        /// <returns>返回影响行数</returns>
        internal int Update(string cardID, string branchNo, decimal totalPoints, decimal saleAmt)
        {
            // The card number and store number together select the member row. The totals are
            // forwarded as given, and the result is the affected-row count.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.Update(cardID, branchNo, totalPoints, saleAmt);
        }
        #endregion
        #region 会员t_zt_vip_info基础信息和会员类型t_zt_vip_typeset相关
        /// <summary>
        /// 获取会员基础信息主表t_zt_vip_info的Model对象
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal t_zt_vip_info GetVipInfoMod(string value)
        {
            // Returns the member model the Dal builds from one lookup value. Unlike GetVipInfoDt,
            // nothing here touches the mobile field, so it keeps whatever form the Dal gives it.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetVipInfoMod(value);
        }

        /// <summary>
        /// 获取会员基础信息主表t_zt_vip_info的DataTable信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scan">条形码=True，手机号,会员内码=False</param>
        /// <returns></returns>
        internal DataTable GetVipInfoDt(string value, bool scan)
        {
            // scan is forwarded unchanged. Per the parameter note, true means value is a barcode,
            // and false means a mobile number or member internal number.
            gLocDB.sqlHelp = _sqliteHelp;
            DataTable vipInfoDt = gLocDB.GetVipInfoDt(value, scan);
            #region 解密手机号
            // A null table or a table with no rows skips the loop and is returned exactly as the
            // Dal produced it.
            if (vipInfoDt != null && vipInfoDt.Rows.Count > 0)
            {
                string decStr;
                // Rows are rewritten in place, so the caller receives the Dal's own DataTable
                // object with its vip_mobile cells replaced row by row.
                for (int i = 0; i < vipInfoDt.Rows.Count; i++)
                {
                    decStr = SISString.TryStr(vipInfoDt.Rows[i]["vip_mobile"]);
                    // A cell that reads as empty through SISString.TryStr is left untouched, so
                    // members without a stored number keep their cell as it was.
                    if (!string.IsNullOrEmpty(decStr))
                    {
                        // The stored value is overwritten with the output of
                        // GFunc.StrDeccryptPhone. The surrounding region names this step
                        // mobile-number decryption.
                        vipInfoDt.Rows[i]["vip_mobile"] = GFunc.StrDeccryptPhone(decStr);
                    }
                }
            }
            #endregion
            return vipInfoDt;
        }

        /// <summary>
        /// 查询会员基础信息表(根据列名匹配对应的值)
        /// </summary>
        /// <param name="column">列名</param>
        /// <param name="data">对应的值</param>
        /// <returns></returns>
        internal bool GetVipSavCheck(string column, string data)
        {
            // column is a column name and data is the value to match in it. The Dal answers
            // whether a member row carries that value.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetVipSavCheck(column, data);
        }

        /// <summary>
        /// 更改会员信息的禁止消费状态
        /// </summary>
        /// <param name="vipNo">会员内码</param>
        /// <returns></returns>
        internal int SetSaleLimit(string vipNo)
        {
            // Changes the no-spend status of one member, chosen by internal number. It returns the
            // Dal's affected-row count, so 0 means no member row was changed.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.SetSaleLimit(vipNo);
        }

        /// <summary>
        /// 根据列名获取会员类型的值
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal string GetVipTypeColumnData(string column, string data)
        {
            // Looks up a member-type value by column name. Both the column to read and the value
            // to match are chosen by the caller.
            gLocDB.sqlHelp = _sqliteHelp;
            ////查询会员类型名称（会员类型）
            return gLocDB.GetVipTypeColumnData(column, data);
        }

        /// <summary>
        /// 根据列名获取会员的值
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal string GetVipInfoColumnData(string column, string data)
        {
            // Same column-name lookup as GetVipTypeColumnData, but against member data instead of
            // member-type data. The result is returned as text.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetVipInfoColumnData(column, data);
        }

        /// <summary>
        /// 根据会员号检查是否为特价会员
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool VipCheckData(string vipNo)
        {
            // The yes/no result comes straight from the Dal. The summary names it as a check for
            // special-price membership.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.VipCheckData(vipNo);
        }

        /// <summary>
        /// 获取会员类型专柜价格
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal POSVipDisPrice GetPOSVipPrice(string vipNo)
        {
            // Returns the counter-price model for this member as the Dal builds it. No fields are
            // remapped here.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetPOSVipPrice(vipNo);
        }
        #endregion
        #region PLUS会员本地信息类

        /// <summary>
        /// 获取plus会员的当日购买计划量
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal string GetPlusVipTodayTakePlan(string vipNo)
        {
            // The day's plan quantity comes back as text, not as a number, so any parsing is up to
            // the caller.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetPlusVipTodayTakePlan(vipNo);
        }

        /// <summary>
        /// 查询PLUS会员信息表
        /// </summary>
        /// <param name="vipNo">会员编号</param>
        /// <returns></returns>
        internal bool GetPlusVipCheckData(string vipNo)
        {
            // Returns the Dal's answer on whether a plus membership row exists for this member
            // number.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetPlusVipCheckData(vipNo);
        }

        /// <summary>
        /// 获取PLUS会员模型类
        /// </summary>
        /// <param name="planNo">方案编号(null||''返回null)</param>
        /// <returns></returns>
        internal t_zt_vip_plusplan GetPlusVipPlan(string planNo)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // The plan number is forwarded unchanged, including an empty one. The table that comes
            // back decides what the model below holds.
            DataTable dt = gLocDB.GetPlusVipPlan(planNo);
            // The model is created before any row is read, so this method always returns a
            // t_zt_vip_plusplan. With a null table or no rows, every field keeps the default of a
            // new instance.
            t_zt_vip_plusplan mod = new t_zt_vip_plusplan();
            if (dt != null)
            {
                // Each row reassigns every field of the same model, so with several rows the last
                // one wins. For example, rows for plans A and B leave the model holding B's
                // values.
                foreach (DataRow row in dt.Rows)
                {
                    mod.plus_planno = SISString.TryStr(row["plus_planno"]);
                    mod.plus_planname = SISString.TryStr(row["plus_planname"]);
                    mod.sale_price = SISString.TryDec(row["sale_price"]);
                    mod.source_price = SISString.TryDec(row["source_price"]);
                    // valid_days is read as an integer, while prices, commission and rebate rates
                    // and the consumption limit are read as decimals.
                    mod.valid_days = SISString.TryInt(row["valid_days"]);
                    mod.vip_type = SISString.TryStr(row["vip_type"]);
                    mod.comsn_type = SISString.TryStr(row["comsn_type"]);
                    mod.comsn_rate = SISString.TryDec(row["comsn_rate"]);
                    mod.demo_flag = SISString.TryStr(row["demo_flag"]);
                    mod.stop_flag = SISString.TryStr(row["stop_flag"]);
                    mod.limit_consume = SISString.TryDec(row["limit_consume"]);
                    mod.rebate_flag = SISString.TryStr(row["rebate_flag"]);
                    mod.rebate_rate = SISString.TryDec(row["rebate_rate"]);
                    mod.spec_flag = SISString.TryStr(row["spec_flag"]);
                    mod.check_flag = SISString.TryStr(row["check_flag"]);
                    mod.check_items = SISString.TryStr(row["check_items"]);
                    mod.auto_viptype_flag = SISString.TryStr(row["auto_viptype_flag"]);
                    mod.auto_viptype = SISString.TryStr(row["auto_viptype"]);
                    mod.other1 = SISString.TryStr(row["other1"]);
                    mod.other2 = SISString.TryStr(row["other2"]);
                    mod.other3 = SISString.TryStr(row["other3"]);
                    mod.memo = SISString.TryStr(row["memo"]);
                }
            }
            return mod;
        }

        /// <summary>
        /// 查询plus会员方案的赠品
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanItems(string planNo)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.GetPlusVipPlanItems(planNo);
        }

        /// <summary>
        /// 获取PLUS会员的商品折扣，根据门店分组
        /// </summary>
        /// <param name="branchNo">門店编号</param>
        /// <returns></returns>
        internal List<t_zt_vip_plus_iteminfo> GetPlusVipDisPrice(string branchNo)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            DataTable dt = gLocDB.GetPlusVipDisPrice(branchNo);
            // items stays null when the table is null or empty. Callers must test for null rather
            // than for an empty list.
            List<t_zt_vip_plus_iteminfo> items = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                items = new List<t_zt_vip_plus_iteminfo>();
                t_zt_vip_plus_iteminfo mdo;

                // One model is built per row, in the Dal's row order. Rows for different stores or
                // items stay as separate entries and are not merged.
                foreach (DataRow dr in dt.Rows)
                {
                    mdo = new t_zt_vip_plus_iteminfo();
                    mdo.branch_no = SISString.TryStr(dr["branch_no"]);
                    // The start and end dates of each discount row are read through
                    // SISString.TryDateTime, one value per row.
                    mdo.start_date = SISString.TryDateTime(dr["start_date"]);
                    mdo.end_date = SISString.TryDateTime(dr["end_date"]);
                    mdo.item_no = SISString.TryStr(dr["item_no"]);
                    // Monthly and yearly limits are decimals for both amount and quantity, so a
                    // fractional quantity limit is kept as is.
                    mdo.limit_month_consume = SISString.TryDec(dr["limit_month_consume"]);
                    mdo.limit_month_qty = SISString.TryDec(dr["limit_month_qty"]);
                    mdo.limit_year_consume = SISString.TryDec(dr["limit_year_consume"]);
                    mdo.limit_year_qty = SISString.TryDec(dr["limit_year_qty"]);
                    mdo.plus_price = SISString.TryDec(dr["plus_price"]);
                    mdo.sheet_no = SISString.TryStr(dr["sheet_no"]);
                    items.Add(mdo);
                }
            }
            return items;
        }

        /// <summary>
        /// 销售
        /// </summary>
        /// <param name="sale"></param>
        /// <returns></returns>
        internal bool POSSavePlusVipSale(List<POSPlusVipSale> sale)
        {
            // The whole sale list goes to the Dal in one call, and the boolean is its result for
            // the entire list.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.POSSavePlusVipSale(sale);
        }
        #endregion
        #region 储值卡赠减处理
        /// <summary>
        /// 储值卡赠减处理
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="retFlowNo"></param>
        /// <returns></returns>
        internal bool SaveVipSavingZXReturn(string vipNo, string branchNo, string flowNo, string retFlowNo)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // Arguments keep the order vipNo, branchNo, flowNo, retFlowNo. flowNo and retFlowNo
            // are both strings, so swapping them would not be caught at compile time.
            return gLocDB.SaveVipSavingZXReturn(vipNo, branchNo, flowNo, retFlowNo);
        }
        /// <summary>
        /// 储值卡减的退货撤单退回到赠金账户余额
        /// </summary>
        /// <param name="vipNo">会员编码</param>
        /// <param name="branchNo">门店编码【查询门店积分设置用】</param>
        /// <param name="retFlow"></param>
        /// <returns></returns>
        internal decimal PlusVipSavingZXReturnCheck(string vipNo, string branchNo, string retFlow)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // Returns the decimal amount the Dal works out for this return flow. Per the parameter
            // note, branchNo is used to look up that store's point settings.
            return gLocDB.PlusVipSavingZXReturnCheck(vipNo, branchNo, retFlow);
        }
        /// <summary>
        /// 储值卡赠减处理
        /// </summary>
        /// <param name="vipSavZXAdd"></param>
        /// <returns></returns>
        public bool SaveVipSavingZXAdd(List<t_zt_vip_savgiv_flow> vipSavZXAdd)
        {
            // This method is public while the class is internal, so it is still reachable only
            // from inside the same assembly.
            gLocDB.sqlHelp = _sqliteHelp;
            return gLocDB.SaveVipSavingZXAdd(vipSavZXAdd);
        }
        #endregion

        #region POS端帮助类

        /// <summary>
        /// 会员本位月累计消费
        /// </summary>
        /// <param name="vipNo">会员编码</param>
        /// <param name="colum">字段</param>
        /// <param name="itemNo">商品编号</param>
        /// <returns></returns>
        internal decimal GetPlusVipMonthSale(string vipNo, string colum, string itemNo = "")
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // itemNo defaults to an empty string, so a call that omits it passes "" to the Dal,
            // never null.
            return gLocDB.GetPlusVipMonthSale(vipNo, colum, itemNo);
        }

        /// <summary>
        /// 会员本位年累计消费
        /// </summary>
        /// <param name="vipNo">会员编码</param>
        /// <param name="colum">字段</param>
        /// <param name="itemNo">商品编号</param>
        /// <returns></returns>
        internal decimal GetPlusVipYearSale(string vipNo, string colum, string itemNo = "")
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // Same forwarding as the monthly total. Month and year figures come from separate Dal
            // methods, so each call runs its own query.
            return gLocDB.GetPlusVipYearSale(vipNo, colum, itemNo);
        }

        /// <summary>
        /// 获取PLUS会员表的列数据
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        internal string GetPlusVipColumnsData(string vipNo, string column)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // Both the member number and the column name are chosen by the caller, and the value
            // comes back as text.
            return gLocDB.GetPlusVipColumnsData(vipNo, column);
        }
        #endregion
        /// <summary>
        /// 获取会员会员会员支付积分方式
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="payway"></param>
        /// <returns></returns>
        internal DataTable GetPaymentJF(string vipType, string payway)
        {
            gLocDB.sqlHelp = _sqliteHelp;
            // Returns the member-type payment-point table exactly as the Dal builds it from the
            // member type and payment method.
            return gLocDB.GetPaymentJF(vipType, payway);
        }
    }
}
