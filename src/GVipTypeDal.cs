/*
 * Reads and writes member-type records in t_zt_vip_type, plus the member table t_zt_vip_info and
 * the t_rm_vip_type table, through the shared DBHelper. Lookups build parameterized SELECTs and
 * either return the DataTable, map rows to t_zt_vip_type entities, or turn "at least one row came
 * back" into a bool. Writers open a transaction with DBHelper.BeginSQLTrans, run their statements
 * on it, commit, and in finally close the transaction's connection if it is still open. The batch
 * writers roll back, show the message, log and return false on error, while the single-statement
 * writers show the message and rethrow. Column names chosen by callers are bracketed by
 * QuoteColumn before being spliced into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// Holds no fields; each method gets its own query result or transaction from DBHelper, so
    /// nothing carries over between calls.
    /// </summary>
    public class GVipTypeDal
    {
        /// <summary>
        /// 获取会员类型状态
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool GetVipType(string value)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select 1 from t_zt_vip_info where type_no = @type_no");
            // This lookup reads t_zt_vip_info, not the type table, so true means at least one
            // member record carries this type code; no rows or a null table give false. A null
            // argument is sent as an empty string so @type_no always has a value.
            DataTable dt = DBHelper.GetData(strSql.ToString(), new SqlParameter[] {
                         new SqlParameter("@type_no", (object)value ?? string.Empty)
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查是否有该会员类型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetVipTypeCheck(string data)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select 1 from t_zt_vip_type where type_no = @type_no");
            // Checks the type table itself: true only when a t_zt_vip_type row with this code
            // exists. A null argument is sent as an empty string, the same as in the member lookup
            // above.
            DataTable dt = DBHelper.GetData(strSql.ToString(), new SqlParameter[] {
                         new SqlParameter("@type_no", (object)data ?? string.Empty)
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取会员类型的所有数据
        /// </summary>
        /// <returns></returns>
        public List<t_zt_vip_type> GetVipTypeInfo()
        {
            // Reads every type row with no filter and no ORDER BY, so the list follows whatever
            // order the server returns.
            string strSql = @" select type_no,type_name,sell_way,discount,vipdate_discount,acc_flag,saving_flag,acc_rate,acc_pay,
                                acc_pay_amt,acc_pay_dec,limit_qty,jf_pay_limit,min_jf_amt,max_jf_amt,daymax_jf_amt,oper_id,oper_date,
                                memo,num1,num2,num3,other1,other2,other3
                              from t_zt_vip_type ";

            List<t_zt_vip_type> entityCollection = new List<t_zt_vip_type>();
            DataTable dt = DBHelper.GetData(strSql.ToString());
            // Each field goes through the SISString Try helper that matches the entity property's
            // type. The table is used here without the null check that the boolean lookups do.
            foreach (DataRow dr in dt.Rows)
            {
                t_zt_vip_type entity = new t_zt_vip_type();
                entity.type_no = SISString.TryStr(dr["type_no"]);
                entity.type_name = SISString.TryStr(dr["type_name"]);
                entity.sell_way = SISString.TryStr(dr["sell_way"]);
                entity.discount = SISString.TryDec(dr["discount"]);
                entity.vipdate_discount = SISString.TryDec(dr["vipdate_discount"]);
                entity.acc_flag = SISString.TryStr(dr["acc_flag"]);
                entity.saving_flag = SISString.TryStr(dr["saving_flag"]);
                entity.acc_rate = SISString.TryDec(dr["acc_rate"]);
                entity.acc_pay = SISString.TryStr(dr["acc_pay"]);
                entity.acc_pay_amt = SISString.TryDec(dr["acc_pay_amt"]);
                entity.acc_pay_dec = SISString.TryDec(dr["acc_pay_dec"]);
                entity.limit_qty = SISString.TryInt(dr["limit_qty"]);
                entity.jf_pay_limit = SISString.TryDec(dr["jf_pay_limit"]);
                entity.min_jf_amt = SISString.TryDec(dr["min_jf_amt"]);
                entity.max_jf_amt = SISString.TryDec(dr["max_jf_amt"]);
                entity.daymax_jf_amt = SISString.TryDec(dr["daymax_jf_amt"]);
                entity.oper_id = SISString.TryStr(dr["oper_id"]);
                entity.oper_date = SISString.TryDateTime(dr["oper_date"]);
                entity.memo = SISString.TryStr(dr["memo"]);
                entity.num1 = SISString.TryDec(dr["num1"]);
                entity.num2 = SISString.TryDec(dr["num2"]);
                entity.num3 = SISString.TryDec(dr["num3"]);
                entity.other1 = SISString.TryStr(dr["other1"]);
                entity.other2 = SISString.TryStr(dr["other2"]);
                entity.other3 = SISString.TryStr(dr["other3"]);
                entityCollection.Add(entity);
            }
            return entityCollection;
        }

        /// <summary>
        /// 获取会员类型的所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipType()
        {
            // Same column list as GetVipTypeInfo, but handed back as the raw DataTable instead of
            // being mapped to entities.
            string strSql = @" select type_no,type_name,sell_way,discount,vipdate_discount,acc_flag,saving_flag,acc_rate,acc_pay,
                                acc_pay_amt,acc_pay_dec,limit_qty,jf_pay_limit,min_jf_amt,max_jf_amt,daymax_jf_amt,oper_id,oper_date,
                                memo,num1,num2,num3,other1,other2,other3
                              from t_zt_vip_type ";
            return DBHelper.GetData(strSql.ToString());
        }

        /// <summary>
        /// 获取会员类型的所有数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipTypeAll()
        {
            // UNION ALL appends one synthetic row with type_no 'ALL' after the real types. The two
            // branches are matched by position, so adding a column to the first select list also
            // needs a matching literal, at the same position and of a compatible type, in the
            // second.
            string strSql = @" select type_no,type_name,sell_way,discount,vipdate_discount,acc_flag,saving_flag,acc_rate,acc_pay,
                                acc_pay_amt,acc_pay_dec,limit_qty,jf_pay_limit,min_jf_amt,max_jf_amt,daymax_jf_amt,oper_id,oper_date,
                                memo,num1,num2,num3,other1,other2,other3
                              from t_zt_vip_type
                              union all
                              select 'ALL' as type_no,'所有类别' as type_name,'' as sell_way,0 as discount,0 as vipdate_discount,'' as acc_flag, '' as saving_flag,
                                0.00 as acc_rate,'1' as acc_pay,0.00 as acc_pay_amt,0.00 as acc_pay_dec, 999999 as limit_qty,
                                0.00 as jf_pay_limit,0.00 as min_jf_amt,0.00 as max_jf_amt,0.00 as daymax_jf_amt,'' as oper_id,'' as oper_date,
                                '' as memo,0 as num1, 0 as num2,0 as num3,'' as other1,'' as other2,'' as other3";
            return DBHelper.GetData(strSql.ToString());
        }

        /// <summary>
        /// 修改或增加会员类型
        /// </summary>
        /// <param name="listEntityCollection"></param>
        /// <returns></returns>
        public bool InsOrUpdVipType(List<t_zt_vip_type> listEntityCollection)
        {
            // All entities share this one transaction: either every upsert commits, or the first
            // failure rolls back all of them. An empty list commits nothing and still returns
            // true.
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            string insOrUpdSQL = string.Empty;
            try
            {
                insOrUpdSQL = "";
                foreach (t_zt_vip_type vipType in listEntityCollection)
                {
                    // The IF NOT EXISTS / ELSE batch decides per row on the server: a new type_no
                    // is inserted, and an existing one has every listed column overwritten. num1
                    // to num3 and other1 to other3 appear in neither branch, so inserts don't set
                    // them and updates keep their stored values.
                    insOrUpdSQL = @" if not exists(select 1 from t_zt_vip_type where type_no = @type_no)
                                begin
                                    insert into t_zt_vip_type(type_no,type_name,sell_way,discount,vipdate_discount,acc_flag,saving_flag,
                                    acc_rate,acc_pay,acc_pay_amt,acc_pay_dec,limit_qty,jf_pay_limit,min_jf_amt,max_jf_amt,daymax_jf_amt,
                                    oper_id,oper_date,memo)
                                    values(@type_no,@type_name,@sell_way,@discount,@vipdate_discount,@acc_flag,@saving_flag,@acc_rate,@acc_pay,
                                    @acc_pay_amt,@acc_pay_dec,@limit_qty,@jf_pay_limit,@min_jf_amt,@max_jf_amt,@daymax_jf_amt,@oper_id,@oper_date,
                                    @memo)
                                end
                                else
                                begin
                                    update t_zt_vip_type set type_name = @type_name,
                                                sell_way = @sell_way,
                                                discount = @discount,
                                                vipdate_discount = @vipdate_discount,
                                                acc_flag = @acc_flag,
                                                saving_flag = @saving_flag,
                                                acc_rate = @acc_rate,
                                                acc_pay = @acc_pay,
                                                acc_pay_amt = @acc_pay_amt,
                                                acc_pay_dec = @acc_pay_dec,
                                                limit_qty = @limit_qty,
                                                jf_pay_limit = @jf_pay_limit,
                                                min_jf_amt = @min_jf_amt,
                                                max_jf_amt = @max_jf_amt,
                                                daymax_jf_amt = @daymax_jf_amt,
                                                oper_id = @oper_id,
                                                oper_date = @oper_date,
                                                memo = @memo
                                    where type_no = @type_no
                               end";

                    try
                    {
                        DBHelper.ExecuteSql(insOrUpdSQL, new SqlParameter[] {
                    new SqlParameter("@type_no",SISString.TryStr(vipType.type_no)),
                    new SqlParameter("@type_name",SISString.TryStr(vipType.type_name)),
                    new SqlParameter("@sell_way",SISString.TryStr(vipType.sell_way)),
                    new SqlParameter("@discount",SISString.TryDec(vipType.discount)),
                    new SqlParameter("@vipdate_discount",SISString.TryDec(vipType.vipdate_discount)),
                    new SqlParameter("@acc_flag",SISString.TryStr(vipType.acc_flag)),
                    new SqlParameter("@saving_flag",SISString.TryStr(vipType.saving_flag)),
                    new SqlParameter("@acc_rate",SISString.TryDec(vipType.acc_rate)),
                    new SqlParameter("@acc_pay",SISString.TryDec(vipType.acc_pay)),
                    new SqlParameter("@acc_pay_amt",SISString.TryDec(vipType.acc_pay_amt)),
                    new SqlParameter("@acc_pay_dec",SISString.TryDec(vipType.acc_pay_dec)),
                    new SqlParameter("@limit_qty",SISString.TryInt(vipType.limit_qty)),
                    new SqlParameter("@jf_pay_limit",SISString.TryDec(vipType.jf_pay_limit)),
                    new SqlParameter("@min_jf_amt",SISString.TryDec(vipType.min_jf_amt)),
                    new SqlParameter("@max_jf_amt",SISString.TryDec(vipType.max_jf_amt)),
                    new SqlParameter("@daymax_jf_amt",SISString.TryDec(vipType.daymax_jf_amt)),
                    new SqlParameter("@oper_id",SISString.TryStr(vipType.oper_id)),
                    new SqlParameter("@oper_date",SISString.TryDateTime(vipType.oper_date)),
                    new SqlParameter("@memo",SISString.TryStr(vipType.memo))
                }, tran);
                    }
                    catch (Exception ex)
                    {
                        // Hands the error to the outer catch, which does the rollback.
                        throw ex;
                    }
                }
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes every row written so far in this batch, then shows and logs the error;
                // the caller sees false instead of an exception.
                tran.Rollback();
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                // The connection belongs to the transaction, so it is closed here after commit,
                // rollback or exception alike; a connection that is already closed is left alone.
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 删除VIP类型 根据类型代码
        /// </summary>
        /// <param name="typeNo"></param>
        /// <returns></returns>
        public bool DelVipType(string typeNo)
        {
            // Deletes in its own transaction. The code is trimmed first, so " A01 " deletes type
            // A01, and a null typeNo throws inside the try.
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            try
            {
                string sSQL = " delete from t_zt_vip_type where type_no = @type_no";
                DBHelper.ExecuteSql(sSQL, new SqlParameter[] {
                    new SqlParameter("@type_no", typeNo.Trim())
                }, tran);
                // Commit and a true result also happen when no row had that code.
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The message is shown and the exception is then rethrown, so callers get the
                // exception, not false.
                MsgBox.Show("删除数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 类型代码是否允许积分
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetVipSavCheck(string column, string data)
        {
            StringBuilder strSql = new StringBuilder();
            // A column name can't be a parameter, so the caller's column is bracketed by
            // QuoteColumn and concatenated, while the type code stays a parameter. For example,
            // "saving_flag" gives "... and [saving_flag] = '1'", which is true only when that
            // column holds the text '1' for the type.
            string s = "select 1 from t_zt_vip_type where type_no = @type_no and " + QuoteColumn(column) + @" = '1' ";
            strSql.Append(s);
            DataTable dt = DBHelper.GetData(strSql.ToString(), new SqlParameter[] {
                         new SqlParameter("@type_no", (object)data ?? string.Empty)
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 允许积分或累计
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetVipAccOrSavCheck(string column, string data)
        {
            StringBuilder strSql = new StringBuilder();
            // Same flag test but keyed by member number: the member's record is joined to its
            // type, so the result is true only when the vip_no exists and its type has the column
            // set to '1'.
            string s = @"select 1 from t_zt_vip_type t inner join t_zt_vip_info v on  t.type_no = v.type_no
                            where v.vip_no = @vip_no and t." + QuoteColumn(column) + @" = '1' ";
            strSql.Append(s);
            DataTable dt = DBHelper.GetData(strSql.ToString(), new SqlParameter[] {
                         new SqlParameter("@vip_no", (object)data ?? string.Empty)
            });
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取类型字段显示内容
        /// </summary>
        /// <param name="column">字段名</param>
        /// <param name="data">类型代码</param>
        /// <returns></returns>
        public string GetVipTypeColumnData(string column, string data)
        {
            string value = string.Empty;
            StringBuilder strSql = new StringBuilder();
            // {0} fills both the expression and the alias. QuoteColumn("memo") produces "select
            // convert(varchar(50),[memo]) as [memo] ...", so the result column is named memo again
            // and dr[column] below finds it by the raw name. The convert turns numbers and dates
            // into text of at most 50 characters.
            string s = "select convert(varchar(50),{0}) as {0} from t_zt_vip_type where type_no = @type_no ";
            strSql.AppendFormat(s, QuoteColumn(column));
            DataTable dt = DBHelper.GetData(strSql.ToString(), new SqlParameter[] {
                         new SqlParameter("@type_no", (object)data ?? string.Empty)
            });
            if (dt == null)
            {
                return "";
            }
            // If no row matches, the value stays empty; if several rows match, the last one read
            // wins.
            foreach (DataRow dr in dt.Rows)
            {
                value = SISString.TryStr(dr[column]);
            }
            return value;
        }

        /// <summary>
        /// 字段名加方括号
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private static string QuoteColumn(string column)
        {
            // A null name is passed through unchanged, so the column slot in the callers' SQL text
            // ends up empty.
            if (column == null)
            {
                return column;
            }
            // Wraps the name in square brackets and doubles every closing bracket so the name
            // stays a single identifier: "a]b" becomes "[a]]b]" and "sav_flag" becomes
            // "[sav_flag]".
            return "[" + column.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetVipUpdate()
        {
            // isnull turns missing values into 0, so readers of update_acc, update_amt and
            // update_residualacc never get DBNull from these columns.
            string strSql = @" select type_no,type_name,sell_way,isnull(update_acc,0) update_acc,isnull(update_amt,0) update_amt,isnull(update_residualacc,0) update_residualacc from t_zt_vip_type ";
            return DBHelper.GetData(strSql.ToString());
        }

        /// <summary>
        /// 修改会员类型的配置
        /// </summary>
        /// <param name="listType"></param>
        /// <returns></returns>
        public bool SaveVipAutoUpdate(List<t_zt_vip_type> listType)
        {
            // Writes only the three auto-upgrade columns, with all rows in one transaction. A
            // type_no that has no row updates nothing and raises no error, so it doesn't stop the
            // batch.
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            string insOrUpdSQL = string.Empty;
            try
            {
                insOrUpdSQL = "";
                foreach (t_zt_vip_type vipType in listType)
                {
                    insOrUpdSQL = @" update t_zt_vip_type 
                                set update_acc = @update_acc,
                                    update_amt = @update_amt,
                                update_residualacc = @update_residualacc
                                where type_no = @type_no
                                    ";

                    try
                    {
                        DBHelper.ExecuteSql(insOrUpdSQL, new SqlParameter[] {
                    new SqlParameter("@type_no",SISString.TryStr(vipType.type_no)),
                    new SqlParameter("@update_acc",SISString.TryDec(vipType.update_acc)),
                    new SqlParameter("@update_amt",SISString.TryDec(vipType.update_amt)),
                    new SqlParameter("@update_residualacc",SISString.TryDec(vipType.update_residualacc))
                }, tran);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                // Commits only after every update has run; an empty list commits nothing and
                // returns true.
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back the updates already run, then shows and logs the error and returns
                // false.
                tran.Rollback();
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 每日自动升级调用存储过程
        /// </summary>
        /// <returns></returns>
        public bool VipAutoUpdate()
        {
            // The stored procedure is run through GetSingle and any scalar it returns is
            // discarded; true only means no exception was thrown. Errors are shown and logged, not
            // rethrown.
            string sSQL = "exec pr_zt_vip_aotoupdate";
            try
            {
                DBHelper.GetSingle(sSQL);
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }

        }

        #region 会员类型数据查询和导入

        /// <summary>
        /// 获取会员类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetSourceVipType()
        {
            // DbObjectExists with "P" checks for a stored procedure of that name. When the
            // procedure is missing, the method returns null rather than an empty table, so callers
            // must test for null.
            StringBuilder sb = new StringBuilder();
            //中台数据库获取数据
            if (DBHelper.DbObjectExists("pr_pub_getsource_viptypeimport", "P"))
            {
                sb.Append("pr_pub_getsource_viptypeimport ");
                SqlParameter[] sqlParms = new SqlParameter[] { };
                // The command text holds only the procedure name, so GetData is called with no
                // parameters and the true flag.
                return DBHelper.GetData(sb.ToString(), sqlParms, true);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 清除会员类型表
        /// </summary>
        /// <returns></returns>
        public bool DelZtVipTypeImpoetMake()
        {
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            try
            {
                // Empties every type row at once; because it runs on the transaction, it becomes
                // permanent only at Commit.
                string sSQL = " truncate table t_zt_vip_type";
                DBHelper.ExecuteSql(sSQL, tran);
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Shows the message, then rethrows, so callers get the exception rather than
                // false.
                MsgBox.Show("清除会员类别数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 修改会员类型
        /// </summary>
        /// <returns></returns>
        public bool SaveVipTypeSourceImport()
        {
            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            try
            {
                // The server-side procedure does the actual import; this method only wraps it in a
                // transaction and commits when it finishes without error.
                string insOrUpdSQL = @" exec pr_pub_zt_importviptype";
                DBHelper.ExecuteSql(insOrUpdSQL, tran);
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show("导入会员类别数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// 插入会员类型
        /// </summary>
        /// <param name="vipType"></param>
        /// <returns></returns>
        public bool InsertVipType(List<ztVipTypeRtn> vipType)
        {
            string sSQL;
            try
            {
                // A copy of t_rm_vip_type is taken into t_rm_vip_type_temp only when that table
                // doesn't exist yet. It therefore keeps the rows from the first call, and later
                // calls leave it as it is.
                sSQL = @"if not exists(select 1 from sysobjects where name='t_rm_vip_type_temp' and type='U')
                                   begin
                                       select * into t_rm_vip_type_temp from t_rm_vip_type
                                   end";
                DBHelper.ExecuteSql(sSQL);

                // The copy runs on its own, before the insert transaction begins; the truncate
                // runs inside that transaction.
            }
            catch (Exception ex)
            {
                // A failure here is logged and rethrown, so the truncate below never starts.
                LogWriter.WriteErrLog(ex);
                throw ex;

            }

            IDbTransaction tran = DBHelper.BeginSQLTrans();
            IDbConnection conn = tran.Connection;
            string insSQL = string.Empty;
            try
            {
                insSQL = "";
                // The truncate and all inserts share one transaction, so a failed insert rolls the
                // table back to the rows it had before the call.
                DBHelper.ExecuteSql("truncate table t_rm_vip_type", tran);
                foreach (ztVipTypeRtn item in vipType)
                {
                    // Each incoming type_no goes into type_id, sale_way and oper_id are fixed
                    // literals, and oper_date is the server's time from GETDATE().
                    insSQL = @" insert into t_rm_vip_type(type_id,type_name,sale_way,oper_id,oper_date) 
                                    values(@type_no,@type_name,'0','1001',GETDATE())";

                    try
                    {
                        DBHelper.ExecuteSql(insSQL, new SqlParameter[] {
                    new SqlParameter("@type_no",SISString.TryStr(item.type_no)),
                    new SqlParameter("@type_name",SISString.TryStr(item.type_name))
                }, tran);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes the truncate and the inserts together, then shows and logs the error and
                // returns false.
                tran.Rollback();
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
            }
        }
        #endregion
    }
}
