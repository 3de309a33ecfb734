using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Newtonsoft.Json;

namespace PubVIP

{
    public class VipRsaHelper
    {
        /// <summary>
        /// RSA加密
        /// </summary>
        /// <param name="content">加密内容</param>
        /// <param name="publickey">公钥</param>
        /// <returns></returns>
        public static string RSAEncrypt(string content, string publickey = "")
        {
            // A null or empty key falls back to the static _publickey, so callers pass "" to use
            // the built-in key.
            publickey = string.IsNullOrEmpty(publickey) ? _publickey : publickey;
            var rsaProvider = new System.Security.Cryptography.RSACryptoServiceProvider();
            rsaProvider.FromXmlString(publickey);
            // false selects PKCS#1 v1.5 padding, so content can be at most the key's modulus
            // length minus 11 bytes once encoded as UTF-8. Longer input throws.
            byte[] data = rsaProvider.Encrypt(System.Text.Encoding.UTF8.GetBytes(content), false);
            return Convert.ToBase64String(data);
        }
        /// <summary>
        /// RSA解密
        /// </summary>
        /// <param name="content">解密内容</param>
        /// <param name="privatekey">私钥</param>
        /// <returns></returns>
        public static string RSADecrypt(string content, string privatekey = "")
        {
            // A null or empty key falls back to the static _privatekey field.
            privatekey = string.IsNullOrEmpty(privatekey) ? _privatekey : privatekey;
            var rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
            rsa.FromXmlString(privatekey);
            // content must be Base64 produced with the matching public key and the same v1.5
            // padding. Otherwise Decrypt throws.
            byte[] data = rsa.Decrypt(Convert.FromBase64String(content), false);
            return System.Text.Encoding.UTF8.GetString(data);
        }


        /// <summary>
        /// This signs obj and posts it to BaseUri plus url. The signature is the MD5 of the
        /// lowercased, sorted "name=value&amp;" string plus the timestamp, key and version, then
        /// RSA-encrypted. It returns the raw response text, or null on error.
        /// </summary>
        public string AuthenticationRSA(object obj, string BaseUri, string url, string merchantKey)
        {
            try
            {

                // This body is posted as it stands, with null members kept. The signature below is
                // built from a second serialization that drops nulls, so a null member goes in the
                // body but never in the signed string.
                string parameter = Newtonsoft.Json.JsonConvert.SerializeObject(obj);

                string key = merchantKey;
                string timeStamp = YunMember.GetTimeStamp();
                string version = "1.0";

                JsonSerializerSettings setting = new JsonSerializerSettings();
                setting.NullValueHandling = NullValueHandling.Ignore;
                // Nulls are left out so that an unset member adds no "name=" pair to the signed
                // string. A member that is zero, such as an int 0, is still serialized and signed
                // as "0".
                string s = JsonConvert.SerializeObject(obj, Formatting.Indented, setting);
                //先转成字典然后再升序
                SortedDictionary<object, object> dic = JsonConvert.DeserializeObject<SortedDictionary<object, object>>(s);
                SortedDictionary<object, object> sort_dic = new SortedDictionary<object, object>(dic);
                var dict = sort_dic.OrderBy(m => m.Key);

                string tempString = string.Empty;
                string valueString = string.Empty;

                //对象中的泛型集合
                var lists = obj.GetType().GetProperties().Where(t => t.PropertyType.GetInterfaces().Count(tt => tt.Name == "ICollection") > 0).Select(x => x.Name).ToArray();
                // Only top-level members are listed here. Nested objects such as appAccount are
                // not in the collection list, so they go through the ToString branch.
                foreach (var item in sort_dic)
                {
                    if (lists.Contains(item.Key))
                    {
                        tempString = JsonConvert.SerializeObject(item.Value);
                    }
                    else
                    {
                        // Scalar values are trimmed before signing, but the posted body keeps its
                        // original spacing.
                        tempString = item.Value != null ? item.Value.ToString().Trim() : "";
                    }
                    // Null or empty values add no pair, so an empty string is signed the same way
                    // as a missing member.
                    if (!string.IsNullOrEmpty(tempString))
                    {
                        // HttpUtility.UrlEncode writes spaces as "+" and uses lowercase hex
                        // escapes. The lowercasing below makes the case of the escapes irrelevant
                        // anyway.
                        tempString = System.Web.HttpUtility.UrlEncode(tempString, Encoding.UTF8);
                        valueString += item.Key.ToString().Trim() + "=" + tempString + "&";
                    }
                }
                // The timestamp, key and version always come last and in this fixed order, after
                // the sorted members. Unlike the sorted members, these three are not checked for
                // empty values.
                valueString = valueString + "timestamp=" + System.Web.HttpUtility.UrlEncode(timeStamp, Encoding.UTF8) + "&";
                valueString = valueString + "key=" + System.Web.HttpUtility.UrlEncode(key, Encoding.UTF8) + "&";
                valueString = valueString + "version=" + System.Web.HttpUtility.UrlEncode(version, Encoding.UTF8);

                // The whole string, including the merchant key and every value, is lowercased
                // before hashing. Values that differ only by case therefore give the same
                // signature. For example, {cardNo:"A1", merchantId:5} becomes
                // "cardno=a1&merchantid=5&timestamp=...&key=...&version=1.0" before MD5.
                valueString = GetMd5(valueString.ToLower());

                // The 32-character hex digest is encrypted with the built-in public key. PKCS#1
                // v1.5 padding is random, so the same request gives different ciphertext on each
                // call.
                var temp = RSAEncrypt(valueString, "");

                var vip = new YunVip();
                // The same timestamp and version that were signed are sent alongside the body.
                // Reading them again at this point would break the signature.
                var str = vip.Post(parameter, BaseUri, url, temp, timeStamp, version);

                return str;
            }
            catch (Exception ex)
            {
                // Any failure in serializing, signing or posting is logged and turns into a null
                // return, so callers must check for null rather than catch.
                LogWriter.WriteErrLog(ex);
                return null;
            }
        }


        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetMd5(string value)
        {
            // Null or empty input returns "" without hashing, so an empty signing string never
            // reaches MD5.
            string cl = string.Empty;
            if (string.IsNullOrEmpty(value))
            {
                return cl;
            }
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                var result = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                StringBuilder builder = new StringBuilder();
                foreach (byte b in result)
                {
                    // "x2" gives two lowercase hex digits per byte, so the result is always 32
                    // characters, for example byte 0x0A gives "0a".
                    builder.Append(b.ToString("x2"));
                }
                cl = builder.ToString();
            }
            return cl;
        }

