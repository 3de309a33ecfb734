/*
 * Drives the member settings dialog and the scan-code dialog through TestHost. The tests set their
 * private controls by name and check what reaches the INI file and the returned values.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static PubVIP.Tests.TestHost;

namespace PubVIP.Tests
{
    public class SettingFormTests
    {
        // Job 2: the reader settings go to PubVip.INI [vip], where the next Init reads them back.
        [Fact]
        public void ReaderSettingsOkWritesTheKeysInitReads()
        {
            string dir;
            PromManager mgr = TestHost.Init(false, out dir);
            string ini = Path.Combine(dir, "PubVip.INI");
            ResultClass r = null;
            // POSVIPSetting opens the dialog modally. Run posts the control changes and the OK
            // click to its loop and captures the JSON result once the dialog closes.
            Run<FrmPOSVipSetting>(() => r = Result(mgr.POSVIPSetting()), f =>
            {
                Member<ComboBox>(f, "cmbVipType").SelectedItem = "德卡D3";
                Member<ComboBox>(f, "cmbCom").SelectedItem = "USB";
                Member<ComboBox>(f, "cmbBaud").SelectedItem = "115200";
                Member<Button>(f, "btnOK").PerformClick();
            });
            // "1" is the success code, the same one InitAt demands of Init.
            Assert.Equal("1", r.ErrorCode);
            // Each read passes a default that differs from the expected value, so a pass shows the
            // key was really written.
            Assert.Equal("德卡D3", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_viptype", "NONE", ini));
            Assert.Equal("USB", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", ini));
            Assert.Equal("115200", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_baud", "9600", ini));

            // with the member card on a reader, the next Init builds the D3 on its USB port (100)
            SpContext.GetMcContext().sqliteHelp.ExecuteSql(
                "insert into t_zt_vip_system(vip_typeno,vip_sys_id,vip_sys_value) values('VIPTYPE','pos_vip_card_type','1')");
            try
            {
                // Reuses the same AppDir instead of making a new one, so this Init reads the
                // PubVip.INI that the dialog just wrote.
                InitAt(dir, false);
                // The finally block resets the static reader so later tests don't start with a D3
                // attached.
                Assert.Equal((short)100, Member<short>(Assert.IsType<D3_M1>(GVip.CardReadWirter), "_PortNum"));
            }
            finally { GVip.CardReadWirter = null; }
        }

        [Fact]
        public void ScanCodeEnterTakesTheCode()
        {
            using (var form = new FrmScanCode())
            {
                form.Show();
                var txt = Member<TextBox>(form, "txtCode");
                // The surrounding spaces check that the code is trimmed before it is kept.
                txt.Text = " 8800123 ";
                // OnKeyDown isn't reachable from outside the form, so it is called through
                // reflection with an Enter key.
                Member(txt, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("8800123", form.StrCodeNo);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
