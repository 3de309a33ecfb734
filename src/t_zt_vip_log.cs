/*
 * Holds one log entry for member work: who did it, where, which computer, when, and a description.
 * com_no is kept out of SqlSugar's mapping, so it exists only in memory.
 */
using System;
using SqlSugar;

namespace PubVIP
{
    /// <summary>
    /// t_zt_vip_log:会员工作日志
    /// </summary>
    [Serializable]
    public class t_zt_vip_log
    {
        /// <summary>
        /// Sets nothing; com_no starts at 0, oper_date at DateTime.MinValue, and the strings at
        /// null.
        /// </summary>
        public t_zt_vip_log()
        { }
        #region Model
        private decimal _com_no;
        private string _vip_no;
        private string _branch_no;
        private string _trans_no;
        private string _computer_name;
        private string _oper_id;
        private DateTime _oper_date;
        private string _description;
        private string _memo;
        /// <summary>
        /// IsIgnore keeps com_no out of SqlSugar inserts and query results, so a log row read back
        /// through SqlSugar always shows com_no as 0 unless code sets it afterwards.
        /// </summary>
        [SqlSugar.SugarColumn(IsIgnore = true)]
        public decimal com_no
        {
            set { _com_no = value; }
            get { return _com_no; }
        }
        /// <summary>
        /// 冗余
        /// </summary>
        public string vip_no
        {
            set { _vip_no = value; }
            get { return _vip_no; }
        }
        public string branch_no
        {
            set { _branch_no = value; }
            get { return _branch_no; }
        }
        /// <summary>
        /// 冗余
        /// </summary>
        public string trans_no
        {
            set { _trans_no = value; }
            get { return _trans_no; }
        }
        public string computer_name
        {
            set { _computer_name = value; }
            get { return _computer_name; }
        }
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
        /// Not nullable, so an entry saved without setting oper_date carries DateTime.MinValue.
        /// </summary>
        public DateTime oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string description
        {
            set { _description = value; }
            get { return _description; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        #endregion Model

    }
}
