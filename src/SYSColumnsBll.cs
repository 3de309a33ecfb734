/*
 * Fetches the column titles of one grid for one operator and form by passing the three keys
 * unchanged to SYSColumnsDal.
 */
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 表格列设置业务类：交给 SYSColumnsDal
    /// </summary>
    internal class SYSColumnsBll
    {
        private SYSColumnsDal _columnsDal = new SYSColumnsDal();

        /// <summary>
        /// 获取表格的列标题
        /// </summary>
        internal DataTable SelectTableColumn(string oper_id, string frm_id, int table_id)
        {
            return _columnsDal.SelectTableColumn(oper_id, frm_id, table_id);
        }
    }
}
