/*
 * Reads and writes member account data in SQL Server: earnable-point values from a stored
 * procedure, flow rows in t_zt_vip_acc_flow, and per-member totals in t_zt_vip_acc_sum. Most
 * methods run SQL through DBHelper, while the daily-total, duplicate-pay and integral reads each
 * go through their own SugarDbContext. Insert links the flow table to the member balance through
 * GVipInfoDal, and GetInsertSql and GetModelParamete must name the same thirteen columns. The
 * summary methods let a caller detect nonzero sum_salenum or sum_surplusnum, snapshot and read
 * those counters, then zero them while writing acc_sum and surplus_num in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace PubVIP
{
    /// <summary>
    /// 会员账户数据层
    /// </summary>
    public class GVipAccDal
    {
        /// <summary>
        /// Used only by Insert, to apply a stored-value balance change after a flow row has been
        /// written.
        /// </summary>
        GVipInfoDal _gvipDal = new GVipInfoDal();
        /// <summary>
        /// 获取会员可积分
        /// </summary>
        public decimal GetVipJfValue(string vipType, t_rm_saleflow saleflow)
        {
            decimal returnVaue = 0;
            DataTable tTable = new DataTable();

            // The procedure receives the item, its class, its brand, the branch and the member
            // type, and its result set decides the value.
            string Procedure = "pr_get_vip_jf";
            SqlParameter[] param = new SqlParameter[]{
            new SqlParameter("@item_no", SqlDbType.VarChar, 20),
             new SqlParameter("@vip_type", SqlDbType.VarChar, 2),
             new SqlParameter("@item_clsno", SqlDbType.VarChar, 20),
             new SqlParameter("@item_brand", SqlDbType.VarChar, 20),
             new SqlParameter("@branch_no", SqlDbType.VarChar, 6)};
            param[0].Value = saleflow.item_no;
            param[1].Value = vipType;
            param[2].Value = saleflow.item_clsno;
            param[3].Value = saleflow.item_brand;
            param[4].Value = saleflow.branch_no;
            tTable = DBHelper.GetData(Procedure, param, true);

            if (tTable.Rows.Count > 0)
            {
                // Only the first row is read, and only its third column by position; a first row
                // of (a, b, 2.5) gives 2.5, and no rows leaves the result at 0.
                returnVaue = SISString.TryDec(tTable.Rows[0][2]);
            }
            return returnVaue;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Insert(t_zt_vip_acc_flow modelInterface)
        {
            t_zt_vip_acc_flow model = modelInterface;
            // A positive after_num takes the path that may also change the member balance; zero or
            // negative after_num only inserts and returns the raw affected-row count, which can be
            // 0.
            if (model.after_num > 0)
            {
                // The flow row is written first, so the balance changes only after at least one
                // row was inserted; for example oper_type "3" with after_num 50 inserts the row
                // and then calls SetVipNoRedualAmt(vip_no, 50).
                int returnValue = DBHelper.ExecuteSql(GetInsertSql(), GetModelParamete(model));
                if (returnValue > 0)
                {
                    decimal balanceAmt = 0;
                    // Only type "3" (points into stored value) uses after_num as the balance
                    // change. Every other type keeps 0, so it never reaches SetVipNoRedualAmt.
                    if (model.oper_type == "3")
                        balanceAmt = model.after_num;
                    // A failed balance update is only logged; the inserted flow row stays and the
                    // insert count is still returned.
                    if (balanceAmt != 0)
                        if (!_gvipDal.SetVipNoRedualAmt(model.vip_no, balanceAmt))
                            LogWriter.WriteLog("会员卡[" + model.vip_no + "]积分支付扣减余额更新失败！", true);
                    return returnValue;
                }
                // On the positive path a failed insert returns -1 rather than 0, so callers can
                // tell it from the plain path's count.
                return -1;
            }
            else
            {
                return DBHelper.ExecuteSql(GetInsertSql(), GetModelParamete(model));
            }
        }

        /// <summary>
        /// 拼接插入的sql
        /// </summary>
        private string GetInsertSql()
        {
            // Each placeholder here must have a parameter of the same name in GetModelParamete,
            // because SqlClient binds parameters by name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_zt_vip_acc_flow(");
            strSql.Append("vip_no,branch_no,flow_no,oper_type,acc_num,old_accnum,new_accnum,oper_id,oper_date,memo,branchNo,after_num,sale_amt");
            strSql.Append(") values (");
            strSql.Append("@vip_no,@branch_no,@flow_no,@oper_type,@acc_num,@old_accnum,@new_accnum,@oper_id,@oper_date,@memo,@branchNo,@after_num,@sale_amt");
            strSql.Append(") ");
            return strSql.ToString();
        }

        /// <summary>
        /// 把数据实体对象的属性组成参数数组
        /// </summary>
        private SqlParameter[] GetModelParamete(t_zt_vip_acc_flow entity)
        {
            t_zt_vip_acc_flow model = entity;
            SqlParameter[] parameters = new SqlParameter[]{		
					new SqlParameter("@vip_no", SqlDbType.VarChar,20),
					new SqlParameter("@branch_no", SqlDbType.VarChar,6),
					new SqlParameter("@flow_no", SqlDbType.VarChar,20),
					new SqlParameter("@oper_type", SqlDbType.Char,1),
					new SqlParameter("@acc_num", SqlDbType.Decimal,9),
					new SqlParameter("@old_accnum", SqlDbType.Decimal,9),
					new SqlParameter("@new_accnum", SqlDbType.Decimal,9),
					new SqlParameter("@oper_id", SqlDbType.VarChar,4),
					new SqlParameter("@oper_date", SqlDbType.Char,30),
					new SqlParameter("@memo", SqlDbType.VarChar,100),
					new SqlParameter("@branchNo", SqlDbType.VarChar,6),
					new SqlParameter("@after_num", SqlDbType.Decimal,9),
					new SqlParameter("@sale_amt", SqlDbType.Decimal,9)};
            // Null strings become DBNull so missing values are stored as SQL NULL; the decimal
            // fields are passed as they are.
            parameters[0].Value = (object)model.vip_no ?? DBNull.Value;
            parameters[1].Value = (object)model.branch_no ?? DBNull.Value;
            parameters[2].Value = (object)model.flow_no ?? DBNull.Value;
            parameters[3].Value = (object)model.oper_type ?? DBNull.Value;
            parameters[4].Value = model.acc_num;
            parameters[5].Value = model.old_accnum;
            parameters[6].Value = model.new_accnum;
            parameters[7].Value = (object)model.oper_id ?? DBNull.Value;
            // When set, oper_date goes out as 23-character text with millisecond precision instead
            // of a date value.
            if (model.oper_date == null)
                parameters[8].Value = DBNull.Value;
            else
                parameters[8].Value = model.oper_date.Value.ToString("yyyy-MM-dd HH:mm:ss.fff");
            parameters[9].Value = (object)model.memo ?? DBNull.Value;
            parameters[10].Value = (object)model.branchNo ?? DBNull.Value;
            parameters[11].Value = model.after_num;
            parameters[12].Value = model.sale_amt;
            return parameters;
        }


        /// <summary>
        /// 更新会员交易次数
        /// </summary>
        public int SetSaleLimit(string vipNo)
        {
            // Returns the affected-row count, which is 0 when no member has this vip_no.
            string strSql = "update t_zt_vip_info set limit_qty = limit_qty - 1 where vip_no = @vip_no";
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@vip_no", vipNo.Trim())};
            return DBHelper.ExecuteSql(strSql, parameters);
        }
        /// <summary>
        /// 会员订单汇总 放弃
        /// </summary>
        public int Update(string cardID, string branchNo, decimal saleAmt)
        {
            // NULL counters count as 0, so the first sale sets sale_qty to 1; a member with no
            // t_zt_vip_acc_sum row gets no new row, and the call returns 0.
            string strSql = @"update t_zt_vip_acc_sum 
				                set sale_qty = isnull(sale_qty,0) + 1,
						         sale_sumamt = isnull(sale_sumamt,0) + @sale_amt
			                  where vip_no = @cardid";
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@cardid", cardID),
			        new SqlParameter("@sale_amt", saleAmt)};
            return DBHelper.ExecuteSql(strSql, parameters);
        }
        /// <summary>
        /// 获取会员当日积分支付总额
        /// </summary>
        public decimal GetVipAccDayAmt(string vipNo)
        {
            decimal dayAmt = 0;
            // Nets the day's '6' amounts against '8' amounts, which count negative: '6' rows of 30
            // and 20 and an '8' row of 20 give 30. The day matches when the first ten characters
            // of style 120 (yyyy-mm-dd) equal the database server's current date.
            string strsql = @"select after_num = sum(case when oper_type = '8' then -1 else 1 end * isnull(after_num,0)) 
                        from t_zt_vip_acc_flow 
                        where vip_no = @vip_no and (oper_type = '6' or oper_type = '8') and 
                        convert(varchar(10),oper_date,120) = CONVERT(varchar(10),GETDATE(),120) ";

            // SUM without GROUP BY returns a single row, so the loop normally adds one value.
            DataTable tTable = new SugarDbContext().Db.Ado.GetDataTable(strsql,
                new SqlSugar.SugarParameter("@vip_no", vipNo ?? string.Empty));
            if (tTable.Rows.Count <= 0)
            {
                return 0;
            }
            else
            {
                foreach (DataRow row in tTable.Rows)
                {
                    decimal tValue = SISString.TryDec(row["after_num"]);
                    dayAmt = dayAmt + tValue;
                }
            }
            return dayAmt;
        }
        /// <summary>
        /// 小票积分支付是否重复插入
        /// </summary>
        public bool GetVipAccPayCheck(string branchNo,string flowNo)
        {
            // Both queries share this one context.
            SugarDbContext context = new SugarDbContext();
            string strSql = "select 1 from t_zt_vip_acc_flow where branch_no = @branch_no and flow_no = @flow_no and oper_type = '6' ";
            object oj = context.Db.Ado.GetScalar(strSql,
                new SqlSugar.SugarParameter("@branch_no", branchNo ?? string.Empty),
                new SqlSugar.SugarParameter("@flow_no", flowNo ?? string.Empty));
            // Without a '6' row for this branch and receipt the answer is false.
            if (oj != null)
            {
                // 判断是否有退货
                strSql = "select 1 from t_zt_vip_acc_flow where branch_no = @branch_no and flow_no = @flow_no and oper_type = '8' ";
                oj = context.Db.Ado.GetScalar(strSql,
                    new SqlSugar.SugarParameter("@branch_no", branchNo ?? string.Empty),
                    new SqlSugar.SugarParameter("@flow_no", flowNo ?? string.Empty));
                // An '8' row for the same receipt cancels the earlier one, so true comes back only
                // when a '6' row exists and no '8' row does.
                if (oj != null) return false;

                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断会员账号汇总是否加密
        /// </summary>
        internal bool GetVipAccCheckEncrypt()
        {
            // True when at least one summary row has a nonzero sum_salenum or sum_surplusnum; an
            // empty table gives false.
            string strSql = "select 1 from t_zt_vip_acc_sum where sum_salenum <> 0 or sum_surplusnum <> 0 ";
            object oj = DBHelper.GetSingle(strSql);
            if (oj != null) return true;
            return false;
        }
        /// <summary>
        /// 获取会员账号汇总
        /// </summary>
        internal DataTable GetVipAccSumInfo()
        {
            try
            {
                // The copy into t_zt_vip_acc_sum_temp is made only when that table does not exist
                // yet, so a copy from an earlier call is kept and not refreshed.
                string strSql = @"if not exists(select 1 from sysobjects where name='t_zt_vip_acc_sum_temp' and type='U')
                                begin
                                    select * into t_zt_vip_acc_sum_temp from t_zt_vip_acc_sum
                                end";
                DBHelper.GetData(strSql);
                // MAX returns one row per vip_no even when a member has several summary rows, and
                // isnull treats NULL counters as 0.
                strSql = @"select vip_no,max(isnull(sum_salenum,0)) as sum_salenum,max(isnull(sum_surplusnum,0)) as sum_surplusnum 
                             from t_zt_vip_acc_sum where sum_salenum <> 0 or sum_surplusnum <> 0 group by vip_no ";
                return DBHelper.GetData(strSql); ;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // When either statement fails, callers get null rather than an empty table.
                return null;
            }
        }
        /// <summary>
        /// 更新会员账号汇总
        /// </summary>
        internal bool SetVipAccSumInfoCrypt(List<t_zt_vip_accsum> accList)
        {
            IDbTransaction dbTrans = DBHelper.BeginSQLTrans();
            IDbConnection dbConn = dbTrans.Connection;
            try
            {
                // For each member, both counters are set to 0 and acc_sum and surplus_num are
                // replaced with the model's values, sent as strings.
                string strSql = @" update t_zt_vip_acc_sum 
                                set sum_salenum = 0,sum_surplusnum = 0,acc_sum = @acc_sum,surplus_num = @surplus_num
                                where vip_no = @vip_no";
                foreach (t_zt_vip_accsum model in accList)
                {
                    try
                    {
                        DBHelper.ExecuteSql(strSql
                            , new SqlParameter[]{
                                new SqlParameter("@vip_no", SISString.TryStr(model.vip_no))
                              , new SqlParameter("@acc_sum", SISString.TryStr(model.acc_sum))
                              , new SqlParameter("@surplus_num", SISString.TryStr(model.surplus_num))}
                            , dbTrans);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                // Commit happens only after every row is updated; any exception rolls back the
                // whole list, so no partial set is applied.
                dbTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                dbTrans.Rollback();
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                // The connection is taken from the transaction before the try block, so it can be
                // closed here after either commit or rollback.
                if (dbConn != null && dbConn.State != ConnectionState.Closed)
                {
                    dbConn.Close();
                }
            }
        }

        /// <summary>
        /// 获取会员累计积分
        /// </summary>
        internal decimal GetVipAccIntegral(string vipNo, string colum)
        {
            // A column name cannot be a parameter, so it is inserted as an identifier quoted by
            // SqlCommandBuilder: "acc_sum" becomes [acc_sum].
            string strSql = string.Format(@"select {0} from t_zt_vip_acc_sum where vip_no = @vip_no ", new SqlCommandBuilder().QuoteIdentifier(colum));
            object oj = new SugarDbContext().Db.Ado.GetScalar(strSql,
                new SqlSugar.SugarParameter("@vip_no", vipNo ?? string.Empty));
            // The stored text goes through GFunc.StrDeccrypt2020 before it becomes a decimal; no
            // row or a NULL value gives 0.
            if (oj != null && oj != DBNull.Value) return SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(oj)));
            return 0.00M;
        }
    }
  }
