/*
 * Reads and writes the PLUS membership tables of a SQL Server database through DBHelper. These
 * cover paid plans with their gift and rebate items, member-price promotion sheets with detail
 * lines and branch price rows, member sign-ups, and monthly consumption totals. Queries build SQL
 * text by concatenation, pass values through SqlStr, and return a DataTable or a single value.
 * Writes run every statement on one transaction from DBHelper.BeginSQLTrans, commit at the end,
 * and close the connection in finally. A promotion sheet is saved by SaveSheetProgramDis, gets
 * branch price rows from ApproveSheetDisProgram, and loses them when DelPlusVipDisPlan ends or
 * deletes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace PubVIP
{
    /// <summary>
    /// Instances keep only the two fields below. Each method builds its own SQL, and each write
    /// opens and closes its own transaction, so no call relies on a connection left open by
    /// another.
    /// </summary>
    internal class GPlusVipDal
    {
        /// <summary>
        /// Payment helper; in this class only FunKeySPay uses it.
        /// </summary>
        private GPubPAY _gpluspay = new GPubPAY();
        /// <summary>
        /// Context read by the member and balance queries. Gparam.branchModel, BranchNo and
        /// zbBranchNo decide whether results are limited to the current branch.
        /// </summary>
        private SpContext spCon = SpContext.GetMcContext();

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. Null comes back as null, and concatenating it then puts nothing
        /// between the quotes.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
       
        /// <summary>
        /// Lists plans for the plan grid. The date range is compared on oper_date cut to yyyy-MM-dd
        /// text, so both ends are inclusive whole days. sheetNo is matched with LIKE against the
        /// number or the name and gets no wildcards here, so the caller supplies them. Plans with
        /// stop_flag '2' or null are left out. new_givgift and fix_givfift are 是 when the plan has
        /// at least one gift row of gift_type '0' for plan_type '0' or '1' respectively, else 否.
        /// </summary>
        internal DataTable GetPlusVipPlanDt(string sheetNo, DateTime bDate, DateTime eDate, string status)
        {
            string sql = " select p.plus_planno,p.plus_planname,p.sale_price,p.valid_days,p.vip_type as type_no,\r\n\t                                (case when (select count(1) from t_zt_vip_plusplan_giftitem where plus_planno = p.plus_planno and plan_type = '0' and gift_type = '0') > 0 then '是' else '否' end) as new_givgift,\r\n\t                                (case when (select count(1) from t_zt_vip_plusplan_giftitem where plus_planno = p.plus_planno and plan_type = '1' and gift_type = '0') > 0 then '是' else '否' end) as fix_givfift,\r\n                                    (case when isnull(p.stop_flag,'') = '1' then '1' else '0' end)  as stop_flag,memo\r\n                                from t_zt_vip_plusplan p\r\n                                where  p.stop_flag <> '2' and p.stop_flag is not null and \r\n                                    (convert(char(10),oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "') and  (plus_planno like '" + SqlStr(sheetNo.Trim()) + "' or plus_planname like '" + SqlStr(sheetNo.Trim()) + "') ";
            // status is appended verbatim after the where clause. It must therefore be a complete
            // condition that starts with a connector such as " and "; null or empty adds nothing.
            if(!string.IsNullOrEmpty(status))
            {
                sql += status;
            }
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// 删除PLUS会员方案
        /// </summary>
        /// <param name="type">停用标志</param>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal bool DelPlusVipPlan(string type, string planNo)
        {
            // Sets stop_flag of one plan to the given type in its own transaction;
            // GetPlusVipPlanDt then hides plans whose flag is '2'. On failure the message is shown
            // and the exception is rethrown, so callers receive an exception rather than false.
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                string sql = " update t_zt_vip_plusplan set stop_flag = '" + SqlStr(type.Trim()) + "' where plus_planno ='" + SqlStr(planNo.Trim()) + "'";
                DBHelper.ExecuteSql(sql, iTrans);
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                MsgBox.Show("删除数据失败：错误信息：" + e.Message);
                throw e;
            }
            finally
            {
                // The finally block runs after both success and failure. The check skips Close
                // when the transaction's Connection is null or already closed; every write method
                // below ends the same way.
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }
        }

        /// <summary>
        /// 判断方案是否被使用(有效期没过都算)
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal bool GetPlusVipPlanCheck(string planNo)
        {
            // Returns true when at least one membership row for the plan has the current server
            // time between its start_date and end_date. Expired memberships do not count. Unlike
            // most methods here, planNo is not trimmed before use.
            StringBuilder sb = new StringBuilder();
            string sql = "select 1 from t_zt_vip_plusinfo where plus_planno = '{0}' and (GETDATE() between start_date and end_date)";
            sb.AppendFormat(sql, SqlStr(planNo));
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return true;
            return false;
        }

        /// <summary>
        /// 获取货品券类型
        /// </summary>
        /// <returns></returns>
        internal DataTable GetGiftType(string giftType)
        {
            StringBuilder sb = new StringBuilder();
            // Null, empty and "%" all reach the procedure as an empty string.
            if (string.IsNullOrEmpty(giftType) || giftType == "%")
            {
                giftType = "";
            }
            // When a stored procedure (object type "P") named pr_pub_prom_ztgifttype exists, it
            // supplies the list, with giftType passed as a 20-character varchar. Otherwise a fixed
            // table is built so that callers get the same column names either way.
            if (DBHelper.DbObjectExists("pr_pub_prom_ztgifttype", "P"))
            {
                sb.Append(" exec pr_pub_prom_ztgifttype @gift_type ");
                SqlParameter[] paras = new SqlParameter[] {
                                        new SqlParameter("@gift_type",SqlDbType.VarChar,20)
                                        };
                paras[0].Value = giftType;
                return DBHelper.GetData(sb.ToString(), paras, false);
            }
            else
            {
                // Fallback table with the four column names and a single row whose first three
                // values are empty strings.
                var dt = new DataTable
                {
                    Columns = { 
                                { "gift_type", typeof (string) },
                                { "gift_type_name", typeof(string)},
                                { "type_flag", typeof (string) },
                                { "gift_type2", typeof(string)}
                              },
                    Rows = { 
                             new object[]{ "", "","" }
                           }
                };
                return dt;             
            }
            
        }

        /// <summary>
        /// Loads one plan for editing. Only a plan whose stop_flag is null or empty is returned, so
        /// a stopped or deleted plan gives an empty table.
        /// </summary>
        internal DataTable GetPlusVipPlan(string planNo)
        {
            string sql = " select plus_planno,plus_planname,sale_price,source_price,valid_days,vip_type,\r\n\t\t                            comsn_type,comsn_rate,demo_flag,memo,stop_flag,limit_consume,\r\n\t\t                            rebate_flag,rebate_rate,spec_flag,check_flag,check_items,auto_viptype_flag,\r\n\t\t                            auto_viptype,other1,other2,other3,memo\r\n                            from t_zt_vip_plusplan\r\n                            where plus_planno = '" + SqlStr(planNo.Trim()) + "' and isnull(stop_flag,'') = ''";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Returns every gift row of the plan across all plan types, with the columns that
        /// SavePlusVipInfo writes back.
        /// </summary>
        internal DataTable GetPlusVipPlanGiv(string planNo)
        {
            string sql = " select plus_planno,plan_type,gift_type,gift_no,gift_name,gift_qty,valid_day,gift_amt,gift_acc,gift_day,memo\r\n                            from t_zt_vip_plusplan_giftitem\r\n                            where plus_planno = '" + SqlStr(planNo.Trim()) + "'";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Same table as GetPlusVipPlanGiv, narrowed to plan_type '2' rows and to number, name and
        /// quantity.
        /// </summary>
        internal DataTable GetPlusVipPlanGivItems(string planNo)
        {
            string sql = " select g.plus_planno,g.gift_no,g.gift_name,g.gift_qty\r\n                            from t_zt_vip_plusplan_giftitem g\r\n                            where g.plan_type = '2' and g.plus_planno = '" + SqlStr(planNo.Trim()) + "'";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Returns the largest plus_planno as text, or "0" when DBHelper.GetSingle returns null.
        /// </summary>
        internal string GetMaxPlanNo()
        {
            string sql = "select MAX(plus_planno) from t_zt_vip_plusplan";
            object obj = DBHelper.GetSingle(sql);
            if (obj == null)
                return "0";
            else
                return SISString.TryStr(obj);
        }

        /// <summary>
        /// Saves a plan and replaces its items in one transaction. Steps: upsert the plan row,
        /// delete all its gift rows, insert each of giv, delete all its rebate rows, insert each of
        /// rbItems, commit. Deleting before inserting makes the lists the complete new set, so an
        /// empty list clears that item table for the plan. Any failure, including a null list
        /// reaching foreach, rolls everything back, shows and logs the message, and returns false.
        /// </summary>
        internal bool SavePlusVipInfo(t_zt_vip_plusplan plus, List<t_zt_vip_plusplan_giftitem> giv, List<t_zt_vip_plusplan_rebateitem> rbItems)
        {
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                /*更新方案信息表*/
                string sqlplus = string.Empty;
                // Inserts when the plan number is new and otherwise updates every column. oper_id
                // and oper_date are overwritten on each save. Values go in as parameters after
                // conversion by the SISString helpers.
                sqlplus = " if not exists(select 1 from t_zt_vip_plusplan where plus_planno = @plus_planno)\r\n                            begin\r\n                                insert into t_zt_vip_plusplan(plus_planno,plus_planname,sale_price,source_price,valid_days,\r\n                                        vip_type,comsn_type,comsn_rate,demo_flag,memo,stop_flag,limit_consume,rebate_flag,\r\n                                        rebate_rate,spec_flag,check_flag,check_items,auto_viptype_flag,auto_viptype,oper_id,oper_date)\r\n                                values(@plus_planno,@plus_planname,@sale_price,@source_price,@valid_days,\r\n                                        @vip_type,@comsn_type,@comsn_rate,@demo_flag,@memo,@stop_flag,@limit_consume,@rebate_flag,\r\n                                        @rebate_rate,@spec_flag,@check_flag,@check_items,@auto_viptype_flag,@auto_viptype,@oper_id,@oper_date)\r\n                            end\r\n                            else\r\n                            begin\r\n                                update t_zt_vip_plusplan set plus_planname = @plus_planname,\r\n                                        sale_price = @sale_price,            source_price = @source_price,\r\n                                        valid_days = @valid_days,            vip_type = @vip_type,\r\n                                        comsn_type = @comsn_type,            comsn_rate = @comsn_rate,\r\n                                        demo_flag = @demo_flag,              memo = @memo,\r\n                                        stop_flag = @stop_flag,              limit_consume = @limit_consume,\r\n                                        rebate_flag = @rebate_flag,          rebate_rate = @rebate_rate,\r\n                                        spec_flag = @spec_flag,              check_flag = @check_flag,\r\n                                        check_items = @check_items,\r\n                                        auto_viptype_flag = @auto_viptype_flag,\r\n                                        auto_viptype = @auto_viptype,        oper_id = @oper_id,\r\n                                        oper_date = @oper_date\r\n                                where plus_planno = @plus_planno\r\n                            end";
                try
                {
                    DBHelper.ExecuteSql(sqlplus, new SqlParameter[] { new SqlParameter("@plus_planno",SISString.TryStr(plus.plus_planno)),
                                                                      new SqlParameter("@plus_planname",SISString.TryStr(plus.plus_planname)),
                                                                      new SqlParameter("@sale_price",SISString.TryDec(plus.sale_price)),
                                                                      new SqlParameter("@source_price",SISString.TryDec(plus.source_price)),
                                                                      new SqlParameter("@valid_days",SISString.TryInt(plus.valid_days)),
                                                                      new SqlParameter("@vip_type",SISString.TryStr(plus.vip_type)),
                                                                      new SqlParameter("@comsn_type",SISString.TryStr(plus.comsn_type)),
                                                                      new SqlParameter("@comsn_rate",SISString.TryDec(plus.comsn_rate)),
                                                                      new SqlParameter("@demo_flag",SISString.TryStr(plus.demo_flag)),
                                                                      new SqlParameter("@memo",SISString.TryStr(plus.memo)),
                                                                      new SqlParameter("@stop_flag",SISString.TryStr(plus.stop_flag)),
                                                                      new SqlParameter("@limit_consume",SISString.TryDec(plus.limit_consume)),
                                                                      new SqlParameter("@rebate_flag",SISString.TryStr(plus.rebate_flag)),
                                                                      new SqlParameter("@rebate_rate",SISString.TryDec(plus.rebate_rate)),
                                                                      new SqlParameter("@spec_flag",SISString.TryStr(plus.spec_flag)),
                                                                      new SqlParameter("@check_flag",SISString.TryStr(plus.check_flag)),
                                                                      new SqlParameter("@check_items",SISString.TryStr(plus.check_items)),
                                                                      new SqlParameter("@auto_viptype_flag",SISString.TryStr(plus.auto_viptype_flag)),
                                                                      new SqlParameter("@auto_viptype",SISString.TryStr(plus.auto_viptype)),
                                                                      new SqlParameter("@oper_id",SISString.TryStr(plus.oper_id)),
                                                                      new SqlParameter("@oper_date",SISString.TryDateTime(plus.oper_date)) }, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }

                /*先删除货品券信息*/
                string sqlGidDel = "delete from t_zt_vip_plusplan_giftitem where plus_planno = @plus_planno";
                try
                {
                    // The delete keys on plus.plus_planno, but the inserts below use each item's
                    // own g.plus_planno. Items must carry the same plan number to end up under
                    // this plan.
                    DBHelper.ExecuteSql(sqlGidDel, new SqlParameter[] { new SqlParameter("@plus_planno", SISString.TryStr(plus.plus_planno)) }, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }

                /*再新增货品券信息*/
                string sqlGive = "insert into t_zt_vip_plusplan_giftitem(plus_planno,plan_type,gift_type,gift_no,gift_name,\r\n                                            gift_qty,valid_day,gift_amt,gift_acc,memo,gift_day)\r\n                                    values(@plus_planno,@plan_type,@gift_type,@gift_no,@gift_name,\r\n                                            @gift_qty,@valid_day,@gift_amt,@gift_acc,@memo,@gift_day)";
                // One insert per gift item. Because the old rows were deleted first, saving the
                // same list twice leaves one copy of each row.
                foreach (t_zt_vip_plusplan_giftitem g in giv)
                {
                    try
                    {
                        DBHelper.ExecuteSql(sqlGive, new SqlParameter[] { 
                                                                    new SqlParameter("@plus_planno",SISString.TryStr(g.plus_planno)),
                                                                    new SqlParameter("@plan_type",SISString.TryStr(g.plan_type)),
                                                                    new SqlParameter("@gift_type",SISString.TryStr(g.gift_type)),
                                                                    new SqlParameter("@gift_no",SISString.TryStr(g.gift_no)),
                                                                    new SqlParameter("@gift_name",SISString.TryStr(g.gift_name)),
                                                                    new SqlParameter("@gift_qty",SISString.TryDec(g.gift_qty)),
                                                                    new SqlParameter("@valid_day",SISString.TryInt(g.valid_day)),
                                                                    new SqlParameter("@gift_amt",SISString.TryDec(g.gift_amt)),
                                                                    new SqlParameter("@gift_acc",SISString.TryDec(g.gift_acc)),
                                                                    new SqlParameter("@memo",SISString.TryStr(g.memo)),
                                                                    new SqlParameter("@gift_day",SISString.TryInt(g.gift_day))
                                                               }, iTrans);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }

                /*先删除返利商品分类*/
                string sqlRebate = "delete from t_zt_vip_plusplan_rebateitem where plus_planno = @plus_planno";
                try
                {
                    DBHelper.ExecuteSql(sqlRebate, new SqlParameter[] { new SqlParameter("@plus_planno", SISString.TryStr(plus.plus_planno)) }, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }

                /*再新增返利商品分类*/
                string sqlRebateIn = "insert into t_zt_vip_plusplan_rebateitem(plus_planno,rebate_flag,rebate_no,rebate_rate,memo)\r\n                                    values(@plus_planno,@rebate_flag,@rebate_no,@rebate_rate,@memo)";
                // Rebate rows take their plan number from plus, not from the item.
                foreach (t_zt_vip_plusplan_rebateitem r in rbItems)
                {
                    try
                    {
                        DBHelper.ExecuteSql(sqlRebateIn, new SqlParameter[] { 
                                                                    new SqlParameter("@plus_planno",SISString.TryStr(plus.plus_planno)),
                                                                    new SqlParameter("@rebate_flag",SISString.TryStr(r.rebate_flag)),
                                                                    new SqlParameter("@rebate_no",SISString.TryStr(r.rebate_no)),
                                                                    new SqlParameter("@rebate_rate",SISString.TryDec(r.rebate_rate)),
                                                                    new SqlParameter("@memo",SISString.TryStr(r.memo)),
                                                                  }, iTrans);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }

                // Reached only when every statement succeeded. Each inner catch rethrows to the
                // outer catch, which rolls back the whole save.
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                iTrans.Rollback();
                MsgBox.Show(e.Message);
                LogWriter.WriteErrLog(e);
                return false;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }

        }

        /// <summary>
        /// Rebate items of a plan, with rebate_no returned as type_no and an empty type_name column
        /// that the caller can fill.
        /// </summary>
        internal DataTable GetPlusVipPlanItems(string planNo)
        {
            string sql = " select rebate_no as type_no,'' as type_name,rebate_rate,rebate_flag\r\n                            from t_zt_vip_plusplan_rebateitem\r\n                            where plus_planno = '" + SqlStr(planNo.Trim()) + "'";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        #region PLUS会员促销方案

        /// <summary>
        /// 查询PLUS会员促销方案
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="bDate"></param>
        /// <param name="eDate"></param>
        /// <param name="branch"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal DataTable GetPlusDisPlan(string sheetNo, DateTime bDate, DateTime eDate, string branch, string status)
        {
            // When branch has no "%" or starts with one, a trailing "%" is added. For example "01"
            // becomes "01%" and "%01" becomes "%01%", while "0%1" is kept as typed. A null branch
            // throws here.
            if (branch.IndexOf("%") <= 0)
            {
                branch = branch.Trim() + "%";
            }
            // Follows the same rules as GetPlusVipPlanDt: an inclusive whole-day range on
            // oper_date, sheetNo matched by LIKE with no wildcards added, and sheets with
            // stop_flag '2' or null excluded. Sheets whose branch_no is 'ALL' match any branch
            // filter. approve_flag and stop_flag are folded to '1' or '0'.
            string sql = " select p.sheet_no,p.plan_name,(case when isnull(p.approve_flag,'0') = '1' then '1' else '0' end) as approve_flag,\r\n                                    p.start_date,p.end_date,p.oper_id,p.oper_date,p.confirm_man,p.work_date,\r\n                                    (case when isnull(p.stop_flag,'0') = '1' then '1' else '0' end) as stop_flag,stop_date,memo,\r\n                                    branch_no as type_no,branch_list\r\n                                from t_zt_vip_plusmaster p\r\n                                where  p.stop_flag <> '2' and p.stop_flag is not null\r\n                                and (convert(char(10),oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "') and  (sheet_no like '" + SqlStr(sheetNo.Trim()) + "' or plan_name like '" + SqlStr(sheetNo.Trim()) + "') and (branch_no = 'ALL' or branch_no like '" + SqlStr(branch.Trim()) + "') ";
            // status is appended verbatim, as in GetPlusVipPlanDt.
            if (!string.IsNullOrEmpty(status))
            {
                sql += status;
            }
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// 删除PLUS会员促销方案
        /// </summary>
        /// <param name="type">0.恢复,1.终止,2.删除</param>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        internal bool DelPlusVipDisPlan(string type, string sheetNo)
        {
            // In one transaction, sets stop_flag to type and stamps stop_date with the server
            // time. For any type other than "0", it then also deletes the branch price rows that
            // ApproveSheetDisProgram created for the sheet. On failure it rolls back and rethrows.
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                string sql = " update t_zt_vip_plusmaster set stop_flag = '" + SqlStr(type.Trim()) + "',stop_date = getdate() where sheet_no ='" + SqlStr(sheetNo.Trim()) + "'";
                try
                {
                    DBHelper.ExecuteSql(sql, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }

                // Ending (1) or deleting (2) the plan removes its item prices; a restore (0) deletes none.
                string sqlProcess = "delete t_zt_vip_plus_iteminfo where sheet_no ='" + SqlStr(sheetNo.Trim()) + "'";
                try
                {
                    if (type != "0")
                    {
                        DBHelper.ExecuteSql(sqlProcess, iTrans);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The message wording depends on type. Any other value shows nothing but still
                // rolls back and rethrows.
                if (type == "2")
                {
                    MsgBox.Show("删除数据失败：错误信息：" + e.Message);
                }
                else if (type == "1")
                {
                    MsgBox.Show("终止数据失败：错误信息：" + e.Message);
                }
                else if (type == "0")
                {
                    MsgBox.Show("恢复数据失败：错误信息：" + e.Message);
                }
                iTrans.Rollback();
                throw e;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }

        }

        /// <summary>
        ///  获取单据单头信息
        /// </summary>
        internal t_zt_vip_plusmaster GetVipDisPlanMaster(string sheetNo)
        {
            // Reads the sheet header into a new object. sheetNo is matched with LIKE and top 1, so
            // a pattern picks a single matching row with no ordering. When nothing matches, the
            // returned object is not null but keeps its default field values.
            string sql = " select top 1 sheet_no,plan_name,start_date,end_date,oper_id,\r\n\t                                oper_date,confirm_man,work_date,approve_flag,stop_flag,stop_date,\r\n                                    branch_no,branch_list,branch_list2,memo\r\n                                from t_zt_vip_plusmaster where sheet_no like '" + SqlStr(sheetNo.Trim()) + "'";
            DataTable dt = DBHelper.GetData(sql.ToString());
            t_zt_vip_plusmaster retInfo = new t_zt_vip_plusmaster();
            // Runs at most once because the query returns at most one row.
            foreach (DataRow dr in dt.Rows)
            {
                retInfo.sheet_no = SISString.TryStr(dr["sheet_no"]);
                retInfo.plan_name = SISString.TryStr(dr["plan_name"]);
                retInfo.start_date = SISString.TryDateTime(dr["start_date"]);
                retInfo.end_date = SISString.TryDateTime(dr["end_date"]);
                retInfo.oper_id = SISString.TryStr(dr["oper_id"]);
                retInfo.oper_date = SISString.TryDateTime(dr["oper_date"]);
                retInfo.confirm_man = SISString.TryStr(dr["confirm_man"]);
                retInfo.work_date = SISString.TryDateTime(dr["work_date"]);
                retInfo.approve_flag = SISString.TryStr(dr["approve_flag"]);
                retInfo.stop_flag = SISString.TryStr(dr["stop_flag"]);
                retInfo.stop_date = SISString.TryDateTime(dr["stop_date"]);
                retInfo.branch_no = SISString.TryStr(dr["branch_no"]);
                retInfo.branch_list = SISString.TryStr(dr["branch_list"]);
                retInfo.branch_list2 = SISString.TryStr(dr["branch_list2"]);
                retInfo.memo = SISString.TryStr(dr["memo"]);
            }
            return retInfo;
        }

        /// <summary>
        ///  获取单据明细信息
        /// </summary>
        internal DataTable GetVipDisPlanDetail(string sheetNo)
        {
            // Detail lines joined to the item view for names, units, sizes and prices. Because of
            // the inner join, a line whose item_no has no row in v_ztbd_item_info is not returned.
            string sql = " select d.item_no,i.item_subno,i.item_name,i.unit_no as item_unit,i.item_size,i.item_clsname as item_type,\r\n                                    i.brand_name as item_brand,i.sale_price,i.vip_price,d.plus_price,d.limit_month_qty,d.limit_month_consume,\r\n                                    d.limit_year_qty,d.limit_year_consume\r\n                                from t_zt_vip_plusdetail d inner join v_ztbd_item_info i on d.item_no = i.item_no\r\n                                where sheet_no like '" + SqlStr(sheetNo.Trim()) + "'";
            return DBHelper.GetData(sql.ToString());
        }

        /// <summary>
        /// 插入或者修改PLUS会员促销方案
        /// </summary>
        /// <param name="master">单头信息 </param>
        /// <param name="detail">单身明细信息 </param>
        /// <returns></returns>
        internal bool SaveSheetProgramDis(t_zt_vip_plusmaster master, List<t_zt_vip_plusdetail> detail)
        {
            // Upserts the sheet header and then replaces its detail lines, all in one transaction.
            // On failure it rolls back, shows and logs the message, and returns false.
            string sql = string.Empty;
            string sqlDetail = string.Empty;
            string sqlDetailDel = string.Empty;
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                // trans_no is written only on insert; the update branch leaves it unchanged.
                // approve_flag and stop_flag are taken from master on both paths.
                sql = " if not exists(select 1 from t_zt_vip_plusmaster where sheet_no = @sheet_no)\r\n                          begin\r\n                                insert into t_zt_vip_plusmaster(sheet_no,trans_no,plan_name,start_date,end_date,oper_id,oper_date,\r\n                                        confirm_man,approve_flag,stop_flag,branch_no,branch_list,branch_list2,memo)\r\n                                values(@sheet_no,@trans_no,@plan_name,@start_date,@end_date,@oper_id,@oper_date,\r\n                                       @confirm_man,@approve_flag,@stop_flag,@branch_no,@branch_list,@branch_list2,@memo)\r\n                          end\r\n                          else\r\n                          begin\r\n                                update t_zt_vip_plusmaster set plan_name = @plan_name,\r\n                                    start_date = @start_date,end_date = @end_date,\r\n                                    oper_id = @oper_id,oper_date = @oper_date,\r\n                                    confirm_man = @confirm_man,approve_flag = @approve_flag,\r\n                                    stop_flag = @stop_flag,\r\n                                    branch_no = @branch_no,branch_list = @branch_list,\r\n                                    branch_list2 = @branch_list2,memo = @memo\r\n                                where sheet_no = @sheet_no\r\n                          end";
                try
                {
                    DBHelper.ExecuteSql(sql, new SqlParameter[] { new SqlParameter("@sheet_no",SISString.TryStr(master.sheet_no)),
                                                                  new SqlParameter("@trans_no",SISString.TryStr(master.trans_no)),
                                                                  new SqlParameter("@plan_name",SISString.TryStr(master.plan_name)),
                                                                  new SqlParameter("@start_date",SISString.TryDateTime(master.start_date)),
                                                                  new SqlParameter("@end_date",SISString.TryDateTime(master.end_date)),
                                                                  new SqlParameter("@oper_id",SISString.TryStr(master.oper_id)),
                                                                  new SqlParameter("@oper_date",SISString.TryDateTime(master.oper_date)),
                                                                  new SqlParameter("@confirm_man",SISString.TryStr(master.confirm_man)),
                                                                  new SqlParameter("@approve_flag",SISString.TryStr(master.approve_flag)),
                                                                  new SqlParameter("@stop_flag",SISString.TryStr(master.stop_flag)),
                                                                  new SqlParameter("@branch_no",SISString.TryStr(master.branch_no)),
                                                                  new SqlParameter("@branch_list",SISString.TryStr(master.branch_list)),
                                                                  new SqlParameter("@branch_list2",SISString.TryStr(master.branch_list2)),
                                                                  new SqlParameter("@memo",SISString.TryStr(master.memo)) }, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }

                // The old lines are deleted inside the loop on the first line only, keyed on that
                // line's sheet_no. With three lines, for example, the delete runs once when i is 1
                // and then three inserts follow. An empty detail list deletes nothing, so the
                // previous lines stay in place.
                sqlDetailDel = " delete t_zt_vip_plusdetail where sheet_no = @sheet_no";
                int i = 0;
                foreach (t_zt_vip_plusdetail line in detail)
                {
                    i++;
                    if (i == 1)
                    {
                        try
                        {
                            DBHelper.ExecuteSql(sqlDetailDel, new SqlParameter[] { new SqlParameter("@sheet_no", SISString.TryStr(line.sheet_no)) }, iTrans);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }

                    try
                    {
                        sqlDetail = "insert into t_zt_vip_plusdetail(sheet_no,item_no,stop_flag,plus_price,limit_month_qty,\r\n                                    limit_month_consume,limit_year_qty,limit_year_consume)\r\n                                values(@sheet_no,@item_no,@stop_flag,@plus_price,@limit_month_qty,\r\n                                    @limit_month_consume,@limit_year_qty,@limit_year_consume)";
                        DBHelper.ExecuteSql(sqlDetail, new SqlParameter[] { 
                                                                            new SqlParameter("@sheet_no",SISString.TryStr(line.sheet_no)),
                                                                            new SqlParameter("@item_no",SISString.TryStr(line.item_no)),
                                                                            new SqlParameter("@stop_flag",SISString.TryStr(line.stop_flag)),
                                                                            new SqlParameter("@plus_price",SISString.TryDec(line.plus_price)),
                                                                            new SqlParameter("@limit_month_qty",SISString.TryDec(line.limit_month_qty)),
                                                                            new SqlParameter("@limit_month_consume",SISString.TryDec(line.limit_month_consume)),
                                                                            new SqlParameter("@limit_year_qty",SISString.TryDec(line.limit_year_qty)),
                                                                            new SqlParameter("@limit_year_consume",SISString.TryDec(line.limit_year_consume))
                                                                          }, iTrans);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                iTrans.Rollback();
                MsgBox.Show(e.Message);
                LogWriter.WriteErrLog(e);
                return false;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }
        }

        /// <summary>
        /// 审核PLUS会员促销方案
        /// </summary>
        /// <param name="sheetNo">方案号</param>
        /// <param name="operId">操作人ID</param>
        /// <param name="dtA">审核日期</param>
        /// <returns></returns>
        internal bool ApproveSheetDisProgram(string sheetNo, string operId, DateTime dtA, List<t_zt_vip_plus_iteminfo> items)
        {
            // Marks the sheet approved with approver and date. It then inserts the given rows into
            // t_zt_vip_plus_iteminfo, which GetPlusVipDisPrice reads and DelPlusVipDisPlan
            // removes. Existing rows for the sheet are not deleted first. On failure it rolls
            // back, shows and logs the message, and returns false.
            string sql = "update t_zt_vip_plusmaster set approve_flag = '1',\r\n                                confirm_man = @confirm_man, work_date = @work_date \r\n                              where sheet_no = @sheet_no";
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                // This update has no inner try, so its failure goes straight to the outer catch
                // and rollback.
                DBHelper.ExecuteSql(sql,
                     new SqlParameter[] { 
                                                new SqlParameter("@sheet_no" ,SISString.TryStr(sheetNo)),
                                                new SqlParameter("@confirm_man" ,SISString.TryStr(operId)),
                                                new SqlParameter("@work_date" ,SISString.TryDateTime(dtA)) 
                                               }, iTrans);
                foreach (t_zt_vip_plus_iteminfo item in items)
                {
                    try
                    {
                        string itemSql = "insert into t_zt_vip_plus_iteminfo(sheet_no,item_no,branch_no,plus_price,start_date,end_date,\r\n                                        limit_month_qty,limit_month_consume,limit_year_qty,limit_year_consume)\r\n                                values(@sheet_no,@item_no,@branch_no,@plus_price,@start_date,@end_date,\r\n                                       @limit_month_qty,@limit_month_consume,@limit_year_qty,@limit_year_consume)";
                        DBHelper.ExecuteSql(itemSql, new SqlParameter[] { 
                                                                            new SqlParameter("@sheet_no",SISString.TryStr(item.sheet_no)),
                                                                            new SqlParameter("@item_no",SISString.TryStr(item.item_no)),
                                                                            new SqlParameter("@branch_no",SISString.TryStr(item.branch_no)),
                                                                            new SqlParameter("@plus_price",SISString.TryDec(item.plus_price)),
                                                                            new SqlParameter("@start_date",SISString.TryDateTime(item.start_date)),
                                                                            new SqlParameter("@end_date",SISString.TryDateTime(item.end_date)),
                                                                            new SqlParameter("@limit_month_qty",SISString.TryDec(item.limit_month_qty)),
                                                                            new SqlParameter("@limit_month_consume",SISString.TryDec(item.limit_month_consume)),
                                                                            new SqlParameter("@limit_year_qty",SISString.TryDec(item.limit_year_qty)),
                                                                            new SqlParameter("@limit_year_consume",SISString.TryDec(item.limit_year_consume))
                                                                          }, iTrans);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                iTrans.Rollback();
                MsgBox.Show(e.Message);
                LogWriter.WriteErrLog(e);
                return false;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }
        }

        /// <summary>
        /// 查询PLUS会员促销商品
        /// </summary>
        /// <param name="bDate"></param>
        /// <param name="eDate"></param>
        /// <param name="sheet_no"></param>
        /// <param name="itemNo"></param>
        /// <param name="itemSubno"></param>
        /// <param name="clsNo"></param>
        /// <param name="brandNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipDisItem(DateTime bDate, DateTime eDate, string sheet_no, string itemNo, string itemSubno, string clsNo, string brandNo)
        {
            // Each filter gets "%" on both sides unless it already has "%" after its first
            // character. "123" becomes "%123%", "%123" becomes "%%123%" (which matches the same
            // rows), and "12%" is kept. An empty string becomes "%%", which matches any non-null
            // value. Null arguments throw.
            if (sheet_no.IndexOf("%") <= 0)
            {
                sheet_no = "%" + sheet_no.Trim() + "%";
            }
            if (itemNo.IndexOf("%") <= 0)
            {
                itemNo = "%" + itemNo.Trim() + "%";
            }
            if (itemSubno.IndexOf("%") <= 0)
            {
                itemSubno = "%" + itemSubno.Trim() + "%";
            }
            if (clsNo.IndexOf("%") <= 0)
            {
                clsNo = "%" + clsNo.Trim() + "%";
            }
            if (brandNo.IndexOf("%") <= 0)
            {
                brandNo = "%" + brandNo.Trim() + "%";
            }
            // Lists only approved sheets whose stop_flag is not '1'; a null stop_flag also fails
            // the <> test in SQL. The date range applies to work_date, which
            // ApproveSheetDisProgram sets, not to oper_date.
            string sql = " select m.sheet_no,m.plan_name,m.branch_no as type_no,d.item_no,i.item_subno,i.item_name,\r\n\t                                i.unit_no,i.item_size,i.item_clsno,i.item_clsname,i.item_brand,i.brand_name,i.sale_price,\r\n\t                                i.vip_price,d.plus_price,m.start_date,m.end_date,m.work_date,\r\n\t                                d.limit_month_qty,d.limit_month_consume,d.limit_year_qty,d.limit_year_consume\r\n                                from t_zt_vip_plusmaster m \r\n\t                                inner join t_zt_vip_plusdetail d on m.sheet_no = d.sheet_no\r\n\t                                inner join v_ztbd_item_info i on d.item_no = i.item_no\r\n                                where m.approve_flag = '1' and m.stop_flag <> '1' and  (convert(char(10),m.work_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "')  and m.sheet_no like '" + SqlStr(sheet_no.Trim()) + "' and d.item_no like '" + SqlStr(itemNo.Trim()) + "'  and i.item_subno like '" + SqlStr(itemSubno.Trim()) + "' and i.item_clsno like '" + SqlStr(clsNo.Trim()) + "' and i.item_brand like '" + SqlStr(brandNo.Trim()) + "' ";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        #endregion

        #region PLUS会员登记查询

        /// <summary>
        /// Lists members whose PLUS period covers the current server time. vipNo, flowNo and
        /// vipType are wrapped in wildcards as in GetPlusVipDisItem.
        /// </summary>
        internal DataTable GetPlusVipInfo(string vipNo, string flowNo, string mobile, string vipType)
        {
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
            if (flowNo.IndexOf("%") <= 0)
            {
                flowNo = "%" + flowNo.Trim() + "%";
            }
            if (vipType.IndexOf("%") <= 0)
            {
                vipType = "%" + vipType.Trim() + "%";
            }
            // The mobile is converted with GFunc.StrEncryptPhone and then compared for equality.
            // Stored vip_mobile values must be in that same converted form to match.
            if (!string.IsNullOrEmpty(mobile))
            {
                mobile = GFunc.StrEncryptPhone(mobile);
            }
            // isnull on card_flowno lets members without a card flow number still match the
            // default "%%" pattern.
            string sql = " select t.type_no,p.vip_no,i.card_flowno,i.vip_name,i.vip_mobile,\r\n\t                                (CASE WHEN ISNULL(p.stop_flag,'0')='1' THEN '已终止' WHEN p.end_date<GETDATE() THEN '已过期' \r\n                                        ELSE '正常' END) AS card_status,\r\n\t                                p.start_date,p.end_date,m.plus_planname,p.limit_consume\r\n                                from t_zt_vip_plusinfo p inner join t_zt_vip_info i on p.vip_no = i.vip_no\r\n\t                                inner join t_zt_vip_type t on i.type_no = t.type_no\r\n\t                                left join t_zt_vip_plusplan m on p.plus_planno = m.plus_planno\r\n                                where p.vip_no like '" + SqlStr(vipNo.Trim()) + "' and isnull(i.card_flowno,'') like '" + SqlStr(flowNo.Trim()) + "'  and i.type_no like '" + SqlStr(vipType.Trim()) + "'  and getdate() between p.start_date and p.end_date";

            //遵循门店模式

            if (spCon.Gparam.branchModel == "2")
            {
                // In branch mode "2", only members registered at the current branch are listed.
                sql += " and i.branch_no = '" + spCon.Gparam.BranchNo + "'";
            }

            if (!string.IsNullOrEmpty(mobile))
            {
                sql += " and isnull(i.vip_mobile,'') = '" + SqlStr(mobile.Trim()) + "'";
            }
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Lists membership sales by oper_date, filtered on plan, member, card flow number, type
        /// and branch with the same wildcard wrapping. branch_no is cut to the length that
        /// dbo.fn_gethqlen returns. card_flowno is compared without isnull here, so members with a
        /// null flow number never match.
        /// </summary>
        internal DataTable GetPlusVipSale(DateTime bDate, DateTime eDate, string plsnNo, string vipNo, string flowNo, string vipType, string brancdNo)
        {
            if (plsnNo.IndexOf("%") <= 0)
            {
                plsnNo = "%" + plsnNo.Trim() + "%";
            }
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
            if (flowNo.IndexOf("%") <= 0)
            {
                flowNo = "%" + flowNo.Trim() + "%";
            }
            if (vipType.IndexOf("%") <= 0)
            {
                vipType = "%" + vipType.Trim() + "%";
            }
            if (brancdNo.IndexOf("%") <= 0)
            {
                brancdNo = "%" + brancdNo.Trim() + "%";
            }
            string sql = " select t.type_no,f.vip_no,i.card_flowno,i.vip_name,i.vip_mobile,f.flow_no,\r\n\t                                left(f.branch_no,dbo.fn_gethqlen()) as branch_no,f.plus_no,m.plus_planname,f.sale_amt,\r\n\t                                f.real_amt,f.oper_id,f.oper_date,f.start_date,f.end_date,\r\n\t                                f.memo --,return_flowno\r\n                                from t_zt_vip_plusflow f inner join t_zt_vip_info i on f.vip_no = i.vip_no\r\n\t                                inner join t_zt_vip_type t on i.type_no = t.type_no\r\n\t                                left join t_zt_vip_plusplan m on f.plus_no=m.plus_planno\r\n                                where (convert(char(10),f.oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "')  and f.plus_no like '" + SqlStr(plsnNo.Trim()) + "' and f.vip_no like '" + SqlStr(vipNo.Trim()) + "'  and i.card_flowno like '" + SqlStr(flowNo.Trim()) + "' and i.type_no like '" + SqlStr(vipType.Trim()) + "' and f.branch_no like '" + SqlStr(brancdNo.Trim()) + "' ";
            //遵循门店模式

            if (spCon.Gparam.branchModel == "2")
            {
                // As in GetPlusVipInfo, branch mode "2" limits results to members of the current
                // branch.
                sql += " and i.branch_no = '" + spCon.Gparam.BranchNo + "'";
            }
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        #endregion

        #region PLUS会员卡销售

        /// <summary>
        /// Membership lookup without the member tables. The member columns come back as empty
        /// strings, so the column set matches GetPlusVipInfo. Only periods covering the current
        /// time are returned.
        /// </summary>
        internal DataTable GetPlusVipInfoQuery(string vipNo)
        {
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
           
            string sql = " select '' as type_no,p.vip_no,'' as card_flowno,'' as vip_name,'' as vip_mobile,\r\n\t                                (CASE WHEN ISNULL(p.stop_flag,'0')='1' THEN '已终止' WHEN p.end_date<GETDATE() THEN '已过期' \r\n                                        ELSE '正常' END) AS card_status,\r\n\t                                p.start_date,p.end_date,m.plus_planname,p.limit_consume\r\n                                from t_zt_vip_plusinfo p \r\n\t                                left join t_zt_vip_plusplan m on p.plus_planno = m.plus_planno\r\n                                where p.vip_no like '" + SqlStr(vipNo.Trim()) + "' and getdate() between p.start_date and p.end_date ";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Overload of the sales list without member joins and without the branch-mode restriction;
        /// member columns are empty strings.
        /// </summary>
        internal DataTable GetPlusVipSale(DateTime bDate, DateTime eDate, string plsnNo, string vipNo, string brancdNo)
        {
            if (plsnNo.IndexOf("%") <= 0)
            {
                plsnNo = "%" + plsnNo.Trim() + "%";
            }
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
            if (brancdNo.IndexOf("%") <= 0)
            {
                brancdNo = "%" + brancdNo.Trim() + "%";
            }
            string sql = " select '' as type_no,f.vip_no,'' as card_flowno,'' as vip_name,'' as vip_mobile,f.flow_no,\r\n\t                                left(f.branch_no,dbo.fn_gethqlen()) as branch_no,f.plus_no,m.plus_planname,f.sale_amt,\r\n\t                                f.real_amt,f.oper_id,f.oper_date,f.start_date,f.end_date,\r\n\t                                f.memo --,return_flowno\r\n                                from t_zt_vip_plusflow f \r\n\t                                left join t_zt_vip_plusplan m on f.plus_no=m.plus_planno\r\n                                where (convert(char(10),f.oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "')  and f.plus_no like '" + SqlStr(plsnNo.Trim()) + "' and f.vip_no like '" + SqlStr(vipNo.Trim()) + "'  and f.branch_no like '" + SqlStr(brancdNo.Trim()) + "' ";
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// 获取会员可办理的PLUS方案
        /// </summary>
        /// <param name="vipType"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanInfo(string vipType, string vipNo)
        {
            // If the member has bought any plan with Demo_flag '1', demo plans are left out of the
            // offer; otherwise they are offered too. A plan must match the member type or be
            // 'ALL', and its stop_flag must be exactly empty, so plans with a null flag are not
            // offered.
            string sql = " IF((SELECT COUNT(*) FROM t_zt_vip_plusflow b ,t_zt_vip_plusplan a WHERE a.Demo_flag = '1' AND a.plus_planno = b.Plus_no AND b.vip_no = '{1}') >= 1)\r\n                                    SELECT c.* FROM t_zt_vip_plusplan c WHERE (c.Vip_type = '{0}' OR c.Vip_type = 'ALL') AND c.Demo_flag = '0' and stop_flag = ''\r\n                                ELSE\r\n                                    SELECT c.* FROM t_zt_vip_plusplan c WHERE (c.Vip_type = '{0}' OR c.Vip_type = 'ALL') and stop_flag = ''";
            // {0} takes vipType and {1} takes vipNo.
            sql = string.Format(sql, SqlStr(vipType), SqlStr(vipNo));
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Returns all columns of every gift row of the plan, across all plan types.
        /// </summary>
        internal DataTable GetPlusVipPlanGivItem(string planNo)
        {
            string sql = "select * from t_zt_vip_plusplan_giftitem where plus_planno = '{0}'";
            sql = string.Format(sql, SqlStr(planNo));
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// 检查会员是否已经双选办理过PLUS会员
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool GetPlusVipCheckData(string vipNo)
        {
            // Returns true when the member has a period covering the current time, whatever its
            // stop_flag.
            StringBuilder sb = new StringBuilder();
            string sql = "select 1 from t_zt_vip_plusinfo where vip_no = '{0}' and (GETDATE() between start_date and end_date)";
            sb.AppendFormat(sql, SqlStr(vipNo));
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return true;
            return false;
        }


        /// <summary>
        /// 获取会员PLUS信息
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipInfo(string vipNo)
        {
            // Returns the member's current period row, limited to stop_flag '0'. A stopped
            // membership therefore gives an empty table here, even though GetPlusVipCheckData
            // still reports it.
            string sql = "select * from t_zt_vip_plusinfo where (GETDATE() between start_date and end_date) and vip_no = '{0}' and stop_flag = '0'";
            sql = string.Format(sql, SqlStr(vipNo));
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Records a POS membership purchase in one transaction, in this order: the sale flow row,
        /// the payment row, the POS flow row, the membership row, then coupons from a stored
        /// procedure. Any failure rolls back all of it, shows and logs the message, and returns
        /// false. plusgiftList is only checked for null; its items are not read.
        /// </summary>
        internal bool POSBuyPlusVip(t_zt_vip_plusflow flow, t_zt_vip_plusinfo plus, List<t_zt_vip_plusgift> plusgiftList, t_rm_posflow rm_Posflow, t_rm_pospay rm_Pospay)
        {

            string sqlPlusFlow = string.Empty;
            string sqlPlusInfo = string.Empty;
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                sqlPlusFlow = "insert into t_zt_vip_plusflow(vip_no,card_no,card_type,plus_no,branch_no,flow_no,sale_amt,real_amt,sell_way,\r\n                            oper_id,oper_date,sale_man,return_amt,com_flag,valid_days,start_date,end_date,return_flowno,send_flag,memo)\r\n                            values(@vip_no,@card_no,@card_type,@plus_no,@branch_no,@flow_no,@sale_amt,@real_amt,@sell_way,\r\n                            @oper_id,@oper_date,@sale_man,@return_amt,@com_flag,@valid_days,@start_date,@end_date,@return_flowno,@send_flag,@memo)";

                // Chooses one of three cases by vip_no. If there is no membership row, it inserts
                // one. If a row exists but does not cover now, it restarts that row with the new
                // dates, plan and limit and sets stop_flag to '0'. If the row is current, only
                // end_date moves and plan, start date and limit are kept. Each case also sets
                // type_no to @card_type when it differs.
                sqlPlusInfo = "if not exists(select 1 from t_zt_vip_plusinfo where vip_no = @vip_no)\r\n                            begin\r\n                                insert into t_zt_vip_plusinfo(plus_planno,vip_no,start_date,end_date,stop_flag,last_date,limit_consume,memo)\r\n                                values(@plus_planno,@vip_no,@start_date,@end_date,@stop_flag,@last_date,@limit_consume,@memo)\r\n                                update t_zt_vip_info set type_no = @card_type where vip_no = @vip_no and type_no<> @card_type\r\n                            end\r\n                            else if not exists(select 1 from t_zt_vip_plusinfo where vip_no = @vip_no and (GETDATE() between start_date and end_date))\r\n                            begin\r\n                                update t_zt_vip_plusinfo set start_date = @start_date,end_date = @end_date,\r\n                                        stop_flag = '0',plus_planno = @plus_planno,limit_consume = @limit_consume\r\n                                where vip_no = @vip_no\r\n                                update t_zt_vip_info set type_no = @card_type where vip_no = @vip_no and type_no<> @card_type\r\n                            end\r\n                            else\r\n                            begin\r\n                                update t_zt_vip_plusinfo set end_date = @end_date where vip_no = @vip_no\r\n                                update t_zt_vip_info set type_no = @card_type where vip_no = @vip_no and type_no<> @card_type\r\n                            end";

                try
                {
                    DBHelper.ExecuteSql(sqlPlusFlow, new SqlParameter[]{
                                                                new SqlParameter("@vip_no",SISString.TryStr(flow.vip_no)),
                                                                new SqlParameter("@card_no",SISString.TryStr(flow.card_no)),
                                                                new SqlParameter("@card_type",SISString.TryStr(flow.card_type)),
                                                                new SqlParameter("@plus_no",SISString.TryStr(flow.plus_no)),
                                                                new SqlParameter("@branch_no",SISString.TryStr(flow.branch_no)),
                                                                new SqlParameter("@flow_no",SISString.TryStr(flow.flow_no)),
                                                                new SqlParameter("@sale_amt",SISString.TryDec(flow.sale_amt)),
                                                                new SqlParameter("@real_amt",SISString.TryDec(flow.real_amt)),
                                                                new SqlParameter("@sell_way",SISString.TryStr(flow.sell_way)),
                                                                new SqlParameter("@oper_id",SISString.TryStr(flow.oper_id)),
                                                                new SqlParameter("@oper_date",SISString.TryDateTime(flow.oper_date)),
                                                                new SqlParameter("@sale_man",SISString.TryStr(flow.sale_man)),
                                                                new SqlParameter("@return_amt",SISString.TryDec(flow.return_amt)),
                                                                new SqlParameter("@com_flag",SISString.TryStr(flow.com_flag)),
                                                                new SqlParameter("@valid_days",SISString.TryInt(flow.valid_days)),
                                                                new SqlParameter("@start_date",SISString.TryDateTime(flow.start_date)),
                                                                new SqlParameter("@end_date",SISString.TryDateTime(flow.end_date)),
                                                                new SqlParameter("@return_flowno",SISString.TryStr(flow.return_flowno)),
                                                                new SqlParameter("@send_flag",SISString.TryStr(flow.send_flag)),
                                                                new SqlParameter("@memo",SISString.TryStr(flow.memo))
                                                                }, iTrans);
                    // Both rows are written on the same transaction right after the sale flow, so
                    // they roll back with it.
                    AddPospay(rm_Pospay, iTrans);
                    AddPosflow(rm_Posflow, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }
                
                try
                {
                    // @card_type comes from flow, while every other value comes from plus.
                    DBHelper.ExecuteSql(sqlPlusInfo, new SqlParameter[]{
                                                                new SqlParameter("@plus_planno",SISString.TryStr(plus.plus_planno)),
                                                                new SqlParameter("@vip_no",SISString.TryStr(plus.vip_no)),
                                                                new SqlParameter("@card_type",SISString.TryStr(flow.card_type)),
                                                                new SqlParameter("@start_date",SISString.TryDateTime(plus.start_date)),
                                                                new SqlParameter("@end_date",SISString.TryDateTime(plus.end_date)),
                                                                new SqlParameter("@stop_flag",SISString.TryStr(plus.stop_flag)),
                                                                new SqlParameter("@last_date",SISString.TryDateTime(plus.last_date)),
                                                                new SqlParameter("@limit_consume",SISString.TryDec(plus.limit_consume)),
                                                                new SqlParameter("@memo",SISString.TryStr(plus.memo))
                                                                }, iTrans);
                }
                catch (Exception e)
                {
                    throw e;
                }
               
                #region 调用存储过程发放电子券

                try
                {
                    if (plusgiftList != null)
                    {
                        
                        // The procedure runs on the transaction's own connection and is bound to
                        // the transaction below, so issued coupons commit or roll back with the
                        // purchase. It may run for up to 60 seconds.
                        SqlCommand spcmd = new SqlCommand("pr_wxsf_plus_certificate", (SqlConnection)iTrans.Connection);
                        spcmd.Parameters.Clear();
                        spcmd.CommandType = CommandType.StoredProcedure;
                        spcmd.CommandTimeout = 60;

                        SqlParameter param1 = new SqlParameter("plus_no", SqlDbType.VarChar, 20);
                        param1.Value = plus.plus_planno;
                        spcmd.Parameters.Add(param1);

                        SqlParameter param2 = new SqlParameter("card_id", SqlDbType.VarChar, 20);
                        param2.Value = plus.vip_no;
                        spcmd.Parameters.Add(param2);

                        SqlParameter param3 = new SqlParameter("oper_id", SqlDbType.VarChar, 6);
                        param3.Value = flow.oper_id;
                        spcmd.Parameters.Add(param3);

                        SqlParameter param4 = new SqlParameter("branch_no", SqlDbType.VarChar, 6);
                        param4.Value = flow.branch_no;
                        spcmd.Parameters.Add(param4);


                        SqlParameter param5 = new SqlParameter("card_type", SqlDbType.VarChar, 6);
                        param5.Value = flow.card_type;
                        spcmd.Parameters.Add(param5);
                        spcmd.Transaction = iTrans as SqlTransaction;
                        // ExecuteNonQuery returns the row count reported for the procedure. A
                        // count below 1 is logged and thrown, which sends control to the outer
                        // rollback.
                        int tempData = spcmd.ExecuteNonQuery();
                        if (tempData < 1)
                        {

                            string errMsg = string.Format("事务：购买PLUS会员送券失败!");
                            LogWriter.WriteLog(errMsg, true);
                            throw new Exception(errMsg);
                        }  
                    }
                   
                }
                catch (Exception e)
                {    
                    throw e;
                }
                #endregion

               
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                iTrans.Rollback();
                MsgBox.Show(e.Message);
                LogWriter.WriteErrLog(e);
                return false;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }

        }

        /// <summary>
        /// 获取PLUS会员到期日期
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal DateTime? GetPlusVipEndDate(string vipNo)
        {
            // Returns the latest end_date across all purchase flows of the member, with no filter
            // on return_flowno. Returns null when GetSingle returns null.
            StringBuilder sb = new StringBuilder();
            string sql = "select max(end_date) from t_zt_vip_plusflow where vip_no = '{0}'";
            sb.AppendFormat(sql, SqlStr(vipNo));
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return SISString.TryDateTime(obj);
            return null;
        }

        public decimal AddPospay(t_rm_pospay model, IDbTransaction iTrans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_rm_pospay(");
            strSql.Append("pos_no,flow_id,sale_amount,pay_way,sell_way,card_no,coin_no,coin_rate,pay_amount,memo,checkdata)");
            strSql.Append(" values (");
            strSql.Append("@pos_no,@flow_id,@sale_amount,@pay_way,@sell_way,@card_no,@coin_no,@coin_rate,@pay_amount,@memo,@checkdata)");
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@pos_no", SqlDbType.Char,40),
					new SqlParameter("@flow_id", SqlDbType.Decimal,5),
					new SqlParameter("@sale_amount", SqlDbType.Decimal,9),
					new SqlParameter("@pay_way", SqlDbType.Char,3),
					new SqlParameter("@sell_way", SqlDbType.Char,1),
					new SqlParameter("@card_no", SqlDbType.VarChar,20),
					new SqlParameter("@coin_no", SqlDbType.Char,3),
					new SqlParameter("@coin_rate", SqlDbType.Decimal,9),
					new SqlParameter("@pay_amount", SqlDbType.Decimal,9),
					new SqlParameter("@memo", SqlDbType.VarChar,255),
					new SqlParameter("@checkdata", SqlDbType.VarChar,100)};
            parameters[0].Value = model.pos_no;
            parameters[1].Value = model.flow_id;
            parameters[2].Value = model.sale_amount;
            parameters[3].Value = model.pay_way;
            parameters[4].Value = model.sell_way;
            parameters[5].Value = model.card_no;
            parameters[6].Value = model.coin_no;
            parameters[7].Value = model.coin_rate;
            parameters[8].Value = model.pay_amount;
            parameters[9].Value = model.memo;
            parameters[10].Value = model.checkdata;

            object obj = DBHelper.ExecuteSql(strSql.ToString(), parameters, iTrans);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToDecimal(obj);
            }
            
        }

        /// <summary>
        /// Same pattern as AddPospay, applied to the POS flow row, on the caller's transaction.
        /// </summary>
        public decimal AddPosflow(t_rm_posflow model, IDbTransaction iTrans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_rm_posflow(");
            strSql.Append("pos_no,flow_no,branch_no,oper_id,vip_no,oper_date,shift_no,flowno_rand)");
            strSql.Append(" values (");
            strSql.Append("@pos_no,@flow_no,@branch_no,@oper_id,@vip_no,@oper_date,@shift_no,@flowno_rand)");
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@pos_no", SqlDbType.Char,40),
					new SqlParameter("@flow_no", SqlDbType.Char,20),
					new SqlParameter("@branch_no", SqlDbType.Char,6),
					new SqlParameter("@oper_id", SqlDbType.Char,4),
					new SqlParameter("@vip_no", SqlDbType.VarChar,20),
					new SqlParameter("@oper_date", SqlDbType.DateTime),
					new SqlParameter("@shift_no", SqlDbType.Char,9),
                    new SqlParameter("@flowno_rand", SqlDbType.VarChar,20)
                                         };
            parameters[0].Value = model.pos_no;
            parameters[1].Value = model.flow_no;
            parameters[2].Value = model.branch_no;
            parameters[3].Value = model.oper_id;
            parameters[4].Value = model.vip_no;
            parameters[5].Value = model.oper_date;
            parameters[6].Value = model.shift_no;
            parameters[7].Value = model.flowno_rand;

            object obj = DBHelper.ExecuteSql(strSql.ToString(), parameters, iTrans);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToDecimal(obj);
            }
        }

        /// <summary>
        /// Forwards to GPubPAY.FunKeySPay; retinfo carries the result back by reference.
        /// </summary>
        internal void FunKeySPay(string payinfo, decimal payamt, ref string retinfo)
        {
            _gpluspay.FunKeySPay(payinfo, payamt, ref retinfo);
        }

        /// <summary>
        /// Adds each sale line to the member's per-item totals for the current month, in one
        /// transaction. A failure rolls back, is logged, and returns false without showing a
        /// message.
        /// </summary>
        internal bool POSSavePlusVipSale(List<POSPlusVipSale> sale)
        {
            IDbTransaction iTrans = DBHelper.BeginSQLTrans();
            try
            {
                // The month key is the year, a dash and the month number without a leading zero,
                // so the third month ends in "-3" and December in "-12". GetPlusVipMonthSale
                // builds the same key and GetPlusVipYearSale reads its first four characters, so
                // the three methods must keep this format together.
                var month = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();
                // The first sale of an item in a month inserts a row; later sales add onto it. For
                // example, quantities 2 and then 3 leave sale_qty at 5.
                string sql = " if not exists(select 1 from t_zt_vip_plusconsume where vip_no = @vip_no  and oper_date = @oper_date and item_no = @item_no)\r\n                                begin\r\n                                    insert into t_zt_vip_plusconsume(vip_no,oper_date,item_no,sale_qty,sale_amt)\r\n                                    values(@vip_no,@oper_date,@item_no,@sale_qty,@sale_amt)\r\n                                end\r\n                                else\r\n                                begin\r\n                                    update t_zt_vip_plusconsume set sale_qty = sale_qty + @sale_qty,sale_amt = sale_amt + @sale_amt\r\n                                    where vip_no = @vip_no  and oper_date = @oper_date and item_no = @item_no\r\n                                end";
                foreach (POSPlusVipSale s in sale)
                {
                    try
                    {
                        DBHelper.ExecuteSql(sql, new SqlParameter[] { 
                                                                        new SqlParameter("@vip_no",SISString.TryStr(s.vipNo)),
                                                                        new SqlParameter("@oper_date",SISString.TryStr(month)),
                                                                        new SqlParameter("@item_no",SISString.TryStr(s.itemNo)),
                                                                        new SqlParameter("@sale_qty",SISString.TryDec(s.saleQty)),
                                                                        new SqlParameter("@sale_amt",SISString.TryDec(s.saleAmt))
                                                                      }, iTrans);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }
                iTrans.Commit();
                return true;
            }
            catch (Exception e)
            {
                iTrans.Rollback();
                LogWriter.WriteErrLog(e);
                return false;
            }
            finally
            {
                if (iTrans.Connection != null && iTrans.Connection.State != ConnectionState.Closed)
                    iTrans.Connection.Close();
            }
        }

        /// <summary>
        /// 获取指定会员本月累计消费
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum">需要累计的列名</param>
        /// <returns></returns>
        internal decimal GetPlusVipMonthSale(string vipNo, string colum, string itemNo = "")
        {

            // colum is placed into the SQL as is and must name a numeric column of
            // t_zt_vip_plusconsume, such as sale_qty or sale_amt. With itemNo, the sum covers that
            // item only; otherwise it covers all items. Returns 0 when GetSingle returns null.
            StringBuilder sb = new StringBuilder();
            var month = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();
            string sql = "select sum(" + colum + ") from t_zt_vip_plusconsume where vip_no = '{0}' and oper_date = '{1}'";
            if (!string.IsNullOrEmpty(itemNo))
            {
                sql += "  and item_no = '" + SqlStr(itemNo.Trim()) + "'";
            }
            // {0} takes vipNo and {1} takes the month key, which must match the one
            // POSSavePlusVipSale writes.
            sb.AppendFormat(sql, SqlStr(vipNo), month);
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return SISString.TryDec(obj);
            return 0;
        }

        /// <summary>
        /// 获取指定会员本年累计消费
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum">需要累计的列名</param>
        /// <returns></returns>
        internal decimal GetPlusVipYearSale(string vipNo, string colum, string itemNo = "")
        {
            // Sums every monthly row whose key starts with the current four-digit year, covering
            // the "-1" through "-12" keys. colum follows the same rule as in GetPlusVipMonthSale.
            StringBuilder sb = new StringBuilder();
            var year = DateTime.Now.Year.ToString();
            string sql = "select sum(" + colum + ") from t_zt_vip_plusconsume where vip_no = '{0}' and left(oper_date,4) = '{1}'";
            if (!string.IsNullOrEmpty(itemNo))
            {
                sql += "  and item_no = '" + SqlStr(itemNo.Trim()) + "'";
            }
            sb.AppendFormat(sql, SqlStr(vipNo), year);
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return SISString.TryDec(obj);
            return 0;
        }

        /// <summary>
        /// 获取会员今日是否有特权办理方案
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal string GetPlusVipTodayTakePlan(string vipNo)
        {
            // Returns the plan number of a purchase flow that covers now and has an empty
            // return_flowno. In SQL, len of null is null, so a flow with a null return_flowno does
            // not match. Returns an empty string when nothing is found; with several matches, the
            // value is whichever one GetSingle returns.
            StringBuilder sb = new StringBuilder();
            string sql = "select plus_no from t_zt_vip_plusflow where vip_no = '{0}' and \r\n                            (GETDATE() between start_date and end_date) and len(return_flowno) <= 0";
            sb.AppendFormat(sql, SqlStr(vipNo));
            object obj = DBHelper.GetSingle(sb.ToString());
            if (obj != null)
                return SISString.TryStr(obj);
            return "";
        }

        /// <summary>
        /// Returns the branch price rows active now, sorted by sheet_no descending and then
        /// item_no. For an item on several sheets, the row from the highest sheet number comes
        /// first.
        /// </summary>
        internal DataTable GetPlusVipDisPrice(string branchNo)
        {
            string sql = " select sheet_no,item_no,branch_no,plus_price,start_date,end_date,\r\n                                    limit_month_qty,limit_month_consume,limit_year_qty,limit_year_consume \r\n                               from t_zt_vip_plus_iteminfo \r\n                               where branch_no = '{0}' and (getdate() between start_date and end_date)\r\n                               order by sheet_no desc,item_no";
            sql = string.Format(sql, SqlStr(branchNo));
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        internal string GetPlusVipColumnsData(string vipNo, string column)
        {
            // column is placed into the SQL as is and the value is converted to varchar(50).
            // Returns an empty string when the member has no current period.
            string sql = " select convert(varchar(50)," + column.Trim() + ") from t_zt_vip_plusinfo where vip_no = '" + SqlStr(vipNo.Trim()) + "' and (GETDATE() between start_date and end_date)";
            object obj = DBHelper.GetSingle(sql);
            if (obj != null)
                return SISString.TryStr(obj);
            return "";
        }

        #endregion

        #region PLUS会员专享储值/返利查询

        internal DataTable GetVipSpecialORRebate(DateTime bDate, DateTime eDate, string vipNo, string flowNo, string mobile, string vipType, string branchNo)
        {
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
            if (flowNo.IndexOf("%") <= 0)
            {
                flowNo = "%" + flowNo.Trim() + "%";
            }
            if (vipType.IndexOf("%") <= 0)
            {
                vipType = "%" + vipType.Trim() + "%";
            }
            // An empty branchNo becomes "%", which matches every branch. A non-empty value gets no
            // wildcards added.
            if (string.IsNullOrEmpty(branchNo))
            {
                branchNo = "%";
            }
            if (!string.IsNullOrEmpty(mobile))
            {
                // The mobile is converted as in GetPlusVipInfo before the equality test.
                mobile = GFunc.StrEncryptPhone(mobile);
            }
            string sql = " select i.type_no,f.vip_no,i.card_flowno,i.vip_name,f.branch_no,add_flowno,i.vip_mobile,\r\n\t                                (case when givamt_type='1' then '专项储值' when charindex('返利',f.memo) > 0 then '消费返利' \r\n                                        else '赠送储值' end) as amt_type,\r\n\t                                f.giv_amt,isnull(f.dec_num,0) as dec_num,\r\n\t                                (case f.limit_type when 'C' then '限定类别' when  'P' then '限定品牌' \r\n\t\t                                when 'I' then '限定商品' else '不限定' end) as limit_type,\r\n\t                                check_cls,f.begin_date,f.end_date,f.oper_date,f.plan_no,f.memo\r\n                                from t_zt_vip_savgiv_flow f\r\n\t                                inner join t_zt_vip_info i on f.vip_no = i.vip_no\r\n\t                                inner join t_zt_vip_type t on i.type_no = t.type_no\r\n                                where (f.giv_amt - ISNULL(f.dec_num,0)) > 0   and f.vip_no like '" + SqlStr(vipNo.Trim()) + "' and isnull(i.card_flowno,'') like '" + SqlStr(flowNo.Trim()) + "'  and i.type_no like '" + SqlStr(vipType.Trim()) + "'  and (convert(char(10),f.oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "') ";
            // In branch mode "2", or when the current branch differs from zbBranchNo, results are
            // fixed to the current branch and branchNo is ignored. Otherwise branchNo is matched
            // with LIKE.
            if (spCon.Gparam.branchModel == "2" || spCon.Gparam.zbBranchNo != spCon.Gparam.BranchNo)
            {
                sql += " and f.branch_no = '" + spCon.Gparam.BranchNo + "'";
            }
            else
            {
                sql += " and f.branch_no like '" + SqlStr(branchNo) + "'";
            }
            if (!string.IsNullOrEmpty(mobile))
            {
                sql += " and isnull(i.vip_mobile,'') = '" + SqlStr(mobile) + "'";
            }
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        /// <summary>
        /// Overload without member joins or the card, type and mobile filters; member columns come
        /// back as empty strings. The balance rule and branch rule are the same as in the full
        /// version.
        /// </summary>
        internal DataTable GetVipSpecialORRebate(DateTime bDate, DateTime eDate, string vipNo, string branchNo)
        {
            if (vipNo.IndexOf("%") <= 0)
            {
                vipNo = "%" + vipNo.Trim() + "%";
            }
            if (string.IsNullOrEmpty(branchNo))
            {
                branchNo = "%";
            }
            string sql = " select '' as type_no,f.vip_no,'' as card_flowno,'' as vip_name,f.branch_no,add_flowno,'' as vip_mobile,\r\n\t                                (case when givamt_type='1' then '专项储值' when charindex('返利',f.memo) > 0 then '消费返利' \r\n                                        else '赠送储值' end) as amt_type,\r\n\t                                f.giv_amt,isnull(f.dec_num,0) as dec_num,\r\n\t                                (case f.limit_type when 'C' then '限定类别' when  'P' then '限定品牌' \r\n\t\t                                when 'I' then '限定商品' else '不限定' end) as limit_type,\r\n\t                                check_cls,f.begin_date,f.end_date,f.oper_date,f.plan_no,f.memo\r\n                                from t_zt_vip_savgiv_flow f\r\n                                where (f.giv_amt - ISNULL(f.dec_num,0)) > 0   and f.vip_no like '" + SqlStr(vipNo.Trim()) + "' and (convert(char(10),f.oper_date,120) between '" + bDate.ToString("yyyy-MM-dd") + "' and '" + eDate.ToString("yyyy-MM-dd") + "') ";

            if (spCon.Gparam.branchModel == "2" || spCon.Gparam.zbBranchNo != spCon.Gparam.BranchNo)
            {
                sql += " and f.branch_no = '" + spCon.Gparam.BranchNo + "'";
            }
            else
            {
                sql += " and f.branch_no like '" + SqlStr(branchNo) + "'";
            }
          
            DataTable dt = DBHelper.GetData(sql.ToString());
            return dt;
        }

        #endregion
    }
}
