/*
 * Holds receipt layout settings as process-wide static state. It covers header and footer texts,
 * many on/off switches for which fields appear, numeric format strings, integer lengths, and logo,
 * QR-code and e-invoice values. There is no logic or validation: each property reads or writes one
 * backing field or is an auto-property. Nothing is locked, so a value set by one caller is what
 * every later reader sees. Unset strings are null, unset flags false and unset integers 0, apart
 * from the explicit defaults below.
 */
using System;
using System.Windows.Forms;

using System.Drawing.Printing;

namespace PubVIP
{
    #region PrintInfo
    /// <summary>
    /// 打印参数对象
    /// </summary>
    static public class PrintInfo
    {
        /// <summary>
        /// Title texts, null until assigned; string concatenation treats null as empty, but calling
        /// a member on one of them would throw.
        /// </summary>
        private static string _title;
        private static string _titleAlpha1;
        private static string _titleAlpha2;
        private static string _titleAlpha3;
        private static string _titleAlpha4;
        /// <summary>
        /// Backs PrtBigFont despite its name, so trace PrtBigFont when following this value.
        /// </summary>
        private static bool _prtOption;
        /// <summary>
        /// Six footer texts, each with its own property; none is filled from another, so an unset
        /// one stays null.
        /// </summary>
        private static string _footer;
        private static string _footer2;
        private static string _footer3;
        private static string _footer4;
        private static string _footer5;
        private static string _footer6;
        private static bool _prtAllAmt;
        private static bool _prtAllPCS;
        private static bool _prtNoSpec;
        private static bool _prtDisAmt;
        /// <summary>
        /// Backs PosPrtChange; the similar _posPrtChg just below backs PrtPayChg, a separate
        /// switch.
        /// </summary>
        private static bool _posPrtChange;
        private static bool _posPrtChg;
        /// <summary>
        /// Plain public fields, unlike the properties around them, so they can be written directly
        /// or passed by ref; both start false.
        /// </summary>
        public static bool IsPrtShpSumAmt = false;
        public static bool IsPrtSalesMore = false;//零售明细减价是否有更新
        /// <summary>
        /// Backs PrtOctRemainAmt, not PrtSavRemainAmt, which has its own field further down.
        /// </summary>
        private static bool _prOctRemainAmt;//是否打印储值卡账户余额，目前在拎回小票中使用
        private static bool _otherPayZh;
        private static bool _prtSISS;
        private static string _prtSoftName;
        private static string _prtSoftTel;
        /// <summary>
        /// Both start at 0, matching the int count that PosPrint.HeaderEmptyLine and
        /// FooterEmptyLine take, where 0 or a negative value prints no lines.
        /// </summary>
        private static int _headEmptyLine = 0;
        private static int _footEmptyLine = 0;
        /// <summary>
        /// Header number and name switches; all start false, and each pair is independent, so
        /// turning on a name does not turn on its number.
        /// </summary>
        private static bool _printBranchNo = false;
        private static bool _printBranchName = false;
        private static bool _printStoreNo = false;
        private static bool _printStoreName = false;
        private static bool _printSaleManNo = false;
        private static bool _printSaleManName = false;
        private static bool _printCounterNo = false;
        private static bool _printCounterName = false;
        private static bool _printPosNo = false;
        private static bool _printPosName = false;
        private static bool _printOperNo = false;
        private static bool _printOperName = false;
        /// <summary>
        /// The time flag and the seconds flag are separate; setting one leaves the other as it was.
        /// </summary>
        private static bool _printTime = false;
        private static bool _printTimeSecond = false;
        private static bool _printSheetNo = false;
        private static bool _printFlowNo = false;
        /// <summary>
        /// Logo paths, null until assigned; the matching on/off flags are the separate
        /// IsPrnHeadLogo and IsPrnFootLogo auto-properties.
        /// </summary>
        private static string _headLogoPath;
        private static string _footLogoPath;
        private static bool _isStudyFlag;
        private static bool _prtSaleManInDetail = false;
        /// <summary>
        /// An int with no range check; 0 until set.
        /// </summary>
        private static int _qytDecDigts;//数量小数位 
        private static bool _isPromotionFlag;//是否打印明细上的促销标记
        private static bool _isSpecialOffer;//是否打印小票头特价提示语
        /// <summary>
        /// Explicitly false, the same value an unset bool field would have.
        /// </summary>
        private static bool _prtRowDicount = false; //是否打印行优惠
        private static bool _prtItemSubNo = false; //是否打印商品小类编码
        private static bool _prtItemSubName = false; //是否打印商品小类名称
        /// <summary>
        /// Default "0.00"; as a .NET custom numeric format this keeps two decimals, e.g. 3 gives
        /// "3.00" and 1.5 gives "1.50".
        /// </summary>
        private static string _prtQtyFormat = "0.00"; //打印数量的格式
        private static string _prtPriceFormat = "0.00"; //打印价格的格式
        private static string _prtTotalFormat = "0.00"; //打印金额的格式
        /// <summary>
        /// Default 10, the same size GPrinter.Init assigns to GWinFont.FontSize; the two are
        /// separate values and do not follow each other.
        /// </summary>
        private static int _prtWinFontSize = 10; //PRT打印Win驱动字体大小
        /// <summary>
        /// Null until set; stored as given, with no check against any list of types.
        /// </summary>
        private static string _prtItemType;  //打印指定商品类型
        private static bool _prtCnLineFlag;//是否打印小票上的虚线
        private static bool _prtGifItemFlag = false;//是否打印赠品明细行
        private static bool _prtSource = false;//是否打印品来源
        private static bool _prtItemUnit = false;//是否打印商品单位
        private static bool _prtWeightFlag = false;//是否打印商品重量
        /// <summary>
        /// Integer lengths with no checks, so zero or negative values are stored unchanged.
        /// </summary>
        private static int _prtLen;
        private static int _itemLen;
        private static int _qtyLen;
        private static int _prcLen;
        private static int _cntLen;
        private static int _payWayLen;
        private static int _coinLen;
        private static int _payLen;
        /// <summary>
        /// Explicit 0, the same as the unset lengths above.
        /// </summary>
        private static int _infoLen = 0;
        /// <summary>
        /// Stored-value card and member switches; all start false and each is independent.
        /// </summary>
        private static bool _prtSavCardNo;//是否打印储值卡号
        private static bool _prtSavMan;//是否打印储值卡持有人
        private static bool _prtSavRemainAmt;//是否打印储值卡余额
        private static bool _prtVipNo;//是否打印会员卡号
        private static bool _prtVipName;//是否打印会员持有人
        private static bool _prtVipUseNum;//是否打印会员消费次数
        private static bool _prtVipValiadDate;//是否打印会员有效期限
        private static bool _prtVipAddress;//是否打印会员住址
        private static bool _prtVipTel;//是否打印会员电话
        private static bool _prtVipMemo;//是否打印会员其他信息
        private static bool _prtVipConsumePoints;//是否打印本次消费积分
        private static bool _prtVipCurPoints;//是否打印账户剩余积分
        /// <summary>
        /// Backs PrtVipSavBranchName; the field and property names differ, so search for both.
        /// </summary>
        private static bool _prtSavBranchName;//是否打印会员所属门店

        
        /// <summary>
        /// 凭条标题内容
        /// </summary>
        public static string Title
        {
            // Every get and set here reads or writes the static field directly, with no trimming,
            // copying or null check.
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// 凭条英文标题内容
        /// </summary>
        public static string TitleAlpha1
        {
            // TitleAlpha1 to TitleAlpha4 share one summary, but each maps to its own field, so
            // setting one does not fill the others.
            get { return _titleAlpha1; }
            set { _titleAlpha1 = value; }
        }

        /// <summary>
        /// 凭条英文标题内容
        /// </summary>
        public static string TitleAlpha2
        {
            get { return _titleAlpha2; }
            set { _titleAlpha2 = value; }
        }

        /// <summary>
        /// 凭条英文标题内容
        /// </summary>
        public static string TitleAlpha3
        {
            get { return _titleAlpha3; }
            set { _titleAlpha3 = value; }
        }

        /// <summary>
        /// 凭条英文标题内容
        /// </summary>
        public static string TitleAlpha4
        {
            get { return _titleAlpha4; }
            set { _titleAlpha4 = value; }
        }

        /// <summary>
        /// 是否打印大字体款式号及商品名
        /// </summary>
        public static bool PrtBigFont
        {
            // Reads _prtOption, so PrtBigFont and that field are one value.
            get { return _prtOption; }
            set { _prtOption = value; }
        }

        /// <summary>
        /// 票据尾标题
        ///  注释值:票据尾内容
        /// </summary>
        public static string Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }
        /// <summary>
        /// Footer2 to Footer6 have no summary; each maps to its own numbered field in the same way
        /// as Footer.
        /// </summary>
        public static string Footer2
        {
            get { return _footer2; }
            set { _footer2 = value; }
        }
        public static string Footer3
        {
            get { return _footer3; }
            set { _footer3 = value; }
        }
        public static string Footer4
        {
            get { return _footer4; }
            set { _footer4 = value; }
        }
        public static string Footer5
        {
            get { return _footer5; }
            set { _footer5 = value; }
        }
        public static string Footer6
        {
            get { return _footer6; }
            set { _footer6 = value; }
        }

