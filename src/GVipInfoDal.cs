/*
 * Reads and writes member card records in SQL Server: the card table t_zt_vip_info and the points,
 * stored-value and commission tables keyed by vip_no. Most lookups and writes go through DBHelper
 * with SqlParameter arrays. The paged reports and the bulk import methods use the SqlSugar Db
 * inherited from SugarDbContext. The model lookups fill a t_zt_vip_info from one row, then make
 * extra calls per card: GFunc.GetVipAcc for points, GetVipNoRedualAmt for the balance and gVipTBll
 * for the type flags. Balances and point sums are kept as strings passed through
 * GFunc.StrEncrypt2020, so SetVipNoRedualAmt reads, decodes, adjusts and re-encodes them. A
 * DBHelper transaction opened by a method is committed there and its connection closed in finally;
 * a transaction passed in by the caller is left for the caller to finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Linq;

using SqlSugar;
using DbType = System.Data.DbType;

namespace PubVIP
{
    /// <summary>
    /// 数据访问类:数据仓储类
    /// </summary>
    public class GVipInfoDal : SugarDbContext
    {
        /// <summary>
        /// Type lookups used while building models. GetVipAccOrSavCheck decides whether the
        /// acc_flag and saving_flag fields of each loaded card are assigned. GetVipType supplies
        /// the rows that GetVipTypeHash turns into a table from type_no to type_name.
        /// </summary>
        private GVipTypeBll gVipTBll = new GVipTypeBll();

        /// <summary>
        /// Context read on each query for Gparam.branchModel and Gparam.BranchNo. When branchModel
        /// equals "2", GetVipInfo, GetVipInfoDt and GetVipInfoByCon append a branch_no filter bound
        /// to BranchNo. Any other value leaves cards of every branch visible.
        /// </summary>
        private SpContext spCon = SpContext.GetMcContext();

        /// <summary>
        /// 获取同步会员信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public DataTable GetVipInfo(string value, string timeStamp)
        {
            // Base query for the sync list. acc_integral and amount are constant 0.00 columns, so
            // callers get the column shape but no real totals from this query. type_no is matched
            // with LIKE, so the caller's value may itself carry wildcards; "%" selects every type.
            string mStrSql = @" select vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                                    acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                                    vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,
                                    face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                                    homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,
                                    vip_pwd,amount=0.00,oper_id,oper_date,time_stamp
                                from t_zt_vip_info 
                                where type_no like @typeNo";


            // An empty or null timeStamp means no lower bound, so every matching card comes back.
            // Any other value keeps only rows whose time_stamp is greater than the given literal.
            if (!string.IsNullOrEmpty(timeStamp))
            {
                string stampLiteral = timeStamp.Trim();
                // The stamp is concatenated into the SQL text rather than bound as a parameter, so
                // it must first pass IsTimeStampLiteral. "0x1A2B" and "12345" pass, while "12a" or
                // "0x1G" fail and throw before any query runs.
                if (!IsTimeStampLiteral(stampLiteral))
                {
                    // The exception carries only the parameter name, and no query is run once the
                    // stamp is rejected.
                    throw new ArgumentException("timeStamp");
                }
                // The trimmed text is used, so " 0x1A " becomes the clause " and time_stamp >
                // 0x1A".
                mStrSql = mStrSql + " and time_stamp > " + stampLiteral;
            }
            // branchModel "2" limits the list to the current branch's cards; with any other
            // setting no branch filter is added.
            if (spCon.Gparam.branchModel == "2")
            {
                mStrSql = mStrSql + " and branch_no = @branchNo ";
            }

            // @branchNo is bound even when the branch clause was not appended. value.Trim() throws
            // NullReferenceException for a null value, so a null type filter fails before the
            // query is sent.
            SqlParameter[] parameters = new SqlParameter[] {
                    new SqlParameter("@typeNo", value.Trim()),
                    new SqlParameter("@branchNo", SISString.TryStr(spCon.Gparam.BranchNo))};
            
            return DBHelper.GetData(mStrSql.ToString(), parameters);
        }

        /// <summary>
        /// Accepts either plain decimal digits or a 0x or 0X prefix followed by hexadecimal digits,
        /// and nothing else: no spaces, signs or separators. "0x00FF" and "255" return true. "0x"
        /// returns false because nothing follows the prefix. "FF" returns false because hex letters
        /// count only after the prefix. "-5" returns false because of the sign.
        /// </summary>
        private static bool IsTimeStampLiteral(string value)
        {
            // The prefix test ignores case, so "0X1f" is treated as hexadecimal.
            bool hex = value.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
            string digits = hex ? value.Substring(2) : value;
            // Rejects a value that is only the prefix, or that was all spaces before the caller
            // trimmed it, so no incomplete literal reaches the SQL text.
            if (digits.Length == 0)
            {
                return false;
            }
            // Every remaining character must qualify, and the first one that does not ends the
            // check with false.
            foreach (char c in digits)
            {
                // Decimal digits are allowed in both forms. The letters a to f and A to F are
                // allowed only when the 0x prefix was seen.
                bool ok = (c >= '0' && c <= '9') || (hex && ((c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')));
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Trims the name and wraps it in square brackets with SqlCommandBuilder.QuoteIdentifier,
        /// which doubles any closing bracket inside it. "social_id" becomes "[social_id]" and "a]b"
        /// becomes "[a]]b]". GetRepeatColumn and GetVipState splice the result into their SQL as
        /// one identifier. A name that is not a real column still fails when the query runs, and a
        /// null name throws on Trim.
        /// </summary>
        private static string QuoteColumnName(string column)
        {
            return new SqlCommandBuilder().QuoteIdentifier(column.Trim());
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scan"></param>
        /// <returns></returns>
        public DataTable GetVipInfoDt(string value, bool scan)
        {
            // sum_salenum and acc_integral are constant 0.00 here. sum_deductionnum, pay_sumamt
            // and pay_qty are summed per card by correlated subqueries on the sum tables, and SUM
            // over no rows gives NULL for a card without a sum row. The WHERE text is completed
            // below, depending on scan.
            string mStrSql = @" select vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,  --(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd
                            from t_zt_vip_info where ";

            // strWhere receives one of two conditions below; the branch filter is then appended
            // after it.
            string strWhere = "";
            string mobtel = string.Empty;
            // In scan mode one typed value is tried against several columns at once; otherwise it
            // must equal vip_no exactly.
            if (scan)
            {
                // The phone copy is taken before the trailing % is added. The phone test therefore
                // uses the bare value passed through GFunc.StrEncryptPhone, the same transform
                // SaveVipInfo applies before writing vip_mobile.
                mobtel = value;
                if (!string.IsNullOrEmpty(mobtel))
                {
                    mobtel = GFunc.StrEncryptPhone(mobtel);
                }

                // A lone "%" already matches everything and is left as it is. Any other value
                // becomes a prefix pattern: "1380" becomes "1380%", which matches vip_no
                // "13800001" but not "91380".
                if (!value.Equals("%"))
                {
                    value = value + "%";
                }

                // vip_mobile is compared for equality with the transformed full value. The other
                // five columns take the prefix pattern, so one input can hit a card by number,
                // flow number, name, telephone or social id.
                strWhere = " (vip_no like @value or card_flowno like @value " +
                    " or vip_name like @value or vip_mobile = @mobile " +
                    " or vip_tel like @value or social_id like @value)";
            }
            else
            {
                // Exact card number only. @mobile is still bound, but as an empty value the SQL
                // never refers to.
                strWhere = " vip_no = @value";
            }

            // The chosen condition is appended directly after "where", so exactly one of the two
            // branches above must have set strWhere.
            mStrSql = mStrSql + strWhere;

            // Same branch restriction as GetVipInfo, appended after the search condition.
            if (spCon.Gparam.branchModel == "2")
            {
                mStrSql = mStrSql + " and branch_no = @branchNo";
            }

            // Trim runs after the % was appended, so " 123" becomes " 123%" and is sent as "123%".
            SqlParameter[] parameters = new SqlParameter[] {
                    new SqlParameter("@value", value.Trim()),
                    new SqlParameter("@mobile", SISString.TryStr(mobtel)),
                    new SqlParameter("@branchNo", SISString.TryStr(spCon.Gparam.BranchNo))};

            // Returns the raw table. Unlike the model lookups, points and balance are not decoded
            // here.
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            return dt;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="vipAccurate">精确查询</param>
        /// <returns></returns>
        public t_zt_vip_info GetVipInfoMod(string value, bool vipAccurate = false)
        {
            // mobtel starts as the raw value and is transformed only for the non-exact search, the
            // only form whose SQL refers to @mobile.
            string mobtel = value;
            if (!string.IsNullOrEmpty(mobtel) && !vipAccurate)
            {
                mobtel = GFunc.StrEncryptPhone(mobtel);
            }
            // Both parameters are typed VarChar, sized 120 and 200. SqlParameter sends at most
            // that many characters, so longer input is cut before the comparison.
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@value", SqlDbType.VarChar, 120),
                    new SqlParameter("@mobile",SqlDbType.VarChar,200)};
            // value is bound as given, without trimming, so surrounding spaces take part in the
            // match.
            parameters[0].Value = value;
            parameters[1].Value = mobtel;
            // The column list has no "select" yet; the branches below prefix it with "select" or
            // "select top 1" and add the matching WHERE text.
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag,ali_face_id
                            from t_zt_vip_info ";

            // Exact mode returns every row whose vip_no matches @value with LIKE, so a value
            // without wildcards matches only that number. The other mode takes the first row that
            // matches vip_no, card_flowno or the transformed phone.
            if (vipAccurate)
            {
                mStrSql = " select " + mStrSql + " where vip_no like @value";
            }
            else
            {
                // top 1 has no ORDER BY. When a card number and a phone number hit different
                // cards, the database decides which single card is returned.
                mStrSql = " select top 1 " + mStrSql + " where vip_no like @value or card_flowno like @value  or vip_mobile = @mobile";
            }

            // model starts non-null and is replaced by null only when no row came back. The loop
            // then runs zero times, so the caller receives null.
            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // Each row overwrites the same model. With several rows, which exact mode allows, the
            // caller gets the values of the last row read.
            foreach (DataRow Ndr in dt.Rows)
            {
                // Each column is copied through SISString converters; the fields that need extra
                // work follow further down.
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                model.ali_face_id = SISString.TryStr(Ndr["ali_face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // The query's acc_integral and sum_salenum are placeholder zeros. The values come
                // from GFunc.GetVipAcc reading surplus_num and acc_sum for this card, one extra
                // lookup each.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum"); 
                // sum_deductionnum and pay_sumamt come straight from the correlated subqueries in
                // the select list.
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The balance is summed and decoded by GetVipNoRedualAmt, which is another query
                // per card.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // vip_mobile is stored transformed. The model exposes the readable number in its
                // mobile field after GFunc.StrDeccryptPhone.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                // vip_pwd passes through GFunc.StrDecrypt before it reaches the model.
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // acc_flag and saving_flag are assigned only when gVipTBll confirms the setting
                // for this card. Otherwise each keeps the value a new t_zt_vip_info starts with.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns null when nothing matched; otherwise a model holding one card's columns plus
            // the looked-up points, balance and flags.
            return model;
        }


        /// <summary>
        /// 获取会员信息(根据微信人脸id判断)
        /// </summary>
        /// <param name="faceid"></param>
        /// <returns></returns>
        public t_zt_vip_info GetVipInfoModByWxFaceid(string faceid)
        {
            // face_id must equal faceid exactly. The value is not trimmed, so a stray space finds
            // no card.
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@value", SqlDbType.VarChar, 120)};
            parameters[0].Value = faceid;
            // The column list ends at send_flag and omits ali_face_id, so this lookup leaves the
            // model's ali_face_id at its default.
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag
                            from t_zt_vip_info ";

            // top 1 with no ORDER BY: if two cards share a face_id, the database picks which one
            // is returned. GetVipInfoModByExistsFaceid can test for such sharing before an id is
            // bound.
            mStrSql = " select top 1 " + mStrSql + " where face_id = @value";

            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            // No match yields null, because the loop below has nothing to iterate.
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // top 1 means at most one row arrives, so the body runs once or not at all.
            foreach (DataRow Ndr in dt.Rows)
            {
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // Points come from GFunc.GetVipAcc, not from the placeholder zeros in the query.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum");
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The balance is decoded and summed by GetVipNoRedualAmt in a separate query.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // The stored phone is turned back into a readable number for the model's mobile
                // field.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // The flags are assigned only on a positive check; otherwise they keep the new
                // model's values.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns null or the single matched card.
            return model;
        }

        /// <summary>
        /// 获取会员信息(根据阿里人脸id判断)
        /// </summary>
        /// <param name="aliFaceid"></param>
        /// <returns></returns>
        public t_zt_vip_info GetVipInfoModByAliFaceid(string aliFaceid)
        {
            // Matches ali_face_id exactly, with the parameter sized VarChar(120).
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@value", SqlDbType.VarChar, 120)};
            parameters[0].Value = aliFaceid;
            // This list includes ali_face_id, so unlike the WeChat lookup the model receives it.
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag,ali_face_id
                            from t_zt_vip_info ";

            // top 1 without ordering, so a shared ali_face_id returns whichever card the database
            // reads first.
            mStrSql = " select top 1 " + mStrSql + " where ali_face_id = @value";

            // The model stays non-null only when a row is found; otherwise null is returned.
            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // Runs at most once because of top 1.
            foreach (DataRow Ndr in dt.Rows)
            {
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                // Copied because this query selects the column.
                model.ali_face_id = SISString.TryStr(Ndr["ali_face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // Points and sales totals are looked up per card through GFunc.GetVipAcc.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum");
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The decoded balance comes from GetVipNoRedualAmt.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // The readable phone number is restored from the transformed column.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // Flag assignment follows the same rule as the other model lookups.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns null when no card carries this ali_face_id.
            return model;
        }


        /// <summary>
        /// Looks up one card by its stored vip_mobile value. Unlike GetVipInfoModByVipNoMobile,
        /// vipMobile is bound as given with no GFunc.StrEncryptPhone step, so the caller must pass
        /// the value in the form the column holds. A readable number matches only if the column
        /// stores it that way.
        /// </summary>
        public t_zt_vip_info GetVipInfoModByVipMobile(string vipMobile)
        {
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@value", SqlDbType.VarChar, 120)};
            parameters[0].Value = vipMobile;
            // ali_face_id is not selected here, so the model leaves it at its default.
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag
                            from t_zt_vip_info ";

            
            // Equality on vip_mobile. top 1 returns a single card even when several share the
            // number.
            mStrSql = " select top 1 " + mStrSql + " where vip_mobile = @value";
            

            // Null is returned when no row matches.
            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // At most one pass.
            foreach (DataRow Ndr in dt.Rows)
            {
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // The query's zeros are replaced by the per-card lookups for points and sales
                // totals.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum");
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The balance comes from GetVipNoRedualAmt.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // The model's mobile is the decoded form of the stored vip_mobile.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // The flags are assigned only when the type check confirms them.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns the matched card or null.
            return model;
        }


        /// <summary>
        /// 
        /// 通过会员得到会员信息
        /// </summary>
        /// <param name="value">会员卡号</param>
        /// <returns></returns>
        public t_zt_vip_info GetVipInfoModByVipNoMobile(string value)
        {
            // The same input serves as card number and phone number. It is matched raw against
            // vip_no and, after GFunc.StrEncryptPhone, against vip_mobile. A null or empty value
            // skips the transform.
            string mobtel = value;
            if (!string.IsNullOrEmpty(mobtel))
            {
                mobtel = GFunc.StrEncryptPhone(mobtel);
            }
            // Card number as VarChar(120) and transformed phone as VarChar(200); longer values are
            // cut to those sizes.
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@value", SqlDbType.VarChar, 120),
                    new SqlParameter("@mobile",SqlDbType.VarChar,200)};
            parameters[0].Value = value;
            parameters[1].Value = mobtel;
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag
                            from t_zt_vip_info ";

            // vip_no uses equality here, not LIKE, so wildcard characters have no special meaning.
            // top 1 returns one card when the number and the phone point to different cards.
            mStrSql = " select top 1 " + mStrSql + " where vip_no = @value or vip_mobile=@mobile";

            // The model becomes null only when nothing matched.
            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters);
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // Runs at most once.
            foreach (DataRow Ndr in dt.Rows)
            {
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // Points and sales totals come from GFunc.GetVipAcc.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum");
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The balance is decoded and summed per card.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // The phone number is restored for display in mobile.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // Flag rules as in GetVipInfoMod.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns null or the single matched card.
            return model;
        }


        /// <summary>
        /// 获取会员信息是否重复
        /// </summary>
        /// <param name="column">校验列</param>
        /// <param name="data">校验值</param>
        /// <param name="vipNo">会员号</param>
        /// <returns></returns>
        public bool GetRepeatColumn(string column, string data, string vipNo)
        {
            // Both values pass through SISString.TryStr before binding. @data may hold up to 3000
            // characters.
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@vipNo", SqlDbType.VarChar, 120),
                    new SqlParameter("@data", SqlDbType.VarChar, 3000)};
            parameters[0].Value = SISString.TryStr(vipNo);
            parameters[1].Value = SISString.TryStr(data);

            // The column name is spliced in after QuoteColumnName, while the value stays a
            // parameter. With column "vip_tel", data "555" and vipNo "A1", the result is true if
            // any card other than A1 has vip_tel "555". The card being edited never counts against
            // itself.
            string mStrSql = "select 1 from t_zt_vip_info where vip_no <> @vipNo and " + QuoteColumnName(column) + " = @data";

            // A non-null result means at least one other card already holds the value.
            object objRst = DBHelper.GetSingle(mStrSql, parameters);
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取会员信息关联是否存在
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public bool GetVipInfoRelation(string vipNo)
        {
            // Runs up to five queries in a fixed order and returns true at the first link found.
            // false means none of the four checks found anything tied to the card.
            string strSql = string.Empty;
            StringBuilder mStrSql = new StringBuilder();

            //1。储值卡 并且有充值记录
            strSql = "select 1 from t_zt_vip_info where vip_no = @vipNo and exists (select * from t_zt_vip_type where type_no = t_zt_vip_info.type_no and saving_flag='1')";
            mStrSql.Append(strSql);
            // Step one first confirms, through the type table, that the card's type has
            // saving_flag '1'. Only then is the recharge flow checked.
            object objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }); //获取查询内容
            if (objRst != null)
            {
                mStrSql.Clear();
                strSql = "select 1 from t_zt_vip_recharge_flow where vip_no = @vipNo";
                mStrSql.Append(strSql);
                // A stored-value card with any recharge flow row counts as linked, whatever the
                // amounts or dates.
                objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }); //获取查询内容
                if (objRst != null)
                {
                    return true;
                }
            }

            //2.有积分数值
            mStrSql.Clear();
            strSql = "select 1 from t_zt_vip_acc_flow where vip_no = @vipNo";
            mStrSql.Append(strSql);
            // Any points flow row links the card, whatever its type.
            objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }); //获取查询内容
            if (objRst != null)
            {
                return true;
            }

            //3.储值卡有余额
            if (SISString.TryDec(GetVipNoRedualAmt(vipNo)) > 0)
            {
                // A positive decoded balance from GetVipNoRedualAmt links the card even when step
                // one found no recharge flow. A zero or negative balance does not.
                return true;
            }

            //4.作为父卡或者推荐卡
            mStrSql.Clear();
            // Another card naming this one as father_card or recommend_card keeps it linked. For
            // example, card B with father_card = A makes GetVipInfoRelation("A") true.
            strSql = "select 1 from t_zt_vip_info where father_card = @vipNo or recommend_card = @vipNo";
            mStrSql.Append(strSql);
            objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }); //获取查询内容
            if (objRst != null)
            {
                return true;
            }

            // Reached only when all four checks came up empty.
            return false;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="vipno"></param>
        /// <returns></returns>
        public bool GetVipNoCheck(string vipno)
        {
            // The card number is converted with SISString.TryStr and bound as VarChar(120).
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@vipNo", SqlDbType.VarChar, 120)};
            parameters[0].Value = SISString.TryStr(vipno);

            // Exact vip_no match, so the result is true only when this number is already taken.
            string mStrSql = "select 1 from t_zt_vip_info where vip_no = @vipNo";

            object objRst = DBHelper.GetSingle(mStrSql, parameters);
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Takes a card flow number, whatever the parameter is called. Returns the vip_no of a card
        /// whose card_flowno equals it, or an empty string when none does.
        /// </summary>
        public string GetVipFlowCheck(string vipno)
        {
            StringBuilder mStrSql = new StringBuilder();
            string strSql = "select vip_no from t_zt_vip_info where card_flowno = @cardFlowno ";
            mStrSql.Append(strSql);

            // Exact match on card_flowno. The result's first value is the vip_no.
            object objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@cardFlowno", SISString.TryStr(vipno)) });
            if (objRst != null)
            {
                // Convert.ToString turns the scalar into the card number text.
                return Convert.ToString(objRst);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 保存会员信息
        /// </summary>
        /// <param name="vipInfo"></param>
        /// <returns></returns>
        public bool SaveVipInfo(t_zt_vip_info vipInfo)
        {
            // The transaction is opened before the try, so a failure to open it reaches the caller
            // as an exception instead of a false return.
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                string mStrSql = string.Empty;

                // One batch both inserts and updates. If no row has this vip_no, all listed
                // columns are inserted. Otherwise every listed column except vip_no is overwritten
                // with the model's values, so a field left empty on the model replaces the stored
                // value. send_flag is not written by either branch.
                mStrSql = @" if not exists(select 1 from t_zt_vip_info where vip_no = @vip_no)
                            begin
                                insert into t_zt_vip_info(vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                                vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                                face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                                homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,ali_face_id)
                                values(@vip_no,@card_flowno,@vip_name,@type_no,@status,@vip_sex,@start_date,@end_date,@birthday,@bth_flag,
                                    @vip_mobile,@father_card,@recommend_card,@social_id,@branch_no,@limit_qty,@vip_tax,@member_date,@oper_id,@oper_date,
                                    @face_id,@wx_id,@marriage,@nation,@vip_tel,@vip_email,@vip_zip,@vip_add,@blood_type,@company,
                                    @homeplace,@reg_place,@live_place,@salary_level,@duty,@height,@weight,@degree,@favor,@memo,@vip_pwd,@ali_face_id)
                            end
                            else
                            begin
                                update t_zt_vip_info set card_flowno = @card_flowno,
                                        vip_name = @vip_name,                type_no = @type_no,
                                        status = @status,                    vip_sex = @vip_sex,
                                        start_date = @start_date,            end_date = @end_date,
                                        birthday = @birthday,                bth_flag = @bth_flag,
                                        vip_mobile = @vip_mobile,                    father_card = @father_card,
                                        recommend_card = @recommend_card,    social_id = @social_id,
                                        branch_no = (case when send_flag = '1' then branch_no else @branch_no end),
                                        limit_qty = @limit_qty,
                                        vip_tax = @vip_tax,                  member_date = @member_date,
                                        oper_id = @oper_id,                  oper_date = @oper_date,
                                        face_id = @face_id,                  wx_id = @wx_id,
                                        marriage = @marriage,                nation = @nation,
                                        vip_tel = @vip_tel,                  vip_email = @vip_email,
                                        vip_zip = @vip_zip,                  vip_add = @vip_add,
                                        blood_type = @blood_type,            company = @company,
                                        homeplace = @homeplace,              reg_place = @reg_place,
                                        live_place = @live_place,            salary_level = @salary_level,
                                        duty = @duty,                        height = @height,
                                        weight = @weight,                    degree = @degree,
                                        favor = @favor,                      memo = @memo,
                                        vip_pwd = @vip_pwd,                 ali_face_id=@ali_face_id
                                where vip_no = @vip_no
                            end";
                try
                {
                    // vip_mobile is written from the model's mobile field after
                    // GFunc.StrEncryptPhone, the inverse of the lookups' StrDeccryptPhone. In the
                    // update branch, branch_no keeps its stored value when send_flag is '1' (set
                    // by UpdateVipSendBranch), so saving a model cannot move a card whose issuing
                    // branch has been fixed.
                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                            new SqlParameter("@card_flowno", SISString.TryStr(vipInfo.card_flowno)),
                            new SqlParameter("@vip_name", SISString.TryStr(vipInfo.vip_name)),
                            new SqlParameter("@type_no", SISString.TryStr(vipInfo.type_no)),
                            new SqlParameter("@status", SISString.TryStr(vipInfo.status)),
                            new SqlParameter("@vip_sex", SISString.TryStr(vipInfo.vip_sex)),
                            new SqlParameter("@start_date",SISString.TryDateTime(vipInfo.start_date)),
                            new SqlParameter("@end_date", SISString.TryDateTime(vipInfo.end_date)),
                            new SqlParameter("@birthday", SISString.TryDateTime(vipInfo.birthday)),
                            new SqlParameter("@bth_flag", SISString.TryStr(vipInfo.bth_flag)),
                            new SqlParameter("@vip_mobile", SISString.TryStr(GFunc.StrEncryptPhone(vipInfo.mobile))),
                            new SqlParameter("@father_card", SISString.TryStr(vipInfo.father_card)),
                            new SqlParameter("@recommend_card", SISString.TryStr(vipInfo.recommend_card)),
                            new SqlParameter("@social_id", SISString.TryStr(vipInfo.social_id)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@limit_qty", SISString.TryInt(vipInfo.limit_qty)),
                            new SqlParameter("@vip_tax", SISString.TryDec(vipInfo.vip_tax)),
                            new SqlParameter("@member_date", SISString.TryDateTime(vipInfo.member_date)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@face_id", SISString.TryStr(vipInfo.face_id)),
                            new SqlParameter("@wx_id", SISString.TryStr(vipInfo.wx_id)),
                            new SqlParameter("@marriage", SISString.TryStr(vipInfo.marriage)),
                            new SqlParameter("@nation", SISString.TryStr(vipInfo.nation)),
                            new SqlParameter("@vip_tel", SISString.TryStr(vipInfo.vip_tel)),
                            new SqlParameter("@vip_email", SISString.TryStr(vipInfo.vip_email)),
                            new SqlParameter("@vip_zip", SISString.TryStr(vipInfo.vip_zip)),
                            new SqlParameter("@vip_add", SISString.TryStr(vipInfo.vip_add)),
                            new SqlParameter("@blood_type", SISString.TryStr(vipInfo.blood_type)),
                            new SqlParameter("@company", SISString.TryStr(vipInfo.company)),
                            new SqlParameter("@homeplace", SISString.TryStr(vipInfo.homeplace)),
                            new SqlParameter("@reg_place", SISString.TryStr(vipInfo.reg_place)),
                            new SqlParameter("@live_place", SISString.TryStr(vipInfo.live_place)),
                            new SqlParameter("@salary_level", SISString.TryStr(vipInfo.salary_level)),
                            new SqlParameter("@duty", SISString.TryStr(vipInfo.duty)),
                            new SqlParameter("@height", SISString.TryDec(vipInfo.height)),
                            new SqlParameter("@weight", SISString.TryDec(vipInfo.weight)),
                            new SqlParameter("@degree", SISString.TryStr(vipInfo.degree)),
                            new SqlParameter("@favor", SISString.TryStr(vipInfo.favor)),
                            new SqlParameter("@memo", SISString.TryStr(vipInfo.memo)),
                            new SqlParameter("@vip_pwd", SISString.TryStr(vipInfo.vip_pwd)),
                            new SqlParameter("@ali_face_id", SISString.TryStr(vipInfo.ali_face_id))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Commit only after the single batch succeeded, so the insert or update is
                // all-or-nothing.
                mySqlTrans.Commit();
                return true;

            }
            catch (Exception E)
            {
                // Any failure undoes the batch, shows the message, logs it and returns false
                // instead of throwing.
                mySqlTrans.Rollback();
                MsgBox.Show(E.Message);
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                // The connection belongs to this transaction and is closed here whether the save
                // succeeded or not.
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 保存会员信息2(不提示报错信息)
        /// </summary>
        /// <param name="vipInfo"></param>
        /// <returns></returns>
        public bool SaveVipInfo2(t_zt_vip_info vipInfo)
        {
            // Same upsert and branch rule as SaveVipInfo. The only difference is on failure: the
            // error is logged and false returned, with no message box.
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                string mStrSql = string.Empty;

                // Insert-or-update batch identical to SaveVipInfo's; a change to one belongs in
                // the other as well.
                mStrSql = @" if not exists(select 1 from t_zt_vip_info where vip_no = @vip_no)
                            begin
                                insert into t_zt_vip_info(vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                                vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                                face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                                homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,ali_face_id)
                                values(@vip_no,@card_flowno,@vip_name,@type_no,@status,@vip_sex,@start_date,@end_date,@birthday,@bth_flag,
                                    @vip_mobile,@father_card,@recommend_card,@social_id,@branch_no,@limit_qty,@vip_tax,@member_date,@oper_id,@oper_date,
                                    @face_id,@wx_id,@marriage,@nation,@vip_tel,@vip_email,@vip_zip,@vip_add,@blood_type,@company,
                                    @homeplace,@reg_place,@live_place,@salary_level,@duty,@height,@weight,@degree,@favor,@memo,@vip_pwd,@ali_face_id)
                            end
                            else
                            begin
                                update t_zt_vip_info set card_flowno = @card_flowno,
                                        vip_name = @vip_name,                type_no = @type_no,
                                        status = @status,                    vip_sex = @vip_sex,
                                        start_date = @start_date,            end_date = @end_date,
                                        birthday = @birthday,                bth_flag = @bth_flag,
                                        vip_mobile = @vip_mobile,                    father_card = @father_card,
                                        recommend_card = @recommend_card,    social_id = @social_id,
                                        branch_no = (case when send_flag = '1' then branch_no else @branch_no end),
                                        limit_qty = @limit_qty,
                                        vip_tax = @vip_tax,                  member_date = @member_date,
                                        oper_id = @oper_id,                  oper_date = @oper_date,
                                        face_id = @face_id,                  wx_id = @wx_id,
                                        marriage = @marriage,                nation = @nation,
                                        vip_tel = @vip_tel,                  vip_email = @vip_email,
                                        vip_zip = @vip_zip,                  vip_add = @vip_add,
                                        blood_type = @blood_type,            company = @company,
                                        homeplace = @homeplace,              reg_place = @reg_place,
                                        live_place = @live_place,            salary_level = @salary_level,
                                        duty = @duty,                        height = @height,
                                        weight = @weight,                    degree = @degree,
                                        favor = @favor,                      memo = @memo,
                                        vip_pwd = @vip_pwd,                 ali_face_id=@ali_face_id
                                where vip_no = @vip_no
                            end";

                try
                {
                    // The phone number is transformed before writing, and every other field is
                    // converted by SISString helpers.
                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                            new SqlParameter("@card_flowno", SISString.TryStr(vipInfo.card_flowno)),
                            new SqlParameter("@vip_name", SISString.TryStr(vipInfo.vip_name)),
                            new SqlParameter("@type_no", SISString.TryStr(vipInfo.type_no)),
                            new SqlParameter("@status", SISString.TryStr(vipInfo.status)),
                            new SqlParameter("@vip_sex", SISString.TryStr(vipInfo.vip_sex)),
                            new SqlParameter("@start_date",SISString.TryDateTime(vipInfo.start_date)),
                            new SqlParameter("@end_date", SISString.TryDateTime(vipInfo.end_date)),
                            new SqlParameter("@birthday", SISString.TryDateTime(vipInfo.birthday)),
                            new SqlParameter("@bth_flag", SISString.TryStr(vipInfo.bth_flag)),
                            new SqlParameter("@vip_mobile", SISString.TryStr(GFunc.StrEncryptPhone(vipInfo.mobile))),
                            new SqlParameter("@father_card", SISString.TryStr(vipInfo.father_card)),
                            new SqlParameter("@recommend_card", SISString.TryStr(vipInfo.recommend_card)),
                            new SqlParameter("@social_id", SISString.TryStr(vipInfo.social_id)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@limit_qty", SISString.TryInt(vipInfo.limit_qty)),
                            new SqlParameter("@vip_tax", SISString.TryDec(vipInfo.vip_tax)),
                            new SqlParameter("@member_date", SISString.TryDateTime(vipInfo.member_date)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@face_id", SISString.TryStr(vipInfo.face_id)),
                            new SqlParameter("@wx_id", SISString.TryStr(vipInfo.wx_id)),
                            new SqlParameter("@marriage", SISString.TryStr(vipInfo.marriage)),
                            new SqlParameter("@nation", SISString.TryStr(vipInfo.nation)),
                            new SqlParameter("@vip_tel", SISString.TryStr(vipInfo.vip_tel)),
                            new SqlParameter("@vip_email", SISString.TryStr(vipInfo.vip_email)),
                            new SqlParameter("@vip_zip", SISString.TryStr(vipInfo.vip_zip)),
                            new SqlParameter("@vip_add", SISString.TryStr(vipInfo.vip_add)),
                            new SqlParameter("@blood_type", SISString.TryStr(vipInfo.blood_type)),
                            new SqlParameter("@company", SISString.TryStr(vipInfo.company)),
                            new SqlParameter("@homeplace", SISString.TryStr(vipInfo.homeplace)),
                            new SqlParameter("@reg_place", SISString.TryStr(vipInfo.reg_place)),
                            new SqlParameter("@live_place", SISString.TryStr(vipInfo.live_place)),
                            new SqlParameter("@salary_level", SISString.TryStr(vipInfo.salary_level)),
                            new SqlParameter("@duty", SISString.TryStr(vipInfo.duty)),
                            new SqlParameter("@height", SISString.TryDec(vipInfo.height)),
                            new SqlParameter("@weight", SISString.TryDec(vipInfo.weight)),
                            new SqlParameter("@degree", SISString.TryStr(vipInfo.degree)),
                            new SqlParameter("@favor", SISString.TryStr(vipInfo.favor)),
                            new SqlParameter("@memo", SISString.TryStr(vipInfo.memo)),
                            new SqlParameter("@vip_pwd", SISString.TryStr(vipInfo.vip_pwd)),
                            new SqlParameter("@ali_face_id", SISString.TryStr(vipInfo.ali_face_id))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Commit after the single statement.
                mySqlTrans.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // The failure is rolled back and logged; the user sees nothing and the caller gets
                // false.
                mySqlTrans.Rollback();
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                // The owned connection is closed in every outcome.
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// POS更新会员信息
        /// </summary>
        /// <param name="vipInfo"></param>
        /// <returns></returns>
        public bool PosSaveVipInfo(t_zt_vip_info_temp vipInfo)
        {
            // SqlSugar maps the t_zt_vip_info_temp model onto the t_zt_vip_info table via AS and
            // writes only the eleven listed columns. branch_no, status and every other column stay
            // untouched. vip_mobile is written as the model holds it, with no StrEncryptPhone step
            // here.
            int result = Db.Updateable<t_zt_vip_info_temp>(vipInfo).AS("t_zt_vip_info")
                    .UpdateColumns(it => new
                    {
                        type_no = vipInfo.type_no,
                        vip_add = vipInfo.vip_add,
                        vip_mobile = vipInfo.vip_mobile,
                        memo = vipInfo.memo,
                        vip_sex = vipInfo.vip_sex,
                        vip_name = vipInfo.vip_name,
                        vip_pwd = vipInfo.vip_pwd,
                        birthday = vipInfo.birthday,
                        face_id = vipInfo.face_id,
                        ali_face_id = vipInfo.ali_face_id,
                        end_date = vipInfo.end_date,
                    })
                    .Where(t => t.vip_no == vipInfo.vip_no).ExecuteCommand();
            // true only when exactly one row changed. An unknown vip_no gives 0 and false.
            return (result == 1);
        }

        /// <summary>
        /// 更新会员储值余额
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="addAmt">增加值</param>
        /// <param name="outTrans">调用方已开启的事务，由调用方提交</param>
        /// <returns></returns>
        public bool SetVipNoRedualAmt(string vipNo, decimal addAmt, IDbTransaction outTrans = null)
        {
            // amtValue holds the stored string of the row being read; strEncrypt holds the encoded
            // new balance to write.
            string amtValue = string.Empty;
            string strEncrypt = string.Empty;

            // The read runs inside the update transaction and holds an update lock on the card's
            // rows until commit, so concurrent calls on the same card wait for each other. A
            // caller's open transaction is used as it is, and the caller commits or rolls it back.
            string mStrSql = "select residual_amt from t_zt_vip_recharge_sum with (updlock, holdlock) where vip_no = @vipNo";

            //更新余额
            IDbTransaction mySqlTrans = outTrans ?? DBHelper.BeginSQLTrans();
            try
            {
                // The read uses mySqlTrans, whether owned or borrowed, so it is part of the same
                // unit as the update below.
                DataTable dt = DBHelper.GetData(mStrSql, new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }, mySqlTrans);
                foreach (DataRow Ndr in dt.Rows)
                {
                    // The stored balance string of this row, before decoding.
                    amtValue = SISString.TryStr(Ndr["residual_amt"]);
                    string resultAmt = string.Empty;
                    // An empty stored value counts as a zero balance: resultAmt stays empty and
                    // converts to 0 before addAmt is added.
                    if (!string.IsNullOrEmpty(amtValue))
                    {
                        resultAmt = SISString.TryStr(GFunc.StrDeccrypt2020(amtValue));
                    }
                    // Worked case: the stored value decodes to "80.00" and addAmt is -25.50,
                    // giving 54.50, which GFunc.StrEncrypt2020 then encodes. A positive addAmt
                    // credits the card and a negative one debits it.
                    resultAmt = SISString.TryStr(SISString.TryDec(resultAmt) + addAmt);
                    strEncrypt = GFunc.StrEncrypt2020(resultAmt);
                }

                // If the card has no t_zt_vip_recharge_sum row, the loop never ran and this update
                // matches no row, yet the method still returns true. With several rows for the
                // card, the value computed from the last row is written to all of them.
                mStrSql = "update t_zt_vip_recharge_sum set residual_amt= @RedualAmt where vip_no = @vipNo";
                try
                {
                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
                            new SqlParameter("@RedualAmt", SISString.TryStr(strEncrypt)),
                            new SqlParameter("@vipNo", SISString.TryStr(vipNo))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Only an owned transaction is committed here. With outTrans, the change becomes
                // permanent only when the caller commits.
                if (outTrans == null) mySqlTrans.Commit();
                return true;
            }
            catch (Exception E)
            {
                // With outTrans, a failure returns false but leaves the caller's transaction open
                // for the caller to roll back. The message box and log run in both cases.
                if (outTrans == null) mySqlTrans.Rollback();
                MsgBox.Show(E.Message);
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                // A borrowed transaction's connection is left open for the caller.
                if (outTrans == null && (mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 更新会员储值余额（不提示报错信息）
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="addAmt">增加值</param>
        /// <param name="outTrans">调用方已开启的事务，由调用方提交</param>
        /// <returns></returns>
        public bool SetVipNoRedualAmt2(string vipNo, decimal addAmt, IDbTransaction outTrans = null)
        {
            // Same read-adjust-write as SetVipNoRedualAmt; the two differ only in how a failure is
            // reported.
            string amtValue = string.Empty;
            string strEncrypt = string.Empty;

            // As in SetVipNoRedualAmt, the read runs inside the update transaction, or inside the
            // caller's one when it is given.
            string mStrSql = "select residual_amt from t_zt_vip_recharge_sum with (updlock, holdlock) where vip_no = @vipNo";

            //更新余额
            IDbTransaction mySqlTrans = outTrans ?? DBHelper.BeginSQLTrans();
            try
            {
                // The locked read runs in the owned or borrowed transaction, which
                // WxsfSaveVipSavingAdd passes in so that its flow row and the balance change
                // commit together.
                DataTable dt = DBHelper.GetData(mStrSql, new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }, mySqlTrans);
                foreach (DataRow Ndr in dt.Rows)
                {
                    amtValue = SISString.TryStr(Ndr["residual_amt"]);
                    string resultAmt = string.Empty;
                    // An empty stored value starts the sum from zero.
                    if (!string.IsNullOrEmpty(amtValue))
                    {
                        resultAmt = SISString.TryStr(GFunc.StrDeccrypt2020(amtValue));
                    }
                    // For example, a stored 0.00 plus addAmt 110 becomes 110, which is then
                    // re-encoded.
                    resultAmt = SISString.TryStr(SISString.TryDec(resultAmt) + addAmt);
                    strEncrypt = GFunc.StrEncrypt2020(resultAmt);
                }

                // Without a sum row for the card this update changes nothing, and true is still
                // returned.
                mStrSql = "update t_zt_vip_recharge_sum set residual_amt= @RedualAmt where vip_no = @vipNo";
                try
                {
                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
                            new SqlParameter("@RedualAmt", SISString.TryStr(strEncrypt)),
                            new SqlParameter("@vipNo", SISString.TryStr(vipNo))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Committed here only when the transaction is owned.
                if (outTrans == null) mySqlTrans.Commit();
                return true;
            }
            catch (Exception E)
            {
                // Logged without a message box. A borrowed transaction is left for the caller to
                // roll back.
                if (outTrans == null) mySqlTrans.Rollback();
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                // Only an owned connection is closed.
                if (outTrans == null && (mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 获取会员储值现有余额
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <returns></returns>
        public decimal GetVipNoRedualAmt(string vipNo)
        {
            // Plain read with no transaction and no lock hints, used by every model lookup and by
            // GetVipInfoRelation.
            string mStrSql = "select residual_amt from t_zt_vip_recharge_sum where vip_no = @vipNo";
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) });
            string amtValue = string.Empty;
            decimal amount = 0;
            // Each row for the card is decoded and added, so rows of 30.00 and 20.00 give 50.00. A
            // card with no row gives 0.
            foreach (DataRow Ndr in dt.Rows)
            {
                amtValue = SISString.TryStr(Ndr["residual_amt"]);
                decimal resultAmt = 0.0M;
                // An empty stored value adds nothing.
                if (!string.IsNullOrEmpty(amtValue))
                {
                    resultAmt = SISString.TryDec(GFunc.StrDeccrypt2020(amtValue));
                }

                // The decoded amounts accumulate in decimal, so no rounding happens between rows.
                amount += resultAmt;
            }
            return amount;
        }

        /// <summary>
        /// 获取会员储值剩余可用积分
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public decimal GetVipAccNum(string vipNo)
        {
            // Point balance read from t_zt_vip_acc_sum.surplus_num, the encoded column that
            // UpdateAccChargeSum writes.
            string strSql = "select surplus_num from t_zt_vip_acc_sum where vip_no = @vipNo ";
            object objRst = DBHelper.GetSingle(strSql, new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) }); //获取查询内容
            if (objRst != null)
            {
                // The stored scalar is decoded with GFunc.StrDeccrypt2020 and converted to
                // decimal.
                return SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(objRst)));
            }
            else
            {
                // A card with no points sum row reports 0.
                return 0;
            }
        }

        /// <summary>
        /// 获取会员类型HashTable
        /// </summary>
        /// <returns></returns>
        public Hashtable GetVipTypeHash()
        {
            // Keys are type_no and values type_name, both trimmed.
            Hashtable hashReturn = new Hashtable();
            string key = "type_no";
            string value = "type_name";
            DataTable dtType = null;
            // The rows come from gVipTBll, so this table reflects whatever GetVipType returns.
            dtType = gVipTBll.GetVipType();
            foreach (DataRow dr in dtType.Rows)
            {
                // Hashtable.Add throws ArgumentException if two rows share a trimmed type_no, so
                // "01" and "01 " collide.
                hashReturn.Add(dr[key].ToString().Trim(), dr[value].ToString().Trim());
            }
            return hashReturn;
        }

        /// <summary>
        /// 删除储值卡
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public bool DelVipInfo(string vipNo)
        {
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // Only the t_zt_vip_info row is deleted; points and recharge flows and sums keep
                // their rows. DeleteExistsVipImportData, by contrast, clears six tables.
                string mStrSql = " delete from t_zt_vip_info where vip_no = @vipNo";
                // vipNo is trimmed. A null vipNo throws inside the try, which shows the message
                // and rethrows.
                DBHelper.ExecuteSql(mStrSql, new SqlParameter[] { new SqlParameter("@vipNo", vipNo.Trim()) }, mySqlTrans);
                // A card number that does not exist deletes nothing, and true is still returned.
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The message is shown to the user, and the exception then still reaches the
                // caller.
                MsgBox.Show("删除数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 批量生成会员卡
        /// </summary>
        /// <param name="listVip"></param>
        /// <returns></returns>
        public bool SaveVipBatchMake(List<t_zt_vip_info> listVip)
        {
            // Works in two phases. Card rows and their initial flow rows are written in one
            // transaction and committed together; balances and point sums are then set per card
            // outside it.
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                string mStrSql = string.Empty;
                string mStrSqlFlow = string.Empty;
                string mStrSqlRecFlow = string.Empty;

                foreach (t_zt_vip_info vipInfo in listVip)
                {
                    // The existence test guards only this insert. A card number already present is
                    // left as it is, but the flow inserts below still run for that entry.
                    mStrSql = @"if not exists(select 1 from t_zt_vip_info where vip_no = @vip_no)
                                begin
                                    insert into t_zt_vip_info(vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,
                                        branch_no,limit_qty,oper_id,oper_date,company,memo,vip_pwd,bth_flag)
                                    values(@vip_no,@card_flowno,@vip_name,@type_no,@status,@vip_sex,@start_date,@end_date,
                                    @branch_no,@limit_qty,@oper_id,@oper_date,@company,@memo,@vip_pwd,@bth_flag)
                                end";

                    try
                    {
                        // bth_flag is passed as it stands on the model, while the other fields go
                        // through SISString converters.
                        DBHelper.ExecuteSql(mStrSql,
                            new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                            new SqlParameter("@card_flowno", SISString.TryStr(vipInfo.card_flowno)),
                            new SqlParameter("@vip_name", SISString.TryStr(vipInfo.vip_name)),
                            new SqlParameter("@type_no", SISString.TryStr(vipInfo.type_no)),
                            new SqlParameter("@status", SISString.TryStr(vipInfo.status)),
                            new SqlParameter("@vip_sex", SISString.TryStr(vipInfo.vip_sex)),
                            new SqlParameter("@start_date",SISString.TryDateTime(vipInfo.start_date)),
                            new SqlParameter("@end_date", SISString.TryDateTime(vipInfo.end_date)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@limit_qty", SISString.TryInt(vipInfo.limit_qty)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@company", SISString.TryStr(vipInfo.company)),
                            new SqlParameter("@memo", SISString.TryStr(vipInfo.memo)),
                            new SqlParameter("@vip_pwd", SISString.TryStr(vipInfo.vip_pwd)),
                            new SqlParameter("@bth_flag", vipInfo.bth_flag)
                                },
                            mySqlTrans
                            );
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    //初始积分
                    if (vipInfo.acc_integral > 0)
                    {
                        // A card with initial points gets one flow row with oper_type '0' and a
                        // memo marking batch creation. acc_num and new_accnum both carry
                        // acc_integral.
                        mStrSqlFlow = @"insert into t_zt_vip_acc_flow(vip_no,branch_no,oper_type,acc_num,old_accnum,new_accnum,oper_id,oper_date,memo,branchNo)
                                    values(@vip_no,@branch_no,@oper_type,@acc_num,@old_accnum,@new_accnum,@oper_id,@oper_date,@memo,@branchNo)";
                        try
                        {
                            DBHelper.ExecuteSql(mStrSqlFlow,
                                new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@oper_type", SISString.TryStr("0")),
                            new SqlParameter("@acc_num", SISString.TryDec(vipInfo.acc_integral)),
                            new SqlParameter("@old_accnum", SISString.TryStr(vipInfo.acc_integral)),
                            new SqlParameter("@new_accnum", SISString.TryDec(vipInfo.acc_integral)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@memo", SISString.TryStr("批量生成卡初始积分值")),
                            new SqlParameter("@branchNo", SISString.TryStr(vipInfo.branch_no))
                                },
                                mySqlTrans
                                );
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                    }

                    //初始余额
                    if (vipInfo.residual_amt > 0)
                    {
                        // A card with an initial balance gets one recharge flow row: oper_type
                        // '0', pay_way "RMB", coin_rate 1. add_amt is the credited residual_amt
                        // and pay_amt is pay_sumamt, so 120 credited for 100 paid records both
                        // figures.
                        mStrSqlRecFlow = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo)";
                        try
                        {
                            DBHelper.ExecuteSql(mStrSqlRecFlow,
                                new SqlParameter[]{
                                    new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                                    new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                                    new SqlParameter("@oper_type", SISString.TryStr("0")),
                                    new SqlParameter("@pay_way", SISString.TryStr("RMB")),
                                    new SqlParameter("@coin_rate", SISString.TryDec(1)),
                                    new SqlParameter("@add_amt", SISString.TryDec(vipInfo.residual_amt)),
                                    new SqlParameter("@pay_amt", SISString.TryDec(vipInfo.pay_sumamt)),
                                    new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                                    new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                                    new SqlParameter("@memo", SISString.TryStr("批量生成卡初始充值"))
                                }
                                , mySqlTrans
                                );
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
                // Phase one ends here. Everything after runs in separate transactions, so a
                // failure below does not undo the cards or flow rows already committed.
                mySqlTrans.Commit();

                // listAcc is created only when at least one card has points, so no sum write
                // happens for a batch without points.
                List<t_zt_vip_accsum> listAcc = null;
                foreach (t_zt_vip_info vipInfo in listVip)
                {
                    if (vipInfo.residual_amt > 0)
                    {
                        // Each balance goes through SetVipNoRedualAmt, which adds residual_amt to
                        // any existing decoded balance in its own transaction. A failure is logged
                        // with the card number and the loop continues.
                        if (!SetVipNoRedualAmt(vipInfo.vip_no, vipInfo.residual_amt))
                        {
                            LogWriter.WriteLog("会员卡[" + vipInfo.vip_no + "]初始值余额更新失败！", true);
                        }
                    }
                    if (vipInfo.acc_integral > 0)
                    {
                        if (listAcc == null)
                        {
                            listAcc = new List<t_zt_vip_accsum>();
                        }
                        t_zt_vip_accsum acc = new t_zt_vip_accsum();
                        acc.vip_no = vipInfo.vip_no;
                        // acc_sum and surplus_num both become sum_salenum + acc_integral, encoded;
                        // 0 + 200 gives 200 in both. SaveVipSourceAccOrAmtImport sets acc_sum
                        // differently.
                        acc.acc_sum = GFunc.StrEncrypt2020((vipInfo.sum_salenum + vipInfo.acc_integral).ToString());
                        acc.surplus_num = GFunc.StrEncrypt2020((vipInfo.sum_salenum + vipInfo.acc_integral).ToString());
                        listAcc.Add(acc);
                    }
                }
                if (listAcc != null)
                {
                    // All point sums are written in one call to GVipAccBll.SetVipAccSumInfoCrypt.
                    GVipAccBll gas = new GVipAccBll();
                    gas.SetVipAccSumInfoCrypt(listAcc);
                }
            }
            catch (Exception E)
            {
                mySqlTrans.Rollback();
                MsgBox.Show(E.Message);
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
            // Reached when both phases completed without an exception. Per-card balance failures
            // are logged but still end in true.
            return true;
        }


        /// <summary>
        /// 积分流水账明细表
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="vipNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public DataTable GetVipAccDetailRpt(DateTime dtBegin, DateTime dtEnd, string vipNo, string vipFlow, string branchNo, string vipType, string status, int pageIndex, int pageSize, ref int totalCount)
        {
            // The card number and flow number become contains patterns ("123" becomes "%123%"),
            // while branchNo becomes a prefix ("01" becomes "01%"). A lone "%" is left alone.
            // vipType and status are bound as given here, so callers pass "%" themselves for no
            // filter. A null filter throws on Equals.
            if (!vipNo.Equals("%"))
            {
                vipNo = "%" + vipNo + "%";
            }
            if (!vipFlow.Equals("%"))
            {
                vipFlow = "%" + vipFlow + "%";
            }

            if (!branchNo.Equals("%"))
            {
                branchNo = branchNo + "%";
            }

            // Flow rows joined to their card. oper_type is shown as its label, and acc_num is
            // negated for codes '3', '4', '6' and '7': a '4' row of 200 shows -200 while a '2' row
            // of 200 shows 200. branch_no is cut to the length that dbo.fn_gethqlen() returns.
            string mStrSql = @" select a.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status,left(b.branch_no,dbo.fn_gethqlen()) as branch_no,
                                    (case b.oper_type when '0' then '初始值' when '1' then '赠送积分' when '2' then '消费积分'
                                        when '3' then '积分转储值' when '4' then '积分兑换' when '5' then '积分奖励'
                                        when '6' then '积分支付' when '7' then '积分扣减' when '8' then '积分支付取消' else '其他' end) as oper_type,
	                                (case when b.oper_type in ('3','4','6','7') then -1 else 1 end * b.acc_num) as acc_num,
                                    b.old_accnum,b.new_accnum,b.sale_amt,b.oper_id,b.oper_date,b.memo
                                from t_zt_vip_info a inner join t_zt_vip_acc_flow b on a.vip_no = b.vip_no
                                where (b.oper_date between @dtBegin and @dtEnd)  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status";

            // Dates are sent as "yyyy-MM-dd HH:mm:ss" strings, and BETWEEN includes both ends, so
            // an end of 23:59:59 covers the whole last day. status is a fixed one-character ANSI
            // string, enough for "%" or a single status code.
            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", vipNo, DbType.String),
                    new SugarParameter("@vipFlow", vipFlow, DbType.String),
                    new SugarParameter("@vipType", vipType, DbType.String),
                    new SugarParameter("@status",status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", branchNo, DbType.String)};
            // SqlSugar pages the query ordered by vip_no, returns one page and writes the full row
            // count into totalCount.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no").ToDataTablePage(pageIndex, pageSize, ref totalCount);
            return dt;
        }


        /// <summary>
        /// 积分交易汇总表（按会员）
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public DataTable GetVipAccMasterRpt(DateTime dtBegin, DateTime dtEnd, string vipNo, string vipFlow, string branchNo, string vipType, string status, int pageIndex, int pageSize, ref int totalCount)
        {
            // Same pattern widening as the detail report. vipType and status are not defaulted
            // here either.
            if (!vipNo.Equals("%"))
            {
                vipNo = "%" + vipNo + "%";
            }
            if (!vipFlow.Equals("%"))
            {
                vipFlow = "%" + vipFlow + "%";
            }

            if (!branchNo.Equals("%"))
            {
                branchNo = branchNo + "%";
            }

            // Per-card sums over the filtered flows. sum_salenum adds codes '0', '1', '2' and '5'.
            // sum_deductionnum adds '3', '4', '6' and '7' and subtracts '8'. sum_surplusnum
            // subtracts '3', '4', '6' and '7' and adds the rest. Flows of '2' 100, '6' 30 and '8'
            // 10 give 100, 20 and 80. sale_qty counts every '2' flow of the card, with no date or
            // branch filter.
            string mStrSql = @"select b.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status,
                                  isnull(sum((case when oper_type in ('0','1','2','5') then 1 else 0 end) * b.acc_num),0) as sum_salenum,
                                  isnull(sum((case when b.oper_type in ('3','4','6','7') then 1 when b.oper_type in ('8') then -1  else 0 end)* b.acc_num ),0) as sum_deductionnum,
                                  isnull(sum((case when oper_type in ('3','4','6','7') then -1 else 1 end) * b.acc_num),0) as sum_surplusnum,
                                  (select count(1) from t_zt_vip_acc_flow f where f.vip_no = b.vip_no and f.oper_type = '2') as sale_qty,
                                  sum(isnull(b.sale_amt,0)) as sale_sumamt,'   ' as memo
                                from t_zt_vip_info a inner join t_zt_vip_acc_flow b on a.vip_no = b.vip_no
                                where (b.oper_date between @dtBegin and @dtEnd)  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status group by b.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status ";

            // The same parameter set as the detail report; the dates are inclusive text bounds.
            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", vipNo, DbType.String),
                    new SugarParameter("@vipFlow", vipFlow, DbType.String),
                    new SugarParameter("@vipType", vipType, DbType.String),
                    new SugarParameter("@status",status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", branchNo, DbType.String)};
            // Pages the grouped rows in vip_no order; totalCount counts cards, not flows.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no").ToDataTablePage(pageIndex, pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 储值明细账
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="vipNo"></param>
        /// <param name="vipFlow"></param>
        /// <param name="branchNo"></param>
        /// <param name="vipType"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public DataTable GetVipSavDetailRpt(DateTime dtBegin, DateTime dtEnd, string vipNo, string vipFlow, string branchNo, string vipType, string status, int pageIndex, int pageSize, ref int totalCount)
        {
            // Card and flow numbers become contains patterns, and the branch becomes a prefix.
            if (!vipNo.Equals("%"))
            {
                vipNo = "%" + vipNo + "%";
            }
            if (!vipFlow.Equals("%"))
            {
                vipFlow = "%" + vipFlow + "%";
            }
            if (!branchNo.Equals("%"))
            {
                branchNo = branchNo + "%";
            }
            // Unlike the points reports, an empty vipType or status falls back to "%", which
            // filters nothing.
            if (string.IsNullOrEmpty(vipType))
            {
                vipType = "%";
            }
            if (string.IsNullOrEmpty(status))
            {
                status = "%";
            }

            // The join keeps only flows with oper_type '2' or '3'. add_amt is negated for '2', so
            // a payment of 30 shows -30 and a return of 10 shows 10.
            string mStrSql = @" select a.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status,left(b.branch_no,dbo.fn_gethqlen()) as branch_no,
                                    (case b.oper_type when '0' then '初始值' when '1' then '会员充值' when '2' then 'POS支付' 
                                        when '3' then '退货' when '4' then '退卡' when '5' then '积分转储值' else '其他' end) as oper_type,
                                    (case when b.oper_type = '2' or b.oper_type = '4' then -1 else 1 end * b.add_amt) as add_amt,
                                    b.pay_amt,b.oper_id,b.oper_date,b.memo
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no and (b.oper_type = '2' or b.oper_type = '3')
                                where (b.oper_date between @dtBegin and @dtEnd)  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", vipNo, DbType.String),
                    new SugarParameter("@vipFlow", vipFlow, DbType.String),
                    new SugarParameter("@vipType", vipType, DbType.String),
                    new SugarParameter("@status",status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", branchNo, DbType.String)};
            // One page in vip_no order; the full count goes to totalCount.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no").ToDataTablePage(pageIndex, pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 储值交易汇总表
        /// </summary>
        /// <param name="dtBegin"></param>
        /// <param name="dtEnd"></param>
        /// <param name="vipNo"></param>
        /// <param name="vipFlow"></param>
        /// <param name="branchNo"></param>
        /// <param name="vipType"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public DataTable GetVipSavMasterRpt(DateTime dtBegin, DateTime dtEnd, string vipNo, string vipFlow, string branchNo, string vipType, string status, int pageIndex, int pageSize, ref int totalCount)
        {
            // Same widening and defaults as the stored-value detail report.
            if (!vipNo.Equals("%"))
            {
                vipNo = "%" + vipNo + "%";
            }
            if (!vipFlow.Equals("%"))
            {
                vipFlow = "%" + vipFlow + "%";
            }
            if (!branchNo.Equals("%"))
            {
                branchNo = branchNo + "%";
            }
            if (string.IsNullOrEmpty(vipType))
            {
                vipType = "%";
            }
            if (string.IsNullOrEmpty(status))
            {
                status = "%";
            }

            // Grouped per card and head-branch prefix over flows '2' and '3'. pay_sumamt is
            // payments minus returns: 50 and 20 paid with 5 returned gives 65. pay_qty counts '2'
            // flows minus '3' flows for that card and prefix across all dates. residual_amt is the
            // stored column, not decoded here, and residual_amt0 is a constant 0.00.
            string mStrSql = @" select b.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status,left(b.branch_no,dbo.fn_gethqlen()) as branch_no,
                                 --sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.add_amt,0)) as add_sumamt,
                                 sum(case when b.oper_type = '2' then 1 when b.oper_type = '3' then -1 else 0 end * isnull(b.add_amt,0)) as pay_sumamt,
                                    c.residual_amt as residual_amt,0.00 residual_amt0,
                                 --(select count(1) from t_zt_vip_recharge_flow f where f.vip_no = b.vip_no and left(f.branch_no,dbo.fn_gethqlen()) = left(b.branch_no,dbo.fn_gethqlen()) and f.oper_type in ('0','1','5')) as add_qty,
                                 ((select count(1) from t_zt_vip_recharge_flow f where f.vip_no = b.vip_no and left(f.branch_no,dbo.fn_gethqlen()) = left(b.branch_no,dbo.fn_gethqlen()) and f.oper_type = '2') - 
                                 (select count(1) from t_zt_vip_recharge_flow f where f.vip_no = b.vip_no and left(f.branch_no,dbo.fn_gethqlen()) = left(b.branch_no,dbo.fn_gethqlen()) and f.oper_type = '3')) as pay_qty,
                                 '' as memo
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
                                    inner join t_zt_vip_recharge_sum c on a.vip_no = c.vip_no
                                where (b.oper_date between @dtBegin and @dtEnd)  and b.oper_type in ('2','3')  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status group by b.vip_no,a.card_flowno,a.vip_name,a.type_no,a.status,left(b.branch_no,dbo.fn_gethqlen()),c.residual_amt ";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", vipNo, DbType.String),
                    new SugarParameter("@vipFlow", vipFlow, DbType.String),
                    new SugarParameter("@vipType", vipType, DbType.String),
                    new SugarParameter("@status",status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", branchNo, DbType.String)};
            // totalCount counts card-and-branch groups.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no").ToDataTablePage(pageIndex, pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 会员卡统计表
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipSavCardRpt(TempVipAccRpt temp)
        {
            // The filter fields of temp are rewritten in place, so afterwards the caller's temp
            // holds patterns such as "%123%". Passing the same object again wraps them a second
            // time, giving "%%123%%", which matches the same rows.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.vipFlow.Equals("%"))
            {
                temp.vipFlow = "%" + temp.vipFlow + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            // An empty type or status becomes "%".
            if (string.IsNullOrEmpty(temp.vipType))
            {
                temp.vipType = "%";
            }
            if (string.IsNullOrEmpty(temp.status))
            {
                temp.status = "%";
            }

            // The inner query sums per card and head-branch prefix: add_sumamt over '0', '1' and
            // '5', pay_sumamt over '2', and counts of each within the date range. The outer query
            // folds those rows into one row per card, with its stored residual_amt, its info
            // branch_no and vip_name. A card recharged 100 at branch 01 and 50 at 02 shows
            // add_sumamt 150.
            string mStrSql = @"  select  t.vip_no,t.card_flowno,t.type_no,t.status,c.residual_amt,0.00 residual_amt0, 
                                 sum(t.add_sumamt) as add_sumamt,sum(t.pay_sumamt) as pay_sumamt,sum(t.add_qty) as add_qty,sum(t.pay_qty) as pay_qty,
                                 ti.branch_no,ti.vip_name
                                 from (
                                 select b.vip_no,a.card_flowno,a.type_no,a.status,
                                 sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.add_amt,0)) as add_sumamt,
                                 sum(case when b.oper_type = '2' then 1 else 0 end * isnull(b.add_amt,0)) as pay_sumamt,
                                 (select count(1) from t_zt_vip_recharge_flow rf where rf.vip_no = b.vip_no and left(rf.branch_no,dbo.fn_gethqlen()) = left(b.branch_no,dbo.fn_gethqlen()) and (rf.oper_date between @dtBegin and @dtEnd) and rf.oper_type in ('0','1','5')) as add_qty,
                                 ((select count(1) from t_zt_vip_recharge_flow rf where rf.vip_no = b.vip_no and left(rf.branch_no,dbo.fn_gethqlen()) = left(b.branch_no,dbo.fn_gethqlen()) and (rf.oper_date between @dtBegin and @dtEnd) and rf.oper_type in ('2'))) as pay_qty
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
                                where (b.oper_date between @dtBegin and @dtEnd) and b.oper_type in ('0','1','5','2')  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status group by b.vip_no,a.card_flowno,a.type_no,a.status,left(b.branch_no,dbo.fn_gethqlen()) )t  inner join t_zt_vip_info ti on t.vip_no = ti.vip_no  inner join t_zt_vip_recharge_sum c on t.vip_no = c.vip_no group by t.vip_no,t.card_flowno,t.type_no,t.status,c.residual_amt,ti.branch_no,ti.vip_name ";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@vipFlow", temp.vipFlow, DbType.String),
                    new SugarParameter("@vipType", temp.vipType, DbType.String),
                    new SugarParameter("@status",temp.status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};
            // totalCount is local and is copied to temp.totalCount after paging.
            int totalCount = 0;
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            // The caller reads the full card count from temp.
            temp.totalCount = totalCount;
            return dt;
        }

        /// <summary>
        /// 储值日充值汇总
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipRechargeDaySumRpt(TempVipAccRpt temp)
        {
            // temp's filter fields are widened in place, as in GetVipSavCardRpt.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.vipFlow.Equals("%"))
            {
                temp.vipFlow = "%" + temp.vipFlow + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            if (string.IsNullOrEmpty(temp.vipType))
            {
                temp.vipType = "%";
            }
            if (string.IsNullOrEmpty(temp.status))
            {
                temp.status = "%";
            }
            // Rows are grouped by day, head-branch prefix and pay_way; convert style 120 cut to 10
            // characters gives the day as "yyyy-mm-dd". Gifts come from t_zt_vip_savgiv_flow rows
            // of givamt_type '0' tied to the recharge by add_flowno = flow_no. A recharge with no
            // gift adds 0 through the left join and isnull.
            string mStrSql = @"  select  convert(varchar(10),b.oper_date,120) oper_date,
                                left(b.branch_no,dbo.fn_gethqlen()) as branch_no,b.pay_way,
                                isnull(sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.add_amt,0)),0) as add_sumamt,
                                isnull(sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.pay_amt,0)),0) as pay_sumamt,
                                sum(isnull(sf.giv_amt,0))  giv_sumamt
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
                                left join t_zt_vip_savgiv_flow sf on sf.vip_no=b.vip_no and sf.add_flowno=b.flow_no and sf.givamt_type='0'
                                where (b.oper_date between @dtBegin and @dtEnd) and b.oper_type in ('0','1','5')  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status group by convert(varchar(10),b.oper_date,120),left(b.branch_no,dbo.fn_gethqlen()),b.pay_way ";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@vipFlow", temp.vipFlow, DbType.String),
                    new SugarParameter("@vipType", temp.vipType, DbType.String),
                    new SugarParameter("@status",temp.status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};
            int totalCount = 0;
            // Newest day first; the day text sorts the same as the dates.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("oper_date desc").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            temp.totalCount = totalCount;
            return dt;
        }

        /// <summary>
        /// 储值按小店 交易汇总
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipBranchChargeSumRpt(TempVipAccRpt temp)
        {
            // Filters are widened in place on temp.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.vipFlow.Equals("%"))
            {
                temp.vipFlow = "%" + temp.vipFlow + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            if (string.IsNullOrEmpty(temp.vipType))
            {
                temp.vipType = "%";
            }
            if (string.IsNullOrEmpty(temp.status))
            {
                temp.status = "%";
            }

            // One row per head-branch prefix. add_sumamt (credited) and real_sumamt (paid) cover
            // '0', '1' and '5', pay_sumamt is '2' minus '3', and gifts are joined as in the daily
            // report. One branch with a recharge of 110 for 100 paid, a payment of 40 and a return
            // of 5 gives 110, 100 and 35.
            string mStrSql = @" select left(b.branch_no,dbo.fn_gethqlen()) branch_no,
                                sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.add_amt,0)) as add_sumamt,
                                isnull(sum(case when b.oper_type in ('0','1','5') then 1 else 0 end * isnull(b.pay_amt,0)),0) as real_sumamt,
                                sum(case when b.oper_type = '2' then 1 when b.oper_type = '3' then -1 else 0 end * isnull(b.add_amt,0)) as pay_sumamt,
                                sum(isnull(sf.giv_amt,0))  giv_sumamt
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
                                left join t_zt_vip_savgiv_flow sf on sf.vip_no=b.vip_no and sf.add_flowno=b.flow_no and sf.givamt_type='0'
                                where (b.oper_date between @dtBegin and @dtEnd) and b.oper_type in  ('0','1','5','2','3')
                                and a.vip_no like @vipNo and a.card_flowno like @vipFlow
                                and b.branch_no like @branchNo and a.type_no like @vipType
                                and a.status like @status
                                group by left(b.branch_no,dbo.fn_gethqlen()) ";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@vipFlow", temp.vipFlow, DbType.String),
                    new SugarParameter("@vipType", temp.vipType, DbType.String),
                    new SugarParameter("@status",temp.status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};
            int totalCount = 0;
            // Ordered by branch prefix; the group count is written back to temp.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("branch_no").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            temp.totalCount = totalCount;
            return dt;
        }

        /// <summary>
        /// 储值明细账
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipChargeRecordRpt(TempVipAccRpt temp)
        {
            // Filters are widened in place on temp.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.vipFlow.Equals("%"))
            {
                temp.vipFlow = "%" + temp.vipFlow + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            if (string.IsNullOrEmpty(temp.vipType))
            {
                temp.vipType = "%";
            }
            if (string.IsNullOrEmpty(temp.status))
            {
                temp.status = "%";
            }

            // Lists recharge-type flows ('0', '1', '5'), one per row. rebate_amt is add_amt minus
            // pay_amt, so 110 credited for 100 paid gives 10. oper_date is returned as text, style
            // 121 cut to 19 characters.
            string mStrSql = @" select a.vip_no,a.vip_name,a.type_no,left(b.branch_no,dbo.fn_gethqlen()) as branch_no,
                                    (case b.oper_type when '0' then '初始值' when '1' then '会员充值' when '2' then 'POS支付' 
                                        when '3' then '退货' when '4' then '退卡' when '5' then '积分转储值' else '其他' end) as oper_type,
                                    b.add_amt,b.flow_no,b.pay_way,(b.add_amt - b.pay_amt) rebate_amt,
                                    b.pay_amt,b.oper_id,convert(varchar(19),b.oper_date,121) oper_date,b.memo
                                from t_zt_vip_info a inner join t_zt_vip_recharge_flow b on a.vip_no = b.vip_no
                                where (b.oper_date between @dtBegin and @dtEnd)  and b.oper_type in ('0','1','5')  and a.vip_no like @vipNo and a.card_flowno like @vipFlow and b.branch_no like @branchNo and a.type_no like @vipType and a.status like @status";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@vipFlow", temp.vipFlow, DbType.String),
                    new SugarParameter("@vipType", temp.vipType, DbType.String),
                    new SugarParameter("@status",temp.status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};
            int totalCount = 0;
            // Ordering by the 19-character date text sorts newest first, just as the underlying
            // datetime would.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("oper_date desc").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 储值消费记录表
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipChargePayRecordRpt(TempVipPayItemRpt temp)
        {
            // Only vipNo and branchNo are widened. An empty operId becomes "%"; a non-empty one is
            // matched with LIKE as given.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            if (string.IsNullOrEmpty(temp.operId))
            {
                temp.operId = "%";
            }

            // Payments with pay_way 'SAV' from t_rm_payflow. The inner join keeps only card
            // numbers that exist as members, and pay_amount is exposed as add_amt.
            string mStrSql = @" select a.card_no vip_no,a.oper_id,left(a.branch_no,dbo.fn_gethqlen()) as branch_no,
                                    convert(varchar(19),a.oper_date,121) oper_date,a.flow_no,a.pay_amount add_amt,a.com_no
                                from t_rm_payflow a inner join t_zt_vip_info zt on a.card_no=zt.vip_no
                                where (a.oper_date between @dtBegin and @dtEnd)  and a.pay_way in ('SAV')  and a.card_no like @vipNo and a.oper_id like @operId and a.branch_no like @branchNo";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@operId", temp.operId, DbType.String),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};
            int totalCount = 0;
            // Ordered by card, then by the oper_date text.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no,oper_date").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 储值消费明细表
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public DataTable GetVipChargeItemRecordRpt(TempVipPayItemRpt temp)
        {
            // Same filter handling as the payment record report.
            if (!temp.vipNo.Equals("%"))
            {
                temp.vipNo = "%" + temp.vipNo + "%";
            }
            if (!temp.branchNo.Equals("%"))
            {
                temp.branchNo = temp.branchNo + "%";
            }
            if (string.IsNullOrEmpty(temp.operId))
            {
                temp.operId = "%";
            }
            // Sale lines of transactions paid with 'SAV'. posflow, possale and pospay are tied by
            // pos_no, items by item_no, and the card must exist in t_zt_vip_info. sale_price shows
            // 0 for sell_way 'C'. source_money is source_price times sale_qnty cast to
            // numeric(16,4): 12.5 × 3 gives 37.5000. distinct drops identical result lines.
            string mStrSql = @" SELECT distinct t_rm_possale.flow_id, flow_no = t_rm_posflow.flow_no,    
                branch_no = t_rm_posflow.branch_no,              item_no = t_rm_possale.item_no,           
                source_price = t_rm_possale.source_price,       
                sale_price = (case t_rm_possale.sell_way when 'C' then 0 else t_rm_possale.sale_price end ),      
                sale_qnty = t_rm_possale.sale_qnty,         
                sale_money = t_rm_possale.sale_money,cast(t_rm_possale.source_price*t_rm_possale.sale_qnty as numeric(16,4)) as source_money,            
                oper_id = t_rm_posflow.oper_id,            

                oper_date = convert(varchar(19),t_rm_posflow.oper_date,121),                     
                item_name = t_bd_item_info.item_name,     
                vip_no = t_rm_pospay.card_no,t_bd_item_info.main_supcust
                FROM t_rm_posflow, t_bd_item_info, t_rm_possale,t_rm_pospay,t_zt_vip_info zt 
                WHERE ( ( t_rm_posflow.pos_no = t_rm_possale.pos_no ) and ( t_rm_possale.pos_no = t_rm_pospay.pos_no) and
                        (zt.vip_no=t_rm_pospay.card_no and t_rm_possale.item_no = t_bd_item_info.item_no )) 
                                and (t_rm_posflow.oper_date between @dtBegin and @dtEnd) and t_rm_pospay.pay_way ='SAV' and t_rm_pospay.card_no like @vipNo  and t_rm_posflow.branch_no like @branchNo and t_rm_posflow.oper_id like @operId";

            SugarParameter[] parameters = new SugarParameter[] { 
					new SugarParameter("@dtBegin", temp.dtBegin.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@dtEnd", temp.dtEnd.ToString("yyyy-MM-dd HH:mm:ss"), DbType.String),
                    new SugarParameter("@vipNo", temp.vipNo, DbType.String),
                    new SugarParameter("@operId", temp.operId, DbType.String),
                    new SugarParameter("@branchNo", temp.branchNo, DbType.String)};

            int totalCount = 0;
            // One page ordered by card and date text.
            DataTable dt = Db.SqlQueryable<object>(mStrSql).AddParameters(parameters).OrderBy("vip_no,oper_date").ToDataTablePage(temp.pageIndex, temp.pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public string GetVipState(string vipNo, string col)
        {
            // mStrSql holds the result text here, not SQL.
            string mStrSql = "";
            // The column name is quoted by QuoteColumnName and its value converted to varchar(20);
            // longer string values are cut to 20 characters. col "status" yields the card's status
            // text.
            string colData = "select CONVERT(varchar(20)," + QuoteColumnName(col) + ") as colData from t_zt_vip_info where vip_no = @vipNo";
            DataTable dt = DBHelper.GetData(colData.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) });
            // No row gives an empty string; with several rows the last value read is returned.
            foreach (DataRow Ndr in dt.Rows)
            {
                mStrSql= SISString.TryStr( Ndr["colData"]);
            }
            return mStrSql;
        }

        /// <summary>
        /// 判断会员是否有效期内
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public bool GetVipCheckDate(string vipNo)
        {
            StringBuilder mStrSql = new StringBuilder();
            // getdate() is the database server's clock, and BETWEEN includes both ends, so a card
            // is valid exactly at its start_date and end_date. A NULL date makes the test fail,
            // and false is returned.
            mStrSql.Append("select 1 from t_zt_vip_info where (getdate() between start_date and end_date) and vip_no = @vipNo");
            object objRst = DBHelper.GetSingle(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) });
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更新会员状态无交易
        /// </summary>
        /// <param name="status"></param>
        /// <param name="dayMonth"></param>
        /// <returns></returns>
        public bool UpdateVipNoSaleStatus(string status,string dayMonth)
        {
            // The whole update runs in an owned transaction committed after the single statement.
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // Months count as 30 days, so dayMonth "3" sets the cutoff to 90 days ago. Only
                // cards with status '0' change, and only if they started before the cutoff and
                // have no points or recharge flow after it. With "6", a card started 200 days ago
                // whose last flow was 190 days ago gets @status; one with a flow 10 days ago keeps
                // '0'.
                string mStrSql = @" update t_zt_vip_info set status = @status 
                            where status = '0' and start_date < dateadd(dd, - @dayMonth * 30,getdate())
	                            and vip_no not in(select vip_no from t_zt_vip_acc_flow 
                                            where oper_date > dateadd(dd, - @dayMonth * 30,getdate()))
	                            and vip_no not in(select vip_no from t_zt_vip_recharge_flow 
                                            where oper_date > dateadd(dd, - @dayMonth * 30,getdate()))";
                // dayMonth is converted with SISString.TryDec before binding, so the
                // multiplication happens in SQL.
                DBHelper.ExecuteSql(mStrSql,
                    new SqlParameter[]{
                        new SqlParameter("@status", SISString.TryStr(status)),
                        new SqlParameter("@dayMonth", SISString.TryDec(dayMonth))
                    },
                    mySqlTrans);
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the message is shown and the exception rethrown; Commit never ran,
                // and the connection is closed in finally.
                MsgBox.Show("更新数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 更新会员状态
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdateVipStatus(string vipNo, string status)
        {
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // Sets any status value for one card. An unknown card number changes nothing and
                // still returns true.
                string mStrSql = @" update t_zt_vip_info set status = @status where vip_no = @vipNo";
                DBHelper.ExecuteSql(mStrSql,
                    new SqlParameter[]{
                        new SqlParameter("@status", SISString.TryStr(status)),
                        new SqlParameter("@vipNo", SISString.TryStr(vipNo))
                    },
                    mySqlTrans);
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The message is shown and the exception passed on to the caller.
                MsgBox.Show("更新数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }


        /// <summary>
        /// 保存会员资料导入
        /// </summary>
        /// <returns></returns>
        public bool SaveVipSourceImportMake()
        {

            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // All import work happens inside the stored procedure pr_pub_zt_importvipinfo.
                // This method only wraps the call in a transaction and commits it.
                string mStrSql = " exec pr_pub_zt_importvipinfo";
                DBHelper.ExecuteSql(mStrSql, mySqlTrans);
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Shows the error and rethrows, so callers see the exception rather than false.
                MsgBox.Show("导入会员档案基础数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }
        
        /// <summary>
        /// 保存会员充值导入
        /// </summary>
        /// <param name="listVip"></param>
        /// <param name="inVip">导入会员档案</param>
        /// <returns></returns>
        public bool SaveVipSourceAccOrAmtImport(List<t_zt_vip_info> listVip,bool inVip=false)
        {
            // Two phases, as in SaveVipBatchMake. inVip decides whether card rows are inserted
            // too; with inVip false, only the initial flows and sums are written.
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                string mStrSql = string.Empty;
                string strSqlFlow = string.Empty;
                string strSqlRecFlow = string.Empty;

                foreach (t_zt_vip_info vipInfo in listVip)
                {
                    if (inVip)
                    {
                        // The insert covers the full profile except recommend_card and
                        // ali_face_id. An existing vip_no skips it, while the flows below still
                        // run.
                        mStrSql = @"if not exists(select 1 from t_zt_vip_info where vip_no = @vip_no)
                                begin
                                    insert into t_zt_vip_info(vip_no,card_flowno,type_no,vip_name,status,start_date,end_date,branch_no,
                                            father_card,limit_qty,vip_tax,member_date,face_id,wx_id,oper_id,oper_date,
                                            social_id,vip_sex,marriage,birthday,bth_flag,nation,vip_tel,vip_mobile,
                                            vip_email,vip_zip,vip_add,blood_type,company,homeplace,reg_place,live_place,
                                            salary_level,duty,height,weight,degree,favor,memo,vip_pwd)
                                    values(@vip_no,@card_flowno,@type_no,@vip_name,@status,@start_date,@end_date,@branch_no,
                                            @father_card,@limit_qty,@vip_tax,@member_date,@face_id,@wx_id,@oper_id,@oper_date,
                                            @social_id,@vip_sex,@marriage,@birthday,@bth_flag,@nation,@vip_tel,@vip_mobile,
                                            @vip_email,@vip_zip,@vip_add,@blood_type,@company,@homeplace,@reg_place,@live_place,
                                            @salary_level,@duty,@height,@weight,@degree,@favor,@memo,@vip_pwd)
                                end";

                        try
                        {
                            // vip_mobile is written through GFunc.StrEncryptPhone, as in
                            // SaveVipInfo.
                            DBHelper.ExecuteSql(mStrSql,
                                new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr( vipInfo.vip_no)),
                            new SqlParameter("@card_flowno", SISString.TryStr(vipInfo.card_flowno)),
                            new SqlParameter("@type_no", SISString.TryStr(vipInfo.type_no)),
                            new SqlParameter("@vip_name", SISString.TryStr(vipInfo.vip_name)),                            
                            new SqlParameter("@status",SISString.TryStr(vipInfo.status)),
                            new SqlParameter("@start_date", SISString.TryDateTime(vipInfo.start_date)),
                            new SqlParameter("@end_date", SISString.TryDateTime(vipInfo.end_date)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@father_card", SISString.TryStr(vipInfo.father_card)),   
                            new SqlParameter("@limit_qty", SISString.TryInt(vipInfo.limit_qty)),
                            new SqlParameter("@vip_tax", SISString.TryDec(vipInfo.vip_tax)),
                            new SqlParameter("@member_date", SISString.TryDateTime(vipInfo.member_date)),
                            new SqlParameter("@face_id", SISString.TryStr(vipInfo.face_id)),
                            new SqlParameter("@wx_id",SISString.TryStr(vipInfo.wx_id)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date",SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@social_id",SISString.TryStr(vipInfo.social_id)),
                            new SqlParameter("@vip_sex", SISString.TryStr(vipInfo.vip_sex)),
                            new SqlParameter("@marriage", SISString.TryStr(vipInfo.marriage)),
                            new SqlParameter("@birthday", SISString.TryDateTime(vipInfo.birthday)),
                            new SqlParameter("@bth_flag", SISString.TryStr(vipInfo.bth_flag)),
                            new SqlParameter("@nation", SISString.TryStr(vipInfo.nation)),
                            new SqlParameter("@vip_tel", SISString.TryStr(vipInfo.vip_tel)),
                            new SqlParameter("@vip_mobile", SISString.TryStr(GFunc.StrEncryptPhone(vipInfo.mobile))),
                            new SqlParameter("@vip_email", SISString.TryStr(vipInfo.vip_email)),
                            new SqlParameter("@vip_zip", SISString.TryStr(vipInfo.vip_zip)),
                            new SqlParameter("@vip_add", SISString.TryStr(vipInfo.vip_add)),
                            new SqlParameter("@blood_type", SISString.TryStr(vipInfo.blood_type)),
                            new SqlParameter("@company", SISString.TryStr(vipInfo.company)),
                            new SqlParameter("@homeplace", SISString.TryStr(vipInfo.homeplace)),
                            new SqlParameter("@reg_place", SISString.TryStr(vipInfo.reg_place)),
                            new SqlParameter("@live_place", SISString.TryStr(vipInfo.live_place)),
                            new SqlParameter("@salary_level", SISString.TryStr(vipInfo.salary_level)),
                            new SqlParameter("@duty", SISString.TryStr(vipInfo.duty)),
                            new SqlParameter("@height", SISString.TryDec(vipInfo.height)),
                            new SqlParameter("@weight", SISString.TryDec(vipInfo.weight)),
                            new SqlParameter("@degree", SISString.TryStr(vipInfo.degree)),
                            new SqlParameter("@favor", SISString.TryStr(vipInfo.favor)),
                            new SqlParameter("@memo", SISString.TryStr(vipInfo.memo)),
                            new SqlParameter("@vip_pwd", SISString.TryStr(vipInfo.vip_pwd))
                                },
                                mySqlTrans
                                );
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }

                    //初始积分
                    if (vipInfo.acc_integral > 0)
                    {
                        // Initial points flow with oper_type '0' and an import memo, written
                        // whether or not inVip inserted the card.
                        strSqlFlow = @"insert into t_zt_vip_acc_flow(vip_no,branch_no,oper_type,acc_num,old_accnum,new_accnum,oper_id,oper_date,memo,branchNo)
                                    values(@vip_no,@branch_no,@oper_type,@acc_num,@old_accnum,@new_accnum,@oper_id,@oper_date,@memo,@branchNo)";
                        try
                        {
                            DBHelper.ExecuteSql(strSqlFlow,
                                new SqlParameter[]{
                            new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                            new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                            new SqlParameter("@oper_type", SISString.TryStr("0")),
                            new SqlParameter("@acc_num", SISString.TryDec(vipInfo.acc_integral)),
                            new SqlParameter("@old_accnum", SISString.TryStr(vipInfo.acc_integral)),
                            new SqlParameter("@new_accnum", SISString.TryDec(vipInfo.acc_integral)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                            new SqlParameter("@memo", SISString.TryStr("导入会员初始积分值")),
                            new SqlParameter("@branchNo", SISString.TryStr(vipInfo.branch_no))
                                },
                                mySqlTrans
                                );
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }

                    //初始余额
                    if (vipInfo.residual_amt > 0)
                    {
                        // Initial recharge flow with add_amt credited and pay_amt paid, in the
                        // same shape as the batch creation rows.
                        strSqlRecFlow = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@oper_id,@oper_date,@memo)";
                        try
                        {
                            DBHelper.ExecuteSql(strSqlRecFlow,
                                new SqlParameter[]{
                                    new SqlParameter("@vip_no", SISString.TryStr(vipInfo.vip_no)),
                                    new SqlParameter("@branch_no", SISString.TryStr(vipInfo.branch_no)),
                                    new SqlParameter("@oper_type", SISString.TryStr("0")),
                                    new SqlParameter("@pay_way", SISString.TryStr("RMB")),
                                    new SqlParameter("@coin_rate", SISString.TryDec(1)),
                                    new SqlParameter("@add_amt", SISString.TryDec(vipInfo.residual_amt)),
                                    new SqlParameter("@pay_amt", SISString.TryDec(vipInfo.pay_sumamt)),
                                    new SqlParameter("@oper_id", SISString.TryStr(vipInfo.oper_id)),
                                    new SqlParameter("@oper_date", SISString.TryDateTime(vipInfo.oper_date)),
                                    new SqlParameter("@memo", SISString.TryStr("导入会员初始充值"))
                                }
                                , mySqlTrans
                                );
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
                // Phase one commits. Balance and sum updates below run in their own transactions.
                mySqlTrans.Commit();

                List<t_zt_vip_accsum> listAcc = null;
                foreach (t_zt_vip_info vipInfo in listVip)
                {
                    if (vipInfo.residual_amt > 0)
                    {
                        // Each balance is added through SetVipNoRedualAmt; a failure is logged
                        // with the card number.
                        if (!SetVipNoRedualAmt(vipInfo.vip_no, vipInfo.residual_amt))
                        {
                            LogWriter.WriteLog("会员卡[" + vipInfo.vip_no + "]导入初始值余额更新失败！", true);
                        }
                    }
                    if (vipInfo.acc_integral > 0)
                    {
                        if (listAcc == null)
                        {
                            listAcc = new List<t_zt_vip_accsum>();
                        }
                        t_zt_vip_accsum acc = new t_zt_vip_accsum();
                        acc.vip_no = vipInfo.vip_no;
                        // Here acc_sum keeps only sum_salenum, while surplus_num adds
                        // acc_integral: sum_salenum 500 and acc_integral 100 give acc_sum 500 and
                        // surplus_num 600.
                        acc.acc_sum = GFunc.StrEncrypt2020(vipInfo.sum_salenum.ToString());
                        acc.surplus_num = GFunc.StrEncrypt2020((vipInfo.sum_salenum + vipInfo.acc_integral).ToString());
                        listAcc.Add(acc);
                    }
                }
                if (listAcc != null)
                {
                    GVipAccBll gas = new GVipAccBll();
                    // One call writes every collected points sum.
                    gas.SetVipAccSumInfoCrypt(listAcc);
                }
            }
            catch (Exception E)
            {
                mySqlTrans.Rollback();
                MsgBox.Show(E.Message);
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
            // Returned when both phases finished without an exception.
            return true;
        }

        /// <summary>
        /// 清除会员资料相关数据
        /// </summary>
        /// <returns></returns>
        public bool DelZtVipInfoImportMake()
        {
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // Empties the card table and the four points and recharge tables in one batch;
                // TRUNCATE removes every row, with no filter. t_zt_vip_savgiv_flow and the
                // commission table are not touched here.
                string mStrSql = @" truncate table t_zt_vip_info;
                                   truncate table t_zt_vip_acc_flow;truncate table t_zt_vip_acc_sum;
                                   truncate table t_zt_vip_recharge_flow;truncate table t_zt_vip_recharge_sum;";
                DBHelper.ExecuteSql(mStrSql, mySqlTrans);
                // Committed as one unit with the five truncations.
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Shows the message and rethrows.
                MsgBox.Show("清除会员资料数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }



        /// <summary>
        /// 获取会员源表数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetSourceVipAccOrAmtImport()
        {
            StringBuilder strSql = new StringBuilder();
            // Runs the source procedure only when an object of type "P" with that name exists.
            // Otherwise null is returned, so callers must handle null rather than an empty table.
            if (DBHelper.DbObjectExists("pr_pub_getsource_vipaccOrAmtimport", "P"))
            {
                strSql.Append("pr_pub_getsource_vipaccOrAmtimport ");
                SqlParameter[] pras = new SqlParameter[] { };
                return DBHelper.GetData(strSql.ToString(), pras, true);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 获取会员数量
        /// </summary>
        /// <returns></returns>
        public int GetVipInfoCount()
        {
            // Counts every card row, with no branch or status filter.
            string mStrSql = "select count(1) from t_zt_vip_info";
            object objRst = DBHelper.GetSingle(mStrSql); //获取查询内容
            if(objRst != null)
            {
                // The scalar is converted to int.
                return Convert.ToInt32(objRst);
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// true when the card's send_flag is '1', the state that UpdateVipSendBranch sets and under
        /// which SaveVipInfo keeps branch_no.
        /// </summary>
        public bool GetVipSendCheck(string vipNo)
        {
            string mStrSql = "select 1 from t_zt_vip_info where vip_no = @vipNo and send_flag = '1' ";
            object objRst = DBHelper.GetSingle(mStrSql, new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) });
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更新发卡门店
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public bool UpdateVipSendBranch(string vipNo, string branchNo)
        {
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // Sets the issuing branch and marks send_flag '1' in one statement. From then on
                // SaveVipInfo and SaveVipInfo2 leave branch_no as it is, and PosSaveVipInfo never
                // writes it.
                string mStrSql = @" update t_zt_vip_info set branch_no = @branchNo,send_flag = '1' where vip_no = @vipNo";
                DBHelper.ExecuteSql(mStrSql,
                    new SqlParameter[]{
                        new SqlParameter("@branchNo", SISString.TryStr(branchNo)),
                        new SqlParameter("@vipNo", SISString.TryStr(vipNo))
                    },
                    mySqlTrans);
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback runs before the message and the rethrow.
                mySqlTrans.Rollback();
                MsgBox.Show("更新发卡门店数据失败：错误信息：" + ex.Message);
                throw ex;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 会员档案是否已加密处理
        /// </summary>
        /// <returns></returns>
        public bool GetVipInfoMobileEncrypt()
        {
            // true while at least one row still has a non-empty value in the plain mobile column.
            // SetVipMobileCrypt blanks that column, so once every row is converted this returns
            // false.
            string mStrSql = "select 1 from t_zt_vip_info where isnull(mobile,'') <> '' ";
            object objRst = DBHelper.GetSingle(mStrSql);
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取会员相关电话数据
        /// </summary>
        /// <returns></returns>
        internal DataTable GetVipMobileInfo()
        {
            try
            {
                // The first batch copies t_zt_vip_info into t_zt_vip_info_temp with SELECT INTO,
                // but only if no user table of that name exists yet. The copy is therefore taken
                // once, and later calls keep it.
                string strSql = @"if not exists(select 1 from sysobjects where name='t_zt_vip_info_temp' and type='U')
                                begin
                                    select * into t_zt_vip_info_temp from t_zt_vip_info
                                end";
                DBHelper.GetData(strSql);

                // Returns the vip_no and mobile pairs that still hold a plain mobile; group by
                // drops repeated pairs.
                strSql = "select vip_no,mobile from t_zt_vip_info where isnull(mobile,'') <> '' group by vip_no,mobile ";
                return DBHelper.GetData(strSql);
            }
            catch (Exception ex)
            {

                // A failure in either step is logged, and null is returned instead of a table.
                LogWriter.WriteErrLog(ex);
                return null;
            }
        }

        /// <summary>
        /// 更新加密号码的电话
        /// </summary>
        /// <param name="vipList"></param>
        /// <returns></returns>
        internal bool SetVipMobileCrypt(List<t_zt_vipmobile> vipList)
        {
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // For each card, the plain mobile is blanked and vip_mobile is set to the value
                // supplied in the list, which this method writes unchanged.
                string mStrSql = @" update t_zt_vip_info
                                set mobile = '', vip_mobile = @vip_mobile
                                where vip_no = @vip_no";
                // One update per list entry, all on the same transaction.
                foreach (t_zt_vipmobile vip in vipList)
                {
                    try
                    {
                        DBHelper.ExecuteSql(mStrSql,
                            new SqlParameter[]{new SqlParameter("@vip_no", SISString.TryStr(vip.vip_no)),
                                               new SqlParameter("@vip_mobile", SISString.TryStr(vip.vip_mobile))},
                            mySqlTrans);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }

                // All cards are committed together. One failed update rolls back every card in the
                // list and returns false.
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                mySqlTrans.Rollback();
                LogWriter.WriteErrLog(ex);
                return false;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 获取会员列表
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="cardFlowno"></param>
        /// <param name="vipName"></param>
        /// <param name="status"></param>
        /// <param name="socialId"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public DataTable GetVipInfoByCon(string vipNo, string cardFlowno, string vipName, string status, string socialId, string mobile
            , string vipType, int pageIndex, int pageSize, ref int totalCount)
        {
            StringBuilder strSql = new StringBuilder();
            // acc_integral and amount are constant zeros. where 1=1 lets each filter below be
            // appended with a leading "and".
            string mStrSql = @" select vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                                    0.00 acc_integral,
                                    vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,
                                    face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                                    homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,
                                    vip_pwd,amount=0.00,oper_id,oper_date,time_stamp
                                from t_zt_vip_info f
                            where 1=1";

            strSql.Append(mStrSql);
            // A filter is added only for a non-empty input, judged on the raw values before they
            // are widened below.
            if (!string.IsNullOrEmpty(vipNo))
            {
                strSql.Append(" and f.vip_no like @vipNo ");
            }
            if (!string.IsNullOrEmpty(cardFlowno))
            {
                strSql.Append(" and f.card_flowno like @cardFlowno ");
            }
            if (!string.IsNullOrEmpty(vipName))
            {
                strSql.Append(" and f.vip_name like @vipName ");
            }
            if (!string.IsNullOrEmpty(status))
            {
                strSql.Append(" and f.status = @status ");
            }
            if (!string.IsNullOrEmpty(socialId))
            {
                strSql.Append(" and f.social_id like @socialId ");
            }
            if (!string.IsNullOrEmpty(mobile))
            {
                // mobile is compared for equality with vip_mobile as given; no
                // GFunc.StrEncryptPhone step is applied here.
                strSql.Append(" and f.vip_mobile = @mobile ");
            }
            if (!string.IsNullOrEmpty(vipType))
            {
                strSql.Append(" and f.type_no = @vipType ");
            }
            // Same branch restriction as the other list queries.
            if (spCon.Gparam.branchModel == "2")
            {
                strSql.Append(" and f.branch_no = @branchNo");
            }

            totalCount = 0;

            // vipNo, cardFlowno, vipName and socialId become contains patterns ("Li" becomes
            // "%Li%"); status and mobile stay exact. Parameters for skipped filters are still
            // bound but unused.
            vipNo = "%" + SISString.TryStr(vipNo) + "%";
            cardFlowno = "%" + SISString.TryStr(cardFlowno) + "%";
            vipName = "%" + SISString.TryStr(vipName) + "%";
            status = SISString.TryStr(status);
            socialId = "%" + SISString.TryStr(socialId) + "%";
            mobile = SISString.TryStr(mobile);
            string branchNo = spCon.Gparam.BranchNo;

            // status is bound as a one-character fixed ANSI string, and @vipType has no explicit
            // type.
            SugarParameter[] pms = new SugarParameter[]{
                new SugarParameter("@vipNo", vipNo, DbType.String),
                new SugarParameter("@cardFlowno", cardFlowno, DbType.String),
                new SugarParameter("@vipName", vipName, DbType.String),
                new SugarParameter("@status",status, DbType.AnsiStringFixedLength, ParameterDirection.Input, 1),
                new SugarParameter("@socialId", socialId, DbType.String),
                new SugarParameter("@mobile", mobile, DbType.String),
                new SugarParameter("@branchNo", branchNo, DbType.String),
                new SugarParameter("@vipType", vipType)
            };
            // No OrderBy is given before paging, unlike the reports. totalCount receives the full
            // match count.
            DataTable dt = Db.SqlQueryable<object>(strSql.ToString()).AddParameters(pms).ToDataTablePage(pageIndex, pageSize, ref totalCount);
            return dt;
        }

        /// <summary>
        /// 通过会员得到会员信息(根据微信人脸id、匹配)
        /// </summary>
        /// <param name="strFaceid">人脸id</param>
        /// <returns></returns>
        public t_zt_vip_info GetVipInfoModByFaceid(string strFaceid)
        {
            // The face id is converted with TryStr and bound as VarChar(120).
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@faceid", SqlDbType.VarChar, 120)};
            parameters[0].Value = SISString.TryStr(strFaceid);
            string mStrSql = @" vip_no,card_flowno,vip_name,type_no,status,vip_sex,start_date,end_date,birthday,bth_flag,
                            sum_salenum = 0.00,--(select sum(sum_salenum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            sum_deductionnum = (select sum(sum_deductionnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            acc_integral = 0.00,  --(select sum(sum_surplusnum) from t_zt_vip_acc_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_sumamt = (select SUM(pay_sumamt) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            pay_qty = (select SUM(pay_qty) from t_zt_vip_recharge_sum where vip_no = t_zt_vip_info.vip_no),
                            vip_mobile,father_card,recommend_card,social_id,branch_no,limit_qty,vip_tax,member_date,oper_id,oper_date,
                            face_id,wx_id,marriage,nation,vip_tel,vip_email,vip_zip,vip_add,blood_type,company,
                            homeplace,reg_place,live_place,salary_level,duty,height,weight,degree,favor,memo,vip_pwd,
                            send_flag,ali_face_id
                            from t_zt_vip_info ";

            // One id is tried against both the WeChat face_id and the ali_face_id columns. top 1
            // without ordering picks one card if the id matches different cards in each column.
            mStrSql = " select top 1 " + mStrSql + " where face_id = @faceid or ali_face_id=@faceid";

            // The model is replaced by null when no card matches.
            t_zt_vip_info model = new t_zt_vip_info();
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), parameters, false);
            if (dt.Rows.Count <= 0)
            {
                model = null;
            }

            // At most one pass, because of top 1.
            foreach (DataRow Ndr in dt.Rows)
            {
                model.vip_no = SISString.TryStr(Ndr["vip_no"]);
                model.card_flowno = SISString.TryStr(Ndr["card_flowno"]);
                model.vip_name = SISString.TryStr(Ndr["vip_name"]);
                model.type_no = SISString.TryStr(Ndr["type_no"]);
                model.status = SISString.TryStr(Ndr["status"]);
                model.start_date = SISString.TryDateTime(Ndr["start_date"]);
                model.end_date = SISString.TryDateTime(Ndr["end_date"]);
                model.branch_no = SISString.TryStr(Ndr["branch_no"]);
                model.father_card = SISString.TryStr(Ndr["father_card"]);
                model.recommend_card = SISString.TryStr(Ndr["recommend_card"]);
                model.limit_qty = SISString.TryInt(Ndr["limit_qty"]);
                model.vip_tax = SISString.TryDec(Ndr["vip_tax"]);
                model.member_date = SISString.TryDateTime(Ndr["member_date"]);
                // ali_face_id is selected by this query but not copied below, so the model keeps
                // its default for it.
                model.face_id = SISString.TryStr(Ndr["face_id"]);
                model.wx_id = SISString.TryStr(Ndr["wx_id"]);
                model.social_id = SISString.TryStr(Ndr["social_id"]);
                model.vip_sex = SISString.TryStr(Ndr["vip_sex"]);
                model.marriage = SISString.TryStr(Ndr["marriage"]);
                model.birthday = SISString.TryDateTime(Ndr["birthday"]);
                model.oper_id = SISString.TryStr(Ndr["oper_id"]);
                model.oper_date = SISString.TryDateTime(Ndr["oper_date"]);
                model.bth_flag = SISString.TryStr(Ndr["bth_flag"]);

                // Points and sales totals come from GFunc.GetVipAcc for the found card.
                model.acc_integral = GFunc.GetVipAcc(model.vip_no, "surplus_num");
                model.sum_salenum = GFunc.GetVipAcc(model.vip_no, "acc_sum");
                model.sum_deductionnum = SISString.TryDec(Ndr["sum_deductionnum"]);
                model.pay_sumamt = SISString.TryDec(Ndr["pay_sumamt"]);

                // The decoded balance comes from GetVipNoRedualAmt.
                model.residual_amt = GetVipNoRedualAmt(model.vip_no);
                model.pay_qty = SISString.TryDec(Ndr["pay_qty"]);
                model.nation = SISString.TryStr(Ndr["nation"]);
                model.vip_tel = SISString.TryStr(Ndr["vip_tel"]);
                // The stored phone is turned back into the readable number.
                model.mobile = GFunc.StrDeccryptPhone(SISString.TryStr(Ndr["vip_mobile"]));
                model.vip_email = SISString.TryStr(Ndr["vip_email"]);
                model.vip_zip = SISString.TryStr(Ndr["vip_zip"]);
                model.vip_add = SISString.TryStr(Ndr["vip_add"]);
                model.blood_type = SISString.TryStr(Ndr["blood_type"]);
                model.company = SISString.TryStr(Ndr["company"]);
                model.homeplace = SISString.TryStr(Ndr["homeplace"]);
                model.reg_place = SISString.TryStr(Ndr["reg_place"]);
                model.live_place = SISString.TryStr(Ndr["live_place"]);
                model.salary_level = SISString.TryStr(Ndr["salary_level"]);
                model.duty = SISString.TryStr(Ndr["duty"]);
                model.height = SISString.TryDec(Ndr["height"]);
                model.weight = SISString.TryDec(Ndr["weight"]);
                model.degree = SISString.TryStr(Ndr["degree"]);
                model.favor = SISString.TryStr(Ndr["favor"]);
                model.memo = SISString.TryStr(Ndr["memo"]);
                // The password is passed through GFunc.StrDecrypt.
                model.vip_pwd = GFunc.StrDecrypt(SISString.TryStr(Ndr["vip_pwd"]));
                model.send_flag = SISString.TryStr(Ndr["send_flag"]);

                // Flags are assigned only when gVipTBll confirms them.
                if (gVipTBll.GetVipAccOrSavCheck("acc_flag", model.vip_no))//是否积分卡
                {
                    model.acc_flag = "0";
                }

                if (gVipTBll.GetVipAccOrSavCheck("saving_flag", model.vip_no)) //是否储值卡
                {
                    model.saving_flag = "1";
                }
            }
            // Returns null or the single card found.
            return model;
        }


        /// <summary>
        /// 获取会员信息(根据人脸id)
        /// </summary>
        /// <param name="faceType">人脸类型 wx=微信，ali=阿里</param>
        /// <param name="strFaceid">faceid</param>
        /// <param name="strVipNo">会员号</param>
        /// <returns></returns>
        public bool GetVipInfoModByExistsFaceid(string faceType,string strFaceid,string strVipNo)
        {
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@faceid", SqlDbType.VarChar, 120),
                    new SqlParameter("@vipNo",SqlDbType.VarChar, 120)};
            parameters[0].Value = SISString.TryStr(strFaceid);
            parameters[1].Value = SISString.TryStr(strVipNo);

            string mStrSql = string.Empty;
            // faceType "ali" checks ali_face_id and "wx" checks face_id; the comparison is
            // case-sensitive string equality.
            if (faceType == "ali")
            {
                // true when a card other than strVipNo already holds the id: binding id F to card
                // A returns true if card B has F, but A holding F itself does not count.
                mStrSql = "select 1 from t_zt_vip_info where vip_no <> @vipNo and ali_face_id=@faceid";
            }
            if (faceType == "wx")
            {
                mStrSql = "select 1 from t_zt_vip_info where vip_no <> @vipNo and face_id=@faceid";
            }

            // A non-null scalar means another card owns the id.
            object objRst = DBHelper.GetSingle(mStrSql, parameters);
            if (objRst != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更新会员对应阿里或微信的Faceid
        /// </summary>
        /// <param name="faceType">wx=微信，ali=阿里</param>
        /// <param name="strFaceid">faceid</param>
        /// <param name="strVipNo">会员号</param>
        /// <returns></returns>
        public bool UpdateVipBindingFaceid(string faceType,string strFaceid,string strVipNo)
        {
            SqlParameter[] parameters = new SqlParameter[] { 
					new SqlParameter("@faceid", SqlDbType.VarChar, 120),
                    new SqlParameter("@vipNo",SqlDbType.VarChar, 120)};
            parameters[0].Value = SISString.TryStr(strFaceid);
            parameters[1].Value = SISString.TryStr(strVipNo);

            string mStrSql = string.Empty;
            // The faceType values select the column exactly as in GetVipInfoModByExistsFaceid.
            if (faceType == "ali")
            {
                mStrSql = "update t_zt_vip_info set ali_face_id=@faceid where vip_no=@vipNo";
            }
            if (faceType == "wx")
            {
                mStrSql = "update t_zt_vip_info set face_id=@faceid where vip_no=@vipNo";
            }

            // Runs without a transaction. true when at least one row changed; false for an unknown
            // card number.
            return DBHelper.ExecuteSql(mStrSql, parameters) > 0;
        }


        /// <summary>
        /// 使用自主收银支付的会员积分抵扣交易，返回会员积分抵扣信息
        /// </summary>
        /// <param name="flowNo">交易流水</param>
        /// <param name="branchNo">门店编码</param>
        /// <returns></returns>
        public DataTable GetSelfPosVipAccData(string flowNo,string branchNo)
        {
            SqlParameter[] pras = new SqlParameter[]{new SqlParameter("@flowNo", SqlDbType.VarChar,120),
                                                     new SqlParameter("@branchNo", SqlDbType.VarChar, 200)};
            pras[0].Value = flowNo;
            pras[1].Value = branchNo;

            // Points flow rows for one transaction flow_no at one branch, with the card's
            // surplus_num from the sum table as vip_point in its stored, undecoded form. isnull
            // turns a missing surplus into ''.
            string mStrSql = @"select a.flow_no,
            a.vip_no card_id,
            a.acc_num vip_acc,
            vip_point=(select isnull(surplus_num,'') from t_zt_vip_acc_sum c where c.vip_no=b.vip_no)
            from t_zt_vip_acc_flow a inner join t_zt_vip_info b  on a.vip_no = b.vip_no
            where a.flow_no = @flowNo
            and a.branch_no = @branchNo";

            // Several flow rows for the same flow_no give several result rows.
            return DBHelper.GetData(mStrSql.ToString(), pras);
        }
        
        /// <summary>
        /// 使用自主收银支付的会员金额抵扣交易，返回会员金额抵扣信息
        /// </summary>
        /// <param name="flowNo"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public DataTable GetSelfPosVipAmountData(string flowNo, string branchNo)
        {
            SqlParameter[] pras = new SqlParameter[] { new SqlParameter("@flowNo", SqlDbType.VarChar, 120),
                                                       new SqlParameter("@branchNo", SqlDbType.VarChar, 200)};
            pras[0].Value = flowNo;
            pras[1].Value = branchNo;

            // Same shape for stored-value flows: add_amt as amount_pay, and the stored
            // residual_amt, not decoded, as amount_remain.
            string mStrSql = @"
            select a.flow_no,
            a.vip_no card_id,
            a.add_amt amount_pay,
            --b.acc_num-b.dec_num as vip_point 
            amount_remain=(select isnull(residual_amt,'') from t_zt_vip_recharge_sum c where c.vip_no=b.vip_no)
            from t_zt_vip_recharge_flow a inner join t_zt_vip_info b  on a.vip_no = b.vip_no
            where a.flow_no = @flowNo
            and a.branch_no = @branchNo";
            return DBHelper.GetData(mStrSql.ToString(), pras);
        }


        /// <summary>
        /// 获取分销员返佣金额(按几日取消)
        /// </summary>
        /// <param name="vipNo">会员卡</param>
        /// <param name="day">天数</param>
        /// <returns></returns>
        public decimal getDeductAmt(string vipNo,int day)
        {
            // The card number is bound as VarChar(30) and the day count as Int.
            SqlParameter[] colums = new SqlParameter[] { 
                new SqlParameter("@vipNo",SqlDbType.VarChar, 30),
                new SqlParameter("@day",SqlDbType.Int)};
            colums[0].Value = SISString.TryStr(vipNo);
            colums[1].Value = day;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT isnull(SUM(res.deduct_amt),0) deduct_amt ");
            strSql.Append("FROM t_zt_vip_fx_deduct_flow res ");
            strSql.Append("WHERE res.father_card = @vipNo ");
            strSql.Append("AND isnull(res.fa_status,'0') = '0' ");
            // DATEDIFF counts day boundaries crossed, so with day 7 a row dated seven calendar
            // days ago counts even if fewer than 168 hours have passed. Only rows with fa_status
            // NULL or '0' are summed, and isnull returns 0 when none qualify.
            strSql.Append("AND DATEDIFF (day,res.oper_date,GETDATE())>=CONVERT(int,@day) ");
            DataTable dt = DBHelper.GetData(strSql.ToString(), colums, false);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The single aggregate row holds the sum.
                return SISString.TryDec(dt.Rows[0]["deduct_amt"]);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取分销员返佣金额明细(按几日取消)(按小程序的小程序宝)
        /// </summary>
        /// <param name="vipNo">会员卡</param>
        /// <param name="day">天数</param>
        /// <returns></returns>
        public DataTable getDeductAmtWx(string vipNo, int day)
        {
            SqlParameter[] colums = new SqlParameter[] { 
                new SqlParameter("@vipNo",SqlDbType.VarChar, 30),
                new SqlParameter("@day",SqlDbType.Int)};
            colums[0].Value = SISString.TryStr(vipNo);
            colums[1].Value = day;

            // Selects the same rows that getDeductAmt sums, with their full columns plus a
            // constant update_flag '0'. Rows are ordered by smallest deduct_amt first, then by
            // oldest.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT flow_id,father_card,card_id,deduct_no,flow_no,branch_no,oper_date,item_no,sale_qty,");
            strSql.Append("     sale_amt,deduct_rate,deduct_amt, push_way,plan_no,deduct_type,fa_status,fa_date,");
            strSql.Append("     fa_flow_no,deduct_rate2,memo,'0' as update_flag ");
            strSql.Append("FROM t_zt_vip_fx_deduct_flow res ");
            strSql.Append("WHERE res.father_card = @vipNo ");
            strSql.Append("AND isnull(res.fa_status,'0') = '0' ");
            strSql.Append("AND DATEDIFF (day,res.oper_date,GETDATE())>=CONVERT(int,@day) ");
            strSql.Append("ORDER BY deduct_amt, oper_date ");
            DataTable dt = DBHelper.GetData(strSql.ToString(), colums, false);
            return dt;
        }

        public string getSheetNo(string sheetId, string branchNo)
        {
            StringBuilder strSql = new StringBuilder();
            string result = string.Empty;
            strSql.Append("sp_getsheetno ");
            SqlParameter[] parameter = new SqlParameter[]{
				new SqlParameter("@sheet_id", sheetId){SqlDbType = SqlDbType.VarChar,Size=2},
				new SqlParameter("@branch_no",branchNo){SqlDbType = SqlDbType.VarChar,Size=6},
				new SqlParameter("@v_no",""){SqlDbType = SqlDbType.VarChar,Size=20,Direction=ParameterDirection.Output}};
            DBHelper.GetProSingle(strSql.ToString(), ref result, parameter);
            return result;
        }

        /// <summary>
        /// 更新会员返佣金额已返单号
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="updateTime"></param>
        /// <param name="flowNo"></param>
        /// <param name="day"></param>
        /// <param name="iTrans"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool SetDeductFlow(string vipNo, string updateTime, string flowNo, int day, IDbTransaction iTrans, ref string errMsg)
        {
            try
            {
                // Marks as settled the same set that getDeductAmt sums: the card's unsettled rows
                // at least @day days old get fa_status '1', plus fa_date and fa_flow_no.
                string mStrSql = @" UPDATE t_zt_vip_fx_deduct_flow SET fa_status = '1',fa_date = @updatetime,fa_flow_no= @flow_no 
	                             WHERE father_card=@vip_no 
                                   AND ISNULL(fa_status,'0') = '0'
		                           AND DATEDIFF (day,oper_date,GETDATE()) >= CONVERT(int,@day) ";

                SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@vip_no", vipNo),
                    new SqlParameter("@updatetime",updateTime),
                    new SqlParameter("@flow_no",flowNo),
                    new SqlParameter("@day",day)};

                // Runs on the caller's iTrans. Nothing is committed here, and on failure the
                // transaction is left to the caller while errMsg carries the reason.
                DBHelper.ExecuteSql(mStrSql, parameters, iTrans);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 更新会员返佣金额已返单号(按小程序的小程序宝)
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="updateTime"></param>
        /// <param name="flowNo"></param>
        /// <param name="day"></param>
        /// <param name="iTrans"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool SetDeductFlowWx(string vipNo, string updateTime, string flowNo, int day, List<int> lst, IDbTransaction iTrans, ref string errMsg)
        {
            try
            {
                // Same settlement, restricted by one flow_id per statement. An id that fails the
                // other conditions updates nothing.
                string strSql = @" UPDATE t_zt_vip_fx_deduct_flow SET fa_status = '1',fa_date = @updatetime,fa_flow_no= @flow_no 
	                             WHERE father_card=@vip_no 
                                   AND ISNULL(fa_status,'0') = '0'
		                           AND DATEDIFF (day,oper_date,GETDATE()) >= CONVERT(int,@day) 
                                   AND flow_id = @flowId ";
                string mStrSql = string.Empty;
                // One update per id in lst; an empty list updates nothing and returns true. The
                // first failure stops the loop, and earlier updates remain in iTrans for the
                // caller to keep or roll back.
                for (int i=0;i< lst.Count;i++)
                {
                    mStrSql = strSql;
                    SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@vip_no", vipNo),
                    new SqlParameter("@updatetime",updateTime),
                    new SqlParameter("@flow_no",flowNo),
                    new SqlParameter("@day",day),
                    new SqlParameter("flowId",lst[i])};

                    DBHelper.ExecuteSql(mStrSql, parameters, iTrans);
                }
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 会员返佣金额转入会员储值余额
        /// </summary>
        /// <param name="vipSavAdd"></param>
        /// <param name="iTrans">调用方已开启的事务，由调用方提交</param>
        /// <returns></returns>
        public bool WxsfSaveVipSavingAdd(t_zt_vip_recharge_flow vipSavAdd, ref string errMsg, IDbTransaction iTrans = null)
        {
            string mStrSql = string.Empty;
            // A borrowed iTrans is never committed, rolled back or closed here.
            IDbTransaction mySqlTrans = iTrans ?? DBHelper.BeginSQLTrans();
            try
            {
                // Writes one recharge flow row with the model's flow_no, gift amount, gift points
                // and limit settings.
                mStrSql = @"insert into t_zt_vip_recharge_flow(vip_no,branch_no,flow_no,oper_type,pay_way,coin_rate,add_amt,pay_amt,giv_amt,giv_acc,limit_type,limit_amt,oper_id,oper_date,memo)
                                    values(@vip_no,@branch_no,@flow_no,@oper_type,@pay_way,@coin_rate,@add_amt,@pay_amt,@giv_amt,@giv_acc,@limit_type,@limit_amt,@oper_id,@oper_date,@memo)";
                try
                {
                    // An empty memo gets the default recharge text; a null memo stays null.
                    vipSavAdd.memo = vipSavAdd.memo == "" ? "会员充值" : vipSavAdd.memo;

                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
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
                            new SqlParameter("@limit_type",SISString.TryStr(vipSavAdd.limit_type)),
                            new SqlParameter("@limit_amt", SISString.TryDec(vipSavAdd.limit_amt)),
                            new SqlParameter("@oper_id", SISString.TryStr(vipSavAdd.oper_id)),
                            new SqlParameter("@oper_date", SISString.TryDateTime(vipSavAdd.oper_date)),
                            new SqlParameter("@memo", SISString.TryStr(vipSavAdd.memo))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The balance rises by add_amt plus gift, e.g. 100 + 10 gives 110. This runs in the
                // same transaction as the flow row, so a failed credit rolls the row back too.
                if (!SetVipNoRedualAmt2(vipSavAdd.vip_no, vipSavAdd.add_amt + SISString.TryDec(vipSavAdd.giv_amt), mySqlTrans))
                {
                    throw new Exception("会员卡[" + vipSavAdd.vip_no + "]充值余额更新失败WxsfSetVipNoRedualAmt！");
                }
                // Commit only when the transaction is owned.
                if (iTrans == null) mySqlTrans.Commit();
            }
            catch (Exception E)
            {
                // errMsg receives the reason. With iTrans, the caller must roll back the flow row.
                if (iTrans == null) mySqlTrans.Rollback();
                errMsg = "写入充值流水失败！错误信息：" + E.Message;
                return false;
            }
            finally
            {
                // Only an owned connection is closed.
                if (iTrans == null && (mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 更新会员储值余额(微信收银)
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="addAmt"></param>
        /// <returns></returns>
        public bool WxsfSetVipNoRedualAmt(string vipNo, decimal addAmt)
        {
            string amtValue = string.Empty;
            string strEncrypt = string.Empty;

            // The balance is read before the transaction and without lock hints, then written in a
            // separate transaction, whereas SetVipNoRedualAmt does both inside one locked
            // transaction.
            string mStrSql = "select residual_amt from t_zt_vip_recharge_sum where vip_no = @vipNo";
            DataTable dt = DBHelper.GetData(mStrSql.ToString(), new SqlParameter[] { new SqlParameter("@vipNo", SISString.TryStr(vipNo)) });
            // As in the other balance writers, an empty stored value starts from zero; with
            // several rows the last row decides the new value.
            foreach (DataRow Ndr in dt.Rows)
            {
                amtValue = SISString.TryStr(Ndr["residual_amt"]);
                string resultAmt = string.Empty;
                if (!string.IsNullOrEmpty(amtValue))
                {
                    resultAmt = SISString.TryStr(GFunc.StrDeccrypt2020(amtValue));
                }
                // Stored 40.00 plus addAmt 15 gives 55, which is then re-encoded.
                resultAmt = SISString.TryStr(SISString.TryDec(resultAmt) + addAmt);
                strEncrypt = GFunc.StrEncrypt2020(resultAmt);
            }


            //更新余额
            IDbTransaction mySqlTrans = DBHelper.BeginSQLTrans();
            try
            {
                // A card with no sum row is left unchanged, and true is still returned.
                mStrSql = "update t_zt_vip_recharge_sum set residual_amt= @RedualAmt where vip_no = @vipNo";
                try
                {
                    DBHelper.ExecuteSql(mStrSql,
                        new SqlParameter[]{
                            new SqlParameter("@RedualAmt", SISString.TryStr(strEncrypt)),
                            new SqlParameter("@vipNo", SISString.TryStr(vipNo))
                                },
                        mySqlTrans
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Commits the single update.
                mySqlTrans.Commit();
                return true;
            }
            catch (Exception E)
            {
                // Rolled back and logged; false is returned with no message shown.
                mySqlTrans.Rollback();
                LogWriter.WriteErrLog(E);
                return false;
            }
            finally
            {
                if ((mySqlTrans.Connection != null) && (mySqlTrans.Connection.State != ConnectionState.Closed))
                {
                    mySqlTrans.Connection.Close();
                }
            }
        }
        /// <summary>
        /// 获取会员佣金
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public decimal getCommissionAmt(string vipNo,int day)
        {
            SqlParameter[] colums = new SqlParameter[] { 
                new SqlParameter("@vipNo",SqlDbType.VarChar, 30),
                new SqlParameter("@day",SqlDbType.Int)
            };
            colums[0].Value = SISString.TryStr(vipNo);
            colums[1].Value = day;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT SUM(deduct_amt) as amt ");
            strSql.Append("	FROM t_zt_vip_fx_deduct_flow f ");
            // An empty vipNo makes the second test true for every row, so the sum covers all
            // cards' unsettled commission at least @day days old.
            strSql.Append(" WHERE (f.father_card = @vipNo or @vipNo = '')");
            strSql.Append("   AND DATEDIFF(day, f.oper_date, GETDATE()) >= CONVERT(int, @day) ");
            strSql.Append("   AND ISNULL(f.fa_status,'0') = '0' ");
            DataTable dt = DBHelper.GetData(strSql.ToString(), colums,false);
            if (dt != null && dt.Rows.Count > 0)
            {
                // SUM over no rows yields NULL, which is passed to SISString.TryDec.
                return SISString.TryDec(dt.Rows[0]["amt"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 获取会员已结转佣金
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public decimal getIncomeAmt(string vipNo)
        {
            SqlParameter[] colums = new SqlParameter[] { 
                new SqlParameter("@vipNo",SqlDbType.VarChar, 30)
            };
            colums[0].Value = SISString.TryStr(vipNo);
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" SELECT SUM(deduct_amt) as amt ");
            strSql.Append("	FROM t_zt_vip_fx_deduct_flow f ");
            // An empty vipNo again means all cards.
            strSql.Append("WHERE (f.father_card = @vipNo or @vipNo = '')");
            // Only settled rows (fa_status '1') are summed, whatever their age.
            strSql.Append("	AND f.fa_status = '1' ");
            DataTable dt = DBHelper.GetData(strSql.ToString(), colums,false);
            if (dt != null && dt.Rows.Count > 0)
            {
                return SISString.TryDec(dt.Rows[0]["amt"]);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 删除导入现有会员数据
        /// </summary>
        /// <param name="lstVip"></param>
        /// <returns></returns>
        public bool DeleteExistsVipImportData(List<t_zt_vip_info> lstVip)
        {
            try
            {
                // Opens a SqlSugar transaction on Db; this is separate from DBHelper transactions.
                Db.Ado.BeginTran();

                // lstNo is a lazy projection; each Deleteable below turns Contains into an IN list
                // of these card numbers.
                IEnumerable<string> lstNo = lstVip.Select(t => t.vip_no);

                // Six tables are cleared for the listed cards, all in the same transaction.
                Db.Deleteable<t_zt_vip_info>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();
                Db.Deleteable<t_zt_vip_acc_flow>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();
                Db.Deleteable<t_zt_vip_acc_sum>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();
                Db.Deleteable<t_zt_vip_recharge_flow>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();
                Db.Deleteable<t_zt_vip_recharge_sum>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();
                Db.Deleteable<t_zt_vip_savgiv_flow>().Where(it => lstNo.Contains(it.vip_no)).ExecuteCommand();

                // Committed only when all six deletes succeeded.
                Db.Ado.CommitTran();
            }
            catch (Exception ex)
            {
                // Any failure rolls back all six deletes, is logged and returns false.
                Db.Ado.RollbackTran();

                LogWriter.WriteErrLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取现有会员信息
        /// </summary>
        /// <param name="lstVip"></param>
        /// <returns></returns>
        public List<t_zt_vip_info> GetExistsVipInfoByNo(List<string> lstVip)
        {
            // Contains becomes an IN list. Cards that do not exist are simply absent from the
            // result.
            return Db.Queryable<t_zt_vip_info>().Where(it => lstVip.Contains(it.vip_no)).ToList();
        }
        /// <summary>
        /// 获取现有会员积分统计信息
        /// </summary>
        /// <param name="lstVip"></param>
        /// <returns></returns>
        public List<t_zt_vip_acc_sum> GetExistsVipAccSumByNo(List<string> lstVip)
        {
            // Points sum rows for the listed cards, in stored form.
            return Db.Queryable<t_zt_vip_acc_sum>().Where(it => lstVip.Contains(it.vip_no)).ToList();
        }
        /// <summary>
        /// 获取现有会员储值统计信息
        /// </summary>
        /// <param name="lstVip"></param>
        /// <returns></returns>
        public List<t_zt_vip_recharge_sum> GetExistsVipRechargeSumByNo(List<string> lstVip)
        {
            // Balance sum rows for the listed cards, in stored form.
            return Db.Queryable<t_zt_vip_recharge_sum>().Where(it => lstVip.Contains(it.vip_no)).ToList();
        }

        /// <summary>
        /// 保存会员导入数据
        /// </summary>
        /// <param name="listInsertVip"></param>
        /// <param name="lstInsertAccFlow"></param>
        /// <param name="lstInsertChargeFlow"></param>
        /// <param name="lstUpdateAccSum"></param>
        /// <param name="lstUpdateChargeSum"></param>
        /// <returns></returns>
        public bool SaveVipImportData(List<t_zt_vip_info> listInsertVip, List<t_zt_vip_info> listUpdateVip, List<t_zt_vip_acc_flow> lstInsertAccFlow, List<t_zt_vip_recharge_flow> lstInsertChargeFlow,
            List<t_zt_vip_acc_sum> lstUpdateAccSum, List<t_zt_vip_recharge_sum> lstUpdateChargeSum, List<t_zt_vip_log> lstUpdateLog
            ,Dictionary<string,List<string>> dicUpdateColumns)
        {
            try
            {
                // Everything below is one SqlSugar transaction: any failure rolls back all inserts
                // and updates, is logged and returns false.
                Db.Ado.BeginTran();

                Db.Insertable<t_zt_vip_info>(listInsertVip).ExecuteCommand();

                if (listUpdateVip.Count > 0)
                {
                    string[] colums;
                    foreach (t_zt_vip_info vip in listUpdateVip)
                    {
                        // dicUpdateColumns needs an entry for every card in listUpdateVip; a
                        // missing key throws KeyNotFoundException and rolls everything back. Only
                        // the listed columns are written, so ["vip_name","vip_tel"] leaves every
                        // other column untouched.
                        colums = dicUpdateColumns[vip.vip_no].ToArray();
                        Db.Updateable<t_zt_vip_info>(vip).UpdateColumns(colums).ExecuteCommand();
                    }
                }

                // The flows are inserted after the card rows they refer to.
                Db.Insertable<t_zt_vip_acc_flow>(lstInsertAccFlow).ExecuteCommand();
                Db.Insertable<t_zt_vip_recharge_flow>(lstInsertChargeFlow).ExecuteCommand();

                if (lstUpdateAccSum.Count > 0)
                {
                    // Sum rows are matched by their entity key, and only surplus_num is written;
                    // acc_sum stays as it was.
                    Db.Updateable(lstUpdateAccSum).UpdateColumns(it => new { it.surplus_num }).ExecuteCommand();
                }
                if (lstUpdateChargeSum.Count > 0)
                {
                    // Likewise only residual_amt is written for balance sums.
                    Db.Updateable(lstUpdateChargeSum).UpdateColumns(it => new { it.residual_amt }).ExecuteCommand();
                }

                // Log rows go in last, inside the same transaction.
                Db.Insertable<t_zt_vip_log>(lstUpdateLog).ExecuteCommand();

                Db.Ado.CommitTran();
            }
            catch (Exception ex)
            {
                Db.Ado.RollbackTran();

                LogWriter.WriteErrLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes sum values carried on flow entities. Each points flow sets its card's surplus_num
        /// from new_accnum and acc_sum from acc_sum; each recharge flow sets residual_amt from
        /// after_amt. Values are encoded with GFunc.StrEncrypt2020 before writing.
        /// </summary>
        public bool UpdateAccChargeSum(List<t_zt_vip_acc_flow> lstInsertAccFlow, List<t_zt_vip_recharge_flow> lstInsertChargeFlow)
        {
            bool success = true;

            // Points updates run one statement at a time with no shared transaction. A failing
            // card is logged and marked in success, and the loop moves on, so the other cards keep
            // their writes.
            foreach (t_zt_vip_acc_flow vip in lstInsertAccFlow)
            {
                try
                {
                    // If one card has several flows, each later flow overwrites the earlier one,
                    // leaving the last flow's values.
                    var surplus_num = GFunc.StrEncrypt2020(vip.new_accnum.ToString());
                    var acc_sum = GFunc.StrEncrypt2020(vip.acc_sum.ToString());
                    Db.Updateable<t_zt_vip_acc_sum>()
                        .SetColumns(it => new t_zt_vip_acc_sum
                        {
                            surplus_num = surplus_num,
                            acc_sum = acc_sum,
                        })
                        .Where(t => t.vip_no == vip.vip_no).ExecuteCommand();
                }
                catch(Exception ex)
                {
                    LogWriter.WriteErrLog(ex);
                    success = false;
                }
            }

            // The recharge updates, by contrast, share one transaction, so one failure undoes all
            // of them.
            if (lstInsertChargeFlow.Count > 0)
            {
                try
                {
                    Db.Ado.BeginTran();
                    foreach (t_zt_vip_recharge_flow vip in lstInsertChargeFlow)
                    {
                        // after_amt is encoded before writing; the card then holds that amount,
                        // whatever balance it had before.
                        var residual_amt = GFunc.StrEncrypt2020(vip.after_amt.ToString());
                        Db.Updateable<t_zt_vip_recharge_sum>()
                            .SetColumns(it => it.residual_amt == residual_amt)
                            .Where(t => t.vip_no == vip.vip_no).ExecuteCommand();
                    }
                    Db.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    Db.Ado.RollbackTran();

                    LogWriter.WriteErrLog(ex);
                    success = false;
                }
            }
            // false means at least one update failed in either part. Points already written stay
            // written.
            return success;
        }

    }
}
