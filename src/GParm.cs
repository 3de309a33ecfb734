/*
 * Holds one set of session settings as properties: connection strings, branch, stock, POS and
 * operator ids, display formats, card types, cloud-service credentials, and payment and proxy
 * options. It has no behaviour beyond storage. Most string properties with explicit backing fields
 * trim on set and turn null into empty, so their getters never return null. VipCardType and
 * VipSavCardType store values as given. AppId, ProductId and ProductName start null, and
 * auto-properties start null, false or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PubVIP
{
    public class GParm
    {
        /// <summary>
        /// These three fields have no initialiser, so AppId, ProductId and ProductName return null
        /// until assigned; their setters keep null and surrounding spaces.
        /// </summary>
        private string _appId;
        private string _productId;
        private string _productName;
        private string _serverConnStr = string.Empty;
        private string _localConnStr = string.Empty;
        private string _branchNo = string.Empty;
        private string _stockNo = string.Empty;
        private string _posId = string.Empty;
        private string _operId = string.Empty;
        private string _appDir = string.Empty;
        private string _localDbFile = string.Empty;
        private string _Yun_YesOrNo = string.Empty;
        private string _VipCardType = string.Empty;//VIP卡类型
        private string _VipSavCardType = string.Empty;           //储值卡类型

        /// <summary>
        /// Starts false and is exposed unchanged through ICInitBool.
        /// </summary>
        private bool _ICInitBool;
        private string _iniFilePath = string.Empty;
        /// <summary>
        /// 应用模块号
        /// </summary>
        internal string AppId
        {
            get { return _appId; }
            set { _appId = value;}
        }
        /// <summary>
        /// 应用产品ID
        /// </summary>
        internal string ProductId
        {
            get { return _productId; }
            set { _productId = value;}
        }
        /// <summary>
        /// 应用产品名称
        /// </summary>
        internal string ProductName
        {
            get { return _productName; }
            set { _productName = value;}
        }
        /// <summary>
        /// 服务器数据库连接
        /// </summary>
        internal string ServerConnStr
        {
            get { return _serverConnStr; }
            // Trimming on set stores " Server=x " as "Server=x" and null as empty, so callers can
            // compare against string.Empty without a null check.
            set { _serverConnStr = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 本地服务器库连接
        /// </summary>
        internal string LocalConnStr
        {
            get { return _localConnStr; }
            set { _localConnStr = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 机构编码
        /// </summary>
        internal string BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = (value == null)? string.Empty : value.Trim();}
        }
        /// <summary>
        /// 仓位编码
        /// </summary>
        internal string StockNo
        {
            get { return _stockNo; }
            set { _stockNo = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// pos机编号
        /// </summary>
        internal string PosId
        {
            get { return _posId; }
            set { _posId = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 操作员Id
        /// </summary>
        internal string OperId
        {
            get { return _operId; }
            set { _operId = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 应用目录
        /// </summary>
        internal string AppDir
        {
            get { return _appDir; }
            set { _appDir = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 本地库文件
        /// </summary>
        internal string LocalDbFile
        {
            get { return _localDbFile; }
            set { _localDbFile = (value == null) ? string.Empty : value.Trim(); }
        }
        /// <summary>
        /// 总部机构编码
        /// </summary>
        internal string zbBranchNo { get; set; }
        /// <summary>
        /// 折扣格式
        /// </summary>
        internal string RateFormat { get; set; }
        /// <summary>
        /// 时间格式 yyyy-MM-dd
        /// </summary>
        internal string DateFormat { get; set; }
        /// <summary>
        /// 日期时间格式 yyyy-MM-dd hh:mm:ss
        /// </summary>
        internal string DateTimeFormat { get; set; }
        /// <summary>
        /// 是否连接服务器
        /// </summary>
        internal bool IsConnectServer { get; set; }
        /// <summary>
        /// This and the auto-properties below store values exactly as assigned, including null and
        /// surrounding spaces.
        /// </summary>
        internal string Oper_GrantBranch{get;set;}
        
        internal string NumberFormat { get; set; }
        internal string PriceFormat { get; set; }
        internal string AmountFormat { get; set; }
        internal string PriceRight { get; set; }
        internal bool EnterToNextCell { get; set; }

        /// <summary>
        /// 是否要开启陪伴服务人员
        /// </summary>
        internal string Yun_YesOrNo
        {
            get { return _Yun_YesOrNo; }
            set { _Yun_YesOrNo = (value == null) ? string.Empty : value.Trim(); }
        }

        /// <summary>
        /// 会员方案VIP卡类型
        /// </summary>
        internal string VipCardType
        {
            // Unlike the trimming setters, null and spaces pass straight into the field, so this
            // can return null despite the string.Empty initialiser.
            get { return _VipCardType; }
            set { _VipCardType = value; }
        }
        /// <summary>
        /// 储值卡类型
        /// </summary>
        internal string VipSavCardType
        {
            get { return _VipSavCardType; }
            // Stores values as given, like VipCardType.
            set { _VipSavCardType = value; }
        }
        internal bool ICInitBool
        {
            get { return _ICInitBool; }
            set { _ICInitBool = value; }
        }

        /// <summary>
        /// 本地化配置文件名称
        /// </summary>
        internal string IniFilePath
        {
            get { return _iniFilePath; }
            // Trimmed like the other path and id strings, with null stored as empty.
            set { _iniFilePath = (value == null) ? string.Empty : value.Trim(); }
        }

        /// <summary>
        /// 授权序列号
        /// </summary>
        internal string SerisNo { get; set; }
        /// <summary>
        /// 授权编码（密钥ID）
        /// </summary>
        internal string KeyID { get; set; }

        /// <summary>
        /// 储值卡卡段
        /// </summary>
        internal string VipSavRange { get; set; }

        /// <summary>
        /// VIP卡是否允许输入卡号或手机次击
        /// </summary>
        internal bool VipNOInput { get; set; }
        /// <summary>
        /// 储值卡是否允许输入卡号或手机次击
        /// </summary>
        internal bool VipSavNOInput { get; set; }


        /// <summary>
        /// 精选云服务vip服务商户（v3.1）
        /// </summary>
        internal int YunMerchantId { get; set; }

        /// <summary>
        /// 精选云服务vip服务商户key（v3.1）
        /// </summary>
        internal string YunMerchantKey { get; set; }

        /// <summary>
        /// 精选云服务vip服务偏移量（v3.1）
        /// </summary>
        internal string YunSecretOffset { get; set; }

        /// <summary>
        /// 精选云服务vip服务（v3.1）
        /// </summary>
         internal string YunVipUrl { get; set; }

         /// <summary>
         /// 精选云服务服务门店信息（v3.1）
         /// </summary>
         internal ReVipLoginInfoDTO  YunVipMemu { get; set; }

         /// <summary>
         /// 精选云服务服务菜单（v3.1）
         /// </summary>
         internal List<ModuMenuDTO> YunVipMemuList { get; set; }

         /// <summary>
         /// The database, payment and proxy values below are plain text with no format check;
         /// ProxyPort stays a string.
         /// </summary>
         internal string dbServer { get; set; }
         internal string dbName { get; set; }
         internal string SPay_shopno { get; set; }
         internal string SPay_sisspayapi { get; set; }
         internal bool SPayFaceFirst { get; set; }
         internal string Sub_appid { get; set; }
        /// <summary>
        /// 是否使用代理
        /// </summary>
         internal bool UseProxy { get; set; }
         internal string ProxyIP { get; set; }
         internal string ProxyPort { get; set; }
         internal string Alipay_discount_mode { get; set; }
         internal string BranchName { get; set; }
         internal string CashNo { get; set; }
         internal String CashierNo { get; set; }
         internal string CashierName { get; set; }
        /// <summary>
        /// VIP静默登录信息
        /// </summary>
         internal DataTable YunVipInfo { get; set; }

         internal string branchModel { get; set; }
         #region 精选 3.1.20 9.0
         /// <summary>
         /// Null until assigned, like YunVipMemuList.
         /// </summary>
         internal List<POSLocSaleMan> saleMan { get; set; }
        #endregion

         /// <summary>
         /// Starts at 0.
         /// </summary>
         internal int tabCount { get; set; }

    }
}