        /// <summary>
        /// 是否打印合计金额
        /// </summary>
        public static bool PrtAllAmt
        {
            get { return _prtAllAmt; }
            set { _prtAllAmt = value; }
        }

        /// <summary>
        /// 是否打印总件数
        /// </summary>
        public static bool PrtAllPCS
        {
            get { return _prtAllPCS; }
            set { _prtAllPCS = value; }
        }

        /// <summary>
        /// 是否打印规格
        /// </summary>
        public static bool PrtNoSpec
        {
            get { return _prtNoSpec; }
            set { _prtNoSpec = value; }
        }

        /// <summary>
        /// 是否打印折扣额
        /// </summary>
        public static bool PrtDisAmt
        {
            get { return _prtDisAmt; }
            set { _prtDisAmt = value; }
        }

        /// <summary>
        /// 是否打印零头舍位金额
        /// </summary>
        public static bool PosPrtChange
        {
            // Uses _posPrtChange, while PrtPayChg next reads _posPrtChg, so the two switches are
            // independent.
            get { return _posPrtChange; }
            set { _posPrtChange = value; }
        }

        /// <summary>
        /// 打印收银找补
        /// </summary>
        public static bool PrtPayChg
        {
            get { return _posPrtChg; }
            set { _posPrtChg = value; }
        }

