/*
 * Holds plain data classes that YunMember serializes into requests or fills from JSON replies,
 * with no logic beyond property initializers. Request classes in PubVIP.Model carry a merchantId
 * that YunMember overwrites before sending. Reply classes in PubVIP.Virtual and YunVip.Entity
 * extend ReVipDTOBase or ReVipInfoDTO and add a typed records list or dataInfo. The paging
 * requests build on one another by inheritance, so the scored-order query carries every field of
 * the stored-value query.
 */
using System.Collections.Generic;

// Requests and replies of the cloud member service that YunVipBll and PromManager name; the
// others are in VipImportClass.cs. Amounts are in fen, dates are millisecond time stamps
// (YunMember.GetTimeStamp). YunMember sets merchantId; null members are left out of the signature.
namespace PubVIP.Model
{
    /// <summary>会员资料修改（UpdateVipInfo）</summary>
    public class MemberInfoParam
    {
        /// <summary>
        /// YunMember assigns this from its int MerchantId, widened to long, which replaces anything
        /// the caller put here.
        /// </summary>
        public long merchantId { get; set; }
        public string cardNo { get; set; }
        /// <summary>
        /// birthFlag, featureFlag, memberSex, memberStatus, certType and marriage are plain ints
        /// and never null, so even unset ones are sent as 0 and are part of the signature.
        /// </summary>
        public int birthFlag { get; set; }
        public int featureFlag { get; set; }
        public string memberName { get; set; }
        public int memberSex { get; set; }
        public string memberMobile { get; set; }
        public string updatedBy { get; set; }
        public int memberStatus { get; set; }
        public string birthPlace { get; set; }
        public int certType { get; set; }
        public string certNo { get; set; }
        public string company { get; set; }
        public string degree { get; set; }
        public string duty { get; set; }
        public string email { get; set; }
        /// <summary>
        /// height and weight are decimals, so they are likewise always present and are 0 when
        /// unset.
        /// </summary>
        public decimal height { get; set; }
        public string hobby { get; set; }
        public string livePlace { get; set; }
        public int marriage { get; set; }
        /// <summary>
        /// A string, so it can hold a stamp from YunMember.GetTimeStamp; a null value is left out.
        /// </summary>
        public string memberBirthday { get; set; }
        public string nation { get; set; }
        public string bloodType { get; set; }
        public string registerPlace { get; set; }
        public string remark { get; set; }
        public string salaryLevel { get; set; }
        public string telephone { get; set; }
        public decimal weight { get; set; }
    }

    /// <summary>线下开卡（SaveVipInset, CreateVipBrushPayAddMember）</summary>
    public class RegVipOfflineParam
    {
        public long merchantId { get; set; }
        public string branchNo { get; set; }
        public string cardFaceNo { get; set; }
        public string cardNo { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string levelNo { get; set; }
        public string memberAccount { get; set; }
        public string memberBirthday { get; set; }
        public string memberMobile { get; set; }
        public string memberName { get; set; }
        public int memberSex { get; set; }
        /// <summary>
        /// The @ lets the C# keyword operator serve as a property name; the member's own name is
        /// operator.
        /// </summary>
        public string @operator { get; set; }
        public int status { get; set; }
        public int limitQuantity { get; set; }
        public int birthFlag { get; set; }
        public string parentCardNo { get; set; }
        /// <summary>
        /// A nested object; a null value leaves the whole member out.
        /// </summary>
        public AppAccountInfo appAccount { get; set; }
        public string faceId { get; set; }
        public string facePlatform { get; set; }
    }

    /// <summary>会员分页查询</summary>
    public class pageMemberVipAccount
    {
        public long merchantId { get; set; }
        public string branchNo { get; set; }
        public string levelNo { get; set; }
        public string keyword { get; set; }
        public int status { get; set; }
        /// <summary>
        /// sortField and sortMode are ints with no codes named here, and they go out as 0 when
        /// unset.
        /// </summary>
        public int sortField { get; set; }
        public int sortMode { get; set; }
        /// <summary>
        /// pageNum and pageSize are sent as given; nothing here checks them for zero or negative
        /// values.
        /// </summary>
        public int pageNum { get; set; }
        public int pageSize { get; set; }
    }

