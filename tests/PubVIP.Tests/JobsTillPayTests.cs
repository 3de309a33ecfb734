/*
 * Drives the till payment screens for stored value, points and PLUS membership, both through the
 * PromManager jobs and by building the forms directly. Most tests start server mode on an empty
 * database with Init(true), so cards are unknown and balances are zero. Run opens the form, the
 * action invokes its handlers by name, and the collected message texts and the job's ResultClass
 * are then checked. Purchase wraps the PLUS job, answers every message box Yes and passes nested
 * forms on. The payment-service test sets SissPayCore.PayMain.TestAnswer for one call and clears
 * it in finally, so no canned payment outlives it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using PubVIP.ExControl;
using Xunit;
using static PubVIP.Tests.TestHost;

namespace PubVIP.Tests
{
    // Jobs 8-10: paying at the till from stored value, with points, and buying a PLUS membership,
    // in server mode against the empty SQL Server stand-in (the cancel also in cloud mode).
    public class JobsTillPayTests
    {
        /// <summary>
        /// Serializes a sale-pay request for a 10.00 sale paid in full on ticket F0001, with no
        /// return ticket; callers choose the state and the card.
        /// </summary>
        private static string SalePayJson(SavPayState state, string vipNo)
        {
            return JsonConvert.SerializeObject(new POSVipSalePay
            {
                vipNo = vipNo, branchNo = "0001", flowNo = "F0001", retFlowNo = "", saleAmt = 10m, payAmt = 10m, operId = "1001", states = state
            });
        }

        [Fact]
        public void VipSavPayWithStoredValueOffGivesMessageAndCancel()
        {
            PromManager mgr = TestHost.Init(true);
            ResultClass r = null;
            // Stored-value consumption is not switched on in the empty database, so the screen
            // shows the setup message and the job answers as cancelled.
            List<string> msgs = Run<FrmPOSVIPSavPay>(() =>
                r = Result(mgr.PromPOSVIPPay(SalePayJson(SavPayState.PayAmt, "88001"), new List<t_rm_saleflow>())));
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal("取消储值卡支付！", r.ErrorMessage);
            Assert.Equal(new[] { "请先在后台[中台会员--中台储值业务设置]中开启储值消费功能，请重试！" }, msgs);
        }

        [Fact]
        public void VipAccPayUnknownCardGivesMessageAndCancel()
        {
            PromManager mgr = TestHost.Init(true);
            var json = JsonConvert.SerializeObject(new POSVIPAccPay { vipNo = "88001", payAmt = 10m, branchNo = "0001", flowNo = "F0001", operId = "1001" });
            ResultClass r = null;
            string card = null;
            List<string> msgs = Run<FrmPOSVIPAccPay>(() => r = Result(mgr.PromPOSVIPAccPay(json)), f =>
            {
                // The card from the request is prefilled. Validating it finds no member, OK then
                // stops on a zero exchange amount, and Esc cancels the job.
                card = Member<TextBox>(f, "txtVipNo").Text;
                Member(f, "txtVipNo_Validated", null, null);
                Member(f, "btnOK_Click", null, null);
                Member(f, "btnEsc_Click", null, null);
            });
            Assert.Equal("88001", card);
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal("取消会员卡积分支付！", r.ErrorMessage);
            Assert.Equal(new[] { "请输入正确的会员卡号！", "兑换金额不能为零！" }, msgs);
        }

        [Fact]
        public void PlusPurchaseWithoutPlanGivesMessageAndCancel()
        {
            PromManager mgr = TestHost.Init(true);
            var json = JsonConvert.SerializeObject(new POSPlusVIPGM { vipNo = "88001", vipName = "Li", mobile = "13800000000", vipType = "01", saleMan = "", shiftNo = "1" });
            ResultClass r = null;
            string[] pays = null;
            List<string> msgs = Run<FrmPOSPlusPurchase>(() => r = Result(mgr.PromPOSPlusVIPPurchase(json)), f =>
            {
                // Only the RMB pay button is preselected; OK without a chosen plan is refused, and
                // Esc cancels the purchase.
                pays = Member<Panel>(f, "plPay").Controls.Cast<UCPayButtonEx>().Where(b => b.IsSelect).Select(b => b.payID).ToArray();
                Member(f, "btnPOSOK_Click", null, null);
                Member(f, "btnPOSEsc_Click", null, null);
            });
            Assert.Equal(new[] { "RMB" }, pays);
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal("取消购买PLUS会员！", r.ErrorMessage);
            Assert.Equal(new[] { "请先选择PLUS会员方案后再购买！" }, msgs);
        }

        [Fact]
        public void TillPayJobsNeedTheServer()
        {
            PromManager mgr = TestHost.Init(false);
            var acc = JsonConvert.SerializeObject(new POSVIPAccPay { vipNo = "88001", payAmt = 10m, accNum = 100m, branchNo = "0001", flowNo = "F0001", operId = "1001" });
            // Each of the four jobs is refused in till mode with the offline message and ErrorCode
            // "0".
            foreach (string answer in new[] { mgr.PromPOSVIPPay(SalePayJson(SavPayState.PayAmt, "88001"), null), mgr.PromPOSVIPAccPay(acc),
                mgr.PromPOSVIPCancelAccPay(acc), mgr.PromPOSPlusVIPPurchase(JsonConvert.SerializeObject(new POSPlusVIPGM { vipNo = "88001" })) })
            {
                ResultClass r = Result(answer);
                Assert.Equal("0", r.ErrorCode);
                Assert.Equal("必须在联网状态下才可使用该功能！", r.ErrorMessage);
            }
        }

        [Fact]
        public void SavPayChecksAmountThenCardThenBalance()
        {
            TestHost.Init(true);
            // The form is built directly for 10.00 with no card, so each check can be driven by
            // setting the two boxes and pressing OK.
            using (var f = new FrmPOSVIPSavPay(SavPayState.PayAmt, 10m, 10m, "", "0001", "F0001", "", "1001", new List<t_rm_saleflow>()))
            {
                var amt = Member<TextBox>(f, "txtxAmt");
                var card = Member<TextBox>(f, "txtVipNo");
                Assert.Equal("默认付全款", amt.Text);
                List<string> msgs = Run<FrmPOSVIPSavPay>(() =>
                {
                    // The steps run in order. "abc" is not a number; "0" counts as no amount; "20"
                    // is over 10.00; the default full-amount text with no card asks for a card;
                    // with card 88001, the unknown card's 0.00 balance is too small. Validating
                    // the card afterwards gives the unknown-card message.
                    foreach (var step in new[] { new[] { "abc", "" }, new[] { "0", "" }, new[] { "20", "" }, new[] { "默认付全款", "" }, new[] { "默认付全款", "88001" } })
                    {
                        amt.Text = step[0];
                        card.Text = step[1];
                        Member(f, "btnOK_Click", null, null);
                    }
                    Member(f, "txtVipNo_Validated", null, null);
                });
                Assert.Equal(new[] { "付款金额输入错误！", "请输入付款金额！", "付款金额不允许大于[10.00]，请重新输入！", "请先输入卡号！",
                    "当前卡余额为[0.00]不足，不可支付！", "请输入正确的会员卡号！" }, msgs);
                // No step closes the form: the card text is kept, DialogResult stays None and
                // rtnList is null.
                Assert.Equal("88001", card.Text);
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.Null(f.rtnList);
            }
        }

        [Fact]
        public void SavPayRefundTakesTheAmountOfTheOriginalTicket()
        {
            TestHost.Init(true);
            // PayCancel is only checked for its title here.
            using (var cancel = new FrmPOSVIPSavPay(SavPayState.PayCancel, 10m, 10m, "88001", "0001", "F0002", "F0001", "1001", new List<t_rm_saleflow>()))
                Assert.Equal("储值卡取消支付", Member<Label>(cancel, "lbTitle").Text);
            // For BackAmt the amount shows 10.00 from the constructor's amounts, and both boxes
            // are disabled, so the operator cannot change the refund.
            var f = new FrmPOSVIPSavPay(SavPayState.BackAmt, 10m, 10m, "88001", "0001", "F0002", "F0001", "1001", new List<t_rm_saleflow>());
            var amt = Member<TextBox>(f, "txtxAmt");
            Assert.Equal("储值卡退款", Member<Label>(f, "lbTitle").Text);
            Assert.Equal("10.00", amt.Text);
            Assert.False(amt.Enabled);
            Assert.False(Member<TextBox>(f, "txtVipNo").Enabled);
            // No stored-value payment is found on the original ticket F0001, so nothing is given back.
            List<string> msgs = Run<FrmPOSVIPSavPay>(() => Member(f, "btnOK_Click", null, null));
            Assert.Empty(msgs);
            // The refund still closes with OK, but with nothing in rtnList.
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Null(f.rtnList);
        }

        [Fact]
        public void SavPayLimitedAmountsCountTheMatchingSaleLines()
        {
            TestHost.Init(true);
            // Three lines totalling 23.00: A1 (class 0102, brand B7, 5.00), A2 (class 0301, brand
            // B8, 7.00) and A3 (class 01, brand B7, 11.00).
            var sale = new List<t_rm_saleflow>
            {
                new t_rm_saleflow { item_no = "A1", item_clsno = "0102", item_brand = "B7", sale_money = 5m },
                new t_rm_saleflow { item_no = "A2", item_clsno = "0301", item_brand = "B8", sale_money = 7m },
                new t_rm_saleflow { item_no = "A3", item_clsno = "01", item_brand = "B7", sale_money = 11m }
            };
            using (var f = new FrmPOSVIPSavPay(SavPayState.PayAmt, 23m, 23m, "", "0001", "F0001", "", "1001", sale))
            {
                // classes and brands match on their leading pairs of characters, items on the whole code
                Assert.Equal(16m, Member(f, "SaleListClsPayAmt", "C", "01,", 0m));
                // Classes 0102 and 0301 take A1 and A2 but not A3, whose class is only 01: 5 + 7 =
                // 12.
                Assert.Equal(12m, Member(f, "SaleListClsPayAmt", "C", "0102,0301,", 0m));
                // Brand B7 takes A1 and A3: 5 + 11 = 16.
                Assert.Equal(16m, Member(f, "SaleListClsPayAmt", "P", "B7,", 0m));
                // Item A2 gives 7, while the bare prefix "A" matches no whole item code and gives
                // 0.
                Assert.Equal(7m, Member(f, "SaleListClsPayAmt", "I", "A2,", 0m));
                Assert.Equal(0m, Member(f, "SaleListClsPayAmt", "I", "A,", 0m));
                // Type "D" with an empty list counts the whole sale, 23.
                Assert.Equal(23m, Member(f, "SaleListClsPayAmt", "D", "", 0m));
            }
        }

        [Fact]
        public void AccPayPointsBoxTakesDigitsAndOnePoint()
        {
            TestHost.Init(true);
            using (var f = new FrmPOSVIPAccPay("", 10m, "0001", "F0001", "1001"))
            {
                var box = Member<TextBox>(f, "txtPayAcc");
                box.Text = "12";
                // Reports whether the key-press handler marked the key handled, which is how it
                // refuses a character.
                Func<char, bool> refused = c =>
                {
                    var e = new KeyPressEventArgs(c);
                    Member(f, "txtPayAcc_KeyPress", box, e);
                    return e.Handled;
                };
                // Digits, a first decimal point and backspace pass, while a minus sign and letters
                // are refused.
                Assert.False(refused('5'));
                Assert.False(refused('.'));
                Assert.False(refused('\b'));
                Assert.True(refused('-'));
                Assert.True(refused('a'));
                // Once the text holds a point, a second one is refused.
                box.Text = "12.5";
                Assert.True(refused('.'));
            }
        }

        [Fact]
        public void CancelAccPayFailsWithoutTheMemberOnTheServerAndCountsNoPointsAccountAsZeroInTheCloud()
        {
            PromManager mgr = TestHost.Init(true);
            var json = JsonConvert.SerializeObject(new POSVIPAccPay { vipNo = "88001", payAmt = 10m, accNum = 100m, branchNo = "0001", flowNo = "F0001", operId = "1001" });
            // On the empty server the cancel finds no member and fails with ErrorCode "0".
            ResultClass r = Result(mgr.PromPOSVIPCancelAccPay(json));
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal("取消会员卡积分支付失败！", r.ErrorMessage);
            // in cloud mode a card without a points account counts 0 points, and the cancel goes through
            using (TestHost.Cloud(new Dictionary<string, string>(), new List<string>()))
                Assert.Equal("取消会员卡积分支付成功！", Result(mgr.PromPOSVIPCancelAccPay(json)).ErrorMessage);
        }

        /// <summary>
        /// In the plan fixture, the sale price 99 appears in the confirm message, limit_consume 500
        /// as the monthly limit, and vip_type ALL as all categories.
        /// </summary>
        private static readonly t_zt_vip_plusplan Plan = new t_zt_vip_plusplan
        {
            plus_planno = "P01", plus_planname = "Gold", sale_price = 99m, source_price = 120m, valid_days = 30, vip_type = "ALL", limit_consume = 500m
        };

        // Every message box is answered Yes.
        private static List<string> Purchase(Action<FrmPOSPlusPurchase> act, out ResultClass r, Action<Form> nested = null)
        {
            // Each call starts a fresh server-mode context and sends the same purchase request for
            // card 88001.
            PromManager mgr = TestHost.Init(true);
            var json = JsonConvert.SerializeObject(new POSPlusVIPGM { vipNo = "88001", vipName = "Li", mobile = "13800000000", vipType = "01", saleMan = "", shiftNo = "1" });
            string answer = null;
            List<string> msgs = Run<FrmPOSPlusPurchase>(() => answer = mgr.PromPOSPlusVIPPurchase(json), f =>
            {
                act(f);
                // a purchase closes the screen itself; otherwise the operator leaves it
                if (f.DialogResult != DialogResult.OK) Member(f, "btnPOSEsc_Click", null, null);
            }, text => DialogResult.Yes, nested);
            r = Result(answer);
            return msgs;
        }

        [Fact]
        public void PlusPurchaseChecksTheSalesmanThenBuysAndReportsThePurchase()
        {
            string info = null, picked = null;
            ResultClass r;
            List<string> msgs = Purchase(f =>
            {
                // Selecting the plan fills lbInfo1 with the plan's number, name, price, category
                // and limit.
                Member(f, "uc_EventSelectedPlus", Plan);
                info = Member<Label>(f, "lbInfo1").Text;
                var man = Member<TextBox>(f, "txtSaleMan");
                // "12" is refused for not having four digits, and "1234" because no such salesman
                // is found.
                foreach (string code in new[] { "12", "1234" })
                {
                    man.Text = code;
                    Member(f, "btnPOSOK_Click", null, null);
                }
                // F7: the salesman picked in FrmSearchCode (nested below) comes back as "[code]name", which needs no lookup
                Member(f, "FrmPOSPlusPurchase_KeyDown", null, new KeyEventArgs(Keys.F7));
                picked = man.Text;
                // With the picked salesman, OK asks to confirm 99.00, which is answered Yes. It
                // then warns that no printer is set and reports success.
                Member(f, "btnPOSOK_Click", null, null);
            }, out r, search =>
            {
                // The nested search form gets a one-row table of salesman code and name, bound to
                // its grid, and confirms it.
                var table = new DataTable();
                table.Columns.Add("type_no");
                table.Columns.Add("type_name");
                table.Rows.Add("1001", "Zhang");
                var grid = Member<DataGridViewEx>(search, "dgvList");
                grid.DtSource = table;
                grid.DataBind();
                Member(search, "btnOK_Click", null, null);
            });
            Assert.Equal("方案编号：P01，方案名称：Gold，售价：￥99.00，会员类别：所有类别，每月限额：500.00。", info);
            Assert.Equal("[1001]Zhang", picked);
            Assert.Equal(new[] { "请输入正确的4位营业员编号！", "当前输入的营业员编号不存在，请重新输入！",
                "当前选择购买的PLUS方案为[99.00]元，请确认是否购买？", "请注意: 未指定Windows驱动打印机名称!", "购买PLUS会员成功！" }, msgs);
            // the slip goes to the Windows driver printer, none here; the screen does the purchase
            // itself and closes, and the job answers that the member bought the plan
            Assert.Equal("1", r.ErrorCode);
            // A purchase made by the screen answers ErrorCode "1" with an empty message.
            Assert.Equal("", r.ErrorMessage);
        }

        [Fact]
        public void PlusPurchaseByPaymentServiceGoesOnOnlyWhenPaid()
        {
            string[] selected = null;
            ResultClass r;
            List<string> msgs = Purchase(f =>
            {
                // With a shop number and an API address set, F4 selects the payment-service
                // button, whose id is SXP.
                SpContext.GetMcContext().Gparam.SPay_shopno = "S0001";
                SpContext.GetMcContext().Gparam.SPay_sisspayapi = "http://127.0.0.1:1";
                Member(f, "FrmPOSPlusPurchase_KeyDown", null, new KeyEventArgs(Keys.F4));
                selected = Member<Panel>(f, "plPay").Controls.Cast<UCPayButtonEx>().Where(b => b.IsSelect).Select(b => b.payID).ToArray();
                Member(f, "uc_EventSelectedPlus", Plan);
                // With no test answer set, the payment fails after the confirm, and the screen
                // stays open for another try.
                Member(f, "btnPOSOK_Click", null, null);
                // The canned answer reports success (tradeflag 1) for the requested amount and
                // flow, so the second OK completes the purchase; finally clears it whatever
                // happens.
                SissPayCore.PayMain.TestAnswer = req => new SissPayCore.PayReturnToProduct { tradeflag = 1, total_amount = req.total_amount, out_trade_no = req.flow_no };
                try { Member(f, "btnPOSOK_Click", null, null); }
                finally { SissPayCore.PayMain.TestAnswer = null; }
            }, out r);
            Assert.Equal(new[] { "SXP" }, selected);
            string confirm = "当前选择购买的PLUS方案为[99.00]元，请确认是否购买？";
            Assert.Equal(new[] { confirm, "思迅PAY付款失败！", confirm, "请注意: 未指定Windows驱动打印机名称!", "购买PLUS会员成功！" }, msgs);
        }
    }
}
