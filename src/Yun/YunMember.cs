/*
 * Every instance method goes through Send, which reads the merchant URL and key from the current
 * context, gets the reply text and parses it into the caller's reply type. SendOrFail and Ok build
 * on Send, adding a substitute reply or a message box. Most methods put MerchantId into the
 * request, either by writing it onto the caller's parameter object or by building an anonymous
 * object, so those parameter objects are changed by the call. The merchant-level create and SMS
 * calls send no merchant id. The static time-stamp helpers stand apart and convert between
 * DateTime and the Unix stamps the requests use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PubVIP.Model;
using PubVIP.Virtual;
using YunVip.Entity;

namespace PubVIP
{
    /// <summary>
    /// The client of the cloud member service that YunVipBll holds. Each call builds its request,
    /// puts in the merchant id of Gparam, has VipRsaHelper sign it with the merchant key and
    /// YunVip post it to Gparam.YunVipUrl + path, and reads the JSON reply into the class the
    /// caller expects. returnCode 1000 is success. A call that gets no readable reply gives null;
    /// where the callers read the reply without a null check (the *OrFail calls) it gives a reply
    /// with returnCode 10 instead. The bool calls show the failure themselves, since their callers
    /// show nothing.
    /// </summary>
    public class YunMember
    {
        /// <summary>
        /// The returnCode of the reply that SendOrFail makes up; any check against 1000 treats it
        /// as a failure.
        /// </summary>
        private const int Unreachable = 10;
        private const string UnreachableMsg = "云会员地址连接不上，请稍后重试！";

        #region 时间戳
        /// <summary>Milliseconds since 1970-01-01 UTC; null gives the current time.</summary>
        public static string GetTimeStamp(DateTime? dt = null)
        {
            // The DateTimeOffset constructor takes a local or unspecified value at the machine's
            // offset, so under UTC+8 the stamp is 8 × 3,600,000 = 28,800,000 ms less than the same
            // wall-clock time read as UTC; a Utc value is taken as it is.
            return new DateTimeOffset(dt ?? DateTime.Now).ToUnixTimeMilliseconds().ToString();
        }

        /// <summary>Seconds since 1970-01-01 UTC (10 digits); null gives the current time.</summary>
        public static string GetTimeStamp10(DateTime? dt)
        {
            // Any sub-second part is dropped.
            return new DateTimeOffset(dt ?? DateTime.Now).ToUnixTimeSeconds().ToString();
        }

        /// <summary>A millisecond time stamp as local time; empty or not a number gives null.</summary>
        public static DateTime? StampToDateTime(string stamp)
        {
            long ms;
            if (!long.TryParse(stamp, out ms))
            {
                return null;
            }
            // A number outside DateTimeOffset's range makes FromUnixTimeMilliseconds throw instead
            // of giving null.
            return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
        }
        #endregion

        private static int MerchantId
        {
            // Read from the context on every use, so a change to Gparam applies to the next call;
            // the int widens to long where a DTO field is long.
            get { return SpContext.GetMcContext().Gparam.YunMerchantId; }
        }

        private T Send<T>(string path, object param) where T : ReVipDTOBase
        {
            GParm gparam = SpContext.GetMcContext().Gparam;
            // The helper gets the URL, path and key directly; an empty result is treated as no
            // reply.
            string str = new VipRsaHelper().AuthenticationRSA(param, gparam.YunVipUrl, path, gparam.YunMerchantKey);
            try
            {
                return string.IsNullOrEmpty(str) ? null : JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception ex)
            {
                // A reply that is not valid JSON for T is logged and handled like no reply, so
                // callers cannot tell the two apart.
                LogWriter.WriteErrLog(ex);
                return null;
            }
        }

        private T SendOrFail<T>(string path, object param) where T : ReVipDTOBase, new()
        {
            // Example: if /member/account/get gives no readable reply, GetVipInfoMod returns a
            // VipInfoModDTO with returnCode 10, the connection message and all other members at
            // their defaults, never null. The new() constraint is what lets it build that object.
            return Send<T>(path, param) ?? new T { returnCode = Unreachable, message = UnreachableMsg };
        }

        private static bool Ok(ReVipDTOBase re, string what)
        {
            if (re != null && re.returnCode == 1000)
            {
                return true;
            }
            // A null reply shows only the connection message; a reply with another code shows the
            // action name and the service message, e.g. 删除云会员等级失败！错误信息： followed by message.
            MsgBox.Show(re == null ? UnreachableMsg : what + "失败！错误信息：" + re.message);
            return false;
        }

        #region 会员等级
        public ReMemberLevel GetYunVipType()
        {
            // Fetches the whole level list; this overload may return null, unlike the levelNo
            // overload below.
            return Send<ReMemberLevel>("/member/level/list", new { merchantId = MerchantId });
        }

        public MemberLevelView GetYunVipType(string levelNo)
        {
            return SendOrFail<MemberLevelView>("/member/level/get", new { merchantId = MerchantId, levelNo });
        }

        public bool DelYunVipType(string levelNo)
        {
            return Ok(Send<ReVipInfoDTO>("/member/level/delete", new { merchantId = MerchantId, levelNo }), "删除云会员等级");
        }

        public bool UpdateYunVipType(ParamMemberVipType type)
        {
            // Writes into the caller's object, so the id stays set on it after the call.
            type.merchantId = MerchantId;
            return Ok(Send<ReVipInfoDTO>("/member/level/update", type), "修改云会员等级");
        }

        public bool InsertYunVipType(ParamMemberVipType type)
        {
            type.merchantId = MerchantId;
            return Ok(Send<ReVipInfoDTO>("/member/level/add", type), "新增云会员等级");
        }

        public ReVipTypeRuleList GetVipTypeRule(string levelNo)
        {
            return Send<ReVipTypeRuleList>("/member/level/scoredRule", new { merchantId = MerchantId, levelNo });
        }

        /// <summary>The level of a card, with its discount.</summary>
        public ReVipTypeVO GetVipMemberDis(string cardNo)
        {
            return Send<ReVipTypeVO>("/member/account/level", new { merchantId = MerchantId, cardNo });
        }
        #endregion

        #region 会员
        public bool SaveYunVipList(List<t_zt_vip_info> listVip)
        {
            // Every record goes into one batch request: an empty list sends an empty batch, and a
            // null list throws on Select.
            VipInfoParam param = new VipInfoParam();
            param.merchantId = MerchantId;
            // Maps each local record to one upload item, and cardNo and memberAccount both take
            // vip_no. Sex 男 gives 2, 女 gives 1 and anything else 3. status null or "0" gives 1 and
            // any other value 4. residual_amt is scaled to fen and the cast truncates, so 12.345
            // becomes 1234. A null birthday stays null.
            param.paramObjList = listVip.Select(v => new VipInfoObject
            {
                cardNo = v.vip_no,
                cardFaceNo = v.card_flowno,
                memberAccount = v.vip_no,
                memberName = v.vip_name,
                memberMobile = v.mobile,
                memberSex = v.vip_sex == "男" ? 2 : v.vip_sex == "女" ? 1 : 3,
                memberBirthday = v.birthday == null ? null : GetTimeStamp(v.birthday),
                certType = 1,
                certNo = v.social_id,
                levelNo = v.type_no,
                branchNo = v.branch_no,
                startDate = GetTimeStamp(v.start_date),
                endDate = GetTimeStamp(v.end_date),
                status = v.status == null || v.status == "0" ? 1 : 4,
                limitQuantity = v.limit_qty,
                parentCardNo = v.father_card,
                recommendId = v.recommend_card,
                accountBalance = (long)(v.residual_amt * 100),
                accountScore = v.acc_integral,
                telephone = v.vip_tel,
                remark = v.memo,
                @operator = v.oper_id
            }).ToList();
            // The reply is parsed as ReVipInfoListDTO, but only its returnCode and message are
            // used, through Ok.
            return Ok(Send<ReVipInfoListDTO>("/member/account/batchAdd", param), "上传云会员");
        }

        /// <summary>Cards matching a card number, card face number or mobile.</summary>
        public ReVipCheckDTO GetVipInfoCheck(ref string vipNo)
        {
            // vipNo is sent as keyword and only read, so the ref argument comes back unchanged.
            return Send<ReVipCheckDTO>("/member/account/check", new { merchantId = MerchantId, keyword = vipNo });
        }

        public ReVipInfoListVO GetVipInfoMobile(string mobile)
        {
            // Never returns null: a missed reply becomes returnCode 10.
            return SendOrFail<ReVipInfoListVO>("/member/account/mobile", new { merchantId = MerchantId, memberMobile = mobile });
        }

        public ReVipInfoListVO GetVipInfoCertNo(string certNo)
        {
            // Unlike the mobile lookup, this may return null.
            return Send<ReVipInfoListVO>("/member/account/certNo", new { merchantId = MerchantId, certNo });
        }

        public ReVipCheckDTO GetVipInfoFaceId(string faceId)
        {
            // Sends no facePlatform, so it is left out of the request; the Alipay variant below
            // adds it as the string 3.
            return Send<ReVipCheckDTO>("/member/account/face", new { merchantId = MerchantId, faceId });
        }

        /// <summary>facePlatform 3 is the Alipay face.</summary>
        public ReVipCheckDTO GetVipInfoAliFaceId(string faceId)
        {
            return Send<ReVipCheckDTO>("/member/account/face", new { merchantId = MerchantId, faceId, facePlatform = "3" });
        }

        public VipInfoModDTO GetVipInfoMod(string cardNo)
        {
            return SendOrFail<VipInfoModDTO>("/member/account/get", new { merchantId = MerchantId, cardNo });
        }

        public pageMemberVipResponse GetVipInfoList(pageMemberVipAccount param)
        {
            param.merchantId = MerchantId;
            return Send<pageMemberVipResponse>("/member/account/page", param);
        }

        public ReVipInfoDTO SaveVipInfo(RegVipOfflineParam param)
        {
            param.merchantId = MerchantId;
            // The reply is returned without a check: no message is shown here, and null means no
            // readable reply.
            return Send<ReVipInfoDTO>("/member/account/register", param);
        }

        public ReVipInfoDTO CreateVipBrushPayAddMember(RegVipOfflineParam param)
        {
            param.merchantId = MerchantId;
            return Send<ReVipInfoDTO>("/member/account/registerFace", param);
        }

        /// <summary>The member's personal details.</summary>
        public ReVipInfoDTO UpdateVipInfo(MemberInfoParam param, string cardNo)
        {
            param.merchantId = MerchantId;
            // cardNo overwrites whatever the parameter held, so the argument decides which card is
            // changed.
            param.cardNo = cardNo;
            return Send<ReVipInfoDTO>("/member/info/update", param);
        }

        /// <summary>The card's fields.</summary>
        public ReVipInfoDTO UpdateVipInfoNew(VipInfoObject param, string cardNo)
        {
            param.merchantId = MerchantId;
            param.cardNo = cardNo;
            return Send<ReVipInfoDTO>("/member/account/update", param);
        }

        public ReVipInfoDTO UpdateVipInfoBindingFaceId(VipInfoObject param, string cardNo)
        {
            param.merchantId = MerchantId;
            param.cardNo = cardNo;
            return Send<ReVipInfoDTO>("/member/account/bindFace", param);
        }

        public ReVipInfoDTO UpdateVipStatus(string cardNo, int status)
        {
            // status goes out as the given int; no codes are checked here.
            return Send<ReVipInfoDTO>("/member/account/status", new { merchantId = MerchantId, cardNo, status });
        }

        public bool CheckVipPWD(string cardNo, string pwd)
        {
            // Sends the same request as CheckVipPWD2, plus a message box when the password is not
            // accepted or no reply came.
            return Ok(CheckVipPWD2(cardNo, pwd), "会员密码验证");
        }

        public ReVipInfoDTO CheckVipPWD2(string cardNo, string pwd)
        {
            return Send<ReVipInfoDTO>("/member/account/checkPassword", new { merchantId = MerchantId, cardNo, password = pwd });
        }

        /// <summary>dataInfo is null when the card has no sale.</summary>
        public ReVipInfoDTO GetVipLastSaleDate(string cardNo)
        {
            return Send<ReVipInfoDTO>("/member/account/lastSale", new { merchantId = MerchantId, cardNo });
        }

        public ReVipInfoDTO GetMobileCode(string mobile)
        {
            return Send<ReVipInfoDTO>("/member/sms/send", new { merchantId = MerchantId, mobile });
        }

        public ReVipInfoDTO GetMobileCheckCode(string mobile, string code)
        {
            return Send<ReVipInfoDTO>("/member/sms/check", new { merchantId = MerchantId, mobile, code });
        }
        #endregion

        #region 储值
        public SavVipFinanceAccountDTO GetSavVipInfoMod(string cardNo)
        {
            return SendOrFail<SavVipFinanceAccountDTO>("/finance/account/get", new { merchantId = MerchantId, cardNo });
        }

        public bool SaveVipSavingAdd(FinanceOrderAddParam param)
        {
            // Works like SaveVipSavingAdd2 but reports a failure on screen; merchantId is set
            // inside SaveVipSavingAdd2.
            return Ok(SaveVipSavingAdd2(param), "写入储值信息");
        }

        public ReVipInfoDTO SaveVipSavingAdd2(FinanceOrderAddParam param)
        {
            param.merchantId = MerchantId;
            return Send<ReVipInfoDTO>("/finance/order/add", param);
        }

        public bool SaveVipSavingRet(FinanceOrderRefundParam param)
        {
            param.merchantId = MerchantId;
            return Ok(Send<ReVipInfoDTO>("/finance/order/refund", param), "储值退款");
        }

        public PageRepFinanceOrder GetVipSavDetail(pageMemberVipSav param)
        {
            param.merchantId = MerchantId;
            return Send<PageRepFinanceOrder>("/finance/order/page", param);
        }

        public pageVipSavTotRet GetVipSavMaster(pageMemberVipSavTot param)
        {
            param.merchantId = MerchantId;
            return Send<pageVipSavTotRet>("/finance/order/summary", param);
        }
        #endregion

        #region 积分
        public AccVipAccountDTO GetAccVipInfoMod(string cardNo)
        {
            return SendOrFail<AccVipAccountDTO>("/scored/account/get", new { merchantId = MerchantId, cardNo });
        }

        public ReVipInfoDTO VipAddScoredOrder(ScoredOrderAddRequest param)
        {
            param.merchantId = MerchantId;
            return Send<ReVipInfoDTO>("/scored/order/add", param);
        }

        public ReVipInfoDTO VipCancelAccScoredOrder(ScoredCancelOrderAddRequest param)
        {
            param.merchantId = MerchantId;
            return Send<ReVipInfoDTO>("/scored/order/cancel", param);
        }

        public PageRepAccScoredOrder GetVipAccDetail(pageMemberVipAccScoredOrder param)
        {
            param.merchantId = MerchantId;
            // Never returns null, like the other SendOrFail calls.
            return SendOrFail<PageRepAccScoredOrder>("/scored/order/page", param);
        }
        #endregion

        #region 商户
        /// <summary>A new merchant has no id yet, so none is sent.</summary>
        public ReCreateMerchantInfoDTO CreateMerchant(MerchantInfoDTO merchant)
        {
            // Only the merchant fields are sent; the reply type adds nothing to ReVipInfoDTO.
            return Send<ReCreateMerchantInfoDTO>("/merchant/create", merchant);
        }

        public ReVipInfoDTO EnableMerchantData(int cleanData)
        {
            return Send<ReVipInfoDTO>("/merchant/enable", new { merchantId = MerchantId, cleanData });
        }

        public ReVipInfoDTO GetMerchantMobileCode(string mobile)
        {
            // Keyed by mobile alone, with no merchant id, as is the check below.
            return Send<ReVipInfoDTO>("/merchant/sms/send", new { mobile });
        }

        /// <summary>The merchant registered to the mobile, once the SMS code is right.</summary>
        public ReMerchantInfoDTO GetMerchantMobileCodeInfo(string mobile, string sms)
        {
            return Send<ReMerchantInfoDTO>("/merchant/sms/check", new { mobile, code = sms });
        }

        public ReVipInfoDTO BatchCreateBranch(BranchInfoDTO branch)
        {
            branch.merchantId = MerchantId;
            return Send<ReVipInfoDTO>("/merchant/branch/batchAdd", branch);
        }

        public ReVipInfoDTO ManagerImportUserInfo(UserList user)
        {
            // user.data goes out under the name paramObjList; a null user throws before anything
            // is sent.
            return Send<ReVipInfoDTO>("/merchant/user/import", new { merchantId = MerchantId, paramObjList = user.data });
        }

        public ReVipInfoDTO ManagerAppUpdate(OperGrantList operGrantLst, string vipMenuNames)
        {
            // The grant list is sent under the name operGrant.
            return Send<ReVipInfoDTO>("/merchant/user/grant", new { merchantId = MerchantId, operGrant = operGrantLst, vipMenuNames });
        }

        /// <summary>The merchant's own interface domain, without the scheme.</summary>
        public ReVipUriDomainDTO GetMerchantDomain()
        {
            // Never returns null; after a missed reply dataInfo is null, so read uriDomain only
            // after checking returnCode.
            return SendOrFail<ReVipUriDomainDTO>("/merchant/domain", new { merchantId = MerchantId });
        }
        #endregion
    }
}
