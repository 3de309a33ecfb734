/*
 * Connects a point-of-sale client to a cloud membership service. Each method builds a request
 * object, calls the one YunMember client held in yun, and turns the reply into local shapes:
 * DataTable rows, t_zt_vip_info models, bools or ReVipItfcResult<string> results. Replies are
 * judged by returnCode, with 1000 taken as the success path and a null reply handled as its own
 * case. Many operations come in pairs: one reports failures through MsgBox and returns bool or
 * null, and a "2" twin returns code and text with no dialog. Money crosses the boundary as whole
 * hundredths, so requests multiply by 100 and reads divide by 100. Level rows are cached in
 * yunVipType, and the member lists use that cache to hide stored-value members of other branches
 * when the branch model is "2".
 */
using System;
using System.Collections.Generic;
using System.Data;
using PubVIP.Model;
using PubVIP.Virtual;
using YunVip.Entity;

namespace PubVIP
{
    /// <summary>
    /// Apart from the client and the context, the only state kept between calls is the level table
    /// cache. It lives as long as the instance, and none of the level edit methods below clear it.
    /// </summary>
    public class YunVipBll
    {
         
        /// <summary>
        /// Single client for every cloud call in this class. Each reply offers returnCode, message
        /// and a payload (dataInfo or records), and the methods below read them in that order.
        /// </summary>
        private YunMember yun = new YunMember();
        /// <summary>
        /// Shared context. The list queries read its Gparam.branchModel and Gparam.BranchNo to
        /// decide whether members of other branches are filtered out.
        /// </summary>
        private SpContext spCon = SpContext.GetMcContext();
        #region 云会员
        /// <summary>
        /// 会员级别
        /// </summary>
        private DataTable yunVipType = null;

        /// <summary>
        /// 获取会员级别
        /// </summary>
        /// <returns></returns>
        #region 会员类别
        internal DataTable GetYunVipType()
        {
            // Builds the level table from the cloud list. A failed or null reply still gives a
            // fully shaped empty table, but only a reply that takes the 1000 path replaces the
            // yunVipType cache.
            ReMemberLevel re = yun.GetYunVipType();
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("acc_flag", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("saving_flag", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("scoredPay", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("start_date", System.Type.GetType("System.String"));    //记录时间戳
            KeyTable.Columns.Add("end_date", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("limit_qty", System.Type.GetType("System.Decimal"));
            // With a null reply or any code other than 1000, no row is added. Callers binding to
            // the result still get all eight columns, just no rows.
            if (re != null && re.returnCode == 1000)
            {
                foreach (ReMemberVipType item in re.dataInfo)
                {
                    DataRow dr = KeyTable.NewRow();
                    dr["type_no"] = item.levelNo;
                    dr["type_name"] = item.levelName;
                    // The three ability flags are stored as their ToString text.
                    // GetYunVipTypeCheck later treats a flag as set only when that text is exactly
                    // "1", so another spelling of a true value would count as unset.
                    dr["acc_flag"] = item.scoredAbility.ToString();
                    dr["saving_flag"] = item.financeAbility.ToString();
                    dr["scoredPay"] = item.scoredPay.ToString();
                    // Start and end dates stay as the raw strings from the service, with null
                    // turned into an empty string. GetVipTypeMod converts them later through
                    // StampToDateTime.
                    dr["start_date"] = item.effectiveStartDate == null ? "" : item.effectiveStartDate;
                    dr["end_date"] = item.effectiveEndDate == null ? "" : item.effectiveEndDate;
                    // TryDec turns the limit into a decimal for the Decimal column. GetVipTypeMod
                    // narrows it back with TryInt.
                    dr["limit_qty"] = SISString.TryDec(item.limitQuantity);
                    KeyTable.Rows.Add(dr);
                }
                // The cache is replaced only after every row has been added, so this method hands
                // it only a complete table.
                yunVipType = KeyTable; 
            }
            return KeyTable;
        }

        /// <summary>
        /// Raw variant of the level fetch. It returns the service reply as it is, without building
        /// a table or touching the cache.
        /// </summary>
        internal ReMemberLevel GetYunVipTypeInfo()
        {
            return yun.GetYunVipType();
        }
        /// <summary>
        /// 查询会员类别
        /// </summary>
        /// <param name="typeNo"></param>
        /// <returns></returns>
        internal bool GetYunVipType(string typeNo, ref string msg, ref MemberLevelView rettype)
        {
            // There are three outcomes. A 1002 reply returns false with msg cleared, so callers
            // can tell it apart by the empty text. Any other non-1000 code, or a null reply,
            // returns false with text in msg. The 1000 path fills rettype and returns true. On
            // both false paths rettype keeps the value the caller passed in.
            MemberLevelView vwtype = yun.GetYunVipType(typeNo);

            if (vwtype != null && vwtype.returnCode == 1002)
            {
                msg = "";
                return false;
            }
            else if (vwtype == null || (vwtype != null && vwtype.returnCode != 1000))
            {
                if (vwtype != null)
                {
                    msg = vwtype.message;
                }
                else
                {
                    msg = "查询云会员信息出错！";
                }
                 
                return false; ;
            }
            rettype = vwtype;
            return true;
        }
        /// <summary>
        /// 删除会员类别
        /// </summary>
        /// <param name="typeNo"></param>
        /// <returns></returns>
        internal bool DelYunVipTypeId(string typeNo)
        {
            // Level edits go straight to the client and their bool is passed back. None of them
            // refresh yunVipType, so cached names and flags stay as they were until
            // GetYunVipType() runs again.
            return yun.DelYunVipType(typeNo);
        }

        internal bool UpdateYunVipType(ParamMemberVipType type)
        {
            return yun.UpdateYunVipType(type);
        }

        internal bool InsertYunVipType(ParamMemberVipType type)
        {
            return yun.InsertYunVipType(type);
        }

        internal t_zt_vip_type GetVipTypeMod(string typeNo)
        {
            if (typeNo == null)
            {
                return null;
            }
            // Loads the cache on first use. The assignment keeps whatever table comes back,
            // including the empty one produced by a failed fetch. After such a failure, later
            // lookups scan an empty table until GetYunVipType() is called again directly.
            if (yunVipType == null)
            {
                yunVipType = GetYunVipType();
            }
            t_zt_vip_type mod = null;
            // The loop does not stop at the first match, so with duplicate level numbers the last
            // matching row wins. Both sides are trimmed before comparing, so a stored "01 "
            // matches a requested "01". With no match the method returns null.
            foreach (DataRow dr in yunVipType.Rows)
            {
                if (dr["type_no"].ToString().Trim() == typeNo.Trim())
                {
                    mod = new t_zt_vip_type();
                    mod.type_no = dr["type_no"].ToString().Trim();
                    mod.type_name = dr["type_name"].ToString().Trim();
                    mod.acc_flag = dr["acc_flag"].ToString().Trim();
                    mod.saving_flag = dr["saving_flag"].ToString().Trim();
                    mod.start_date = YunMember.StampToDateTime(dr["start_date"].ToString().Trim());
                    mod.end_date = YunMember.StampToDateTime(dr["end_date"].ToString().Trim());
                    // limit_qty was stored as decimal in the cache and is narrowed to int here,
                    // matching the model's field.
                    mod.limit_qty = SISString.TryInt(dr["limit_qty"]);
                }
            }
            return mod;
        }
        /// <summary>
        /// 获取会员类型
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        internal bool GetYunVipTypeCheck(string typeNo, string column)
        {
            if (typeNo == null)
            {
                return false;
            }
            if (yunVipType == null)
            {
                yunVipType = GetYunVipType();
            }
            bool shiFou = false;
            // Only the column names acc_flag, saving_flag and scoredPay are recognised. Any other
            // name, a null typeNo or an unknown level gives false. The first matching row whose
            // flag text is "1" ends the loop with true.
            foreach (DataRow dr in yunVipType.Rows)
            {
                if (dr["type_no"].ToString().Trim() == typeNo.Trim())
                {
                    if (column == "acc_flag" && dr[column].ToString() == "1")
                    {
                        shiFou = true; break;
                    }
                    if (column == "saving_flag" && dr[column].ToString() == "1")
                    {
                        shiFou = true; break;
                    }
                    if (column == "scoredPay" && dr[column].ToString() == "1")
                    {
                        shiFou = true; break;
                    }
                }
            }
            return shiFou;
        }
        /// <summary>
        /// 获取会员类型名称
        /// </summary>
        /// <param name="typeNo"></param>
        /// <returns></returns>
        internal string GetYunVipTypeName(string typeNo)
        {
            // Returns the untrimmed type_name of the first row whose trimmed type_no matches, or
            // an empty string when none does. typeNo must not be null, because it is trimmed
            // directly in the loop.
            if (yunVipType == null)
            {
                yunVipType = GetYunVipType();
            }
            string r = string.Empty;
            foreach (DataRow dr in yunVipType.Rows)
            {
                if (dr["type_no"].ToString().Trim() == typeNo.Trim())
                {
                    r = dr["type_name"].ToString(); break;
                }
            }
            return r;
        }
        #endregion
        /// <summary>
        /// 会员信息保存
        /// </summary>
        /// <param name="listVip"></param>
        /// <returns></returns>
        internal bool SaveYunVipInfo(List<t_zt_vip_info> listVip)
        {
            // The whole list goes to the client in one call, and its bool is returned unchanged.
            return yun.SaveYunVipList(listVip);
        }
        /// <summary>
        /// 验证会员编号
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool VipInfoCheck(ref string vipNo)
        {
            // vipNo is passed by reference into the client. On the 1000 path it is then
            // overwritten with the card number of the first returned record. If that list is
            // empty, the method still returns true and vipNo stays as the client left it.
            ReVipCheckDTO re = yun.GetVipInfoCheck(ref vipNo);
            if (re != null && re.returnCode == 1000)
            {
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    vipNo = item.cardNo;
                    break;
                }
                return true;
            }
            else if (re != null && re.returnCode != 1000)
            {
                // Both failure branches show a dialog and return false. A non-1000 reply shows the
                // service message; a null reply shows the fixed connection text. The same pattern
                // recurs in the lookups below.
                MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
            }
            return false;
        }
        internal bool VipInfoBatchCheck(ref string vipNo)
        {
            // Same lookup as VipInfoCheck but silent: any reply that does not take the 1000 path
            // just returns false. A loop over many cards therefore raises no dialogs.
            ReVipCheckDTO re = yun.GetVipInfoCheck(ref vipNo);
            if (re != null && re.returnCode == 1000)
            {
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    vipNo = item.cardNo;
                    break;
                }
                return true;
            }
            return false;
        }

        internal bool GetVipMobileCheck(string mobile, string vipNo, ref string msg)
        {
            // Returns true when the mobile is registered to a card other than vipNo. Example: the
            // mobile belongs to cards A and B and vipNo is A; B differs, so the result is true. If
            // only A holds the mobile, or the list is empty, the result is false.
            ReVipInfoListVO re = yun.GetVipInfoMobile(mobile);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null && re.dataInfo.Count > 0)
                {
                    foreach (VipInfoVO item in re.dataInfo)
                    {
                        if (item.cardNo != vipNo)
                        {
                            return true;
                        }
                    }
                } 
                // This false means no other card holds the mobile, and msg is not touched. The
                // failure branches below also return false but set msg, so callers tell the cases
                // apart by msg's text.
                return false; 
            }
            else if (re != null && re.returnCode != 1000)
            {
                MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
                msg = "查询会员信息失败！错误信息：" + re.message;
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
                msg= "云会员地址连接不上，或未设置商户号，请稍后重试！";
            }
            return false;
        }

