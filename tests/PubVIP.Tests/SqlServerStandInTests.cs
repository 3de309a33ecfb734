using System.Data.SqlClient;
using System.Reflection;
using Xunit;

namespace PubVIP.Tests
{
    // Server mode against the SQL Server stand-in (stubs/SqlServerStandIn), started by each test on a free port.
    public class SqlServerStandInTests
    {
        // As the host does: ServerName "127.0.0.1,<port>" and no separate port.
        private static string ConnString(int port)
        {
            return DBHelper.GetConnString("127.0.0.1," + port, "", "hq", "sa", "pw", "PubVIP");
        }

        [Fact]
        public void DBHelperOpensReadsFillsRunsATransactionAndCallsAProcedure()
        {
            using (SqlServerStandIn.Server server = SqlServerStandIn.Server.Start(0))
            {
                DBHelper.ConnString = ConnString(server.Port);
                Assert.True(DBHelper.SetSqlConn());
                Assert.Null(DBHelper.GetSingle("select sys_var_value from t_sys_system where sys_var_id = @id", new SqlParameter("@id", "pubvip_lastExecTime")));
                Assert.Equal(0, DBHelper.GetData("select * from t_rm_vip_info").Rows.Count);

                SqlTransaction tran = DBHelper.BeginSQLTrans();
                Assert.Equal(0, DBHelper.ExecuteSql("update t_rm_vip_info set vip_name = @name where card_id = @id",
                    new[] { new SqlParameter("@name", "会员"), new SqlParameter("@id", "0001") }, tran));
                tran.Commit();

                string outValue = null;
                Assert.Equal(0, DBHelper.GetProSingle("pr_vip_test", ref outValue, new SqlParameter("@card_id", "0001")));
                DBHelper.CloseSqlConn();
            }
        }

        [Fact]
        public void TabExistsIsFalseOnTheEmptyServer()
        {
            using (SqlServerStandIn.Server server = SqlServerStandIn.Server.Start(0))
            {
                DBHelper.ConnString = ConnString(server.Port);
                Assert.True(DBHelper.SetSqlConn());
                Assert.False(DBHelper.TabExists("t_rm_vip_info"));
                DBHelper.CloseSqlConn();
            }
        }

        [Fact]
        public void CheckDbConnectTurnsToLocalModeWhenNoServerRuns()
        {
            int port;
            using (SqlServerStandIn.Server server = SqlServerStandIn.Server.Start(0)) port = server.Port;
            DBHelper.ConnString = ConnString(port);
            // no connection made yet in this process, as before the host's first SetSqlConn
            typeof(DBHelper).GetField("_conn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            SpContext.GetMcContext().Gparam = new GParm { IsConnectServer = true, ProductName = "PubVIP" };

            // the message box that tells of the switch is closed as soon as it shows
            bool relogin = false;
            TestHost.Run<FrmBase>(() => relogin = GConn.CheckDbConnect());

            Assert.True(relogin);
            Assert.False(SpContext.GetMcContext().Gparam.IsConnectServer);
        }
    }
}
