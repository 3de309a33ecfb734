/*
 * Looks up the saved column layout for one grid: a single row from t_ztvip_sys_columns that
 * matches the operator, form and table number.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PubVIP
{
    public class SYSColumnsDal
    {

        /// <summary>
        /// 获取表格的列标题
        /// </summary>
        /// <param name="oper_id"></param>
        /// <param name="frm_id"></param>
        /// <param name="table_id"></param>
        /// <returns></returns>
        public DataTable SelectTableColumn(string oper_id, string frm_id, int table_id)
        {
            // top 1 with no ORDER BY means that, when several rows match, which one comes back
            // isn't fixed; no match gives an empty table.
            string strSql = @" select top 1 * from t_ztvip_sys_columns 
                               where frm_id = @frm_id and oper_id=@oper_id and table_id = @table_id ";
            return DBHelper.GetData(strSql, new SqlParameter[] {
                         new SqlParameter("@oper_id",oper_id),
                         new SqlParameter("@frm_id",frm_id),
                         new SqlParameter("@table_id",table_id)
        });
        }
    }
}
