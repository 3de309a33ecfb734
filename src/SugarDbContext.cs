/*
 * Wraps a SqlSugar client on DBHelper's SQL Server connection string; each instance builds its own
 * client that closes connections after each operation.
 */
using SqlSugar;

namespace PubVIP
{
    /// <summary>
    /// SqlSugar连接方法
    /// </summary>
    public class SugarDbContext
    {
        public SqlSugarClient Db;
        //初始化连接对象
        public SugarDbContext()
        {
            Db = new SqlSugarClient(
                new ConnectionConfig()
                {
                    ConnectionString = DBHelper.ConnString,
                    DbType = SqlSugar.DbType.SqlServer,
                    IsAutoCloseConnection = true
                });
            // The handler is empty, so executed SQL is not logged.
            Db.Aop.OnLogExecuting = (sql, pars) =>
            {
            };
        }
    }
}
