/*
 * Business layer over GPlusVipDal for plus membership. It covers plan setup and retirement,
 * discount sheets and their approval, sale and rebate reports, and the POS calls that sell and
 * look up plus memberships. Most methods forward straight to one Dal instance. The others
 * translate operation codes into status values, fold Dal rows into plan, gift, info or item
 * models, or rewrite the vip_mobile column of report tables through GFunc.StrDeccryptPhone. No
 * setup call is needed before use, so methods may be called in any order. What a method returns
 * when no rows are found differs from method to method: null, an empty list or a default model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
namespace PubVIP
{
    /// <summary>
    /// The class is internal with an implicit parameterless constructor. Each instance owns the
    /// single Dal declared below.
    /// </summary>
    class GPlusVipBll
    {
        /// <summary>
        /// Created once per GPlusVipBll and shared by every method. This class never assigns any
        /// state on it.
        /// </summary>
        GPlusVipDal _gplusDal = new GPlusVipDal();

        #region 方案设置
        /// <summary>
        /// 根据时间查询
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="bDate"></param>
        /// <param name="eDate"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanDt(string sheetNo, DateTime bDate, DateTime eDate, string status)
        {
            // The dates, sheet number and status are forwarded unchanged, and all filtering is
            // done in the Dal.
            return _gplusDal.GetPlusVipPlanDt(sheetNo, bDate, eDate, status);
        }

        /// <summary>
        /// 修改方案下架
        /// </summary>
        /// <param name="type"></param>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal bool DelPlusVipPlan(string type, string planNo)
        {
            // Maps the operation code to the status value written by the Dal: "DEL" gives "2",
            // "STOP" gives "1" and "REV" gives an empty string. The == checks are case-sensitive,
            // so any other code, including "del", keeps the empty string and is treated the same
            // as "REV".
            string status = string.Empty;
            if (type == "DEL")
                status = "2";
            else if (type == "STOP")
                status = "1";
            else if (type == "REV")
                status = "";

            // Example: DelPlusVipPlan("STOP", planNo) sends status "1" for that plan. The boolean
            // returned is the Dal's result.
            return _gplusDal.DelPlusVipPlan(status, planNo);
        }

        /// <summary>
        /// 检查方案是否已经下架
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal bool GetPlusVipPlanCheck(string planNo)
        {
            // Returns the Dal's flag for whether the plan has already been taken off sale, as the
            // summary describes.
            return _gplusDal.GetPlusVipPlanCheck(planNo);
        }

        /// <summary>
        /// 赠品赠品类型查询
        /// </summary>
        /// <param name="giftType"></param>
        /// <returns></returns>
        internal DataTable GetGiftType(string giftType)
        {
            // The gift type code is forwarded unchanged, and the lookup table comes back as the
            // Dal builds it.
            return _gplusDal.GetGiftType(giftType);
        }

        /// <summary>
        /// 查询plus会员方案的主表
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal t_zt_vip_plusplan GetPlusVipPlan(string planNo)
        {
            // Reads the plan rows first. The model is then created whether or not any rows exist.
            DataTable dt = _gplusDal.GetPlusVipPlan(planNo);
            // Because the model exists before the loop, a null table or no rows yields a default
            // plan rather than null. This matches the local-database version of this method.
            t_zt_vip_plusplan mod = new t_zt_vip_plusplan();
            if (dt != null)
            {
                // Every field is reassigned for each row, so only the last row's values survive
                // when the Dal returns more than one.
                foreach (DataRow row in dt.Rows)
                {
                    mod.plus_planno = SISString.TryStr(row["plus_planno"]);
                    mod.plus_planname = SISString.TryStr(row["plus_planname"]);
                    mod.sale_price = SISString.TryDec(row["sale_price"]);
                    mod.source_price = SISString.TryDec(row["source_price"]);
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
        /// 查询plus会员方案的赠品，新增
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal List<t_zt_vip_plusplan_giftitem> GetPlusVipPlanGiv(string planNo)
        {
            DataTable dt = _gplusDal.GetPlusVipPlanGiv(planNo);
            // The list is created before the table is checked, so a null table gives an empty
            // list, never null. GetPlusVipPlanInfo behaves differently and returns null when
            // nothing matches.
            List<t_zt_vip_plusplan_giftitem> gives = new List<t_zt_vip_plusplan_giftitem>();
            if (dt != null)
            {
                t_zt_vip_plusplan_giftitem mod;
                foreach (DataRow dr in dt.Rows)
                {
                    // A new model per row keeps each gift separate. Unlike GetPlusVipPlanInfo,
                    // plan_type and gift_type are copied as stored, and gift_acc and memo are also
                    // read.
                    mod = new t_zt_vip_plusplan_giftitem();
                    mod.plan_type = SISString.TryStr(dr["plan_type"]);
                    mod.gift_type = SISString.TryStr(dr["gift_type"]);
                    mod.gift_no = SISString.TryStr(dr["gift_no"]);
                    mod.gift_name = SISString.TryStr(dr["gift_name"]);
                    // gift_qty, gift_amt and gift_acc are read as decimals, while valid_day and
                    // gift_day are read as integers through TryInt.
                    mod.gift_qty = SISString.TryDec(dr["gift_qty"]);
                    mod.valid_day = SISString.TryInt(dr["valid_day"]);
                    mod.gift_amt = SISString.TryDec(dr["gift_amt"]);
                    mod.gift_acc = SISString.TryDec(dr["gift_acc"]);
                    mod.gift_day = SISString.TryInt(dr["gift_day"]);
                    mod.memo = SISString.TryStr(dr["memo"]);
                    gives.Add(mod);
                }
            }
            return gives;
        }

        /// <summary>
        /// 查询plus会员方案的商品
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanGivItems(string planNo)
        {
            // Returns the plan's items table as built by the Dal, with no column rewriting in this
            // layer.
            return _gplusDal.GetPlusVipPlanGivItems(planNo);
        }

        /// <summary>
        /// 获取最大方案编号,会员方案
        /// </summary>
        /// <returns></returns>
        internal string GetMaxPlanNo()
        {
            // Returns the largest plan number as text. Working out the next number from it is left
            // to the caller.
            return _gplusDal.GetMaxPlanNo();
        }

        /// <summary>
        /// 保存plus会员信息，包含三张表
        /// </summary>
        /// <param name="plus"></param>
        /// <param name="giv">赠送礼品</param>
        /// <param name="rbItems"></param>
        /// <returns></returns>
        internal bool SavePlusVipInfo(t_zt_vip_plusplan plus, List<t_zt_vip_plusplan_giftitem> giv, List<t_zt_vip_plusplan_rebateitem> rbItems)
        {
            // The plan, its gift list and its rebate item list go to the Dal together. Per the
            // summary, three tables are written, and the boolean is the Dal's overall result for
            // the save.
            return _gplusDal.SavePlusVipInfo(plus, giv, rbItems);
        }

        #region 方案修改
        /// <summary>
        /// 查询plus会员方案的商品
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanItems(string planNo)
        {
            // Used when a plan is edited. The items table is passed back unchanged.
            return _gplusDal.GetPlusVipPlanItems(planNo);
        }
        #endregion
        #endregion

        #region plus会员折扣方案库
        /// <summary>
        /// 获取plus会员折扣方案
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="bDate"></param>
        /// <param name="eDate"></param>
        /// <param name="branch"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal DataTable GetPlusDisPlan(string sheetNo, DateTime bDate, DateTime eDate, string branch, string status)
        {
            // The sheet number, date range, store and status are all forwarded, and the Dal alone
            // decides how empty filters are treated.
            return _gplusDal.GetPlusDisPlan(sheetNo, bDate, eDate, branch, status);
        }

        /// <summary>
        /// 作废
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        internal bool DelPlusVipDisPlan(string type, string sheetNo)
        {
            // Same code mapping as DelPlusVipPlan, except that "REV" gives status "0" instead of
            // an empty string. An unrecognised code still gives an empty string, so here "REV" and
            // an unknown code send different statuses.
            string status = string.Empty;
            if (type == "DEL")
                status = "2";
            else if (type == "STOP")
                status = "1";
            else if (type == "REV")
                status = "0";

            // Example: DelPlusVipDisPlan("REV", sheetNo) sends "0", while DelPlusVipDisPlan("X",
            // sheetNo) sends "".
            return _gplusDal.DelPlusVipDisPlan(status, sheetNo);
        }

        /// <summary>
        /// 获取plus会员折扣方案主表
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        internal t_zt_vip_plusmaster GetVipDisPlanMaster(string sheetNo)
        {
            // The master model is built entirely by the Dal, so what comes back for an unknown
            // sheet number depends on the Dal.
            return _gplusDal.GetVipDisPlanMaster(sheetNo);
        }

        /// <summary>
        /// 查询PLUS商品折扣详细信息
        /// </summary>
        /// <param name="sheetNo">单号</param>
        /// <returns></returns>
        internal DataTable GetVipDisPlanDetail(string sheetNo)
        {
            // Returns the detail rows for one discount sheet, unchanged from the Dal.
            return _gplusDal.GetVipDisPlanDetail(sheetNo);
        }

        /// <summary>
        ///保存折扣方案和折扣方案明细
        /// </summary>
        ///<param name="master">plus会员折扣方案Master</param>
        ///<param name="detail">plus会员折扣方案Details</param>
        ///<returns></returns>
        internal bool SaveSheetProgramDis(t_zt_vip_plusmaster master, List<t_zt_vip_plusdetail> detail)
        {
            // The master and its detail list are handed over in one call, and the boolean reports
            // whether the Dal's save succeeded.
            return _gplusDal.SaveSheetProgramDis(master, detail);
        }
        #endregion
        #region 折扣率方案审核
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="operId"></param>
        /// <param name="dtA"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        internal bool ApproveSheetDisProgram(string sheetNo, string operId, DateTime dtA, List<t_zt_vip_plus_iteminfo> items)
        {
            // Approval receives the sheet number, the approving operator, the approval time dtA
            // and the per-item discount models. Every write happens in the Dal.
            return _gplusDal.ApproveSheetDisProgram(sheetNo, operId, dtA, items);
        }
        #endregion
        #region 查询plus会员折扣单品明细
        /// <summary>
        /// 查询plus会员折扣单品明细
        /// </summary>
        /// <param name="bDate">开始时间</param>
        /// <param name="eDate">结束时间</param>
        /// <param name="sheet_no">方案单号</param>
        /// <param name="itemNo"></param>
        /// <param name="itemSubno"></param>
        /// <param name="clsNo"></param>
        /// <param name="brandNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipDisItem(DateTime bDate, DateTime eDate, string sheet_no, string itemNo, string itemSubno, string clsNo, string brandNo)
        {
            // itemNo, itemSubno, clsNo and brandNo are forwarded as given, so the Dal decides
            // whether an empty value means no filter on that field.
            return _gplusDal.GetPlusVipDisItem(bDate, eDate, sheet_no, itemNo, itemSubno, clsNo, brandNo);
        }
        #endregion

        #region plus会员
        /// <summary>
        /// Plus会员查询充值subform窗体
        /// </summary>
        /// <param name="vipNo">会员卡号查找</param>
        /// <param name="flowNo">会员单号查找</param>
        /// <param name="mobile">会员手机号查找</param>
        /// <param name="vipType">基础会员-plus会员类型判断</param>
        /// <returns></returns>
        internal DataTable GetPlusVipInfo(string vipNo, string flowNo, string mobile, string vipType)
        {
            // The member number, flow number, mobile and member type are all forwarded, and the
            // resulting table is then post-processed below.
            DataTable listInfoDt = _gplusDal.GetPlusVipInfo(vipNo, flowNo, mobile, vipType);
            #region 解密手机号
            // A null table or a table with no rows is returned untouched. Otherwise each row's
            // vip_mobile cell is rewritten in the same table object.
            if (listInfoDt != null && listInfoDt.Rows.Count > 0)
            {
                string decStr;
                for (int i = 0; i < listInfoDt.Rows.Count; i++)
                {
                    decStr = SISString.TryStr(listInfoDt.Rows[i]["vip_mobile"]);
                    // A cell that reads as empty is skipped, so only rows with a stored number go
                    // through GFunc.StrDeccryptPhone.
                    if (!string.IsNullOrEmpty(decStr))
                    {
                        // The returned table carries the routine's output in vip_mobile, not the
                        // value the Dal read.
                        listInfoDt.Rows[i]["vip_mobile"] = GFunc.StrDeccryptPhone(decStr);
                    }
                }
            }
            #endregion
            return listInfoDt;
        }

        /// <summary>
        /// PLUS会员销售明细
        /// </summary>
        /// <param name="bDate">开始时间</param>
        /// <param name="eDate">结束时间</param>
        /// <param name="plsnNo">会员方案</param>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="flowNo">销售单号</param>
        /// <param name="vipType">会员类型</param>
        /// <param name="brancdNo">门店</param>
        /// <returns></returns>
        internal DataTable GetPlusVipSale(DateTime bDate, DateTime eDate, string plsnNo, string vipNo, string flowNo, string vipType, string brancdNo)
        {
            // This seven-argument report applies the same in-place vip_mobile rewrite as
            // GetPlusVipInfo. The five-argument overload further down does not apply it.
            DataTable listInfoDt = _gplusDal.GetPlusVipSale(bDate, eDate, plsnNo, vipNo, flowNo, vipType, brancdNo);
            #region 解密手机号
            if (listInfoDt != null && listInfoDt.Rows.Count > 0)
            {
                string decStr;
                for (int i = 0; i < listInfoDt.Rows.Count; i++)
                {
                    // Each row's mobile cell is read as text first, so an empty cell can be
                    // recognised and skipped.
                    decStr = SISString.TryStr(listInfoDt.Rows[i]["vip_mobile"]);
                    if (!string.IsNullOrEmpty(decStr))
                    {
                        // The overwrite happens inside the Dal's table, so no copy of the stored
                        // values is kept.
                        listInfoDt.Rows[i]["vip_mobile"] = GFunc.StrDeccryptPhone(decStr);
                    }
                }
            }
            #endregion
            return listInfoDt;
        }
        #endregion

        #region PLUS会员资料查询
        /// <summary>
        /// PLUS会员资料查询
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipInfoQuery(string vipNo)
        {
            // The table is returned as the Dal builds it, with no mobile rewrite in this layer.
            return _gplusDal.GetPlusVipInfoQuery(vipNo);
        }
        #endregion

        #region PLUS会员销售查询
        /// <summary>
        /// 查询plus销售明细
        /// </summary>
        /// <param name="bDate"></param>
        /// <param name="eDate"></param>
        /// <param name="plsnNo"></param>
        /// <param name="vipNo"></param>
        /// <param name="brancdNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipSale(DateTime bDate, DateTime eDate, string plsnNo, string vipNo, string brancdNo)
        {
            // Overload without flowNo and vipType. Its table is returned unchanged, so a
            // vip_mobile column, if present, keeps the value the Dal read.
            return _gplusDal.GetPlusVipSale(bDate, eDate, plsnNo, vipNo, brancdNo);
        }
        #endregion

        #region POS端
        /// <summary>
        /// 获取会员plus会员信息
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal List<t_zt_vip_plusplan> GetPlusVipPlanInfo(string vipType, string vipNo)
        {
            // One row per plan available to this member type and member number, as chosen by the
            // Dal.
            DataTable dt = _gplusDal.GetPlusVipPlanInfo(vipType, vipNo);
            // plan stays null unless the Dal returns at least one row, so callers must check for
            // null, not for an empty list.
            List<t_zt_vip_plusplan> plan = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                plan = new List<t_zt_vip_plusplan>();
                t_zt_vip_plusplan mod;
                foreach (DataRow row in dt.Rows)
                {
                    // Each plan row gets its own model. Header fields are read first, then the
                    // gifts, then the rebate, check, commission and auto-type fields.
                    mod = new t_zt_vip_plusplan();
                    mod.demo_flag = SISString.TryStr(row["demo_flag"]);
                    mod.limit_consume = SISString.TryDec(row["limit_consume"]);
                    mod.plus_planname = SISString.TryStr(row["plus_planname"]);
                    mod.plus_planno = SISString.TryStr(row["plus_planno"]);
                    mod.sale_price = SISString.TryDec(row["sale_price"]);
                    mod.source_price = SISString.TryDec(row["source_price"]);
                    mod.valid_days = SISString.TryInt(row["valid_days"]);
                    mod.vip_type = SISString.TryStr(row["vip_type"]);

                    //赠品信息
                    DataTable giveDt = _gplusDal.GetPlusVipPlanGivItem(SISString.TryStr(row["plus_planno"]));
                    // giveDt comes from a separate Dal query made for each plan row. The Select
                    // calls then split it by plan_type, compared as the text values '0', '1' and
                    // '2'.
                    DataRow[] drNewGive = giveDt.Select("plan_type = '0'");
                    // Only the first '0' row is looked at, and it counts only if its gift_type is
                    // not empty. If that first row's gift_type is empty, newGivGift stays unset
                    // even when a later '0' row has a gift_type.
                    if (drNewGive.Length > 0 && !string.IsNullOrEmpty(drNewGive[0]["gift_type"].ToString()))
                    {//新办卡赠品
                        mod.newGivGift = new t_zt_vip_plusplan_giftitem();
                        // gift_type is set to "0" whatever the row holds. The stored value is used
                        // only for the non-empty check above.
                        mod.newGivGift.gift_type = "0";
                        mod.newGivGift.plan_type = "0";
                        mod.newGivGift.gift_no = SISString.TryStr(drNewGive[0]["gift_no"]);
                        mod.newGivGift.gift_name = SISString.TryStr(drNewGive[0]["gift_name"]);
                        mod.newGivGift.gift_qty = SISString.TryDec(drNewGive[0]["gift_qty"]);
                        mod.newGivGift.valid_day = SISString.TryInt(drNewGive[0]["valid_day"]);
                        mod.newGivGift.gift_amt = SISString.TryDec(drNewGive[0]["gift_amt"]);
                        mod.newGivGift.gift_day = SISString.TryInt(drNewGive[0]["gift_day"]);
                    }
                    DataRow[] drEachMonth = giveDt.Select("plan_type = '1'");
                    // The monthly gift also uses only the first '1' row, but there is no gift_type
                    // check, so even a row with an empty gift_type produces eachMonthGiv.
                    if (drEachMonth.Length > 0)
                    {//每月赠品
                        mod.eachMonthGiv = new t_zt_vip_plusplan_giftitem();
                        mod.eachMonthGiv.plan_type = "1";
                        // As with the new-card gift, plan_type and gift_type are fixed values here
                        // rather than the row's own.
                        mod.eachMonthGiv.gift_type = "0";
                        mod.eachMonthGiv.gift_no = SISString.TryStr(drEachMonth[0]["gift_no"]);
                        mod.eachMonthGiv.gift_name = SISString.TryStr(drEachMonth[0]["gift_name"]);
                        mod.eachMonthGiv.gift_qty = SISString.TryDec(drEachMonth[0]["gift_qty"]);
                        mod.eachMonthGiv.valid_day = SISString.TryInt(drEachMonth[0]["valid_day"]);
                        mod.eachMonthGiv.gift_amt = SISString.TryDec(drEachMonth[0]["gift_amt"]);
                        mod.eachMonthGiv.gift_day = SISString.TryInt(drEachMonth[0]["gift_day"]);
                    }
                    DataRow[] drGiftItems = giveDt.Select("plan_type = '2'");
                    // Every '2' row becomes an entry in givItems, in table order. When there are
                    // no such rows, givItems is left unset rather than set to an empty list.
                    if (drGiftItems.Length > 0)
                    {//赠品商品
                        mod.givItems = new List<t_zt_vip_plusplan_giftitem>();
                        t_zt_vip_plusplan_giftitem giv;
                        foreach (DataRow dr in drGiftItems)
                        {
                            giv = new t_zt_vip_plusplan_giftitem();
                            giv.plan_type = "2";
                            // Item gifts are always given gift_type "5", whatever value is stored
                            // in the row.
                            giv.gift_type = "5";
                            giv.gift_no = SISString.TryStr(dr["gift_no"]);
                            giv.gift_name = SISString.TryStr(dr["gift_name"]);
                            giv.gift_qty = SISString.TryDec(dr["gift_qty"]);
                            giv.valid_day = SISString.TryInt(dr["valid_day"]);
                            giv.gift_amt = SISString.TryDec(dr["gift_amt"]);
                            giv.gift_day = SISString.TryInt(dr["gift_day"]);
                            mod.givItems.Add(giv);
                        }
                    }
                    // These fields come from the plan row itself, not from giveDt, so their
                    // position after the gift block does not change the result.
                    mod.rebate_flag = SISString.TryStr(row["rebate_flag"]);
                    mod.rebate_rate = SISString.TryDec(row["rebate_rate"]);
                    mod.spec_flag = SISString.TryStr(row["spec_flag"]);
                    mod.check_flag = SISString.TryStr(row["check_flag"]);
                    mod.check_items = SISString.TryStr(row["check_items"]);
                    mod.comsn_type = SISString.TryStr(row["comsn_type"]);
                    mod.comsn_rate = SISString.TryDec(row["comsn_rate"]);
                    mod.auto_viptype_flag = SISString.TryStr(row["auto_viptype_flag"]);
                    mod.auto_viptype = SISString.TryStr(row["auto_viptype"]);
                    // The model is added only after all its gift parts are set, so each entry in
                    // plan is complete when it is added.
                    plan.Add(mod);
                }
            }
            return plan;
        }

        /// <summary>
        /// 查询会员卡时候已经办理过plus会员
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <returns></returns>
        internal bool GetPlusVipCheckData(string vipNo)
        {
            // Returns the Dal's answer on whether this card already holds a plus membership.
            return _gplusDal.GetPlusVipCheckData(vipNo);
        }

        /// <summary>
        /// 查询本位会员购买信息
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <returns></returns>
        internal t_zt_vip_plusinfo GetPlusVipInfo(string vipNo)
        {
            // Starts as null, so a null table or no rows returns null.
            t_zt_vip_plusinfo plus = null;
            DataTable dt = _gplusDal.GetPlusVipInfo(vipNo);
            // Only the first row is read. If the Dal returns several rows for one card, the rest
            // are ignored.
            if (dt != null && dt.Rows.Count > 0)
            {
                plus = new t_zt_vip_plusinfo();
                plus.plus_planno = SISString.TryStr(dt.Rows[0]["plus_planno"]);
                plus.vip_no = SISString.TryStr(dt.Rows[0]["vip_no"]);
                // The start, end and last dates are read through TryDateTime, and limit_consume is
                // read as a decimal.
                plus.start_date = SISString.TryDateTime(dt.Rows[0]["start_date"]);
                plus.end_date = SISString.TryDateTime(dt.Rows[0]["end_date"]);
                plus.last_date = SISString.TryDateTime(dt.Rows[0]["last_date"]);
                plus.limit_consume = SISString.TryDec(dt.Rows[0]["limit_consume"]);
            }
            return plus;
        }

        /// <summary>
        /// 开卡购买plus会员
        /// </summary>
        /// <param name="flow">销售主表</param>
        /// <param name="plus">plus会员基础信息表</param>
        /// <param name="giftList">plus会员赠品列表</param>
        /// <param name="rm_Posflow">POS流水</param>
        /// <param name="rm_Pospay">POS支付</param>
        /// <returns></returns>
        internal bool POSBuyPlusVip(t_zt_vip_plusflow flow, t_zt_vip_plusinfo plus, List<t_zt_vip_plusgift> giftList,
            t_rm_posflow rm_Posflow, t_rm_pospay rm_Pospay)
        {
            // All five records go to the Dal in one call: the plus flow, the member info, the gift
            // list, and the POS flow and payment rows. The boolean is its result for the whole
            // purchase.
            return _gplusDal.POSBuyPlusVip(flow, plus, giftList, rm_Posflow, rm_Pospay);
        }

        /// <summary>
        /// 获取本位会员截止时间
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <returns></returns>
        internal DateTime? GetPlusVipEndDate(string vipNo)
        {
            // The result is nullable, so callers must handle a null end date before comparing it
            // with other dates.
            return _gplusDal.GetPlusVipEndDate(vipNo);
        }

        /// <summary>
        /// 销售
        /// </summary>
        /// <param name="sale"></param>
        /// <returns></returns>
        internal bool POSSavePlusVipSale(List<POSPlusVipSale> sale)
        {
            // The whole sale list is forwarded at once, and the boolean covers every entry.
            return _gplusDal.POSSavePlusVipSale(sale);
        }

        /// <summary>
        /// 会员本位月累计消费
        /// </summary>
        /// <param name="vipNo">会员编码</param>
        /// <param name="colum">字段</param>
        /// <param name="itemNo">商品编号</param>
        /// <returns></returns>
        internal decimal GetPlusVipMonthSale(string vipNo, string colum, string itemNo = "")
        {
            // itemNo defaults to an empty string, so calls that omit it pass "" rather than null
            // to the Dal.
            return _gplusDal.GetPlusVipMonthSale(vipNo, colum, itemNo);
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
            // Yearly counterpart of GetPlusVipMonthSale. It takes the same arguments and uses the
            // same "" default for itemNo.
            return _gplusDal.GetPlusVipYearSale(vipNo, colum, itemNo);
        }

        /// <summary>
        /// 获取plus会员的当日购买计划量
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal string GetPlusVipTodayTakePlan(string vipNo)
        {
            // The day's plan quantity comes back as text, and any parsing is left to the caller.
            return _gplusDal.GetPlusVipTodayTakePlan(vipNo);
        }

        /// <summary>
        /// 获取PLUS会员的商品折扣，根据门店分组
        /// </summary>
        /// <param name="branchNo">門店编号</param>
        /// <returns></returns>
        internal List<t_zt_vip_plus_iteminfo> GetPlusVipDisPrice(string branchNo)
        {
            DataTable dt = _gplusDal.GetPlusVipDisPrice(branchNo);
            // items is null when the Dal returns a null or empty table, never an empty list.
            List<t_zt_vip_plus_iteminfo> items = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                items = new List<t_zt_vip_plus_iteminfo>();
                t_zt_vip_plus_iteminfo mdo;

                // Same row-to-model mapping as the local-database version of this method: one
                // model per row, in the Dal's order.
                foreach (DataRow dr in dt.Rows)
                {
                    mdo = new t_zt_vip_plus_iteminfo();
                    mdo.branch_no = SISString.TryStr(dr["branch_no"]);
                    mdo.start_date = SISString.TryDateTime(dr["start_date"]);
                    mdo.end_date = SISString.TryDateTime(dr["end_date"]);
                    mdo.item_no = SISString.TryStr(dr["item_no"]);
                    // Monthly and yearly limits, both amount and quantity, are read as decimals,
                    // and plus_price holds the discounted price for that row.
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
        /// 获取PLUS会员表的列数据
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        internal string GetPlusVipColumnsData(string vipNo, string column)
        {
            // Both the member number and the column name come from the caller, and the value
            // returns as text.
            return _gplusDal.GetPlusVipColumnsData(vipNo, column);
        }
        #endregion

        #region 专柜/返利
        /// <summary>
        /// 查询专柜里或者返利销售明细
        /// </summary>
        /// <param name="bDate">开始时间</param>
        /// <param name="eDate">结束时间</param>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="flowNo">销售单号</param>
        /// <param name="mobile">手机号</param>
        /// <param name="vipType">会员类型</param>
        /// <param name="branchNo">门店</param>
        /// <returns></returns>
        internal DataTable GetVipSpecialORRebate(DateTime bDate, DateTime eDate, string vipNo, string flowNo, string mobile, string vipType, string branchNo)
        {
            // The seven-argument report gets the in-place vip_mobile rewrite applied below.
            DataTable listInfoDt = _gplusDal.GetVipSpecialORRebate(bDate, eDate, vipNo, flowNo, mobile, vipType, branchNo);
            #region 解密手机号
            if (listInfoDt != null && listInfoDt.Rows.Count > 0)
            {
                string decStr;
                for (int i = 0; i < listInfoDt.Rows.Count; i++)
                {
                    // An empty mobile cell is skipped and the next row is read.
                    decStr = SISString.TryStr(listInfoDt.Rows[i]["vip_mobile"]);
                    if (!string.IsNullOrEmpty(decStr))
                    {
                        // Replaces the cell with the output of GFunc.StrDeccryptPhone, inside the
                        // same table that is returned.
                        listInfoDt.Rows[i]["vip_mobile"] = GFunc.StrDeccryptPhone(decStr);
                    }
                }
            }
            #endregion
            return listInfoDt;
        }
        /// <summary>
        /// 导出返利专柜利润核算
        /// </summary>
        /// <param name="bDate">开始时间</param>
        /// <param name="eDate">结束时间</param>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="branchNo">门店</param>
        /// <returns></returns>
        internal DataTable GetVipSpecialORRebate(DateTime bDate, DateTime eDate, string vipNo, string branchNo)
        {
            // The four-argument export returns the Dal's table without the mobile rewrite that the
            // seven-argument overload applies.
            return _gplusDal.GetVipSpecialORRebate(bDate, eDate, vipNo, branchNo);
        }
        #endregion
    }
}