    /// <summary>储值订单分页查询</summary>
    public class pageMemberVipSav
    {
        public long merchantId { get; set; }
        public string cardNo { get; set; }
        public string branchNo { get; set; }
        /// <summary>
        /// This is the only nullable value field in these classes: null leaves the level filter
        /// out, while every int here is always sent, 0 included.
        /// </summary>
        public long? levelId { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        /// <summary>
        /// operateType and operateSubType are ints with no codes named here; FinanceOrder replies
        /// carry operateSubType back.
        /// </summary>
        public int operateType { get; set; }
        public int operateSubType { get; set; }
        /// <summary>订单类型 1积分订单 2储值订单</summary>
        public int orderCategory { get; set; }
        public int pageNum { get; set; }
        public int pageSize { get; set; }
    }

    /// <summary>储值汇总查询</summary>
    public class pageMemberVipSavTot : pageMemberVipSav
    {
        /// <summary>
        /// Adds to the stored-value page fields for the summary query, and the scored-order query
        /// inherits it.
        /// </summary>
        public int orderOrigin { get; set; }
    }

    /// <summary>积分订单分页查询</summary>
    public class pageMemberVipAccScoredOrder : pageMemberVipSavTot
    {
        /// <summary>
        /// The scored-order query carries startRow besides the inherited pageNum and pageSize; this
        /// class does not relate them.
        /// </summary>
        public int startRow { get; set; }
    }

    /// <summary>连锁机构（批量上传的一项）</summary>
    public class BranchVipDTO
    {
        public string branchNo { get; set; }
        public string branchName { get; set; }
        public int branchStatus { get; set; }
        public int branchType { get; set; }
        public int manageModel { get; set; }
        public string createdBy { get; set; }
        public string createdTime { get; set; }
        public string address { get; set; }
        public string contact { get; set; }
        public string contactPhone { get; set; }
        public string remark { get; set; }
    }

    /// <summary>连锁机构批量上传</summary>
    public class BranchInfoDTO
    {
        public long merchantId { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can Add branches at once, and an unfilled list goes
        /// out empty rather than null.
        /// </summary>
        public List<BranchVipDTO> paramObjList { get; set; } = new List<BranchVipDTO>();
    }

    /// <summary>机构资料（宿主传入）</summary>
    public class BranchInfoParm
    {
        public string branchNo { get; set; }
        public string branchName { get; set; }
        public string tradeType { get; set; }
        public string operId { get; set; }
        public string branchAddress { get; set; }
        public string branchMan { get; set; }
        public string branchTel { get; set; }
        public string memo { get; set; }
    }

    public class BranchList
    {
        /// <summary>
        /// Stays null unless it is set or deserialized; nothing here initializes it.
        /// </summary>
        public List<BranchInfoParm> data { get; set; }
    }

    /// <summary>后台用户导入，各项原样上传</summary>
    public class UserList
    {
        /// <summary>
        /// The elements are object, so whatever they hold is serialized as it is;
        /// ManagerImportUserInfo sends this list under the name paramObjList.
        /// </summary>
        public List<object> data { get; set; }
    }

    /// <summary>操作员权限，原样上传</summary>
    public class OperGrantList
    {
    }

    /// <summary>客户资料（开通商户）</summary>
    public class CustInfoParm
    {
        public string custName { get; set; }
        public string custPhone { get; set; }
        public string custMan { get; set; }
        public string custAddress { get; set; }
        public string custDogid { get; set; }
        public string operId { get; set; }
        public int merchantStatus { get; set; }
    }

    /// <summary>商户资料</summary>
    public class MerchantInfoDTO
    {
        /// <summary>
        /// There is no merchantId here: CreateMerchant sends this class before an id exists, and
        /// ReMerchantInfoDTO reads the same shape back as dataInfo.
        /// </summary>
        public string merchantName { get; set; }
        public string merchantMobile { get; set; }
        public string contactPhone { get; set; }
        public string contact { get; set; }
        public string address { get; set; }
        public string softDogId { get; set; }
        public string createdBy { get; set; }
        public int merchantStatus { get; set; }
    }
}

namespace PubVIP.Virtual
{
    public class VipInfoVO
    {
        /// <summary>
        /// Only cardNo is read; Json.NET's default settings skip the other JSON members of each
        /// item.
        /// </summary>
        public string cardNo { get; set; }
    }

