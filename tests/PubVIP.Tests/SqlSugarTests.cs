/*
 * Runs GVipInfoDal's queries against an empty server started for each test. It checks the paged
 * points report and the exact SQL of a member update.
 */
using System;
using System.Data;
using Xunit;

namespace PubVIP.Tests
{
    // GVipInfoDal's SqlSugar calls against the SQL Server stand-in (every table empty).
    public class SqlSugarTests
    {
        private static SqlServerStandIn.Server StartServer()
        {
            SqlServerStandIn.Server server = SqlServerStandIn.Server.Start(0);
            // The port follows the host after a comma, SQL Server's host,port form. Connect
            // Timeout is 5 seconds.
            DBHelper.ConnString = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=hq;User ID=sa;Password=x;Connect Timeout=5";
            // The caller disposes the returned server, which ends it after the test.
            return server;
        }

        [Fact]
        public void PointsFlowReportOfAnEmptyDatabaseIsAnEmptyPageWithTotalZero()
        {
            using (StartServer())
            {
                // Starting at -1 means the assert of 0 shows that the method really set total
                // through the ref.
                int total = -1;
                // The last seven days, "%" for each filter, page 1 with 20 rows per page.
                DataTable dt = new GVipInfoDal().GetVipAccDetailRpt(DateTime.Today.AddDays(-7), DateTime.Today, "%", "%", "%", "%", "%", 1, 20, ref total);
                Assert.Equal(0, dt.Rows.Count);
                Assert.Equal(0, total);
            }
        }

        [Fact]
        public void PosSaveVipInfoWritesOnlyTheListedColumnsOfThatCardAndIsFalseWhenNoRowChanged()
        {
            using (StartServer())
            {
                GVipInfoDal dal = new GVipInfoDal();
                string sql = null;
                // Captures the text of the last statement SqlSugar executes, for the comparison
                // below.
                dal.Db.Aop.OnLogExecuting = (s, p) => sql = s;
                // The table is empty, so no row matches V001 and the update reports false.
                Assert.False(dal.PosSaveVipInfo(new t_zt_vip_info_temp { vip_no = "V001", vip_name = "Li" }));
                // Only these eleven columns are set, and the card key vip_no is the first
                // parameter, @SugarP0, used in the WHERE clause.
                Assert.Equal("UPDATE [t_zt_vip_info] SET [type_no] = @SugarP1,[vip_add] = @SugarP2,[vip_mobile] = @SugarP3,[memo] = @SugarP4,"
                    + "[vip_sex] = @SugarP5,[vip_name] = @SugarP6,[vip_pwd] = @SugarP7,[birthday] = @SugarP8,[face_id] = @SugarP9,"
                    + "[ali_face_id] = @SugarP10,[end_date] = @SugarP11 WHERE [vip_no] = @SugarP0", sql);
            }
        }
    }
}
