/*
 * Holds one detail line of a points-offset gift on a VIP card. It records the item code it covers,
 * its category and amount, the operator and issuing branch, and the validity window, along with
 * the sale, plan, coupon and deposit flow numbers it is tied to. The class has no logic of its
 * own: each property reads and writes its backing field directly, so nothing is validated or
 * normalized on assignment. Clone gives a shallow copy, and because every field is a string,
 * number or nullable date, the copy can be edited without touching the original.
 */
using System;
namespace PubVIP
{
    /// <summary>
    ///t_zt_vip_plusgift:实体类(属性说明自动提取数据库字段的描述信息) 积分抵补项目明细
    /// </summary>
    [Serializable]
    public class t_zt_vip_plusgift : BaseEntity, ICloneable
    {
        #region Model
        /// <summary>
        /// One code field serves several code families; the prefix list on the giftNo property says
        /// which kinds of code it may hold, and nothing here checks that a value matches any of
        /// them.
        /// </summary>
        private string _giftNo;
        private string _giftType;
        /// <summary>
        /// Non-nullable decimal, so an amount that was never set reads as 0, not null.
        /// </summary>
        private decimal _giftMoney;
        private string _operID;
        /// <summary>
        /// beginDate and endDate are nullable; null leaves that bound unset, and nothing here
        /// checks that the begin date comes before the end date.
        /// </summary>
        private DateTime? _beginDate;
        private DateTime? _endDate;
        private string _sendBranch;
        private string _vipNo;
        private string _vmPlanNo;
        private string _saleFlowNo;
        private string _bagNo;
        private string _savFlowNo;
        private string _memo;
        private string _planType;
        private string _planGiftType;
        /// <summary>
        /// validDay is an int that starts at 0; it is kept separately from the begin and end dates
        /// and is not reconciled with them here.
        /// </summary>
        private int _validDay;
        /// <summary>
        /// 选购项目 DT-大类码  SL-部类编码  SK-柜台编码 MA-机构编码 FL-流水号
        /// </summary>
        public string giftNo
        {
            set { _giftNo = value; }
            get { return _giftNo; }
        }
        /// <summary>
        /// 类别 
        /// </summary>
        public string giftType
        {
            set { _giftType = value; }
            get { return _giftType; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal giftMoney
        {
            set { _giftMoney = value; }
            get { return _giftMoney; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string operID
        {
            set { _operID = value; }
            get { return _operID; }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? beginDate
        {
            set { _beginDate = value; }
            get { return _beginDate; }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? endDate
        {
            set { _endDate = value; }
            get { return _endDate; }
        }
        /// <summary>
        /// 发放机构
        /// </summary>
        public string sendBranch
        {
            set { _sendBranch = value; }
            get { return _sendBranch; }
        }
        /// <summary>
        /// VIP卡号
        /// </summary>
        public string vipNo
        {
            set { _vipNo = value; }
            get { return _vipNo; }
        }
        /// <summary>
        /// 促销方案编号
        /// </summary>
        public string vmPlanNo
        {
            set { _vmPlanNo = value; }
            get { return _vmPlanNo; }
        }
        /// <summary>
        /// 销售流水号
        /// </summary>
        public string saleFlowNo
        {
            set { _saleFlowNo = value; }
            get { return _saleFlowNo; }
        }
        /// <summary>
        /// 微型银行券号
        /// </summary>
        public string bagNo
        {
            set { _bagNo = value; }
            get { return _bagNo; }
        }
        /// <summary>
        /// 存取流水号
        /// </summary>
        public string savFlowNo
        {
            set { _savFlowNo = value; }
            get { return _savFlowNo; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// 方案类型
        /// </summary>
        public string planType
        {
            set { _planType = value; }
            get { return _planType; }
        }
        /// <summary>
        /// 方案赠送类型
        /// </summary>
        public string planGiftType
        {
            set { _planGiftType = value; }
            get { return _planGiftType; }
        }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int validDay
        {
            set { _validDay = value; }
            get { return _validDay; }
        }
        #endregion Model

        #region   ICloneable   成员

        /// <summary>
        /// 克隆业务实体类
        /// </summary>
        /// <returns>克隆后的业务实体类</returns>
        public object Clone()
        {
            // MemberwiseClone copies each field; strings are immutable and the rest are value
            // types, so the clone shares no mutable state with the original.
            return this.MemberwiseClone();
        }

        #endregion


    }
}
