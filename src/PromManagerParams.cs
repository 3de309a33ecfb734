using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Web;

namespace PubVIP
{
    [Serializable]
	public class InitParamClass
    {
		public string ProductId { get; set; }
		public string ProductName { get; set; }
		public string ServerName { get; set; }
		public string Database { get; set; }
		public string LogId { get; set; }
		public string LogPass { get; set; }
		public string OperId { get; set; }
		public string zbBranchNo { get; set; }
		public string BranchNo { get; set; }
		public string StockNo { get; set; }
		public string AppDir { get; set; }
		public string NeedLocalDb { get; set; }
		public string IsConnectServer { get; set; }
		public string Oper_GrantBranch { get; set; }
		public string Oper_GrantCls { get; set; }
		public string Yun_YesOrNo { get; set; }
		public string VipCardType { get; set; }
		public string YunMerchantId { get; set; }
		public string YunMerchantKey { get; set; }
		public string YunSecretOffset { get; set; }
		public string YunVipUrl { get; set; }
		public string KeyID { get; set; }
		/// <summary>
		/// 渠道商编码
		/// </summary>
		public string SPay_shopno { get; set; }
		/// <summary>
		/// 渠道商IP
		/// </summary>
		public string SPay_sisspayapi { get; set; }
		public string BranchName { get; set; }
		public string PosId { get; set; }
		public string CashierNo { get; set; }
		public string CashierName { get; set; }
		public string SerisNo { get; set; }
		public string saleManList { get; set; }
		public string branchTradeType { get; set; }
        public InitParamClass()
        {
        }
    }
    [Serializable]
	public class SetUpParmClass
    {
		public string grantString { get; set; }
	}
	[Serializable]
	public class PromSetClass
    {
		public string grantString { get; set; }
	}
    public class PromVipSavingClass : PromSetClass
    {    
        public string flowNo { get; set; }
        public string shift_no { get; set; }
	}
    /// <summary>
    /// 会员储值
    /// </summary>
    [Serializable]
    public class POSVipSalePay
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [Required("会员卡号不可为空")]
        public string vipNo { get; set; }

