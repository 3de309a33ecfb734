/*
 * Facts start the host with TestHost.Init, or restart it over an existing folder with InitAt, in
 * till mode (false) or server mode (true). They call PromManager entry points whose JSON comes
 * back through TestHost.Result. Till facts seed the local SQLite store with TillWithMember, then
 * check both the returned JSON and the rows the call left, read through the context's helper with
 * Count. Server facts run against a database with no members, so they check the not-found answers.
 * InitAt keeps the folder's local store, which lets the transfer facts move from till mode to
 * server mode with the till's offline rows still in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Xunit;

namespace PubVIP.Tests
{
    // Jobs 1 (Init), 11 (down/upload), 12 (member look-ups), 13 (points of a sale), 14 (PLUS totals) and
    // 19 (one-off upgrade, cloud domain). Till mode works on rows put into the local store; server mode
    // runs against the empty stand-in.
    public class JobsInitAndLookupTests
    {
        static SqliteHelper Local
        {
            // Read on every use, because each Init replaces the context's helper.
            get { return SpContext.GetMcContext().sqliteHelp; }
        }

        // A member V1 of type 01 (price rule B 0.9, member day 0.8, points x2 at "10 earns 1", card payments
        // earn nothing) with 30 points, on PLUS plan P1 (5% back on item I1, PLUS price 10).
        static PromManager TillWithMember()
        {
            PromManager m = TestHost.Init(false);
            // The mobile is stored as the encrypt delegate produces it, so lookups must decrypt it
            // back to 13800138000.
            string mobile = LockFunc.delegateEncryptPhone("13800138000");
            // Each statement runs on the store that Init(false) has just built, so the member
            // exists only locally.
            foreach (string sql in new[]
            {
                "insert into t_zt_vip_type(type_no,type_name,sell_way,discount,vipdate_discount,acc_flag,acc_rate) values('01','金卡','B',0.9,0.8,'1',2)",
                "insert into t_zt_vip_info(vip_no,type_no,status,vip_name,vip_mobile) values('V1','01','0','张三','" + mobile + "')",
                "insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_surplusnum) values('V1','0001',30)",
                @"insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('01','pos_consume_type','1'),('01','pos_byonly_limit','10'),
                  ('01','pos_byonly_limitnum','1'),('01','payway_integral','1'),('01','_paywayintegral_CRD','0'),('VIPTYPE','vip_tabcount','8')",
                "insert into t_zt_vip_plusinfo(flow_id,plus_planno,vip_no,start_date,end_date,limit_consume) values(1,'P1','V1','2000-01-01','2099-01-01',500)",
                "insert into t_zt_vip_plusflow(flow_id,vip_no,card_no,card_type,plus_no,start_date,end_date) values(1,'V1','V1','01','P1','2000-01-01','2099-01-01')",
                @"insert into t_zt_vip_plusplan(flow_id,plus_planno,plus_planname,sale_price,vip_type,valid_days,rebate_flag,rebate_rate,spec_flag,stop_flag)
                  values(1,'P1','Plan',99,'01',30,'3',0,'0','')",
                "insert into t_zt_vip_plusplan_rebateitem(flow_id,plus_planno,rebate_flag,rebate_no,rebate_rate) values(1,'P1','3','I1',0.05)",
                "insert into t_zt_vip_plus_iteminfo(sheet_no,item_no,branch_no,plus_price,start_date,end_date) values('S1','I1','0001',10,'2000-01-01','2099-01-01')"
            })
                Local.ExecuteSql(sql);
            return m;
        }

        static List<t_rm_saleflow> Sale(string sellWay = "A")
        {
            // One line: 10 of I1 at 10, totalling 100. Sell way "B" is used for a return.
            return new List<t_rm_saleflow> { new t_rm_saleflow { flow_no = "F1", branch_no = "0001", item_no = "I1", item_clsno = "01",
                sale_qnty = 10, sale_price = 10, source_price = 10, sale_money = 100, sell_way = sellWay } };
        }

        static List<t_rm_payflow> Pays()
        {
            // 60 in cash and 40 by card against a sale of 100, both for V1.
            return new List<t_rm_payflow>
            {
                new t_rm_payflow { vip_no = "V1", pay_way = "RMB", pay_amount = 60, convert_amt = 60, sale_amount = 100 },
                new t_rm_payflow { vip_no = "V1", pay_way = "CRD", pay_amount = 40, convert_amt = 40, sale_amount = 100 }
            };
        }

        static decimal Count(string sql)
        {
            // GetSingle's value goes through TryDec, so counts and sums compare as decimals.
            return SISString.TryDec(Local.GetSingle(sql));
        }

        [Fact]
        public void InitMakesTheTillStoreAndBuildsTheD3ReaderTheIniAndSettingsChoose()
        {
            string dir;
            // The out parameter gives the folder Init created, which holds the INI and the store.
            TestHost.Init(false, out dir);
            string ini = Path.Combine(dir, "PubVip.INI");
            Assert.True(File.Exists(Path.Combine(dir, "PubVIPData.db")));
            Assert.NotEqual("NONE", GFunc.SIIniFile.GetLocalSysParam("VipVersion", "VipUpDateVersion", "NONE", ini));
            // The settings choose no reader, so none is built.
            Assert.Null(GVip.CardReadWirter);   // no reader chosen yet
            // 6 is the tab count when there is no vip_tabcount row.
            Assert.Equal(6, SpContext.GetMcContext().Gparam.tabCount);

            // a store of an older version, busy with another writer: the missing column is not added, the version
            // stays unsaved, and the next start adds it
            Local.ExecuteSql("alter table t_zt_vip_info drop column vip_mobile");
            // The version is set back so the next start treats an upgrade as due.
            GFunc.SIIniFile.SetLocalSysParam("VipVersion", "VipUpDateVersion", "20200101", ini);
            using (var other = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(dir, "PubVIPData.db")))
            using (var busy = other.CreateCommand())
            {
                other.Open();
                // begin immediate takes the write lock from a second connection, so Init's column
                // change cannot run.
                busy.CommandText = "begin immediate";
                busy.ExecuteNonQuery();
                // This start must cope with the locked store without throwing.
                TestHost.InitAt(dir, false);
                busy.CommandText = "rollback";
                busy.ExecuteNonQuery();
            }
            // The version stays as it was set, because the upgrade did not finish.
            Assert.Equal("20200101", GFunc.SIIniFile.GetLocalSysParam("VipVersion", "VipUpDateVersion", "NONE", ini));
            TestHost.InitAt(dir, false);
            // The next start, with the store unlocked, adds vip_mobile back: one matching column.
            Assert.Equal(1m, Count("select count(1) from pragma_table_info('t_zt_vip_info') where name = 'vip_mobile'"));

            // pos_vip_card_type 1 together with the INI reader on COM1 makes Init build and open a
            // D3_M1. vip_tabcount 8 replaces the default 6.
            Local.ExecuteSql("insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('VIPTYPE','pos_vip_card_type','1'),('VIPTYPE','vip_tabcount','8')");
            GFunc.SIIniFile.SetLocalSysParam("vip", "vip_viptype", "德卡D3", ini);
            GFunc.SIIniFile.SetLocalSysParam("vip", "vip_com", "COM1", ini);
            try
            {
                TestHost.InitAt(dir, false);
                Assert.IsType<D3_M1>(GVip.CardReadWirter);
                Assert.True(SpContext.GetMcContext().Gparam.ICInitBool);
                Assert.Equal(8, SpContext.GetMcContext().Gparam.tabCount);
            }
            finally { GVip.CardReadWirter = null; }
        }

        [Fact]
        public void InitOnTheServerRunsTheUpgradeAndReadsEmptySettings()
        {
            string dir;
            TestHost.Init(true, out dir);
            GParm g = SpContext.GetMcContext().Gparam;
            Assert.True(g.IsConnectServer);
            // Yun_YesOrNo reads "0" and tabCount keeps its default 6, since the server settings
            // read empty.
            Assert.Equal("0", g.Yun_YesOrNo);
            Assert.Equal(6, g.tabCount);
            Assert.True(File.Exists(Path.Combine(dir, "PubVIPData.db")));
            Assert.Null(GVip.CardReadWirter);
        }

        [Fact]
        public void TransfersNeedTheServerAndTheUploadEmptiesTheTillsOfflineRecords()
        {
            PromManager till = TillWithMember();
            string dir = SpContext.GetMcContext().Gparam.AppDir;
            const string Offline = "必须在联网状态下才可使用该功能！";
            // Download and upload in till mode both return the offline message.
            Assert.Equal(Offline, TestHost.Result(till.PromDownVipInfo("{\"grantString\":\"11111\"}")).ErrorMessage);
            Assert.Equal(Offline, TestHost.Result(till.PromUpVipInfo("{\"grantString\":\"1\"}")).ErrorMessage);
            // These two till calls leave offline rows: a points flow from the sale, plus a rebate
            // flow and a PLUS sale row from the PLUS sum. The upload clears them later.
            Assert.Equal("1", TestHost.Result(till.PromPOSCountVipAcc(Sale(), Pays(), "V1")).ErrorCode);
            // 5% of 100 on I1 gives a rebate of 5.00.
            Assert.Equal("5.00", TestHost.Result(till.PromPOSPlusVipSaleSum(Sale(), "V1", "")).ErrorMessage);

            // Restarting in server mode over the same folder keeps the local store and its offline
            // rows.
            PromManager server = TestHost.InitAt(dir, true);
            // The download reports ErrorCode "1", and the local member row is still there
            // afterwards.
            Assert.Equal("1", TestHost.Result(server.PromDownVipInfo("{\"grantString\":\"11111\"}")).ErrorCode);
            Assert.Equal(1m, Count("select count(*) from t_zt_vip_info"));   // nothing on the server was deleted
            Assert.Equal(1m, Count("select count(*) from t_zt_vip_acc_flow"));
            // The upload clears the points and rebate flows and resets newsale_qty on the PLUS
            // sale rows to 0.
            Assert.Equal("1", TestHost.Result(server.PromUpVipInfo("{\"grantString\":\"1\"}")).ErrorCode);
            Assert.Equal(0m, Count("select count(*) from t_zt_vip_acc_flow"));
            Assert.Equal(0m, Count("select count(*) from t_zt_vip_savgiv_flow"));
            Assert.Equal(0m, Count("select count(*) from t_zt_vip_plusconsume where newsale_qty <> 0"));
        }

        [Fact]
        public void UploadGoesOnToTheSaleTotalsWhenTheTillCannotClearItsRebateRows()
        {
            PromManager till = TillWithMember();
            Assert.Equal("5.00", TestHost.Result(till.PromPOSPlusVipSaleSum(Sale(), "V1", "")).ErrorMessage);
            // The trigger aborts any delete from t_zt_vip_savgiv_flow with "locked", so the rebate
            // clear-out fails.
            Local.ExecuteSql("create trigger keep_rebates before delete on t_zt_vip_savgiv_flow begin select raise(abort, 'locked'); end");
            PromManager server = TestHost.InitAt(SpContext.GetMcContext().Gparam.AppDir, true);
            ResultClass r = null;
            // Upload with grant "0"; Run is used here only to collect the boxes the upload shows.
            List<string> texts = TestHost.Run<System.Windows.Forms.Form>(() => r = TestHost.Result(server.PromUpVipInfo("{\"grantString\":\"0\"}")));
            Assert.Equal("1", r.ErrorCode);
            // The single box carries the trigger's "locked" message, yet the call still ends with
            // ErrorCode "1".
            Assert.Contains("locked", Assert.Single(texts));
            Assert.Equal(1m, Count("select count(*) from t_zt_vip_savgiv_flow"));
            // The rebate row stays, but the PLUS sale totals were still reset, so the failed step
            // does not stop the next one.
            Assert.Equal(0m, Count("select count(*) from t_zt_vip_plusconsume where newsale_qty <> 0"));
        }

        [Fact]
        public void LookupsOnTheTillReadTheLocalStore()
        {
            PromManager m = TillWithMember();
            t_zt_vip_info info = JsonConvert.DeserializeObject<t_zt_vip_info>(TestHost.Result(m.PromPOSGetVipInfo("V1")).ErrorMessage);
            // The name, the decrypted mobile, 30 points, the PLUS flag and a PLUS limit of 500
            // taken from t_zt_vip_plusinfo.
            Assert.Equal(("张三", "13800138000", 30m, true, 500m), (info.vip_name, info.mobile, info.acc_integral, info.plusFlag, info.plusLimit_consume));
            POSVipDisPrice price = JsonConvert.DeserializeObject<POSVipDisPrice>(TestHost.Result(m.PromPOSVipPrice("V1")).ErrorMessage);
            Assert.Equal(("B", 0.9m), (price.sellWay, price.discount));
            // 0.8 is type 01's member-day discount.
            Assert.Equal(0.8m, m.PromPOSGetVipDayDis("V1"));
            Assert.Equal("8", m.ProPOSGetSystem("VIPTYPE", "vip_tabcount"));

            // An unknown member gives ErrorCode 101 for the info, "0" for the price and a day
            // discount of 0.
            Assert.Equal("101", TestHost.Result(m.PromPOSGetVipInfo("V9")).ErrorCode);
            Assert.Equal("0", TestHost.Result(m.PromPOSVipPrice("V9")).ErrorCode);
            Assert.Equal(0m, m.PromPOSGetVipDayDis("V9"));
            Assert.Equal("0", TestHost.Result(m.PromPOSGetVipType()).ErrorCode);   // types come from the server only
        }

        [Fact]
        public void LookupsOnTheServerFindNoMember()
        {
            PromManager m = TestHost.Init(true);
            Assert.Equal("101", TestHost.Result(m.PromPOSGetVipInfo("V1")).ErrorCode);
            // Server not-found answers: 101 for the info, a message for the price, 0 for the day
            // discount, a message for the types and "" for a setting.
            Assert.Equal("请输入正确的会员卡号，卡号不存在！", TestHost.Result(m.PromPOSVipPrice("V1")).ErrorMessage);
            Assert.Equal(0m, m.PromPOSGetVipDayDis("V1"));
            Assert.Equal("没有会员类别信息！", TestHost.Result(m.PromPOSGetVipType()).ErrorMessage);
            Assert.Equal("", m.ProPOSGetSystem("VIPTYPE", "vip_tabcount"));
        }

        [Fact]
        public void SalePointsOnTheTillLeaveOutPaymentsThatEarnNothing()
        {
            PromManager m = TillWithMember();
            // (100 sold - 40 paid by card) / 10 x 1 point x type rate 2
            t_zt_vip_acc_flow flow = JsonConvert.DeserializeObject<t_zt_vip_acc_flow>(TestHost.Result(m.PromPOSCountVipAcc(Sale(), Pays(), "V1")).ErrorMessage);
            Assert.Equal((12m, 30m, 42m, "2"), (flow.acc_num, flow.old_accnum, flow.new_accnum, flow.oper_type));
            // The 12 points are also added to the stored total.
            Assert.Equal(12m, Count("select sum_surplusnum - 30 from t_zt_vip_acc_sum where vip_no = 'V1'"));

            // ErrorCode "2" both for a card with no payment of its own and for an empty card
            // number.
            Assert.Equal("2", TestHost.Result(m.PromPOSCountVipAcc(Sale(), Pays(), "V9")).ErrorCode);   // no payment of this card
            Assert.Equal("2", TestHost.Result(m.PromPOSCountVipAcc(Sale(), Pays(), "")).ErrorCode);
        }

        [Fact]
        public void SalePointsOnTheTillGoIntoTheSaleBranchRowOnly()
        {
            PromManager m = TillWithMember();
            // A second branch row with 10 points for V1.
            Local.ExecuteSql("insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_surplusnum) values('V1','0002',10)");
            m.PromPOSCountVipAcc(Sale(), Pays(), "V1");
            // The sale was made in branch 0001, so only that row gets the 12 points; 0002 keeps
            // its 10.
            Assert.Equal(10m, Count("select sum_surplusnum from t_zt_vip_acc_sum where branch_no = '0002'"));
            // The member total is 42 + 10 = 52, taken over both branches.
            Assert.Equal(52m, JsonConvert.DeserializeObject<t_zt_vip_info>(TestHost.Result(m.PromPOSGetVipInfo("V1")).ErrorMessage).acc_integral);
        }

        [Fact]
        public void CategoryPointsOnTheTillTakeTheDeepestCategoryRule()
        {
            PromManager m = TillWithMember();
            // Type 4 counts points by item category, using t_zt_vip_jfset rows of vip_jftype 4.
            Local.ExecuteSql("update t_zt_vip_system set vip_sys_value = '4' where vip_typeno = '01' and vip_sys_id = 'pos_consume_type'");
            Local.ExecuteSql(@"insert into t_zt_vip_jfset(vip_typeno,vip_jftype,vip_item_cls,low_amt,hight_amt,vip_amt,vip_num)
                               values('01','4','01',0,0,10,1),('01','4','0102',0,0,10,3)");
            var sale = new List<t_rm_saleflow>
            {
                new t_rm_saleflow { flow_no = "F1", branch_no = "0001", item_no = "I2", item_clsno = "0105", sale_price = 5, source_price = 5, sale_money = 50, sell_way = "A" },
                new t_rm_saleflow { flow_no = "F1", branch_no = "0001", item_no = "I3", item_clsno = "010203", sale_price = 5, source_price = 5, sale_money = 50, sell_way = "A" }
            };
            var pays = new List<t_rm_payflow> { new t_rm_payflow { vip_no = "V1", pay_way = "RMB", pay_amount = 100, convert_amt = 100, sale_amount = 100 } };
            // 50 at "10 earns 1" under 01 and 50 at "10 earns 3" under 0102, times the type rate 2
            t_zt_vip_acc_flow flow = JsonConvert.DeserializeObject<t_zt_vip_acc_flow>(TestHost.Result(m.PromPOSCountVipAcc(sale, pays, "V1")).ErrorMessage);
            // 5 points for I2 plus 15 for I3 make 20, and the type rate doubles that to 40. Had I3
            // fallen under 01 as well, the result would have been (5 + 5) × 2 = 20.
            Assert.Equal(40m, flow.acc_num);
        }

        [Fact]
        public void SalePointsOnTheServerGiveNothingForAnUnknownMember()
        {
            PromManager m = TestHost.Init(true);
            t_zt_vip_acc_flow flow = JsonConvert.DeserializeObject<t_zt_vip_acc_flow>(TestHost.Result(m.PromPOSCountVipAcc(Sale(), Pays(), "V1")).ErrorMessage);
            // With no member found on the server, the points flow comes back with 0 points.
            Assert.Equal(0m, flow.acc_num);
        }

        [Fact]
        public void PlusSalesOnTheTillAddUpGiveTheRebateAndTakeItBackOnReturn()
        {
            PromManager m = TillWithMember();
            // One sale of 100 with 5% back on I1 gives a 5.00 rebate.
            Assert.Equal("5.00", TestHost.Result(m.PromPOSPlusVipSaleSum(Sale(), "V1", "")).ErrorMessage);
            // The same sale gives a month amount of 100.00 and a year quantity of 10.00 for I1.
            Assert.Equal("100.00", TestHost.Result(m.PromPOSGetPlusVipMonthSale("V1", "sale_amt")).ErrorMessage);
            Assert.Equal("10.00", TestHost.Result(m.PromPOSGetPlusVipYearSale("V1", "sale_qty", "I1")).ErrorMessage);
            // The PLUS price list holds I1 at 10.
            List<t_zt_vip_plus_iteminfo> items = JsonConvert.DeserializeObject<List<t_zt_vip_plus_iteminfo>>(TestHost.Result(m.PromPOSGetPlusVipSaleDis()).ErrorMessage);
            Assert.Equal(("I1", 10m), (items[0].item_no, items[0].plus_price));
            // The rebate row ends valid_days (30) after today.
            Assert.Equal(DateTime.Now.Date.AddDays(30), SISString.TryDateTime(Local.GetSingle("select end_date from t_zt_vip_savgiv_flow")).Value.Date);

            // A return of the same flow F1, with sell way B, takes the 5.00 rebate back as -5.00.
            Assert.Equal("-5.00", TestHost.Result(m.PromPOSPlusVipSaleSum(Sale("B"), "V1", "F1")).ErrorMessage);
            // V9 holds no PLUS contract.
            Assert.Equal("该会员未购买PLUS会员！", TestHost.Result(m.PromPOSPlusVipSaleSum(Sale(), "V9", "")).ErrorMessage);
        }

        [Fact]
        public void PlusSalesOnTheTillUnderAStoppedPlanAreCountedWithoutRebate()
        {
            PromManager m = TillWithMember();
            // stop_flag '1' stops plan P1.
            Local.ExecuteSql("update t_zt_vip_plusplan set stop_flag = '1'");
            ResultClass r = TestHost.Result(m.PromPOSPlusVipSaleSum(Sale(), "V1", ""));
            // The result is ErrorCode "1" with an empty message and no rebate row, yet the month
            // amount still counts the sale.
            Assert.Equal(("1", ""), (r.ErrorCode, r.ErrorMessage));
            Assert.Equal(0m, Count("select count(*) from t_zt_vip_savgiv_flow"));
            Assert.Equal("100.00", TestHost.Result(m.PromPOSGetPlusVipMonthSale("V1", "sale_amt")).ErrorMessage);
        }

        [Fact]
        public void PlusSalesOnTheServerFindNoPlusMember()
        {
            PromManager m = TestHost.Init(true);
            // On the server there is no PLUS member: the totals read 0.00 and the price list gives
            // ErrorCode "1".
            Assert.Equal("该会员未购买PLUS会员！", TestHost.Result(m.PromPOSPlusVipSaleSum(Sale(), "V1", "")).ErrorMessage);
            Assert.Equal("0.00", TestHost.Result(m.PromPOSGetPlusVipMonthSale("V1", "sale_amt")).ErrorMessage);
            Assert.Equal("0.00", TestHost.Result(m.PromPOSGetPlusVipYearSale("V1", "sale_amt")).ErrorMessage);
            Assert.Equal("1", TestHost.Result(m.PromPOSGetPlusVipSaleDis()).ErrorCode);
        }

        [Fact]
        public void OneOffUpgradeAndDomainLookUpRunOnTheServer()
        {
            PromManager m = TestHost.Init(true);
            // The one-off upgrade reports success on the server.
            Assert.True(m.InitVipPhoneAndAccSum());
            m.GetMerchantDomain();   // no cloud service set: logged, nothing thrown
        }
    }
}
