/*
 * Reads and writes settings, point rules, menu hit counters and lookup lists for the membership
 * module, all as static calls through DBHelper against SQL Server. Settings live in two key/value
 * tables, t_zt_vip_system per member type and t_sys_system per variable or per branch, and each is
 * written with an "if not exists insert else update" batch. Several readers first test that a
 * stored procedure or rule row exists and otherwise return an empty DataTable with fixed columns,
 * so callers can bind without a null check. The class holds no fields, so calls share no state and
 * can run in any order. Only SaveVipItemClsJF groups its statements in a transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace PubVIP
{
    public static class GCommonDal
    {
        /// <summary>
        /// 取系统参数 控制会员表参数表中
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="varId"></param>
        /// <returns></returns> 
        public static string GetSysParm(string vipType, string varId)
        {
            StringBuilder SQL = new StringBuilder();
            // ltrim/rtrim strip spaces from the stored value, and top 1 picks a single row if the
            // key pair is duplicated.
            SQL.Append("select top 1 ltrim(rtrim(vip_sys_value)) from t_zt_vip_system where vip_typeno=@vip_typeno and vip_sys_id =@vip_sys_id ");
            // Null arguments are sent as empty strings rather than SQL NULL, so the query always
            // has both parameters.
            SqlParameter[] parameters = { new SqlParameter("@vip_typeno", vipType ?? ""), new SqlParameter("@vip_sys_id", varId ?? "") };
            object result = DBHelper.GetSingle(SQL.ToString(), parameters);
            // No matching row gives "" rather than null, so callers cannot tell a missing setting
            // from one stored as blank.
            if (result != null)
            {
                return result.ToString();
            }
            return "";
        }
        /// <summary>
        /// 写系统参数 控制会员表参数表中
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="varId"></param>
        /// <param name="varName"></param>
        /// <param name="varValue"></param>
        /// <returns></returns> 
        public static bool SetSysParm(string vipType, string varId, string varName, string varValue)
        {
            try
            {
                // The declared sizes of 10, 20, 50 and 80 characters are meant to match the
                // columns of t_zt_vip_system; the values are assigned separately below.
                SqlParameter[] parameters = {
                    new SqlParameter("@vip_typeno", SqlDbType.VarChar,10),
                    new SqlParameter("@vip_sys_id", SqlDbType.VarChar,20),
                    new SqlParameter("@vip_sys_name", SqlDbType.VarChar,50),
                    new SqlParameter("@vip_sys_value", SqlDbType.VarChar,80)};

                parameters[0].Value = vipType;
                parameters[1].Value = varId;
                parameters[2].Value = varName;
                parameters[3].Value = varValue;
                // Upsert on the (vip_typeno, vip_sys_id) pair: a new row also gets vip_is_changed
                // '是' and vip_sys_verflag '1', while an existing row only has its value replaced,
                // so vip_sys_name stays as it was first written.
                string SQL = @"if not exists(select vip_sys_id from t_zt_vip_system where vip_typeno=@vip_typeno and vip_sys_id = @vip_sys_id)
                                  begin
                                        Insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_name,vip_sys_value,vip_is_changed,vip_sys_verflag)
                                        values(@vip_typeno,@vip_sys_id,@vip_sys_name,@vip_sys_value,'是','1')
                                  end
                                  else
                                  begin
                                        update t_zt_vip_system set vip_sys_value = @vip_sys_value where vip_typeno=@vip_typeno and vip_sys_id = @vip_sys_id
                                  end";

                // The result is true when DBHelper.ExecuteSql reports more than zero; the insert
                // branch adds one row, and the update branch runs only after the existence test
                // found a match.
                return (DBHelper.ExecuteSql(SQL, parameters) > 0);
            }
            catch (Exception e)
            {
                // Errors go back to the caller unchanged; nothing is logged here.
                throw e;
            }
        }
        /// <summary>
        /// 取系统参数-不控制会员表参数表中
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="varId"></param>
        /// <returns></returns> 
        public static string GetLocalSysValue(string branchNo, string varId)
        {
            StringBuilder SQL = new StringBuilder();
            string ret = "";
            // 增加判断
            if (DBHelper.DbObjectExists("pr_pub_zt_getsystem", "P"))
            {
                SQL.Append("pr_pub_zt_getsystem ");
                SqlParameter[] parameters = { new SqlParameter("@branch_no", branchNo), new SqlParameter("@sys_data", varId) };
                // The command text is only the procedure name, and the call passes true as the
                // third argument, where the plain SQL queries in this class pass false.
                DataTable dt_Data = DBHelper.GetData(SQL.ToString(), parameters, true);
                if (dt_Data != null && dt_Data.Rows.Count > 0)
                {
                    // Only the first column of the first row is used, converted by
                    // SISString.TryStr; an empty or null table leaves the result "".
                    ret = SISString.TryStr(dt_Data.Rows[0][0]);
                }
            }
            return ret;
        }
        /// <summary>
        /// 写系统参数
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="varId"></param>
        /// <param name="value"></param>
        /// <returns></returns> 
        public static bool SetLocalSysValue(string branchNo, string varId, string value)
        {
            try
            {
                string SQL = string.Empty;
                SqlParameter[] parameters;
                // 增加判断
                string sqlb = "select 1 from syscolumns where id = OBJECT_ID('t_sys_system') and name = 'branch_no'";
                object oi = DBHelper.GetSingle(sqlb);
                if (oi != null)
                {
                    // Per-branch upsert keyed on (sys_var_id, branch_no); sys_var_name is written
                    // blank on insert and never updated.
                    SQL = @"if not exists(select sys_Var_id from t_sys_system where sys_var_id =@var_id and branch_no = @branch_no)
                            begin
                                insert into t_sys_system (sys_var_id , sys_var_name, sys_var_value,branch_no)
                                                    values(@var_id,'',@var_value,@branch_no)
                            end
                            else
                            begin
                                update t_sys_system set sys_var_value=@var_value
	                            where sys_var_id = @var_id and branch_no = @branch_no
                            end";
                    parameters = new SqlParameter[] { new SqlParameter("@var_id", varId ?? ""), new SqlParameter("@var_value", value ?? ""), new SqlParameter("@branch_no", branchNo ?? "") };
                }
                else
                {
                    // Upsert keyed on sys_var_id alone; branchNo is not used on this path.
                    SQL = @"if not exists(select sys_Var_id from t_sys_system where sys_var_id =@var_id)
                               begin
                                    insert into t_sys_system (sys_var_id , sys_var_name, sys_var_value)
	                                   values(@var_id,'',@var_value)
                               end 
                               else
                               begin
                                    update t_sys_system set sys_var_value=@var_value
	                                    where sys_var_id = @var_id
                               end";
                    parameters = new SqlParameter[] { new SqlParameter("@var_id", varId ?? ""), new SqlParameter("@var_value", value ?? "") };
                }
                // The batch runs through GetSingle rather than ExecuteSql, and the boolean
                // reflects only whether GetSingle returned a non-null value; SetMenuInfo and
                // SetYunMenuInfo decide their result the same way.
                object result = DBHelper.GetSingle(SQL, parameters);
                if (result != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获取数据库服务器时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetServerDateTime()
        {
            DateTime result;
            try
            {
                // Style 120 formats the server clock as yyyy-mm-dd hh:mi:ss, so fractions of a
                // second are dropped before Convert.ToDateTime parses it back, e.g. 14:05:09.873
                // comes back as 14:05:09.
                object obj = DBHelper.GetSingle("Select CONVERT(varchar(100), GETDATE(), 120)");
                if (obj == null)
                {
                    // A null result, like any exception in the try block, yields
                    // default(DateTime), that is DateTime.MinValue, so callers must test for that
                    // value rather than expect an exception.
                    result = default(DateTime);
                }
                else
                {
                    result = Convert.ToDateTime(obj);
                }
            }
            catch (Exception)
            {
                result = default(DateTime);
            }
            return result;
        }

        /// <summary>
        /// 判断表列值是否存在
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <param name="value">值</param>
        /// <returns>存在true 不存在false</returns>
        public static bool IsExistContext(string tableName, string columnName, string value)
        {
            bool result = false;
            // The value is wrapped in % on both sides, making this a contains test: "ab" matches
            // "xaby". A % or _ inside value also acts as a LIKE wildcard.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@value", "%" + value + "%") };
            // tableName and columnName go into the statement text as written, so they must be
            // valid identifiers; {1} is used twice, in COUNT and in the filter.
            string SQL = string.Format("SELECT COUNT({1}) AS num FROM {0} WHERE {1} LIKE @value", tableName, columnName);
            // COUNT of a column skips NULLs, and SISString.TryInt converts the scalar; true means
            // at least one row contains the text.
            result = (SISString.TryInt(DBHelper.GetSingle(SQL, parameters)) > 0);
            return result;
        }
        /// <summary>
        /// 类型或品牌
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="typeData"></param>
        /// <returns></returns>
        public static DataTable GetItemClsOrBrand(string typeNo, string typeData)
        {
            StringBuilder SQL = new StringBuilder();
            // 增加判断
            if (DBHelper.DbObjectExists("pr_pub_zt_itemclsOrbrand", "P"))
            {
                SQL.Append("pr_pub_zt_itemclsOrbrand ");
                SqlParameter[] parameters = { new SqlParameter("@type_no", typeNo), new SqlParameter("@type_data", typeData) };
                // Called like pr_pub_zt_getsystem: the command text is only the procedure name,
                // and true is passed as the third argument.
                return DBHelper.GetData(SQL.ToString(), parameters, true);
            }
            else
            {
                DataTable dt_Ret = new DataTable();
                // 构造结构
                dt_Ret.Columns.Add("type_no", typeof(string));
                dt_Ret.Columns.Add("type_name", typeof(string));
                return dt_Ret;
            }
        }
        /// <summary>
        /// 含本积分规则的类型
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="gzType"></param>
        /// <returns></returns>
        public static DataTable GetVipTypeItemClsJF(string typeNo, string gzType)
        {
            StringBuilder SQL = new StringBuilder();
            // GetVipTypeItemCls serves as an existence test on the (member type, rule type) pair
            // before the full query runs.
            if (GetVipTypeItemCls(typeNo, gzType))
            {
                // Rows are mapped to the type_no/type_name shape used by the other pickers in this
                // class, with type_data fixed to 'itemcls'.
                SQL.Append(@" select vip_item_cls as type_no,vip_item_clsname as type_name,'itemcls' as type_data,
                            vip_amt,vip_num from t_zt_vip_jfset
                            where vip_jftype = @jftype and vip_typeno = @type_no ");
                SqlParameter[] parameters = { new SqlParameter("@type_no", typeNo), 
                                            new SqlParameter("@jftype", gzType) };
                return DBHelper.GetData(SQL.ToString(), parameters, false);
            }
            else
            {
                // With no rule rows, an empty table carrying type_no, type_name, vip_amt and
                // vip_num is returned instead of null.
                DataTable dt_Ret = new DataTable();
                // 构造结构
                dt_Ret.Columns.Add("type_no", typeof(string));
                dt_Ret.Columns.Add("type_name", typeof(string));
                dt_Ret.Columns.Add("vip_amt", typeof(decimal));
                dt_Ret.Columns.Add("vip_num", typeof(decimal));
                return dt_Ret;
            }

        }
        /// <summary>
        ///  判断商品类别积分规则是否已经存在
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="jfGzType"></param>
        /// <returns></returns>
        public static bool GetVipTypeItemCls(string vipType, string jfGzType)
        {
            StringBuilder SQL = new StringBuilder();
            // True as soon as one rule row exists for the pair, whatever its item class;
            // GetVipTypeItemClsJF and GetVipTypeJT both gate their queries on this.
            SQL.Append("select 1 from t_zt_vip_jfset where vip_typeno = @vip_typeno and vip_jftype = @vip_jftype ");
            // Null arguments become empty strings here, unlike DelVipTypeJFSet and
            // GetVipTypeJFSet, which call Trim and so throw on null.
            SqlParameter[] parameters = { new SqlParameter("@vip_typeno", vipType ?? ""), new SqlParameter("@vip_jftype", jfGzType ?? "") };
            object ret = DBHelper.GetSingle(SQL.ToString(), parameters);
            if (ret != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除积分规则设置
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="jfGzType"></param>
        /// <param name="itemCls"></param>
        /// <returns></returns>
        public static bool DelVipTypeJFSet(string vipType, string jfGzType, string itemCls)
        {
            StringBuilder SQL = new StringBuilder();
            SqlParameter[] parameters;
            // Rule types 5 to 8 are deleted as a whole set per member type, and itemCls is not
            // used; any other type deletes only the rows for the one item class.
            if (jfGzType == "5" || jfGzType == "6" || jfGzType == "7" || jfGzType == "8")
            {
                SQL.Append("delete from t_zt_vip_jfset where vip_typeno = @vip_typeno and vip_jftype = @vip_jftype ");
                // Trim is applied before binding, so vipType and jfGzType must be non-null, and
                // for the other types itemCls must be non-null too.
                parameters = new SqlParameter[] { new SqlParameter("@vip_typeno", vipType.Trim()), new SqlParameter("@vip_jftype", jfGzType.Trim()) };
            }
            else
            {
                SQL.Append("delete from t_zt_vip_jfset where vip_typeno = @vip_typeno and vip_jftype = @vip_jftype and vip_item_cls =@vip_item_cls ");
                parameters = new SqlParameter[] { new SqlParameter("@vip_typeno", vipType.Trim()), new SqlParameter("@vip_jftype", jfGzType.Trim()), new SqlParameter("@vip_item_cls", itemCls.Trim()) };
            }
            
            // The return value depends only on whether DBHelper.GetSingle yields a non-null value
            // for the delete statement.
            object ret = DBHelper.GetSingle(SQL.ToString(), parameters);
            if (ret != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  获取是否存在该会员类型商品类别积分规则
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="jfGzType"></param>
        /// <param name="itemCls"></param>
        /// <returns></returns>
        public static bool GetVipTypeJFSet(string vipType, string jfGzType, string itemCls)
        {
            StringBuilder SQL = new StringBuilder();
            // Exact match on all three keys after trimming, unlike GetVipTypeItemCls, which
            // ignores the item class; all three arguments must be non-null.
            SQL.Append(@"select 1 from t_zt_vip_jfset where vip_typeno = @vip_typeno and vip_jftype = @vip_jftype and vip_item_cls =@vip_item_cls ");
            SqlParameter[] parameters = { new SqlParameter("@vip_typeno", vipType.Trim()), new SqlParameter("@vip_jftype", jfGzType.Trim()), new SqlParameter("@vip_item_cls", itemCls.Trim()) };
            object ret = DBHelper.GetSingle(SQL.ToString(), parameters);
            if (ret != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 含本等级规则的类型(只是达标类型)
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="jtType"></param>
        /// <returns></returns>
        public static DataTable GetVipTypeJT(string typeNo, string jtType)
        {
            StringBuilder SQL = new StringBuilder();
            // The same existence test as for item-class rules is reused, with jtType in place of
            // the point rule type.
            if (GetVipTypeItemCls(typeNo, jtType))
            {
                // Each row is one band bounded by low_amt and hight_amt, carrying the vip_amt and
                // vip_num stored for it.
                SQL.Append(@" select low_amt ,hight_amt ,vip_amt ,vip_num
                                from t_zt_vip_jfset where vip_jftype = @jtjf_type and vip_typeno =  @type_no ");

                SqlParameter[] parameters ={ new SqlParameter("@jtjf_type", jtType),
                                                    new SqlParameter("@type_no", typeNo)};
                return DBHelper.GetData(SQL.ToString(), parameters,false);
            }
            else
            {
                // No rule rows gives an empty table with the four band columns typed decimal, so
                // callers can bind or loop without a null check.
                DataTable dt_Ret = new DataTable();
                // 构造结构
                dt_Ret.Columns.Add("low_amt", typeof(decimal));
                dt_Ret.Columns.Add("hight_amt", typeof(decimal));
                dt_Ret.Columns.Add("vip_amt", typeof(decimal));
                dt_Ret.Columns.Add("vip_num", typeof(decimal));
                return dt_Ret;
            }
        }

        /// <summary>
        /// 按会员类型、积分、达标类型，保存积分规则
        /// </summary>
        /// <returns></returns>
        public static bool SaveVipItemClsJF(List<t_zt_vip_jfset> listVipItem)
        {
            // Every delete and insert shares this transaction, so a failure on any row rolls back
            // all earlier rows of the batch; an empty list commits nothing and returns true.
            IDbTransaction sqlTran = DBHelper.BeginSQLTrans();
            try
            {
                string SQL = string.Empty;
                // index counts rows from 1, and only index == 1 is tested below.
                int index = 0;
                foreach (var vip in listVipItem)
                {
                    index++;
                    string strDel = string.Empty;
                    SqlParameter[] delParameters;
                    if (vip.vip_jftype == "5" || vip.vip_jftype == "6" || vip.vip_jftype == "7" || vip.vip_jftype == "8")
                    {
                        strDel = @" delete from t_zt_vip_jfset where vip_typeno = @del_typeno and vip_jftype = @del_jftype ";
                        // Trim on vip_typeno and vip_jftype, and on vip_item_cls for types outside
                        // 5 to 8, throws on null; the exception reaches the outer catch and rolls
                        // back the batch.
                        delParameters = new SqlParameter[] { new SqlParameter("@del_typeno", vip.vip_typeno.Trim()), new SqlParameter("@del_jftype", vip.vip_jftype.Trim()) };
                    }
                    else
                    {
                        strDel = @" delete from t_zt_vip_jfset where vip_typeno = @del_typeno and vip_jftype = @del_jftype and vip_item_cls = @del_item_cls";
                        delParameters = new SqlParameter[] { new SqlParameter("@del_typeno", vip.vip_typeno.Trim()), new SqlParameter("@del_jftype", vip.vip_jftype.Trim()), new SqlParameter("@del_item_cls", vip.vip_item_cls.Trim()) };
                    }
                    // The parameter named @type_name carries vip_jftype into the vip_jftype
                    // column; parameter names here do not follow the column names.
                    SQL = @"insert into t_zt_vip_jfset(vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt ,vip_num)
                                values(@type_no,@type_name,@item_cls,@item_clsname,@low_amt,@hight_amt,@vip_amt,@vip_num)";

                    try
                    {
                        // The first row of the batch always deletes the existing rules matching
                        // its key before inserting. Later rows delete for every type except 5 to 8. For
                        // types 5 to 8 the first delete removes every rule of that member type and
                        // rule type, so those later rows just add to the fresh set.
                        if (index == 1 || !(vip.vip_jftype == "5" || vip.vip_jftype == "6" || vip.vip_jftype == "7" || vip.vip_jftype == "8"))  // 数量达标，会员等级 已经全部删除
                        {
                            DBHelper.ExecuteSql(strDel, delParameters, sqlTran);
                        }
                        // Each row is inserted right after its own delete, so for types outside 5
                        // to 8 a key that appears twice in the list ends up stored once, with the
                        // later row's values.
                        DBHelper.ExecuteSql(SQL, new SqlParameter[] { new SqlParameter("@type_no", SISString.TryStr(vip.vip_typeno)),
                                                                    new SqlParameter("@type_name", SISString.TryStr(vip.vip_jftype)),
                                                                    new SqlParameter("@item_cls", SISString.TryStr(vip.vip_item_cls)),
                                                                    new SqlParameter("@item_clsname", SISString.TryStr(vip.vip_item_clsname)),
                                                                    new SqlParameter("@low_amt", SISString.TryDec(vip.low_amt)),
                                                                    new SqlParameter("@hight_amt", SISString.TryDec(vip.hight_amt)),
                                                                    new SqlParameter("@vip_amt", SISString.TryDec(vip.vip_amt)),
                                                                    new SqlParameter("@vip_num", SISString.TryDec(vip.vip_num)),
                                                                }, sqlTran);
                    }
                    catch (Exception ex)
                    {
                        // Rethrowing hands the failure to the outer catch, which does the
                        // rollback.
                        throw ex;
                    }
                }

                sqlTran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the transaction is rolled back, the message is shown with MsgBox, the
                // error is logged, and false is returned instead of an exception.
                sqlTran.Rollback();
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                // The transaction's connection is closed here after commit or rollback alike; the
                // check skips a connection that is null or already closed.
                if ((sqlTran.Connection != null) && (sqlTran.Connection.State != System.Data.ConnectionState.Closed))
                {
                    sqlTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 获取会员类型
        /// </summary>
        /// <param name="typeNo">06或06002</param>
        /// <returns></returns>
        public static DataTable GetVipTypeCode(string typeNo)
        {
            StringBuilder SQL = new StringBuilder();
            // typeNo is used as a LIKE pattern as given, so callers supply their own wildcards;
            // without them it acts as an exact match.
            SQL.Append(@" select type_no,type_name,'viptype' as type_data
                            from t_zt_vip_type
                            where type_no like @type_no ");

            SqlParameter[] parameters ={  new SqlParameter("@type_no", typeNo)};

            return DBHelper.GetData(SQL.ToString(), parameters, false); ;
        }


        /// <summary>
        /// 获取商品信息视图
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public static DataTable GetItemInfo(string itemNo)
        {
            StringBuilder SQL = new StringBuilder();
            // Exact lookup on the item view; itemNo is trimmed, so it must not be null.
            SQL.Append(@" select * from v_ztbd_item_info where item_no = @item_no");
            SqlParameter[] parameters ={  new SqlParameter("@item_no", itemNo.Trim())};
            return DBHelper.GetData(SQL.ToString(), parameters, false);
        }
        /// <summary>
        /// 获取商品信息视图-模糊查询
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataTable GetItemInfoVague(string data)
        {
            StringBuilder SQL = new StringBuilder();
            SQL.Append(@" select * from v_ztbd_item_info 
                             where item_no like @data or item_subno like @data  or item_name like @data or item_rem like @data");
            // One contains pattern is tested against code, sub-code, name and remark, so a row
            // matching any of them is returned; an empty data gives %% and returns every row with
            // a non-null value in one of those columns.
            SqlParameter[] parameters ={  new SqlParameter("@data", "%" + data.Trim() + "%")};

            return DBHelper.GetData(SQL.ToString(), parameters, false);
        }
        /// <summary>
        /// 会员积分支付方式
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="payway"></param>
        /// <returns></returns>
        public static DataTable GetPaymentJF(string vipType, string payway)
        {
            // A payway of "%" is treated like an empty one, meaning all pay ways for the member
            // type.
            if (payway == "%")
            {
                payway = string.Empty;
            }
            // Empty payway selects like with the pattern "_paywayintegral_%", otherwise = with the
            // prefix plus the code. The prefix is 16 characters, so substring from position 17
            // returns the code, e.g. "_paywayintegral_05" gives pay_way "05".
            string SQL = string.Format(@"select ltrim(rtrim(substring(vip_sys_id,17,20))) as pay_way,vip_sys_name as pay_name, ltrim(rtrim(vip_sys_value)) as is_integral from t_zt_vip_system where vip_typeno=@vip_typeno and vip_sys_id {0} @vip_sys_id ", string.IsNullOrEmpty(payway) ? "like" : "=");
            SqlParameter[] parameters = { new SqlParameter("@vip_typeno", vipType ?? ""),
                                          new SqlParameter("@vip_sys_id", "_paywayintegral_" + (string.IsNullOrEmpty(payway) ? "%" : payway)) };
            return DBHelper.GetData(SQL, parameters, false);
        }
        public static bool SetMenuInfo(string menuId, string menuName)
        {
            try
            {
                // Hit counter keyed on menu_id: the first call inserts hit_count 1 and each later
                // call adds 1, so menu_name is stored only on the first insert.
                string SQL = @"if not exists(select 1 from t_zt_vip_hitcnt where menu_id =@menu_id)
                            begin
                                insert into t_zt_vip_hitcnt (menu_id , menu_name, hit_count)
                                                    values(@menu_id,@menu_name,1)
                            end
                            else
                            begin
                                update t_zt_vip_hitcnt set hit_count = hit_count + 1
	                            where menu_id = @menu_id
                            end";
                SqlParameter[] parameters = { new SqlParameter("@menu_id", menuId ?? ""), new SqlParameter("@menu_name", menuName ?? "") };
                object result = DBHelper.GetSingle(SQL, parameters);
                if (result != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Failures are logged and then rethrown, so the caller still sees the exception.
                LogWriter.WriteErrLog(e);
                throw e;
            }
        }
        /// <summary>
        /// 记录pub_vip.dll使用统计
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public static bool SetYunMenuInfo(string menuId, string menuName)
        {
            try
            {
                // Same counter logic as SetMenuInfo, but kept in t_sys_menu_hitcnt instead of
                // t_zt_vip_hitcnt.
                string SQL = @"if not exists(select 1 from t_sys_menu_hitcnt where menu_id =@menu_id)
                            begin
                                insert into t_sys_menu_hitcnt (menu_id , menu_name, hit_count)
                                                    values(@menu_id,@menu_name,1)
                            end
                            else
                            begin
                                update t_sys_menu_hitcnt set hit_count = hit_count + 1
	                            where menu_id = @menu_id
                            end";
                SqlParameter[] parameters = { new SqlParameter("@menu_id", menuId ?? ""), new SqlParameter("@menu_name", menuName ?? "") };
                object result = DBHelper.GetSingle(SQL, parameters);
                if (result != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                throw e;
            }
        }
        public static DataTable GetMenuDeskInfo()
        {
            // Most-used menus come first, ties are ordered by menu_id, and menu '9710' is left out
            // of the result.
            string SQL = "select * from t_zt_vip_hitcnt where menu_id <> '9710' order by hit_count desc,menu_id asc";
            return DBHelper.GetData(SQL);
        }

        public static DataTable GetSysOperator(string branch)
        {
            // Cashiers are mapped to type_no/type_name like the other pickers; branch_no 'ALL' is
            // labelled 所有机构, and any other branch gets its name from t_bd_branch_info.
            string SQL = "select cashier_id as type_no,cashier_name as type_name,branch_no,(case branch_no when 'ALL' then '所有机构' else (select branch_name from t_bd_branch_info where branch_no = t_rm_cashier.branch_no) end) as 机构名称 from t_rm_cashier ";
            // A branch of "%", null, empty or whitespace returns every cashier; any other value
            // matches branch_no exactly, so cashiers stored under 'ALL' are not included in a
            // branch filter.
            if (branch == "%")
            {
                branch = "";
            }
            if (!string.IsNullOrWhiteSpace(branch))
            {
                // The WHERE clause has to precede ORDER BY, which is why each path appends the
                // sort on its own.
                SQL += " where branch_no = @branch_no";
                SQL += " order by cashier_id ASC";
                return DBHelper.GetData(SQL, new SqlParameter[] { new SqlParameter("@branch_no", branch) }, false);
            }
            SQL += " order by cashier_id ASC";
            return DBHelper.GetData(SQL);
        }
    }
}