        /// <summary>
        /// 其他付款备注
        ///     true： 打印其他付款备注
        ///     false： 不打印其他付款备注
        /// </summary>
        public static bool OtherPayZh
        {
            get { return _otherPayZh; }
            set { _otherPayZh = value; }
        }

        /// <summary>
        /// 打印款式收银防伪码
        /// </summary>
        public static bool PrtSISS
        {
            get { return _prtSISS; }
            set { _prtSISS = value; }
        }

        /// <summary>
        /// 打印小票上的水印软件商名
        /// </summary>
        public static string PrtSoftName
        {
            get { return _prtSoftName; }
            set { _prtSoftName = value; }
        }

        /// <summary>
        /// 打印小票上的水印软件商电话
        /// </summary>
        public static string PrtSoftTel
        {
            get { return _prtSoftTel; }
            set { _prtSoftTel = value; }
        }

        /// <summary>
        /// 打印票据头幅空白行，单据张数
        /// </summary>
        public static int HeadEmptyLine
        {
            // Any int is stored as is, including negatives.
            get { return _headEmptyLine; }
            set { _headEmptyLine = value; }
        }

        /// <summary>
        /// 打印票据尾幅空白行，单据张数
        /// </summary>
        public static int FootEmptyLine
        {
            get { return _footEmptyLine; }
            set { _footEmptyLine = value; }
        }

