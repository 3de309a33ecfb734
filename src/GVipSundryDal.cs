/*
 * Stores and looks up member stored-value data: recharge records with their balance credit, ticket
 * and payment rows, gift points, recharge plans, recharge totals and special-gift rows. The two
 * recharge savers insert the recharge row inside a transaction from DBHelper.BeginSQLTrans, credit
 * the balance through the shared GVipInfoDal, commit, and only then add gift points through
 * GVipAccBll. The special-gift writers commit or roll back a whole batch in one transaction. Every
 * transactional method closes the transaction's connection in its finally block. The query methods
 * build their SQL as text, doubling single quotes in each string argument.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace PubVIP
{
    public class GVipSundryDal
    {
        /// <summary>
        /// Balance updater used by both recharge savers. Each DAL instance creates its own, and it
        /// is passed the open transaction so the balance credit commits or rolls back with the
        /// recharge row.
        /// </summary>
        GVipInfoDal _gvipDal = new GVipInfoDal();
        /// <summary>
        /// 会员充值记录
        /// </summary>
        /// <param name="vipSavAdd"></param>
        /// <returns></returns>
        public bool SaveVipSavingAdd(t_zt_vip_recharge_flow vipSavAdd, out string strErr,t_rm_payflow payflow=null)
        {
            strErr = "";
            string mySql = string.Empty;
            // The transaction is expected to carry an open connection. All work below runs on it,
            // and the finally block closes that connection on every path, so the caller gets
            // nothing to dispose.
            IDbTransaction tran = DBHelper.BeginSQLTrans();

            #region 写入充值记录
            try
            {
                mySql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,giv_amt,giv_acc,limit_type,limit_amt,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@giv_amt,@giv_acc,@limit_type,@limit_amt,@oper_id,@oper_date,@memo)"; 
                try
                {
                    // Only an empty string is replaced by the default memo; a null memo is not
                    // equal to "" and passes through to TryStr unchanged.
                    vipSavAdd.memo = (vipSavAdd.memo == "" ? "会员充值" : vipSavAdd.memo);
                    // Each value passes through a SISString.Try* conversion so the parameter gets
                    // a string, decimal or DateTime of the column's kind; giv_acc is sent as a
                    // decimal here.
                    DBHelper.ExecuteSql(mySql, new SqlParameter[] 
                    { 
                        new SqlParameter("@vip_no", SISString.TryStr(vipSavAdd.vip_no)), 
                        new SqlParameter("@branch_no", SISString.TryStr(vipSavAdd.branch_no)), 
                        new SqlParameter("@flow_no", SISString.TryStr(vipSavAdd.flow_no)), 
                        new SqlParameter("@oper_type", SISString.TryStr(vipSavAdd.oper_type)), 
                        new SqlParameter("@pay_way", SISString.TryStr(vipSavAdd.pay_way)), 
                        new SqlParameter("@coin_rate", SISString.TryDec(vipSavAdd.coin_rate)),
                        new SqlParameter("@add_amt", SISString.TryDec(vipSavAdd.add_amt)), 
                        new SqlParameter("@pay_amt", SISString.TryDec(vipSavAdd.pay_amt)),
                        new SqlParameter("@giv_amt", SISString.TryDec(vipSavAdd.giv_amt)),
                        new SqlParameter("@giv_acc", SISString.TryDec(vipSavAdd.giv_acc)),
                        new SqlParameter("@limit_type", SISString.TryStr(vipSavAdd.limit_type)),
                        new SqlParameter("@limit_amt", SISString.TryDec(vipSavAdd.limit_amt)), 
                        new SqlParameter("@oper_id", SISString.TryStr(vipSavAdd.oper_id)), 
                        new SqlParameter("@oper_date", SISString.TryDateTime(vipSavAdd.oper_date)), 
                        new SqlParameter("@memo",SISString.TryStr(vipSavAdd.memo))},
                        tran);

                    //小票流水表
                    if (payflow != null)
                    {
                        // Two statements in one batch: the ticket header in t_rm_posflow and one
                        // payment line in t_rm_pospay with flow_id fixed at 1, pay_way 'MOY',
                        // sell_way 'A' and coin_rate 1. Both share the recharge transaction, so
                        // they roll back if the balance credit fails.
                        string mySql2 = @"insert into t_rm_posflow(pos_no,flow_no,branch_no,oper_id,oper_date,shift_no,flowno_rand) values(@pos_no,@flow_no,@branch_no,@oper_id,@oper_date,@shift_no,@flowno_rand);insert into t_rm_pospay(pos_no,flow_id,sale_amount,pay_way,sell_way,coin_no,coin_rate,pay_amount,memo,checkdata) values(@pos_no,1,@sale_amount,'MOY','A',@coin_no,1,@pay_amount,@memo,@checkdata)";
                        // Typed, sized parameters filled by index below. Entries 0 to 11 must stay
                        // in this order, or the assignments that follow land in the wrong columns.
                        SqlParameter[] parms2 = {new SqlParameter("@pos_no", SqlDbType.Char,40),
					                                 new SqlParameter("@flow_no", SqlDbType.Char,20),
					                                 new SqlParameter("@sale_amount", SqlDbType.Decimal,9),
					                                 new SqlParameter("@pay_amount", SqlDbType.Decimal,9),
					                                 new SqlParameter("@branch_no", SqlDbType.Char,6),
					                                 new SqlParameter("@coin_no", SqlDbType.Char,3),
					                                 new SqlParameter("@oper_id", SqlDbType.Char,4),
					                                 new SqlParameter("@memo", SqlDbType.VarChar,255),
					                                 new SqlParameter("@shift_no", SqlDbType.Char,9),
					                                 new SqlParameter("@flowno_rand", SqlDbType.VarChar,20),
					                                 new SqlParameter("@oper_date", SqlDbType.DateTime),
                                                     new SqlParameter("@checkdata", SqlDbType.VarChar,100)
					                                 };
                        parms2[0].Value = SISString.TryStr(payflow.pos_no);
                        parms2[1].Value = SISString.TryStr(payflow.flow_no);
                        parms2[2].Value = payflow.sale_amount;
                        parms2[3].Value = payflow.pay_amount;
                        // The payflow's store number is what fills the branch_no column of
                        // t_rm_posflow.
                        parms2[4].Value = SISString.TryStr(payflow.storeNo);
                        // payflow.pay_way is bound to @coin_no, while the pospay pay_way column is
                        // the literal 'MOY' in the SQL.
                        parms2[5].Value = SISString.TryStr(payflow.pay_way);
                        parms2[6].Value = SISString.TryStr(payflow.oper_id);
                        parms2[7].Value = SISString.TryStr(payflow.memo);
                        parms2[8].Value = SISString.TryStr(payflow.shift_no);
                        parms2[9].Value = SISString.TryStr(payflow.flowno_rand);
                        // The date is passed as text with millisecond precision into a DateTime
                        // parameter, leaving the conversion to the provider.
                        parms2[10].Value = payflow.oper_date.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        parms2[11].Value = SISString.TryStr(payflow.checkdata);

                        DBHelper.ExecuteSql(mySql2, parms2, tran);
                    }
                }
                catch (Exception exp)
                {
                    // Rethrown so the outer catch rolls back the transaction and turns the error
                    // into a false return.
                    throw exp;
                }
                // The recharge row is committed only after the balance is credited below; if the
                // balance update fails the whole save is rolled back. The points update runs after
                // the commit and a failure there is only logged.
                
                if (vipSavAdd.oper_type != "6")
                {
                    // The credit is add_amt plus the gift amount. For example, add_amt 100 and
                    // giv_amt 20 raise the balance by 120. A false result throws, so the outer
                    // catch rolls everything back.
                    if (!_gvipDal.SetVipNoRedualAmt(vipSavAdd.vip_no, (vipSavAdd.add_amt + SISString.TryDec(vipSavAdd.giv_amt)), tran))
                    {
                        LogWriter.WriteLog("会员卡[" + vipSavAdd.vip_no + "]充值余额更新失败SaveVipSavingAdd！", true);
                        throw new Exception("会员卡[" + vipSavAdd.vip_no + "]充值余额更新失败！");
                    }
                }
                tran.Commit();

                // Points are added only when giv_acc is above zero, as an oper_type "1" points
                // flow built from the card number and the gift count.
                if (vipSavAdd.giv_acc > 0)
                {
                    t_zt_vip_acc_flow accFlow = new t_zt_vip_acc_flow();
                    accFlow.vip_no = vipSavAdd.vip_no;
                    accFlow.oper_type = "1";
                    accFlow.acc_num = vipSavAdd.giv_acc;
                    GVipAccBll accBll = new GVipAccBll();
                    // A result of zero or less is only logged; the method still returns true
                    // because the recharge is already committed.
                    if (accBll.SetVipAccNum(accFlow) <= 0)
                    {
                        LogWriter.WriteLog("会员卡[" + vipSavAdd.vip_no + "]赠送积分[" + vipSavAdd.giv_acc.ToString() + "]更新失败SaveVipSavingAdd！", true);
                    }
                }

            }
            catch (Exception tranEx)
            {
                // On failure strErr carries the message for the caller, the error is written to
                // the error log, and false is returned.
                tran.Rollback();
                strErr = "写入充值流水失败！错误信息：" + tranEx.Message;
                LogWriter.WriteErrLog(new Exception("写入充值流水失败！错误信息：" + tranEx.Message));
                return false;
            }
            finally
            {
                // The connection is closed only if it exists and is not already closed, so this is
                // skipped when it was never opened or is already shut.
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }

            // Reached only when the recharge, any ticket rows and the balance credit committed,
            // whatever the outcome of the points update.
            return true;
            #endregion
        }

        /// <summary>
        /// 处理会员充值记录 （充值、销售）
        /// </summary>
        /// <param name="vipSavAdd">会员充值信息</param>
        /// <returns></returns>
        public bool SaveVipSavingAdd2(t_zt_vip_recharge_flow vipSavAdd)
        {
            // Same flow as SaveVipSavingAdd without the ticket and payment rows or the error
            // string. The balance is credited through SetVipNoRedualAmt2, and a failure is
            // reported only by a false return and the error log.
            string mySql = string.Empty;

            // Opens the transaction that the insert and the balance credit share; its connection
            // is closed in finally.
            IDbTransaction tran = DBHelper.BeginSQLTrans();

            #region 写入充值记录
            try
            {
                mySql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,giv_amt,giv_acc,limit_type,limit_amt,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@giv_amt,@giv_acc,@limit_type,@limit_amt,@oper_id,@oper_date,@memo)";
                try
                {
                    // As in SaveVipSavingAdd, only an empty memo becomes the default text.
                    vipSavAdd.memo = (vipSavAdd.memo == "" ? "会员充值" : vipSavAdd.memo);
                    DBHelper.ExecuteSql(mySql, new SqlParameter[] 
                    { 
                        new SqlParameter("@vip_no", SISString.TryStr(vipSavAdd.vip_no)), 
                        new SqlParameter("@branch_no", SISString.TryStr(vipSavAdd.branch_no)), 
                        new SqlParameter("@flow_no", SISString.TryStr(vipSavAdd.flow_no)), 
                        new SqlParameter("@oper_type", SISString.TryStr(vipSavAdd.oper_type)), 
                        new SqlParameter("@pay_way", SISString.TryStr(vipSavAdd.pay_way)), 
                        new SqlParameter("@coin_rate", SISString.TryDec(vipSavAdd.coin_rate)),
                        new SqlParameter("@add_amt", SISString.TryDec(vipSavAdd.add_amt)), 
                        new SqlParameter("@pay_amt", SISString.TryDec(vipSavAdd.pay_amt)),
                        new SqlParameter("@giv_amt", SISString.TryDec(vipSavAdd.giv_amt)),
                        new SqlParameter("@giv_acc", SISString.TryDec(vipSavAdd.giv_acc)),
                        new SqlParameter("@limit_type", SISString.TryStr(vipSavAdd.limit_type)),
                        new SqlParameter("@limit_amt", SISString.TryDec(vipSavAdd.limit_amt)), 
                        new SqlParameter("@oper_id", SISString.TryStr(vipSavAdd.oper_id)), 
                        new SqlParameter("@oper_date", SISString.TryDateTime(vipSavAdd.oper_date)), 
                        new SqlParameter("@memo",SISString.TryStr(vipSavAdd.memo))},
                        tran);
                }
                catch (Exception exp)
                {
                    // Passed to the outer catch, which rolls back and returns false.
                    throw exp;
                }
                // As above, the balance credit must succeed before the commit; the points update
                // after the commit is only logged on failure.

                if (vipSavAdd.oper_type != "6")
                {
                    // Credit is add_amt plus giv_amt, e.g. 200 + 0 = 200. Skipped for oper_type
                    // "6".
                    if (!_gvipDal.SetVipNoRedualAmt2(vipSavAdd.vip_no, (vipSavAdd.add_amt + SISString.TryDec(vipSavAdd.giv_amt)), tran))
                    {
                        LogWriter.WriteLog("会员卡[" + vipSavAdd.vip_no + "]充值余额更新失败SaveVipSavingAdd！", true);
                        throw new Exception("会员卡[" + vipSavAdd.vip_no + "]充值余额更新失败！");
                    }
                }
                // After this commit the recharge and balance change stand, even if the points
                // update below fails.
                tran.Commit();

                if (vipSavAdd.giv_acc > 0)
                {
                    t_zt_vip_acc_flow accFlow = new t_zt_vip_acc_flow();
                    accFlow.vip_no = vipSavAdd.vip_no;
                    accFlow.oper_type = "1";
                    accFlow.acc_num = vipSavAdd.giv_acc;
                    GVipAccBll accBll = new GVipAccBll();
                    // A failed points update is logged but does not change the true result.
                    if (accBll.SetVipAccNum(accFlow) <= 0)
                    {
                        LogWriter.WriteLog("会员卡[" + vipSavAdd.vip_no + "]赠送积分[" + vipSavAdd.giv_acc.ToString() + "]更新失败SaveVipSavingAdd！", true);
                    }
                }                
            }
            catch (Exception tranEx)
            {
                // Unlike SaveVipSavingAdd, no message reaches the caller; only the log records the
                // cause.
                tran.Rollback();
                LogWriter.WriteErrLog(new Exception("写入充值流水失败！错误信息：" + tranEx.Message));
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }

            return true;
            #endregion
        }

        /// <summary>
        /// 获取充值方案： vipType:会员类型索引，amount：充值金额，storeNo：门店编码
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipSavProgram(string vipType, decimal amount, string branchNo)
        {
            // Returns one row per detail line of an approved plan for the member type whose
            // start_amt does not exceed the amount. Detail lines for the given branch or for 'ALL'
            // are both included. Every row carries the constant is_sel '1'.
            string mySql = @"select '1' as is_sel,
	                    d.send_type,m.mult_flag,d.gift_amt,
	                    d.valid_day_mode,d.valid_day,d.start_day,
	                    d.valid_bdate,d.valid_edate,d.start_amt,
	                    m.begin_date,m.end_date,m.plan_no,d.branch_no as type_no,
                        d.limit_type,d.check_cls,
                        m.rate_type,m.buy_fullamt,
                        d.pay_rate,d.giv_rate,
                        m.plan_memo
                    from t_zt_vip_plain_master m , t_zt_vip_plain_detail d
                    where m.plan_no = d.plan_no and ( d.start_amt <= " + amount.ToString() + " ) AND (m.vip_type = '" + vipType.Trim().Replace("'", "''") + "' ) and( d.branch_no = '" + branchNo.Trim().Replace("'", "''") + "' or d.branch_no = 'ALL' ) AND m.approve_flag = '1' and ( convert(char(10), getdate(), 121) between convert(char(10), m.begin_date, 121) and convert(char(10), m.end_date, 121)) order by m.plan_no desc,d.start_day asc";
            // The query returns an empty DataTable when no plan qualifies.
            return DBHelper.GetData(mySql.ToString());
        }

        /// <summary>
        /// 获取会员充值赠送累计
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public void GetVipSavAddSumAmt(string vipNo, ref DateTime addDate, ref decimal addAmt)
        {
            // Totals add_sumamt over all of the card's rows in t_zt_vip_recharge_sum.
            string str = "select sum(add_sumamt) as add_sumamt from t_zt_vip_recharge_sum where vip_no = '" + vipNo.Trim().Replace("'", "''") + "'";
            object value = DBHelper.GetSingle(str);
            // A null result from GetSingle becomes 0 so the ref argument always receives a value.
            if (value == null)
            {
                addAmt = SISString.TryDec(0);
            }
            else
            {
                addAmt = SISString.TryDec(value);
            }

            // Latest operation date among the card's recharge rows with oper_type '1'.
            str = "select max(oper_date) as oper_date from t_zt_vip_recharge_flow where vip_no = '" + vipNo.Trim().Replace("'", "''") + "' and oper_type = '1'"; //充值
            value = DBHelper.GetSingle(str);
            if (value == null)
            {
                // With no recharge found, the current time is returned instead of leaving the
                // caller's date unchanged.
                addDate = DateTime.Now;
            }
            else
            {
                // The value is parsed from its string form, so the parse depends on the current
                // culture's date format.
                addDate = DateTime.Parse(SISString.TryStr(value));
            }
        }

        /// <summary>
        /// 根据会员卡号查找充值、赠送、积分流水账号
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="branchNo">当前门店</param>
        /// <returns></returns>
        public string GetVipSavAddFlow(string vipNo, string branchNo)
        {
            // Picks the flow_no of the row with the highest com_no among this card's oper_type '1'
            // recharges at this branch, that is, the highest-numbered one.
            string mySql = @"select flow_no from t_zt_vip_recharge_flow where 
                com_no = (select max(com_no) from t_zt_vip_recharge_flow where 
                vip_no = '" + vipNo.Trim().Replace("'", "''") + "' and branch_no = '" + branchNo.Trim().Replace("'", "''") + "' and oper_type = '1')";
            object value = DBHelper.GetSingle(mySql);
            if (value == null)
            {
                // An empty string means the card has no such recharge at this branch.
                return "";
            }
            else
            {
                return SISString.TryStr(value);
            }
        }

        #region 专项赠送

        /// <summary>
        /// 专项赠送列表
        /// </summary>
        /// <param name="vipSavZXAdd"></param>
        /// <returns></returns>
        public bool SaveVipSavingZXAdd(List<t_zt_vip_savgiv_flow> vipSavZXAdd)
        {
            // One transaction covers the whole list: every row is inserted or none is.
            IDbTransaction tran = DBHelper.BeginSQLTrans();

            #region 写入专项赠送
            try
            {
                string mySql = string.Empty;
                // An empty list inserts nothing, commits and returns true.
                foreach (t_zt_vip_savgiv_flow model in vipSavZXAdd)
                {
                    mySql = @" insert into t_zt_vip_savgiv_flow(vip_no,branch_no,add_flowno,flow_id,givamt_type,giv_amt,pay_rate,limit_type,check_cls,
                                    begin_date,end_date,valid_flag,oper_id,oper_date,plan_no,memo,num1,num2)
                                values(@vip_no,@branch_no,@add_flowno,@flow_id,@givamt_type,@giv_amt,@pay_rate,@limit_type,@check_cls,
                                    @begin_date,@end_date,@valid_flag,@oper_id,@oper_date,@plan_no,@memo,@num1,@num2)";
                    try
                    {
                        // Each row is written with the same shared transaction; flow_id goes in as
                        // an int and num1 and num2 as decimals.
                        DBHelper.ExecuteSql(mySql, new SqlParameter[] 
                            { 
                                new SqlParameter("@vip_no", SISString.TryStr(model.vip_no)), 
                                new SqlParameter("@branch_no", SISString.TryStr(model.branch_no)), 
                                new SqlParameter("@add_flowno", SISString.TryStr(model.add_flowno)), 
                                new SqlParameter("@flow_id", SISString.TryInt(model.flow_id)), 
                                new SqlParameter("@givamt_type", SISString.TryStr(model.givamt_type)), 
                                new SqlParameter("@giv_amt", SISString.TryDec(model.giv_amt)),
                                new SqlParameter("@pay_rate", SISString.TryDec(model.pay_rate)), 
                                new SqlParameter("@limit_type", SISString.TryStr(model.limit_type)),
                                new SqlParameter("@check_cls", SISString.TryStr(model.check_cls)),
                                new SqlParameter("@begin_date", SISString.TryDateTime(model.begin_date)), 
                                new SqlParameter("@end_date", SISString.TryDateTime(model.end_date)),
                                new SqlParameter("@valid_flag", SISString.TryStr(model.valid_flag)), 
                                new SqlParameter("@oper_id", SISString.TryStr(model.oper_id)), 
                                new SqlParameter("@oper_date", SISString.TryDateTime(model.oper_date)), 
                                new SqlParameter("@plan_no",SISString.TryStr(model.plan_no)),
                                new SqlParameter("@memo",SISString.TryStr(model.memo)),
                                new SqlParameter("@num1",SISString.TryDec(model.num1)),
                                new SqlParameter("@num2",SISString.TryDec(model.num2))
                            },
                            tran);
                    }
                    catch (Exception exp)
                    {
                        // Any failed row ends the loop here and lets the outer catch roll back
                        // rows already inserted.
                        throw exp;
                    }
                }
                tran.Commit();
                return true;
            }
            catch (Exception tranEx)
            {
                tran.Rollback();
                // The error is shown to the user in a message box before being logged, then false
                // is returned.
                MsgBox.Show(tranEx.Message);
                LogWriter.WriteErrLog(tranEx);
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }

            #endregion
        }

        /// <summary>
        /// 专项赠送退货
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="retFlowNo"></param>
        /// <returns></returns>
        internal bool SaveVipSavingZXReturn(string vipNo, string branchNo, string flowNo, string retFlowNo)
        {
            IDbTransaction tran = DBHelper.BeginSQLTrans();

            #region 写入记录
            try
            {
                string mySql = string.Empty;
                // The memo records which return ticket ended the gift; it is written to the other1
                // column.
                string memo = "发起退货小票：" + flowNo;
                //专项赠送终止时间等于发起退货日期的前一天
                DateTime endTime = DateTime.Now.Date.AddDays(-1);
                // Matches rows on card, branch and add_flowno = retFlowNo. flowNo is used only in
                // the memo. Zero matching rows still commits and returns true.
                mySql = @"update t_zt_vip_savgiv_flow set end_date = @end_date,other1 = @memo where vip_no = @vip_no 
                                and add_flowno = @flow_no and branch_no = @branch_no";
                DBHelper.ExecuteSql(mySql, new SqlParameter[] 
                    { 
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)), 
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)), 
                        new SqlParameter("@flow_no", SISString.TryStr(retFlowNo)),                        
                        new SqlParameter("@end_date", SISString.TryDateTime(endTime)),
                        new SqlParameter("@memo", SISString.TryStr(memo))
                    },
                    tran);
                // Commits the end-date change; any error goes to the catch, which rolls back,
                // shows the message and returns false.
                tran.Commit();
                return true;
            }
            catch (Exception tranEx)
            {
                tran.Rollback();
                MsgBox.Show(tranEx.Message);
                LogWriter.WriteErrLog(tranEx);
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }
            #endregion
        }

        /// <summary>
        /// 专项赠送退货校验
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="retFlow"></param>
        internal decimal PlusVipSavingZXReturnCheck(string vipNo, string branchNo, string retFlow)
        {
            // Reads dec_num of the gift row created by the original ticket, with a null column
            // read as 0.
            string mySql = @"select isnull(dec_num,0) from t_zt_vip_savgiv_flow 
                           where vip_no = '" + vipNo.Trim().Replace("'", "''") + "' and add_flowno = '" + retFlow.Trim().Replace("'", "''") + "'  and branch_no = '" + branchNo.Trim().Replace("'", "''") + "' ";
            object value = DBHelper.GetSingle(mySql);
            if (value == null)
            {
                // When GetSingle returns null, 0 is returned, the same as a row whose dec_num is 0
                // or null.
                return 0;
            }
            else
            {
                return SISString.TryDec(value);
            }
        }
        #endregion
    }
}
