using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Xunit;
using Xunit.Abstractions;

namespace PubVIP.Tests
{
    public class JobsInitAndLookupTests
    {
        readonly W _o = new W();
        public JobsInitAndLookupTests(ITestOutputHelper o) { }
        class W { public void WriteLine(string s) { File.AppendAllText("/tmp/h1/out.txt", s + "\n"); } }

        void Run(bool server)
        {
            string dir;
            PromManager m = TestHost.Init(server, out dir);
            _o.WriteLine("mode server=" + server);
            _o.WriteLine("down " + m.PromDownVipInfo("{\"grantString\":\"11111\"}"));
            _o.WriteLine("up " + m.PromUpVipInfo("{\"grantString\":\"11\"}"));
            _o.WriteLine("info " + m.PromPOSGetVipInfo("V1"));
            _o.WriteLine("price " + m.PromPOSVipPrice("V1"));
            _o.WriteLine("daydis " + m.PromPOSGetVipDayDis("V1"));
            _o.WriteLine("type " + m.PromPOSGetVipType());
            _o.WriteLine("sys " + m.ProPOSGetSystem("VIPTYPE", "x"));
            var sale = new List<t_rm_saleflow> { new t_rm_saleflow { item_no = "I1", sale_qnty = 1, sale_money = 10, sale_price = 10, flow_no = "F1", item_clsno = "01" } };
            var pay = new List<t_rm_payflow> { new t_rm_payflow { vip_no = "V1", pay_amount = 10 } };
            _o.WriteLine("acc " + m.PromPOSCountVipAcc(sale, pay, "V1"));
            _o.WriteLine("plus " + m.PromPOSPlusVipSaleSum(sale, "V1", ""));
            _o.WriteLine("month " + m.PromPOSGetPlusVipMonthSale("V1", "sale_amt"));
            _o.WriteLine("year " + m.PromPOSGetPlusVipYearSale("V1", "sale_amt"));
            _o.WriteLine("dis " + m.PromPOSGetPlusVipSaleDis());
            _o.WriteLine("initphone " + m.InitVipPhoneAndAccSum());
            m.GetMerchantDomain();
            _o.WriteLine("log: " + string.Join("\n", Directory.GetFiles(dir, "*", SearchOption.AllDirectories)));
        }

        [Fact] public void ExploreServer() { Run(true); }
        [Fact] public void ExploreTill() { Run(false); }
    }
}
