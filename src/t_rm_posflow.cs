/*
 * Plain serializable entity whose properties are backed by private fields with no validation.
 * Unlike the payment and sale flow entities it has no base class and no Clone. Six flag strings
 * start as "0", oper_date starts at the construction time, and every other string starts as null.
 */
using System;

namespace PubVIP
{
    /// <summary>
    /// 表sep4.t_rm_posflow 的实体类
    /// </summary>
    [Serializable]
    public class t_rm_posflow
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public t_rm_posflow()
        { }


        #region  字段属性
        /// <summary>
        /// 公司编号
        /// </summary>
        private decimal _com_no;
        /// <summary>
        /// Non-nullable decimal, so an unset company number reads as 0.
        /// </summary>
        public decimal com_no
        {
            get { return _com_no; }
            set { _com_no = value; }
        }

        /// <summary>
        /// pos机号
        /// </summary>
        private string _pos_no;
        /// <summary>
        /// pos_no, flow_no, branch_no and the other strings without an initializer start as null,
        /// so callers have to check before calling string methods on them.
        /// </summary>
        public string pos_no
        {
            get { return _pos_no; }
            set { _pos_no = value; }
        }

        /// <summary>
        /// 小票号
        /// </summary>
        private string _flow_no;
        public string flow_no
        {
            get { return _flow_no; }
            set { _flow_no = value; }
        }

        /// <summary>
        /// 门店
        /// </summary>
        private string _branch_no;
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        /// <summary>
        /// 操作工号
        /// </summary>
        private string _oper_id;
        public string oper_id
        {
            get { return _oper_id; }
            set { _oper_id = value; }
        }

        /// <summary>
        /// 会员号
        /// </summary>
        private string _vip_no;
        public string vip_no
        {
            get { return _vip_no; }
            set { _vip_no = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        private DateTime _oper_date = DateTime.Now;
        /// <summary>
        /// Set from DateTime.Now when the instance is constructed, so a new object already carries
        /// its local creation time; assign it explicitly when a different time is needed.
        /// </summary>
        public DateTime oper_date
        {
            get { return _oper_date; }
            set { _oper_date = value; }
        }

        /// <summary>
        /// 异地标志
        /// </summary>
        private string _remote_flag = "0";
        /// <summary>
        /// Starts as "0"; remote_flag, com_flag, paysum_flag, exchange_flag, scs_flag and
        /// points_flag all share this default and accept any string.
        /// </summary>
        public string remote_flag
        {
            get { return _remote_flag; }
            set { _remote_flag = value; }
        }

        /// <summary>
        /// 班次号
        /// </summary>	
        private string _shift_no;
        public string shift_no
        {
            get { return _shift_no; }
            set { _shift_no = value; }
        }

        /// <summary>
        /// 券核销标志
        /// </summary>
        private string _com_flag = "0";
        public string com_flag
        {
            get { return _com_flag; }
            set { _com_flag = value; }
        }

        /// <summary>
        /// 收银机ID
        /// </summary>
        private string _posid;
        public string posid
        {
            get { return _posid; }
            set { _posid = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime? _uptime;
        /// <summary>
        /// Nullable, so it stays null rather than DateTime.MinValue until assigned.
        /// </summary>
        public DateTime? uptime
        {
            get { return _uptime; }
            set { _uptime = value; }
        }

        /// <summary>
        /// 传票号
        /// </summary>
        private string _voucher_no;
        public string voucher_no
        {
            get { return _voucher_no; }
            set { _voucher_no = value; }
        }

        /// <summary>
        /// 流水账号
        /// </summary>
        private string _flowno_rand;
        /// <summary>
        /// flowno_rand starts null here, as does the auto-property of the same name on the payment
        /// flow entity.
        /// </summary>
        public string flowno_rand
        {
            get { return _flowno_rand; }
            set { _flowno_rand = value; }
        }

        /// <summary>
        /// 支付合计
        /// </summary>
        private string _paysum_flag = "0";
        public string paysum_flag
        {
            get { return _paysum_flag; }
            set { _paysum_flag = value; }
        }

        /// <summary>
        /// 兑换券
        /// </summary>
        private string _exchange_flag = "0";
        public string exchange_flag
        {
            get { return _exchange_flag; }
            set { _exchange_flag = value; }
        }

        /// <summary>
        /// 款组编号
        /// </summary>
        private string _kz_no;
        /// <summary>
        /// kz_no has no default and, like the other null-start strings, is stored exactly as given.
        /// </summary>
        public string kz_no
        {
            get { return _kz_no; }
            set { _kz_no = value; }
        }

        /// <summary>
        /// 电子秤
        /// </summary>
        private string _scs_flag = "0";
        public string scs_flag
        {
            get { return _scs_flag; }
            set { _scs_flag = value; }
        }

        /// <summary>
        /// 积分
        /// </summary>
        private string _points_flag = "0";
        public string points_flag
        {
            get { return _points_flag; }
            set { _points_flag = value; }
        }

        #endregion
    }
}