        /// <summary>
        /// 打印公司编码
        /// </summary>
        public static bool PrintBranchNo
        {
            get { return _printBranchNo; }
            set { _printBranchNo = value; }
        }

        /// <summary>
        /// 打印公司名称
        /// </summary>
        public static bool PrintBranchName
        {
            get { return _printBranchName; }
            set { _printBranchName = value; }
        }

        /// <summary>
        /// 打印门店编码
        /// </summary>
        public static bool PrintStoreNo
        {
            get { return _printStoreNo; }
            set { _printStoreNo = value; }
        }

        /// <summary>
        /// 打印门店名
        /// </summary>
        public static bool PrintStoreName
        {
            get { return _printStoreName; }
            set { _printStoreName = value; }
        }

        /// <summary>
        /// 打印导购编码
        /// </summary>
        public static bool PrintSaleManNo
        {
            get { return _printSaleManNo; }
            set { _printSaleManNo = value; }
        }

        /// <summary>
        /// 打印导购名
        /// </summary>
        public static bool PrintSaleManName
        {
            get { return _printSaleManName; }
            set { _printSaleManName = value; }
        }

        /// <summary>
        /// 打印柜组编码
        /// </summary>
        public static bool PrintCounterNo
        {
            get { return _printCounterNo; }
            set { _printCounterNo = value; }
        }

        /// <summary>
        /// 打印柜组名
        /// </summary>
        public static bool PrintCounterName
        {
            get { return _printCounterName; }
            set { _printCounterName = value; }
        }

        /// <summary>
        /// 打印店号编码
        /// </summary>
        public static bool PrintPosNo
        {
            get { return _printPosNo; }
            set { _printPosNo = value; }
        }

        /// <summary>
        /// 打印店号名
        /// </summary>
        public static bool PrintPosName
        {
            get { return _printPosName; }
            set { _printPosName = value; }
        }

        /// <summary>
        /// 打印操作员编码
        /// </summary>
        public static bool PrintOperNo
        {
            get { return _printOperNo; }
            set { _printOperNo = value; }
        }

        /// <summary>
        /// 打印操作员名
        /// </summary>
        public static bool PrintOperName
        {
            get { return _printOperName; }
            set { _printOperName = value; }
        }

        /// <summary>
        /// 打印时间显示
        /// </summary>
        public static bool PrintTime
        {
            get { return _printTime; }
            set { _printTime = value; }
        }

        /// <summary>
        /// 打印时间显示秒钟
        /// </summary>
        public static bool PrintTimeSecond
        {
            // Independent of PrintTime; setting this alone leaves PrintTime false.
            get { return _printTimeSecond; }
            set { _printTimeSecond = value; }
        }

        /// <summary>
        /// 打印单据编码
        /// </summary>
        public static bool PrintSheetNo
        {
            get { return _printSheetNo; }
            set { _printSheetNo = value; }
        }

        /// <summary>
        /// 打印流水号
        /// </summary>
        public static bool PrintFlowNo
        {
            get { return _printFlowNo; }
            set { _printFlowNo = value; }
        }
        /// <summary>
        /// 是否打印商标
        /// </summary>
        public static bool IsPrnHeadLogo { get; set; }
        /// <summary>
        /// 是否打印特价logo信息
        /// </summary>
        public static bool IsPrnFootLogo { get; set; }
        /// <summary>
        /// 商标图片路径
        /// </summary>
        public static string HeadLogoPath
        {
            // The path is stored as given; nothing here checks that the file exists.
            get { return _headLogoPath; }
            set { _headLogoPath = value; }
        }