    public class ReVipInfoListVO : ReVipInfoDTO
    {
        /// <summary>
        /// GetVipInfoMobile and GetVipInfoCertNo read their matching cards into this list, which
        /// stays null if the reply has no dataInfo.
        /// </summary>
        public List<VipInfoVO> dataInfo { get; set; }
    }

    public class pageMemberVipResponse : ReVipDTOBase
    {
        /// <summary>
        /// Receives the member page of GetVipInfoList; returnCode and message come from
        /// ReVipDTOBase.
        /// </summary>
        public List<VipInfoCheck> records { get; set; }
    }

    /// <summary>储值订单</summary>
    public class FinanceOrder
    {
        public string cardNo { get; set; }
        public string cardFaceNo { get; set; }
        public string memberName { get; set; }
        public string levelName { get; set; }
        public string branchNo { get; set; }
        public string branchName { get; set; }
        public int operateSubType { get; set; }
        /// <summary>
        /// Both amounts are whole fen in a long, so 10000 is 100.00.
        /// </summary>
        public long amount { get; set; }
        public long realAmount { get; set; }
        public string operateId { get; set; }
        /// <summary>
        /// A string in whatever form the service sends; YunMember.StampToDateTime turns a
        /// millisecond stamp into local time and gives null for anything else.
        /// </summary>
        public string operateTime { get; set; }
        public string description { get; set; }
    }

    public class PageRepFinanceOrder : ReVipDTOBase
    {
        public List<FinanceOrder> records { get; set; }
    }

    /// <summary>积分订单</summary>
    public class AccScoredOrder
    {
        public string cardNo { get; set; }
        public string cardFaceNo { get; set; }
        public string memberName { get; set; }
        public string levelName { get; set; }
        public string branchNo { get; set; }
        public string branchName { get; set; }
        public int operateSubType { get; set; }
        /// <summary>
        /// scored is a decimal and can hold fractional points, while amount is whole fen.
        /// </summary>
        public decimal scored { get; set; }
        public long amount { get; set; }
        public string operateId { get; set; }
        public string operateTime { get; set; }
        public string remark { get; set; }
    }

    public class PageRepAccScoredOrder : ReVipDTOBase
    {
        public List<AccScoredOrder> records { get; set; }
    }

    /// <summary>储值汇总（每卡一行）</summary>
    public class pageMemberVipSavTotRet
    {
        public string cardNo { get; set; }
        public string cardFaceNo { get; set; }
        public string memberName { get; set; }
        public string levelName { get; set; }
        public string branchNo { get; set; }
        public string branchName { get; set; }
        public long amount { get; set; }
        public long realAmount { get; set; }
        /// <summary>
        /// Holds one row per card; amount and realAmount are whole fen, as in FinanceOrder.
        /// </summary>
        public int quantity { get; set; }
    }

    public class pageVipSavTotRet : ReVipDTOBase
    {
        public List<pageMemberVipSavTotRet> records { get; set; }
    }

    public class ReMerchantInfoDTO : ReVipInfoDTO
    {
        public Model.MerchantInfoDTO dataInfo { get; set; }
    }

    /// <summary>
    /// Adds nothing to ReVipInfoDTO; CreateMerchant reads its reply into it.
    /// </summary>
    public class ReCreateMerchantInfoDTO : ReVipInfoDTO
    {
    }
}

namespace YunVip.Entity
{
    /// <summary>
    /// Names its base with the full namespace because it lives in YunVip.Entity; GetMerchantDomain
    /// always returns one, with returnCode 10 when no reply came.
    /// </summary>
    public class ReVipUriDomainDTO : PubVIP.ReVipInfoDTO
    {
        /// <summary>
        /// Null in the substitute reply and in any reply without dataInfo, so check it before
        /// reading uriDomain.
        /// </summary>
        public UriDomainDTO dataInfo { get; set; }
    }

    public class UriDomainDTO
    {
        /// <summary>商户接口域名（不含协议）</summary>
        public string uriDomain { get; set; }
    }
}
