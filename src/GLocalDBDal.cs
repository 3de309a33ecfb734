/*
 * Reads and writes membership data in a local SQLite database through one SqliteHelper, which must
 * be assigned to sqlHelp before any method runs because every method dereferences it without a
 * check. The data covers system settings, points and price rules, member and member-type lookups,
 * PLUS plans and special prices, and running consumption and top-up records. Lookups build SQL,
 * mostly with bound parameters, and call GetSingle, GetData or ExecuteSql, then convert values
 * through SISString; most fall back to "", 0, false or an empty model when nothing is found. The
 * three batch writers open a transaction from the helper, commit or roll back, and close the
 * transaction's connection in finally. The month and year readers aggregate the same
 * t_zt_vip_plusconsume rows that POSSavePlusVipSale keys by year-month text, so both sides must
 * build that key the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;


//本地逻辑层
namespace PubVIP
{
    /// <summary>
    /// 本地数据访问层
    /// </summary>
    class GLocalDBDal
    {
        /// <summary>
        /// Shared context taken once when the object is created; in this class it is read only by
        /// GetVipInfoDt, for the branch mode and the current branch number.
        /// </summary>
        SpContext spCon = SpContext.GetMcContext();
        //sqliteDB
        private SqliteHelper _sqliteHelp;
        /// <summary>
        /// Plain accessor with no null check; callers set the helper here before the first query,
        /// or every method fails on _sqliteHelp.
        /// </summary>
        internal SqliteHelper sqlHelp { get => _sqliteHelp; set => _sqliteHelp = value; }

        /// <summary>
        /// 读取会员系统设置项
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="varId"></param>
        /// <returns></returns>
        internal string GetSysParm(string vipType, string varId)
        {
            // The value is trimmed on both sides in SQL, so padded stored values come back clean;
            // the type and id parameters themselves are matched exactly.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ltrim(rtrim(vip_sys_value)) from t_zt_vip_system where vip_typeno=@vip_type and vip_sys_id =@var_id ");

            object cmdObj = _sqliteHelp.GetSingle(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_type", vipType),
                new SQLiteParameter("@var_id", varId)
            });
            // When the helper returns null the method returns "", so a caller sees the same result
            // for a missing setting and for an empty one.
            if (cmdObj != null)
            {
                return cmdObj.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// 获取会员加价率
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="itemNo"></param>
        /// <param name="priceType"></param>
        /// <returns></returns>
        internal decimal GetVipJfValue(string vipType, string itemNo, string priceType)
        {
            // Only the three price types "i", "c" and "b" select a query; the same letter is also
            // bound as @price_type below, so it filters rows as well as choosing the text.
            string strSql = string.Empty;
            if(priceType == "i")
            {
                // A row applies when its type equals the member's type, is 'Y' or is empty;
                // today's local midnight lies between valid_date and end_date; and the weekday
                // flag is set. strftime('%w') gives 0 for Sunday through 6 for Saturday, so on a
                // Wednesday (3) substr reads character 4 of week, and that character must be '1'.
                strSql = @" select ifnull(new_price,0)  from t_rm_vip_jf
			    where item_no=@item_no and price_type=@price_type and  (vip_type=@vip_type or vip_type='Y' or vip_type='') 
                and (valid_date<=strftime('%Y-%m-%d 00:00:00','now','localtime') and end_date>=strftime('%Y-%m-%d 00:00:00','now','localtime')) 
                and (substr(week, strftime('%w', datetime('now','localtime'))+1, 1) = '1')  order by flow_id limit 1";
                
            }
            // Same filters as "i"; item_no is fixed by the where clause, so ordering by item_no
            // then flow_id picks the same row as ordering by flow_id alone.
            if (priceType == "c")
            {
                strSql = @" select ifnull(new_price,0)  from t_rm_vip_jf
			    where item_no = @item_no and price_type=@price_type and  (vip_type=@vip_type or vip_type='Y' or vip_type='') 
                and (valid_date<=strftime('%Y-%m-%d 00:00:00','now','localtime') and end_date>=strftime('%Y-%m-%d 00:00:00','now','localtime')) 
                and (substr(week, strftime('%w', datetime('now','localtime'))+1, 1) = '1')  order by item_no, flow_id limit 1";
                
            }
            // The query text is the same as the "i" branch; only the bound price type differs.
            if (priceType == "b")
            {
                strSql = @" select ifnull(new_price,0)  from t_rm_vip_jf
			    where item_no=@item_no and price_type=@price_type and  (vip_type=@vip_type or vip_type='Y' or vip_type='') 
                and (valid_date<=strftime('%Y-%m-%d 00:00:00','now','localtime') and end_date>=strftime('%Y-%m-%d 00:00:00','now','localtime')) 
                and (substr(week, strftime('%w', datetime('now','localtime'))+1, 1) = '1')  order by flow_id limit 1";
                
            }
            
            // Parameter names are matched by name, so their order in this array does not matter.
            SQLiteParameter[] sqlParas_1 = new SQLiteParameter[]
            {
                new SQLiteParameter("@vip_type", vipType),
                new SQLiteParameter("@item_no", itemNo),
                new SQLiteParameter("@price_type",priceType)
            };
            object obj = _sqliteHelp.GetSingle(strSql, sqlParas_1);

            // The scalar goes straight to SISString.TryDec without the null test used elsewhere,
            // so the value returned when no rule matches is whatever TryDec gives for that input.
            return SISString.TryDec(obj);
        }

        /// <summary>
        /// 获取会员积分规则
        /// </summary>
        /// <param name="vip_type"></param>
        /// <param name="jf_type"></param>
        /// <param name="item_clsno"></param>
        /// <returns></returns>
        internal DataTable GetVipSet(string vip_type, string jf_type, string item_clsno)
        {
            // Returns every points rule for one member type, points type and item class;
            // vip_typeno is trimmed in SQL so padded stored codes still match an unpadded
            // argument.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt,vip_num,memo ");
            strSql.Append(" FROM t_zt_vip_jfset ");
            string strWhr = @" where LTRIM(RTRIM(vip_typeno))=@vip_type and vip_jftype = @jf_type and vip_item_cls =@item_clsno ";
            SQLiteParameter[] sqlParas = new SQLiteParameter[] {
                new SQLiteParameter("@vip_type",vip_type),
                new SQLiteParameter("@jf_type",jf_type),
                new SQLiteParameter("@item_clsno",item_clsno)
            };

            // strWhr is a non-empty literal, so this branch is always taken and the method never
            // reaches the null return.
            if (strWhr.Length > 0)
            {
                strSql.Append(strWhr);
                return _sqliteHelp.GetData(strSql.ToString(), sqlParas);
            }
            else
                return null;
        }

        /// <summary>
        /// 获取会员积分规则
        /// </summary>
        /// <param name="vip_type"></param>
        /// <param name="js_type"></param>
        /// <param name="amt"></param>
        /// <returns></returns>
        internal DataTable GetVipSet(string vip_type, string js_type, decimal amt)
        {
            // Finds amount tiers whose low_amt is strictly below amt, highest lower bound first,
            // so the first row is the best tier for the amount. With tiers at 0, 100 and 500 and
            // amt 300, rows come back as 100 then 0; with amt exactly 100 only the 0 tier matches.
            // hight_amt is only used for ordering, not filtered.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select vip_typeno,vip_jftype,vip_item_cls,vip_item_clsname,low_amt,hight_amt,vip_amt,vip_num ");
            strSql.Append(" FROM t_zt_vip_jfset ");
            // The points type arrives as js_type but is bound under the name @jf_type.
            string strWhr = @" where low_amt< @amt and LTRIM(RTRIM(vip_typeno))=@vip_type and vip_jftype = @jf_type order by low_amt Desc,hight_amt Desc";
            SQLiteParameter[] sqlParas = new SQLiteParameter[] {
                new SQLiteParameter("@amt", amt),
                new SQLiteParameter("@vip_type",vip_type),
                new SQLiteParameter("@jf_type",js_type)
            };

            // As in the other overload, strWhr is never empty, so the query always runs.
            if (strWhr.Length > 0)
            {
                strSql.Append(strWhr);
                return _sqliteHelp.GetData(strSql.ToString(), sqlParas);
            }
            else
                return null;
        }

        /// <summary>
        /// 新增积分流水
        /// </summary>
        /// <param name="modelInterface"></param>
        /// <returns></returns>
        internal int Insert(t_zt_vip_acc_flow modelInterface)
        {
            // The as-cast is to the same type, so entity is the argument itself; the result is
            // whatever ExecuteSql returns for the single insert.
            t_zt_vip_acc_flow entity = modelInterface as t_zt_vip_acc_flow;
            return _sqliteHelp.ExecuteSql(GetInsertSql(), GetModelParamete(entity));
        }
        /// <summary>
        /// Twelve columns and twelve named parameters; they are bound by name, but each name must
        /// also appear in the array built by GetModelParamete.
        /// </summary>
        private string GetInsertSql()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into t_zt_vip_acc_flow(vip_no,branch_no,flow_no,oper_type,acc_num,old_accnum,new_accnum,oper_id,oper_date,memo,branchNo,sale_amt");
            strSql.Append(") values (");
            strSql.Append("@vip_no,@branch_no,@flow_no,@oper_type,@acc_num,@old_accnum,@new_accnum,@oper_id,@oper_date,@memo,@branchNo,@sale_amt");
            strSql.Append(") ");
            return strSql.ToString();
        }
        private SQLiteParameter[] GetModelParamete(t_zt_vip_acc_flow entity)
        {
            t_zt_vip_acc_flow model = entity as t_zt_vip_acc_flow;
            // Values are assigned below by array index, so adding or reordering a parameter here
            // means shifting every index that follows.
            SQLiteParameter[] parameter = new SQLiteParameter[] {					        
					        new SQLiteParameter("@vip_no", DbType.String),
                            new SQLiteParameter("@branch_no", DbType.String),
                            new SQLiteParameter("@flow_no", DbType.String),
                            new SQLiteParameter("@oper_type", DbType.String),
                            new SQLiteParameter("@acc_num", DbType.Decimal),
                            new SQLiteParameter("@old_accnum", DbType.Decimal),
                            new SQLiteParameter("@new_accnum", DbType.Decimal),
                            new SQLiteParameter("@oper_id", DbType.String),
                            new SQLiteParameter("@oper_date", DbType.DateTime),
                            new SQLiteParameter("@memo", DbType.String),
                            new SQLiteParameter("@branchNo", DbType.String),
                            new SQLiteParameter("@sale_amt", DbType.Decimal)
                            };
            // Each reference-type field that is null is written as DBNull, so the column is stored
            // as SQL NULL instead of the bind failing.
            if (model.vip_no == null)
                parameter[0].Value = DBNull.Value;
            else
                parameter[0].Value = model.vip_no;

            if (model.branch_no == null)
                parameter[1].Value = DBNull.Value;
            else
                parameter[1].Value = model.branch_no;

            if (model.flow_no == null)
                parameter[2].Value = DBNull.Value;
            else
                parameter[2].Value = model.flow_no;

            if (model.oper_type == null)
                parameter[3].Value = DBNull.Value;
            else
                parameter[3].Value = model.oper_type;

            // The three point amounts are assigned without a null test, unlike the text fields
            // around them.
            parameter[4].Value = model.acc_num;

            parameter[5].Value = model.old_accnum;

            parameter[6].Value = model.new_accnum;

            if (model.oper_id == null)
                parameter[7].Value = DBNull.Value;
            else
                parameter[7].Value = model.oper_id;

            // oper_date is nullable; when set it is stored as text with millisecond precision, for
            // example 14:05:09.042 after the date part, even though the parameter is declared as
            // DateTime.
            if (model.oper_date == null)
                parameter[8].Value = DBNull.Value;
            else
                parameter[8].Value = model.oper_date.Value.ToString("yyyy-MM-dd HH:mm:ss.fff");

            if (model.memo == null)
                parameter[9].Value = DBNull.Value;
            else
                parameter[9].Value = model.memo;

            if (model.branchNo == null)
                parameter[10].Value = DBNull.Value;
            else
                parameter[10].Value = model.branchNo;

            // Sale amount, like the point amounts, is bound directly with no null handling.
            parameter[11].Value = model.sale_amt;

            return parameter;
        }

        /// <summary>
        /// 更新会员信息
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="branchNo"></param>
        /// <param name="totalPoints"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        internal int Update(string cardID, string branchNo, decimal totalPoints, decimal saleAmt)
        {
            // Adds the earned points to both the cumulative total and the remaining balance, adds
            // one to the sale count and adds the sale amount; ifnull makes NULL counters count as
            // 0, so sum_salenum NULL plus 12.5 points gives 12.5. Only an existing row for that
            // card and branch is touched; when none exists no row changes and nothing is inserted.
            string upSQL = @"update t_zt_vip_acc_sum 
				                set sum_salenum = ifnull(sum_salenum,0) + @totalPoints,
					             sale_qty = ifnull(sale_qty,0) + 1,
					             sum_surplusnum = ifnull(sum_surplusnum,0) + @totalPoints,
                                 sale_sumamt = ifnull(sale_sumamt,0) + @sale_amt
				                  where vip_no = @cardid and branch_no = @branch_no";

            // Branch and card are matched exactly; neither is trimmed here.
            SQLiteParameter[] parameter = new SQLiteParameter[] { 
                    new SQLiteParameter("@cardid", cardID),
                                new SQLiteParameter("@branch_no", branchNo),
                                new SQLiteParameter("@totalPoints",totalPoints),
                                new SQLiteParameter("@sale_amt", saleAmt) };
            // Returns the helper's result for the update, which the caller can use to see whether
            // a summary row was there.
            return _sqliteHelp.ExecuteSql(upSQL, parameter);            
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal t_zt_vip_info GetVipInfoMod(string value)
        {
            // Matching uses like on the trimmed value with no wildcard added, so it behaves as an
            // exact match unless the caller passes % or _ itself; SQLite's like ignores ASCII
            // case. limit 1 keeps at most one member.
            string vipSql = @" select vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo
                            from t_zt_vip_info where vip_no like @value limit 1";
            // Created before the query, so when no member matches the caller gets this empty model
            // rather than null.
            t_zt_vip_info vipInfo = new t_zt_vip_info();
            //优先查找本地缓存的会员信息
            DataTable dtVipInfo = _sqliteHelp.GetData(vipSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@value", value.Trim())
            });

            // Runs at most once because of limit 1.
            foreach (DataRow dr in dtVipInfo.Rows)
            {
                vipInfo.vip_no = SISString.TryStr(dr["vip_no"]);
                vipInfo.card_flowno = SISString.TryStr(dr["card_flowno"]);
                vipInfo.vip_name = SISString.TryStr(dr["vip_name"]);
                vipInfo.type_no = SISString.TryStr(dr["type_no"]);
                vipInfo.status = SISString.TryStr(dr["status"]);
                vipInfo.start_date = SISString.TryDateTime(dr["start_date"]);
                vipInfo.end_date = SISString.TryDateTime(dr["end_date"]);
                vipInfo.branch_no = SISString.TryStr(dr["branch_no"]);
                vipInfo.father_card = SISString.TryStr(dr["father_card"]);
                vipInfo.recommend_card = SISString.TryStr(dr["recommend_card"]);
                vipInfo.limit_qty = SISString.TryInt(dr["limit_qty"]);
                vipInfo.vip_tax = SISString.TryDec(dr["vip_tax"]);
                vipInfo.member_date = SISString.TryDateTime(dr["member_date"]);

                vipInfo.face_id = SISString.TryStr(dr["face_id"]);
                vipInfo.wx_id = SISString.TryStr(dr["wx_id"]);
                vipInfo.social_id = SISString.TryStr(dr["social_id"]);

                vipInfo.vip_sex = SISString.TryStr(dr["vip_sex"]);
                vipInfo.marriage = SISString.TryStr(dr["marriage"]);

                vipInfo.birthday = SISString.TryDateTime(dr["birthday"]);
                vipInfo.oper_id = SISString.TryStr(dr["oper_id"]);
                vipInfo.oper_date = SISString.TryDateTime(dr["oper_date"]);
                vipInfo.bth_flag = SISString.TryStr(dr["bth_flag"]);
                // Totals are summed over all t_zt_vip_acc_sum rows for the member, across every
                // branch, and the remaining points become acc_integral.
                string tSql = @"select ifnull(sum(sum_salenum),0) as sum_salenum,ifnull(sum(sum_deductionnum),0) as sum_deductionnum,
                                ifnull(sum(sum_surplusnum),0) as acc_integral 
                                from t_zt_vip_acc_sum where vip_no = @vip_no";
                DataTable dtFlow = _sqliteHelp.GetData(tSql.ToString(), new SQLiteParameter[] {
                    new SQLiteParameter("@vip_no", SISString.TryStr(dr["vip_no"]))
                });
                // An aggregate without group by always returns exactly one row, so these three
                // fields are always set for a found member, to 0 when no summary rows exist.
                foreach (DataRow ddr in dtFlow.Rows)
                {
                    vipInfo.acc_integral = SISString.TryDec(ddr["acc_integral"]);
                    vipInfo.sum_salenum = SISString.TryDec(ddr["sum_salenum"]); 
                    vipInfo.sum_deductionnum = SISString.TryDec(ddr["sum_deductionnum"]); 
                }
                // Set to zero here; no balance is read from the database by this method.
                vipInfo.residual_amt = new Decimal(0);
                vipInfo.nation = SISString.TryStr(dr["nation"]);
                vipInfo.vip_tel = SISString.TryStr(dr["vip_tel"]);
                // The stored mobile goes through GFunc.StrDeccryptPhone, the counterpart of the
                // StrEncryptPhone call GetVipInfoDt uses to search that column.
                vipInfo.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(dr["vip_mobile"]));
                vipInfo.vip_email = SISString.TryStr(dr["vip_email"]);
                vipInfo.vip_zip = SISString.TryStr(dr["vip_zip"]);
                vipInfo.vip_add = SISString.TryStr(dr["vip_add"]);
                vipInfo.blood_type = SISString.TryStr(dr["blood_type"]);
                vipInfo.company = SISString.TryStr(dr["company"]);
                vipInfo.homeplace = SISString.TryStr(dr["homeplace"]);
                vipInfo.reg_place = SISString.TryStr(dr["reg_place"]);
                vipInfo.live_place = SISString.TryStr(dr["live_place"]);
                vipInfo.salary_level = SISString.TryStr(dr["salary_level"]);
                vipInfo.duty = SISString.TryStr(dr["duty"]);
                vipInfo.height = SISString.TryDec(dr["height"]);
                vipInfo.weight = SISString.TryDec(dr["weight"]);
                vipInfo.degree = SISString.TryStr(dr["degree"]);
                vipInfo.favor = SISString.TryStr(dr["favor"]);
                vipInfo.memo = SISString.TryStr(dr["memo"]);

            }                
        
            return vipInfo;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scan"></param>
        /// <returns></returns>
        internal DataTable GetVipInfoDt(string value, bool scan)
        {
            // The text ends at "where", so one of the two conditions below must always be appended
            // before the query runs.
            string vipSql = @" select vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo
                            from t_zt_vip_info where ";

            string tmp = "";
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            // Scan input searches several columns by prefix; manual input searches the member
            // number exactly.
            if (scan)  //扫码输入
            {
                // The encrypted phone is built from the raw input before the wildcard is added,
                // and vip_mobile is compared with =, so the phone must match in full.
                string Mobile = GFunc.StrEncryptPhone(value);
                // A lone "%" is left as is, so it matches every row; anything else gets a trailing
                // %, making "1380" into "1380%" for a prefix match.
                if(!value.Equals("%"))
                {
                    value = value + "%";
                }
                // The whole OR group is wrapped in parentheses so that a branch filter appended
                // later applies to every alternative, not just the last one.
                tmp = " (vip_no like @value or card_flowno like @value  or vip_name like @value or vip_mobile = @mobile  or vip_tel like @value or social_id like @value)";
                // Trim runs after the % is appended, so trailing spaces from the input stay in
                // front of the wildcard.
                sqlParas.Add(new SQLiteParameter("@value", value.Trim()));
                sqlParas.Add(new SQLiteParameter("@mobile", Mobile));
            }
            else              //手动输入
            {
                tmp = " vip_no = @value";
                sqlParas.Add(new SQLiteParameter("@value", value.Trim()));
            }

            vipSql += tmp;

            // In branch mode "2" the search is limited to members of the current branch from the
            // shared context.
            if (spCon.Gparam.branchModel == "2")
            {
                vipSql = vipSql + " and branch_no = @branch_no";
                sqlParas.Add(new SQLiteParameter("@branch_no", spCon.Gparam.BranchNo));
            }

            //优先查找本地缓存的会员信息
            DataTable dtVipInfo = _sqliteHelp.GetData(vipSql.ToString(), sqlParas.ToArray());
            // Scan searches can return many rows; the caller gets the raw table and chooses among
            // them.
            return dtVipInfo;
        }

        /// <summary>
        /// 查看会员类型是否有卡卡充值业务或者是否为虚拟卡
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal bool GetVipSavCheck(string column,string data)
        {
            StringBuilder strSql = new StringBuilder();
            // column is placed into the SQL text as given, not bound, so it must name a column of
            // t_zt_vip_type; the result is true only when the type row has that column equal to
            // the text '1'.
            string sql = "select 1 from t_zt_vip_type where type_no = @data and " + column + " = '1' ";

            strSql.Append(sql);
            object obj = _sqliteHelp.GetSingle(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@data", data)
            });
            // Any returned row counts as true; a missing type and a flag other than '1' both give
            // false.
            if (obj != null)
            {               
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 设置会员单笔购买限制
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal int SetSaleLimit(string vipNo)
        {
            // Lowers the remaining purchase count by one; a NULL limit_qty stays NULL because NULL
            // minus 1 is NULL in SQL.
            string strSql = @"update t_zt_vip_info set limit_qty = limit_qty - 1 where vip_no = @vip_no";

            return _sqliteHelp.ExecuteSql(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo.Trim())
            }); 
        }

        /// <summary>
        /// 获取会员类型表某字段对应的数据
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal string GetVipTypeColumnData(string column, string data)
        {
            string getStr = String.Empty;
            StringBuilder strSql = new StringBuilder();
            // {0} fills both the selected expression and its alias, so the result column carries
            // the requested name and dr[column] below finds it. SQLite gives a varchar cast text
            // affinity and does not enforce the length.
            string sql = @"select cast({0} as varchar(50)) as {0} from t_zt_vip_type where type_no = @data ";
            strSql.AppendFormat(sql,column);
            DataTable obj = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@data", data)
            });

            // A null table from the helper yields "" instead of an exception on Rows.
            if (obj == null)
            {
                return "";
            }

            // Each row overwrites getStr, so with several matching types the last row wins, and
            // with none the result stays "".
            foreach(DataRow dr in obj.Rows)
            {
                getStr = SISString.TryStr(dr[column]);
            }

            return getStr;
        }

        /// <summary>
        /// 获取会员信息表某字段对应的数据
        /// </summary>
        /// <param name="column"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal string GetVipInfoColumnData(string column, string data)
        {
            string getStr = String.Empty;
            StringBuilder strSql = new StringBuilder();
            // Same pattern as GetVipTypeColumnData but against the member table, keyed by member
            // number, with a longer cast for free-text fields.
            string sql = @"select cast({0} as varchar(500)) as {0} from t_zt_vip_info where vip_no = @data ";
            strSql.AppendFormat(sql, column);
            DataTable obj = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@data", data)
            });

            if (obj == null)
            {
                return "";
            }

            // Last row wins; no row leaves the empty string.
            foreach (DataRow dr in obj.Rows)
            {
                getStr = SISString.TryStr(dr[column]);
            }

            return getStr;
        }

        /// <summary>
        /// 检查会员卡是否有效
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool VipCheckData(string vipNo)
        {
            StringBuilder strSql = new StringBuilder();
            // Valid means the member row exists and its status is exactly '0'; any other status,
            // or no row, gives false.
            strSql.Append("select 1 from t_zt_vip_info where vip_no = @vip_no and status = '0' ");

            object obj = _sqliteHelp.GetSingle(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo)
            });
            if (obj != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取会员类型销售设置 非特价参与折扣的商品
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal POSVipDisPrice GetPOSVipPrice(string vipNo)
        {
            // Joins the member to its type to read the type's selling mode and discount; a member
            // whose type code has no row in t_zt_vip_type yields no rows.
            string strSql = @"select t.sell_way,t.discount 
                        from t_zt_vip_info i inner join t_zt_vip_type t on i.type_no = t.type_no
                        where i.vip_no = @vip_no";
            DataTable dt = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo)
            });

            // When nothing matches, the caller receives this object with its default field values.
            POSVipDisPrice posVPrice = new POSVipDisPrice();
            foreach (DataRow dr in dt.Rows)
            {
                posVPrice.sellWay = SISString.TryStr(dr["sell_way"]);
                posVPrice.discount = SISString.TryDec(dr["discount"]);
            }

            return posVPrice;
        }

        /// <summary>
        /// 会员今日是否领取
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal string GetPlusVipTodayTakePlan(string vipNo)
        {
            StringBuilder strSql = new StringBuilder();
            // datetime('now') is UTC text in the form YYYY-MM-DD HH:MM:SS and is compared as text
            // with start_date and end_date, unlike GetVipJfValue, which works in local time. The
            // length test keeps only rows whose return_flowno is NULL or empty.
            string sql = "select plus_no from t_zt_vip_plusflow where vip_no = @vip_no and " +
                " (datetime('now') between start_date and end_date) and length(ifnull(return_flowno,'')) <= 0";
            strSql.Append(sql);
            object temp = _sqliteHelp.GetSingle(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo)
            });
            // When rows match, the plus_no in the scalar result GetSingle returns is what comes
            // back; no match gives "".
            if (temp != null)
            {
                return SISString.TryStr(temp);
            }
            return "";
        }

        /// <summary>
        /// 检查是否为plus会员
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool GetPlusVipCheckData(string vipNo)
        {
            StringBuilder strSql = new StringBuilder();
            // True when the member has any PLUS record whose window contains the current UTC time,
            // compared as text.
            string sql = "select 1 from t_zt_vip_plusinfo where vip_no = @vip_no and (datetime('now') between start_date and end_date)";
            strSql.Append(sql);
            object temp = _sqliteHelp.GetSingle(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo)
            });
            if (temp != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取会员领取方案
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlan(string planNo)
        {
            // Only plans with stop_flag NULL or empty are returned, so a stopped plan yields an
            // empty table.
            string strSql = @" select plus_planno,plus_planname,sale_price,source_price,valid_days,vip_type,
		                            comsn_type,comsn_rate,demo_flag,memo,stop_flag,limit_consume,
		                            rebate_flag,rebate_rate,spec_flag,check_flag,check_items,auto_viptype_flag,
                                    auto_viptype,other1,other2,other3,memo
                            from t_zt_vip_plusplan
                            where plus_planno = @plan_no and ifnull(stop_flag,'') = ''";
            DataTable dt = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@plan_no", planNo.Trim())
            });
            return dt;
        }

        /// <summary>
        /// 获取方案专享特价项目
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipPlanItems(string planNo)
        {
            // rebate_no is aliased to type_no and an empty type_name is added, giving callers a
            // table with those column names.
            string strSql = @" select rebate_no as type_no,'' as type_name,rebate_rate,rebate_flag
                            from t_zt_vip_plusplan_rebateitem
                            where plus_planno = @plan_no";
            DataTable dt = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@plan_no", planNo.Trim())
            });
            return dt;
        }

        /// <summary>
        /// 获取会员特价
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        internal DataTable GetPlusVipDisPrice(string branchNo)
        {
            // Returns all special prices for the branch whose window contains the current UTC
            // time, higher sheet_no first within the list, then by item.
            string strSql = @" select sheet_no,item_no,branch_no,plus_price,start_date,end_date,
                                    limit_month_qty,limit_month_consume,limit_year_qty,limit_year_consume 
                               from t_zt_vip_plus_iteminfo 
                               where branch_no = @branch_no and (datetime('now') between start_date and end_date)
                               order by sheet_no desc,item_no ";
            DataTable dt = _sqliteHelp.GetData(strSql.ToString(), new SQLiteParameter[] {
                new SQLiteParameter("@branch_no", branchNo)
            });
            return dt;
        }

        /// <summary>
        /// 保存会员消费信息
        /// </summary>
        /// <param name="sale"></param>
        /// <returns></returns>
        internal bool POSSavePlusVipSale(List<POSPlusVipSale> sale)
        {
            //事务执行
            SQLiteTransaction tran = _sqliteHelp.BeginSQLTrans();
            // Every sale line is written inside one transaction, so either all lines land or none
            // do.
            try
            {
                //当前年月
                string yymm = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();
                string sql = string.Empty;
                // Each line is an upsert on member, year-month and item: insert the first time,
                // otherwise add to the running quantity and amount.
                foreach (POSPlusVipSale saleobj in sale)
                {
                    //测试输入是否存在vip+三个主键成功则更新失败则插入
                    string sqlPre = "select 1 from t_zt_vip_plusconsume where vip_no = @vip_no  and oper_date = @oper_date and item_no = @item_no";
                    // The existence check is passed to GetSingle without the transaction; only the
                    // insert or update below runs inside it.
                    if (_sqliteHelp.GetSingle(sqlPre, new SQLiteParameter[] {
                        new SQLiteParameter("@vip_no", SISString.TryStr(saleobj.vipNo)),
                        new SQLiteParameter("@oper_date", yymm),
                        new SQLiteParameter("@item_no", SISString.TryStr(saleobj.itemNo))
                        }) == null)
                    {
                        sql = @"insert into t_zt_vip_plusconsume(vip_no,oper_date,item_no,newsale_qty,newsale_amt)
                                values(@vip_no,@oper_date,@item_no,@sale_qty,@sale_amt)";
                    }
                    else
                    {
                        // ifnull lets the first addition to a NULL total start from zero.
                        sql = @"update t_zt_vip_plusconsume set newsale_qty = ifnull(newsale_qty,0) + @sale_qty,
                                        newsale_amt = ifnull(newsale_amt,0) + @sale_amt
                                where vip_no = @vip_no  and oper_date = @oper_date and item_no = @item_no";
                    }
                    // The inner catch only rethrows, so any failure reaches the outer catch and
                    // rolls back the whole batch.
                    try
                    {
                        SQLiteParameter[] tableSpars = new SQLiteParameter[] {
                        new SQLiteParameter("@vip_no", SISString.TryStr(saleobj.vipNo)),
                        new SQLiteParameter("@oper_date", SISString.TryStr(yymm)),
                        new SQLiteParameter("@item_no", SISString.TryStr(saleobj.itemNo)),
                        new SQLiteParameter("@sale_qty", SISString.TryDec(saleobj.saleQty)),
                        new SQLiteParameter("@sale_amt", SISString.TryDec(saleobj.saleAmt))
                        };
                        _sqliteHelp.ExecuteSql(sql, tableSpars, tran);
                    }
                    catch (Exception err)
                    {
                        throw err;
                    }
                }

                // Commit happens only after every line has been written.
                tran.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // On any failure the batch is undone, the error is logged and false is returned;
                // nothing is shown to the user here.
                tran.Rollback();
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                // Closes the transaction's connection only when one is still attached and open,
                // after both commit and rollback.
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 保存vip充值转退款
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <param name="retFlowNo"></param>
        /// <returns></returns>
        internal bool SaveVipSavingZXReturn(string vipNo, string branchNo, string flowNo, string retFlowNo)
        {
            //事务执行
            SQLiteTransaction tran = _sqliteHelp.BeginSQLTrans();
            try
            {
                // DataTime holds SQL text, not a time.
                string DataTime = string.Empty;
                // The new receipt number goes only into the memo; the row itself is found by
                // retFlowNo.
                string memo = "发起退货小票：" + flowNo;
                //获取昨日时间
                DateTime today = DateTime.Now;
                // Midnight at the start of yesterday, local time; using it as end_date makes the
                // top-up record end before today.
                DateTime yesyoday = today.Date.AddDays(-1);

                // Matches the top-up record on member, branch and add_flowno equal to retFlowNo,
                // then sets its end date and writes the memo into other1.
                DataTime = "update t_zt_vip_savgiv_flow set end_date = @end_date,other1 = @memo where vip_no = @vip_no " +
                    "and add_flowno = @flow_no and branch_no = @branch_no";
                
                _sqliteHelp.ExecuteSql(DataTime, new SQLiteParameter[]{
                        new SQLiteParameter("@vip_no", SISString.TryStr(vipNo)),
                        new SQLiteParameter("@branch_no", SISString.TryStr(branchNo)),
                        new SQLiteParameter("@flow_no", SISString.TryStr(retFlowNo)),
                        new SQLiteParameter("@end_date", SISString.TryDateTime(yesyoday)),
                        new SQLiteParameter("@memo", SISString.TryStr(memo))
                    },tran);

                // A single statement, but it still runs under a transaction so the commit,
                // rollback and close steps match the other writers.
                tran.Commit();

                return true;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // Unlike POSSavePlusVipSale, failures here are shown to the user in a message box
                // as well as logged.
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 检查小票是否为储值退款小票
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="retFlow"></param>
        /// <returns></returns>
        internal decimal PlusVipSavingZXReturnCheck(string vipNo, string branchNo, string retFlow)
        {
            // Returns the dec_num of the top-up record tied to the returned receipt, or 0 when
            // none exists; all three arguments are trimmed, so none may be null.
            string strSql = @"select ifnull(dec_num,0) from t_zt_vip_savgiv_flow 
                           where vip_no = @vip_no and add_flowno = @ret_flow  and branch_no = @branch_no ";
            object cmdObj = _sqliteHelp.GetSingle(strSql, new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo.Trim()),
                new SQLiteParameter("@ret_flow", retFlow.Trim()),
                new SQLiteParameter("@branch_no", branchNo.Trim())
            });
            if (cmdObj == null)
            {
                return 0;
            }
            else
                return SISString.TryDec(cmdObj);
        }

        /// <summary>
        /// 保存会员增送储值
        /// </summary>
        /// <param name="vipSavZXAdd"></param>
        /// <returns></returns>
        public bool SaveVipSavingZXAdd(List<t_zt_vip_savgiv_flow> vipSavZXAdd)
        {
            //事务执行
            SQLiteTransaction tran = _sqliteHelp.BeginSQLTrans();
            // All records in the list are inserted in one transaction; an empty list commits
            // nothing and still returns true.
            try
            {
                string DataTime = string.Empty;

                string writeVipSavSQL = string.Empty;

                //写入会员充值流水
                foreach (t_zt_vip_savgiv_flow mod in vipSavZXAdd)
                {
                    // One insert per record; each field goes through an SISString conversion
                    // before binding.
                    writeVipSavSQL = @" insert into t_zt_vip_savgiv_flow(vip_no,branch_no,add_flowno,flow_id,givamt_type,giv_amt,pay_rate,limit_type,check_cls,
                                    begin_date,end_date,valid_flag,oper_id,oper_date,plan_no,memo)
                                values(@vip_no,@branch_no,@add_flowno,@flow_id,@givamt_type,@giv_amt,@pay_rate,@limit_type,@check_cls,
                                    @begin_date,@end_date,@valid_flag,@oper_id,@oper_date,@plan_no,@memo)";

                    try
                    {
                        _sqliteHelp.ExecuteSql(writeVipSavSQL, new SQLiteParameter[]{
                        new SQLiteParameter("@vip_no", SISString.TryStr(mod.vip_no)),
                        new SQLiteParameter("@branch_no", SISString.TryStr(mod.branch_no)),
                        new SQLiteParameter("@add_flowno", SISString.TryStr(mod.add_flowno)),
                        new SQLiteParameter("@flow_id", SISString.TryInt(mod.flow_id)),
                        new SQLiteParameter("@givamt_type", SISString.TryStr(mod.givamt_type)),
                        new SQLiteParameter("@giv_amt", SISString.TryDec(mod.giv_amt)),
                        new SQLiteParameter("@pay_rate", SISString.TryDec(mod.pay_rate)),
                        new SQLiteParameter("@limit_type", SISString.TryStr(mod.limit_type)),
                        new SQLiteParameter("@check_cls", SISString.TryStr(mod.check_cls)),
                        new SQLiteParameter("@begin_date", SISString.TryDateTime(mod.begin_date)),
                        new SQLiteParameter("@end_date", SISString.TryDateTime(mod.end_date)),
                        new SQLiteParameter("@valid_flag", SISString.TryStr(mod.valid_flag)),
                        new SQLiteParameter("@oper_id", SISString.TryStr(mod.oper_id)),
                        new SQLiteParameter("@oper_date", SISString.TryDateTime(mod.oper_date)),
                        new SQLiteParameter("@plan_no", SISString.TryStr(mod.plan_no)),
                        new SQLiteParameter("@memo", SISString.TryStr(mod.memo))
                        },tran);
                    }
                    catch (Exception err)
                    {
                        // Rethrown to the outer catch, which rolls back every record already
                        // inserted in this call.
                        throw err;
                    }
                }

                tran.Commit();

                return true;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // Failure is shown to the user, logged, and reported as false.
                MsgBox.Show(ex.Message);
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                if (tran.Connection != null && tran.Connection.State != ConnectionState.Closed)
                {
                    tran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 获取PLUS会员月累计消费
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        internal decimal GetPlusVipMonthSale(string vipNo, string colum, string itemNo = "")
        {
            StringBuilder strSql = new StringBuilder();
            // Same year-month text as POSSavePlusVipSale writes, so the key matches only when both
            // are built alike.
            string yymm = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString();
            // colum names a base column whose value is added to the new running total on each row:
            // "sale_amt" becomes "sale_amt+ ifnull(newsale_amt,0)", and any other name is added to
            // the quantity total. With rows 10+5 and 20+NULL the sum is 35.
            if (colum == "sale_amt")
            {
                colum += "+ ifnull(newsale_amt,0)";
            }
            else
            {
                colum += "+ ifnull(newsale_qty,0)";
            }
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            sqlParas.Add(new SQLiteParameter("@vip_no", vipNo));
            sqlParas.Add(new SQLiteParameter("@oper_date", yymm));
            // The expression is placed into the SQL text unbound. If the base column is NULL on a
            // row, that row's sum is NULL and SUM skips it.
            string sql = "select sum(" + colum + ") from t_zt_vip_plusconsume where vip_no = @vip_no and oper_date = @oper_date";
            // With no item the total covers every item for the member in this month.
            if(!string.IsNullOrEmpty(itemNo))
            {
                sql += "  and item_no = @item_no";
                sqlParas.Add(new SQLiteParameter("@item_no", itemNo.Trim()));
            }
            strSql.Append(sql);
            object cmdObj = _sqliteHelp.GetSingle(strSql.ToString(), sqlParas.ToArray());
            // A non-null scalar goes through TryDec; a null from the helper returns 0.
            if (cmdObj != null)
            {
                return SISString.TryDec(cmdObj);
            }
            return 0;
        }

        /// <summary>
        /// 获取PLUS会员年累计消费
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum"></param>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        internal decimal GetPlusVipYearSale(string vipNo, string colum, string itemNo = "")
        {
            StringBuilder strSql = new StringBuilder();
            // Year only; the query compares it with the first four characters of oper_date, so
            // every month row of this year is summed.
            string yymm = DateTime.Now.Year.ToString();
            if (colum == "sale_amt")
            {
                colum += "+ ifnull(newsale_amt,0)";
            }
            else
            {
                colum += "+ ifnull(newsale_qty,0)";
            }
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            sqlParas.Add(new SQLiteParameter("@vip_no", vipNo));
            sqlParas.Add(new SQLiteParameter("@oper_year", yymm));
            // Same expression rules as the month query, applied to all of the year's rows.
            string sql = "select sum(" + colum + ") from t_zt_vip_plusconsume where vip_no = @vip_no and substr(oper_date,1,4) = @oper_year";
            if (!string.IsNullOrEmpty(itemNo))
            {
                sql += "  and item_no = @item_no";
                sqlParas.Add(new SQLiteParameter("@item_no", itemNo.Trim()));
            }
            strSql.Append(sql);
            object cmdObj = _sqliteHelp.GetSingle(strSql.ToString(), sqlParas.ToArray());
            if (cmdObj != null)
            {
                return SISString.TryDec(cmdObj);
            }
            return 0;
        }

        /// <summary>
        /// 获取PLUS会员相关项
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        internal string GetPlusVipColumnsData(string vipNo, string column)
        {
            // column is trimmed and inserted into the SQL text, then the value is read only from a
            // PLUS record whose window contains the current UTC time.
            string strSql = " select cast(" + column.Trim() + " as varchar(200)) from t_zt_vip_plusinfo where vip_no = @vip_no"
                + " and (datetime('now') between start_date and end_date)";
            object cmdObj = _sqliteHelp.GetSingle(strSql, new SQLiteParameter[] {
                new SQLiteParameter("@vip_no", vipNo.Trim())
            });
            // No active PLUS record gives "".
            if (cmdObj != null)
            {
                return SISString.TryStr(cmdObj);
            }
            return "";
        }

        /// <summary>
        /// 获取结算支付积分方式
        /// </summary>
        /// <param name="vipType"></param>
        /// <param name="payway"></param>
        /// <returns></returns>
        internal DataTable GetPaymentJF(string vipType,string payway)
        {
            // "%" is treated like no payment way, which lists all payment settings for the type.
            if(payway == "%")
            {
                payway = string.Empty;
            }
            // Each setting id is "_paywayintegral_" followed by a payment code; that prefix is 16
            // characters, so substring from position 17 extracts the code, for example "X1" from
            // "_paywayintegral_X1". With no code the test is like '_paywayintegral_%', where each
            // _ also matches any single character; with a code it is an exact match.
            string strSql = string.Format(@"select ltrim(rtrim(substring(vip_sys_id,17,20))) as pay_way,vip_sys_name as pay_name, ltrim(rtrim(vip_sys_value)) as is_integral from t_zt_vip_system where vip_typeno='{0}' and vip_sys_id {2} '_paywayintegral_{1}' "
                , QuoteLiteral(vipType), string.IsNullOrEmpty(payway) ? "%" : QuoteLiteral(payway), string.IsNullOrEmpty(payway) ? "like" : "=");
            // Values are inlined as quoted literals, so no parameters are passed.
            return _sqliteHelp.GetData(strSql.ToString());
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string QuoteLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: O'K
            // becomes O''K. Null passes through as null, which string.Format renders as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