        /// <summary>
        /// 特价商品图片路径
        /// </summary>
        public static string FootLogoPath
        {
            get { return _footLogoPath; }
            set { _footLogoPath = value; }
        }
        /// <summary>
        /// 是否打印教学状态
        /// </summary>
        public static bool IsStudyFlag 
        {
            get { return _isStudyFlag; }
            set { _isStudyFlag = value; }
        }
        /// <summary>
        /// 是否打印售货员编码或名称
        /// </summary>
        public static bool PrtSaleManInDetail
        {
            get { return _prtSaleManInDetail; }
            set { _prtSaleManInDetail = value; }
        }
        /// <summary>
        /// 销售数量的小数位
        /// </summary>
        public static int QytDecDigts
        {
            // No range check: negative values are stored too.
            get { return _qytDecDigts; }
            set { _qytDecDigts = value; }
        }
        /// <summary>
        /// 是否打印明细上的促销标记
        /// </summary>
        public static bool IsPromotionFlag
        {
            get { return _isPromotionFlag; }
            set { _isPromotionFlag = value; }
        }
        /// <summary>
        /// 是否打印小票头特价提示语
        /// </summary>
        public static bool IsSpecialOffer
        {
            get { return _isSpecialOffer; }
            set { _isSpecialOffer = value; }
        }
        /// <summary>
        /// 是否打印行优惠
        /// </summary>
        public static bool PrtRowDicount
        {
            get { return _prtRowDicount; }
            set { _prtRowDicount = value; }
        }

        /// <summary>
        /// 是否打印商品小类编码
        /// </summary>
        public static bool PrtItemSubNo
        {
            get { return _prtItemSubNo; }
            set { _prtItemSubNo = value; }
        }
        
        /// <summary>
        /// 是否打印商品小类名称
        /// </summary>
        public static bool PrtItemSubName
        {
            get { return _prtItemSubName; }
            set { _prtItemSubName = value; }
        }
        
        /// <summary>
        /// 打印指定商品类型
        /// </summary>
        public static string PrtItemType
        {
            // Accepts any string, including null.
            get { return _prtItemType; }
            set { _prtItemType = value; }
        }

        /// <summary>
        /// 是否打印小票上的虚线
        /// </summary>
        public static bool PrtCnLineFlag
        {
            get { return _prtCnLineFlag; }
            set { _prtCnLineFlag = value; }
        }

        /// <summary>
        /// 是否打印赠品明细
        /// </summary>
        public static bool PrtGifItemFlag
        {
            get { return _prtGifItemFlag; }
            set { _prtGifItemFlag = value; }
        }

        /// <summary>
        /// 是否打印进货渠道
        /// </summary>
        public static bool PrtSource
        {
            get { return _prtSource; }
            set { _prtSource = value; }
        }

        /// <summary>
        /// 是否打印单位
        /// </summary>
        public static bool PrtItemUnit
        {
            get { return _prtItemUnit; }
            set { _prtItemUnit = value; }
        }
        
