/*
 * Each fact starts the host through TestHost.Init, opens one screen through a PromManager call
 * inside Run, and drives it the way an operator would: typing into named private controls and
 * clicking toolbar items. Run hands back the text of each message box in the order shown, so most
 * asserts compare that list. The card reader is a D3_M1 that UseD3Reader puts into the static GVip
 * and DropD3Reader removes in finally. Cloud facts wrap the screen in TestHost.Cloud, which
 * answers the listed paths and records the paths and bodies requested. Top-ups reach the host only
 * through EventActionDown, whose strings the facts collect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;
using static PubVIP.Tests.TestHost;

namespace PubVIP.Tests
{
    // Jobs 3 and 4: the member card desk (POSVipCard) and the stored-value top-up (VipSavingAdd + EventActionDown),
    // in server mode against the empty SQL Server stand-in, and in cloud mode against a member service that the test starts.
    public class JobsCardTests
    {
        // The reader's "put the card on" prompt is answered OK; every other box is closed (Cancel).
        private static DialogResult PutCardOn(string text)
        {
            // Comparing against Language.GetString keeps the match working whatever text #0440
            // holds. DialogResult.None answers every other box.
            return text == Language.GetString("#0440") ? DialogResult.OK : DialogResult.None;
        }

        // Clicks a toolbar item, as the operator does (the form's own buttons are hidden).
        private static void Click(Form form, string item)
        {
            // Items are looked up by name on the form's private tlTitle strip.
            Member<ToolStrip>(form, "tlTitle").Items[item].PerformClick();
        }

        // The empty database finds no member, so the top-up form is given the member a query would have shown (number
        // and Tag), then the amounts, and the top-up is clicked.
        private static void TopUp(FrmVipSavingAdd f, decimal add, decimal pay, string payWay = "RMB")
        {
            var vipNo = Member<TextBox>(f, "txtVipNo");
            vipNo.Text = "8800123";
            vipNo.Tag = "8800123";
            Member<NumericUpDown>(f, "nudAddAmt").Value = add;
            Member<NumericUpDown>(f, "nudPayAmt").Value = pay;
            // The pay way is set through the list control's Id, and is "RMB" unless a fact asks
            // for another.
            Member<UCCombList>(f, "ucbPayWay").Id = payWay;
            Click(f, "tliAdd");
        }

        // Server settings read empty against the stand-in, so the reader is set up here as Init (PromManager.InitICard)
        // sets it up for PubVip.INI [vip] vip_viptype=德卡D3, vip_com=COM1 and pos_sav_card_type=1, pos_sav_ictype=M1.
        private static string UseD3Reader(string cardNo)
        {
            // A new temp file for each fact, with its path passed through PUBVIP_CARD_FILE, keeps
            // one fact's card contents from reaching another. DropD3Reader deletes the file and
            // clears the variable.
            string card = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".card");
            Environment.SetEnvironmentVariable("PUBVIP_CARD_FILE", card);
            GParm gparam = SpContext.GetMcContext().Gparam;
            // VipSavCardType "1" and VipIcCardType "M1" match what the INI settings named above
            // make Init choose.
            gparam.VipSavCardType = "1";
            GVip.VipIcCardType = "M1";
            GVip.CardReadWirter = new D3_M1();
            GVip.CardReadWirter.Init("1", 115200, "");
            // ICInitBool is set by hand, as Init sets it once it has built a reader.
            gparam.ICInitBool = true;
            // A null cardNo leaves the card blank. Otherwise the number is written first, and that
            // write must succeed.
            if (cardNo != null) Assert.True(GVip.CardReadWirter.SetCardId(cardNo));
            return card;
        }

        private static void DropD3Reader(string card)
        {
            // Clearing the static reader keeps later facts from finding this one.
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
                ResultClass result = null;
                // Grant "111" sets all three flags. ErrorCode is read from the JSON that
                // POSVipCard returns once the form has closed.
                List<string> boxes = Run<FrmVipCard>(() => result = Result(mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD")), f =>
                {
                    // Reading: the prompt is answered OK, 8800123 is read into the card box, and
                    // the lookup finds no member.
                    Click(f, "tliReadIC");
                    // Saving without a found member gives the box asking for a query first.
                    Click(f, "tliSave");
                    Member<TextBox>(f, "txtVipId").Text = "8800999";
                    // Writing for 8800999 gives the non-stored-value refusal, so the card keeps
                    // 8800123.
                    Click(f, "tliSend");
                    Click(f, "tliClose");
                }, text =>
                {
                    // The form is found through Application.OpenForms because the callback
                    // receives only the box text.
                    if (text.StartsWith("输入会员卡号不存在")) // the number in the card box when the lookup answers
                        looked = Member<TextBox>(Application.OpenForms.OfType<FrmVipCard>().First(), "txtVipCardId").Text;
                    return PutCardOn(text);
                });
                Assert.Equal("1", result.ErrorCode);
                // Four boxes appear in this order: prompt, not found, query first, refused write.
                // A second prompt would have meant a write was attempted.
                Assert.Equal(new[] { Language.GetString("#0440"), "输入会员卡号不存在！请重试！", "请先查询正确的会员卡号！",
                    "当前卡为非储值卡，不能写卡！" }, boxes);
                Assert.Equal("8800123", looked);
                // The card still holds the number it started with, so nothing was written to it.
                Assert.Equal("8800123", GVip.CardReadWirter.GetCardId());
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
                List<string> boxes = Run<FrmVipCard>(() => mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD"), f =>
                {
                    Click(f, "tliReadIC");
                    // The card box is read right after the read click, before closing, to show
                    // that a blank card puts nothing into it.
                    typed = Member<TextBox>(f, "txtVipCardId").Text;
                    Click(f, "tliClose");
                }, PutCardOn);
                // Only the prompt and the #0110 box appear. The absence of a not-found box shows
                // that no lookup started.
                Assert.Equal(new[] { Language.GetString("#0440"), Language.GetString("#0110") }, boxes);
                Assert.Equal("", typed);
            }
            finally { DropD3Reader(card); }
        }

        // Cloud mode: the desk saves blood type and salary level under the codes it read them by, and refuses to
        // write a card for a member number the service does not know.
        [Fact]
        public void CardDeskInCloudModeSavesWhatItReadAndRefusesAnUnknownMembersCard()
        {
            PromManager mgr = TestHost.Init(true);
            var bodies = new List<string>();
            List<string> boxes;
            // This Cloud answers a found member V1 at level 01 and a level list that contains 01.
            // Request bodies are kept so the save can be inspected.
            using (TestHost.Cloud(new Dictionary<string, string>
            {
                ["/member/account/get"] = "{\"returnCode\":1000,\"dataInfo\":{\"cardNo\":\"V1\",\"cardFaceNo\":\"F1\",\"status\":1,\"levelNo\":\"01\"," +
                    "\"endDate\":\"4102444800000\",\"memberInfo\":{\"memberName\":\"Li\",\"bloodType\":\"1\",\"salaryLevel\":\"3\"}}}",
                ["/member/level/list"] = "{\"returnCode\":1000,\"dataInfo\":[{\"levelNo\":\"01\"}]}"
            }, new List<string>(), bodies))
                boxes = Run<FrmVipCard>(() => mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD"), f =>
                {
                    Member<TextBox>(f, "txtVipCardId").Text = "V1";
                    // The query loads the member from /member/account/get, and Save then posts the
                    // member info.
                    Click(f, "tliQuery");
                    Click(f, "tliSave");
                    Click(f, "tliClose");
                });
            Assert.Equal(new[] { "保存成功!" }, boxes);
            // The last body containing bloodType is the save. It must carry the codes "1" and "3"
            // unchanged.
            PubVIP.Model.MemberInfoParam saved = JsonConvert.DeserializeObject<PubVIP.Model.MemberInfoParam>(bodies.Last(b => b.Contains("bloodType")));
            Assert.Equal(("1", "3"), (saved.bloodType, saved.salaryLevel));

            string card = UseD3Reader(null);
            try
            {
                // The second Cloud answers only an empty level list, so the service knows no
                // member 8800999.
                using (TestHost.Cloud(new Dictionary<string, string> { ["/member/level/list"] = "{\"returnCode\":1000,\"dataInfo\":[]}" }, new List<string>()))
                    boxes = Run<FrmVipCard>(() => mgr.POSVipCard("{\"grantString\":\"111\"}", "QueryICD"), f =>
                    {
                        Member<TextBox>(f, "txtVipId").Text = "8800999";
                        Click(f, "tliSend");
                        Click(f, "tliClose");
                    }, PutCardOn);
                // The refusal is the only box: the card prompt never showed, so the reader was not
                // touched.
                Assert.Equal(new[] { "当前卡为非储值卡，不能写卡！" }, boxes);
            }
            finally { DropD3Reader(card); }
        }

        [Fact]
        public void ScreensNeedTheServerAndTheOpenGrant()
        {
            // In till mode, Init(false), both screens answer with the offline message.
            PromManager till = TestHost.Init(false);
            foreach (string json in new[] { till.POSVipCard("{}", "QueryICD"), till.VipSavingAdd("{}") })
                Assert.Equal("必须在联网状态下才可使用该功能！", Result(json).ErrorMessage);

            PromManager mgr = TestHost.Init(true);
            ResultClass result = null;
            // Grant "011": a first flag of 0 refuses to open either screen, and the refusal is
            // also shown as a box.
            List<string> boxes = Run<FrmVipCard>(() => result = Result(mgr.POSVipCard("{\"grantString\":\"011\"}", "QueryICD")));
            Assert.Equal("1", result.ErrorCode);
            Assert.Equal(new[] { "您没有打开中台会员维护的权限！请于管理员联系！" }, boxes);
            boxes = Run<FrmVipSavingAdd>(() => result = Result(mgr.VipSavingAdd("{\"grantString\":\"011\"}")));
            Assert.Equal("1", result.ErrorCode);
            Assert.Equal(new[] { "您没有打开中台会员充值的权限！请于管理员联系！" }, boxes);

            // a query-only desk (third flag 0) neither saves nor writes a card by its keys
            string card = UseD3Reader("8800123");
            try
            {
                boxes = Run<FrmVipCard>(() => mgr.POSVipCard("{\"grantString\":\"110\"}", "QueryICD"), f =>
                {
                    // F6 and F2 are sent straight to the form's FrmVipCard_KeyDown. With the third
                    // flag 0, neither key shows any box, not even the card prompt.
                    foreach (Keys key in new[] { Keys.F6, Keys.F2 })
                        Member(f, "FrmVipCard_KeyDown", null, new KeyEventArgs(key));
                    Click(f, "tliClose");
                }, PutCardOn);
                Assert.Empty(boxes);
            }
            finally { DropD3Reader(card); }
        }

        [Fact]
        public void TopUpFindsNoSuchMemberAndChargesNothing()
        {
            PromManager mgr = TestHost.Init(true);
            var events = new List<string>();
            // Every string the host would receive is collected; an empty list means no top-up
            // reached the host.
            mgr.EventActionDown += events.Add;
            ResultClass result = null;
            List<string> boxes = Run<FrmVipSavingAdd>(() => result = Result(mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}")), f =>
            {
                Member<TextBox>(f, "txtVipNoSel").Text = "8800123";
                // The query for 8800123 finds nothing, so Add then asks for a query first and
                // charges nothing.
                Click(f, "tliQuery");
                Click(f, "tliAdd");
                Click(f, "tliClose");
            });
            Assert.Equal("1", result.ErrorCode);
            Assert.Equal(new[] { "输入的会员卡号不存在！请重试！", "请先查询正确的会员卡号！" }, boxes);
            Assert.Empty(events);
        }

        // Cloud mode: bonus points (as a chosen plan sets them) follow only an accepted stored-value order.
        [Fact]
        public void InCloudModeARefusedTopUpGrantsNoBonusPoints()
        {
            PromManager mgr = TestHost.Init(true);
            var paths = new List<string>();
            List<string> boxes;
            // /finance/order/add answers returnCode 2001 with message "refused". The level list
            // answers 01 so the form can load.
            using (TestHost.Cloud(new Dictionary<string, string>
            {
                ["/finance/order/add"] = "{\"returnCode\":2001,\"message\":\"refused\"}",
                ["/member/level/list"] = "{\"returnCode\":1000,\"dataInfo\":[{\"levelNo\":\"01\"}]}"
            }, paths))
                boxes = Run<FrmVipSavingAdd>(() => mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}"), f =>
                {
                    // Five bonus points are set before the top-up; they may only be sent after an
                    // accepted order.
                    Member<NumericUpDown>(f, "nudGivAcc").Value = 5;
                    TopUp(f, 100, 100);
                    Click(f, "tliClose");
                });
            // The service's message appears inside the failure box.
            Assert.Equal(new[] { "写入储值信息失败！错误信息：refused" }, boxes);
            Assert.Contains("/finance/order/add", paths);
            // The bonus path is missing from the recorded paths, so no points were sent.
            Assert.DoesNotContain("/scored/order/add", paths);
        }

        // The payment settings read empty against the stand-in, so they are set as Init (InitSys) would set them.
        [Fact]
        public void MobileTopUpIsRefusedUnpaidAndReportedToTheHostWhenPaid()
        {
            PromManager mgr = TestHost.Init(true);
            GParm gparam = SpContext.GetMcContext().Gparam;
            // SPay_shopno and SPay_sisspayapi are set by hand because the server settings read
            // empty here.
            gparam.SPay_shopno = "S001";
            gparam.SPay_sisspayapi = "127.0.0.1";
            var events = new List<string>();
            mgr.EventActionDown += events.Add;
            try
            {
                ResultClass result = null;
                List<string> boxes = Run<FrmVipSavingAdd>(() => result = Result(mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}")), f =>
                {
                    // The first SXP top-up runs with no TestAnswer set, so the payment is
                    // cancelled and nothing is charged.
                    TopUp(f, 100, 100, "SXP");
                    // The set answer reports a completed trade (tradeflag 1) for the requested
                    // amount. It echoes the flow number as out_trade_no and pays by WX.
                    SissPayCore.PayMain.TestAnswer = req => new SissPayCore.PayReturnToProduct
                    {
                        tradeflag = 1, total_amount = req.total_amount, out_trade_no = req.flow_no, trade_no = "T1",
                        mobile_pay_way = "WX", OrgTradeTime = ""
                    };
                    // The second top-up, with the answer in place, succeeds.
                    TopUp(f, 100, 100, "SXP");
                    Click(f, "tliClose");
                });
                Assert.Equal("1", result.ErrorCode);
                Assert.Equal(new[] { "取消付款!", "充值成功！" }, boxes);
                // Exactly one event reaches the host, for the paid top-up only. Its pay way "SWX"
                // is the answer's "WX" with an S in front.
                ResponsePOSVipPayCharge paid = JsonConvert.DeserializeObject<ResponsePOSVipPayCharge>(Assert.Single(events));
                Assert.Equal("8800123", paid.vipNo);
                Assert.Equal(100m, paid.accAmt);
                Assert.Equal("SWX", paid.payWay);
            }
            finally { SissPayCore.PayMain.TestAnswer = null; }
        }

        [Fact]
        public void TopUpAmountsMustBePositiveAndOverpayingIsConfirmed()
        {
            PromManager mgr = TestHost.Init(true);
            var events = new List<string>();
            mgr.EventActionDown += events.Add;
            List<string> boxes = Run<FrmVipSavingAdd>(() => mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}"), f =>
            {
                // Adding 0 is refused, then paying 0 is refused, then paying 120 against an add of
                // 100 raises the overpay question.
                TopUp(f, 0, 100);
                TopUp(f, 100, 0);
                TopUp(f, 100, 120);
                Click(f, "tliClose");
            });
            // The overpay question is not confirmed, so the third top-up stops too and no event is
            // raised.
            Assert.Equal(new[] { "请输入正确的充值金额！", "请输入正确的支付金额！", "支付金额比充值金额大，请确认？" }, boxes);
            Assert.Empty(events);
        }

        // The card read looks the member up, which the empty database cannot answer: loadedByRead stands for a lookup
        // that loaded the member read from the card (the form then marks it as read from the chip).
        private static List<string> TopUpAfterCardRead(PromManager mgr, bool loadedByRead)
        {
            return Run<FrmVipSavingAdd>(() => mgr.VipSavingAdd("{\"grantString\":\"111\",\"shift_no\":\"1\"}"), f =>
            {
                Click(f, "tliReadIC");
                // ReadIC is a private field set by reflection. It must be set after the read click
                // and before the top-up, standing for a lookup that loaded the card's member.
                if (loadedByRead) typeof(FrmVipSavingAdd).GetField("ReadIC", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(f, true);
                // The top-up then uses the fixed member 8800123 from TopUp.
                TopUp(f, 100, 100);
                Click(f, "tliClose");
            }, PutCardOn);
        }

        [Fact]
        public void TopUpOfTheCardReadWritesItsNewBalanceOnTheCard()
        {
            PromManager mgr = TestHost.Init(true);
            string card = UseD3Reader("8800123");
            try
            {
                // With ReadIC set, a second prompt asks for the card before the success box, and
                // the new balance is written.
                Assert.Equal(new[] { Language.GetString("#0440"), "输入的会员卡号不存在！请重试！", Language.GetString("#0440"), "充值成功！" },
                    TopUpAfterCardRead(mgr, true));
                // 100 was topped up onto a card that started at 0, and the card's number is
                // unchanged.
                Assert.Equal(100m, GVip.CardReadWirter.GetCardAmt());
                Assert.Equal("8800123", GVip.CardReadWirter.GetCardId());
            }
            finally { DropD3Reader(card); }
        }

        [Fact]
        public void TopUpAfterACardReadWhoseLookupFailedLeavesTheCardAlone()
        {
            PromManager mgr = TestHost.Init(true);
            string card = UseD3Reader("8800123");
            try
            {
                // Without ReadIC there is no second prompt: the top-up succeeds, but the card
                // amount stays 0.
                Assert.Equal(new[] { Language.GetString("#0440"), "输入的会员卡号不存在！请重试！", "充值成功！" }, TopUpAfterCardRead(mgr, false));
                Assert.Equal(0m, GVip.CardReadWirter.GetCardAmt());
            }
            finally { DropD3Reader(card); }
        }
    }
}
