/*
 * Records member-card payments and refunds at the point of sale as rows in t_zt_vip_recharge_flow,
 * and reads the card, card-type, balance and gift-amount data those operations depend on. A
 * stored-value payment inserts an oper_type '2' row and lowers the balance through the shared
 * GVipInfoDal inside one transaction. A stored-value refund first checks that the ticket has not
 * already been refunded and that the original payment exists and is not exceeded, then hands an
 * oper_type '3' row to GVipSundryBll. Gift and special-purpose amounts live in
 * t_zt_vip_savgiv_flow: GetVipGivOrZXAmt lists what can be spent, and POSVipGivSalePay and
 * POSVipGivSalePayBack each write a flow row and adjust dec_num in one transaction. Queries built
 * as strings pass their text values through SqlStr, while the daily and monthly totals and the
 * inserts and updates in this class use parameters.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace PubVIP
{    
    /// <summary>
    /// 会员付款
    /// </summary>
    internal class GPOSVipPayDal 
    {
        /// <summary>
        /// One instance per object, used both to read a card's remaining balance and to apply
        /// balance changes that join this class's transactions.
        /// </summary>
        GVipInfoDal _gvipDal = new GVipInfoDal();

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlStr(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // ab'c becomes ab''c. Null stays null, and String.Format renders a null argument as an
            // empty string, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 会员卡消费付款处理 返回会员卡余额
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        internal decimal POSVipSalePay(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string memo="")
        {
            StringBuilder sb = new StringBuilder();
            // Guard against charging the same ticket twice: look for an existing payment row
            // (oper_type '2') for this card, ticket and branch. These lookups run before the
            // transaction is opened.
            sb.AppendFormat("select 1 from t_zt_vip_recharge_flow where vip_no = '{0}' and flow_no = '{1}' and branch_no = '{2}'  and oper_type = '2' ", SqlStr(vipNo), SqlStr(flowNo), SqlStr(branchNo));
            object a = DBHelper.GetSingle(sb.ToString());
            if (a != null)
            {
                sb = new StringBuilder();
                sb.AppendFormat("select 1 from t_zt_vip_recharge_flow where vip_no = '{0}' and flow_no = '{1}' and branch_no = '{2}'  and oper_type = '3' ", SqlStr(vipNo), SqlStr(flowNo), SqlStr(branchNo));
                a = DBHelper.GetSingle(sb.ToString());
                // A payment exists but no cancel/refund row (oper_type '3') does, so the ticket
                // counts as already paid and the current balance is returned without writing
                // anything. When both rows exist, or no payment exists, a new payment is recorded
                // below.
                if (a == null)
                {
                    return _gvipDal.GetVipNoRedualAmt(vipNo);
                }

            }

            string sql = string.Empty;
            // The insert is given tran so it joins the same transaction as the balance update that
            // follows.
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            // Held in a local so the finally block closes the connection the transaction was
            // opened on.
            IDbConnection conn = tran.Connection;
            try
            {
                sql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo)
                                        values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo)";

                try
                {
                    // A blank or whitespace memo is replaced by the default POS payment text.
                    if (string.IsNullOrWhiteSpace(memo))
                    {
                        memo = "POS消费支付";
                    }

                    // add_amt receives payAmt, the amount taken from the card, while pay_amt
                    // receives saleAmt, the ticket amount. coin_rate is fixed at 1 and pay_way at
                    // 'SAV'.
                    DBHelper.ExecuteSql(sql, new SqlParameter[] {
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@flow_no", SISString.TryStr(flowNo)),
                        new SqlParameter("@oper_type", SISString.TryStr("2")),
                        new SqlParameter("@pay_way", SISString.TryStr("SAV")),
                        new SqlParameter("@coin_rate", SISString.TryDec(1)),
                        new SqlParameter("@add_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@pay_amt", SISString.TryDec(saleAmt)),
                        new SqlParameter("@oper_id", SISString.TryStr(operId)),
                        new SqlParameter("@oper_date", SISString.TryDateTime(DateTime.Now)),
                        new SqlParameter("@memo", SISString.TryStr(memo))
                    }, tran);
                }
                catch (Exception ex)
                {
                    // Any insert failure goes to the outer catch, which rolls back and returns 0.
                    throw ex;
                }

                // The balance change runs in the same transaction. If it fails, the flow row is
                // rolled back as well.
                //更新会员余额
                if (!_gvipDal.SetVipNoRedualAmt(vipNo, payAmt * -1, tran))
                {
                    // SetVipNoRedualAmt only reports failure through its false result. The
                    // exception sends control to the outer catch so the rollback runs. For payAmt
                    // 30 the call receives -30.
                    LogWriter.WriteLog("会员卡[" + vipNo + "]充值余额更新失败！", true);
                    throw new Exception("会员卡[" + vipNo + "]充值余额更新失败！");
                }
                // Commit happens only after both the insert and the balance update have succeeded.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failed payment returns 0 rather than a balance. The error text reaches only
                // the log, not the caller.
                tran.Rollback();
                LogWriter.WriteLog("会员消费付款失败！错误信息：" + ex.Message, true);
                return 0;
            }
            finally
            {
                // Runs on success and on failure. The early return above never opens the
                // transaction, so it has nothing to close here.
                if (conn != null && conn.State != System.Data.ConnectionState.Closed)
                {
                    conn.Close();
                }
            }

            // The balance is read again after the commit through a separate call, so it includes
            // this payment's change.
            return _gvipDal.GetVipNoRedualAmt(vipNo); ;
        }

        /// <summary>
        /// 会员卡消费付款处理
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        internal bool POSVipSalePay2(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string memo = "")
        {
            // Same insert and balance update as POSVipSalePay, but with no duplicate-ticket check,
            // SetVipNoRedualAmt2 for the balance, and a bool result instead of the new balance.
            string sql = string.Empty;
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            try
            {
                sql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo)
                                        values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo)";

                try
                {
                    if (string.IsNullOrWhiteSpace(memo))
                    {
                        memo = "POS消费支付";
                    }

                    DBHelper.ExecuteSql(sql, new SqlParameter[] {
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@flow_no", SISString.TryStr(flowNo)),
                        new SqlParameter("@oper_type", SISString.TryStr("2")),
                        new SqlParameter("@pay_way", SISString.TryStr("SAV")),
                        new SqlParameter("@coin_rate", SISString.TryDec(1)),
                        new SqlParameter("@add_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@pay_amt", SISString.TryDec(saleAmt)),
                        new SqlParameter("@oper_id", SISString.TryStr(operId)),
                        new SqlParameter("@oper_date", SISString.TryDateTime(DateTime.Now)),
                        new SqlParameter("@memo", SISString.TryStr(memo))
                    }, tran);
                }
                catch (Exception ex)
                {
                    // Any insert failure reaches the outer catch, which rolls back and returns
                    // false.
                    throw ex;
                }

                //更新会员余额
                if (!_gvipDal.SetVipNoRedualAmt2(vipNo, payAmt * -1, tran))
                {
                    // The exception routes a failed balance update to the rollback below, so the
                    // flow row is not kept on its own.
                    LogWriter.WriteLog("会员卡[" + vipNo + "]充值余额更新失败！", true);
                    throw new Exception("会员卡[" + vipNo + "]充值余额更新失败！");
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // On any failure the insert is undone, the message is logged, and the caller sees
                // only false.
                tran.Rollback();
                LogWriter.WriteLog("会员消费付款失败！错误信息：" + ex.Message, true);
                return false;
            }
            finally
            {
                // The connection is taken from the transaction object at this point rather than
                // from a local captured earlier.
                if (tran.Connection != null && tran.Connection.State != System.Data.ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }

            return true; ;
        }

        /// <summary>
        /// 会员卡状态检查，存在且为可用状态则返回true
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool VipCheckData(string vipNo)
        {
            StringBuilder sb = new StringBuilder();
            // A card passes only when its t_zt_vip_info row has status '0'. A missing card and a
            // card with any other status both return false.
            sb.AppendFormat("select 1 from t_zt_vip_info where vip_no = '{0}' and status = '0' ", SqlStr(vipNo));
            object a = DBHelper.GetSingle(sb.ToString());

            if (a != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否允许使用储值支付
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool VipCheckSav(string vipNo)
        {
            StringBuilder sb = new StringBuilder();
            // Stored-value payment is allowed when the card's type row, joined on type_no, has
            // saving_flag '1'. A card whose type_no matches no type row returns false.
            string str = @"select 1 from t_zt_vip_info i inner join t_zt_vip_type t on i.type_no = t.type_no
                            where i.vip_no = '{0}' and saving_flag = '1' ";

            sb.AppendFormat(str, SqlStr(vipNo));
            object a = DBHelper.GetSingle(sb.ToString());

            if (a != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 储值卡余额检查，如不足，返回false
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="payAmt"></param>
        /// <returns></returns>
        internal bool VipCheckStuSav(string vipNo, string branchNo, decimal payAmt)
        {
            // The comparison is strict, so a balance equal to payAmt passes: balance 50 with
            // payAmt 50 gives true, and payAmt 50.01 gives false.
            if (_gvipDal.GetVipNoRedualAmt(vipNo) < payAmt)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 获得价格
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal POSVipDisPrice GetPOSVipPrice(string vipNo)
        {
            string str = @"select t.sell_way,t.discount 
                        from t_zt_vip_info i inner join t_zt_vip_type t on i.type_no = t.type_no
                        where i.vip_no = '" + SqlStr(vipNo) + "'";
            DataTable dt = DBHelper.GetData(str.ToString());

            POSVipDisPrice gvipDisprice = new POSVipDisPrice();
            // Each matching row overwrites both fields, so with several rows the last one read
            // wins. With no row, the object is returned as constructed, with neither field set
            // here.
            foreach (DataRow dr in dt.Rows)
            {
                gvipDisprice.sellWay = SISString.TryStr(dr["sell_way"]);
                gvipDisprice.discount = SISString.TryDec(dr["discount"]);
            }

            return gvipDisprice;
        }

        /// <summary>
        /// POS会员卡消费取消或退货
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        internal bool POSVipSaleBackPay(string vipNo, string branchNo, string flowNo, string savRetFlowNo, decimal saleAmt, decimal payAmt, string operId, ref string msg)
        {
            // Builds the refund row: oper_type '3' on this ticket (flowNo), with add_amt and
            // pay_amt both set to payAmt. saleAmt appears only in the memo, formatted to two
            // decimals, e.g. 12.5 becomes 12.50.
            t_zt_vip_recharge_flow vipFlow = new t_zt_vip_recharge_flow();
            vipFlow.vip_no = vipNo;
            vipFlow.branch_no = branchNo;
            vipFlow.flow_no = flowNo;
            vipFlow.oper_type = "3";
            vipFlow.pay_way = "SAV";
            vipFlow.coin_rate = 1;
            vipFlow.add_amt = payAmt;
            vipFlow.pay_amt = payAmt;
            vipFlow.oper_id = operId;
            vipFlow.oper_date = DateTime.Now;
            vipFlow.memo = "POS消费取消或退货[" + savRetFlowNo + "]" + saleAmt.ToString("0.00");

            StringBuilder sb = new StringBuilder();
            // Rejects a second refund. A '3' row for the same card, ticket and branch counts only
            // if its com_no is higher than the highest com_no of any '2' row for those keys, or
            // higher than 0 when there is none. A refund followed by a new payment on the same
            // ticket therefore allows another refund.
            sb.AppendFormat(@"select 1 from t_zt_vip_recharge_flow a where a.vip_no = '{0}' and a.flow_no = '{1}' and a.branch_no = '{2}' and a.oper_type = '3'
            and a.com_no > ( select isnull(MAX(b.com_no),0) from t_zt_vip_recharge_flow b 
                                where oper_type = '2' and b.branch_no = a.branch_no and b.vip_no = a.vip_no and b.flow_no = a.flow_no)", SqlStr(vipNo), SqlStr(flowNo), SqlStr(branchNo));
            object a = DBHelper.GetSingle(sb.ToString());
            if (a != null)
            {
                LogWriter.WriteLog("POS消费取消或退货失败！已经退过款！", true);
                msg = "POS消费取消或退货失败！已经退过款！";
                return false;
            }

            // The original payment is looked up by the returned ticket number savRetFlowNo and the
            // branch only, without the card number. No '2' row means the ticket has nothing to
            // refund.
            string str = string.Format(@"select add_amt from t_zt_vip_recharge_flow where flow_no = '{0}' and branch_no = '{1}' and oper_type = '2' ", SqlStr(savRetFlowNo), SqlStr(branchNo));
            DataTable dt = DBHelper.GetData(str.ToString());
            if (dt.Rows.Count <= 0)
            {
                LogWriter.WriteLog("退货小票号未支付过，不能退款！", false);
                msg = "退货小票号未支付过，不能退款！";
                return false;
            }

            decimal retPayAmt = 0;
            // With several '2' rows for that ticket, the add_amt of the last row read becomes the
            // limit.
            foreach (DataRow dr in dt.Rows)
            {
                retPayAmt = SISString.TryDec(dr["add_amt"]);
            }

            // Equal amounts pass: an original payment of 80 allows a refund of 80 but not 80.01.
            if (payAmt > retPayAmt)
            {
                LogWriter.WriteLog("退货金额超过原支付金额，不能退款！", false);
                msg = "退货金额超过原支付金额，不能退款！";
                return false;
            }

            GVipSundryBll dal = new GVipSundryBll();

            // Writing the row, and any balance change that goes with it, happens inside
            // SaveVipSavingAdd. When it returns false, this method returns false without setting
            // msg.
            if (!dal.SaveVipSavingAdd(vipFlow, null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 自助POS会员卡消费取消或退货
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        internal bool POSVipSaleBackPay2(string vipNo, string branchNo, string flowNo, string savRetFlowNo, decimal saleAmt, decimal payAmt, string operId, string memo, ref string msg)
        {
            // Same checks in the same order as POSVipSaleBackPay, except the memo is taken from
            // the caller unchanged and the row is saved with SaveVipSavingAdd2.
            t_zt_vip_recharge_flow vipFlow = new t_zt_vip_recharge_flow();
            vipFlow.vip_no = vipNo;
            vipFlow.branch_no = branchNo;
            vipFlow.flow_no = flowNo;
            vipFlow.oper_type = "3";
            vipFlow.pay_way = "SAV";
            vipFlow.coin_rate = 1;
            vipFlow.add_amt = payAmt;
            vipFlow.pay_amt = payAmt;
            vipFlow.oper_id = operId;
            vipFlow.oper_date = DateTime.Now;
            vipFlow.memo = memo;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"select 1 from t_zt_vip_recharge_flow a where a.vip_no = '{0}' and a.flow_no = '{1}' and a.branch_no = '{2}' and a.oper_type = '3'
            and a.com_no > ( select isnull(MAX(b.com_no),0) from t_zt_vip_recharge_flow b 
                                where oper_type = '2' and b.branch_no = a.branch_no and b.vip_no = a.vip_no and b.flow_no = a.flow_no)", SqlStr(vipNo), SqlStr(flowNo), SqlStr(branchNo));
            object a = DBHelper.GetSingle(sb.ToString());
            if (a != null)
            {
                LogWriter.WriteLog("自助POS消费取消或退货失败！已经退过款！", true);
                msg = "自助POS消费取消或退货失败！已经退过款！";
                return false;
            }

            string str = string.Format(@"select add_amt from t_zt_vip_recharge_flow where flow_no = '{0}' and branch_no = '{1}' and oper_type = '2' ", SqlStr(savRetFlowNo), SqlStr(branchNo));
            DataTable dt = DBHelper.GetData(str.ToString());
            if (dt.Rows.Count <= 0)
            {
                LogWriter.WriteLog("自助退货小票号未支付过，不能退款！", false);
                msg = "自助退货小票号未支付过，不能退款！";
                return false;
            }

            decimal retPayAmt = 0;
            foreach (DataRow dr in dt.Rows)
            {
                retPayAmt = SISString.TryDec(dr["add_amt"]);
            }

            if (payAmt > retPayAmt)
            {
                LogWriter.WriteLog("自助退货金额超过原支付金额，不能退款！", false);
                msg = "自助退货金额超过原支付金额，不能退款！";
                return false;
            }

            GVipSundryBll dal = new GVipSundryBll();


            // On a failed save, msg is left as the caller passed it.
            if (!dal.SaveVipSavingAdd2(vipFlow))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 查询储值卡当日消费金额
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal decimal SavCardTodayPayAmt(string branchNo, string vipNo)
        {
            #region
            // Net stored-value spend for today: payments ('2') add their add_amt and refunds ('3')
            // subtract it. For example, payments of 100 and 30 with a refund of 20 give 110. Style
            // 121 with char(10) yields yyyy-mm-dd, so the window runs from midnight to
            // 23:59:59.990 of the database server's current date.
            string str = @"select SUM((case when oper_type = '2' then 1 else -1 end) * add_amt) from t_zt_vip_recharge_flow where branch_no = @branchNo and oper_type in ('2','3') " +
                          @"    and vip_no = @vipNo    and pay_way='SAV' and oper_date between " +
                         @"     convert(datetime,convert(char(10),getdate(),121) + ' 00:00:00') and convert(datetime,convert(char(10),getdate(),121) + ' 23:59:59.990')";

            Object obj = null;
            // Unlike the string-built queries, the card and branch here are bound as typed
            // parameters (Char 6 and VarChar 20).
            obj = DBHelper.GetSingle(str,
                   new SqlParameter("@branchNo", SqlDbType.Char, 6) { Value = branchNo },
                   new SqlParameter("@vipNo", SqlDbType.VarChar, 20) { Value = vipNo }
                   );
            // SUM over no rows yields NULL, so a card with no activity today gets 0. Refunds
            // larger than the day's payments give a negative result.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return 0;
            }

            return Convert.ToDecimal(obj);
            #endregion
        }

        /// <summary>
        /// 查询储值卡当月消费金额
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal decimal SavCardMonthPayAmt(string branchNo, string vipNo)
        {
            #region
            // Same signed sum as the daily total. char(7) with style 121 yields yyyy-mm, so the
            // window starts on the first of this month at midnight and ends on the first of next
            // month at midnight. BETWEEN includes both ends, and dateadd rolls December over to
            // January of the next year.
            string str = @"select SUM((case when oper_type = '2' then 1 else -1 end) * add_amt) from t_zt_vip_recharge_flow where branch_no = @branchNo and oper_type in ('2','3') " +
                          @"    and vip_no = @vipNo    and pay_way='SAV' and oper_date between " +
                         @"     convert(datetime,convert(char(7),getdate(),121) + '-01 00:00:00') and convert(datetime,convert(char(7),dateadd(Month, 1, getdate()),121) + '-01 00:00:00')";

            Object obj = null;
            obj = DBHelper.GetSingle(str,
                   new SqlParameter("@branchNo", SqlDbType.Char, 6) { Value = branchNo },
                   new SqlParameter("@vipNo", SqlDbType.VarChar, 20) { Value = vipNo }
                   );
            // No matching rows gives NULL, which becomes 0.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return 0;
            }

            return Convert.ToDecimal(obj);
            #endregion
        }
        
        /// <summary>
        /// 获得会员赠金or充值金额
        /// </summary>
        /// <param name="payAmt">POS消费金额</param>
        /// <returns></returns>
        internal DataTable GetVipGivOrZXAmt(string vipNo, string branchNo, decimal payAmt)
        {
            // Lists gift or special amounts usable now: rows within begin_date..end_date with
            // remaining giv_amt - dec_num above 0, where payAmt reaches num2 or num2 is null or 0.
            // pay_amt is the smaller of the remaining amount and a cap. With num1 = 1 the cap is
            // payAmt * pay_rate / 100; otherwise it is giv_amt * pay_rate / 100. Example: giv 50,
            // dec 35, rate 10, payAmt 200 gives remaining 15; num1 = 1 gives a cap of 20 and
            // pay_amt 15, while any other num1 gives a cap of 5 and pay_amt 5.
            string str = @"select '0' as is_sel,flow_id,
	                        (case num1 
		                            when 1 then (case when giv_amt - ISNULL(dec_num,0) < {0} *(pay_rate / 100.00) then giv_amt - ISNULL(dec_num,0) else {0} *(pay_rate / 100.00) end)
		                            else (case when giv_amt - ISNULL(dec_num,0) < giv_amt *(pay_rate / 100.00) then giv_amt - ISNULL(dec_num,0) else giv_amt *(pay_rate / 100.00) end) end) as pay_amt,
	                        giv_amt - ISNULL(dec_num,0) as gift_amt,
	                        limit_type,check_cls,begin_date,end_date,pay_rate,
                            case when givamt_type = '1' then '专项充值金额' else '赠送金额' end describe,
                            add_flowno,plan_no,num1,num2,giv_amt
                        from t_zt_vip_savgiv_flow
                        where GETDATE() between begin_date and end_date
                            and giv_amt - ISNULL(dec_num,0) > 0 
                            and ({0} >= isnull(num2,0) or isnull(num2,0) = 0 )
	                        and vip_no = '" + SqlStr(vipNo) + "' and branch_no = '" + SqlStr(branchNo) + "' ";

            // payAmt fills every {0}: the num1 = 1 cap and the num2 threshold. The card and branch
            // were concatenated earlier as escaped literals.
            str = string.Format(str, payAmt);

            return DBHelper.GetData(str.ToString());

        }

        /// <summary>
        /// 会员卡赠送数据支付处理
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="payAmt">支付金额</param>
        /// <param name="operId"></param>
        /// <param name="operType">操作类型C 会员卡赠送，Y 会员卡赠送消费，A 会员卡专项消费，B 会员卡赠送退款，T 会员卡专项退款</param>
        /// <returns></returns>
        internal bool POSVipGivSalePay(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string operType, string payWay, decimal flowId, string addFlowNo)
        {
            string sql = string.Empty;
            string sql2 = string.Empty;
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            try
            {
                // The flow row carries the caller's operType and payWay as given, plus other1,
                // which ties it to the gift row it draws from.
                sql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo,other1)
                                        values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo,@other1)";
                // SQL Server evaluates every SET expression against the pre-update row, so the
                // valid_flag test sees the old dec_num plus @pay_amt. Example: giv 50, dec 35, pay
                // 15 gives dec 50 and valid_flag '1'; pay 10 gives dec 45 and valid_flag '0'.
                sql2 = @"update t_zt_vip_savgiv_flow set dec_num=isnull(dec_num,0)+@pay_amt, last_amt=@pay_amt, last_date = @last_date,
                                 valid_flag = case when giv_amt = isnull(dec_num,0)+@pay_amt then '1' else '0'end
                            where vip_no=@vip_no and branch_no = @branch_no and add_flowno = @add_flowno and flow_id = @flow_id";

                try
                {
                    string memo = "";
                    string other1 = "";
                    // Composite key of source flow, branch and flowId, with flowId formatted
                    // without decimals, e.g. A1, 01 and 7 give A1+01+7. GetExistsVipGivSalePay
                    // matches on this other1 value.
                    other1 = addFlowNo + "+" + branchNo + "+" + flowId.ToString("0");
                    // Only operType "C" gets the gift memo; every other value gets the
                    // special-amount memo.
                    if (operType == "C")
                    {
                        memo = "充值卡赠送金额消费";
                    }
                    else
                    {
                        memo = "充值卡专项金额消费";
                    }

                    DBHelper.ExecuteSql(sql, new SqlParameter[] {
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@flow_no", SISString.TryStr(flowNo)),
                        new SqlParameter("@oper_type", SISString.TryStr(operType)),
                        new SqlParameter("@pay_way", SISString.TryStr(payWay)),
                        new SqlParameter("@coin_rate", SISString.TryDec(1)),
                        new SqlParameter("@add_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@pay_amt", SISString.TryDec(saleAmt)),
                        new SqlParameter("@oper_id", SISString.TryStr(operId)),
                        new SqlParameter("@oper_date", SISString.TryDateTime(DateTime.Now)),
                        new SqlParameter("@memo", SISString.TryStr(memo)),
                        new SqlParameter("@other1", SISString.TryStr(other1))
                    }, tran);
                    // Runs on the same transaction as the insert. The number of rows it changes is
                    // not checked, so a key matching no gift row still commits the insert.
                    DBHelper.ExecuteSql(sql2, new SqlParameter[] {
                        new SqlParameter("@pay_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@last_date", SISString.TryDateTime(DateTime.Now)),
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@add_flowno", SISString.TryStr(addFlowNo)),
                        new SqlParameter("@flow_id", SISString.TryDec(flowId)),
                    }, tran);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Both the flow row and the dec_num change become visible together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // Failures go to the error log as a wrapped exception, and the caller gets false
                // after the rollback.
                LogWriter.WriteErrLog(new Exception("会员消费赠送数据付款失败！错误信息：" + ex.Message));
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != System.Data.ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 判断POS小票会员消费是否已经存在
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="other1"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool GetExistsVipGivSalePay(string branchNo, string flowNo, string other1, string vipNo)
        {
            // Counts rows for this branch, ticket, other1 and card whose com_no is above the
            // highest com_no of any 'Y' or 'B' row for the same card, branch and ticket, or above
            // 0 if none. A Y or B row itself is never above that maximum.
            string str = @"select count(1) 
                        from t_zt_vip_recharge_flow a
                        where a.branch_no = '{0}' and a.flow_no = '{1}' and a.other1 = '{2}' and a.vip_no = '{3}' 
                          and a.com_no > (select isnull(MAX(b.com_no),0) from t_zt_vip_recharge_flow b 
                                where b.oper_type in('Y','B') and b.branch_no = a.branch_no and b.vip_no = a.vip_no and b.flow_no = a.flow_no)";

            str = string.Format(str, SqlStr(branchNo), SqlStr(flowNo), SqlStr(other1), SqlStr(vipNo));

            object a = DBHelper.GetSingle(str.ToString());

            // A null scalar is treated as not found; otherwise any count above 0 means true.
            if (a == null)
            {
                return false;
            }
            else
                return SISString.TryInt(a) > 0;
        }

        /// <summary>
        /// 获得赠送退款数据
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="branchNo">门店号</param>
        /// <param name="retFlowNo">流水号</param>
        /// <returns></returns>
        internal DataTable GetPOSVipGivSalePayBack(string vipNo, string branchNo, string retFlowNo)
        {
            // Returns the pay way, amounts and other1 of rows on retFlowNo recorded after the
            // latest 'Y' or 'B' row for that card and branch. When neither type exists, every row
            // for the ticket is returned.
            string str = @"select pay_way,add_amt,pay_amt,other1 from t_zt_vip_recharge_flow a
	                        where vip_no = '{0}' and branch_no = '{1}' and flow_no = '{2}' 
	                        and a.com_no > ( select isnull(MAX(b.com_no),0) from t_zt_vip_recharge_flow b 
                                where b.oper_type in('Y','B') and b.branch_no = a.branch_no and b.vip_no = a.vip_no and b.flow_no = a.flow_no)";

            str = string.Format(str, SqlStr(vipNo), SqlStr(branchNo), SqlStr(retFlowNo));

            return DBHelper.GetData(str.ToString());
        }

        /// <summary>
        /// 会员卡赠送数据退款
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="saleAmt"></param>
        /// <param name="payAmt">退款金额</param>
        /// <param name="operId"></param>
        /// <param name="operType">操作类型C 会员卡赠送，Y 会员卡赠送消费，A 会员卡专项消费，B 会员卡赠送退款，T 会员卡专项退款</param>
        /// <returns></returns>
        internal bool POSVipGivSalePayBack(string vipNo, string branchNo, string flowNo, decimal saleAmt, decimal payAmt, string operId, string operType, string payWay, decimal flowId, string addFlowNo, string rtnflowNo)
        {
            string sql = string.Empty;
            string sql2 = string.Empty;
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            try
            {
                // Same insert shape as the gift payment, but other1 holds rtnflowNo instead of the
                // source-flow composite key.
                sql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo,other1)
                                        values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo,@other1)";
                // Gives back payAmt of the used amount and always sets valid_flag to '0',
                // reopening the gift row. Example: dec 50 with a refund of 15 gives dec 35.
                sql2 = @"update t_zt_vip_savgiv_flow set dec_num=isnull(dec_num,0)-@pay_amt, valid_flag = '0'
                            where vip_no=@vip_no and branch_no = @branch_no and add_flowno = @add_flowno and flow_id = @flow_id";

                try
                {
                    string memo = "";
                    // Only operType "B" gets the gift-refund memo; any other value gets the
                    // special-refund memo.
                    if (operType == "B")
                    {
                        memo = "充值卡赠送金额退款";
                    }
                    else
                    {
                        memo = "充值卡专项金额退款";
                    }

                    DBHelper.ExecuteSql(sql, new SqlParameter[] {
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@flow_no", SISString.TryStr(flowNo)),
                        new SqlParameter("@oper_type", SISString.TryStr(operType)),
                        new SqlParameter("@pay_way", SISString.TryStr(payWay)),
                        new SqlParameter("@coin_rate", SISString.TryDec(1)),
                        new SqlParameter("@add_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@pay_amt", SISString.TryDec(saleAmt)),
                        new SqlParameter("@oper_id", SISString.TryStr(operId)),
                        new SqlParameter("@oper_date", SISString.TryDateTime(DateTime.Now)),
                        new SqlParameter("@memo", SISString.TryStr(memo)),
                        new SqlParameter("@other1", SISString.TryStr(rtnflowNo))
                    }, tran);

                    // Uses the same transaction, so the dec_num change and the refund row commit
                    // or roll back together.
                    DBHelper.ExecuteSql(sql2, new SqlParameter[] {
                        new SqlParameter("@pay_amt", SISString.TryDec(payAmt)),
                        new SqlParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SqlParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SqlParameter("@add_flowno", SISString.TryStr(addFlowNo)),
                        new SqlParameter("@flow_id", SISString.TryDec(flowId)),
                    }, tran);

                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Reached only when both statements have run without an exception.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                LogWriter.WriteErrLog(new Exception("会员消费赠送数据退款失败！错误信息：" + ex.Message));
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != System.Data.ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }

            return true;
        }
    }
}