        internal ReVipItfcResult<string> GetVipMobileCheck2(string mobile, string vipNo)
        {
            // Same test without dialogs, encoded in returnCode. It is 1 when another card holds
            // the mobile and 0 when none does. On a non-1000 reply it is the service's own code,
            // and 10 when no reply came back. Message text is set only on the two failure paths.
            ReVipItfcResult<string> reMs = new ReVipItfcResult<string>();
            ReVipInfoListVO re = yun.GetVipInfoMobile(mobile);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null && re.dataInfo.Count > 0)
                {
                    foreach (VipInfoVO item in re.dataInfo)
                    {
                        if (item.cardNo != vipNo)
                        {
                            reMs.returnCode=1;
                            return reMs;
                        }
                    }
                }
                reMs.returnCode=0;
                return reMs;
            }
            else if (re != null && re.returnCode != 1000)
            {
                reMs.returnCode = re.returnCode;
                reMs.message = "查询会员信息失败！错误信息：" + re.message;
                return reMs; 
            }
            else
            {
                reMs.returnCode = 10;
                reMs.message = "云会员地址连接不上，或未设置商户号，请稍后重试！";
                return reMs;
            }
        }

        internal bool GetVipCertNoCheck(string certno, string vipNo, ref string msg)
        {
            // Same other-card test keyed on the certificate number. Unlike the mobile check, a
            // 1002 reply is silent: no dialog, msg unchanged. It therefore returns false exactly
            // as "no other card" does.
            ReVipInfoListVO re = yun.GetVipInfoCertNo(certno);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null && re.dataInfo.Count > 0)
                {
                    foreach (VipInfoVO item in re.dataInfo)
                    {
                        if (item.cardNo != vipNo)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else if (re != null && re.returnCode != 1000)
            {
                // Only codes other than 1002 reach the dialog and msg.
                if (re.returnCode != 1002)
                {
                    MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
                    msg = "查询会员信息失败！错误信息：" + re.message;
                }
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
                msg = "云会员地址连接不上，或未设置商户号，请稍后重试！";
            }
            return false;
        }

        internal ReVipItfcResult<string> GetVipCertNoCheck2(string certno, string vipNo)
        {
            // Silent form of the certificate check, using the mobile variant's code scheme: 1, 0,
            // the service code, or 10. Here 1002 gets no special treatment; it comes back as the
            // returnCode together with the service message.
            ReVipItfcResult<string> reMs = new ReVipItfcResult<string>();
            reMs.returnCode = 0;
            ReVipInfoListVO re = yun.GetVipInfoCertNo(certno);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null && re.dataInfo.Count > 0)
                {
                    foreach (VipInfoVO item in re.dataInfo)
                    {
                        if (item.cardNo != vipNo)
                        {
                            reMs.returnCode=1;
                            return reMs;
                        }
                    }
                }
                reMs.returnCode=0;
                return reMs;
            }
            else if (re != null && re.returnCode != 1000)
            {
                reMs.returnCode = re.returnCode;
                reMs.message = "查询会员信息失败！错误信息：" + re.message;
                return reMs; 
            }
            else
            {
                reMs.returnCode = 10;
                reMs.message="云会员地址连接不上，或未设置商户号，请稍后重试！";
                return reMs; 
            }
        }

        internal bool GetVipFaceidCheck(string faceId)
        {
            // True whenever the 1000 reply carries a non-null dataInfo, whatever its length; the
            // records themselves are not inspected. Failures show a dialog and return false.
            ReVipCheckDTO re = yun.GetVipInfoFaceId(faceId);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null)
                {
                    return true;
                }
                return false;
            }
            else if (re != null && re.returnCode != 1000)
            {
                MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
            }
            return false;
        }

        internal ReVipItfcResult<string> GetVipFaceidCheck2(string faceId)
        {
            // returnCode becomes 1 only for a non-null dataInfo on the 1000 path. When that path
            // has a null dataInfo, nothing is assigned and the result keeps its initial value.
            // Failures carry the service code with the message, or 10 with the connection text
            // when no reply came back.
            ReVipItfcResult<string> reMs = new ReVipItfcResult<string>();
            ReVipCheckDTO re = yun.GetVipInfoFaceId(faceId);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo != null)
                {
                    reMs.returnCode = 1;
                }
            }
            else if (re != null && re.returnCode != 1000)
            {
                reMs.returnCode = re.returnCode;
                reMs.message="查询会员信息失败！错误信息：" + re.message; 
            }
            else
            {
                reMs.returnCode = 10;
                reMs.message="云会员地址连接不上，或未设置商户号，请稍后重试！"; 
            }
            return reMs;
        }
        /// <summary>
        /// 检查有效期
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool GetVipCheckDate(string vipNo)
        {
            // Builds the full model, which takes three cloud calls, only to read the two dates.
            t_zt_vip_info mod = GetVipInfoMod(vipNo);
            DateTime dt = DateTime.Now;
            // Both ends of the validity window count as valid, and the check uses local time. An
            // unknown card is not valid.
            if (mod != null && mod.start_date <= dt && mod.end_date >= dt)
            {
                return true;
            }
            return false;
        }
        internal string GetVipCheckStatus(string vipNo)
        {
            // Returns the local status code mapped by GetVipInfoMod; for example, cloud status 4
            // comes back as "1". The card must exist, because status is read from the model
            // without a null test.
            t_zt_vip_info mod = GetVipInfoMod(vipNo);
            return mod.status;
        }

        internal bool GetVipNoCheck(string vipNo)
        {
            // One cloud call. It is true only on the 1000 path with a non-null record, so it
            // checks existence without building the full model.
            VipInfoModDTO re = yun.GetVipInfoMod(vipNo);
            if (re != null && re.returnCode == 1000 && re.dataInfo != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据会员卡编号查询会员信息
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal DataTable GetVipInfoList(string vipNo)
        {
            // On any failure the table stays null and a dialog is shown. On the 1000 path it has
            // the full column set even if every record is filtered out. Each kept record then
            // costs two more cloud calls, one for the points account and one for the stored-value
            // account.
            ReVipCheckDTO re = yun.GetVipInfoCheck(ref vipNo);
            DataTable KeyTable = null;
            if (re != null && re.returnCode == 1000)
            {
                KeyTable = new DataTable("Datas");
                KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_sex", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("start_date", System.Type.GetType("System.DateTime"));
                KeyTable.Columns.Add("end_date", System.Type.GetType("System.DateTime"));
                KeyTable.Columns.Add("birthday", System.Type.GetType("System.DateTime"));
                KeyTable.Columns.Add("bth_flag", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("sum_salenum", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("sum_deductionnum", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("acc_integral", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("pay_sumamt", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("pay_qty", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("mobile", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("father_card", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("recommend_card", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("social_id", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("limit_qty", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("vip_tax", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("member_date", System.Type.GetType("System.DateTime"));
                KeyTable.Columns.Add("oper_id", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("oper_date", System.Type.GetType("System.DateTime"));
                KeyTable.Columns.Add("face_id", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("wx_id", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("marriage", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("nation", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_tel", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_email", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_zip", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_add", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("blood_type", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("company", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("homeplace", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("reg_place", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("live_place", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("salary_level", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("duty", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("height", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("weight", System.Type.GetType("System.Decimal"));
                KeyTable.Columns.Add("degree", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("favor", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
                KeyTable.Columns.Add("vip_pwd", System.Type.GetType("System.String"));
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    // With branchModel "2", a member of a different branch is skipped only when
                    // its level has saving_flag set. Members of other branches at levels without
                    // that flag are still listed. The flag check may load the level cache on first
                    // use.
                    if (spCon.Gparam.branchModel == "2")
                    {
                        if (spCon.Gparam.BranchNo != item.branchNo && GetYunVipTypeCheck(item.levelNo, "saving_flag"))
                        {
                            continue;
                        }
                    }
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelNo;
                    // Status collapses to two values here: cloud 1 becomes "0" and every other
                    // code becomes "1". GetVipInfoMod uses a finer table.
                    dr["status"] = item.status == 1 ? "0" : "1";
                    // Sex code 2 reads as 男; any other code reads as 女.
                    dr["vip_sex"] = item.memberSex == 2 ? "男" : "女";
                    dr["start_date"] = YunMember.StampToDateTime(item.startDate);
                    dr["end_date"] = YunMember.StampToDateTime(item.endDate);
                    dr["birthday"] = YunMember.StampToDateTime(item.memberBirthday);
                    // This maps birth flag 1 to "0" and anything else to "1". GetVipInfoMod maps 2
                    // to "1" and anything else to "0". The two agree for codes 1 and 2.
                    dr["bth_flag"] = item.birthFlag == 1 ? "0" : "1";
                    // The points account is read straight from the reply's dataInfo. A card
                    // without one leaves the three points columns as DBNull rather than zero.
                    AccVipAccount accMod = yun.GetAccVipInfoMod(item.cardNo).dataInfo;
                    if (accMod != null)
                    {
                        dr["sum_salenum"] = accMod.accruedScore;
                        dr["sum_deductionnum"] = accMod.haveUsedScore;
                        dr["acc_integral"] = accMod.surplusScore;
                    }
                    // The stored-value account is fetched per kept record as well, so n kept
                    // members cost 1 + 2n calls in total; for three members that is seven calls.
                    FinanceAccount savMod = yun.GetSavVipInfoMod(item.cardNo).dataInfo;
                    if (savMod != null)
                    {
                        // Stored-value figures arrive in hundredths: consumeAmount 12345 becomes
                        // 123.45. The balance itself is not put in this table.
                        dr["pay_sumamt"] = SISString.TryDec(savMod.consumeAmount / 100.00M);
                        dr["pay_qty"] = SISString.TryDec(savMod.consumeQuantity);
                    }
                    dr["mobile"] = item.memberMobile;
                    dr["father_card"] = item.parentCardNo;
                    dr["recommend_card"] = item.recommendId;
                    dr["social_id"] = item.certNo;
                    dr["branch_no"] = item.branchNo;
                    dr["limit_qty"] = SISString.TryDec(item.limitQuantity);
                    // memberFee is multiplied by 100 for vip_tax. GetVipInfoMod and the paged
                    // lists use the same factor, so the column means the same thing in every
                    // table.
                    dr["vip_tax"] = SISString.TryDec(item.memberFee * 100);
                    dr["oper_id"] = item.updatedBy;
                    dr["oper_date"] = YunMember.StampToDateTime(item.updatedTime);
                    // Marriage is text here: 0 reads as 未婚 and any other code as 已婚. GetVipInfoMod
                    // produces numeric codes for the same field, and UpdateVipInfo accepts only
                    // the numeric form.
                    dr["marriage"] = item.marriage == 0 ? "未婚" : "已婚";
                    dr["nation"] = item.nation;
                    dr["vip_tel"] = item.telephone;
                    dr["vip_email"] = item.email;
                    dr["vip_add"] = item.livePlace;
                    dr["blood_type"] = item.bloodType;
                    dr["company"] = item.company;
                    dr["homeplace"] = item.birthPlace;
                    dr["reg_place"] = item.birthPlace;
                    dr["live_place"] = item.livePlace;
                    dr["salary_level"] = item.salaryLevel;
                    dr["duty"] = item.duty;
                    dr["height"] = item.height;
                    dr["weight"] = item.weight;
                    dr["degree"] = item.degree;
                    dr["favor"] = item.hobby;
                    dr["memo"] = item.remark;
                    KeyTable.Rows.Add(dr);
                }
            }
            else if (re != null && re.returnCode != 1000)
            {
                MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
            }

            return KeyTable;
        }

        internal t_zt_vip_info GetVipInfoMod(string vipNo)
        {
            // Merges three separate cloud replies for one card: the member record, the
            // stored-value account and the points account. Each is optional. The result is null
            // only when all three are missing. An account without a member record yields a model
            // that holds just the account fields.
            VipInfoMod mod = yun.GetVipInfoMod(vipNo).dataInfo;
            FinanceAccount savMod = yun.GetSavVipInfoMod(vipNo).dataInfo;
            AccVipAccount accMod = yun.GetAccVipInfoMod(vipNo).dataInfo;
            t_zt_vip_info retMod = null;
            if (mod != null)
            {
                retMod = new t_zt_vip_info();
                string status = "0";
                // Cloud status maps to a local code: 1 to "0", 4 to "1", 2 to "2", 5 to "3", 3 to
                // "4", and anything else to "1". UpdateVipInfoStatus applies the reverse table, so
                // local "3" is written as 5 and reads back as "3".
                switch(mod.status)
                {
                    case 1:
                        status = "0"; break;
                    case 4:
                        status = "1"; break;
                    case 2:
                        status = "2"; break;
                    case 5:
                        status = "3"; break;
                    case 3:
                        status = "4"; break;
                    default:
                        status = "1"; break;
                }
                retMod.status = status;
                retMod.start_date = YunMember.StampToDateTime(mod.startDate);
                retMod.end_date = YunMember.StampToDateTime(mod.endDate);
                retMod.branch_no = mod.branchNo;
                retMod.vip_no = mod.cardNo;
                retMod.card_flowno = mod.cardFaceNo;
                retMod.mobile = mod.memberMobile;
                retMod.type_no = mod.levelNo;
                retMod.father_card = mod.parentCardNo;
                retMod.recommend_card = mod.recommendId;
                retMod.branch_no = mod.branchNo;
                // limit_qty is an int on the model, so TryInt narrows the service value; the
                // tables keep it as decimal instead.
                retMod.limit_qty = SISString.TryInt(mod.limitQuantity);
                retMod.vip_tax = SISString.TryDec(mod.memberFee * 100);
                retMod.oper_id = mod.updatedBy;
                retMod.oper_date=YunMember.StampToDateTime(mod.updatedTime);
                if (mod.memberInfo != null)
                {
                    retMod.vip_name = mod.memberInfo.memberName;
                    retMod.social_id = mod.memberInfo.certNo;
                    // The member details are mapped to the local forms that UpdateVipInfo
                    // reverses. Sex 2 becomes 男, else 女. Birth flag 2 becomes "1", else "0".
                    // Marriage n becomes n−1, with 0 kept as "0". Example: cloud marriage 3 reads
                    // as "2", and UpdateVipInfo sends "2" back as 3.
                    retMod.vip_sex = mod.memberInfo.memberSex == 2 ? "男" : "女";
                    retMod.birthday = YunMember.StampToDateTime(mod.memberInfo.memberBirthday);
                    retMod.bth_flag = mod.memberInfo.birthFlag == 2 ? "1" : "0";
                    retMod.marriage = mod.memberInfo.marriage == 0 ? "0" : (SISString.TryInt(mod.memberInfo.marriage) - 1).ToString();
                    string nation = string.Empty;
                    // Nation codes "1" to "6" become names. Any other code, empty included,
                    // becomes 其他, which UpdateVipInfo sends back as "7".
                    switch (mod.memberInfo.nation)
                    {
                        case "1": nation = "汉"; break;
                        case "2": nation = "满"; break;
                        case "3": nation = "蒙"; break;
                        case "4": nation = "回"; break;
                        case "5": nation = "藏"; break;
                        case "6": nation = "壮"; break;
                        default: nation = "其他"; break;
                    }
                    retMod.nation = nation;
                    retMod.vip_tel = mod.memberInfo.telephone;
                    retMod.vip_email = mod.memberInfo.email;
                    retMod.vip_add = mod.memberInfo.livePlace;
                    // Cloud blood type and salary level are shifted down by one, and 0 stays "0".
                    // UpdateVipInfo adds one back for both.
                    retMod.blood_type = SISString.TryInt(mod.memberInfo.bloodType) == 0 ? "0" : (SISString.TryInt(mod.memberInfo.bloodType) - 1).ToString();
                    retMod.company = mod.memberInfo.company;
                    retMod.homeplace = mod.memberInfo.birthPlace;
                    retMod.reg_place = mod.memberInfo.registerPlace;
                    retMod.live_place = mod.memberInfo.livePlace;
                    retMod.salary_level = SISString.TryInt(mod.memberInfo.salaryLevel) == 0 ? "0" : (SISString.TryInt(mod.memberInfo.salaryLevel) - 1).ToString();
                    retMod.duty = mod.memberInfo.duty;
                    retMod.height = mod.memberInfo.height;
                    retMod.weight = mod.memberInfo.weight;
                    retMod.degree = mod.memberInfo.degree;
                    retMod.favor = mod.memberInfo.hobby;
                }
                else
                {
                    // Without member details, the model still gets defaults for three fields: 女,
                    // birth flag "0" and marriage "0". Name, certificate and the other personal
                    // fields stay null.
                    retMod.vip_sex = "女"; retMod.bth_flag = "0"; retMod.marriage = "0";
                }
                retMod.memo = mod.remark;
                 
            }
            // Points are merged after the member record. If no member record came back, a new
            // model is started here so the account figures are not lost.
            if (accMod != null)
            {
                if (retMod == null)
                {
                    retMod = new t_zt_vip_info();
                }
                retMod.acc_integral = accMod.surplusScore;
                retMod.sum_salenum = accMod.accruedScore;
                retMod.sum_deductionnum = accMod.haveUsedScore;
            }
            // The stored-value block runs last, so its cardNo and branchNo overwrite the vip_no
            // and branch_no taken from the member record.
            if (savMod != null)
            {
                if (retMod == null)
                {
                    retMod = new t_zt_vip_info();
                }
                retMod.vip_no = savMod.cardNo;
                // A balance of 5000 becomes residual_amt 50.00. rechargeAmount is converted the
                // same way.
                retMod.residual_amt = SISString.TryDec(savMod.balance / 100.00M);
                retMod.branch_no = savMod.branchNo;
                retMod.rechargeAmount = SISString.TryDec(savMod.rechargeAmount / 100.00M);
                retMod.pay_sumamt = SISString.TryDec(savMod.consumeAmount / 100.0);
                retMod.pay_qty = SISString.TryDec(savMod.consumeQuantity);
            }
            return retMod;
        }

        internal t_zt_vip_info GetVipInfoModByMobile(string mobile)
        {

            // The mobile reply's dataInfo is read directly. Once the card is chosen, the rest
            // repeats GetVipInfoMod step for step, so any mapping change has to be made in both
            // methods.
            List<VipInfoVO> re = yun.GetVipInfoMobile(mobile).dataInfo;
            // Only the first card registered to the mobile is used. A null or empty list returns null.
            if (re == null || re.Count == 0 || re[0] == null)
            {
                return null;
            }
            string vipNo = re[0].cardNo;
            VipInfoMod mod = yun.GetVipInfoMod(vipNo).dataInfo;
            FinanceAccount savMod = yun.GetSavVipInfoMod(vipNo).dataInfo;
            AccVipAccount accMod = yun.GetAccVipInfoMod(vipNo).dataInfo;
            t_zt_vip_info retMod = null;
            if (mod != null)
            {
                retMod = new t_zt_vip_info();
                string status = "0";
                switch (mod.status)
                {
                    case 1:
                        status = "0"; break;
                    case 4:
                        status = "1"; break;
                    case 2:
                        status = "2"; break;
                    case 5:
                        status = "3"; break;
                    case 3:
                        status = "4"; break;
                    default:
                        status = "1"; break;
                }
                retMod.status = status;
                retMod.start_date = YunMember.StampToDateTime(mod.startDate);
                retMod.end_date = YunMember.StampToDateTime(mod.endDate);
                retMod.branch_no = mod.branchNo;
                retMod.vip_no = mod.cardNo;
                retMod.card_flowno = mod.cardFaceNo;
                retMod.mobile = mod.memberMobile;
                retMod.type_no = mod.levelNo;
                retMod.father_card = mod.parentCardNo;
                retMod.recommend_card = mod.recommendId;
                retMod.branch_no = mod.branchNo;
                retMod.limit_qty = SISString.TryInt(mod.limitQuantity);
                retMod.vip_tax = SISString.TryDec(mod.memberFee * 100);
                retMod.oper_id = mod.updatedBy;
                retMod.oper_date = YunMember.StampToDateTime(mod.updatedTime);
                if (mod.memberInfo != null)
                {
                    retMod.vip_name = mod.memberInfo.memberName;
                    retMod.social_id = mod.memberInfo.certNo;
                    retMod.vip_sex = mod.memberInfo.memberSex == 2 ? "男" : "女";
                    retMod.birthday = YunMember.StampToDateTime(mod.memberInfo.memberBirthday);
                    retMod.bth_flag = mod.memberInfo.birthFlag == 2 ? "1" : "0";
                    retMod.marriage = mod.memberInfo.marriage == 0 ? "0" : (SISString.TryInt(mod.memberInfo.marriage) - 1).ToString();
                    string nation = string.Empty;
                    switch (mod.memberInfo.nation)
                    {
                        case "1": nation = "汉"; break;
                        case "2": nation = "满"; break;
                        case "3": nation = "蒙"; break;
                        case "4": nation = "回"; break;
                        case "5": nation = "藏"; break;
                        case "6": nation = "壮"; break;
                        default: nation = "其他"; break;
                    }
                    retMod.nation = nation;
                    retMod.vip_tel = mod.memberInfo.telephone;
                    retMod.vip_email = mod.memberInfo.email;
                    retMod.vip_add = mod.memberInfo.livePlace;
                    retMod.blood_type = SISString.TryInt(mod.memberInfo.bloodType) == 0 ? "0" : (SISString.TryInt(mod.memberInfo.bloodType) - 1).ToString();
                    retMod.company = mod.memberInfo.company;
                    retMod.homeplace = mod.memberInfo.birthPlace;
                    retMod.reg_place = mod.memberInfo.registerPlace;
                    retMod.live_place = mod.memberInfo.livePlace;
                    retMod.salary_level = SISString.TryInt(mod.memberInfo.salaryLevel) == 0 ? "0" : (SISString.TryInt(mod.memberInfo.salaryLevel) - 1).ToString();
                    retMod.duty = mod.memberInfo.duty;
                    retMod.height = mod.memberInfo.height;
                    retMod.weight = mod.memberInfo.weight;
                    retMod.degree = mod.memberInfo.degree;
                    retMod.favor = mod.memberInfo.hobby;
                }
                else
                {
                    retMod.vip_sex = "女"; retMod.bth_flag = "0"; retMod.marriage = "0";
                }
                retMod.memo = mod.remark;

            }
            if (accMod != null)
            {
                if (retMod == null)
                {
                    retMod = new t_zt_vip_info();
                }
                retMod.acc_integral = accMod.surplusScore;
                retMod.sum_salenum = accMod.accruedScore;
                retMod.sum_deductionnum = accMod.haveUsedScore;
            }
            if (savMod != null)
            {
                if (retMod == null)
                {
                    retMod = new t_zt_vip_info();
                }
                retMod.vip_no = savMod.cardNo;
                retMod.residual_amt = SISString.TryDec(savMod.balance / 100.00M);
                retMod.branch_no = savMod.branchNo;
                retMod.rechargeAmount = SISString.TryDec(savMod.rechargeAmount / 100.00M);
                retMod.pay_sumamt = SISString.TryDec(savMod.consumeAmount / 100.0);
                retMod.pay_qty = SISString.TryDec(savMod.consumeQuantity);
            }
            return retMod;
        }

        internal t_zt_vip_info GetVipInfoTop(string mod)
        {
            // mod is passed by reference into the card lookup, which may rewrite it, just as in
            // VipInfoCheck.
            ReVipCheckDTO re = yun.GetVipInfoCheck(ref mod);
            // The model is created before the reply is checked. So the 1000 path returns a model
            // even when no record has a card number. Only the two failure branches return null,
            // each after a dialog.
            t_zt_vip_info retMod = new t_zt_vip_info();
            if (re != null && re.returnCode == 1000)
            {
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    #region 其他信息
                    // Records without a card number are skipped. The break at the end of the block
                    // stops after the first usable record, so only one member is mapped.
                    if (string.IsNullOrEmpty(item.cardNo))
                    {
                        continue;
                    }
                    retMod.status = item.status == 1 ? "0" : "1";
                    retMod.start_date = YunMember.StampToDateTime(item.startDate);
                    retMod.end_date = YunMember.StampToDateTime(item.endDate);
                    retMod.branch_no = item.branchNo;
                    retMod.vip_no = item.cardNo;
                    retMod.card_flowno = item.cardFaceNo;
                    retMod.vip_name = item.memberName;
                    retMod.social_id = item.certNo;
                    retMod.mobile = item.memberMobile;
                    retMod.type_no = item.levelNo;
                    retMod.vip_sex = item.memberSex == 2 ? "男" : "女";
                    retMod.birthday = YunMember.StampToDateTime(item.memberBirthday);
                    retMod.bth_flag = item.birthFlag == 1 ? "0" : "1";
                    // Points and stored value come from two extra calls for the chosen card. When
                    // an account is missing, its fields keep the model's defaults.
                    AccVipAccount accMod = yun.GetAccVipInfoMod(item.cardNo).dataInfo;
                    if (accMod != null)
                    {
                        retMod.acc_integral = accMod.surplusScore;
                        retMod.sum_salenum = accMod.accruedScore;
                        retMod.sum_deductionnum = accMod.haveUsedScore;
                    }
                    FinanceAccount savMod = yun.GetSavVipInfoMod(item.cardNo).dataInfo;
                    if (savMod != null)
                    {
                        // Unlike GetVipInfoMod, vip_no and branch_no are not taken from the
                        // stored-value account here, and rechargeAmount is not filled.
                        retMod.residual_amt = SISString.TryDec(savMod.balance / 100.00M);
                        retMod.pay_sumamt = SISString.TryDec(savMod.consumeAmount / 100.00M);
                        retMod.pay_qty = SISString.TryDec(savMod.consumeQuantity);
                    }
                    retMod.father_card = item.parentCardNo;
                    retMod.recommend_card = item.recommendId;
                    retMod.social_id = item.certNo;
                    retMod.branch_no = item.branchNo;
                    retMod.limit_qty = SISString.TryInt(item.limitQuantity);
                    retMod.vip_tax = SISString.TryDec(item.memberFee * 100);
                    retMod.oper_id = item.updatedBy;
                    retMod.oper_date = YunMember.StampToDateTime(item.updatedTime);
                    // This path keeps the list-style mappings. Status is only "0" or "1", marriage
                    // is 未婚 or 已婚 text, and blood type and salary level are copied without the
                    // one-step shift used in GetVipInfoMod.
                    retMod.marriage = item.marriage == 0 ? "未婚" : "已婚";
                    retMod.nation = item.nation;
                    retMod.vip_tel = item.telephone;
                    retMod.vip_email = item.email;
                    retMod.vip_add = item.livePlace;
                    retMod.blood_type = item.bloodType;
                    retMod.company = item.company;
                    retMod.homeplace = item.birthPlace;
                    retMod.reg_place = item.birthPlace;
                    retMod.live_place = item.livePlace;
                    retMod.salary_level = item.salaryLevel;
                    retMod.duty = item.duty;
                    retMod.height = item.height;
                    retMod.weight = item.weight;
                    retMod.degree = item.degree;
                    retMod.favor = item.hobby;
                    retMod.memo = item.remark;
                    #endregion
                    break;
                }
                return retMod;
            }
            else if (re != null && re.returnCode != 1000)
            {
                MsgBox.Show("查询会员信息失败！错误信息：" + re.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，或未设置商户号，请稍后重试！");
            }
            return null;
        }

        internal t_zt_vip_info GetVipInfoByFaceid(string strFaceid)
        {
            // Same single-record mapping as GetVipInfoTop, found by face identifier, but silent.
            // Failures return null without a dialog. The 1000 path returns a model even if no
            // record has a card number.
            ReVipCheckDTO re = yun.GetVipInfoFaceId(strFaceid);
            t_zt_vip_info retMod = null;
            if (re != null && re.returnCode == 1000)
            {
                retMod = new t_zt_vip_info();
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    #region 其他信息 
                    if (string.IsNullOrEmpty(item.cardNo))
                    {
                        continue;
                    }
                    retMod.status = item.status == 1 ? "0" : "1";
                    retMod.start_date = YunMember.StampToDateTime(item.startDate);
                    retMod.end_date = YunMember.StampToDateTime(item.endDate);
                    retMod.branch_no = item.branchNo;
                    retMod.vip_no = item.cardNo;
                    retMod.card_flowno = item.cardFaceNo;
                    retMod.vip_name = item.memberName;
                    retMod.social_id = item.certNo;
                    retMod.mobile = item.memberMobile;
                    retMod.type_no = item.levelNo;
                    retMod.vip_sex = item.memberSex == 2 ? "男" : "女";
                    retMod.birthday = YunMember.StampToDateTime(item.memberBirthday);
                    retMod.bth_flag = item.birthFlag == 1 ? "0" : "1";
                    AccVipAccount accMod = yun.GetAccVipInfoMod(item.cardNo).dataInfo;
                    if (accMod != null)
                    {
                        retMod.acc_integral = accMod.surplusScore;
                        retMod.sum_salenum = accMod.accruedScore;
                        retMod.sum_deductionnum = accMod.haveUsedScore;
                    }
                    FinanceAccount savMod = yun.GetSavVipInfoMod(item.cardNo).dataInfo;
                    if (savMod != null)
                    {
                        retMod.residual_amt = SISString.TryDec(savMod.balance / 100.00M);
                        retMod.pay_sumamt = SISString.TryDec(savMod.consumeAmount / 100.00M);
                        retMod.pay_qty = SISString.TryDec(savMod.consumeQuantity);
                    }
                    retMod.father_card = item.parentCardNo;
                    retMod.recommend_card = item.recommendId;
                    retMod.social_id = item.certNo;
                    retMod.branch_no = item.branchNo;
                    retMod.limit_qty = SISString.TryInt(item.limitQuantity);
                    retMod.vip_tax = SISString.TryDec(item.memberFee * 100);
                    retMod.oper_id = item.updatedBy;
                    retMod.oper_date = YunMember.StampToDateTime(item.updatedTime);
                    retMod.marriage = item.marriage == 0 ? "未婚" : "已婚";
                    retMod.nation = item.nation;
                    retMod.vip_tel = item.telephone;
                    retMod.vip_email = item.email;
                    retMod.vip_add = item.livePlace;
                    retMod.blood_type = item.bloodType;
                    retMod.company = item.company;
                    retMod.homeplace = item.birthPlace;
                    retMod.reg_place = item.birthPlace;
                    retMod.live_place = item.livePlace;
                    retMod.salary_level = item.salaryLevel;
                    retMod.duty = item.duty;
                    retMod.height = item.height;
                    retMod.weight = item.weight;
                    retMod.degree = item.degree;
                    retMod.favor = item.hobby;
                    retMod.memo = item.remark;
                    #endregion
                    break;
                } 
            } 
            return retMod;
        }

        internal t_zt_vip_info GetVipInfoAliFaceId(string faceId)
        {
            // Same as GetVipInfoByFaceid, except that it queries through the client's
            // GetVipInfoAliFaceId lookup. The mapping block is identical to the other two
            // single-record readers, so edits there must be mirrored here.
            ReVipCheckDTO re = yun.GetVipInfoAliFaceId(faceId);
            t_zt_vip_info retMod = null;
            if (re != null && re.returnCode == 1000)
            {
                retMod = new t_zt_vip_info();
                foreach (VipInfoCheck item in re.dataInfo)
                {
                    #region 其他信息  
                    if (string.IsNullOrEmpty(item.cardNo))
                    {
                        continue;
                    }
                    retMod.status = item.status == 1 ? "0" : "1";
                    retMod.start_date = YunMember.StampToDateTime(item.startDate);
                    retMod.end_date = YunMember.StampToDateTime(item.endDate);
                    retMod.branch_no = item.branchNo;
                    retMod.vip_no = item.cardNo;
                    retMod.card_flowno = item.cardFaceNo;
                    retMod.vip_name = item.memberName;
                    retMod.social_id = item.certNo;
                    retMod.mobile = item.memberMobile;
                    retMod.type_no = item.levelNo;
                    retMod.vip_sex = item.memberSex == 2 ? "男" : "女";
                    retMod.birthday = YunMember.StampToDateTime(item.memberBirthday);
                    retMod.bth_flag = item.birthFlag == 1 ? "0" : "1";
                    AccVipAccount accMod = yun.GetAccVipInfoMod(item.cardNo).dataInfo;
                    if (accMod != null)
                    {
                        retMod.acc_integral = accMod.surplusScore;
                        retMod.sum_salenum = accMod.accruedScore;
                        retMod.sum_deductionnum = accMod.haveUsedScore;
                    }
                    FinanceAccount savMod = yun.GetSavVipInfoMod(item.cardNo).dataInfo;
                    if (savMod != null)
                    {
                        retMod.residual_amt = SISString.TryDec(savMod.balance / 100.00M);
                        retMod.pay_sumamt = SISString.TryDec(savMod.consumeAmount / 100.00M);
                        retMod.pay_qty = SISString.TryDec(savMod.consumeQuantity);
                    }
                    retMod.father_card = item.parentCardNo;
                    retMod.recommend_card = item.recommendId;
                    retMod.social_id = item.certNo;
                    retMod.branch_no = item.branchNo;
                    retMod.limit_qty = SISString.TryInt(item.limitQuantity);
                    retMod.vip_tax = SISString.TryDec(item.memberFee * 100);
                    retMod.oper_id = item.updatedBy;
                    retMod.oper_date = YunMember.StampToDateTime(item.updatedTime);
                    retMod.marriage = item.marriage == 0 ? "未婚" : "已婚";
                    retMod.nation = item.nation;
                    retMod.vip_tel = item.telephone;
                    retMod.vip_email = item.email;
                    retMod.vip_add = item.livePlace;
                    retMod.blood_type = item.bloodType;
                    retMod.company = item.company;
                    retMod.homeplace = item.birthPlace;
                    retMod.reg_place = item.birthPlace;
                    retMod.live_place = item.livePlace;
                    retMod.salary_level = item.salaryLevel;
                    retMod.duty = item.duty;
                    retMod.height = item.height;
                    retMod.weight = item.weight;
                    retMod.degree = item.degree;
                    retMod.favor = item.hobby;
                    retMod.memo = item.remark;
                    #endregion
                    break;
                }

            }
 
            return retMod;
        }

        /// <summary>
        /// 根据会员卡编号查询会员信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        internal DataTable GetVipInfoList(string typeNo, string branchNo, int pageNum)
        {
            // Returns one page of up to 500 members, shaped like the single-card table. Failures
            // of any kind give an empty table with no dialog, so an empty result does not
            // distinguish an error from a page with no members.
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_sex", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("start_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("end_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("birthday", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("bth_flag", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("sum_salenum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("sum_deductionnum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("acc_integral", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_sumamt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("mobile", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("father_card", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("recommend_card", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("social_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("limit_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("vip_tax", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("member_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("oper_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("face_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("wx_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("marriage", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("nation", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_tel", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_email", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_zip", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_add", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("blood_type", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("company", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("homeplace", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("reg_place", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("live_place", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("salary_level", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("duty", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("height", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("weight", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("degree", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("favor", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_pwd", System.Type.GetType("System.String"));
            pageMemberVipAccount re = new pageMemberVipAccount();
            if (!string.IsNullOrEmpty(branchNo))
            {
                re.branchNo = branchNo;
            }
            // typeNo "%" asks for every level by sending an empty level number; any other value
            // filters on that level. branchNo is added only when non-empty.
            if (typeNo == "%")
            {
                re.levelNo = "";
            }
            else
            {
                re.levelNo = typeNo;
            }
            // Page size, sort and the status filter are fixed, so callers move through the results
            // only by changing pageNum.
            re.pageSize = 500;
            re.sortField = 3;
            re.sortMode = 1;
            re.status = 1;
            re.pageNum = pageNum;
            // A null reply, a code other than 1000 or null records all leave the table empty.
            pageMemberVipResponse rm = yun.GetVipInfoList(re);
            if (rm != null && rm.returnCode == 1000 && rm.records != null)
            {
                foreach (VipInfoCheck item in rm.records)
                {
                    // Filtering happens after the page arrives. A page can therefore hold fewer
                    // than 500 rows even when more members exist, so a short table alone does not
                    // mark the last page.
                    if (spCon.Gparam.branchModel == "2")
                    {
                        if (spCon.Gparam.BranchNo != item.branchNo && GetYunVipTypeCheck(item.levelNo, "saving_flag"))
                        {
                            continue;
                        }
                    }
                    // No account calls are made per row, so the points and stored-value columns
                    // stay DBNull in this list. This keeps a 500-row page at a single cloud call.
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelNo;
                    dr["status"] = item.status == 1 ? "0" : "1";
                    dr["vip_sex"] = item.memberSex == 2 ? "男" : "女";
                    dr["start_date"] = YunMember.StampToDateTime(item.startDate);
                    dr["end_date"] = YunMember.StampToDateTime(item.endDate);
                    dr["birthday"] = YunMember.StampToDateTime(item.memberBirthday);
                    dr["bth_flag"] = item.birthFlag == 1 ? "0" : "1";
                    dr["mobile"] = item.memberMobile;
                    dr["father_card"] = item.parentCardNo;
                    dr["recommend_card"] = item.recommendId;
                    dr["social_id"] = item.certNo;
                    dr["branch_no"] = item.branchNo;
                    dr["limit_qty"] = SISString.TryDec(item.limitQuantity);
                    dr["vip_tax"] = SISString.TryDec(item.memberFee * 100);
                    dr["oper_id"] = item.updatedBy;
                    dr["oper_date"] = YunMember.StampToDateTime(item.updatedTime);
                    dr["marriage"] = item.marriage == 0 ? "未婚" : "已婚";
                    dr["nation"] = item.nation;
                    dr["vip_tel"] = item.telephone;
                    dr["vip_email"] = item.email;
                    dr["vip_add"] = item.livePlace;
                    dr["blood_type"] = item.bloodType;
                    dr["company"] = item.company;
                    dr["homeplace"] = item.birthPlace;
                    dr["reg_place"] = item.birthPlace;
                    dr["live_place"] = item.livePlace;
                    dr["salary_level"] = item.salaryLevel;
                    dr["duty"] = item.duty;
                    dr["height"] = item.height;
                    dr["weight"] = item.weight;
                    dr["degree"] = item.degree;
                    dr["favor"] = item.hobby;
                    dr["memo"] = item.remark;
                    KeyTable.Rows.Add(dr);
                }
            }
            return KeyTable;
        }

        /// <summary>
        /// 根据会员卡编号和关键字查询会员信息
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        internal DataTable GetVipInfoListByCon(string typeNo, string branchNo, string keyWord, int pageNum)
        {
            // Same paged query as GetVipInfoList with a keyword added. The mobile column here is
            // named vip_mobile instead of mobile, so code that reads rows from both lists needs
            // the right column name.
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_sex", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("start_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("end_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("birthday", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("bth_flag", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("sum_salenum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("sum_deductionnum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("acc_integral", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_sumamt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("vip_mobile", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("father_card", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("recommend_card", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("social_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("limit_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("vip_tax", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("member_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("oper_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_date", System.Type.GetType("System.DateTime"));
            KeyTable.Columns.Add("face_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("wx_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("marriage", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("nation", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_tel", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_email", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_zip", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_add", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("blood_type", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("company", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("homeplace", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("reg_place", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("live_place", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("salary_level", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("duty", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("height", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("weight", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("degree", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("favor", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_pwd", System.Type.GetType("System.String"));
            pageMemberVipAccount re = new pageMemberVipAccount();
            if (!string.IsNullOrEmpty(branchNo))
            {
                re.branchNo = branchNo;
            }
            if (typeNo == "%")
            {
                re.levelNo = "";
            }
            else
            {
                re.levelNo = typeNo;
            }
            re.pageSize = 500;
            re.sortField = 3;
            re.sortMode = 1;
            re.status = 1;
            re.pageNum = pageNum;
            // Unlike branchNo, the keyword is set without a check, so a null or empty value goes
            // into the request as it is.
            re.keyword = keyWord;
            pageMemberVipResponse rm = yun.GetVipInfoList(re);
            if (rm != null && rm.returnCode == 1000 && rm.records != null)
            {
                foreach (VipInfoCheck item in rm.records)
                {
                    if (spCon.Gparam.branchModel == "2")
                    {
                        if (spCon.Gparam.BranchNo != item.branchNo && GetYunVipTypeCheck(item.levelNo, "saving_flag"))
                        {
                            continue;
                        }
                    }
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelNo;
                    dr["status"] = item.status == 1 ? "0" : "1";
                    dr["vip_sex"] = item.memberSex == 2 ? "男" : "女";
                    dr["start_date"] = YunMember.StampToDateTime(item.startDate);
                    dr["end_date"] = YunMember.StampToDateTime(item.endDate);
                    dr["birthday"] = YunMember.StampToDateTime(item.memberBirthday);
                    dr["bth_flag"] = item.birthFlag == 1 ? "0" : "1";
                    dr["vip_mobile"] = item.memberMobile;
                    dr["father_card"] = item.parentCardNo;
                    dr["recommend_card"] = item.recommendId;
                    dr["social_id"] = item.certNo;
                    dr["branch_no"] = item.branchNo;
                    dr["limit_qty"] = SISString.TryDec(item.limitQuantity);
                    dr["vip_tax"] = SISString.TryDec(item.memberFee * 100);
                    dr["oper_id"] = item.updatedBy;
                    dr["oper_date"] = YunMember.StampToDateTime(item.updatedTime);
                    dr["marriage"] = item.marriage == 0 ? "未婚" : "已婚";
                    dr["nation"] = item.nation;
                    dr["vip_tel"] = item.telephone;
                    dr["vip_email"] = item.email;
                    dr["vip_add"] = item.livePlace;
                    dr["blood_type"] = item.bloodType;
                    dr["company"] = item.company;
                    dr["homeplace"] = item.birthPlace;
                    dr["reg_place"] = item.birthPlace;
                    dr["live_place"] = item.livePlace;
                    dr["salary_level"] = item.salaryLevel;
                    dr["duty"] = item.duty;
                    dr["height"] = item.height;
                    dr["weight"] = item.weight;
                    dr["degree"] = item.degree;
                    dr["favor"] = item.hobby;
                    dr["memo"] = item.remark;
                    KeyTable.Rows.Add(dr);
                }
            }
            return KeyTable;
        }

        internal decimal GetVipSavRedualAmt(string vipNo)
        {
            // Converts the hundredths balance to currency, so 2599 becomes 25.99. A card without a
            // stored-value account gives 0.
            FinanceAccount mod = yun.GetSavVipInfoMod(vipNo).dataInfo;
            decimal rebRamt = 0;
            if (mod != null)
            {
                rebRamt = SISString.TryDec(mod.balance / 100.00M);
            }
            return rebRamt;
        }

        internal bool SaveVipSavingAdd(t_zt_vip_recharge_flow vipSavAdd)
        {
            // Turns a local top-up record into a stored-value order and sends it. Amounts go over
            // as whole hundredths: amount from add_amt, recharge from pay_amt and rebate from
            // their difference. A negative add_amt is sent as a reverse top-up, with its absolute
            // value as the amount.
            FinanceOrderAddParam re = new FinanceOrderAddParam();
            //储值金额(现赠送金额)
            string flowNo = string.Empty;
            // Each of the six known payment codes gets its own payWay value. Anything else, null
            // included, falls back to the default.
            int payWay = 11;
            if (vipSavAdd.pay_way == "RMB")
            {
                payWay = 11;
            }
            else if (vipSavAdd.pay_way == "CRD")
            {
                payWay = 12;
            }
            else if (vipSavAdd.pay_way == "WXZ")
            {
                payWay = 23;
            }
            else if (vipSavAdd.pay_way == "ZFB")
            {
                payWay = 22;
            }
            else if (vipSavAdd.pay_way == "SWX")
            {
                payWay = 33;
            }
            else if (vipSavAdd.pay_way == "SZF")
            {
                payWay = 32;
            }
            else
            {
                payWay = 11;//其他方式 ，开始财付通payway 11为现金
            }
            flowNo = vipSavAdd.flow_no;
            // Example: add_amt 120 and pay_amt 100 give amount 12000, rechargeAmount 10000 and
            // rebateAmount 2000. Math.Abs keeps the reverse case positive too: add_amt −50 and
            // pay_amt −50 give amount 5000 and rebate 0.
            long intAmt = Math.Abs(SISString.TryLong(vipSavAdd.add_amt * 100));
            re.amount = intAmt;
            re.branchNo = vipSavAdd.branch_no;
            re.cardNo = vipSavAdd.vip_no;//会员编号
            re.limitQuantityFlag = 0;// 0标识无限制1标识此订单对会员的消费/积分数不统计
            re.operateOrderNo = vipSavAdd.flow_no == null ? flowNo : vipSavAdd.flow_no;
            // 储值充值
            if (vipSavAdd.add_amt < 0)
            {
                re.description = "储值卡反充值";
                //退单充值
                re.operateSubType = 105;
            }
            else
            {
                re.description = "储值卡充值";
                //线下充值
                re.operateSubType = 102;
            }
            re.operateType = 1;//操作标识1充值2消费3冲正4调账
            re.payWay = payWay;
            re.pettyAmount = 0;//抹零
            //充值赠送金额
            re.rebateAmount = Math.Abs(SISString.TryLong((vipSavAdd.add_amt - vipSavAdd.pay_amt) * 100));
            //充值金额
            re.rechargeAmount = Math.Abs(SISString.TryLong((vipSavAdd.pay_amt) * 100));
            re.status = 2;
            re.operateId = vipSavAdd.oper_id;
            //充值赠送金额赠金额
            if (vipSavAdd.giv_amt > 0)
            {
                // A money bonus replaces the rebate computed above and is added on top of the
                // amount. Example: add_amt 100, pay_amt 100 and giv_amt 20 give rebate 2000 and
                // amount 12000. Because of the else-if, giv_acc is ignored whenever giv_amt is
                // positive.
                re.rebateAmount = SISString.TryLong(vipSavAdd.giv_amt * 100);
                intAmt = intAmt + SISString.TryLong((vipSavAdd.giv_amt * 100));
                re.amount = intAmt;

            }
            else if (vipSavAdd.giv_acc > 0)
            {
                // The bonus points are written after the stored-value order, so a refused top-up
                // grants none. A failed points write shows its own message, and the top-up stands.
                Random random = new Random();
                // Random.Next(0, 99) yields 0 to 98. The suffix goes after branch, card and
                // timestamp, so two bonus flows for one card in the same timestamp are less likely
                // to share a number.
                string c = SISString.TryStr(random.Next(0, 99));
                string newFlow = vipSavAdd.branch_no + vipSavAdd.vip_no + YunMember.GetTimeStamp() + c;
                t_zt_vip_acc_flow giv_accMod = new t_zt_vip_acc_flow();
                giv_accMod.flow_no = newFlow;
                giv_accMod.vip_no = re.cardNo;
                giv_accMod.acc_num = vipSavAdd.giv_acc;
                giv_accMod.memo = "储值卡充值赠送";
                giv_accMod.branchNo = re.branchNo;
                giv_accMod.oper_type = "1";
                // In this branch the stored-value order is sent here, and the final send below is
                // not reached.
                if (!yun.SaveVipSavingAdd(re))
                {
                    return false;
                }
                VipAddAcc(giv_accMod);
                return true;
            }
            return yun.SaveVipSavingAdd(re);
        }

        internal ReVipItfcResult<string> SaveVipSavingAdd2(t_zt_vip_recharge_flow vipSavAdd)
        {
            // Silent top-up that builds the same order as SaveVipSavingAdd, but it reads neither
            // giv_amt nor giv_acc, so no bonus money or points are added. The result carries the
            // service code. A null reply sets only the message, leaving returnCode at its initial
            // value.
            ReVipItfcResult<string> reMsg = new ReVipItfcResult<string>();
            FinanceOrderAddParam re = new FinanceOrderAddParam();
            //储值金额(现赠送金额)
            string flowNo = string.Empty;
            int payWay = 11;
            if (vipSavAdd.pay_way == "RMB")
            {
                payWay = 11;
            }
            else if (vipSavAdd.pay_way == "CRD")
            {
                payWay = 12;
            }
            else if (vipSavAdd.pay_way == "WXZ")
            {
                payWay = 23;
            }
            else if (vipSavAdd.pay_way == "ZFB")
            {
                payWay = 22;
            }
            else if (vipSavAdd.pay_way == "SWX")
            {
                payWay = 33;
            }
            else if (vipSavAdd.pay_way == "SZF")
            {
                payWay = 32;
            }
            else
            {
                payWay = 11;//其他方式 ，开始财付通payway 11为现金
            }
            flowNo = vipSavAdd.flow_no;
            long intAmt = Math.Abs(SISString.TryLong(vipSavAdd.add_amt * 100));
            re.amount = intAmt;
            re.branchNo = vipSavAdd.branch_no;
            re.cardNo = vipSavAdd.vip_no;//会员编号
            re.limitQuantityFlag = 0;// 0标识无限制1标识此订单对会员的消费/积分数不统计
            re.operateOrderNo = vipSavAdd.flow_no == null ? flowNo : vipSavAdd.flow_no;
            // 储值充值
            if (vipSavAdd.add_amt < 0)
            {
                re.description = "储值卡反充值";
                //退单充值
                re.operateSubType = 105;
            }
            else
            {
                re.description = "储值卡充值";
                //线下充值
                re.operateSubType = 102;
            }
            re.operateType = 1;//操作标识1充值2消费3冲正4调账
            re.payWay = payWay;
            re.pettyAmount = 0;//抹零
            //充值赠送金额
            re.rebateAmount = Math.Abs(SISString.TryLong((vipSavAdd.add_amt - vipSavAdd.pay_amt) * 100));
            //充值金额
            re.rechargeAmount = Math.Abs(SISString.TryLong((vipSavAdd.pay_amt) * 100));
            re.status = 2;
            re.operateId = vipSavAdd.oper_id;
            ReVipInfoDTO reVip = yun.SaveVipSavingAdd2(re);
            if (reVip != null && reVip.returnCode == 1000)
            {

                reMsg.returnCode = reVip.returnCode;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                reMsg.returnCode = reVip.returnCode;
                reMsg.message= "错误信息：" + reVip.message;
            }
            else
            {
                reMsg.message="会员信息失败！";
            }
            return reMsg;
        }

        /// <summary>
        /// 会员积分兑换储值
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        internal bool SaveVipAccToSavAdd(t_zt_vip_acc_flow acc)
        {
            // Records points converted to stored value as a top-up order with payWay 51 and
            // subtype 103. after_num is taken as the money value: 12.5 becomes amount and
            // rechargeAmount 1250, with no rebate. The points side is written by VipAddAcc with
            // oper_type "3", not here.
            FinanceOrderAddParam re = new FinanceOrderAddParam();
            string flowNo = string.Empty;
            int payWay = 51;
            if (string.IsNullOrEmpty(acc.flow_no))
            {
                // A missing flow number is built from card, branch and timestamp, in that order.
                flowNo = acc.vip_no + acc.branchNo + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = acc.flow_no;
            }
            long intAmt = SISString.TryLong(acc.after_num * 100);
            re.amount = intAmt;
            // The order's branchNo comes from branch_no, while the generated flow number above
            // uses branchNo. The two are separate members of the flow record.
            re.branchNo = acc.branch_no;
            re.cardNo = acc.vip_no;//会员编号
            re.description = "积分转储值";
            re.limitQuantityFlag = 0;// 0标识无限制1标识此订单对会员的消费/积分数不统计
            re.operateOrderNo = acc.flow_no == null ? flowNo : acc.flow_no;
            re.operateSubType = 103;
            re.operateType = 1;//操作标识1充值2消费3冲正4调账
            re.payWay = payWay;
            re.pettyAmount = 0;//抹零
            //充值赠送金额
            re.rebateAmount = 0;
            //充值金额
            re.rechargeAmount = intAmt;
            re.status = 2;
            re.operateId = acc.oper_id;
            return yun.SaveVipSavingAdd(re);
        }

        /// <summary>
        /// Pays from stored value. It sends a consumption order for payAmt in hundredths (25.50
        /// becomes 2550), with payWay 41 and the current timestamp, then reads the balance back.
        /// yesNo receives the write result. The balance is fetched whether or not the write
        /// succeeded, so callers check yesNo before treating it as the post-payment figure.
        /// </summary>
        internal decimal SavVipPOSPay(string vipNo, string branchNo, string flowNo,
                    decimal saleAmt, decimal payAmt, string operId, string memo, ref bool yesNo)
        {
            FinanceOrderAddParam re = new FinanceOrderAddParam();
            long intAmt = SISString.TryLong(payAmt * 100);
            re.amount = intAmt;
            re.branchNo = branchNo;
            re.cardNo = vipNo;
            re.description = memo == null ? "储值卡消费" : memo;
            re.limitQuantityFlag = 1;// 0标识无限制 1标识此订单对会员的消费/积分数不统计
            re.operateOrderNo = flowNo;
            re.operateSubType = 202;
            // This order carries its own operateTime. The top-up builders above leave that field
            // unset.
            re.operateTime = YunMember.GetTimeStamp();
            re.operateType = 2;//操作标识1充值2消费3冲正4调账
            re.payWay = 41;
            re.pettyAmount = 0;//抹零
            //充值赠送金额
            re.rebateAmount = 0;
            //充值金额
            re.rechargeAmount = intAmt;
            re.status = 2;
            yesNo = yun.SaveVipSavingAdd(re);
            return GetVipSavRedualAmt(vipNo);
        }

        internal ReVipItfcResult<string> SavVipPOSPay2(string vipNo, string branchNo, string flowNo,
                    decimal saleAmt, decimal payAmt, string operId, string memo)
        {
            // Same consumption order, reported through ReVipItfcResult instead of a ref flag, and
            // without reading the balance back afterwards.
            FinanceOrderAddParam re = new FinanceOrderAddParam();
            long intAmt = SISString.TryLong(payAmt * 100);
            re.amount = intAmt;
            re.branchNo = branchNo;
            re.cardNo = vipNo;
            re.description = memo == null ? "储值卡消费" : memo;
            re.limitQuantityFlag = 1;// 0标识无限制 1标识此订单对会员的消费/积分数不统计
            re.operateOrderNo = flowNo;
            re.operateSubType = 202;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateType = 2;//操作标识1充值2消费3冲正4调账
            re.payWay = 41;
            re.pettyAmount = 0;//抹零
            //充值赠送金额
            re.rebateAmount = 0;
            //充值金额
            re.rechargeAmount = intAmt;
            re.status = 2;
            ReVipInfoDTO reVip = yun.SaveVipSavingAdd2(re);
            ReVipItfcResult<string> reMsg = new ReVipItfcResult<string>();
            if (reVip != null && reVip.returnCode == 1000)
            {

                reMsg.returnCode = reVip.returnCode;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                reMsg.returnCode = reVip.returnCode;
                reMsg.message = "错误信息：" + reVip.message;
            }
            else
            {
                reMsg.message = "会员信息失败！";
            }
                return reMsg;
        }

        /// <summary>
        /// Password checks go to the client. This form gives a bool; CheckVipPWD2 returns the raw
        /// reply so callers can read its code and message.
        /// </summary>
        internal bool CheckVipPWD(string cardId, string pwd)
        {
            return yun.CheckVipPWD(cardId, pwd);
        }

        internal ReVipInfoDTO CheckVipPWD2(string cardId, string pwd)
        {
            return yun.CheckVipPWD2(cardId, pwd);
        }

        internal bool SaveVipSavingRet(t_zt_vip_recharge_flow vipSavAdd, string retFlow)
        {
            // Refund order for a top-up. The absolute add_amt in hundredths is both amount and
            // rechargeAmount. flow_no is the order number, and retFlow goes into refundOrderNo.
            FinanceOrderRefundParam re = new FinanceOrderRefundParam();
            long intAmt = Math.Abs(SISString.TryLong(vipSavAdd.add_amt * 100));
            re.amount = intAmt;
            re.branchNo = vipSavAdd.branch_no;
            re.cardNo = vipSavAdd.vip_no;
            re.description = "储值卡退款";
            re.operateSubType = 301;
            re.operateType = 3;
            re.rechargeAmount = intAmt;
            re.operateOrderNo = vipSavAdd.flow_no;
            re.refundOrderNo = retFlow; 
            return yun.SaveVipSavingRet(re);
        }
        #region 积分
        /// <summary>
        /// Writes a points order, with acc_num passed as given. oper_type chooses the kind. "3",
        /// "4", "6" and "7" are sent with operateType 2 and subtypes 105, 202, 201 and 203. "2" is
        /// sent with operateType 1, subtype 103 and the sale amount. Any other value, null
        /// included, is sent as subtype 101.
        /// </summary>
        internal bool VipAddAcc(t_zt_vip_acc_flow accFlow)
        {
            string flowNo = string.Empty;
            if (string.IsNullOrEmpty(accFlow.flow_no))
            {
                // Missing flow numbers are built branch first here (branch, card, timestamp). The
                // refund methods below build them card first, so generated numbers from the two
                // never line up.
                flowNo = accFlow.branchNo + accFlow.vip_no + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = accFlow.flow_no;
            }
            ScoredOrderAddRequest re = new ScoredOrderAddRequest();
            re.cardNo = accFlow.vip_no;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateOrderNo = flowNo;
            re.scored = accFlow.acc_num;
            re.remark = accFlow.memo;
            if (!string.IsNullOrEmpty(accFlow.branchNo))
            {
                re.branchNo = accFlow.branchNo;
            }
            if (accFlow.oper_type == "3" || accFlow.oper_type == "4" ||accFlow.oper_type == "6" || accFlow.oper_type == "7")
            {
                re.operateType = 2;
                re.status = 2;
                if (accFlow.oper_type == "3")//积分转储值
                {
                    re.operateSubType = 105;
                    re.description = "积分转储值";
                }
                else if (accFlow.oper_type == "4")
                {
                    re.operateSubType = 202;
                    re.description = "积分兑换";
                }
                else if (accFlow.oper_type == "6")
                {
                    re.operateSubType = 201;
                    re.description = "积分支付";
                }
                else if (accFlow.oper_type == "7")
                {
                    re.operateSubType = 203;
                    re.description = "积分扣减";
                }
            }
            else
            {
                re.operateType = 1;
                re.status = 2;
                if (accFlow.oper_type == "2")
                {
                    // Only this kind carries a sale amount: sale_amt 88.8 becomes 8880, and
                    // limitQuantityFlag 1 is set with it.
                    re.amount = SISString.TryLong(accFlow.sale_amt * 100.00M);
                    re.limitQuantityFlag = 1;
                    re.operateSubType = 103;
                    re.description = "消费积分";
                }
                else
                {
                    // This else also catches null and any unlisted code, so an unexpected
                    // oper_type is written as a points reward rather than rejected.
                    re.operateSubType = 101;
                    re.description = "积分奖励";
                }
            }
            ReVipInfoDTO reVip = yun.VipAddScoredOrder(re);
            if (reVip != null && reVip.returnCode == 1000)
            {

                return true;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                MsgBox.Show("写入积分信息失败！错误信息：" + reVip.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，请稍后重试！");
            }
            return false;
        }

        /// <summary>
        /// Same order as VipAddAcc, but every failure returns false without a dialog. The two
        /// bodies must be changed together.
        /// </summary>
        internal bool VipAddAcc2(t_zt_vip_acc_flow accFlow)
        {
            string flowNo = string.Empty;
            if (string.IsNullOrEmpty(accFlow.flow_no))
            {
                flowNo = accFlow.branchNo + accFlow.vip_no + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = accFlow.flow_no;
            }
            ScoredOrderAddRequest re = new ScoredOrderAddRequest();
            re.cardNo = accFlow.vip_no;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateOrderNo = flowNo;
            re.scored = accFlow.acc_num;
            re.remark = accFlow.memo;
            if (!string.IsNullOrEmpty(accFlow.branchNo))
            {
                re.branchNo = accFlow.branchNo;
            }
            if (accFlow.oper_type == "3" || accFlow.oper_type == "4" || accFlow.oper_type == "6" || accFlow.oper_type == "7")
            {
                re.operateType = 2;
                re.status = 2;
                if (accFlow.oper_type == "3")//积分转储值
                {
                    re.operateSubType = 105;
                    re.description = "积分转储值";
                }
                else if (accFlow.oper_type == "4")
                {
                    re.operateSubType = 202;
                    re.description = "积分兑换";
                }
                else if (accFlow.oper_type == "6")
                {
                    re.operateSubType = 201;
                    re.description = "积分支付";
                }
                else if (accFlow.oper_type == "7")
                {
                    re.operateSubType = 203;
                    re.description = "积分扣减";
                }
            }
            else
            {
                re.operateType = 1;
                re.status = 2;
                if (accFlow.oper_type == "2")
                {
                    re.amount = SISString.TryLong(accFlow.sale_amt * 100.00M);
                    re.limitQuantityFlag = 1;
                    re.operateSubType = 103;
                    re.description = "消费积分";
                }
                else
                {
                    re.operateSubType = 101;
                    re.description = "积分奖励";
                }
            }
            ReVipInfoDTO reVip = yun.VipAddScoredOrder(re);
            if (reVip != null && reVip.returnCode == 1000)
            {

                return true;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 支付退单写入积分信息
        /// </summary>
        /// <param name="accFlow"></param>
        /// <returns></returns>
        internal bool VipAddAccPayRet(t_zt_vip_acc_flow accFlow)
        {
            // Reverses a points payment. The reversal's own number is the flow number plus "_tk",
            // and it points back to the plain flow number. Example: flow F1 gives operateOrderNo
            // F1_tk and refundOrderNo F1. A missing flow number is generated from card, branch and
            // the current timestamp.
            string flowNo = string.Empty;
            if (string.IsNullOrEmpty(accFlow.flow_no))
            {
                flowNo = accFlow.vip_no + accFlow.branchNo + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = accFlow.flow_no;
            }
            ScoredCancelOrderAddRequest re = new ScoredCancelOrderAddRequest();
            re.cardNo = accFlow.vip_no;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateOrderNo = flowNo + "_tk";
            re.scored = accFlow.acc_num;
            re.description = "积分支付退单";
            if (!string.IsNullOrEmpty(accFlow.branchNo))
            {
                re.branchNo = accFlow.branchNo;
            }
            re.orderOrigin = 2; 
            re.refundOrderNo = flowNo;
            re.operateSubType= 302;
            ReVipInfoDTO reVip = yun.VipCancelAccScoredOrder(re);
            if (reVip != null && reVip.returnCode == 1000)
            {

                return true;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                MsgBox.Show("写入积分信息失败！错误信息：" + reVip.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，请稍后重试！");
            }
            return false;
        }

        /// <summary>
        /// Silent twin of VipAddAccPayRet with the same numbering. It returns false on any failure
        /// without a dialog.
        /// </summary>
        internal bool VipAddAccPayRet2(t_zt_vip_acc_flow accFlow)
        {
            string flowNo = string.Empty;
            if (string.IsNullOrEmpty(accFlow.flow_no))
            {
                flowNo = accFlow.vip_no + accFlow.branchNo + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = accFlow.flow_no;
            }
            ScoredCancelOrderAddRequest re = new ScoredCancelOrderAddRequest();
            re.cardNo = accFlow.vip_no;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateOrderNo = flowNo + "_tk";
            re.scored = accFlow.acc_num;
           re.description = "积分支付退单";
            if (!string.IsNullOrEmpty(accFlow.branchNo))
            {
                re.branchNo = accFlow.branchNo;
            }
            re.orderOrigin = 2;
            re.refundOrderNo = flowNo;
            re.operateSubType = 302;
            ReVipInfoDTO reVip = yun.VipCancelAccScoredOrder(re);
            if (reVip != null && reVip.returnCode == 1000)
            {

                return true;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// 退单加退积分
        /// </summary>
        /// <param name="accFlow"></param>
        /// <returns></returns>
        internal bool VipAddAccRet(t_zt_vip_acc_flow accFlow)
        {
            // Points correction for a returned sale. It goes through the same order call as
            // VipAddAcc, and the flow number is used as it is, without the "_tk" suffix of the
            // payment reversal.
            string flowNo = string.Empty;
            if (string.IsNullOrEmpty(accFlow.flow_no))
            {
                flowNo = accFlow.vip_no + accFlow.branchNo + YunMember.GetTimeStamp();
            }
            else
            {
                flowNo = accFlow.flow_no;
            }
            ScoredOrderAddRequest re = new ScoredOrderAddRequest();
            re.cardNo = accFlow.vip_no;
            re.operateTime = YunMember.GetTimeStamp();
            re.operateOrderNo = flowNo;
            re.scored = accFlow.acc_num;
            re.description = "退单加积分";
            if (!string.IsNullOrEmpty(accFlow.branchNo))
            {
                re.branchNo = accFlow.branchNo;
            }
            // Unlike VipAddAcc, operateType is fixed, and subtype 301 is set below regardless of
            // oper_type.
            re.operateType = 3;//操作标识1充值2消费3冲正4调账
            re.status = 2;
            re.operateSubType = 301;
            ReVipInfoDTO reVip = yun.VipAddScoredOrder(re);
            if (reVip != null && reVip.returnCode == 1000)
            {
                return true;
            }
            else if (reVip != null && reVip.returnCode != 1000)
            {
                MsgBox.Show("写入积分信息失败！错误信息：" + reVip.message);
            }
            else
            {
                MsgBox.Show("云会员地址连接不上，请稍后重试！");
            }
            return false;
        } 
        #endregion

        internal POSVipDisPrice GetVipDiscount(string vipNo)
        {
            // preferentialWay 2 becomes sellWay "1", and every other way becomes "0". Failures
            // show a dialog and return null.
            ReVipTypeVO re = yun.GetVipMemberDis(vipNo);
            if (re != null && re.returnCode == 1000)
            {
                POSVipDisPrice retMod = new POSVipDisPrice();
                if (re.dataInfo.preferentialWay == 2)
                {
                    retMod.sellWay = 1.ToString();
                }
                else
                {
                    retMod.sellWay = 0.ToString();
                }
                // The discount arrives as a whole percentage and becomes a factor:
                // preferentialDiscount 85 gives 0.85.
                retMod.discount = (re.dataInfo.preferentialDiscount / 100.00M);
                return retMod;
            }
            else if (re != null && re.returnCode != 1000)
            {
                MsgBox.Show("获取会员优惠信息失败！错误信息：" + re.message);
            }
            else
            {
                MsgBox.Show("获取会员优惠信息失败！");
            }
            return null;
        }

        internal bool SaveVipInset(t_zt_vip_info vip)
        {
            // Registers a new member from the local model. Dates and birthday go through
            // TryDateTime and then GetTimeStamp. memberAccount repeats the card number. The
            // quantity limit is fixed at 99999 and the birth flag at 1.
            RegVipOfflineParam re = new RegVipOfflineParam();
            re.branchNo = vip.branch_no;
            re.cardFaceNo = vip.card_flowno;
            re.cardNo = vip.vip_no;
            re.endDate = YunMember.GetTimeStamp(SISString.TryDateTime(vip.end_date));
            re.levelNo = vip.type_no;
            re.memberAccount = vip.vip_no;
            re.memberBirthday = YunMember.GetTimeStamp(SISString.TryDateTime(vip.birthday));
            re.memberMobile = vip.mobile;
            re.memberName = vip.vip_name;
            // Sex text 男 is sent as 2, 女 as 1, and anything else, empty included, as 3.
            re.memberSex = vip.vip_sex == "男" ? 2 : vip.vip_sex == "女" ? 1 : 3;
            re.@operator = vip.oper_id;
            re.startDate = YunMember.GetTimeStamp(SISString.TryDateTime(vip.start_date));
            // A null or "0" status is sent as 1, and any other local status as 4.
            re.status = vip.status == null ? 1 : vip.status == "0" ? 1 : 4;
            re.limitQuantity = 99999;
            re.birthFlag = 1;
            re.parentCardNo = vip.father_card;
            re.appAccount = null;
            ReVipInfoDTO mod = yun.SaveVipInfo(re);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("新增会员信息失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("新增会员信息失败！");
            }
            return false;
        }

        internal bool UpdateVipInfo(t_zt_vip_info vip)
        {
            // Sends the member-detail fields for one card. Several request fields are fixed rather
            // than taken from the model: member status 1, feature flag 2 and certificate type 1.
            // Only the 1000 path returns true; anything else shows a dialog and returns false.
            MemberInfoParam re = new MemberInfoParam();
            //生日标识,1标记未打印小票,2标示已经打印小票,   ,tinyint(4)
            re.birthFlag = vip.bth_flag == "1" ? 2 : 1;
            //特征标识1未采集2已采集
            re.featureFlag = 2;
            re.memberName = vip.vip_name;
            //会员性别,1表示女,2表示男,3表示保密,tinyint(4)
            re.memberSex = vip.vip_sex == "男" ? 2 : vip.vip_sex == "女" ? 1 : 3;
            re.memberMobile = vip.mobile;
            re.updatedBy = vip.oper_id;
            //会员状态1正常2挂失3注销4预开卡5预开卡挂失
            re.memberStatus = 1;
            re.birthPlace = vip.homeplace;
            re.certType = 1;
            re.certNo = vip.social_id;
            re.company = vip.company;
            re.degree = vip.degree;
            re.duty = vip.duty;
            re.email = vip.vip_email;
            re.height = vip.height;
            re.hobby = vip.favor;
            re.livePlace = vip.live_place;
            int marriage = 0;
            // Local marriage "0" to "4" is sent as 1 to 5, reversing the n−1 shift in
            // GetVipInfoMod. Any other value is sent as 0, including null and the 未婚/已婚 text
            // produced by the list readers.
            if (vip.marriage == "0")
            {
                marriage = 1;
            }
            else if (vip.marriage == "1")
            {
                marriage = 2;
            }
            else if (vip.marriage == "2")
            {
                marriage = 3;
            }
            else if (vip.marriage == "3")
            {
                marriage = 4;
            }
            else if (vip.marriage == "4")
            {
                marriage = 5;
            }
            re.marriage = marriage;
            // The birthday goes straight to GetTimeStamp, without the TryDateTime step used when
            // registering.
            re.memberBirthday = YunMember.GetTimeStamp(vip.birthday);
            string nation = string.Empty;
            // Names are matched by substring in a fixed order, so the first listed name found
            // wins. Text that contains none of them sends an empty nation code rather than "7".
            if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("汉") >= 0)
            {
                nation = "1";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("满") >= 0)
            {
                nation = "2";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("蒙") >= 0)
            {
                nation = "3";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("回") >= 0)
            {
                nation = "4";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("藏") >= 0)
            {
                nation = "5";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("壮") >= 0)
            {
                nation = "6";
            }
            else if (!string.IsNullOrEmpty(vip.nation) && vip.nation.IndexOf("其他") >= 0)
            {
                nation = "7";
            }
            re.nation = nation;
            // Local blood type and salary level are shifted up by one to get the cloud code, except
            // an empty value, which is sent as "0".
            re.bloodType = string.IsNullOrEmpty(vip.blood_type) ? "0" : SISString.TryStr(SISString.TryInt(vip.blood_type) + 1);
            re.registerPlace = vip.reg_place;
            re.remark = vip.memo;
            re.salaryLevel = string.IsNullOrEmpty(vip.salary_level) ? "0" : SISString.TryStr(SISString.TryInt(vip.salary_level) + 1);
            re.telephone = vip.vip_tel;
            re.weight = vip.weight;
            // The card is identified by the separate vip_no argument, not by a field set on the
            // request above.
            ReVipInfoDTO mod = yun.UpdateVipInfo(re, vip.vip_no);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("更新会员信息失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("更新会员信息失败！");
            }
            return false;
        }

        internal bool UpdateVipInfoNew(t_zt_vip_info vip)
        {
            // Updates in two steps. The card record (level, dates, limit, mobile and so on) is
            // written first. Only on the 1000 path does UpdateVipInfo then send the member
            // details. If that second step fails, the card changes stay written and the method
            // returns false after UpdateVipInfo's own dialog.
            VipInfoObject re = new VipInfoObject();
            
            re.appAccount = null;
            re.bindRealCard = 0;
            re.birthFlag = vip.bth_flag == "1" ? 2 : 1;
            re.cardFaceNo = vip.card_flowno;
            re.cardNo = vip.vip_no;
            re.certNo = vip.social_id;
            re.certType = 1;
            re.levelNo = vip.type_no;
            re.startDate = YunMember.GetTimeStamp(vip.start_date);
            re.endDate = YunMember.GetTimeStamp(vip.end_date);
            re.memberBirthday = YunMember.GetTimeStamp(vip.birthday);
            re.memberMobile = vip.mobile;
            re.memberSex = vip.vip_sex == "男" ? 2 : vip.vip_sex == "女" ? 1 : 3;
            re.memberName = vip.vip_name;
            // status is always sent as 1 here, whatever vip.status holds; status changes go
            // through UpdateVipInfoStatus.
            re.status = 1;
            re.limitQuantity = vip.limit_qty;
            re.parentCardNo = vip.father_card;
            ReVipInfoDTO mod = yun.UpdateVipInfoNew(re, vip.vip_no);
            if (mod != null && mod.returnCode == 1000)
            {
                if (!UpdateVipInfo(vip))
                {
                    return false;
                }
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("更新会员信息失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("更新会员信息失败！");
            }
            return false;
        }

        /// <summary>
        /// 更新会员的认证方式信息
        /// </summary>
        /// <param name="vip">会员编号</param>
        /// <param name="faceType">认证方式 1 支付宝 2微信</param>
        /// <returns></returns>
        internal ReVipItfcResult<string> UpdateVipBindingFaceid(t_zt_vip_info vip,string faceType)
        {
            // Binds a face identifier to a card; only faceId, operator and platform are set on the
            // request. The result gives the service code, with a prefixed message on failure, or
            // only a message when no reply came back.
            ReVipItfcResult<string> reMsg = new ReVipItfcResult<string>();
            VipInfoObject re = new VipInfoObject();
            re.faceId = vip.face_id;
            re.@operator = vip.oper_id;
            re.facePlatform = faceType;
            ReVipInfoDTO mod = yun.UpdateVipInfoBindingFaceId(re, vip.vip_no);
            if (mod != null && mod.returnCode == 1000)
            {
                reMsg.returnCode = mod.returnCode;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
               reMsg.returnCode = mod.returnCode;
                reMsg.message="错误信息：" + mod.message ;
            }
            else
            {
                reMsg.message="更新会员信息失败！"; 
            }
            return reMsg;
        }

        internal ReVipItfcResult<string> CreateVipBrushPayAddMember(t_zt_vip_info vip,string facePlatform)
        {
            // Registers a member together with a face identifier, using the same field rules as
            // SaveVipInset except that no parent card is sent. The outcome comes back as code and
            // message instead of a dialog.
            ReVipItfcResult<string> reMsg = new ReVipItfcResult<string>();
            RegVipOfflineParam re = new RegVipOfflineParam();

            re.faceId = vip.face_id;
            re.facePlatform = facePlatform;

            re.branchNo = vip.branch_no;
            re.cardFaceNo = vip.card_flowno;
            re.cardNo = vip.vip_no;
            re.endDate = YunMember.GetTimeStamp(SISString.TryDateTime(vip.end_date));
            re.levelNo = vip.type_no;
            re.memberAccount = vip.vip_no;
            re.memberBirthday = YunMember.GetTimeStamp(SISString.TryDateTime(vip.birthday));
            re.memberMobile = vip.mobile;
            re.memberName = vip.vip_name;
            re.memberSex = vip.vip_sex == "男" ? 2 : vip.vip_sex == "女" ? 1 : 3;
            re.@operator = vip.oper_id;
            re.startDate = YunMember.GetTimeStamp(SISString.TryDateTime(vip.start_date));
            re.status = vip.status == null ? 1 : vip.status == "0" ? 1 : 4;
            re.limitQuantity = 99999;
            re.birthFlag = 1;
            re.appAccount = null;
            ReVipInfoDTO mod =  yun.CreateVipBrushPayAddMember(re);
            
            if (mod != null && mod.returnCode == 1000)
            {
                reMsg.returnCode = mod.returnCode;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                reMsg.returnCode = mod.returnCode;
                reMsg.message="错误信息：" + mod.message ;
            }
            else
            {
                reMsg.message="会员信息失败！"; 
            }
            return reMsg;
             
        }

        internal string GetVipTypeStr(string vipNo)
        {
            t_zt_vip_info mod = GetVipInfoMod(vipNo);
            // An unknown card has no type.
            return mod == null ? null : mod.type_no;
        }

        internal decimal GetVipAcc(string vipNo)
        {
            // Remaining points, or 0 when the card has no points account. GetVipAccSum below
            // returns the accrued total in the same way.
            AccVipAccount mod = yun.GetAccVipInfoMod(vipNo).dataInfo;
            if (mod == null)
            {
                return 0.00M;
            }
            return mod.surplusScore;
        }
        internal decimal GetVipAccSum(string vipNo)
        {
            AccVipAccount mod = yun.GetAccVipInfoMod(vipNo).dataInfo;
            if (mod == null)
            {
                return 0.00M;
            }
            return mod.accruedScore;
        }

        internal int ReVipTypeDeductionRule(string typeNo, decimal vipAcc, decimal payAmt, ref decimal AccRule, ref decimal RuleAmt)
        {
            // Picks, among the level's deduction rules, the one that turns the member's points
            // into the largest money value. It returns that rule through AccRule (points per step)
            // and RuleAmt (money per step). A rule qualifies only when the balance is positive and
            // at least its deductionScore.
            ReVipTypeRuleList re = yun.GetVipTypeRule(typeNo);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo == null)
                {
                    MsgBox.Show("此会员的类别没有设置积分抵扣规则，不可支付！");
                    return 0;
                }
                decimal Amt = 0;//需要抵扣的金额
                decimal ramt = 0;//实际需要抵扣的金额
                foreach (VipTypeAccRule item in re.dataInfo)
                {
                    ramt = 0;
                    if (vipAcc >= Convert.ToDecimal(item.deductionScore) && vipAcc > 0)
                    {
                        // Value = points / deductionScore × deductionValue / 100, with no rounding
                        // down, so partial steps count. Example: with 500 points, a rule of 100
                        // points for 100 gives 500/100 × 1.00 = 5.00. A rule of 200 points for 300
                        // gives 2.5 × 3.00 = 7.50, so the second rule is chosen.
                        ramt = (vipAcc / Convert.ToDecimal(item.deductionScore) * Convert.ToDecimal(item.deductionValue / 100.00M));
                        if (Amt < ramt)
                        {
                            Amt = ramt;
                            AccRule = Convert.ToDecimal(item.deductionScore);
                            RuleAmt = Convert.ToDecimal(item.deductionValue / 100.00M);
                        }
                    }
                }

                // Returns 1 even when no rule qualifies. In that case AccRule and RuleAmt keep the
                // values the caller passed in, so callers should set them before the call.
                return 1;
            }
            else
            {
                MsgBox.Show("查询会员类别的积分抵扣规则信息失败！错误信息：" + (re == null ? "" : re.message));

            }
            return 0;
        }

        /// <summary>
        /// pos 扣减积分
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="vipAcc"></param>
        /// <param name="payAmt"></param>
        /// <returns></returns>
        internal ReVipItfcResult<string> ReVipTypeDeductionRule2(string typeNo, decimal vipAcc, decimal payAmt, ref decimal AccRule, ref decimal RuleAmt)
        {
            // Silent twin of ReVipTypeDeductionRule with the same rule selection and ref outputs,
            // reported through returnCode and message instead of dialogs.
            ReVipItfcResult<string> reMsg = new ReVipItfcResult<string>();
            ReVipTypeRuleList re = yun.GetVipTypeRule(typeNo);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo == null)
                {

                    // A null rule list on the 1000 path returns code 0 with a message. A failed
                    // query returns the service code, or 0 when no reply came back.
                    reMsg.returnCode = 0;
                    reMsg.message = "查询云会员类别的积分抵扣规则返回数据为null";
                    return reMsg;
                }
                decimal Amt = 0;//需要抵扣的金额
                decimal ramt = 0;//实际需要抵扣的金额
                foreach (VipTypeAccRule item in re.dataInfo)
                {
                    ramt = 0;
                    if (vipAcc >= Convert.ToDecimal(item.deductionScore) && vipAcc > 0)
                    {
                        ramt = (vipAcc / Convert.ToDecimal(item.deductionScore) * Convert.ToDecimal(item.deductionValue / 100.00M));
                        if (Amt < ramt)
                        {
                            Amt = ramt;
                            AccRule = Convert.ToDecimal(item.deductionScore);//需要扣减多少积分
                            RuleAmt = Convert.ToDecimal(item.deductionValue / 100.00M);//抵扣金额多少
                        }
                    }
                }
                reMsg.returnCode = re.returnCode;
                return reMsg;
            }
            else
            {
                reMsg.returnCode = re == null ? 0 : re.returnCode;
                reMsg.message = "查询会员类别的积分抵扣规则信息失败！错误信息：" + (re == null ? "" : re.message);
                return reMsg;
            }

        }

        internal int GetVipTypeDeductionRule(string typeNo, ref decimal AccRule)
        {
            // Looks for a rule worth exactly 1.00 (deductionValue 100) and returns its points
            // count in AccRule. When several match, the last one wins. When none does, AccRule is
            // left unchanged and the method still returns 1.
            ReVipTypeRuleList re = yun.GetVipTypeRule(typeNo);
            if (re != null && re.dataInfo != null && re.returnCode == 1000)
            {
                foreach (VipTypeAccRule item in re.dataInfo)
                {
                    if (Convert.ToDecimal(item.deductionValue / 100.00M) == 1.00M)
                    {
                        AccRule = Convert.ToDecimal(item.deductionScore);
                    }
                }
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 更新会员状态
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal bool UpdateVipInfoStatus(string vipNo, string status)
        {
            // Reverse of the status table in GetVipInfoMod: "0" to 1, "1" to 4, "2" to 2, "3" to
            // 5, "4" to 3. Any other value, null included, is sent as 6.
            int retStatus = 0;
            switch (status)
            {
                case "0":
                    retStatus = 1;
                    break;
                case "1":
                    retStatus = 4;
                    break;
                case "2":
                    retStatus = 2;
                    break;
                case "3":
                    retStatus = 5;
                    break;
                case "4":
                    retStatus = 3;
                    break;
                default:
                    retStatus = 6;
                    break;
            }
            MemberInfoParam re = new MemberInfoParam();
            //生日标识,1标记未打印小票,2标示已经打印小票,   ,tinyint(4)
            re.birthFlag = 1;
            //特征标识1未采集2已采集
            re.featureFlag = 2;
            //会员状态1正常2挂失3注销4预开卡5预开卡挂失
            re.memberStatus = retStatus;
            ReVipInfoDTO mod = yun.UpdateVipStatus(vipNo, retStatus);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                // Status 6 failures are reported with the deletion wording; all other codes use
                // the status-update wording.
                if (retStatus == 6)
                {
                    MsgBox.Show("删除云会员失败！错误信息：" + mod.message);
                }
                else
                {
                    MsgBox.Show("更新云会员状态失败！错误信息：" + mod.message);
                }
            }
            else
            {
                if (retStatus == 6)
                {
                    MsgBox.Show("删除云会员失败！");
                }
                else
                {
                    MsgBox.Show("更新云会员状态失败！");
                }
            }
            return false;
        }

        #endregion


        #region 商户操作
        internal ReCreateMerchantInfoDTO CreateMerchant(CustInfoParm parm)
        {
            // custPhone fills both the merchant mobile and the contact phone. The client's reply
            // is returned unchanged.
            MerchantInfoDTO merchantInfo = new MerchantInfoDTO();
            merchantInfo.merchantName = parm.custName;
            merchantInfo.merchantMobile = parm.custPhone;
            merchantInfo.contactPhone = parm.custPhone;
            merchantInfo.contact = parm.custMan;
            merchantInfo.address = parm.custAddress;
            merchantInfo.softDogId = parm.custDogid;
            merchantInfo.createdBy = parm.operId;
            merchantInfo.merchantStatus = parm.merchantStatus;
            return yun.CreateMerchant(merchantInfo);
        }

        internal ReVipInfoDTO EnableMerchantData(int intCleanData)
        {
            return yun.EnableMerchantData(intCleanData);
        }

        /// <summary>
        /// 获取短信验证码 
        /// </summary> 
        /// <returns></returns>
        internal bool GetMerchantMobileCode(string mobile)
        {
            // Requests the merchant SMS code; the result is true only on the 1000 path.
            ReVipInfoDTO mod = yun.GetMerchantMobileCode(mobile);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("云会员获取短信验证码失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("云会员获取短信验证码失败！");
            }
            return false;
        }

        /// <summary>
        /// 验证码验证是否通过
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="sms"></param>
        /// <returns></returns>
        internal MerchantInfoDTO GetMerchantMobileCodeInfo(string mobile, string sms)
        {
            // Returns the merchant details only on the 1000 path. Both failure branches show a
            // dialog and return null.
            ReMerchantInfoDTO mod = yun.GetMerchantMobileCodeInfo(mobile, sms);
            if (mod != null && mod.returnCode == 1000)
            {
                return mod.dataInfo;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("云会员获取短信验证码失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("云会员获取短信验证码失败！");
            }
            return null;
        }
        /// <summary>
        /// 连锁机构批量上传
        /// </summary>
        /// <param name="branch"></param>
        /// <returns></returns>
        internal ReVipInfoDTO UpBatchCreateBranch(BranchList branch)
        {
            // Converts each branch record into a create request, with status and type fixed at 1.
            // branchNo and branchName are trimmed, so both must be non-null.
            BranchInfoDTO newBranch = new BranchInfoDTO();
            foreach (BranchInfoParm item in branch.data)
            {
                BranchVipDTO re = new BranchVipDTO();
                re.branchNo = item.branchNo.Trim();
                re.branchName = item.branchName.Trim();
                re.branchStatus = 1;
                re.branchType = 1;
                // tradeType must hold an integer. int.Parse throws otherwise, and a null value is
                // no exception, since it becomes an empty string.
                re.manageModel = GetManageModel(int.Parse(item.tradeType ?? ""));
                re.createdBy = item.operId;
                re.createdTime = YunMember.GetTimeStamp();
                re.address = item.branchAddress;
                re.contact = item.branchMan;
                re.contactPhone = item.branchTel;
                re.remark = item.memo;
                newBranch.paramObjList.Add(re);
            }
            // An empty input list returns null without calling the service.
            if (newBranch.paramObjList.Count <= 0)
            {
                return null;
            }
            return yun.BatchCreateBranch(newBranch);
        }
        /// <summary>
        /// 经营模式
        /// </summary>
        /// <param name="trade_type">店铺类型</param>
        /// <returns></returns>
        internal int GetManageModel(int trade_type)
        {
            // Trade types 0, 3 and 4 map to 1, type 1 to 3, type 2 to 2, and any other value to 0.
            int i = trade_type;
            switch (i)
            {
                case 0:
                    return 1;
                case 1:
                    return 3;
                case 2:
                    return 2;
                case 3:
                    return 1;
                case 4:
                    return 1;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// 导入后台用户信息
        /// </summary>
        /// <param name="user"></param>
        internal ReVipInfoDTO ManagerImportUserInfo(UserList user)
        {
            // Returns null when the list or its data is missing, and also when the list is empty.
            // Otherwise it returns the client's reply.
            if (user == null || user.data == null)
            {
                return null;
            }
            ReVipInfoDTO vip = null;
            if (user.data.Count > 0)
            {
                vip = yun.ManagerImportUserInfo(user);
            }
            return vip;
        }
        /// <summary>
        /// 云微信后台更新权限信息
        /// </summary>
        /// <param name="operGrantLst"></param>
        /// <returns></returns>
        internal ReVipInfoDTO ManagerAppUpdate(OperGrantList operGrantLst, string strvipMenuNames)
        {
            return yun.ManagerAppUpdate(operGrantLst, strvipMenuNames);
        }

        /// <summary>
        /// 查询会员最后一次消费记录
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        internal bool GetVipLastSaleDate(string vipNo)
        {
            // True when the service reports no record: a 1000 reply with null dataInfo, or a 1002
            // reply. A record present gives false, and so does any other failure, so false alone
            // does not mean a sale exists.
            ReVipInfoDTO re = yun.GetVipLastSaleDate(vipNo);
            if (re != null && re.returnCode == 1000)
            {
                if (re.dataInfo == null)
                {
                    return true; 
                } 
                return false;
            }
            else if (re != null && re.returnCode == 1002)
            {
                return true;
            }
            return false;
        }

        internal bool GetVipSavDetail(string vipNo)
        {
            // Asks for at most one stored-value order of the card (page 1, size 1). True when the
            // list is empty or the reply is 1002. False when an order exists or the query fails
            // another way.
            pageMemberVipSav retMod = new pageMemberVipSav();
            retMod.cardNo = vipNo;
            retMod.pageNum = 1;
            retMod.pageSize = 1;
            PageRepFinanceOrder re = yun.GetVipSavDetail(retMod);
            if (re != null && re.returnCode == 1000)
            {
                if (re.records != null && re.records.Count > 0)
                {
                    return false;
                }
                return true;
            }
            else if (re != null && re.returnCode == 1002)
            {
                return true;
            }
            return false;
        }

        internal DataTable GetVipAccScoredOrder(DateTime dtBegin, DateTime dtEnd,
                                    string vipNo, string vipFlow, string branchNo, string vipType, string status
            )
        {
            // Reports points orders in a time range as a table. The request is narrowed to a
            // single order kind through the fixed category, subtype, origin and operate type. It
            // reads one page of up to 1000 rows, so ranges with more orders are cut off at 1000.
            pageMemberVipAccScoredOrder retMod = new pageMemberVipAccScoredOrder();
            retMod.startDate = YunMember.GetTimeStamp(dtBegin);
            retMod.endDate = YunMember.GetTimeStamp(dtEnd);
            if (!string.IsNullOrEmpty(vipNo))
            {
                retMod.cardNo = vipNo;
            }
            if (!string.IsNullOrEmpty(branchNo))
            {
                retMod.branchNo = branchNo;
            }
            if (!string.IsNullOrEmpty(vipType))
            {
                // A level number is first resolved to the level's id through a separate lookup. If
                // that lookup does not take the 1000 path, the level filter is left out and all
                // levels are reported.
                MemberLevelView reTy = yun.GetYunVipType(vipType);
                if (reTy.returnCode == 1000)
                {
                    retMod.levelId = reTy.dataInfo.id;
                }
            }
            retMod.orderCategory = 1;
            retMod.operateSubType = 103;
            retMod.orderOrigin = 2;
            retMod.operateType = 1;
            retMod.pageNum = 1;
            // Only the first page is ever requested, and no further pages are read.
            retMod.pageSize = 1000;
            retMod.startRow = 1;
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_type", System.Type.GetType("System.String"));

            KeyTable.Columns.Add("acc_num", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("old_accnum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("new_accnum", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("sale_amt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("oper_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_date", System.Type.GetType("System.DateTime"));

            KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
            PageRepAccScoredOrder re = yun.GetVipAccDetail(retMod);
            if (re.returnCode == 1000)
            {
                foreach (AccScoredOrder item in re.records)
                {
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelName;
                    // status is always written as 正常. The branch is shown as number and name, so
                    // branch 001 named 总店 becomes "[001]总店".
                    dr["status"] = "正常";
                    dr["branch_no"] = "[" + item.branchNo + "]" + item.branchName;
                    string oper_type = string.Empty;
                    // Subtype codes become display names, and unknown codes show 其他.
                    switch (item.operateSubType)
                    {
                        case 101: oper_type = "奖励积分"; break;
                        case 102: oper_type = "兑换积分"; break;
                        case 103: oper_type = "消费奖励"; break;
                        case 104: oper_type = "签到奖励"; break;
                        case 105: oper_type = "积分冲减"; break;
                        case 201: oper_type = "积分支付"; break;
                        case 202: oper_type = "积分兑换"; break;
                        case 301: oper_type = "退单减积分"; break;
                        case 302: oper_type = "积分支付退款"; break;
                        case 901: oper_type = "积分过期"; break;
                        default: oper_type = "其他"; break;
                    }
                    dr["oper_type"] = oper_type;
                    dr["acc_num"] = item.scored;
                    // This query does not provide the balance before and after each order, so both
                    // are written as 0.
                    dr["old_accnum"] = 0.00M;
                    dr["new_accnum"] = 0.00M;
                    // The order amount arrives in hundredths: 1999 shows as 19.99.
                    dr["sale_amt"] = SISString.TryDec(item.amount / 100.00M);
                    dr["oper_id"] = item.operateId;
                    dr["oper_date"] = YunMember.StampToDateTime(item.operateTime);
                    dr["memo"] = item.remark;
                    KeyTable.Rows.Add(dr);
                }
            }
            return KeyTable;
        }

        internal DataTable GetVipSavDetail(DateTime dtBegin, DateTime dtEnd,
                                    string vipNo, string vipFlow, string branchNo, string vipType, string status
            )
        {

            // Lists stored-value orders of one fixed subtype and operate type in the range, from
            // one page of up to 1000. add_amt comes from amount and pay_amt from realAmount, both
            // divided by 100.
            pageMemberVipSav retMod = new pageMemberVipSav();
            retMod.startDate = YunMember.GetTimeStamp(dtBegin);
            retMod.endDate = YunMember.GetTimeStamp(dtEnd);

            if (!string.IsNullOrEmpty(vipNo))
            {
                retMod.cardNo = vipNo;
            }
            if (!string.IsNullOrEmpty(branchNo))
            {
                retMod.branchNo = branchNo;
            }
            if (!string.IsNullOrEmpty(vipType))
            {
                MemberLevelView reTy = yun.GetYunVipType(vipType);
                if (reTy.returnCode == 1000)
                {
                    retMod.levelId = reTy.dataInfo.id;
                }
            }
            retMod.operateSubType = 102;
            retMod.operateType = 1;
            retMod.orderCategory = 2;//订单类型1积分订单 2储值订单
            retMod.pageNum = 1;
            retMod.pageSize = 1000;
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_type", System.Type.GetType("System.String"));

            KeyTable.Columns.Add("add_amt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_amt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("oper_id", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("oper_date", System.Type.GetType("System.DateTime"));

            KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
            PageRepFinanceOrder re = yun.GetVipSavDetail(retMod);
            // A null reply, a code other than 1000, or an empty records list all leave the shaped
            // table empty.
            if (re != null && re.returnCode == 1000 && re.records != null && re.records.Count > 0)
            {
                foreach (FinanceOrder item in re.records)
                {
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelName;
                    dr["status"] = "正常";
                    dr["branch_no"] = "[" + item.branchNo + "]" + item.branchName;
                    string oper_type = string.Empty;
                    switch (item.operateSubType)
                    {
                        case 101: oper_type = "线上充值"; break;
                        case 102: oper_type = "线下充值"; break;
                        case 103: oper_type = "积分转储"; break;
                        case 104: oper_type = "充值赠送"; break;
                        case 201: oper_type = "线上消费"; break;
                        case 202: oper_type = "线下消费"; break;
                        case 203: oper_type = "兑换积分"; break;
                        case 204: oper_type = "反充值"; break;
                        case 301: oper_type = "充值退款"; break;
                        case 302: oper_type = "消费退款"; break;
                        default: oper_type = "其他"; break;
                    }
                    dr["oper_type"] = oper_type;
                    dr["add_amt"] = SISString.TryDec(item.amount / 100.00M);
                    dr["pay_amt"] = SISString.TryDec(item.realAmount / 100.00M);
                    dr["oper_id"] = item.operateId;
                    dr["oper_date"] = YunMember.StampToDateTime(item.operateTime);
                    dr["memo"] = item.description;
                    KeyTable.Rows.Add(dr);
                }
            }
            return KeyTable;
        }

        internal DataTable GetVipSavMaster(DateTime dtBegin, DateTime dtEnd,
                           string vipNo, string vipFlow, string branchNo, string vipType, string status
)
        {
            // Builds per-card stored-value totals for the same order kind, restricted to one order
            // origin. It reads a single page of up to 1000 cards.
            pageMemberVipSavTot retMod = new pageMemberVipSavTot();
            retMod.startDate = YunMember.GetTimeStamp(dtBegin);
            retMod.endDate = YunMember.GetTimeStamp(dtEnd);

            if (!string.IsNullOrEmpty(vipNo))
            {
                retMod.cardNo = vipNo;
            }
            if (!string.IsNullOrEmpty(branchNo))
            {
                retMod.branchNo = branchNo;
            }
            if (!string.IsNullOrEmpty(vipType))
            {
                MemberLevelView reTy = yun.GetYunVipType(vipType);
                if (reTy.returnCode == 1000)
                {
                    retMod.levelId = reTy.dataInfo.id;
                }
            }
            retMod.operateSubType = 102;
            retMod.operateType = 1;
            retMod.orderCategory = 2;//订单类型1积分订单 2储值订单
            retMod.orderOrigin = 2;//订单来源2信息采集机3智慧屏4POS5微信6.APP7PAD线下服务8第三方开放平台9商户后台门店系统19收银台
            retMod.pageNum = 1;
            retMod.pageSize = 1000;
            DataTable KeyTable = new DataTable("Datas");
            KeyTable.Columns.Add("vip_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("card_flowno", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("vip_name", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("type_no", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("status", System.Type.GetType("System.String"));
            KeyTable.Columns.Add("branch_no", System.Type.GetType("System.String"));

            KeyTable.Columns.Add("add_sumamt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_sumamt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("residual_amt", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("add_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("pay_qty", System.Type.GetType("System.Decimal"));
            KeyTable.Columns.Add("memo", System.Type.GetType("System.String"));
            pageVipSavTotRet re = yun.GetVipSavMaster(retMod);
            if (re != null && re.returnCode == 1000 && re.records != null && re.records.Count > 0)
            {
                foreach (pageMemberVipSavTotRet item in re.records)
                {
                    DataRow dr = KeyTable.NewRow();
                    dr["vip_no"] = item.cardNo;
                    dr["card_flowno"] = item.cardFaceNo;
                    dr["vip_name"] = item.memberName;
                    dr["type_no"] = item.levelName;
                    dr["status"] = "正常";
                    dr["branch_no"] = "[" + item.branchNo + "]" + item.branchName;
                    dr["add_sumamt"] = SISString.TryDec(item.amount / 100.00M);
                    dr["pay_sumamt"] = SISString.TryDec(item.realAmount / 100.00M);
                    // residual_amt is always 0 in this report, and add_qty and pay_qty both take
                    // the single quantity field of each total.
                    dr["residual_amt"] = 0.00;
                    dr["add_qty"] = item.quantity;
                    dr["pay_qty"] = item.quantity;
                    KeyTable.Rows.Add(dr);
                }
            }
            return KeyTable;
        }
        /// <summary>
        /// 获取短信验证码 
        /// </summary>
        /// <returns></returns>
        internal bool GetMobileCode(string mobile)
        {
            // Requests the member-registration SMS code. The result is true only on the 1000 path,
            // and any failure shows a dialog.
            ReVipInfoDTO mod = yun.GetMobileCode(mobile);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("注册云会员获取短信验证码失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("注册云会员获取短信验证码失败！");
            }
            return false;
        }

        internal bool GetMobileCheckCode(string mobile, string code)
        {
            // Checks the code entered for the mobile. Any failure shows a dialog, including the
            // service message when a reply came back.
            ReVipInfoDTO mod = yun.GetMobileCheckCode(mobile, code);
            if (mod != null && mod.returnCode == 1000)
            {
                return true;
            }
            else if (mod != null && mod.returnCode != 1000)
            {
                MsgBox.Show("注册云会员验证短信验证码失败！错误信息：" + mod.message);
            }
            else
            {
                MsgBox.Show("注册云会员验证短信验证码失败！");
            }
            return false;
        }
        /// <summary>
        /// 获取会员域名
        /// </summary>
        /// <returns></returns>
        internal ReVipUriDomainDTO GetMerchantDomain()
        {
            // The domain reply is passed through unchanged, with no code check here.
            return yun.GetMerchantDomain();
        }
        #endregion

    }
}
