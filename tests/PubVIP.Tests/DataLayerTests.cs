/*
 * Each fact builds a fresh SQLite store and INI file in its own temp folder through
 * SqliteDal.CreatePubDb, then drives GLocalDBBll against that store. Rows are inserted with plain
 * SQL, so the asserts check what the queries compute from known data. xUnit makes a new instance
 * for every fact, so the constructor and Dispose bracket each fact and no store is shared. The
 * SISString, ListParams, GFunc and request-validation facts need no store. Facts that change
 * process-wide state (SpContext, LockFunc, GVip) save the old values and restore them in finally,
 * so later facts see them unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace PubVIP.Tests
{
    // The data layer's rules that run without a server: the till's local SQLite store (offline mode)
    // through SqliteDal and GLocalDBBll, SISString's conversions, GFunc's own encodings, and the
    // validation attributes on the host's request classes.
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// The random N-format Guid keeps each fact's folder apart from every other fact's and from
        /// earlier runs.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "pubvip-" + Guid.NewGuid().ToString("N"));
        readonly string _ini;
        readonly SqliteHelper _help = new SqliteHelper();
        readonly GLocalDBBll _local;

        public DataLayerTests()
        {
            Directory.CreateDirectory(_dir);
            _ini = Path.Combine(_dir, "PubVip.INI");
            _help.LocalDbPath = Path.Combine(_dir, "PubVIPData.db");
            // The connection string is built from LocalDbPath, so the helper opens the same file
            // the DAL creates.
            _help.ConnString = string.Format("Data Source={0};Emulator=True;Encoding=UTF8;", _help.LocalDbPath);
            // CreatePubDb both creates the tables and records the upgrade version in the INI.
            // GLocalDBBll is made only afterwards, so it always sees a finished store.
            new SqliteDal(_help).CreatePubDb(_ini);
            _local = new GLocalDBBll(_help);
        }

        public void Dispose()
        {
            // The recursive delete removes the database and the INI together after each fact.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void NewStoreIsUpgradedOnceAndRebuildingItKeepsItsRows()
        {
            // "NONE" is the default returned when the key is absent, so inequality proves the
            // version was written.
            Assert.NotEqual("NONE", GFunc.SIIniFile.GetLocalSysParam("VipVersion", "VipUpDateVersion", "NONE", _ini));
            // sale_amt comes only from the upgrade step, so the insert shows it ran
            Assert.Equal(1, _local.Insert(new t_zt_vip_acc_flow { vip_no = "V1", branch_no = "001", oper_type = "1", acc_num = 10, sale_amt = 100, oper_date = DateTime.Now }));
            // A second CreatePubDb over an existing store must keep t_zt_vip_acc_flow and its
            // data: the row inserted above still counts 1.
            new SqliteDal(_help).CreatePubDb(_ini);
            Assert.Equal(1, SISString.TryInt(_help.GetSingle("select count(*) from t_zt_vip_acc_flow")));
        }

        [Fact]
        public void OfflineSettingsAreReadTrimmedAndAMissingOneIsEmpty()
        {
            _help.ExecuteSql("insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('VIPTYPE','vip_birthday',' 1 ')");
            // The stored value ' 1 ' comes back trimmed as "1". A key with no row gives "" rather
            // than null.
            Assert.Equal("1", _local.GetSysParm("VIPTYPE", "vip_birthday"));
            Assert.Equal("", _local.GetSysParm("VIPTYPE", "vip_none"));

            // GFunc.GetSysValue reads through the shared context, so the context's parameters and
            // helper are pointed at the local store in offline mode. They are put back in finally.
            SpContext ctx = SpContext.GetMcContext();
            GParm oldParm = ctx.Gparam;
            SqliteHelper oldHelp = ctx.sqliteHelp;
            try
            {
                // IsConnectServer false sends the lookup to the local SQLite store.
                ctx.Gparam = new GParm { IsConnectServer = false };
                ctx.sqliteHelp = _help;
                Assert.Equal("1", GFunc.GetSysValue("VIPTYPE", "vip_birthday"));
            }
            finally
            {
                ctx.Gparam = oldParm;
                ctx.sqliteHelp = oldHelp;
            }
        }

        [Fact]
        public void SalePointsAddUpOverVisitsAndTheMemberSeesTheSumOfAllBranches()
        {
            _help.ExecuteSql("insert into t_zt_vip_info(vip_no,type_no,status) values('V1','01','0')");
            _help.ExecuteSql("insert into t_zt_vip_acc_sum(vip_no,branch_no) values('V1','001')");
            // Two visits to branch 001 add points 10 then 5 and amounts 100 then 50. Expected
            // after: sum_salenum 15, sale_qty 2 (one per Update call), sale_sumamt 150.
            _local.Update("V1", "001", 10m, 100m);
            _local.Update("V1", "001", 5m, 50m);
            // A second branch row holding 7 points, added straight in SQL, is what the member
            // total must also pick up.
            _help.ExecuteSql("insert into t_zt_vip_acc_sum(vip_no,branch_no,sum_surplusnum) values('V1','002',7)");

            DataRow row = _help.GetData("select sum_salenum,sale_qty,sale_sumamt from t_zt_vip_acc_sum where vip_no='V1' and branch_no='001'").Rows[0];
            Assert.Equal(15m, SISString.TryDec(row["sum_salenum"]));
            Assert.Equal(2m, SISString.TryDec(row["sale_qty"]));
            Assert.Equal(150m, SISString.TryDec(row["sale_sumamt"]));

            LockFunc.delegateFunc oldDecrypt = LockFunc.delegateDecryptPhone;
            // The identity delegate lets GetVipInfoMod build the member without real phone
            // decryption. The previous delegate is restored in finally.
            LockFunc.delegateDecryptPhone = s => s;
            try
            {
                // 22 is 15 from branch 001 plus 7 from branch 002.
                Assert.Equal(22m, _local.GetVipInfoMod("V1").acc_integral);
            }
            finally
            {
                LockFunc.delegateDecryptPhone = oldDecrypt;
            }
        }

        [Fact]
        public void PointRuleForAnAmountIsTheHighestTierBelowIt()
        {
            _help.ExecuteSql(@"insert into t_zt_vip_jfset(vip_typeno,vip_jftype,vip_item_cls,low_amt,hight_amt,vip_amt,vip_num)
                               values('01','2','a',0,100,10,1),('01','2','b',100,500,10,2),('01','2','c',500,9999,10,3)");
            // For 300, the tiers starting at 0 and at 100 qualify and the one starting at 500 does
            // not. The rows come highest low_amt first, so row 0 is the 100–500 tier.
            DataTable dt = _local.GetVipSet("01", "2", 300m);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(100m, SISString.TryDec(dt.Rows[0]["low_amt"]));
        }

        [Fact]
        public void MemberPriceFollowsTheTypeAndEachLimitedSaleCountsDown()
        {
            _help.ExecuteSql("insert into t_zt_vip_type(type_no,type_name,sell_way,discount) values('01','金卡','B',0.9)");
            _help.ExecuteSql("insert into t_zt_vip_info(vip_no,type_no,status,limit_qty) values('V1','01','0',3)");
            // sellWay and discount come from type 01, the type set on member V1.
            POSVipDisPrice price = _local.GetPOSVipPrice("V1");
            Assert.Equal("B", price.sellWay);
            Assert.Equal(0.9m, price.discount);
            Assert.Equal("金卡", _local.GetVipTypeColumnData("type_name", "01"));

            // Each limited sale lowers limit_qty by one: 3 becomes 2, read back as text.
            _local.SetSaleLimit("V1");
            Assert.Equal("2", _local.GetVipInfoColumnData("limit_qty", "V1"));
        }

        [Fact]
        public void PlusSalesAddUpPerMonthAndItem()
        {
            var sale = new List<POSPlusVipSale>
            {
                new POSPlusVipSale { vipNo = "V1", itemNo = "I1", saleQty = 2, saleAmt = 20 },
                new POSPlusVipSale { vipNo = "V1", itemNo = "I2", saleQty = 1, saleAmt = 5 }
            };
            // The first save holds I1 at 20 and I2 at 5. The second repeats I1 only, so I1 totals
            // 40, all items total 45, and the year's quantity is 2 + 1 + 2 = 5.
            Assert.True(_local.POSSavePlusVipSale(sale));
            Assert.True(_local.POSSavePlusVipSale(sale.Take(1).ToList()));
            Assert.Equal(40m, _local.GetPlusVipMonthSale("V1", "sale_amt", "I1"));
            Assert.Equal(45m, _local.GetPlusVipMonthSale("V1", "sale_amt"));
            Assert.Equal(5m, _local.GetPlusVipYearSale("V1", "sale_qty"));
        }

        [Fact]
        public void SISStringTurnsEmptyAndMoneyTextIntoValues()
        {
            Assert.Equal("", SISString.TryStr(DBNull.Value));
            Assert.Equal("a b", SISString.TryStr("  a b "));
            // Currency signs are dropped and a decimal is cut to its whole part: "12.7" gives 12,
            // not 13.
            Assert.Equal(12, SISString.TryInt("￥12"));
            Assert.Equal(12, SISString.TryInt("12.7"));
            // Text that does not parse yields the supplied default.
            Assert.Equal(5, SISString.TryInt("a.b", 5));
            Assert.Equal(3.5m, SISString.TryDec("$3.50"));
            Assert.Equal(9m, SISString.TryDec("abc", 9m));
            var def = new DateTime(2020, 1, 2);
            // 1970-05-05 yields the default, while 2021-03-04 parses normally.
            Assert.Equal(def, SISString.TryDateTime("1970-05-05", def));
            Assert.Equal(new DateTime(2021, 3, 4), SISString.TryDateTime("2021-03-04", def));
            // 7 over 2 comes out as 4, not 3.
            Assert.Equal(4, SISString.DivRem(7, 2));
            // A full-width letter and the ideographic space map to their half-width forms.
            Assert.Equal('A', SISString.ToDBCChar('Ａ'));
            Assert.Equal(' ', SISString.ToDBCChar('\u3000'));
        }

        [Fact]
        public void EAN13CheckDigitIsAppendedOrRecomputed()
        {
            // Check digit trace: the odd places sum to 6+0+2+4+6+8 = 26 and the even places to
            // 9+1+3+5+7+9 = 34. Then 26 + 3 × 34 = 128, and 10 − 8 = 2. Twelve digits get the
            // check digit appended, and a wrong thirteenth digit (0 here) is replaced by it.
            Assert.Equal("6901234567892", SISString.MakePluEAN13("690123456789"));
            Assert.Equal("6901234567892", SISString.MakePluEAN13("6901234567890"));
            // Lengths other than 12 or 13 come back unchanged.
            Assert.Equal("12345", SISString.MakePluEAN13("12345"));
        }

        [Fact]
        public void WhereSentencePassesAnInListItemByItemAsParameters()
        {
            var list = new ListParams();
            list.Add("branch_no", ComparOperators.In, ParamDataType.String, "'0001','0002'");
            list.Add("vip_no", ComparOperators.Like, ParamDataType.String, "88%");
            // An In value is split at its commas, its quotes are stripped, and each item is bound
            // as its own numbered parameter. Like keeps a single parameter named after the column.
            Assert.Equal(" WHERE ( branch_no in ( @branch_no_0,@branch_no_1 ) And vip_no like @vip_no ) ", list.GetWhereSentence());
            // After the numbered items, the parameter list also carries the whole In text as one
            // entry, so it holds four values for three placeholders.
            Assert.Equal(new object[] { "0001", "0002", "'0001','0002'", "88%" }, list.SqlParms.Select(p => p.Value));
        }

        [Fact]
        public void GFuncEncodingsRoundTrip()
        {
            // Encrypt must change the text, and Decrypt must reverse it exactly.
            Assert.NotEqual("abc123", GFunc.Encrypt("abc123"));
            Assert.Equal("abc123", GFunc.Decrypt(GFunc.Encrypt("abc123")));
            string des = GFunc.DESEncrypt("会员8800", "key");
            Assert.Equal("会员8800", GFunc.DESDecrypt(des, "key"));
            // The same cipher text under a different key must not give back the original.
            Assert.NotEqual("会员8800", GFunc.DESDecrypt(des, "other"));
        }

        [Fact]
        public void PhoneNumbersAndCardAffixesAreChecked()
        {
            Assert.True(GFunc.CheckPhone("13812345678"));
            // A number starting 11 fails even with eleven digits, and a ten-digit number starting
            // 13 fails too.
            Assert.False(GFunc.CheckPhone("11812345678"));
            Assert.False(GFunc.CheckPhone("1381234567"));

            // VipNoPrefix and VipNoPostfix are statics shared by the whole process, so they are
            // saved here and restored in finally.
            string pre = GVip.VipNoPrefix, post = GVip.VipNoPostfix;
            try
            {
                GVip.VipNoPrefix = ";";
                GVip.VipNoPostfix = "?";
                // Both affixes are stripped when present, and a bare number passes through
                // unchanged.
                Assert.Equal("8800123", GFunc.ReplaceFix(";8800123?"));
                Assert.Equal("8800123", GFunc.ReplaceFix("8800123"));
            }
            finally
            {
                GVip.VipNoPrefix = pre;
                GVip.VipNoPostfix = post;
            }
        }

        [Fact]
        public void RechargeRequestReportsEachFailingFieldOnce()
        {
            // Three fields fail: an unknown payWay, an addAmt that is too large, and an empty
            // vipNo. branchNo, operId and stockNo pass.
            var req = new RechargeVipRequest { branchNo = "001", operId = "1001", payWay = "XXX", addAmt = 100000m, vipNo = "", stockNo = "01" };
            ValidateResultEntity result = req.Validate();
            Assert.False(result.IsValidateSuccess);
            // Sorting the field names makes the check independent of the order the rules run in.
            // The exact three-name array proves no field is reported twice.
            Assert.Equal(new[] { "addAmt", "payWay", "vipNo" }, result.ValidateMessage.Select(m => m.FieidName).OrderBy(n => n).ToArray());
            // The payWay message is compared word for word with the text its rule gives.
            Assert.Equal("付款方式不符合规定", result.ValidateMessage.Single(m => m.FieidName == "payWay").ErrorMessage);

            req.payWay = "RMB";
            req.addAmt = 100m;
            req.vipNo = "V1";
            // With RMB, 100 and a member number, every rule passes.
            Assert.True(req.Validate().IsValidateSuccess);
        }

        [Fact]
        public void MemberUpdateChecksPhoneSexAndLengths()
        {
            // An empty mobile is accepted; only a filled-in one is checked as a phone number.
            var req = new SelfPosUpdateVipInfoRequest { vip_no = "V1", type_no = "01", vip_sex = "男", mobile = "" };
            Assert.True(req.Validate().IsValidateSuccess);

            req.mobile = "12";
            req.vip_sex = "M";
            // 21 characters is over the name limit. Together with the two-digit mobile and the sex
            // "M" (where "男" passed), this gives three failing fields.
            req.vip_name = new string('a', 21);
            Assert.Equal(new[] { "mobile", "vip_name", "vip_sex" },
                req.Validate().ValidateMessage.Select(m => m.FieidName).OrderBy(n => n).ToArray());
        }
    }
}