        /// <summary>
        /// 是否打印重量（数量为重量）
        /// </summary>
        public static bool PrtWeightFlag
        {
            get { return _prtWeightFlag; }
            set { _prtWeightFlag = value; }
        }
        /// <summary>
        /// Format strings with no summary; the setters accept any string, including null, with no
        /// parsing.
        /// </summary>
        public static string PrtQtyFormat
        {
            get { return _prtQtyFormat; }
            set { _prtQtyFormat = value; }
        }
        public static string PrtPriceFormat
        {
            get { return _prtPriceFormat; }
            set { _prtPriceFormat = value; }
        }
        public static string PrtTotalFormat
        {
            get { return _prtTotalFormat; }
            set { _prtTotalFormat = value; }
        }
        public static int PrtWinFontSize
        {
            get { return _prtWinFontSize; }
            set { _prtWinFontSize = value; }
        }
        /// <summary>
        /// Length settings with no summary; PayAmtLen below reads _payLen, so its name and field
        /// differ.
        /// </summary>
        public static int PrtLen
        {
            get { return _prtLen; }
            set { _prtLen = value; }
        }
        public static int ItemLen
        {
            get { return _itemLen; }
            set { _itemLen = value; }
        }
        public static int QtyLen
        {
            get { return _qtyLen; }
            set { _qtyLen = value; }
        }
        public static int PrcLen
        {
            get { return _prcLen; }
            set { _prcLen = value; }
        }
        public static int CntLen
        {
            get { return _cntLen; }
            set { _cntLen = value; }
        }
        public static int PayWayLen
        {
            get { return _payWayLen; }
            set { _payWayLen = value; }
        }
        public static int CoinLen
        {
            get { return _coinLen; }
            set { _coinLen = value; }
        }
        /// <summary>
        /// Reads _payLen; there is no _payAmtLen field.
        /// </summary>
        public static int PayAmtLen
        {
            get { return _payLen; }
            set { _payLen = value; }
        }
        public static int InfoLen
        {
            get { return _infoLen; }
            set { _infoLen = value; }
        }
        /// <summary>
        /// 是否打印储值卡号
        /// </summary>
        public static bool PrtSavCardNo
        {
            // Card switches; each reads its own field and starts false.
            get { return _prtSavCardNo; }
            set { _prtSavCardNo = value; }
        }
        /// <summary>
        /// 是否打印储值卡持有人
        /// </summary>
        public static bool PrtSavMan
        {
            get { return _prtSavMan; }
            set { _prtSavMan = value; }
        }
        /// <summary>
        /// 是否打印储值卡余额
        /// </summary>
        public static bool PrtSavRemainAmt
        {
            get { return _prtSavRemainAmt; }
            set { _prtSavRemainAmt = value; }
        }
        /// <summary>
        /// 是否打印会员卡号
        /// </summary>
        public static bool PrtVipNo
        {
            // Member switches; each reads its own field and starts false.
            get { return _prtVipNo; }
            set { _prtVipNo = value; }
        }
        /// <summary>
        /// 是否显示会员卡号前6位和后4位信息
        /// </summary>
        public static bool IsVipNoVisible
        {
            // Reads _isVipNoVisible, declared further down with the default true, unlike most
            // flags here.
            get { return _isVipNoVisible; }
            set { _isVipNoVisible = value; }
        }
        /// <summary>
        /// 是否打印会员持有人
        /// </summary>
        public static bool PrtVipName
        {
            get { return _prtVipName; }
            set { _prtVipName = value; }
        }
        /// <summary>
        /// 是否打印会员消费次数
        /// </summary>
        public static bool PrtVipUseNum
        {
            get { return _prtVipUseNum; }
            set { _prtVipUseNum = value; }
        }
        /// <summary>
        /// 是否打印会员有效期限
        /// </summary>
        public static bool PrtVipValiadDate
        {
            get { return _prtVipValiadDate; }
            set { _prtVipValiadDate = value; }
        }
        /// <summary>
        /// 是否打印会员住址
        /// </summary>
        public static bool PrtVipAddress
        {
            get { return _prtVipAddress; }
            set { _prtVipAddress = value; }
        }

        /// <summary>
        /// 是否打印会员电话
        /// </summary>
        public static bool PrtVipTel
        {
            get { return _prtVipTel; }
            set { _prtVipTel = value; }
        }

        /// <summary>
        /// 是否打印会员其他信息
        /// </summary>
        public static bool PrtVipMemo
        {
            get { return _prtVipMemo; }
            set { _prtVipMemo = value; }
        }

        /// <summary>
        /// 是否打印本次消费积分
        /// </summary>
        public static bool PrtVipConsumePoints
        {
            get { return _prtVipConsumePoints; }
            set { _prtVipConsumePoints = value; }
        }

