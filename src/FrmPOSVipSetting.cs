using System;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 读卡器设置：读卡器类型、端口、波特率，保存在 PubVip.INI 的 [vip] 段，由 Init 读回
    /// </summary>
    public partial class FrmPOSVipSetting : FrmChild
    {
        public FrmPOSVipSetting()
        {
            InitializeComponent();
        }

        private void FrmPOSVipSetting_Load(object sender, EventArgs e)
        {
            InitBorder();

            // Same defaults as Init uses when a key is missing.
            string iniFile = SpContext.GetMcContext().Gparam.IniFilePath;
            SelectValue(cmbVipType, GFunc.SIIniFile.GetLocalSysParam("vip", "vip_viptype", "NONE", iniFile));
            SelectValue(cmbCom, GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", iniFile).ToUpper());
            SelectValue(cmbBaud, GFunc.SIIniFile.GetLocalSysParam("vip", "vip_baud", "9600", iniFile));
        }

        /// <summary>
        /// A value that is not in the list selects the first entry.
        /// </summary>
        private void SelectValue(ComboBox cmb, string value)
        {
            int index = cmb.Items.IndexOf(value);
            cmb.SelectedIndex = index < 0 ? 0 : index;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            string iniFile = SpContext.GetMcContext().Gparam.IniFilePath;
            GFunc.SIIniFile.SetLocalSysParam("vip", "vip_viptype", cmbVipType.Text, iniFile);
            GFunc.SIIniFile.SetLocalSysParam("vip", "vip_com", cmbCom.Text, iniFile);
            GFunc.SIIniFile.SetLocalSysParam("vip", "vip_baud", cmbBaud.Text, iniFile);

            base.btnOK_Click(sender, e);
        }
    }
}
