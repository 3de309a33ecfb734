using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PubVIP.Tests
{
    public class SettingFormTests
    {
        private static T Field<T>(object form, string name)
        {
            for (var t = form.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(form);
            }
            return default(T);
        }

        [Fact]
        public void ReaderSettingsOkWritesTheKeysInitReads()
        {
            string ini = Path.Combine(Path.GetTempPath(), "PubVip_" + Path.GetRandomFileName() + ".INI");
            SpContext.GetMcContext().Gparam = new GParm { IniFilePath = ini };
            using (var form = new FrmPOSVipSetting())
            {
                form.Show();
                Field<ComboBox>(form, "cmbVipType").SelectedItem = "德卡D3";
                Field<ComboBox>(form, "cmbCom").SelectedItem = "USB";
                Field<ComboBox>(form, "cmbBaud").SelectedItem = "115200";
                Field<Button>(form, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("德卡D3", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_viptype", "NONE", ini));
            Assert.Equal("USB", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", ini));
            Assert.Equal("115200", GFunc.SIIniFile.GetLocalSysParam("vip", "vip_baud", "9600", ini));
            File.Delete(ini);
        }

        [Fact]
        public void ScanCodeEnterTakesTheCode()
        {
            using (var form = new FrmScanCode())
            {
                form.Show();
                var txt = Field<TextBox>(form, "txtCode");
                txt.Text = " 8800123 ";
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(txt, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("8800123", form.StrCodeNo);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
