using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace PubVIP.Tests
{
    // Jobs 5-7: member enquiry (server and till), points adjustment and points into stored value (server, empty database).
    public class JobsQueryAndPointsTests
    {
        private static object Member(object form, string name, params object[] args)
        {
            for (var t = form.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(form);
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(form, args);
            }
            throw new MissingMemberException(form.GetType().Name, name);
        }

        private static readonly FieldInfo BoxText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);

        // Ends a dialog as the operator does (each of these screens closes on Esc), then makes sure it is closed.
        private static void PressEsc(Form form)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
            if (!form.IsDisposed) form.Close();
        }

        // Like TestHost.WhenShown, with one timer: act is posted to the dialog's loop (a timer tick is not re-entered
        // while its handler runs, so the boxes act opens are handled by later ticks) and the dialog is closed after it (Esc);
        // each message box is closed and its text (Mono keeps it in msgbox_text) added to texts.
        // nested is posted likewise to the first other of the module's dialogs that shows. After 15 s every form is closed.
        private static ResultClass Run<T>(Func<string> job, Action<T> act, List<string> texts, Action<Form> nested = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            int ticks = 0;
            bool posted = false, nestedPosted = false;
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)BoxText.GetValue(box));
                    box.Close();
                }
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (!posted && form != null)
                {
                    posted = true;
                    form.BeginInvoke((Action)(() => { act(form); if (!form.IsDisposed) PressEsc(form); }));
                }
                Form other = Application.OpenForms.OfType<FrmBase>().FirstOrDefault(f => f.Visible && !(f is T));
                if (nested != null && !nestedPosted && other != null)
                {
                    nestedPosted = true;
                    other.BeginInvoke((Action)(() => nested(other)));
                }
                if (++ticks > 300) foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            };
            timer.Start();
            try { return TestHost.Result(job()); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        [Fact]
        public void VipQueryUnknownCardSaysNotFoundAndCancels()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            var r = Run<FrmVipQuery>(() => mgr.POSVipQuery("{\"grantString\":\"11\"}"), f =>
            {
                ((TextBox)Member(f, "txtVipNo")).Text = "8800999";
                Member(f, "FrmVipQuery_KeyDown", null, new KeyEventArgs(Keys.Return));
            }, texts);
            Assert.Equal("0", r.ErrorCode);
            Assert.Equal(new[] { "未输入有效会员卡号,请重新输入！" }, texts);
        }

        [Fact]
        public void VipAccModUnknownCardSaysNotFound()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            var r = Run<FrmVipAccMod>(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), f =>
            {
                ((TextBox)Member(f, "txtVipNo")).Text = "8800999";
                Member(f, "txtVipNo_Validated", null, EventArgs.Empty);
            }, texts);
            Assert.Equal("1", r.ErrorCode);
            Assert.Equal(new[] { "请输入正确的会员卡号！" }, texts);
        }

        [Fact]
        public void VipAccToSavAmtWithoutRateSaysSetTheRate()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            var r = Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"111\"}"), f =>
            {
                ((TextBox)Member(f, "txtQVipNo")).Text = "8800999";
                ((ToolStrip)Member(f, "tlTitle")).Items["tliQuery"].PerformClick(); // the form's own button is hidden
            }, texts);
            Assert.Equal("1", r.ErrorCode);
            Assert.Equal(new[] { "您没有设置多少积分转多少储值，请在“中台储值业务设置”中设置！" }, texts);
        }

        // Till mode: members in the local file, as PromDownVipInfo leaves them.
        private static void LocalMember(string vipNo, string status, int limitQty, DateTime end)
        {
            SpContext.GetMcContext().sqliteHelp.ExecuteSql(
                "insert into t_zt_vip_info(vip_no,type_no,vip_name,status,start_date,end_date,branch_no,limit_qty,bth_flag) " +
                "values(@no,'01','Li',@status,@start,@end,'0001',@qty,'1')", new[] {
                new SQLiteParameter("@no", vipNo), new SQLiteParameter("@status", status), new SQLiteParameter("@start", DateTime.Today.AddDays(-1)),
                new SQLiteParameter("@end", end), new SQLiteParameter("@qty", limitQty) });
        }

        private static Action<FrmVipQuery> Enter(params string[] vipNos)
        {
            return f =>
            {
                foreach (string no in vipNos)
                {
                    ((TextBox)Member(f, "txtVipNo")).Text = no;
                    Member(f, "FrmVipQuery_KeyDown", null, new KeyEventArgs(Keys.Return));
                }
            };
        }

        [Fact]
        public void VipQueryAtTheTillReturnsTheScannedLocalMember()
        {
            var mgr = TestHost.Init(false);
            LocalMember("8801001", "0", 3, DateTime.Today.AddYears(1));
            var texts = new List<string>();
            var r = Run<FrmVipQuery>(() => mgr.POSVipQuery("{\"grantString\":\"11\"}"), f => ((Button)Member(f, "btnScanCode")).PerformClick(), texts,
                nested: scan =>
                {
                    ((TextBox)Member(scan, "txtCode")).Text = " 8801001 ";
                    Member(scan, "btnOK_Click", null, EventArgs.Empty);
                });
            Assert.Equal("1", r.ErrorCode);
            var vip = JsonConvert.DeserializeObject<t_zt_vip_info>(r.ErrorMessage);
            Assert.Equal(("8801001", "Li", "农历", false), (vip.vip_no, vip.vip_name, vip.bth_flag, vip.plusFlag));
            Assert.Empty(texts);
        }

        [Fact]
        public void VipQueryRefusesLostUsedUpAndExpiredCards()
        {
            var mgr = TestHost.Init(false);
            LocalMember("8801002", "2", 3, DateTime.Today.AddYears(1));
            LocalMember("8801003", "0", 0, DateTime.Today.AddYears(1));
            LocalMember("8801004", "0", 3, DateTime.Today.AddDays(-1));
            var texts = new List<string>();
            var r = Run(() => mgr.POSVipQuery("{\"grantString\":\"11\"}"), Enter("8801002", "8801003", "8801004"), texts);
            Assert.Equal(("0", "取消录入会员！"), (r.ErrorCode, r.ErrorMessage));
            Assert.Equal(new[] { "卡[8801002]的状态为[挂失]，不可使用！", "卡[8801003]的使用次数已超过限用次数！", "卡[8801004]有效期未开始或已过有效期！" }, texts);
        }

        [Fact]
        public void VipQueryWithScanSearchPicksFromTheValidMatches()
        {
            var mgr = TestHost.Init(false);
            SpContext.GetMcContext().sqliteHelp.ExecuteSql(
                "insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('VIPTYPE','pos_vipscan','1')");
            LocalMember("8801001", "0", 3, DateTime.Today.AddYears(1));
            LocalMember("8801002", "2", 3, DateTime.Today.AddYears(1));
            LocalMember("8801005", "0", 3, DateTime.Today.AddYears(1));
            var texts = new List<string>();
            var listed = new List<string>();
            var r = Run(() => mgr.POSVipQuery("{\"grantString\":\"11\"}"), Enter("88010"), texts, nested: list =>
            {
                var grid = (DataGridView)Member(list, "dgvList");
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
            ((Control)Member(f, "txtAcc")).Focus();
            Member(f, "SetFromValue", new t_zt_vip_info { vip_no = "8800999", card_flowno = "", vip_name = "Li", acc_integral = 120m, end_date = DateTime.Today });
        }

        [Fact]
        public void VipAccModSaveRefusesNoCardZeroPointsAndLongNote()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            Run<FrmVipAccMod>(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), f =>
            {
                Member(f, "btnOK_Click", null, EventArgs.Empty);
                ShowMember(f);
                Member(f, "btnOK_Click", null, EventArgs.Empty);
                ((TextBox)Member(f, "txtAcc")).Text = "5";
                ((TextBox)Member(f, "txtMemo")).Text = new string('分', 26);
                Member(f, "btnOK_Click", null, EventArgs.Empty);
            }, texts);
            Assert.Equal(new[] { "请先查询出会员信息！", "请输入正确的使用积分！", "备注信息输入超长，最多输入25个汉字，请重新输入！" }, texts);
        }

        [Fact]
        public void VipAccModDeductsWithinTheBalanceAndAwardAdds()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            var shown = new List<string>();
            Action<FrmVipAccMod> enter = f =>
            {
                ShowMember(f);
                foreach (string acc in new[] { "150", "20" })
                {
                    ((TextBox)Member(f, "txtAcc")).Text = acc;
                    Member(f, "txtAcc_Leave", null, EventArgs.Empty);
                }
                shown.Add(((Control)Member(f, "lbUseAcc")).Text + " " + ((Control)Member(f, "lbSurplusAcc")).Text);
                Member(f, "btnOK_Click", null, EventArgs.Empty); // the empty database takes no flow row: nothing saved, no message
            };
            Run(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分扣减"), enter, texts);
            Run(() => mgr.POSVipAccMod("{\"grantString\":\"111\"}", "会员积分奖励"), enter, texts);
            Assert.Equal(new[] { "扣减积分时，使用积分不能大于当前可用积分，请重试！" }, texts);
            Assert.Equal(new[] { "20.00 100.00", "20.00 140.00" }, shown);
        }

        [Fact]
        public void VipAccToSavAmtChecksTheOpenAndEditRightsAndAQueriedCard()
        {
            var mgr = TestHost.Init(true);
            var texts = new List<string>();
            Assert.Equal("1", Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"011\"}"), f => { }, texts).ErrorCode);
            bool? saveEnabled = null;
            Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"101\"}"),
                f => saveEnabled = ((ToolStrip)Member(f, "tlTitle")).Items["tliSave"].Enabled, texts);
            Run<FrmVipAccToSavAmt>(() => mgr.VipAccToSavAmt("{\"grantString\":\"111\"}"), f =>
            {
                ((TextBox)Member(f, "txtQVipNo")).Text = "8800999";
                ((ToolStrip)Member(f, "tlTitle")).Items["tliSave"].PerformClick();
            }, texts);
            Assert.False(saveEnabled);
            Assert.Equal(new[] { "您没有打开中台会员积分转储值的权限！请于管理员联系！", "请先查询正确的会员卡号！" }, texts);
        }
    }
}