        /// <summary>
        /// This XML key is the one used by RSAEncrypt whenever no key is passed, which includes
        /// every AuthenticationRSA call.
        /// </summary>
        public static string _publickey = "<RSAKeyValue><Modulus>9ajwykBiuLBgq28xE3cVszJOHa1RobCyTxqhJEPE8a3zuSJIG7uoJlplK3CO7nnsZo3SPC4gTaj7xc4M0CB4IA2+XP4iDuzhCsbgmVkczyzd5A2wn0y0NBwMI2kP0CWtI9GT34KBdo2vU3BEVirn/D3lPqR1vdmPtpfAX+sgXT0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        public static string _privatekey = "<RSA_PRIVATE_KEY_XML>";
    }
    public class YunJson
    {
        public YunJson() { }


    }
    /// <summary>
    /// 响应的基类
    /// </summary>
    public class ReVipDTOBase
    {
        public int returnCode { get; set; }
        public string message { get; set; }
    }
    /// <summary>
    /// 响应结果
    /// </summary>
    public class ReVipInfoDTO : ReVipDTOBase
    {
        /// <summary>
        /// Subclasses declare their own dataInfo with a concrete type, which hides this
        /// object-typed member. Deserializing into the subclass fills the typed one.
        /// </summary>
        public object dataInfo { get; set; }
    }

    public class ReVipItfcResult<T> : ReVipDTOBase
    {
        /// <summary>
        /// T 方法返回数据
        /// </summary>
        public T data { get; set; }
    }

    public class VipLoginInfoDTO
    {
        /// <summary>
        /// 商户Id
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 登录商户账号
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// 登录门店编码
        /// </summary>
        public string branchNo { get; set; }

        /// <summary>
        /// 软件编号
        /// </summary>
        public string appSoftwareNo { get; set; }

        /// <summary>
        /// 软件数据范围门店编码集合，例如：1,2,3,4
        /// </summary>
        public string dataBranchNoArr { get; set; }

        /// <summary>
        /// 权限级别 1查看本人 2查看本门店  3查看多个门店 4查看全部
        /// </summary>
        public int dataPermissionFlag { get; set; }


        /// <summary>
        /// 客户端:1 PC端
        /// </summary>
        public int platformId { get; set; }
    }
    public class ReVipLoginInfoDTO : ReVipInfoDTO
    {
        /// <summary>
        /// This hides the base dataInfo. Reading it through a ReVipInfoDTO reference returns the
        /// base member, not this one.
        /// </summary>
        public ReLoginDataInfoDTO dataInfo { get; set; }
    }
    public class ReLoginDataInfoDTO
    {
        /// <summary>
        /// 权限资源
        /// </summary>
        public List<resourcesDTO> resources { get; set; }
        /// <summary>
        /// jwt-token
        /// </summary>
        public string jwtToken { get; set; }
    }
    public class resourcesDTO
    {
        public string id { get; set; }
        public string menuUrl { get; set; }
        public string name { get; set; }
        public string parentId { get; set; }
        /// <summary>
        /// This tree nests to any depth. children is null when the JSON omits it, because no
        /// constructor sets it.
        /// </summary>
        public List<resourcesDTO> children { get; set; }
    }


    public class ModuMenuDTO
    {
        public ModuMenuDTO()
        {
            // sub_menus starts empty, so code that adds children needs no null check unless the
            // list is replaced with null.
            this.sub_menus = new List<ModuMenuDTO>();
        }

        /// <summary>
        /// 菜单标识
        /// </summary>
        public string menu_id { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string menu_name { get; set; }
        /// <summary>
        /// 菜单编码
        /// </summary>
        public string menu_code { get; set; }
        /// <summary>
        /// 子菜单列表
        /// </summary>
        public List<ModuMenuDTO> sub_menus { get; set; }
    }
    public class ReMemberLevel : ReVipInfoDTO
    {
        public List<ReMemberVipType> dataInfo { get; set; }
    }
    public class MemberLevelView : ReVipInfoDTO
    {
        public ReMemberVipType dataInfo { get; set; }
    }
    public class ReMemberVipType
    {
        /// <summary>
        /// 申请首页开关：0 关 1 开
        /// </summary>
        public int applyFlag { get; set; }
        /// <summary>
        /// 显示门店编码集合
        /// </summary>
        public string[] branchNos { get; set; }
        /// <summary>
        /// 是否默认等级
        /// </summary>
        public int defaultFlag { get; set; }
        /// <summary>
        /// 会员类型描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int effectiveDays { get; set; }
        /// <summary>
        /// 有效期结束日期
        /// </summary>
        public string effectiveEndDate { get; set; }
        /// <summary>
        /// 有效期开始日期
        /// </summary>
        public string effectiveStartDate { get; set; }
        /// <summary>
        /// 有效方式：1 长期 2 指定日期 3 按开卡日起
        /// </summary>
        public int effectiveWay { get; set; }
        /// <summary>
        /// 是否允许财务价格：0不允许 1允许
        /// </summary>
        public int financeAbility { get; set; }
        /// <summary>
        /// 是否允许优惠商品价格：0不允许 1允许
        /// </summary>
        public int financeItemAbility { get; set; }
        /// <summary>
        /// 等级ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 升级配额
        /// </summary>
        public int levelQuota { get; set; }
        /// <summary>
        /// 限购数量
        /// </summary>
        public int limitQuantity { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 优惠折扣
        /// </summary>
        public int preferentialDiscount { get; set; }
        /// <summary>
        /// 主推商品集合
        /// </summary>
        public string preferentialItem { get; set; }
        /// <summary>
        /// 优惠影响范围：1 全场 2 部分商品 3 指定商品
        /// </summary>
        public int preferentialRange { get; set; }
        /// <summary>
        /// 优惠方式：1 折扣价购 2 售价优惠
        /// </summary>
        public int preferentialWay { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 允许积分
        /// </summary>
        public int scoredAbility { get; set; }
        /// <summary>
        /// 积分抵扣规则
        /// </summary>
        public List<VipTypeAccRule> scoredDeductionRuleList { get; set; }
        /// <summary>
        /// 积分消费比
        /// </summary>
        public int scoredPay { get; set; }
        /// <summary>
        /// 状态：1 启用 0 停用
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 更新用户ID
        /// </summary>
        public string updatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string updatedTime { get; set; }
    }
    public class ReVipTypeRuleList : ReVipInfoDTO
    {
        public List<VipTypeAccRule> dataInfo { get; set; }
    }
    public class VipTypeAccRule
    {
        /// <summary>
        ///积分
        /// </summary>
        public int deductionScore { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public int deductionValue { get; set; }
    }

    #region 会员等级

    public class ParamMemberVipType
    {
        /// <summary>
        /// 申请首页开关：0 关 1 开
        /// </summary>
        public int applyFlag { get; set; }
        /// <summary>
        /// 显示门店编码集合
        /// </summary>
        public string[] branchNos { get; set; }
        /// <summary>
        /// 是否默认等级
        /// </summary>
        public int defaultFlag { get; set; }
        /// <summary>
        /// 会员类型描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int effectiveDays { get; set; }
        /// <summary>
        /// 有效期结束日期
        /// </summary>
        public string effectiveEndDate { get; set; }
        /// <summary>
        /// 有效期开始日期
        /// </summary>
        public string effectiveStartDate { get; set; }
        /// <summary>
        /// 有效方式：1 长期 2 指定日期 3 按开卡日起
        /// </summary>
        public int effectiveWay { get; set; }
        /// <summary>
        /// 是否允许财务价格：0不允许 1允许
        /// </summary>
        public int financeAbility { get; set; }
        /// <summary>
        /// 是否允许优惠商品价格：0不允许 1允许
        /// </summary>
        public int financeItemAbility { get; set; }
        /// <summary>
        /// 等级ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 升级配额
        /// </summary>
        public int levelQuota { get; set; }
        /// <summary>
        /// 限购数量
        /// </summary>
        public int limitQuantity { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string @operator { get; set; }
        /// <summary>
        /// 优惠折扣
        /// </summary>
        public int preferentialDiscount { get; set; }
        /// <summary>
        /// 主推商品集合
        /// </summary>
        public string preferentialItem { get; set; }
        /// <summary>
        /// 优惠影响范围：1 全场 2 部分商品 3 指定商品
        /// </summary>
        public int preferentialRange { get; set; }
        /// <summary>
        /// 优惠方式：1 折扣价购 2 售价优惠
        /// </summary>
        public int preferentialWay { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 允许积分
        /// </summary>
        public int scoredAbility { get; set; }
        /// <summary>
        /// 积分抵扣规则
        /// </summary>
        public List<VipTypeAccRule> scoredDeductionRuleList { get; set; }
        /// <summary>
        /// 积分消费比
        /// </summary>
        public int scoredPay { get; set; }
        /// <summary>
        /// 状态：1 启用 0 停用
        /// </summary>
        public int status { get; set; }
    }
    #endregion
    #region 会员账户
    public class VipInfoParam
    {
        public long merchantId { get; set; }
        public List<VipInfoObject> paramObjList { get; set; }
    }
    public class VipInfoObject
    {
        /// <summary>
        /// 账户余额(分)
        /// </summary>
        public long accountBalance { get; set; }
        /// <summary>
        /// 账户积分
        /// </summary>
        public decimal accountScore { get; set; }
        /// <summary>
        /// 是否允许修改
        /// </summary>
        public int allowEdit { get; set; }
        /// <summary>
        /// APP账号信息
        /// </summary>
        public AppAccountInfo appAccount { get; set; }
        /// <summary>
        /// 是否绑定实体卡
        /// </summary>
        public int bindRealCard { get; set; }
        /// <summary>
        /// 是否即将过生日7天20XX-XX-XX
        /// </summary>
        public int birthFlag { get; set; }
        /// <summary>
        /// 发卡门店ID
        /// </summary>
        public long branchId { get; set; }
        /// <summary>
        /// 发卡门店名称
        /// </summary>
        public string branchName { get; set; }
        /// <summary>
        /// 发卡门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 实体卡号
        /// </summary>
        public string cardFaceNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        public string certNo { get; set; }
        /// <summary>
        /// 证件类型 1 身份证
        /// </summary>
        public int certType { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 人脸平台ID
        /// </summary>
        public string faceId { get; set; }
        /// <summary>
        /// 人脸平台  1-微信会员人脸 2-微信顾客人脸 3-支付宝人脸 4-自助人脸
        /// </summary>
        public string facePlatform { get; set; }
        /// <summary>
        /// 账户ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 账户等级ID
        /// </summary>
        public long levelId { get; set; }
        /// <summary>
        /// 账户等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 账户等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 限制数量
        /// </summary>
        public int limitQuantity { get; set; }
        /// <summary>
        /// 会员账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员生日
        /// </summary>
        public string memberBirthday { get; set; }
        /// <summary>
        /// 会员费
        /// </summary>
        public int memberFee { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 会员手机
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 会员名
        /// </summary>
        public string memberName { get; set; }
        /// <summary>
        /// 1-男,2-女
        /// </summary>
        public int memberSex { get; set; }
        /// <summary>
        /// 来源 1 新增会员 2 注册转会
        /// </summary>
        public int memberSource { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 开卡时间
        /// </summary>
        public string operateDate { get; set; }
        /// <summary>
        /// 开卡人ID
        /// </summary>
        public string operateId { get; set; }
        /// <summary>
        /// 开卡人
        /// </summary>
        public string @operator { get; set; }
        /// <summary>
        /// 上级会员ID
        /// </summary>
        public long parentCardId { get; set; }
        /// <summary>
        /// 上级会员卡号
        /// </summary>
        public string parentCardNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string password { get; set; }
        /// <summary>
        /// 充值金额(分)
        /// </summary>
        public long realAmount { get; set; }
        /// <summary>
        /// 推荐人ID
        /// </summary>
        public string recommendId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 盐值
        /// </summary>
        public string salt { get; set; }
        /// <summary>
        /// 发卡日期
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 会员状态 1-启用,2-禁用
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string telephone { get; set; }
    }
    public class AppAccountInfo
    {
        /// <summary>
        /// APP账号
        /// </summary>
        public string appAccount { get; set; }
        /// <summary>
        /// APP账号编码
        /// </summary>
        public string appCode { get; set; }
        /// <summary>
        /// APP账号名称
        /// </summary>
        public string appName { get; set; }
        /// <summary>
        /// 是否人脸支付
        /// </summary>
        public int faceFlag { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickName { get; set; }
        /// <summary>
        /// 用户头像
        /// </summary>
        public string portrait { get; set; }
    }
    public class ReVipInfoListDTO : ReVipInfoDTO
    {
        public List<ReVipInfoList> dataInfo { get; set; }
    }
    public class ReVipInfoList
    {
        public string cardNo { get; set; }
        public string wrongMsg { get; set; }
    }
    public class ReVipCheckDTO : ReVipInfoDTO
    {
        public List<VipInfoCheck> dataInfo { get; set; }
    }

    public class VipInfoCheck
    {
        /// <summary>
        /// 是否绑定实体卡
        /// </summary>
        public int bindRealCard { get; set; }
        /// <summary>
        /// 是否即将过生日30天20XX-XX-XX
        /// </summary>
        public int birthFlag { get; set; }
        /// <summary>
        /// 出生地
        /// </summary>
        public string birthPlace { get; set; }
        /// <summary>
        /// 血型
        /// </summary>
        public string bloodType { get; set; }
        /// <summary>
        /// 发卡门店ID
        /// </summary>
        public long branchId { get; set; }
        /// <summary>
        /// 发卡门店名称
        /// </summary>
        public string branchName { get; set; }
        /// <summary>
        /// 发卡门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 实体卡号
        /// </summary>
        public string cardFaceNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        public string certNo { get; set; }
        /// <summary>
        /// 证件类型 1 身份证
        /// </summary>
        public int certType { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string company { get; set; }
        /// <summary>
        /// 单位座机
        /// </summary>
        public string companyTel { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createdTime { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        public string degree { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int deleted { get; set; }
        /// <summary>
        /// 职务
        /// </summary>
        public string duty { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 人脸平台 1 微信小程序
        /// </summary>
        public string facePlatform { get; set; }
        /// <summary>
        /// 身高cm
        /// </summary>
        public decimal height { get; set; }
        /// <summary>
        /// 嗜好
        /// </summary>
        public string hobby { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 发证日期
        /// </summary>
        public string issuedDate { get; set; }
        /// <summary>
        /// 等级ID
        /// </summary>
        public long levelId { get; set; }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 车牌号
        /// </summary>
        public string licensePlate { get; set; }
        /// <summary>
        /// 限制数量
        /// </summary>
        public int limitQuantity { get; set; }
        /// <summary>
        /// 居住地
        /// </summary>
        public string livePlace { get; set; }
        /// <summary>
        /// 婚姻状态 1 未婚 2 已婚
        /// </summary>
        public int marriage { get; set; }
        /// <summary>
        /// 账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员生日
        /// </summary>
        public string memberBirthday { get; set; }
        /// <summary>
        /// 会员费
        /// </summary>
        public int memberFee { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 会员名
        /// </summary>
        public string memberName { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string memberPortrait { get; set; }
        /// <summary>
        /// 性别 1 男 2 女
        /// </summary>
        public int memberSex { get; set; }
        /// <summary>
        /// 来源 1 新增会员 2 注册转会
        /// </summary>
        public int memberSource { get; set; }
        /// <summary>
        /// 会员状态 1 启用 2 停用
        /// </summary>
        public int memberStatus { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }
        /// <summary>
        /// 开卡时间
        /// </summary>
        public string operateDate { get; set; }
        /// <summary>
        /// 开卡人ID
        /// </summary>
        public string operateId { get; set; }
        /// <summary>
        /// 上级会员ID
        /// </summary>
        public string parentCardId { get; set; }
        /// <summary>
        /// 上级会员卡号
        /// </summary>
        public string parentCardNo { get; set; }
        /// <summary>
        /// 职业：1 IT行业
        /// </summary>
        public int profession { get; set; }
        /// <summary>
        /// 推荐人ID
        /// </summary>
        public string recommendId { get; set; }
        /// <summary>
        /// 户籍
        /// </summary>
        public string registerPlace { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 薪资level
        /// </summary>
        public string salaryLevel { get; set; }
        /// <summary>
        /// 发卡日期
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 会员状态 1-启用,2-禁用
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// 腾讯号
        /// </summary>
        public string tencentNo { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>
        public string updatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string updatedTime { get; set; }
        /// <summary>
        /// 微信号
        /// </summary>
        public string wechatNo { get; set; }
        /// <summary>
        /// 体重kg
        /// </summary>
        public decimal weight { get; set; }
    }

    public class VipInfoModDTO : ReVipInfoDTO
    {
        public VipInfoMod dataInfo { get; set; }
    }

    /// <summary>
    /// 会员开卡信息
    /// </summary>
    public class VipInfoMod
    {
        /// <summary>
        /// 是否绑定实体卡
        /// </summary>
        public int bindRealCard { get; set; }
        /// <summary>
        /// 发卡门店ID
        /// </summary>
        public long branchId { get; set; }
        /// <summary>
        /// 发卡门店名称
        /// </summary>
        public string branchName { get; set; }
        /// <summary>
        /// 发卡门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 实体卡号
        /// </summary>
        public string cardFaceNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 有效期至
        /// </summary>
        public string endDate { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 等级ID
        /// </summary>
        public long levelId { get; set; }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 限制数量
        /// </summary>
        public int limitQuantity { get; set; }
        /// <summary>
        /// 会员账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员费
        /// </summary>
        public int memberFee { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 会员个人资料信息
        /// </summary>
        public VipMemberInfo memberInfo { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 来源 1 新增会员 2 注册转会
        /// </summary>
        public int memberSource { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 开卡时间
        /// </summary>
        public string operateDate { get; set; }
        /// <summary>
        /// 开卡人ID
        /// </summary>
        public string operateId { get; set; }
        /// <summary>
        /// 上级会员ID
        /// </summary>
        public long parentCardId { get; set; }
        /// <summary>
        /// 上级会员卡号
        /// </summary>
        public string parentCardNo { get; set; }
        /// <summary>
        /// 推荐人ID
        /// </summary>
        public string recommendId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 发卡日期
        /// </summary>
        public string startDate { get; set; }
        /// <summary>
        /// 会员状态 1 启用 2 停用
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>
        public string updatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string updatedTime { get; set; }
    }
    /// <summary>
    /// 会员个人资料信息
    /// </summary>
    public class VipMemberInfo
    {
        /// <summary>
        /// 是否即将过生日7天20XX-XX-XX
        /// </summary>
        public int birthFlag { get; set; }
        /// <summary>
        /// 出生地
        /// </summary>
        public string birthPlace { get; set; }
        /// <summary>
        /// 是否已修改生日：0 未修改 1 已修改
        /// </summary>
        public int birthUpdated { get; set; }
        /// <summary>
        /// 血型
        /// </summary>
        public string bloodType { get; set; }
        /// <summary>
        /// 证件号
        /// </summary>
        public string certNo { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public int certType { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string company { get; set; }
        /// <summary>
        /// 单位座机
        /// </summary>
        public string companyTel { get; set; }
        /// <summary>
        /// 学历
        /// </summary>
        public string degree { get; set; }
        /// <summary>
        /// 职务
        /// </summary>
        public string duty { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// 人脸平台 1 微信小程序
        /// </summary>
        public string facePlatform { get; set; }
        /// <summary>
        /// 是否已修改人脸特征：0 未修改 1 已修改
        /// </summary>
        public int featureFlag { get; set; }
        /// <summary>
        /// 身高cm
        /// </summary>
        public decimal height { get; set; }
        /// <summary>
        /// 嗜好
        /// </summary>
        public string hobby { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 车牌号
        /// </summary>
        public string licensePlate { get; set; }
        /// <summary>
        /// 居住地
        /// </summary>
        public string livePlace { get; set; }
        /// <summary>
        /// 婚姻状态 1 未婚 2 已婚
        /// </summary>
        public int marriage { get; set; }
        /// <summary>
        /// 账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员生日
        /// </summary>
        public string memberBirthday { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 会员名
        /// </summary>
        public string memberName { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string memberPortrait { get; set; }
        /// <summary>
        /// 性别 1-男,2-女
        /// </summary>
        public int memberSex { get; set; }
        /// <summary>
        /// 会员状态 1 启用 2 停用
        /// </summary>
        public int memberStatus { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }
        /// <summary>
        /// 职业：1 IT行业
        /// </summary>
        public int profession { get; set; }
        /// <summary>
        /// 户籍
        /// </summary>
        public string registerPlace { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 薪资level
        /// </summary>
        public string salaryLevel { get; set; }
        public string telephone { get; set; }
        /// <summary>
        /// 腾讯号
        /// </summary>
        public string tencentNo { get; set; }
        /// <summary>
        /// 微信号
        /// </summary>
        public string wechatNo { get; set; }
        /// <summary>
        /// 体重kg
        /// </summary>
        public decimal weight { get; set; }
    }

    public class SavVipFinanceAccountDTO : ReVipInfoDTO
    {
        public FinanceAccount dataInfo { get; set; }
    }
    public class FinanceAccount
    {
        /// <summary>
        /// 账户类型   1储值账户    2租赁账户
        /// </summary>
        public int accountCategory { get; set; }
        /// <summary>
        /// 可用余额    储值+赠送
        /// </summary>
        public long balance { get; set; }
        /// <summary>
        /// 账户储值门店
        /// </summary>
        public long branchId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branchName { get; set; }
        /// <summary>
        /// 账户储值门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 充值卡号
        /// </summary>
        public string cardFaceNo { get; set; }
        /// <summary>
        /// 储值会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 储值账户ID
        /// </summary>
        public long categoryId { get; set; }
        /// <summary>
        /// 累积消费金额
        /// </summary>
        public long consumeAmount { get; set; }
        /// <summary>
        /// 累积消费次数
        /// </summary>
        public int consumeQuantity { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createdTime { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int deleted { get; set; }
        /// <summary>
        /// 储值账户ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 登录账号/会员账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string memberCardNo { get; set; }
        /// <summary>
        /// 储值会员ID
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 储值商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 赠送资金    赠送
        /// </summary>
        public long pettyAmount { get; set; }
        /// <summary>
        /// 赠送资金余额
        /// </summary>
        public long pettyBalance { get; set; }
        /// <summary>
        /// 返点资金
        /// </summary>
        public long rebateAmount { get; set; }
        /// <summary>
        /// 返点资金余额
        /// </summary>
        public long rebateBalance { get; set; }
        /// <summary>
        /// 储值资金
        /// </summary>
        public long rechargeAmount { get; set; }
        /// <summary>
        /// 储值资金余额
        /// </summary>
        public long rechargeBalance { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 等级更新人
        /// </summary>
        public string updatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string updatedTime { get; set; }
    }

    public class AccVipAccountDTO : ReVipInfoDTO
    {
        public AccVipAccount dataInfo { get; set; }
    }
    /// <summary>
    /// 积分账户
    /// </summary>
    public class AccVipAccount
    {
        /// <summary>
        /// 累计积分
        /// </summary>
        public decimal accruedScore { get; set; }
        /// <summary>
        /// 储值账户储值门店
        /// </summary>
        public long branchId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branchName { get; set; }
        /// <summary>
        /// 储值账户储值门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 充值卡号
        /// </summary>
        public string cardFaceNo { get; set; }
        /// <summary>
        /// 储值会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 累积消费次数
        /// </summary>
        public int consumeQuantity { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string createdBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createdTime { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public int deleted { get; set; }
        /// <summary>
        /// 已用积分
        /// </summary>
        public decimal haveUsedScore { get; set; }
        /// <summary>
        /// 积分账户ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 登录账号/会员账号
        /// </summary>
        public string memberAccount { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string memberCardNo { get; set; }
        /// <summary>
        /// 储值会员ID
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string memberMobile { get; set; }
        /// <summary>
        /// 储值商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 剩余积分
        /// </summary>
        public decimal surplusScore { get; set; }
        /// <summary>
        /// 账户等级更新人
        /// </summary>
        public string updatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string updatedTime { get; set; }
    }

    /// <summary>
    /// 小票充值
    /// </summary>
    public class FinanceOrderAddParam
    {
        /// <summary>
        /// 订单金额  
        /// </summary>
        public long amount { get; set; }
        /// <summary>
        /// 储值账户储值门店
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 充值是否可以享受限购
        /// </summary>
        public int limitQuantityFlag { get; set; }
        /// <summary>
        /// 储值商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string operateBy { get; set; }
        /// <summary>
        /// 操作人ID
        /// </summary>
        public string operateId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string operateOrderNo { get; set; }
        /// <summary>
        /// 操作子类型  1：充值  2：消费  3：退款   4：开卡费充值
        /// </summary>
        public int operateSubType { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public string operateTime { get; set; }
        /// <summary>
        /// 操作类型 1：储值   2：扣费  3：回退
        /// </summary>
        public int operateType { get; set; }
        /// <summary>
        /// 支付方式  1.现金  2.支付宝（预留） 3.微信（预留） 4.银行卡   5.实体充值卡 6.自动充值-返点
        /// </summary>
        public int payWay { get; set; }
        /// <summary>
        /// 赠送
        /// </summary>
        public long pettyAmount { get; set; }
        /// <summary>
        /// 返点资金
        /// </summary>
        public long rebateAmount { get; set; }
        /// <summary>
        /// 储值金额（组合充值时需要填写明细）
        /// </summary>
        public long rechargeAmount { get; set; }
        /// <summary>
        /// 订单状态 0.预支付 1.已完成 2.已取消
        /// </summary>
        public int status { get; set; }
    }
    
    /// <summary>
    /// Amounts are in fen. refundOrderNo points to the original order that is being refunded, while
    /// operateOrderNo is this refund's own number.
    /// </summary>
    public class FinanceOrderRefundParam
    {
        /// <summary>
        /// 订单金额  
        /// </summary>
        public long amount { get; set; }
        /// <summary>
        /// 储值账户储值门店
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 储值商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 主订单号
        /// </summary>
        public string operateOrderNo { get; set; }
        /// <summary>
        /// 操作子类型  1：充值  2：消费  3：退款
        /// </summary>
        public int operateSubType { get; set; }
        /// <summary>
        /// 操作类型 1：储值   2：扣费  3：回退
        /// </summary>
        public int operateType { get; set; }
        /// <summary>
        /// 储值操作人/退款操作人/扣费操作人
        /// </summary>
        public string @operator { get; set; }
        /// <summary>
        /// 退款赠送
        /// </summary>
        public long pettyAmount { get; set; }
        /// <summary>
        /// 退款返点资金
        /// </summary>
        public long rebateAmount { get; set; }
        /// <summary>
        /// 退款储值金额
        /// </summary>
        public long rechargeAmount { get; set; }
        /// <summary>
        /// 退款原单的订单号
        /// </summary>
        public string refundOrderNo { get; set; }
        /// <summary>
        /// 优惠组ID
        /// </summary>
        public long levelId { get; set; }
    }

    /// <summary>
    /// 积分充值
    /// </summary>
    public class ScoredOrderAddRequest
    {
        /// <summary>
        /// 当Pay Type  5 积分时  赠送金额
        /// </summary>
        public long amount { get; set; }
        /// <summary>
        /// 储值账户储值门店
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 备注描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 是否可以享受限购
        /// </summary>
        public int limitQuantityFlag { get; set; }
        /// <summary>
        /// 储值商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public string operateBy { get; set; }
        /// <summary>
        /// 第三方订单号
        /// </summary>
        public string operateOrderNo { get; set; }
        /// <summary>
        /// 操作子类型  1：充值  2：消费  3：退款 4：开卡费充值
        /// </summary>
        public int operateSubType { get; set; }
        /// <summary>
        /// 操作类型 1：储值   2：扣费  3：回退
        /// </summary>
        public int? operateType { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public string operateTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 积分总额
        /// </summary>
        public decimal scored { get; set; }
        /// <summary>
        /// 订单状态 0.预支付 1.已完成 2.已取消
        /// </summary>
        public int status { get; set; }
    }
    /// <summary>
    /// 积分取消订单
    /// </summary>
    public class ScoredCancelOrderAddRequest
    {
        /// <summary>
        /// 退款金额
        /// </summary>
        public long amount { get; set; }
        /// <summary>
        /// 储值账户储值门店
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 返回描述信息
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 主单号
        /// </summary>
        public string mainOrderNo { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public long merchantId { get; set; }
        /// <summary>
        /// 取消人
        /// </summary>
        public string operateBy { get; set; }
        /// <summary>
        /// 取消人名
        /// </summary>
        public string operateName { get; set; }
        /// <summary>
        /// 第三方订单号
        /// </summary>
        public string operateOrderNo { get; set; }
        /// <summary>
        /// 操作子类型  1：充值  2：消费  3：退款 4：
        /// </summary>
        public int operateSubType { get; set; }
        /// <summary>
        /// 取消时间
        /// </summary>
        public string operateTime { get; set; }
        /// <summary>
        /// 退款来源  1
        /// </summary>
        public int orderOrigin { get; set; }
        /// <summary>
        /// 退款订单
        /// </summary>
        public string refundOrderNo { get; set; }
        /// <summary>
        /// 备注说明
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 退还金额
        /// </summary>
        public decimal scored { get; set; }
    }

    #region 会员详情
    public class ReVipTypeVO : ReVipInfoDTO
    {
        public VipTypeVO dataInfo { get; set; }
    }

    public class VipTypeVO
    {
        /// <summary>
        /// 申请门店集合
        /// </summary>
        public string[] applyBranchNoList { get; set; }
        /// <summary>
        /// 申请首页开关
        /// </summary>
        public int applyFlag { get; set; }
        /// <summary>
        /// 会员类型描述
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int effectiveDays { get; set; }
        /// <summary>
        /// 有效期开始日期
        /// </summary>
        public string effectiveStartDate { get; set; }
        /// <summary>
        /// 有效方式：1 长期 2 指定日期 3 按开卡日起
        /// </summary>
        public int effectiveWay { get; set; }
        /// <summary>
        /// 是否允许财务价格：0不允许 1允许
        /// </summary>
        public int financeAbility { get; set; }
        /// <summary>
        /// 是否允许优惠商品价格：0不允许 1允许
        /// </summary>
        public int financeItemAbility { get; set; }
        /// <summary>
        /// 等级编码
        /// </summary>
        public string levelNo { get; set; }
        /// <summary>
        /// 等级名称
        /// </summary>
        public string levelName { get; set; }
        /// <summary>
        /// 升级配额
        /// </summary>
        public decimal levelQuota { get; set; }
        /// <summary>
        /// 限购数量
        /// </summary>
        public decimal limitQuantity { get; set; }
        /// <summary>
        /// 商户ID
        /// </summary>
        public int merchantId { get; set; }
        /// <summary>
        /// 优惠折扣
        /// </summary>
        public decimal preferentialDiscount { get; set; }
        /// <summary>
        /// 主推商品集合
        /// </summary>
        public string preferentialItem { get; set; }
        /// <summary>
        /// 优惠影响范围：1 全场 2 部分商品 3 指定商品
        /// </summary>
        public int preferentialRange { get; set; }
        /// <summary>
        /// 优惠方式：1 折扣价购 2 售价优惠
        /// </summary>
        public int preferentialWay { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 允许积分
        /// </summary>
        public int scoredAbility { get; set; }
        /// <summary>
        /// 积分消费比
        /// </summary>
        public int scoredPay { get; set; }
        /// <summary>
        /// 状态：1 启用 0 停用
        /// </summary>
        public int status { get; set; }
    }
    #endregion
    #endregion
}