        /// <summary>
        /// 是否打印账户剩余积分
        /// </summary>
        public static bool PrtVipCurPoints
        {
            get { return _prtVipCurPoints; }
            set { _prtVipCurPoints = value; }
        }
        /// <summary>
        /// 是否打印会员所属门店
        /// </summary>
        public static bool PrtVipSavBranchName
        {
            // Reads _prtSavBranchName; the names differ, so search for both when tracing it.
            get { return _prtSavBranchName; }
            set { _prtSavBranchName = value; }
        }
        /// <summary>
        /// 是否启用半公斤的打印格式
        /// </summary>
        public static bool PrintByHalfKG
        {
            // Reads _printByHalfKG, declared just below with the default false.
            get { return _printByHalfKG; }
            set { _printByHalfKG = value; }

        }
        /// <summary>
        /// Declared after the properties that read them; C# runs static field initializers in text
        /// order before the class is first used, so both values are in place before any read.
        /// </summary>
        private static bool _isVipNoVisible = true;
        private static bool _printByHalfKG = false;
        /// <summary>
        /// 信息对外接口
        /// </summary>
        /// 
        private static string _print_vipno_vsb;
        /// <summary>
        /// A string setting separate from the bool IsVipNoVisible; neither is derived from the
        /// other here.
        /// </summary>
        public static string print_vipno_vsb
        {
            get { return _print_vipno_vsb; }
            set { _print_vipno_vsb = value; }
        }
        /// <summary>
        /// 标识是谁调用打印小票，如收银、远期提货、客户资料审核
        /// </summary>
        public static string WhoCallPrint { get; set; }
        /// <summary>
        /// 改价序号控制是否打印大字体
        /// </summary>
        public static bool RankNoPrtBigSize { get; set; }
        //Begin 是否打印小二维码
        private static bool _IsOpenQRcode = false;
        /// <summary>
        /// Default false; the QR values Flow_no and Sale_Amount below are plain strings stored as
        /// given, with no formatting of the number or amount.
        /// </summary>
        public static bool IsOpenQRcode
        {
            get { return _IsOpenQRcode; }
            set { _IsOpenQRcode = value; }
        }
        public static String Flow_no { get; set; }//二维码流水号
        /// <summary>
        /// Stored as text, so an amount keeps whatever format the caller produced.
        /// </summary>
        public static String Sale_Amount { get; set; }//二维码总金额
        //End 是否打印小二维码
        private static bool _isPrnFlownoBarcode = false;
        /// <summary>
        /// 是否打印流水号条码，目前仅在客户资料审核小票中使用
        /// </summary>
        public static bool IsPrnFlownoBarcode
        {
            // Default false from the field just above.
            get { return _isPrnFlownoBarcode; }
            set { _isPrnFlownoBarcode = value; }
        }
        /// <summary>
        /// Separate from PosPrint.isHzPrinter, which OpenPrinter sets from printer_hz; changing one
        /// leaves the other as it was.
        /// </summary>
        private static bool _isHzPrint = false;
        /// <summary>
        /// 是否汉字。BOS系统会自动后期打印时判断，工作站不能自动判断，大约由现场指定。
        /// </summary>
        public static bool IsHzPrint
        {
            get { return _isHzPrint; }
            set { _isHzPrint = value; }
        }
        private static bool _rePrtVipInfo=false;
        /// <summary>
        /// No summary; backed by _rePrtVipInfo, default false.
        /// </summary>
        public static bool RePrtVipInfo
        {
            get { return _rePrtVipInfo; }
            set { _rePrtVipInfo = value; }
        }
        /// <summary>
        /// 是否在零售/退货小票上打印账户剩余储值金额
        /// </summary>
        public static bool PrtOctRemainAmt
        {
            // Reads _prOctRemainAmt, a switch separate from PrtSavRemainAmt.
            get { return _prOctRemainAmt; }
            set { _prOctRemainAmt = value; }
        }
        /// <summary>
        /// 是否打印电子发票
        /// </summary>
        public static bool PrintEInvoice { get; set; }
        /// <summary>
        /// 打印电子发票的文字
        /// </summary>
        public static string PrintBillText { get; set; }
        /// <summary>
        /// 电子发票二维码路径
        /// </summary>
        public static string EInvoiceCodePath { get; set; }
        /// <summary>
        /// 电子发票二维码Url地址
        /// </summary>
        public static string EInvoiceCodeUrl { get; set; }
    }
    #endregion
}
