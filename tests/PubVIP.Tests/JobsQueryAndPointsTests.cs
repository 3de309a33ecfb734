/*
 * Drives the member enquiry, points adjustment and points-to-stored-value screens. Each test
 * starts a fresh context with Init, calls a PromManager job inside Run, and acts on the form that
 * opens by fetching and invoking its members by name. It then checks the job's ResultClass and the
 * message texts that Run collects. Init(true) gives server mode with an empty database, where
 * cards are unknown; Init(false) gives till mode, where LocalMember first writes members into the
 * local SQLite table that the enquiry reads. Enter and ShowMember are form actions shared by
 * several tests, and the cloud test answers member-service paths with canned JSON.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;
using static PubVIP.Tests.TestHost;

namespace PubVIP.Tests
{
    // Jobs 5-7: member enquiry (server and till), points adjustment and points into stored value (server, empty database; the phone lookup in cloud mode).
    public class JobsQueryAndPointsTests
    {
        [Fact]
        public void VipQueryUnknownCardSaysNotFoundAndCancels()
        {
            var mgr = TestHost.Init(true);
            ResultClass r = null;
            // Grant string "11" is enough to open the enquiry; the job's JSON answer is parsed
            // into r so it can be checked after Run returns.
            var texts = Run<FrmVipQuery>(() => r = Result(mgr.POSVipQuery("{\"grantString\":\"11\"}")), f =>
            {
                Member<TextBox>(f, "txtVipNo").Text = "8800999";
                // Return with a card the empty database lacks shows the invalid-card message, and
                // the job ends as cancelled with ErrorCode "0".
                Member(f, "FrmVipQuery_KeyDown", null, new KeyEventArgs(Keys.Return));
            });
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal(new[] { "未输入有效会员卡号,请重新输入！" }, texts);
        }

        [Fact]
        public void VipAccModUnknownCardSaysNotFound()
        {
            var mgr = TestHost.Init(true);
            ResultClass r = null;
            var texts = Run<FrmVipAccMod>(() => r = Result(mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减")), f =>
            {
                Member<TextBox>(f, "txtVipNo").Text = "8800999";
                // The points screen looks the card up when the card box is validated, not on
                // Return; here the job still answers ErrorCode "1" after the not-found message.
                Member(f, "txtVipNo_Validated", null, EventArgs.Empty);
            });
            Assert.Equal("1", r.ErrorCode);
            Assert.Equal(new[] { "请输入正确的会员卡号！" }, texts);
        }

        [Fact]
        public void VipAccModByPhoneRefusesAnotherBranchsCardInSingleBranchMode()
        {
            var mgr = TestHost.Init(true);
            using (TestHost.Cloud(new Dictionary<string, string>
            {
                ["/member/account/check"] = "{\"returnCode\":1000,\"dataInfo\":[{\"cardNo\":\"V2\",\"cardFaceNo\":\"F2\",\"memberName\":\"Li\",\"endDate\":\"4102444800000\",\"status\":1,\"levelNo\":\"01\",\"branchNo\":\"0002\"}]}",
                ["/member/level/list"] = "{\"returnCode\":1000,\"dataInfo\":[{\"levelNo\":\"01\",\"scoredAbility\":1}]}"
            }, new List<string>()))
            {
                // Setting branchModel to "2" after Init makes the form refuse the branch-0002 card
                // that the phone lookup returns, as the message asserted below shows.
                SpContext.GetMcContext().Gparam.branchModel = "2";
                string shown = null;
                var texts = Run<FrmVipAccMod>(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), f =>
                {
                    Member<TextBox>(f, "txtPhone").Text = "13800138000";
                    Member(f, "txtPhone_Validated", null, EventArgs.Empty);
                    shown = Member<Control>(f, "lbVipNo").Text;
                });
                Assert.Equal(new[] { "无此卡号或此卡非本门店卡，不可使用，请重新输入！" }, texts);
                // The card label stays empty, so nothing from the refused card reaches the form.
                Assert.Equal("", shown);
            }
        }

        [Fact]
        public void VipAccToSavAmtWithoutRateSaysSetTheRate()
        {
            var mgr = TestHost.Init(true);
            ResultClass r = null;
            // The empty database has no points-to-stored-value rate, so only the rate message
            // appears, with no card message, and the job answers ErrorCode "1".
            var texts = Run<FrmVipAccToSavAmt>(() => r = Result(mgr.VipAccToSavAmt("{\"grantString\":\"111\"}")), f =>
            {
                Member<TextBox>(f, "txtQVipNo").Text = "8800999";
                Member<ToolStrip>(f, "tlTitle").Items["tliQuery"].PerformClick(); // the form's own button is hidden
            });
            Assert.Equal("1", r.ErrorCode);
            Assert.Equal(new[] { "您没有设置多少积分转多少储值，请在“中台储值业务设置”中设置！" }, texts);
        }

        // Till mode: members in the local file, as PromDownVipInfo leaves them.
        private static void LocalMember(string vipNo, string status, int limitQty, DateTime end)
        {
            // The row starts yesterday, on branch_no 0001 with level '01' and bth_flag '1';
            // callers choose the status, limit_qty and end date to make a card valid, lost, used
            // up or expired.
            SpContext.GetMcContext().sqliteHelp.ExecuteSql(
                "insert into t_zt_vip_info(vip_no,type_no,vip_name,status,start_date,end_date,branch_no,limit_qty,bth_flag) " +
                "values(@no,'01','Li',@status,@start,@end,'0001',@qty,'1')", new[] {
                new SQLiteParameter("@no", vipNo), new SQLiteParameter("@status", status), new SQLiteParameter("@start", DateTime.Today.AddDays(-1)),
                new SQLiteParameter("@end", end), new SQLiteParameter("@qty", limitQty) });
        }

        private static Action<FrmVipQuery> Enter(params string[] vipNos)
        {
            // Builds a form action that types each card number in turn and presses Return, so one
            // enquiry sees several cards in the order given.
            return f =>
            {
                foreach (string no in vipNos)
                {
                    Member<TextBox>(f, "txtVipNo").Text = no;
                    Member(f, "FrmVipQuery_KeyDown", null, new KeyEventArgs(Keys.Return));
                }
            };
        }

        [Fact]
        public void VipQueryAtTheTillReturnsTheScannedLocalMember()
        {
            var mgr = TestHost.Init(false);
            LocalMember("8801001", "0", 3, DateTime.Today.AddYears(1));
            ResultClass r = null;
            // The scan button opens a nested form. The nested action types the code with spaces
            // around it, which the lookup still matches, and confirms it.
            var texts = Run<FrmVipQuery>(() => r = Result(mgr.POSVipQuery("{\"grantString\":\"11\"}")), f => Member<Button>(f, "btnScanCode").PerformClick(),
                nested: scan =>
                {
                    Member<TextBox>(scan, "txtCode").Text = " 8801001 ";
                    Member(scan, "btnOK_Click", null, EventArgs.Empty);
                });
            // A found member comes back as ErrorCode "1" with the member as JSON in ErrorMessage;
            // the stored bth_flag '1' reads back as the text asserted, and plusFlag is false.
            Assert.Equal("1", r.ErrorCode);
            var vip = JsonConvert.DeserializeObject<t_zt_vip_info>(r.ErrorMessage);
            Assert.Equal(("8801001", "Li", "农历", false), (vip.vip_no, vip.vip_name, vip.bth_flag, vip.plusFlag));
            Assert.Empty(texts);
        }

        [Fact]
        public void VipQueryRefusesLostUsedUpAndExpiredCards()
        {
            var mgr = TestHost.Init(false);
            // Status "2" is refused as lost, limit_qty 0 as used up, and an end date of yesterday
            // as expired. Each refusal gives its own message naming the card, and the enquiry ends
            // as cancelled.
            LocalMember("8801002", "2", 3, DateTime.Today.AddYears(1));
            LocalMember("8801003", "0", 0, DateTime.Today.AddYears(1));
            LocalMember("8801004", "0", 3, DateTime.Today.AddDays(-1));
            ResultClass r = null;
            var texts = Run(() => r = Result(mgr.POSVipQuery("{\"grantString\":\"11\"}")), Enter("8801002", "8801003", "8801004"));
            Assert.Equal(("0", "取消录入会员！"), (r.ErrorCode, r.ErrorMessage));
            Assert.Equal(new[] { "卡[8801002]的状态为[挂失]，不可使用！", "卡[8801003]的使用次数已超过限用次数！", "卡[8801004]有效期未开始或已过有效期！" }, texts);
        }

        [Fact]
        public void VipQueryWithScanSearchPicksFromTheValidMatches()
        {
            var mgr = TestHost.Init(false);
            // Setting pos_vipscan to '1' makes a partial number open a list of matching members
            // instead of a refusal.
            SpContext.GetMcContext().sqliteHelp.ExecuteSql(
                "insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('VIPTYPE','pos_vipscan','1')");
            LocalMember("8801001", "0", 3, DateTime.Today.AddYears(1));
            LocalMember("8801002", "2", 3, DateTime.Today.AddYears(1));
            LocalMember("8801005", "0", 3, DateTime.Today.AddYears(1));
            var listed = new List<string>();
            ResultClass r = null;
            // The prefix "88010" matches all three cards, but the lost card 8801002 is left out of
            // the list; the action picks 8801005 by its row and confirms.
            Run(() => r = Result(mgr.POSVipQuery("{\"grantString\":\"11\"}")), Enter("88010"), nested: list =>
            {
                var grid = Member<DataGridView>(list, "dgvList");
                listed.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["vip_no"].Value.ToString()));
                grid.CurrentCell = grid.Rows[listed.IndexOf("8801005")].Cells["vip_no"];
                Member(list, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "8801001", "8801005" }, listed);
            Assert.Equal("1", r.ErrorCode);
            Assert.Equal("8801005", JsonConvert.DeserializeObject<t_zt_vip_info>(r.ErrorMessage).vip_no);
        }

        // What a successful lookup leaves on the points screen (the empty database has no member): the member shown
        // and the focus on the points box.
        private static void ShowMember(FrmVipAccMod f)
        {
            Member<Control>(f, "txtAcc").Focus();
            // SetFromValue takes the member row directly, so the screen shows 120 available points
            // without any database lookup.
            Member(f, "SetFromValue", new t_zt_vip_info { vip_no = "8800999", card_flowno = "", vip_name = "Li", acc_integral = 120m, end_date = DateTime.Today });
        }

        [Fact]
        public void VipAccModSaveRefusesNoCardZeroPointsAndLongNote()
        {
            var mgr = TestHost.Init(true);
            var texts = Run<FrmVipAccMod>(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), f =>
            {
                // OK is pressed three times. The first press has no member shown; the second has
                // the member but an empty points box; the third has 5 points and a 26-character
                // note, one over the 25 allowed. Each press stops at its own check, giving the
                // three messages in order.
                Member(f, "btnOK_Click", null, EventArgs.Empty);
                ShowMember(f);
                Member(f, "btnOK_Click", null, EventArgs.Empty);
                Member<TextBox>(f, "txtAcc").Text = "5";
                Member<TextBox>(f, "txtMemo").Text = new string('分', 26);
                Member(f, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "请先查询出会员信息！", "请输入正确的使用积分！", "备注信息输入超长，最多输入25个汉字，请重新输入！" }, texts);
        }

        [Fact]
        public void VipAccModDeductsWithinTheBalanceAndAwardAdds()
        {
            var mgr = TestHost.Init(true);
            var shown = new List<string>();
            Action<FrmVipAccMod> enter = f =>
            {
                ShowMember(f);
                // Each amount is confirmed by leaving the points box. For a deduction, 150 against
                // 120 available is refused, then 20 gives 20 used and 100 left. For an award, 150
                // passes silently and 20 then gives 120 + 20 = 140.
                foreach (string acc in new[] { "150", "20" })
                {
                    Member<TextBox>(f, "txtAcc").Text = acc;
                    Member(f, "txtAcc_Leave", null, EventArgs.Empty);
                }
                shown.Add(Member<Control>(f, "lbUseAcc").Text + " " + Member<Control>(f, "lbSurplusAcc").Text);
                Member(f, "btnOK_Click", null, EventArgs.Empty); // the empty database takes no flow row: nothing saved, no message
            };
            var texts = Run(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), enter);
            // The same action runs once for deduction and once for award; only the deduction adds
            // a message.
            texts.AddRange(Run(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分奖励"), enter));
            Assert.Equal(new[] { "扣减积分时，使用积分不能大于当前可用积分，请重试！" }, texts);
            Assert.Equal(new[] { "20.00 100.00", "20.00 140.00" }, shown);
        }

        [Fact]
        public void VipAccToSavAmtChecksTheOpenAndEditRightsAndAQueriedCard()
        {
            var mgr = TestHost.Init(true);
            ResultClass r = null;
            // Grant "011" refuses to open the screen, with ErrorCode "1" and the rights message.
            // Grant "101" opens it with the save button disabled. Grant "111" allows saving, but a
            // typed card that was never queried gives the query-first message.
            var texts = Run<FrmVipAccToSavAmt>(() => r = Result(mgr.VipAccToSavAmt("{\"grantString\":\"011\"}")), f => { });
            Assert.Equal("1", r.ErrorCode);
            bool? saveEnabled = null;
            texts.AddRange(Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"101\"}"),
                f => saveEnabled = Member<ToolStrip>(f, "tlTitle").Items["tliSave"].Enabled));
            texts.AddRange(Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"111\"}"), f =>
            {
                Member<TextBox>(f, "txtQVipNo").Text = "8800999";
                Member<ToolStrip>(f, "tlTitle").Items["tliSave"].PerformClick();
            }));
            Assert.False(saveEnabled);
            Assert.Equal(new[] { "您没有打开中台会员积分转储值的权限！请于管理员联系！", "请先查询正确的会员卡号！" }, texts);
        }
    }
}