        public string payPwd { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        [Required("门店编码不可为空")]
        public string branchNo { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        [Required("小票号不可为空")]
        public string flowNo { get; set; }

        /// <summary>
        /// 原流水号
        /// </summary>
        public string retFlowNo { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        [RequiredDecimal("0", "9999999", "销售金额不正确", false)]
        public decimal saleAmt { get; set; }

        /// <summary>
        /// 支付金额储值
        /// </summary>
        [RequiredDecimal("0", "9999999", "支付金额不正确", false)]
        public decimal payAmt { get; set; }

        /// <summary>
        /// 操作员编码
        /// </summary>
        [Required("操作员编码不可为空")]
        public string operId { get; set; }

        /// <summary>
        /// 销售or撤销
        /// </summary>
        public SavPayState states { get; set; }
    }
    /// <summary>
    /// 会员储值
    /// </summary>
    [Serializable]
    public class POSVipSalePayRtnList
    {
        public List<POSVipSalePayRtn> data { get; set; }
    }
    [Serializable]
    public class POSVipSalePayRtn
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 付款方式编码
        /// </summary>
        public string payWay { get; set; }
        /// <summary>
        /// 储值充值金额
        /// </summary>
        public decimal savPayAmt { get; set; }
        /// <summary>
        /// 剩余金额
        /// </summary>
        public decimal redualAmt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
    [Serializable]
    public class ResponsePOSVipPayCharge
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 付款方式编码
        /// </summary>
        public string payWay { get; set; }
        
        public string pay_name { get; set; }
        /// <summary>
        /// 储值充值金额
        /// </summary>
        public decimal savPayAmt { get; set; }
        /// <summary>
        /// 储值账户余额
        /// </summary>
        public decimal accAmt { get; set; }
        /// <summary>
        /// 剩余金额
        /// </summary>
        public decimal redualAmt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public string branchNo { get; set; }
    }
    /// <summary>
    /// 会员价
    /// </summary>
    [Serializable]
    public class POSVipDisPrice
    {
        /// <summary>
        /// 销售方式：1销售正价2价外优惠3活动促销4会员重算5调价单
        /// </summary>
        public string sellWay { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public decimal discount { get; set; }
    }
    /// <summary>
    /// 抵现提交
    /// </summary>
    [Serializable]
    public class POSVIPAccPay
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 本次积分抵现金额
        /// </summary>
        public decimal payAmt { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branchNo { get; set; }
        /// <summary>
        /// 小票号
        /// </summary>
        public string flowNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string operId { get; set; }
        /// <summary>
        /// 本次交易所使用的积分
        /// </summary>
        public decimal accNum { get; set; }
    }

    [Serializable]
    public class POSVIPAccPayRtn
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 本次积分抵现金额
        /// </summary>
        public decimal accPayAmt { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string retMemo { get; set; }
    }


    [Serializable]
    public class ParmMenuList
    {
        public List<ParmMenuInfo> data { get; set; }

    }

    [Serializable]
    public class ParmMenuInfo
    {
        public string operId { get; set; }
        public string funcId { get; set; }
        public string funcName { get; set; }
        public string operGrant { get; set; }
    }

    [Serializable]
    public class POSPlusVIPGM
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string vipName { get; set; }
        public string socialId { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile { get; set; }
        /// <summary>
        /// 会员类型
        /// </summary>
        public string vipType { get; set; }
        /// <summary>
        /// 营业员
        /// </summary>
        public string saleMan { get; set; }
        /// <summary>
        /// 班次
        /// </summary>
        public string shiftNo { get; set; }
        /// <summary>
        /// 押金卡号
        /// </summary>
        public string flownoRand { get; set; }
    }


    /// <summary>
    /// 上联临时会员销售
    /// </summary>
    [Serializable]
    public class POSPlusVipSale
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string vipNo { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string itemNo { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal saleQty { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal saleAmt { get; set; }
    }

    /// <summary>
    /// 上联营业员
    /// </summary>
    [Serializable]
    public class POSLocSaleMan
    {
        public string saleMan { get; set; }
        public string saleManName { get; set; }
    }

    [Serializable]
	public class DeskMenu
    {
		public string menuID { get; set; }
		public string menuName { get; set; }
	}

    /// <summary>
    /// 会员返佣信息
    /// </summary>
    [Serializable]
    public class VipFxInfo
    {
        /// <summary>
        /// 返佣
        /// </summary>
        public decimal commission { get; set; }

        /// <summary>
        /// 结算
        /// </summary>
        public decimal settlement { get; set; }

        /// <summary>
        /// 收益
        /// </summary>
        public decimal income { get; set; }
    }


    [Serializable]
    public class BindingFaceidRequest
    {
        [Required("会员卡号不能为空")]
        public string vipNo { get; set; }
        public string branchNo { get; set; }
        [Required("操作员不能为空")]
        public string operId { get; set; }
        [Required("人脸识别码不能为空")]
        public string faceId { get; set; }
        [RequiredDefault(new string[] { "ali", "wx" }, "摄像头类型应为ali/wx")]
        public string faceType { get; set; }
    }

    [Serializable]
    public class BindingRegisterRequest
    {
        /// <summary>
        /// 注册类型，1 手机号 2 会员卡号
        /// </summary>
        private RegistType _registType = RegistType.Phone;
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
        [Required("操作员不能为空")]
        public string operId { get; set; }
        [Required("注册值不能为空")]
        public string keyValue { get; set; }
        public string faceType { get; set; }

        public RegistType registType
        {
            get { return _registType; }
            set { _registType = value; }
        }
    }

    [Serializable]
    public class RechargeVipRequest
    {
        /// <summary>
        /// 门店
        /// </summary>
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [Required("操作员编码不能为空")]
        public string operId { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        [RequiredDefault(new string[6] { "RMB", "CRD", "WXZ", "ZFB", "SWX", "SZF" }, "付款方式不符合规定")]
        public string payWay { get; set; }

        /// <summary>
        /// 付款金额
        /// </summary>
        [RequiredDecimal("0", "99999", "付款金额不符合要求", false)]
        public decimal addAmt { get; set; }

        /// <summary>
        /// 充值的会员卡号
        /// </summary>
        [Required("会员卡号不能为空")]
        public string vipNo { get; set; }
        /// <summary>
        /// 仓库编码
        /// </summary>
        [Required("仓库号不能为空")]
        public string stockNo { get; set; }
    }

    /// <summary>
    ///查询本次交易使用的积分
    /// </summary>
    [Serializable]
	public class SelfPosQueryVipAccRequest
    {
        /// <summary>
        /// 小票号
        /// </summary>
        [Required("小票号不能为空")]
        public string flowNo { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
    }
    /// <summary>
    ///查询本次交易使用的储值金额
    /// </summary>
    [Serializable]
	public class SelfPosQueryVipAmountRequest
    {
        /// <summary>
        /// 小票号
        /// </summary>
        [Required("小票号不能为空")]
        public string flowNo { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
    }
    /// <summary>
    /// 修加减会员积分
    /// </summary>
    [Serializable]
	public class SelfPosAccUpOrDownRequest
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [Required("会员卡号不能为空")]
        public string vipNo { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [Required("操作员不能为空")]
        public string operId { get; set; }
        /// <summary>
        /// 加或减积分，true 加  false 减
        /// </summary>
        public bool addOrDec { get; set; }
        /// <summary>
        /// 积分数额
        /// </summary>
        [RequiredDecimal("1", "999999", "操作积分不合理", false)]
        public decimal dclAcc { get; set; }
        /// <summary>
        /// 备注信息
        /// </summary>
        [StringLengthEx(0,50, "备注输入超长，请重新输入", false)]
        public string memo { get; set; }
    }
    /// <summary>
    /// 会员积分抵现
    /// </summary>
    [Serializable]
	public class SelfPosAccPayRequest
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [Required("会员卡号不能为空")]
        public string vipNo { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Required("门店编码不能为空")]
        public string branchNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [Required("操作员不能为空")]
        public string operId { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        [RequiredDecimal("1", "999999", "操作积分不合理", false)]
        public decimal dclAcc { get; set; }
        /// <summary>
        /// 积分抵现金额
        /// </summary>
        public decimal payAmt { get; set; }
    }

    /// <summary>
    /// 会员信息修改
    /// </summary>
    [Serializable]
	public class SelfPosUpdateVipInfoRequest
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        [Required("卡号不能为空")]
        public string vip_no { get; set; }
        /// <summary>
        /// 会员类别编码
        /// </summary>
        [Required("会员类别不能为空")]
        public string type_no { get; set; }
        /// <summary>
        /// 截至日期
        /// </summary>
        public string end_date { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [RequiredPhone("手机号格式不正确", false)]
        public string mobile { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        [StringLengthEx(0,20, "密码输入超长，请重新输入", false)]
        public string vip_pwd { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        [StringLengthEx(0,20, "会员名称占长不能超过20(1个汉字2个占长，1个字母一个占长)", false)]
        public string vip_name { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        [RequiredDefault(new string[2] { "男", "女" }, "性别应为男/女")]
        public string vip_sex { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? birthday { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [StringLengthEx(0,100, "地址输入超长，请重新输入", false)]
        public string vip_add { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [StringLengthEx(0,100, "备注输入超长，请重新输入", false)]
        public string memo { get; set; }
        /// <summary>
        /// 人脸识别码
        /// </summary>
        public string faceId { get; set; }
        /// <summary>
        ///  摄像头类型
        /// </summary>
        public string faceType { get; set; }
    }
    [Serializable]
	public class SelfPosQueryVipAccResponse
    {
        public string flow_no { get; set; }
        public string card_id { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        public decimal vip_acc { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public decimal vip_point { get; set; }
    }
    [Serializable]
	public class SelfPosQueryVipAmountResponse
    {
        public string flow_no { get; set; }
        public string card_id { get; set; }
        /// <summary>
        /// 储值使用金额
        /// </summary>
        public decimal amount_pay { get; set; }
        /// <summary>
        /// 储值剩余金额
        /// </summary>
        public decimal amount_remain { get; set; }
    }

    /// <summary>
    /// 会员积分抵现金额
    /// </summary>
    [Serializable]
    public class SelfPosAccPayCheck
    {
        
        public decimal acc_integral { get; set; }
        public decimal ruleAmt { get; set; }
    }
}
