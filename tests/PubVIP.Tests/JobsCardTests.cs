using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace PubVIP.Tests
{
    // Jobs 3 and 4: the member card desk (POSVipCard) and the stored-value top-up (VipSavingAdd + EventActionDown),
    // in server mode against the empty SQL Server stand-in.
    public class JobsCardTests
    {
        private static readonly Type BoxType = typeof(MessageBox).Assembly.GetTypes().First(t => t.Name == "MessageBoxForm");

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Like TestHost.WhenShown, but message boxes are answered: OK/Yes where ok(text) holds (the reader's "put the card
        // on" prompt needs OK), else closed (Cancel); and each step is posted to the dialog's loop (a timer tick is not
        // re-entered while its handler runs, so a box opened by a step is handled by a later tick). Steps run one by one
        // while no box is open; after 15 s every form is closed. Dispose stops it.
        private sealed class Driver<T> : IDisposable where T : Form
        {
            public readonly List<string> Boxes = new List<string>();
            private readonly Timer timer = new Timer { Interval = 50 };

            public Driver(Func<string, bool> ok, params Action<T>[] steps)
            {
                int ticks = 0, next = 0;
                bool running = false;
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == BoxType);
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (box != null)
                    {
                        string text = (string)BoxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                        Boxes.Add(text);
                        Button yes = ok(text) ? box.Controls.OfType<Button>().FirstOrDefault() : null; // OK or Yes come first
                        if (yes != null) yes.PerformClick(); else box.Close();
                    }
                    else if (form != null && !running && next < steps.Length)
                    {
                        Action<T> step = steps[next++];
                        running = true;
                        form.BeginInvoke((Action)(() => { try { step(form); } finally { running = false; } }));
                    }
                    if (ticks > 300 || (next == steps.Length && !running && box == null && form == null))
                    {
                        Dispose();
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        // Clicks a toolbar item, as the operator does (the form's own buttons are hidden).
        private static void Click(Form form, string item)
        {
            Field<ToolStrip>(form, "tlTitle").Items[item].PerformClick();
        }

        // The empty database finds no member, so the top-up form is given the member a query would have shown (number
        // and Tag), then the amounts, and the top-up is clicked.
        private static Action<FrmVipSavingAdd> TopUp(decimal add, decimal pay, string payWay = "RMB")
        {
            return f =>
            {
                var vipNo = Field<TextBox>(f, "txtVipNo");
                vipNo.Text = "8800123";
                vipNo.Tag = "8800123";
                Field<NumericUpDown>(f, "nudAddAmt").Value = add;
                Field<NumericUpDown>(f, "nudPayAmt").Value = pay;
                Field<UCCombList>(f, "ucbPayWay").Id = payWay;
                Click(f, "tliAdd");
            };
        }

        // Server settings read empty against the stand-in, so the reader is set up here as Init (PromManager.InitICard)
        // sets it up for PubVip.INI [vip] vip_viptype=德卡D3, vip_com=COM1 and pos_sav_card_type=1, pos_sav_ictype=M1.
        private static string UseD3Reader(string cardNo)
        {
            string card = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".card");
            Environment.SetEnvironmentVariable("PUBVIP_CARD_FILE", card);
            GParm gparam = SpContext.GetMcContext().Gparam;
            gparam.VipSavCardType = "1";
            GVip.VipIcCardType = "M1";
            GVip.CardReadWirter = new D3_M1();
            GVip.CardReadWirter.Init("1", 115200, "");
            gparam.ICInitBool = true;
            if (cardNo != null) Assert.True(GVip.CardReadWirter.SetCardId(cardNo));
            return card;
        }

        private static void DropD3Reader(string card)
        {
            GVip.CardReadWirter = null;
            File.Delete(card);
            Environment.SetEnvironmentVariable("PUBVIP_CARD_FILE", null);
        }

        [Fact]
        public void CardDeskReadsTheCardFindsNoSuchMemberAndNeitherSavesNorWritesIt()
        {
            PromManager mgr = TestHost.Init(true);
            string card = UseD3Reader("8800123");
            try
            {
                string looked = null;
                using (var drive = new Driver<FrmVipCard>(text =>
                    {
                        if (text.StartsWith("输入会员卡号不存在")) // the number in the card box when the lookup answers
                            looked = Field<TextBox>(Application.OpenForms.OfType<FrmVipCard>().First(), "txtVipCardId").Text;
                        return text == Language.GetString("#0440");
                    },
                    f => Click(f, "tliReadIC"),
                    f => Click(f, "tliSave"),
                    f => { Field<TextBox>(f, "txtVipId").Text = "8800999"; Click(f, "tliSend"); },
                    f => Click(f, "tliClose")))
                {
                    ResultClass result = TestHost.Result(mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD"));
                    Assert.Equal("1", result.ErrorCode);
                    Assert.Equal(new[] { Language.GetString("#0440"), "输入会员卡号不存在！请重试！", "请先查询正确的会员卡号！",
                        "当前卡为非储值卡，不能写卡！" }, drive.Boxes);
                    Assert.Equal("8800123", looked);
                    Assert.Equal("8800123", GVip.CardReadWirter.GetCardId());
                }
            }
            finally { DropD3Reader(card); }
        }

        [Fact]
        public void BlankCardReadsAsNoCardAndStartsNoLookup()
        {
            PromManager mgr = TestHost.Init(true);
            string card = UseD3Reader(null);
            try
            {
                string typed = null;
                using (var drive = new Driver<FrmVipCard>(text => text == Language.GetString("#0440"),
                    f => Click(f, "tliReadIC"),
                    f => { typed = Field<TextBox>(f, "txtVipCardId").Text; Click(f, "tliClose"); }))
                {
                    mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD");
                    Assert.Equal(new[] { Language.GetString("#0440"), Language.GetString("#0110") }, drive.Boxes);
                    Assert.Equal("", typed);
                }
            }
            finally { DropD3Reader(card); }
        }

        [Fact]
        public void ScreensNeedTheServerAndTheOpenGrant()
        {
            PromManager till = TestHost.Init(false);
            foreach (string json in new[] { till.POSVipCard("{}", "QueryICD"), till.VipSavingAdd("{}") })
                Assert.Equal("必须在联网状态下才可使用该功能！", TestHost.Result(json).ErrorMessage);

            PromManager mgr = TestHost.Init(true);
            using (var drive = new Driver<FrmVipCard>(text => false))
            {
                Assert.Equal("1", TestHost.Result(mgr.POSVipCard("{\"grantString\":\"011\"}", "QueryICD")).ErrorCode);
                Assert.Equal(new[] { "您没有打开中台会员维护的权限！请于管理员联系！" }, drive.Boxes);
            }
            using (var drive = new Driver<FrmVipSavingAdd>(text => false))
            {
                Assert.Equal("1", TestHost.Result(mgr.VipSavingAdd("{\"grantString\":\"011\"}")).ErrorCode);
                Assert.Equal(new[] { "您没有打开中台会员充值的权限！请于管理员联系！" }, drive.Boxes);
            }
        }

        [Fact]
        public void TopUpFindsNoSuchMemberAndChargesNothing()
        {
            PromManager mgr = TestHost.Init(true);
            var events = new List<string>();
            mgr.EventActionDown += events.Add;
            using (var drive = new Driver<FrmVipSavingAdd>(text => false,
                f => { Field<TextBox>(f, "txtVipNoSel").Text = "8800123"; Click(f, "tliQuery"); },
                f => Click(f, "tliAdd"),
                f => Click(f, "tliClose")))
            {
                ResultClass result = TestHost.Result(mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}"));
                Assert.Equal("1", result.ErrorCode);
                Assert.Equal(new[] { "输入的会员卡号不存在！请重试！", "请先查询正确的会员卡号！" }, drive.Boxes);
                Assert.Empty(events);
            }
        }

        // The payment settings read empty against the stand-in, so they are set as Init (InitSys) would set them.
        [Fact]
        public void MobileTopUpIsRefusedUnpaidAndReportedToTheHostWhenPaid()
        {
            PromManager mgr = TestHost.Init(true);
            GParm gparam = SpContext.GetMcContext().Gparam;
            gparam.SPay_shopno = "S001";
            gparam.SPay_sisspayapi = "127.0.0.1";
            var events = new List<string>();
            mgr.EventActionDown += events.Add;
            try
            {
                using (var drive = new Driver<FrmVipSavingAdd>(text => false,
                    TopUp(100, 100, "SXP"),
                    f =>
                    {
                        SissPayCore.PayMain.TestAnswer = req => new SissPayCore.PayReturnToProduct
                        {
                            tradeflag = 1, total_amount = req.total_amount, out_trade_no = req.flow_no, trade_no = "T1",
                            mobile_pay_way = "WX", OrgTradeTime = ""
                        };
                        TopUp(100, 100, "SXP")(f);
                    },
                    f => Click(f, "tliClose")))
                {
                    ResultClass result = TestHost.Result(mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}"));
                    Assert.Equal("1", result.ErrorCode);
                    Assert.Equal(new[] { "取消付款!", "充值成功！" }, drive.Boxes);
                    ResponsePOSVipPayCharge paid = JsonConvert.DeserializeObject<ResponsePOSVipPayCharge>(Assert.Single(events));
                    Assert.Equal("8800123", paid.vipNo);
                    Assert.Equal(100m, paid.accAmt);
                    Assert.Equal("SWX", paid.payWay);
                }
            }
            finally { SissPayCore.PayMain.TestAnswer = null; }
        }

        [Fact]
        public void TopUpAmountsMustBePositiveAndOverpayingIsConfirmed()
        {
            PromManager mgr = TestHost.Init(true);
            var events = new List<string>();
            mgr.EventActionDown += events.Add;
            using (var drive = new Driver<FrmVipSavingAdd>(text => false,
                TopUp(0, 100), TopUp(100, 0), TopUp(100, 120), f => Click(f, "tliClose")))
            {
                mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}");
                Assert.Equal(new[] { "请输入正确的充值金额！", "请输入正确的支付金额！", "支付金额比充值金额大，请确认？" }, drive.Boxes);
                Assert.Empty(events);
            }
        }

        [Fact]
        public void TopUpOfTheCardReadWritesItsNewBalanceOnTheCard()
        {
            PromManager mgr = TestHost.Init(true);
            string card = UseD3Reader("8800123");
            try
            {
                using (var drive = new Driver<FrmVipSavingAdd>(text => text == Language.GetString("#0440"),
                    f => Click(f, "tliReadIC"), TopUp(100, 100), f => Click(f, "tliClose")))
                {
                    mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}");
                    Assert.Equal(new[] { Language.GetString("#0440"), "输入的会员卡号不存在！请重试！", Language.GetString("#0440"), "充值成功！" },
                        drive.Boxes);
                    Assert.Equal(100m, GVip.CardReadWirter.GetCardAmt());
                    Assert.Equal("8800123", GVip.CardReadWirter.GetCardId());
                }
            }
            finally { DropD3Reader(card); }
        }
    }
}
