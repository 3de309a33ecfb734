/*
 * Shows one member card record in a borderless two-tab form. The operator looks the record up by
 * card id, can edit and save it, and can read or write the id on an IC card. A three-character
 * grant string decides three things: whether the form opens, whether saving is allowed, and
 * whether the form runs query-only with the fields disabled. Lookups from the Enter key, F5, the
 * toolbar or an IC read all end in RefreshVipInfo, which fills the controls, keeps the loaded
 * vip_no in txtVipCardId.Tag and sets vipInfoMod. Saving runs FrmCheckData, then SetDataVipInfo,
 * then the save call, and FrmCheckData stops unless a lookup came first. At each data step
 * Yun_YesOrNo "1" selects the yunVip calls and any other value selects the local
 * GVipInfoBll/GVipTypeBll calls, so a rule changed in one branch usually needs the same change in
 * the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using PubVIP.ExControl;
using Newtonsoft.Json;
using System.Collections;

namespace PubVIP
{
    /// <summary>
    /// Every handler in this form works on the controls of a single record at a time. State between
    /// a lookup and a save lives in txtVipCardId.Tag, _faceId and vipInfoMod.
    /// </summary>
    public class FrmVipCard : FrmBase
    {
        /// <summary>
        /// Context from SpContext.GetMcContext(). Its Gparam supplies the values read throughout:
        /// Yun_YesOrNo, VipCardType, VipSavCardType, ICInitBool, BranchNo, branchModel and OperId.
        /// </summary>
        SpContext _spCont;

        /// <summary>
        /// Filter values handed to SearchCodeHelper.GetData. Both constructors create it with
        /// exactly one slot, and FrmVipCard_Load writes "%" into slot 0 before fetching the
        /// branches, so that slot must exist before Load runs.
        /// </summary>
        public List<string> QueryValues { get; set; }
        /// <summary>
        /// Branch table filled once in FrmVipCard_Load. RefreshVipInfo searches it by type_no to
        /// show a branch as "[code]name", so it has to be loaded before any lookup.
        /// </summary>
        private DataTable branchDT { get; set; }
        #region 会员权限控制
        /// <summary>
        /// Three flag characters, each "1" or "0". Position 0 allows opening the form, position 1
        /// allows saving, and a "0" in position 2 switches to query-only mode. Load, LoadToolBar
        /// and the second constructor all index into it, so it must stay at least three characters
        /// long.
        /// </summary>
        private string _grantString = "111";
        /// <summary>
        /// Read from the vipmobile_noreport system parameter in Load. When "1", a mobile number
        /// already used by another member blocks the save instead of asking the operator.
        /// </summary>
        private bool vipPhoNoReport = false;
        /// <summary>
        /// Read from vip_no_write_ic. In local mode, when "1", VipCheckData refuses to write a card
        /// whose send_flag is already "1".
        /// </summary>
        private bool vipNoWrite = false;
        /// <summary>
        /// Read from vip_social_id. When "1", an identity number already used by another member
        /// blocks the save instead of asking.
        /// </summary>
        private bool vipNoSocial = false;
        /// <summary>
        /// True only while a successfully loaded record is on screen and not yet saved. Each lookup
        /// clears it at the start and sets it at the end, and a successful save clears it.
        /// btnEsc_Click reads it to offer saving and to keep the form open when that save fails.
        /// </summary>
        private bool vipInfoMod = false;

        #endregion

        /// <summary>
        /// Type lookups in local mode: combo rows, the saving_flag column and the
        /// acc_flag/saving_flag checks before writing a card.
        /// </summary>
        private GVipTypeBll gVipTBll = new GVipTypeBll();

        /// <summary>
        /// Member record reads, duplicate checks and saves in local mode.
        /// </summary>
        private GVipInfoBll _gvipBll = new GVipInfoBll();

        /// <summary>
        /// Used in place of both local objects whenever Yun_YesOrNo is "1".
        /// </summary>
        private YunVipBll yunVip = new YunVipBll();

        /// <summary>
        /// 人脸ID
        /// </summary>
        private string _faceId = string.Empty;
        /// <summary>
        /// The value loaded with the record. RefreshVipInfo sets it, FrmCheckData checks it is not
        /// bound to another member, and SetDataVipInfo sends it back on save. txtFaceId only shows
        /// a status text, not this id.
        /// </summary>
        public string faceId { get => _faceId; set => _faceId = value; }
        /// <summary>
        /// Card-kind filter from the second constructor. "QuerySAV" rejects cards whose type is not
        /// a saving type, and "QueryVIP" rejects saving-type cards. Any other value, including the
        /// empty default, applies no filter.
        /// </summary>
        string SavVipQuery = string.Empty;
        #region 样式
        /// <summary>
        /// Leaves the default grants and an empty query mode; QueryValues gets its one entry.
        /// </summary>
        public FrmVipCard()
        {
            // Builds the controls. The second constructor sets MenuModel.GrantEdit before calling
            // this, so the edit grant is in place before LoadToolBar reads it.
            InitializeComponent();

            // Same context as the second constructor, so both creation paths reach Load with
            // _spCont set.
            _spCont = SpContext.GetMcContext();
            // One empty slot so FrmVipCard_Load can assign QueryValues[0] without adding to the
            // list.
            QueryValues = new List<string>() { string.Empty };
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="grantString">权限串 1.打开会员窗口 2.修改会员资料 3.查询会员资料</param>
        /// <param name="YesOrNoQuery">会员查询 QuerySAV-储值卡 QueryVIP-全部会员 QueryICD--IC卡会员</param>
        public FrmVipCard(string grantString, string YesOrNoQuery)
        {
            // Saved first because the next line may rewrite it. The constructor's SavVipQuery
            // assignment comes after InitializeComponent.
            _grantString = grantString;
            // Normalises to three characters. An empty string becomes "111". A short string is
            // padded with "1"s and cut back to three: "1" gives "1111" and then "111", and "10"
            // gives "10111" and then "101". Longer strings are kept unchanged.
            if (_grantString == "") _grantString = "111"; else if (_grantString.Length < 3) _grantString = (_grantString + "111").Substring(0, 3);
            // The second character is the save grant. LoadToolBar later disables the Save item
            // when GrantEdit is false.
            MenuModel.GrantEdit = (_grantString.Substring(1, 1) == "1" ? true : false);
            InitializeComponent();

            _spCont = SpContext.GetMcContext();
            // Card-kind filter that RefreshVipInfo checks after the record is found.
            SavVipQuery = YesOrNoQuery;
            QueryValues = new List<string>() { string.Empty };
        }

        /// <summary>
        /// Runs the setup steps in order: grant check, connection, combos and default dates,
        /// optional query-only lock, system parameters, branch table, and finally the toolbar,
        /// which depends on the grant and the card-type parameters.
        /// </summary>
        private void FrmVipCard_Load(object sender, EventArgs e)
        {
            // No open grant: show the message and close through btnEsc_Click. vipInfoMod is still
            // false here, so that call goes straight to Close.
            if (_grantString.Substring(0, 1) != "1")
            {
                MsgBox.Show("您没有打开中台会员维护的权限！请于管理员联系！");
                btnEsc_Click(null, null);
                return;
            }
            // Skipped in the designer so the form can be edited without a database connection.
            if (!DesignMode)
            {
                if (!DBHelper.SetSqlConn())
                {
                    Close();
                }
            }
            //调用窗体边框美化
            InitBorder();
            // Fills the combos and default dates before InitQueryVip disables them and before any
            // lookup sets their Id values.
            InitData();
            // A "0" in the third grant position means query-only mode: the title changes and every
            // record field is disabled.
            if (_grantString.Substring(2, 1) == "0")
            {
                pnlTitle.Text = ("会员查询");
                InitQueryVip();
            }
            // System parameters are compared to the text "1" after SISString.Str2Str. Any other
            // value, including a missing one, leaves the flag false.
            vipPhoNoReport = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "vipmobile_noreport")) == "1";
            vipNoWrite = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "vip_no_write_ic")) == "1";
            vipNoSocial = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "vip_social_id")) == "1";
            ///加载所有门店
            QueryValues[0] = "%";
            // "%" is passed as the filter so the table holds every branch, which RefreshVipInfo
            // needs to name any card's branch.
            branchDT = SearchCodeHelper.GetData(SearchCodeFlag.BranchAll, QueryValues.ToArray());
            // Called last because it reads _grantString and the IC card parameters to enable or
            // disable items.
            LoadToolBar();
        }
        private void FrmVipCard_Shown(object sender, EventArgs e)
        {
            // The card id box is the starting point of every lookup, so it gets focus once the
            // form is visible.
            txtVipCardId.Focus();
        }
        private void FrmVipCard_KeyDown(object sender, KeyEventArgs e)
        {
            // F1, F2 and F6 first check the matching toolbar item's Enabled flag, so a shortcut
            // obeys the same grant and card-type rules that LoadToolBar applied. F5 and Esc are
            // always handled.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    //退出
                    btnEsc.Focus();
                    // Routed through the same method as the Exit button so unsaved changes are
                    // offered for saving.
                    btnEsc_Click(null, null);
                    break;
                case Keys.F1:
                    // The item is looked up by the Name that LoadToolBar assigns. Renaming that
                    // item would make this indexer return null.
                    if (!tlTitle.Items["tliReadIC"].Enabled) return;
                    btnReadIC_Click(null, null);
                    break;
                case Keys.F2:
                    if (!tlTitle.Items["tliSend"].Enabled) return;
                    btnSend_Click(null, null);
                    break;
                case Keys.F5:
                    btnQuery_Click(null, null);
                    break;
                case Keys.F6:
                    if (!tlTitle.Items["tliSave"].Enabled) return;
                    btnSave_Click(null, null);
                    break;
                case Keys.F9:
                    // F9 shows the basic tab and F10 the detail tab, matching the "&F9" and "&F10"
                    // captions.
                    tabVip.SelectedTab = tpm;
                    break;
                case Keys.F10:
                    tabVip.SelectedTab = tpd;
                    break;
                // Enter moves focus to the next control, giving keyboard entry without the mouse.
                case Keys.Return:
                    //回车切换焦点
                    SendKeys.Send("{TAB}");
                    break;
                // These keys are listed with no action.
                case Keys.F3:
                case Keys.F4:
                case Keys.F7:
                case Keys.F8:
                    break;
                default:
                    break;
            }

        }
        #endregion

        /// <summary>
        /// Builds the five toolbar items at runtime and sets their enabled state. Each item gets a
        /// fixed Name (tliQuery, tliReadIC, tliSend, tliSave, tliClose) that FrmVipCard_KeyDown and
        /// this method use to find it again. Protected and virtual so a derived form can build a
        /// different bar.
        /// </summary>
        protected virtual void LoadToolBar()
        {
            ToolStripItem tsi;
            tsi = tlTitle.Items.Add("查询(&F5)", Properties.Resources.查询, tlTitle_Query); tsi.TextImageRelation = TextImageRelation.ImageAboveText; tsi.Name = "tliQuery";
            tsi = tlTitle.Items.Add("读卡(&F1)", Properties.Resources.读IC卡, tlTitle_ReadIC); tsi.TextImageRelation = TextImageRelation.ImageAboveText; tsi.Name = "tliReadIC";
            tsi = tlTitle.Items.Add("写卡(&F2)", Properties.Resources.写IC卡, tlTitle_Send); tsi.TextImageRelation = TextImageRelation.ImageAboveText; tsi.Name = "tliSend";
            tsi = tlTitle.Items.Add("保存(&F6)", Properties.Resources.保存, tlTitle_Save); tsi.TextImageRelation = TextImageRelation.ImageAboveText; tsi.Name = "tliSave";
            tsi = tlTitle.Items.Add("退出(Esc)", Properties.Resources.退出, tlTitle_Esc); tsi.TextImageRelation = TextImageRelation.ImageAboveText; tsi.Name = "tliClose";
            // Only the Exit item is pushed to the right end of the bar.
            tsi.Alignment = ToolStripItemAlignment.Right;

            //权限控制
            if (MenuModel != null && !MenuModel.GrantEdit)
            {
                // No save grant in the second grant character.
                tlTitle.Items["tliSave"].Enabled = false;
            }
            //是否显示读取IC卡按钮
            if (_spCont.Gparam.VipCardType == "1" || _spCont.Gparam.VipSavCardType == "1")
            {
                tlTitle.Items["tliReadIC"].Enabled = true;
                tlTitle.Items["tliSend"].Enabled = true;
            }
            else
            {
                tlTitle.Items["tliReadIC"].Enabled = false;
                tlTitle.Items["tliSend"].Enabled = false;
            }
            //查询模式不可写卡、保存
            if (_grantString.Substring(2, 1) == "0")
            {
                tlTitle.Items["tliSend"].Enabled = false;
                tlTitle.Items["tliSave"].Enabled = false;
            }
        }

        /// <summary>
        /// Each toolbar handler forwards to the matching button handler with null arguments. Those
        /// handlers ignore sender and e, so keys, toolbar and buttons share one code path.
        /// </summary>
        protected virtual void tlTitle_Query(object sender, EventArgs e)
        {
            btnQuery_Click(null, null);
        }
        protected virtual void tlTitle_ReadIC(object sender, EventArgs e)
        {
            btnReadIC_Click(null, null);
        }
        protected virtual void tlTitle_Send(object sender, EventArgs e)
        {
            btnSend_Click(null, null);
        }
        protected virtual void tlTitle_Save(object sender, EventArgs e)
        {
            btnSave_Click(null, null);
        }
        protected virtual void tlTitle_Esc(object sender, EventArgs e)
        {
            btnEsc_Click(null, null);
        }
        #region 操作事件

        /// <summary>
        /// Looks the card up when focus leaves the id box, except when focus is moving to Exit. In
        /// that case leaving should close the form, not run a lookup that may show a message first.
        /// </summary>
        private void txtVipCardId_Leave(object sender, EventArgs e)
        {
            if (btnEsc.Focused)
            {
                return;
            }
            RefreshVipInfo();
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Every lookup path ends in RefreshVipInfo. This handler adds nothing beyond that
            // call.
            RefreshVipInfo();
        }

        #endregion

        /// <summary>
        /// Validation returns first, so a failed check never touches the entity or the store. Only
        /// the save calls are inside the try block. Exceptions thrown in FrmCheckData or
        /// SetDataVipInfo are not caught here.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!FrmCheckData())
            {
                return;
            }
            t_zt_vip_info vipInfo = new t_zt_vip_info();
            SetDataVipInfo(vipInfo);
            try
            {
                bool isSucess = false;
                // Cloud mode calls UpdateVipInfoNew. Local mode calls SaveVipInfo. Both report
                // success as a bool.
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    isSucess = yunVip.UpdateVipInfoNew(vipInfo);
                }
                else
                {
                    isSucess = _gvipBll.SaveVipInfo(vipInfo);
                }
                if (isSucess)
                {
                    //如果本地模式 则新开卡 批发门店赋值为当前门店 vip_no vip_send_flag 当前门店 
                    if (_spCont.Gparam.Yun_YesOrNo != "1")
                    {
                        // Local mode only. When GetVipSendCheck returns false for this vip_no, the
                        // send branch is set to the operator's current branch.
                        bool send_flag = _gvipBll.GetVipSendCheck(vipInfo.vip_no);
                        if (!send_flag)
                        {
                            _gvipBll.UpdateVipSendBranch(vipInfo.vip_no, _spCont.Gparam.BranchNo);
                        }
                    }
                    // Cleared only on success. On failure it stays true, which btnEsc_Click uses
                    // to keep the form open.
                    vipInfoMod = false;
                    MsgBox.Show("保存成功!");
                    // The log line records the operator id from the context, not the member.
                    LogWriter.WriteLog("会员信息保存成功！操作员：" + _spCont.Gparam.OperId.ToString().Trim(), false);
                }
                else
                {
                    MsgBox.Show("保存失败!");
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError("保存失败！" + ex.Message);
            }

        }

        /// <summary>
        /// Exit path for the button, Esc key and toolbar. Focus moves to btnEsc first so the card
        /// box Leave handler and RefreshVipInfo see it focused and skip a lookup. If a loaded
        /// record is on screen, the operator is asked whether to save. Choosing No closes without
        /// saving.
        /// </summary>
        private void btnEsc_Click(object sender, EventArgs e)
        {
            btnEsc.Focus();
            if (vipInfoMod)
            {
                if (MsgBox.ShowYesNo(string.Format("当前已查询会员，是否需要保存修改的会员信息？")) == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                    // The save failed or was refused by validation, so vipInfoMod is still true
                    // and the form stays open with the edits.
                    if (vipInfoMod) return;
                }
            }
            Close();
        }

        /// <summary>
        /// Compares the trimmed texts only when both boxes have content, so leaving one box empty
        /// raises no message here. FrmCheckData repeats the comparison with no empty exemption.
        /// </summary>
        private void txtRePassword_Leave(object sender, EventArgs e)
        {
            if (txtPassword.Text.Trim().Length > 0 && txtRePassword.Text.Trim().Length > 0)
            {
                if ((!txtPassword.Text.Trim().Equals(txtRePassword.Text.Trim())))
                {
                    MsgBox.Show("两次输入密码不一致，请重新输入！");
                    txtRePassword.Focus();
                    return;
                }
            }
        }

        private void txtPassword_Leave(object sender, EventArgs e)
        {
            // Leaving a non-empty password box runs the same comparison as leaving the retype box.
            if (txtPassword.Text.Trim().Length > 0)
            {
                txtRePassword_Leave(null, null);
            }
        }

        /// <summary>
        /// Works only when an IC card type is configured and ICInitBool is set. Otherwise the key
        /// or button does nothing.
        /// </summary>
        private void btnReadIC_Click(object sender, EventArgs e)
        {
            if (_spCont.Gparam.VipCardType == "1" || _spCont.Gparam.VipSavCardType == "1")
            {
                if (_spCont.Gparam.ICInitBool)
                {
                    string cardId = "";
                    // A MsgCheck result of "-1" is treated as no card, and a "-1" returned by
                    // GetCardID is mapped to empty too. Either way the id box is cleared and no
                    // lookup runs.
                    if (GFunc.MsgCheck() != "-1")
                        cardId = GFunc.GetCardID();
                    else
                        cardId = "-1";
                    if (cardId == "-1") cardId = "";
                    txtVipCardId.Text = cardId.Trim();
                    if (cardId == string.Empty) return;
                    // A card id was read, so the usual lookup path runs on it.
                    btnQuery_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Writes the loaded member's vip_no, taken from txtVipId rather than the typed id, to the
        /// card. It stops at the first failed check: card-kind check, then VipCheckData, then
        /// GFunc.SetCardId. Each check shows its own message.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (_spCont.Gparam.VipCardType == "1" || _spCont.Gparam.VipSavCardType == "1")
            {
                if (_spCont.Gparam.ICInitBool)
                {
                    string vipNo = txtVipId.Text.Trim();
                    if (string.IsNullOrEmpty(vipNo) || vipNo == "")
                    {
                        return;
                    }
                    // VipCardType "1" requires an integral-type card, with acc_flag checked.
                    // Otherwise the saving-card check on saving_flag applies.
                    if (_spCont.Gparam.VipCardType == "1")
                    {
                        if (!VipSendCardCheck(vipNo))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!SavSendCardCheck(vipNo))
                        {
                            return;
                        }
                    }
                    if (!VipCheckData(vipNo))
                    {
                        return;
                    }
                    // Stops without a message here if the write call reports failure.
                    if (!GFunc.SetCardId(vipNo))
                    {
                        return;
                    }
                    //发卡后门店不可修改
                    txtBranchNo.Enabled = false;
                }
                else
                    MsgBox.Show("卡类型为非IC卡，不可写卡！");
            }
            else
                MsgBox.Show("卡类型为非IC卡，不可写卡！");
        }

        #region 方法

        /// <summary>
        /// Protected and virtual so a derived form can fill the combos differently. The default
        /// dates here are shown until a lookup replaces them.
        /// </summary>
        protected virtual void InitData()
        {
            InitVipComb(ucmbVipType, "type");
            InitVipComb(ucbxCardStatus, "status");
            InitVipComb(ucmbBth, "bth_flag");
            InitVipComb(ucmbMarriage, "marriage");
            InitVipComb(ucmbBlood, "blood_type");
            InitVipComb(ucmbSalary, "salary_level");
            InitVipComb(ucmbDegree, "degree");

            // Birthday defaults to ten years before today. Membership and validity start today,
            // and validity ends one year later.
            udtpBirthday.DateValue = DateTime.Today.AddYears(-10);
            udtMember.DateValue = DateTime.Today;
            udtBegin.DateValue = DateTime.Today;
            udtEnd.DateValue = DateTime.Today.AddYears(1);
        }

        /// <summary>
        /// 绑定下拉框
        /// </summary>
        /// <param name="cmbData"></param>
        private void InitVipComb(UCCombList cmbData, string data)
        {
            // Builds a Hashtable of trimmed key to trimmed display text from two columns of the
            // table chosen by the data tag, then binds it to the combo. Hashtable.Add throws on a
            // repeated key, so each key column value must be unique.
            string key = string.Empty;
            string value = string.Empty;
            DataTable dt = null;
            Hashtable htb = new Hashtable();
            cmbData.ResetText();
            // The member type table and, in cloud mode, the marriage and salary lists come from
            // the cloud sources. Every other list always comes from the local t_zt_vip_info
            // definitions.
            switch (data)
            {
                case "type":
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        dt = yunVip.GetYunVipType();
                    }
                    else
                    {
                        dt = gVipTBll.GetVipType();
                    }
                    key = "type_no";
                    value = "type_name";
                    break;
                case "status":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "status");
                    key = "status";
                    value = "status_name";
                    break;
                case "bth_flag":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "bth_flag");
                    key = "bth_flag";
                    value = "bth_flag_name";
                    break;
                case "marriage":
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        dt = GPubClass.GetComboTableData("t_zt_vip_info_yun", "marriage");
                    }
                    else
                    {
                        dt = GPubClass.GetComboTableData("t_zt_vip_info", "marriage");
                    }
                    key = "marriage";
                    value = "marriage_name";
                    break;
                case "salary_level":
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        dt = GPubClass.GetComboTableData("t_zt_vip_info_yun", "salary_level");
                    }
                    else
                    {
                        dt = GPubClass.GetComboTableData("t_zt_vip_info", "salary_level");
                    }
                    key = "salary_level";
                    value = "salary_level_name";
                    break;
                case "vip_sex":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "vip_sex");
                    key = "vip_sex";
                    value = "vip_sex_name";
                    break;
                case "blood_type":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "blood_type");
                    key = "blood_type";
                    value = "blood_type_name";
                    break;
                case "degree":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "degree");
                    key = "degree";
                    value = "degree_name";
                    break;
                default:
                    break;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Keys are what the combo Id holds and what SetDataVipInfo saves. Values are what
                // the operator sees.
                htb.Add(dr[key].ToString().Trim(), dr[value].ToString().Trim());
            }
            cmbData.SetHashTableData(htb);
        }


        /// <summary>
        /// 刷新会员资料
        /// </summary>
        private void RefreshVipInfo()
        {
            // Skips the lookup when the form is closing via Exit or already disposed, so no
            // message box appears during exit.
            if (btnEsc.Focused || btnEsc.IsDisposed)
            {
                //按取消键 不处理
                return;
            }
            // Cleared before any early return, so a failed or abandoned lookup never leaves Exit
            // offering to save an old record.
            vipInfoMod = false;
            string vipNo = txtVipCardId.Text.Trim();
            // Empty input just returns focus to the box without a message.
            if (string.IsNullOrEmpty(vipNo))
            {
                txtVipCardId.Focus();
                return;
            }
            // Accepts one or more ASCII letters, digits, question marks, colons, semicolons or
            // commas. "A12;3" passes. "A-12" fails on the hyphen and clears the box.
            if (System.Text.RegularExpressions.Regex.Match(vipNo, @"^[A-Za-z0-9\?\:\;\,]+$").Success == false)
            {
                MsgBox.Show("卡ID只能由英文字母、数字以及英文状态下的问号、冒号、逗号，分号组成！请重新输入！");
                txtVipCardId.Text = "";
                txtVipCardId.Focus();
                txtVipCardId.SelectAll();
                return;
            }
            t_zt_vip_info vipInfo = new t_zt_vip_info();
            // Cloud mode fetches the record directly by the typed id.
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                vipInfo = yunVip.GetVipInfoMod(vipNo);
            }
            else
            {
                // Local mode: the pos_vipscan parameter decides how GetVipInfoDt matches the typed
                // value. When scanning is on and several rows come back, the operator picks one in
                // FrmVipList, and cancelling returns without clearing the form. A single row
                // supplies its vip_no in place of the typed text. No rows, or a null table, means
                // the typed text is used as the vip_no.
                bool scanPos = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";
                DataTable dtOutVip = _gvipBll.GetVipInfoDt(vipNo, scanPos);
                if (dtOutVip != null && scanPos == true && dtOutVip.Rows.Count > 1)
                {
                    FrmVipList FrmVip = new FrmVipList(dtOutVip);
                    FrmVip.IsInputVip = true;
                    FrmVip.FrmTitleTxt = "会员查询";
                    FrmVip.ShowDialog();
                    if (FrmVip.SelectRow == null)
                    {
                        return;
                    }
                    vipNo = SISString.TryStr(FrmVip.SelectRow.Cells["vip_no"].Value).Trim();
                }
                else if (dtOutVip != null && dtOutVip.Rows.Count == 1)
                {
                    vipNo = dtOutVip.Rows[0]["vip_no"].ToString().Trim();
                }
                vipInfo = _gvipBll.GetVipInfoMod(vipNo, true);
            }
            // A null record or one without vip_no counts as not found. The box and every field are
            // cleared.
            if (vipInfo == null || vipInfo != null && string.IsNullOrEmpty(vipInfo.vip_no))
            {
                MsgBox.Show("输入会员卡号不存在！请重试！");
                txtVipCardId.Focus();
                txtVipCardId.Text = "";
                EmptyData();
                return;
            }
            // With branchModel "2", a card owned by another branch is rejected as if it did not
            // exist.
            if (_spCont.Gparam.branchModel == "2" && vipInfo != null && vipInfo.branch_no != _spCont.Gparam.BranchNo)
            {
                //批零门店
                MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                txtVipCardId.Focus();
                txtVipCardId.Text = "";
                EmptyData();
                return;
            }
            // Despite the names, YesOrNoSAV ends up true when the card type is not a saving type,
            // and YesOrNoVIP when it is. In local mode exactly one of them is set. In cloud mode,
            // a type record that cannot be found leaves both false, so neither filter below
            // rejects the card.
            bool YesOrNoSAV = false;
            bool YesOrNoVIP = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                t_zt_vip_type vipTypeInfo = yunVip.GetVipTypeMod(vipInfo.type_no);
                if (vipTypeInfo != null && vipTypeInfo.saving_flag != "1")
                {
                    YesOrNoSAV = true;
                }
                else if (vipTypeInfo != null && vipTypeInfo.saving_flag.Trim() == "1")
                {
                    YesOrNoVIP = true;
                }
            }
            else
            {
                string savId = gVipTBll.GetVipTypeColumnData("saving_flag", vipInfo.type_no).Trim();
                if (savId != "1")
                {
                    YesOrNoSAV = true;
                }
                else if (savId == "1")
                {
                    YesOrNoVIP = true;
                }
            }
            // Example: a card whose type has saving_flag "1" sets YesOrNoVIP. It passes in
            // "QuerySAV" mode and is rejected with the saving-card message in "QueryVIP" mode.
            if (SavVipQuery == "QuerySAV")
            {
                if (YesOrNoSAV)
                {
                    MsgBox.Show("此卡为非充值卡，请使用会员卡查询，请重试！");
                    txtVipCardId.Focus();
                    txtVipCardId.SelectAll();
                    EmptyData();
                    return;
                }
            }
            if (SavVipQuery == "QueryVIP")
            {
                if (YesOrNoVIP)
                {
                    MsgBox.Show("此卡为充值卡，请使用充值卡查询，请重试！");
                    txtVipCardId.Focus();
                    txtVipCardId.SelectAll();
                    EmptyData();
                    return;
                }
            }
            // Fallbacks for missing dates. start, the current time, fills birthday when it is
            // absent or equals 1970-01-01, and also fills a missing start date or membership date.
            // end, one year from today, fills a missing end date.
            DateTime start = System.DateTime.Now;
            DateTime end = DateTime.Today.AddYears(1);
            //类型
            ucmbVipType.Id = vipInfo.type_no;
            //卡面卡号
            txtVipId.Text = vipInfo.vip_no;
            // Filling starts here. Each text field shows "" for a null value, and the card status
            // shows "0".
            txtCardFlow.Text = vipInfo.card_flowno;
            //会员姓名
            txtVipName.Text = vipInfo.vip_name;
            //性别
            if (vipInfo.vip_sex == "男")
            {
                // Only "男" selects male. Any other value, including null or empty, selects female,
                // and the save then writes "女".
                rbMale.Checked = true;
                rbFeMale.Checked = false;
            }
            else
            {
                rbMale.Checked = false;
                rbFeMale.Checked = true;
            }
            //电子邮箱
            txtEmail.Text = vipInfo.vip_email;
            //会员生日
            udtpBirthday.DateValue = (!vipInfo.birthday.HasValue || vipInfo.birthday == SISString.TryDateTime("1970-01-01")) ? start : vipInfo.birthday.Value;
            //公/农历
            ucmbBth.Id = (vipInfo.bth_flag == null) ? "" : vipInfo.bth_flag;
            //电话
            txtVipTel.Text = (vipInfo.vip_tel == null) ? "" : vipInfo.vip_tel;
            //手机
            txtMobile.Text = (vipInfo.mobile == null) ? "" : vipInfo.mobile;
            //密码
            txtPassword.Text = "";
            txtRePassword.Text = "";
            // The stored vip_pwd is put into both boxes so FrmCheckData's equality check passes
            // when the password is not touched. On save, SetDataVipInfo passes the retype box text
            // through GFunc.StrEncrypt.
            if (!string.IsNullOrEmpty(vipInfo.vip_pwd))
            {
                txtPassword.Text = vipInfo.vip_pwd;
                txtRePassword.Text = vipInfo.vip_pwd;
            }
            //通讯地址
            txtVipAddress.Text = (vipInfo.vip_add == null) ? "" : vipInfo.vip_add;
            //卡状态
            ucbxCardStatus.Id = (vipInfo.status == null) ? "0" : vipInfo.status;
            //有效期始
            udtBegin.DateValue = (vipInfo.start_date == null) ? start : vipInfo.start_date.Value;
            //有效期止
            udtEnd.DateValue = (vipInfo.end_date == null) ? end : vipInfo.end_date.Value;
            //会费
            nudVipTax.Value = vipInfo.vip_tax;
            //入会日期
            udtMember.DateValue = vipInfo.member_date == null ? start : vipInfo.member_date.Value;
            //母卡卡号
            txtFather.Text = (vipInfo.father_card == null) ? "" : vipInfo.father_card;
            //推荐卡号
            txtRecend.Text = (vipInfo.recommend_card == null) ? "" : vipInfo.recommend_card;
            //累计积分
            nudSumnum.Value = vipInfo.sum_salenum;
            //剩余积分
            nudAccIntegral.Value = vipInfo.acc_integral;
            //卡余额
            nudRedAmount.Value = vipInfo.residual_amt;
            //身份证号
            txtSocial.Text = (vipInfo.social_id == null) ? "" : vipInfo.social_id;
            //门店
            if (!string.IsNullOrEmpty(vipInfo.branch_no))
            {
                // Single quotes are doubled so the branch code is a valid DataTable.Select
                // literal. A match is shown as "[code]name": a row with type_no "01" and type_name
                // "Main" shows "[01]Main". A branch code not in the table is shown raw.
                DataRow[] drs = branchDT.Select("type_no = '" + vipInfo.branch_no.Replace("'", "''") + "'");
                if (drs.Length > 0 && !string.IsNullOrEmpty(drs[0]["type_no"].ToString()))
                {
                    txtBranchNo.Text = "[" + drs[0]["type_no"].ToString().Trim() + "]" + drs[0]["type_name"].ToString().Trim();
                }
                else
                {
                    txtBranchNo.Text = (vipInfo.branch_no == null) ? _spCont.Gparam.BranchNo : vipInfo.branch_no;
                }
            }
            else
            {
                // A null branch code shows the operator's current branch. An empty one shows
                // empty.
                txtBranchNo.Text = (vipInfo.branch_no == null) ? _spCont.Gparam.BranchNo : vipInfo.branch_no;
            }
            //婚姻状况
            ucmbMarriage.Id = (vipInfo.marriage == null) ? "" : vipInfo.marriage;
            //微信ID
            txtWxid.Text = (vipInfo.wx_id == null) ? "" : vipInfo.wx_id;
            //面部识别
            if (!string.IsNullOrEmpty(vipInfo.face_id))
            {
                // Only the status text is shown. The id itself is kept in _faceId below.
                txtFaceId.Text = "已认证";
            }
            else
            {
                txtFaceId.Text = "未录入";
            }
            //民族
            txtNation.Text = (vipInfo.nation == null) ? "" : vipInfo.nation;
            //公司
            txtCompany.Text = (vipInfo.company == null) ? "" : vipInfo.company;
            //血型
            ucmbBlood.Id = (vipInfo.blood_type == null) ? "" : vipInfo.blood_type;
            //户口地址
            txtRegPlace.Text = (vipInfo.reg_place == null) ? "" : vipInfo.reg_place;
            //出生地
            txtHomeliace.Text = (vipInfo.homeplace == null) ? "" : vipInfo.homeplace;
            //居住地
            txtLivePlace.Text = (vipInfo.live_place == null) ? "" : vipInfo.live_place;
            //邮编
            txtZip.Text = (vipInfo.vip_zip == null) ? "" : vipInfo.vip_zip;
            //职务
            txtDuty.Text = (vipInfo.duty == null) ? "" : vipInfo.duty;
            //收入水平
            ucmbSalary.Id = (vipInfo.salary_level == null) ? "" : vipInfo.salary_level;
            //身高
            txtHeight.Text = (vipInfo.height.ToString() == null) ? "0" : vipInfo.height.ToString();
            //体重
            txtWeight.Text = (vipInfo.weight.ToString() == null) ? "0" : vipInfo.weight.ToString();
            //文化程度
            ucmbDegree.Id = (vipInfo.degree == null) ? "" : vipInfo.degree;
            //爱好
            txtFavor.Text = (vipInfo.favor == null) ? "" : vipInfo.favor;
            //备注
            txtMemo.Text = (vipInfo.memo == null) ? "" : vipInfo.memo;
            // Kept for FrmCheckData's binding check and SetDataVipInfo's save. A record without a
            // face id sets it to that value.
            _faceId = vipInfo.face_id;
            // The Tag holds the loaded vip_no. FrmCheckData refuses to save unless the box text
            // still equals it, so edits are saved only to the record just loaded. Typing a
            // different id without a new lookup blocks saving.
            txtVipCardId.Tag = vipInfo.vip_no;
            // The box is rewritten with the vip_no even when the lookup started from a scanned or
            // card-face value, so the Tag comparison holds.
            txtVipCardId.Text = vipInfo.vip_no;
            // Set only after every field is filled. The early returns above leave it false.
            vipInfoMod = true;
        }

        /// <summary>
        /// 保存前数据校验
        /// </summary>
        /// <returns></returns>
        private bool FrmCheckData()
        {
            // Checks run in a fixed order and the first failure returns false. Some duplicates
            // only ask for a Yes/No and let the save continue on Yes.
            string tempValue = string.Empty;
            string cardNo = string.Empty;
            //修改前查询出的会员号
            if (txtVipCardId.Tag == null || txtVipCardId.Tag.ToString() != txtVipCardId.Text.Trim())
            {
                MsgBox.Show("请先查询正确的会员卡号！");
                return false;
            }
            cardNo = txtVipId.Text.ToString().Trim();
            tempValue = txtCardFlow.Text.ToString().Trim();
            // Both the member number and the card-face number must be present. Otherwise it
            // returns false with no message.
            if (string.IsNullOrEmpty(cardNo) || string.IsNullOrEmpty(tempValue))
            {
                return false;
            }
            if (string.IsNullOrEmpty(tempValue))
            {
                MsgBox.Show("卡面卡号不能为空！");
                return false;
            }
            //校验会员类型
            tempValue = ucmbVipType.Id.Trim();
            // A member type must be chosen in the combo.
            if (string.IsNullOrEmpty(tempValue))
            {
                MsgBox.Show("会员类别不能为空！");
                return false;
            }
            // Cloud mode also rejects a type outside its validity window: a type whose start_date
            // is after today or whose end_date is before today cannot be saved.
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                t_zt_vip_type vipInfo = yunVip.GetVipTypeMod(tempValue);
                if (vipInfo != null)
                {
                    if (vipInfo.start_date > DateTime.Now.Date || vipInfo.end_date < DateTime.Now.Date)
                    {
                        MsgBox.Show("会员类别[" + tempValue + "]已过有效期，此类别不可用，请重试！");
                        return false;
                    }
                }
            }
            //校验会员姓名
            tempValue = txtVipName.Text.ToString().Trim();
            // The name length limit of 20 is measured with SISString.GetValueLeng, as are the
            // field limits at the end of this method.
            if (SISString.GetValueLeng(tempValue.Trim()) > 20)
            {
                MsgBox.Show("会员姓名输入超长，请重新输入！");
                return false;
            }
            // Duplicate-name, telephone and WeChat checks run in local mode only. GetRepeatColumn
            // receives cardNo, the member number being saved.
            if (!string.IsNullOrEmpty(tempValue) && _spCont.Gparam.Yun_YesOrNo != "1" && _gvipBll.GetRepeatColumn("vip_name", tempValue, cardNo))
            {
                if (MsgBox.ShowYesNo(string.Format("已存在相同姓名：[" + tempValue + "]的会员,是否保存？")) != DialogResult.Yes)
                {
                    return false;
                }
            }
            //校验会员手机号码
            tempValue = txtMobile.Text.ToString().Trim();
            if (!string.IsNullOrEmpty(tempValue))
            {
                // Accepts 11 digits: "1", then a digit from 2 to 9, then nine more digits.
                // "13800001111" passes. "11800001111" fails on the second digit, and ten digits
                // fail on length.
                string Expression = @"^(1(2|3|4|5|6|7|8|9)[0-9])\d{8}$";//定义验证表达式
                Regex reg = new Regex(Expression);//定义正则表达式
                if (!reg.IsMatch(tempValue))
                {
                    MsgBox.Show("会员手机号码格式输入错误，请重新输入！");
                    txtMobile.Focus();
                    return false;
                }
                else
                {
                    bool isCheck = false;
                    string errorMsg = string.Empty;
                    // Cloud mode reports duplicates through its return value and other problems
                    // through errorMsg. Local mode encrypts the number with GFunc.StrEncryptPhone
                    // and passes the encrypted form to GetRepeatColumn.
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        isCheck = yunVip.GetVipMobileCheck(tempValue, cardNo, ref errorMsg);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(tempValue))
                        {
                            tempValue = GFunc.StrEncryptPhone(tempValue);
                        }
                        isCheck = _gvipBll.GetRepeatColumn("vip_mobile", tempValue, cardNo);
                    }
                    // A duplicate blocks the save when vipPhoNoReport is on. Otherwise the
                    // operator chooses whether to continue.
                    if (isCheck)
                    {
                        if (vipPhoNoReport)
                        {
                            MsgBox.Show("已启用会员手机号不可重复，当前会员手机号码已存在，请重新输入！");
                            txtMobile.Focus();
                            return false;
                        }
                        if (MsgBox.ShowYesNo(string.Format("已存在相同手机号码：[" + txtMobile.Text.ToString().Trim() + "]的会员,是否保存？")) != DialogResult.Yes)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // No duplicate, but the cloud check returned an error text. The save stops
                        // with focus on the mobile box and no message from this method.
                        if (errorMsg.Length > 0)
                        {
                            txtMobile.Focus();
                            return false;
                        }
                    }
                }

            }
            //校验会员固话
            tempValue = txtVipTel.Text.ToString().Trim();
            // Duplicate telephone numbers only ask for confirmation and never block.
            if (!string.IsNullOrEmpty(tempValue) && _spCont.Gparam.Yun_YesOrNo != "1" && _gvipBll.GetRepeatColumn("vip_tel", tempValue, cardNo))
            {
                if (MsgBox.ShowYesNo(string.Format("已存在相同电话号码：[" + tempValue + "]的会员,是否保存？")) != DialogResult.Yes)
                {
                    return false;
                }
            }
            //校验身份证号
            tempValue = txtSocial.Text.ToString().Trim();
            // Identity number follows the same pattern as the mobile check, with vipNoSocial
            // deciding whether a duplicate blocks the save or only asks.
            if (!string.IsNullOrEmpty(tempValue))
            {
                bool isCheck = false;
                string errorMsg = string.Empty;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    isCheck = yunVip.GetVipCertNoCheck(tempValue, cardNo, ref errorMsg);
                }
                else
                {
                    isCheck = _gvipBll.GetRepeatColumn("social_id", tempValue, cardNo);
                }
                if (isCheck)
                {
                    if (vipNoSocial)
                    {
                        MsgBox.Show("此身份证号码已开过会员卡，不能重复使用！");
                        txtSocial.Focus();
                        return false;
                    }
                    if (MsgBox.ShowYesNo("此身份证号码已开过会员卡，是否继续使用此身份证号开卡！") != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                else
                {
                    if (errorMsg.Length > 0)
                    {
                        txtSocial.Focus();
                        return false;
                    }
                }

            }
            //判断有效期
            if (udtBegin.DateValue > udtEnd.DateValue)
            {
                // Equal start and end dates are allowed.
                MsgBox.Show("［有效期止］必须大于等于［有效期始］！");
                return false;
            }
            //判断密码输入
            if (!(txtPassword.Text.Trim().Equals(txtRePassword.Text.Trim())))
            {
                // Unlike the Leave handlers, this has no empty exemption: "abc" in one box and
                // nothing in the other fails here.
                MsgBox.Show("两次输入密码不一致，请重新输入！");
                txtRePassword.Focus();
                return false;
            }
            //验证母卡卡号
            tempValue = txtFather.Text.ToString().Trim();
            // The parent card must differ from the member being saved and must exist in the store
            // for the current mode.
            if (!string.IsNullOrEmpty(tempValue))
            {
                if (tempValue == cardNo)
                {
                    MsgBox.Show("输入的母卡会员号[" + tempValue + "]不能与当前会员号重复！请重新输入！");
                    return false;
                }
                // && binds tighter than ||, so this reads as (local mode and not found locally) or
                // (cloud mode and not found in cloud).
                if (_spCont.Gparam.Yun_YesOrNo != "1" && (!_gvipBll.GetVipNoCheck(tempValue)) || _spCont.Gparam.Yun_YesOrNo == "1" && (!yunVip.GetVipNoCheck(tempValue)))
                {
                    MsgBox.Show("输入的母卡会员号[" + tempValue + "]不存在！请重新输入！");
                    txtFather.Focus();
                    txtFather.SelectAll();
                    return false;
                }

            }
            //验证推荐卡号
            tempValue = txtRecend.Text.ToString().Trim();
            // The recommender card has the same two rules as the parent card: not the current
            // member, and must exist.
            if (!string.IsNullOrEmpty(tempValue))
            {
                if (tempValue == cardNo)
                {
                    MsgBox.Show("输入的推荐人会员号[" + tempValue + "]不能与当前会员号重复！请重新输入！");
                    return false;
                }
                if (_spCont.Gparam.Yun_YesOrNo != "1" && (!_gvipBll.GetVipNoCheck(tempValue)) || _spCont.Gparam.Yun_YesOrNo == "1" && (!yunVip.GetVipNoCheck(tempValue)))
                {
                    MsgBox.Show("输入的推荐人会员号[" + tempValue + "]不存在！请重新输入！");
                    txtRecend.Focus();
                    txtRecend.SelectAll();
                    return false;
                }

            }
            tempValue = txtHeight.Text.ToString().Trim();
            // Height and weight go through SISString.TryInt, and any result above 998 is refused.
            if (SISString.TryInt(tempValue) > 998)
            {
                MsgBox.Show("您输入的身高不合理，应在0--999之间请重新输入！");
                txtHeight.Focus();
                return false;
            }
            tempValue = txtWeight.Text.ToString().Trim();
            if (SISString.TryInt(tempValue) > 998)
            {
                MsgBox.Show("您输入的体重不合理，应在0--999之间请重新输入！");
                txtWeight.Focus();
                return false;
            }
            tempValue = nudVipTax.Value.ToString().Trim();
            // The fee is refused above 999999999 after SISString.TryDec.
            if (SISString.TryDec(tempValue) > 999999999)
            {
                MsgBox.Show("您输入的会费不合理，请重新输入！");
                nudVipTax.Focus();
                return false;
            }
            tempValue = _faceId;
            // A face id may belong to only one member. Local mode passes cardNo to
            // GetRepeatColumn. The cloud call receives the face id alone.
            if (!string.IsNullOrEmpty(tempValue))
            {
                bool isCheck = false;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    isCheck = yunVip.GetVipFaceidCheck(tempValue);
                }
                else
                {
                    isCheck = _gvipBll.GetRepeatColumn("face_id", tempValue, cardNo);
                }
                if (isCheck)
                {
                    MsgBox.Show("人脸识别ID已与其他会员绑定！");
                    return false;
                }

            }
            tempValue = txtWxid.Text.ToString().Trim();
            // A WeChat id already bound to another member always blocks the save in local mode.
            if (!string.IsNullOrEmpty(tempValue) && _spCont.Gparam.Yun_YesOrNo != "1" && _gvipBll.GetRepeatColumn("wx_id", tempValue, cardNo))
            {
                MsgBox.Show("微信ID已与其他会员绑定！");
                return false;
            }
            // Each over-long field overwrites StrValue, so only the last failing field in this
            // order is named. If both the mobile and memo texts are too long, the message names
            // 备注. Limits are 20 for most fields, 50 for places and company, 60 for WeChat, and 100
            // for address and memo.
            bool isWithray = false;
            string StrValue = string.Empty;
            if (SISString.GetValueLeng(txtCardFlow.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "卡面卡号";
            }
            if (SISString.GetValueLeng(txtHomeliace.Text.Trim()) > 50)
            {
                isWithray = true;
                StrValue = "出生地";
            }
            if (SISString.GetValueLeng(txtNation.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "民族";
            }
            if (SISString.GetValueLeng(txtVipTel.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "电话";
            }
            if (SISString.GetValueLeng(txtMobile.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "手机号";
            }
            if (SISString.GetValueLeng(txtEmail.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "邮箱";
            }
            if (SISString.GetValueLeng(txtZip.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "邮编";
            }
            if (SISString.GetValueLeng(txtPassword.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "密码";
            }
            if (SISString.GetValueLeng(txtRePassword.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "重复密码";
            }
            if (SISString.GetValueLeng(txtFather.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "母卡卡号";
            }
            if (SISString.GetValueLeng(txtRecend.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "推荐卡号";
            }
            if (SISString.GetValueLeng(txtSocial.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "身份证号";
            }
            if (SISString.GetValueLeng(txtVipAddress.Text.Trim()) > 100)
            {
                isWithray = true;
                StrValue = "通讯地址";
            }
            if (SISString.GetValueLeng(txtCompany.Text.Trim()) > 50)
            {
                isWithray = true;
                StrValue = "工作单位";
            }
            if (SISString.GetValueLeng(txtRegPlace.Text.Trim()) > 50)
            {
                isWithray = true;
                StrValue = "户口所在地";
            }
            if (SISString.GetValueLeng(txtLivePlace.Text.Trim()) > 50)
            {
                isWithray = true;
                StrValue = "居住地";
            }
            if (SISString.GetValueLeng(txtHomeliace.Text.Trim()) > 50)
            {
                isWithray = true;
                StrValue = "出生地";
            }
            if (SISString.GetValueLeng(txtWxid.Text.Trim()) > 60)
            {
                isWithray = true;
                StrValue = "微信ID";
            }
            if (SISString.GetValueLeng(txtDuty.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "职务";
            }
            if (SISString.GetValueLeng(txtFavor.Text.Trim()) > 20)
            {
                isWithray = true;
                StrValue = "爱好";
            }
            if (SISString.GetValueLeng(txtMemo.Text.Trim()) > 100)
            {
                isWithray = true;
                StrValue = "备注";
            }
            // One message for all length failures, then the save stops.
            if (isWithray && StrValue.Length > 0)
            {
                StrValue = StrValue + "数据输入超长，请重新输入！";
                MsgBox.Show(StrValue);
                isWithray = false;
                return false;
            }
            // Every check passed, so btnSave_Click may build and store the entity.
            return true;
        }

        /// <summary>
        /// 将界面数据写入会员实体
        /// </summary>
        /// <param name="vipInfo"></param>
        private void SetDataVipInfo(t_zt_vip_info vipInfo)
        {
            //类型
            vipInfo.type_no = SISString.TryStr(ucmbVipType.Id.ToString().Trim());
            //卡号
            vipInfo.vip_no = SISString.TryStr(txtVipId.Text.ToString().Trim());
            //卡面卡号
            vipInfo.card_flowno = SISString.TryStr(txtCardFlow.Text.ToString().Trim());
            //会员姓名
            vipInfo.vip_name = SISString.TryStr(txtVipName.Text.ToString().Trim());
            //卡状态
            vipInfo.status = SISString.TryStr(ucbxCardStatus.Id.ToString().Trim());
            //性别
            if (rbMale.Checked == true)
                vipInfo.vip_sex = "男";
            else
                vipInfo.vip_sex = "女";
            //操作员
            vipInfo.oper_id = _spCont.Gparam.OperId;
            //操作日期
            vipInfo.oper_date = DateTime.Today;
            //会员生日
            vipInfo.birthday = udtpBirthday.DateValue;
            //入会日期
            vipInfo.member_date = udtMember.DateValue;
            //门店
            vipInfo.branch_no = _spCont.Gparam.BranchNo;
            //会费
            vipInfo.vip_tax = SISString.TryDec(nudVipTax.Value);
            //母卡卡号
            vipInfo.father_card = SISString.TryStr(txtFather.Text.ToString().Trim());
            //推荐卡号
            vipInfo.recommend_card = SISString.TryStr(txtRecend.Text.ToString().Trim());
            //面部特征
            vipInfo.face_id = SISString.TryStr(_faceId);
            //有效期始
            vipInfo.start_date = udtBegin.DateValue;
            //有效期止
            vipInfo.end_date = udtEnd.DateValue;
            //公农历标志
            vipInfo.bth_flag = SISString.TryStr(ucmbBth.Id == null ? "0" : ucmbBth.Id.ToString().Trim());
            //手机
            vipInfo.mobile = SISString.TryStr(txtMobile.Text.ToString().Trim());
            //身份证号
            vipInfo.social_id = SISString.TryStr(txtSocial.Text.ToString().Trim());
            //婚姻状况
            vipInfo.marriage = SISString.TryStr(ucmbMarriage.Id == null ? "" : ucmbMarriage.Id.ToString().Trim());
            //微信ID
            vipInfo.wx_id = SISString.TryStr(txtWxid.Text.ToString().Trim());
            //民族
            vipInfo.nation = SISString.TryStr(txtNation.Text.ToString().Trim());
            //电话
            vipInfo.vip_tel = SISString.TryStr(txtVipTel.Text.ToString().Trim());
            //电子邮箱
            vipInfo.vip_email = SISString.TryStr(txtEmail.Text.ToString().Trim());
            //血型
            vipInfo.blood_type = SISString.TryStr(ucmbBlood.Id == null ? "" : ucmbBlood.Id.ToString().Trim());
            //邮编
            vipInfo.vip_zip = SISString.TryStr(txtZip.Text.ToString().Trim());
            //出生地
            vipInfo.homeplace = SISString.TryStr(txtHomeliace.Text.ToString().Trim());
            //通讯地址
            vipInfo.vip_add = SISString.TryStr(txtVipAddress.Text.ToString().Trim());
            //公司
            vipInfo.company = SISString.TryStr(txtCompany.Text.ToString().Trim());
            //户口地址
            vipInfo.reg_place = SISString.TryStr(txtRegPlace.Text.ToString().Trim());
            //居住地
            vipInfo.live_place = SISString.TryStr(txtLivePlace.Text.ToString().Trim());
            //职务
            vipInfo.duty = SISString.TryStr(txtDuty.Text.ToString().Trim());
            //收入水平
            vipInfo.salary_level = SISString.TryStr(ucmbSalary.Id == null ? "" : ucmbSalary.Id.ToString().Trim());
            //文化程度
            vipInfo.degree = SISString.TryStr(ucmbDegree.Id == null ? "" : ucmbDegree.Id.ToString().Trim());
            //身高
            vipInfo.height = SISString.TryDec(txtHeight.Text.ToString().Trim());
            //体重
            vipInfo.weight = SISString.TryDec(txtWeight.Text.ToString().Trim());
            //爱好
            vipInfo.favor = SISString.TryStr(txtFavor.Text.ToString().Trim());
            //备注
            vipInfo.memo = SISString.TryStr(txtMemo.Text.ToString().Trim());
            //购物次数
            vipInfo.limit_qty = SISString.TryInt(999999);
            //密码加密传值
            if (!string.IsNullOrEmpty(txtRePassword.Text))
            {
                // Only reached when the retype box has text. Otherwise vip_pwd keeps the new
                // entity's default. The rest of this method copies the controls into the entity,
                // with a few fixed choices: branch_no is the current branch rather than the loaded
                // one, oper_id and oper_date are the current operator and today, sex is "女"
                // whenever male is unchecked, and limit_qty is always 999999.
                string resultPwd = txtRePassword.Text.Trim();
                // The retype box is used because FrmCheckData already required both boxes to
                // match. The value leaves the form only after GFunc.StrEncrypt.
                resultPwd = GFunc.StrEncrypt(resultPwd);
                vipInfo.vip_pwd = resultPwd;
            }
        }

        /// <summary>
        /// 当前卡是否为普通积分卡
        /// </summary>
        /// <returns></returns>
        private bool VipSendCardCheck(string vipNo)
        {
            // Looks up the member's type_no (cloud GetVipTypeStr, local GetVipState), then asks
            // whether that type has acc_flag set. False shows the non-integral-card message.
            string vipType = string.Empty;
            bool isCheck = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                vipType = yunVip.GetVipTypeStr(vipNo);
                isCheck = yunVip.GetYunVipTypeCheck(vipType, "acc_flag");
            }
            else
            {
                vipType = SISString.TryStr(_gvipBll.GetVipState(vipNo, "type_no"));
                isCheck = gVipTBll.GetVipSavCheck("acc_flag", vipType);
            }
            if (!isCheck)
            {
                MsgBox.Show("当前卡为非积分卡，不能写卡！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 当前卡是否为储值卡
        /// </summary>
        /// <returns></returns>
        private bool SavSendCardCheck(string vipNo)
        {
            // Same lookup as VipSendCardCheck, but the type must have saving_flag set.
            string savType = string.Empty;
            bool isCheck = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                savType = yunVip.GetVipTypeStr(vipNo);
                isCheck = yunVip.GetYunVipTypeCheck(savType, "saving_flag");
            }
            else
            {
                savType = SISString.TryStr(_gvipBll.GetVipState(vipNo, "type_no"));
                isCheck = gVipTBll.GetVipSavCheck("saving_flag", savType);
            }
            if (!isCheck)
            {
                MsgBox.Show("当前卡为非储值卡，不能写卡！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写卡数据校验
        /// </summary>
        /// <returns></returns>
        private bool VipCheckData(string vipNo)
        {
            // Runs every store check before touching the reader. In local mode a send_flag of "1"
            // fails first with the localized message for key #0467. Next the validity date and the
            // status, which must be "0", are checked. Only then is the card in the reader
            // examined.
            string vipState = string.Empty;
            if (_spCont.Gparam.Yun_YesOrNo != "1")
            {
                vipState = SISString.TryStr(_gvipBll.GetVipState(vipNo, "send_flag"));
                if (vipState == "1")
                {
                    MsgBox.Show(Language.GetString("#0467"));
                    return false;
                }
            }
            bool isCheck = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                isCheck = yunVip.GetVipCheckDate(vipNo);
            }
            else
            {
                isCheck = _gvipBll.GetVipCheckDate(vipNo);
            }
            if (!isCheck)
            {
                MsgBox.Show("此卡已超过有效期，不能写卡！");
                return false;
            }

            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                vipState = SISString.TryStr(yunVip.GetVipCheckStatus(vipNo));
            }
            else
            {
                vipState = SISString.TryStr(_gvipBll.GetVipState(vipNo, "status"));
            }
            if (vipState != "0")
            {
                MsgBox.Show(Language.GetString("此卡状态为非正常卡，不可发卡！"));
                return false;
            }
            string tempVip = "";
            // A MsgCheck result of "-1" or a read result of "-1" aborts the write without a
            // message.
            if (GFunc.MsgCheck() != "-1")
                tempVip = GFunc.GetCardID(true);
            else
                tempVip = "-1";
            // An empty read means a blank card and the write goes ahead. Any other id asks whether
            // to overwrite, and Cancel aborts.
            if (tempVip.Trim() != "" && !string.IsNullOrEmpty(tempVip))
            {
                if (tempVip == "-1")
                    return false;
                else if (tempVip.Length > 0 &&
                    MsgBox.Show(Language.GetString("当前卡已被使用，卡号是:" + tempVip.Trim() + ",是否覆盖当前信息？"), MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                    return false;
            }
            //已启用 不能重复写卡
            if (vipNoWrite && _spCont.Gparam.Yun_YesOrNo != "1" && _gvipBll.GetVipState(vipNo, "send_flag").Trim() == "1")
            {
                MsgBox.Show("已启用不能重复写卡，当前卡已被写卡，不可使用！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 会员查询初始化
        /// </summary>
        private void InitQueryVip()
        {
            //基本资料
            ucmbVipType.Enabled = false;
            //卡面卡号
            txtVipId.Enabled = false;
            // Query-only mode disables the record fields one by one. The id box and lookup path
            // remain usable, so records can still be viewed.
            txtCardFlow.Enabled = false;
            //会员姓名
            txtVipName.Enabled = false;
            //性别
            rbMale.Enabled = false;
            rbFeMale.Enabled = false;
            //电子邮箱
            txtEmail.Enabled = false;
            //会员生日
            udtpBirthday.Enabled = false;
            //公/农历
            ucmbBth.Enabled = false;
            //电话
            txtVipTel.Enabled = false;
            //手机
            txtMobile.Enabled = false;
            //密码
            txtPassword.Enabled = false;
            txtRePassword.Enabled = false;
            //通讯地址
            txtVipAddress.Enabled = false;
            //卡状态
            ucbxCardStatus.Enabled = false;
            //有效期始
            udtBegin.Enabled = false;
            //有效期止
            udtEnd.Enabled = false;
            //会费
            nudVipTax.Enabled = false;
            //入会日期
            udtMember.Enabled = false;
            //母卡卡号
            txtFather.Enabled = false;
            //推荐卡号
            txtRecend.Enabled = false;
            //累计积分
            nudSumnum.Enabled = false;
            //剩余积分
            nudAccIntegral.Enabled = false;
            //卡余额
            nudRedAmount.Enabled = false;
            //身份证号
            txtSocial.Enabled = false;
            //门店
            txtBranchNo.Enabled = false;
            //婚姻状况
            ucmbMarriage.Enabled = false;
            //微信ID
            txtWxid.Enabled = false;
            //民族
            txtNation.Enabled = false;
            //公司
            txtCompany.Enabled = false;
            //血型
            ucmbBlood.Enabled = false;
            //户口地址
            txtRegPlace.Enabled = false;
            //出生地
            txtHomeliace.Enabled = false;
            //居住地
            txtLivePlace.Enabled = false;
            //邮编
            txtZip.Enabled = false;
            //职务
            txtDuty.Enabled = false;
            //收入水平
            ucmbSalary.Enabled = false;
            //身高
            txtHeight.Enabled = false;
            //体重
            txtWeight.Enabled = false;
            //文化程度
            ucmbDegree.Enabled = false;
            //爱好
            txtFavor.Enabled = false;
            //备注
            txtMemo.Enabled = false;
            //功能按钮
            btnGetFaceId.Visible = false;
            // These buttons also start hidden in the designer. Saving and writing from the toolbar
            // are turned off separately by LoadToolBar using the same grant character.
            btnSend.Visible = false;
            btnSave.Visible = false;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void EmptyData()
        {
            //基本资料
            ucmbVipType.Id = "";
            //卡面卡号
            txtVipId.Text = "";
            // Clears every displayed field after a rejected lookup. Dates reset to now and numbers
            // to 0. txtVipCardId.Tag and _faceId are left unchanged.
            txtCardFlow.Text = "";
            //会员姓名
            txtVipName.Text = "";
            //性别
            rbMale.Checked = false;
            // Both buttons are cleared so no sex is shown, unlike a loaded record, which always
            // selects one.
            rbFeMale.Checked = false;
            //电子邮箱
            txtEmail.Text = "";
            //会员生日
            udtpBirthday.DateValue = DateTime.Now;
            //公/农历
            ucmbBth.Id = "";
            //电话
            txtVipTel.Text = "";
            //手机
            txtMobile.Text = "";
            //密码
            txtPassword.Text = "";
            // Both password boxes are emptied together so their equality check stays consistent.
            txtRePassword.Text = "";
            //通讯地址
            txtVipAddress.Text = "";
            //卡状态
            ucbxCardStatus.Id = "";
            //有效期始
            udtBegin.DateValue = DateTime.Now;
            //有效期止
            udtEnd.DateValue = DateTime.Now;
            //会费
            nudVipTax.Value = 0;
            //入会日期
            udtMember.DateValue = DateTime.Now;
            //母卡卡号
            txtFather.Text = "";
            //推荐卡号
            txtRecend.Text = "";
            //累计积分
            nudSumnum.Value = 0;
            //剩余积分
            nudAccIntegral.Value = 0;
            //卡余额
            nudRedAmount.Value = 0;
            //身份证号
            txtSocial.Text = "";
            //门店
            txtBranchNo.Text = "";
            //婚姻状况
            ucmbMarriage.Id = "";
            //微信ID
            txtWxid.Text = "";
            //民族
            txtNation.Text = "";
            //公司
            txtCompany.Text = "";
            //血型
            ucmbBlood.Id = "";
            //户口地址
            txtRegPlace.Text = "";
            //出生地
            txtHomeliace.Text = "";
            //居住地
            txtLivePlace.Text = "";
            //邮编
            txtZip.Text = "";
            //职务
            txtDuty.Text = "";
            //收入水平
            ucmbSalary.Id = "";
            //身高
            txtHeight.Text = "";
            //体重
            txtWeight.Text = "";
            //文化程度
            ucmbDegree.Id = "";
            //爱好
            txtFavor.Text = "";
            //备注
            txtMemo.Text = "";
        }
        #endregion

        /// <summary>
        /// Enter (character 13) in the id box starts a lookup.
        /// </summary>
        private void txtVipCardId_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                btnQuery_Click(null, null);
            }
        }
        #region 控件声明
        /// <summary>
        /// Container for designer-created components. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelFrameTitleEx pnlTitle;
        private TabControlEx tabVip;
        private System.Windows.Forms.TabPage tpm;
        private System.Windows.Forms.TabPage tpd;
        private System.Windows.Forms.Label label1;
        private TextBoxEx txtFaceId;
        /// <summary>
        /// Lookup input. Its Tag carries the loaded vip_no that FrmCheckData compares against.
        /// </summary>
        private TextBoxEx txtVipCardId;
        private ButtonEx btnQuery;
        private ButtonEx btnGetFaceId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private UCCombList ucmbVipType;
        private TextBoxEx txtCardFlow;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Shows the loaded vip_no. btnSend_Click writes this value to the card and SetDataVipInfo
        /// saves it as vip_no.
        /// </summary>
        private TextBoxEx txtVipId;
        private System.Windows.Forms.Label label5;
        private TextBoxEx txtVipName;
        private RadioButtonEx rbMale;
        private System.Windows.Forms.Label label6;
        private RadioButtonEx rbFeMale;
        private TextBoxEx txtEmail;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private PubVIP.ExControl.UCDate udtpBirthday;
        private UCCombList ucmbBth;
        private TextBoxEx txtVipTel;
        private System.Windows.Forms.Label label10;
        private TextBoxEx txtMobile;
        private System.Windows.Forms.Label label11;
        private TextBoxEx txtRePassword;
        private System.Windows.Forms.Label label13;
        private TextBoxEx txtPassword;
        private System.Windows.Forms.Label label12;
        private TextBoxEx txtVipAddress;
        private System.Windows.Forms.Label label14;
        private UCCombList ucbxCardStatus;
        private System.Windows.Forms.Label label15;
        private PubVIP.ExControl.UCDate udtEnd;
        private System.Windows.Forms.Label label17;
        private PubVIP.ExControl.UCDate udtBegin;
        private System.Windows.Forms.Label label16;
        private NumericUpDownEx nudVipTax;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private PubVIP.ExControl.UCDate udtMember;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private TextBoxEx txtRecend;
        private TextBoxEx txtFather;
        private NumericUpDownEx nudRedAmount;
        private NumericUpDownEx nudAccIntegral;
        private NumericUpDownEx nudSumnum;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private TextBoxEx txtSocial;
        /// <summary>
        /// Display-only branch text. SetDataVipInfo saves the current branch, not this text.
        /// </summary>
        private TextBoxEx txtBranchNo;
        private UCCombList ucmbMarriage;
        private ButtonEx btnSave;
        /// <summary>
        /// Hidden in the designer. The form calls Focus on it, and its Focused state decides
        /// whether RefreshVipInfo and the id box Leave handler skip a lookup.
        /// </summary>
        private ButtonEx btnEsc;
        private System.Windows.Forms.Label label28;
        private TextBoxEx txtWxid;
        private System.Windows.Forms.Label label29;
        private TextBoxEx txtNation;
        private System.Windows.Forms.Label label30;
        private TextBoxEx txtCompany;
        private System.Windows.Forms.Label label31;
        private UCCombList ucmbBlood;
        private TextBoxEx txtRegPlace;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private TextBoxEx txtHomeliace;
        private TextBoxEx txtLivePlace;
        private System.Windows.Forms.Label label34;
        private TextBoxEx txtZip;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private TextBoxEx txtDuty;
        private System.Windows.Forms.Label label37;
        private UCCombList ucmbSalary;
        private System.Windows.Forms.Label label38;
        private TextBoxEx txtHeight;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private TextBoxEx txtWeight;
        private TextBoxEx txtMemo;
        private TextBoxEx txtFavor;
        private UCCombList ucmbDegree;
        private ButtonEx btnReadIC;
        private ButtonEx btnSend;
        /// <summary>
        /// Empty after InitializeComponent. LoadToolBar adds its items during Load.
        /// </summary>
        private ToolStripEx tlTitle;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not on finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class releases the form and its child controls afterward.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVipCard));
            this.pnlTitle = new PubVIP.PanelFrameTitleEx(this.components);
            this.tabVip = new PubVIP.TabControlEx();
            this.tpm = new System.Windows.Forms.TabPage();
            this.ucmbMarriage = new PubVIP.UCCombList();
            this.txtVipCardId = new PubVIP.TextBoxEx(this.components);
            this.txtBranchNo = new PubVIP.TextBoxEx(this.components);
            this.txtSocial = new PubVIP.TextBoxEx(this.components);
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.nudRedAmount = new PubVIP.NumericUpDownEx(this.components);
            this.nudAccIntegral = new PubVIP.NumericUpDownEx(this.components);
            this.nudSumnum = new PubVIP.NumericUpDownEx(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.txtRecend = new PubVIP.TextBoxEx(this.components);
            this.txtFather = new PubVIP.TextBoxEx(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.udtMember = new PubVIP.ExControl.UCDate();
            this.label19 = new System.Windows.Forms.Label();
            this.nudVipTax = new PubVIP.NumericUpDownEx(this.components);
            this.label18 = new System.Windows.Forms.Label();
            this.udtEnd = new PubVIP.ExControl.UCDate();
            this.label17 = new System.Windows.Forms.Label();
            this.udtBegin = new PubVIP.ExControl.UCDate();
            this.label16 = new System.Windows.Forms.Label();
            this.ucbxCardStatus = new PubVIP.UCCombList();
            this.label15 = new System.Windows.Forms.Label();
            this.txtVipAddress = new PubVIP.TextBoxEx(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.txtRePassword = new PubVIP.TextBoxEx(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.txtPassword = new PubVIP.TextBoxEx(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.txtMobile = new PubVIP.TextBoxEx(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.txtVipTel = new PubVIP.TextBoxEx(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.ucmbBth = new PubVIP.UCCombList();
            this.label9 = new System.Windows.Forms.Label();
            this.udtpBirthday = new PubVIP.ExControl.UCDate();
            this.label8 = new System.Windows.Forms.Label();
            this.txtEmail = new PubVIP.TextBoxEx(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.rbFeMale = new PubVIP.RadioButtonEx(this.components);
            this.rbMale = new PubVIP.RadioButtonEx(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.txtVipName = new PubVIP.TextBoxEx(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.txtCardFlow = new PubVIP.TextBoxEx(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.txtVipId = new PubVIP.TextBoxEx(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.ucmbVipType = new PubVIP.UCCombList();
            this.label2 = new System.Windows.Forms.Label();
            this.btnGetFaceId = new PubVIP.ButtonEx(this.components);
            this.btnQuery = new PubVIP.ButtonEx(this.components);
            this.txtFaceId = new PubVIP.TextBoxEx(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.tpd = new System.Windows.Forms.TabPage();
            this.txtMemo = new PubVIP.TextBoxEx(this.components);
            this.txtFavor = new PubVIP.TextBoxEx(this.components);
            this.ucmbDegree = new PubVIP.UCCombList();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.txtWeight = new PubVIP.TextBoxEx(this.components);
            this.label39 = new System.Windows.Forms.Label();
            this.txtHeight = new PubVIP.TextBoxEx(this.components);
            this.label38 = new System.Windows.Forms.Label();
            this.ucmbSalary = new PubVIP.UCCombList();
            this.label37 = new System.Windows.Forms.Label();
            this.txtDuty = new PubVIP.TextBoxEx(this.components);
            this.label36 = new System.Windows.Forms.Label();
            this.txtZip = new PubVIP.TextBoxEx(this.components);
            this.label35 = new System.Windows.Forms.Label();
            this.txtLivePlace = new PubVIP.TextBoxEx(this.components);
            this.label34 = new System.Windows.Forms.Label();
            this.txtHomeliace = new PubVIP.TextBoxEx(this.components);
            this.label33 = new System.Windows.Forms.Label();
            this.txtRegPlace = new PubVIP.TextBoxEx(this.components);
            this.label32 = new System.Windows.Forms.Label();
            this.ucmbBlood = new PubVIP.UCCombList();
            this.label31 = new System.Windows.Forms.Label();
            this.txtCompany = new PubVIP.TextBoxEx(this.components);
            this.label30 = new System.Windows.Forms.Label();
            this.txtNation = new PubVIP.TextBoxEx(this.components);
            this.label29 = new System.Windows.Forms.Label();
            this.txtWxid = new PubVIP.TextBoxEx(this.components);
            this.label28 = new System.Windows.Forms.Label();
            this.btnSave = new PubVIP.ButtonEx(this.components);
            this.btnEsc = new PubVIP.ButtonEx(this.components);
            this.btnReadIC = new PubVIP.ButtonEx(this.components);
            this.btnSend = new PubVIP.ButtonEx(this.components);
            this.tlTitle = new PubVIP.ToolStripEx(this.components);
            this.tabVip.SuspendLayout();
            this.tpm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAccIntegral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSumnum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipTax)).BeginInit();
            this.tpd.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.pnlTitle.BorderButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Font = new System.Drawing.Font("宋体", 12F);
            this.pnlTitle.ForeColor = System.Drawing.Color.White;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlTitle.Size = new System.Drawing.Size(769, 33);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.Text = "会员维护";
            this.pnlTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlTitle.Visible = false;
            // 
            // tabVip
            // 
            this.tabVip.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.tabVip.Controls.Add(this.tpm);
            this.tabVip.Controls.Add(this.tpd);
            this.tabVip.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabVip.Font = new System.Drawing.Font("宋体", 12F);
            this.tabVip.Location = new System.Drawing.Point(0, 88);
            this.tabVip.MyLogoImg = null;
            this.tabVip.Name = "tabVip";
            this.tabVip.SelectedIndex = 0;
            this.tabVip.ShowCloser = false;
            this.tabVip.Size = new System.Drawing.Size(769, 450);
            this.tabVip.TabIndex = 0;
            // 
            // tpm
            // 
            this.tpm.Controls.Add(this.ucmbMarriage);
            this.tpm.Controls.Add(this.txtVipCardId);
            this.tpm.Controls.Add(this.txtBranchNo);
            this.tpm.Controls.Add(this.txtSocial);
            this.tpm.Controls.Add(this.label27);
            this.tpm.Controls.Add(this.label26);
            this.tpm.Controls.Add(this.label25);
            this.tpm.Controls.Add(this.nudRedAmount);
            this.tpm.Controls.Add(this.nudAccIntegral);
            this.tpm.Controls.Add(this.nudSumnum);
            this.tpm.Controls.Add(this.label24);
            this.tpm.Controls.Add(this.label23);
            this.tpm.Controls.Add(this.label22);
            this.tpm.Controls.Add(this.txtRecend);
            this.tpm.Controls.Add(this.txtFather);
            this.tpm.Controls.Add(this.label21);
            this.tpm.Controls.Add(this.label20);
            this.tpm.Controls.Add(this.udtMember);
            this.tpm.Controls.Add(this.label19);
            this.tpm.Controls.Add(this.nudVipTax);
            this.tpm.Controls.Add(this.label18);
            this.tpm.Controls.Add(this.udtEnd);
            this.tpm.Controls.Add(this.label17);
            this.tpm.Controls.Add(this.udtBegin);
            this.tpm.Controls.Add(this.label16);
            this.tpm.Controls.Add(this.ucbxCardStatus);
            this.tpm.Controls.Add(this.label15);
            this.tpm.Controls.Add(this.txtVipAddress);
            this.tpm.Controls.Add(this.label14);
            this.tpm.Controls.Add(this.txtRePassword);
            this.tpm.Controls.Add(this.label13);
            this.tpm.Controls.Add(this.txtPassword);
            this.tpm.Controls.Add(this.label12);
            this.tpm.Controls.Add(this.txtMobile);
            this.tpm.Controls.Add(this.label11);
            this.tpm.Controls.Add(this.txtVipTel);
            this.tpm.Controls.Add(this.label10);
            this.tpm.Controls.Add(this.ucmbBth);
            this.tpm.Controls.Add(this.label9);
            this.tpm.Controls.Add(this.udtpBirthday);
            this.tpm.Controls.Add(this.label8);
            this.tpm.Controls.Add(this.txtEmail);
            this.tpm.Controls.Add(this.label7);
            this.tpm.Controls.Add(this.rbFeMale);
            this.tpm.Controls.Add(this.rbMale);
            this.tpm.Controls.Add(this.label6);
            this.tpm.Controls.Add(this.txtVipName);
            this.tpm.Controls.Add(this.label5);
            this.tpm.Controls.Add(this.txtCardFlow);
            this.tpm.Controls.Add(this.label4);
            this.tpm.Controls.Add(this.txtVipId);
            this.tpm.Controls.Add(this.label3);
            this.tpm.Controls.Add(this.ucmbVipType);
            this.tpm.Controls.Add(this.label2);
            this.tpm.Controls.Add(this.btnGetFaceId);
            this.tpm.Controls.Add(this.btnQuery);
            this.tpm.Controls.Add(this.txtFaceId);
            this.tpm.Controls.Add(this.label1);
            this.tpm.Location = new System.Drawing.Point(4, 26);
            this.tpm.Name = "tpm";
            this.tpm.Padding = new System.Windows.Forms.Padding(3);
            this.tpm.Size = new System.Drawing.Size(761, 420);
            this.tpm.TabIndex = 0;
            this.tpm.Text = "基本信息(&F9)";
            this.tpm.UseVisualStyleBackColor = true;
            // 
            // ucmbMarriage
            // 
            this.ucmbMarriage.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbMarriage.CtlWidth = 177;
            this.ucmbMarriage.HashTableData = null;
            this.ucmbMarriage.Id = null;
            this.ucmbMarriage.isEnable = true;
            this.ucmbMarriage.Location = new System.Drawing.Point(576, 378);
            this.ucmbMarriage.Margin = new System.Windows.Forms.Padding(4);
            this.ucmbMarriage.Name = "ucmbMarriage";
            this.ucmbMarriage.Size = new System.Drawing.Size(177, 26);
            this.ucmbMarriage.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbMarriage.TabIndex = 57;
            this.ucmbMarriage.TextType = 0;
            this.ucmbMarriage.Value = "";
            // 
            // txtVipCardId
            // 
            this.txtVipCardId.AccessibleDescription = "";
            this.txtVipCardId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipCardId.Location = new System.Drawing.Point(237, 14);
            this.txtVipCardId.Name = "txtVipCardId";
            this.txtVipCardId.Size = new System.Drawing.Size(244, 26);
            this.txtVipCardId.TabIndex = 1;
            this.txtVipCardId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVipCardId_KeyPress);
            // 
            // txtBranchNo
            // 
            this.txtBranchNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBranchNo.Enabled = false;
            this.txtBranchNo.Location = new System.Drawing.Point(323, 378);
            this.txtBranchNo.Name = "txtBranchNo";
            this.txtBranchNo.Size = new System.Drawing.Size(158, 26);
            this.txtBranchNo.TabIndex = 56;
            // 
            // txtSocial
            // 
            this.txtSocial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSocial.Location = new System.Drawing.Point(93, 378);
            this.txtSocial.Name = "txtSocial";
            this.txtSocial.Size = new System.Drawing.Size(138, 26);
            this.txtSocial.TabIndex = 55;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(491, 382);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(88, 16);
            this.label27.TabIndex = 54;
            this.label27.Text = "婚姻状况：";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(237, 382);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(88, 16);
            this.label26.TabIndex = 53;
            this.label26.Text = "门    店：";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(9, 382);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(88, 16);
            this.label25.TabIndex = 52;
            this.label25.Text = "身份证号：";
            // 
            // nudRedAmount
            // 
            this.nudRedAmount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudRedAmount.DecimalPlaces = 2;
            this.nudRedAmount.Enabled = false;
            this.nudRedAmount.Location = new System.Drawing.Point(576, 342);
            this.nudRedAmount.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nudRedAmount.Name = "nudRedAmount";
            this.nudRedAmount.Size = new System.Drawing.Size(177, 26);
            this.nudRedAmount.TabIndex = 51;
            this.nudRedAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nudAccIntegral
            // 
            this.nudAccIntegral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudAccIntegral.DecimalPlaces = 2;
            this.nudAccIntegral.Enabled = false;
            this.nudAccIntegral.Location = new System.Drawing.Point(323, 342);
            this.nudAccIntegral.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nudAccIntegral.Name = "nudAccIntegral";
            this.nudAccIntegral.Size = new System.Drawing.Size(158, 26);
            this.nudAccIntegral.TabIndex = 50;
            this.nudAccIntegral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nudSumnum
            // 
            this.nudSumnum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudSumnum.DecimalPlaces = 2;
            this.nudSumnum.Enabled = false;
            this.nudSumnum.Location = new System.Drawing.Point(93, 342);
            this.nudSumnum.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.nudSumnum.Name = "nudSumnum";
            this.nudSumnum.Size = new System.Drawing.Size(138, 26);
            this.nudSumnum.TabIndex = 49;
            this.nudSumnum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(491, 345);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(88, 16);
            this.label24.TabIndex = 48;
            this.label24.Text = "卡 余 额：";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(237, 345);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(88, 16);
            this.label23.TabIndex = 47;
            this.label23.Text = "剩余积分：";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(9, 345);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(88, 16);
            this.label22.TabIndex = 46;
            this.label22.Text = "累计积分：";
            // 
            // txtRecend
            // 
            this.txtRecend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRecend.Location = new System.Drawing.Point(576, 302);
            this.txtRecend.Name = "txtRecend";
            this.txtRecend.Size = new System.Drawing.Size(177, 26);
            this.txtRecend.TabIndex = 45;
            // 
            // txtFather
            // 
            this.txtFather.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFather.Location = new System.Drawing.Point(323, 302);
            this.txtFather.Name = "txtFather";
            this.txtFather.Size = new System.Drawing.Size(158, 26);
            this.txtFather.TabIndex = 44;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(491, 306);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(88, 16);
            this.label21.TabIndex = 43;
            this.label21.Text = "推荐卡号：";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(237, 306);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(88, 16);
            this.label20.TabIndex = 42;
            this.label20.Text = "母卡卡号：";
            // 
            // udtMember
            // 
            this.udtMember.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.udtMember.CustomFormat = "yyyy-MM-dd";
            this.udtMember.DateValue = new System.DateTime(2020, 3, 6, 9, 17, 23, 44);
            this.udtMember.EndDate = false;
            this.udtMember.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.udtMember.IsEnable = true;
            this.udtMember.Location = new System.Drawing.Point(93, 302);
            this.udtMember.Margin = new System.Windows.Forms.Padding(4);
            this.udtMember.Name = "udtMember";
            this.udtMember.Size = new System.Drawing.Size(138, 26);
            this.udtMember.TabIndex = 41;
            this.udtMember.TitleAutoSize = false;
            this.udtMember.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(9, 306);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(88, 16);
            this.label19.TabIndex = 40;
            this.label19.Text = "入会日期：";
            // 
            // nudVipTax
            // 
            this.nudVipTax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudVipTax.DecimalPlaces = 2;
            this.nudVipTax.Location = new System.Drawing.Point(576, 261);
            this.nudVipTax.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.nudVipTax.Name = "nudVipTax";
            this.nudVipTax.Size = new System.Drawing.Size(177, 26);
            this.nudVipTax.TabIndex = 39;
            this.nudVipTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(491, 267);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 16);
            this.label18.TabIndex = 38;
            this.label18.Text = "会    费：";
            // 
            // udtEnd
            // 
            this.udtEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.udtEnd.CustomFormat = "yyyy-MM-dd";
            this.udtEnd.DateValue = new System.DateTime(2020, 3, 5, 17, 42, 8, 92);
            this.udtEnd.EndDate = false;
            this.udtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.udtEnd.IsEnable = true;
            this.udtEnd.Location = new System.Drawing.Point(323, 261);
            this.udtEnd.Name = "udtEnd";
            this.udtEnd.Size = new System.Drawing.Size(158, 26);
            this.udtEnd.TabIndex = 37;
            this.udtEnd.TitleAutoSize = false;
            this.udtEnd.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(237, 267);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 16);
            this.label17.TabIndex = 36;
            this.label17.Text = "有效期止：";
            // 
            // udtBegin
            // 
            this.udtBegin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.udtBegin.CustomFormat = "yyyy-MM-dd";
            this.udtBegin.DateValue = new System.DateTime(2020, 3, 5, 17, 40, 53, 170);
            this.udtBegin.EndDate = false;
            this.udtBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.udtBegin.IsEnable = true;
            this.udtBegin.Location = new System.Drawing.Point(93, 261);
            this.udtBegin.Name = "udtBegin";
            this.udtBegin.Size = new System.Drawing.Size(138, 26);
            this.udtBegin.TabIndex = 35;
            this.udtBegin.TitleAutoSize = false;
            this.udtBegin.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(9, 267);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(88, 16);
            this.label16.TabIndex = 34;
            this.label16.Text = "有效期始：";
            // 
            // ucbxCardStatus
            // 
            this.ucbxCardStatus.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucbxCardStatus.CtlWidth = 177;
            this.ucbxCardStatus.Enabled = false;
            this.ucbxCardStatus.HashTableData = null;
            this.ucbxCardStatus.Id = null;
            this.ucbxCardStatus.isEnable = true;
            this.ucbxCardStatus.Location = new System.Drawing.Point(576, 220);
            this.ucbxCardStatus.Name = "ucbxCardStatus";
            this.ucbxCardStatus.Size = new System.Drawing.Size(177, 26);
            this.ucbxCardStatus.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbxCardStatus.TabIndex = 33;
            this.ucbxCardStatus.TextType = 0;
            this.ucbxCardStatus.Value = "";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(491, 223);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 16);
            this.label15.TabIndex = 32;
            this.label15.Text = "卡 状 态：";
            // 
            // txtVipAddress
            // 
            this.txtVipAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipAddress.Location = new System.Drawing.Point(93, 220);
            this.txtVipAddress.Name = "txtVipAddress";
            this.txtVipAddress.Size = new System.Drawing.Size(388, 26);
            this.txtVipAddress.TabIndex = 31;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 223);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 16);
            this.label14.TabIndex = 30;
            this.label14.Text = "通讯地址：";
            // 
            // txtRePassword
            // 
            this.txtRePassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRePassword.Location = new System.Drawing.Point(576, 179);
            this.txtRePassword.Name = "txtRePassword";
            this.txtRePassword.PasswordChar = '*';
            this.txtRePassword.Size = new System.Drawing.Size(177, 26);
            this.txtRePassword.TabIndex = 29;
            this.txtRePassword.Leave += new System.EventHandler(this.txtRePassword_Leave);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(491, 182);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 16);
            this.label13.TabIndex = 28;
            this.label13.Text = "重复密码：";
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.Location = new System.Drawing.Point(323, 179);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(158, 26);
            this.txtPassword.TabIndex = 27;
            this.txtPassword.Leave += new System.EventHandler(this.txtPassword_Leave);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(237, 182);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 16);
            this.label12.TabIndex = 26;
            this.label12.Text = "密    码：";
            // 
            // txtMobile
            // 
            this.txtMobile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile.Location = new System.Drawing.Point(93, 179);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(138, 26);
            this.txtMobile.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 182);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(88, 16);
            this.label11.TabIndex = 24;
            this.label11.Text = "手    机：";
            // 
            // txtVipTel
            // 
            this.txtVipTel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipTel.Location = new System.Drawing.Point(576, 136);
            this.txtVipTel.Name = "txtVipTel";
            this.txtVipTel.Size = new System.Drawing.Size(177, 26);
            this.txtVipTel.TabIndex = 23;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(491, 140);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 22;
            this.label10.Text = "电    话：";
            // 
            // ucmbBth
            // 
            this.ucmbBth.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbBth.CtlWidth = 158;
            this.ucmbBth.HashTableData = null;
            this.ucmbBth.Id = null;
            this.ucmbBth.isEnable = true;
            this.ucmbBth.Location = new System.Drawing.Point(323, 136);
            this.ucmbBth.Name = "ucmbBth";
            this.ucmbBth.Size = new System.Drawing.Size(158, 26);
            this.ucmbBth.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbBth.TabIndex = 21;
            this.ucmbBth.TextType = 0;
            this.ucmbBth.Value = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(238, 140);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 20;
            this.label9.Text = "公 农 历：";
            // 
            // udtpBirthday
            // 
            this.udtpBirthday.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.udtpBirthday.CustomFormat = "yyyy-MM-dd";
            this.udtpBirthday.DateValue = new System.DateTime(2020, 3, 5, 17, 24, 46, 137);
            this.udtpBirthday.EndDate = false;
            this.udtpBirthday.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.udtpBirthday.IsEnable = true;
            this.udtpBirthday.Location = new System.Drawing.Point(93, 136);
            this.udtpBirthday.Name = "udtpBirthday";
            this.udtpBirthday.Size = new System.Drawing.Size(138, 26);
            this.udtpBirthday.TabIndex = 19;
            this.udtpBirthday.TitleAutoSize = false;
            this.udtpBirthday.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 140);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 16);
            this.label8.TabIndex = 18;
            this.label8.Text = "会员生日：";
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.Location = new System.Drawing.Point(576, 95);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(177, 26);
            this.txtEmail.TabIndex = 17;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(491, 98);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 16);
            this.label7.TabIndex = 16;
            this.label7.Text = "电子邮箱：";
            // 
            // rbFeMale
            // 
            this.rbFeMale.AutoSize = true;
            this.rbFeMale.Location = new System.Drawing.Point(394, 96);
            this.rbFeMale.Name = "rbFeMale";
            this.rbFeMale.Size = new System.Drawing.Size(42, 20);
            this.rbFeMale.TabIndex = 15;
            this.rbFeMale.TabStop = true;
            this.rbFeMale.Text = "女";
            this.rbFeMale.UseVisualStyleBackColor = true;
            // 
            // rbMale
            // 
            this.rbMale.AutoSize = true;
            this.rbMale.Location = new System.Drawing.Point(329, 96);
            this.rbMale.Name = "rbMale";
            this.rbMale.Size = new System.Drawing.Size(42, 20);
            this.rbMale.TabIndex = 14;
            this.rbMale.TabStop = true;
            this.rbMale.Text = "男";
            this.rbMale.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(238, 98);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 16);
            this.label6.TabIndex = 13;
            this.label6.Text = "性    别：";
            // 
            // txtVipName
            // 
            this.txtVipName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipName.Location = new System.Drawing.Point(93, 95);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.Size = new System.Drawing.Size(138, 26);
            this.txtVipName.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 16);
            this.label5.TabIndex = 11;
            this.label5.Text = "会员姓名：";
            // 
            // txtCardFlow
            // 
            this.txtCardFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCardFlow.Enabled = false;
            this.txtCardFlow.Location = new System.Drawing.Point(576, 53);
            this.txtCardFlow.Name = "txtCardFlow";
            this.txtCardFlow.Size = new System.Drawing.Size(177, 26);
            this.txtCardFlow.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(491, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "卡面卡号：";
            // 
            // txtVipId
            // 
            this.txtVipId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipId.Enabled = false;
            this.txtVipId.Location = new System.Drawing.Point(323, 53);
            this.txtVipId.Name = "txtVipId";
            this.txtVipId.Size = new System.Drawing.Size(158, 26);
            this.txtVipId.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(238, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "会员卡号：";
            // 
            // ucmbVipType
            // 
            this.ucmbVipType.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbVipType.CtlWidth = 138;
            this.ucmbVipType.HashTableData = null;
            this.ucmbVipType.Id = null;
            this.ucmbVipType.isEnable = true;
            this.ucmbVipType.Location = new System.Drawing.Point(93, 53);
            this.ucmbVipType.Name = "ucmbVipType";
            this.ucmbVipType.Size = new System.Drawing.Size(138, 25);
            this.ucmbVipType.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbVipType.TabIndex = 3;
            this.ucmbVipType.TextType = 0;
            this.ucmbVipType.Value = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "会员类别：";
            // 
            // btnGetFaceId
            // 
            this.btnGetFaceId.ForeColor = System.Drawing.Color.Transparent;
            this.btnGetFaceId.Location = new System.Drawing.Point(624, 11);
            this.btnGetFaceId.Name = "btnGetFaceId";
            this.btnGetFaceId.Size = new System.Drawing.Size(112, 31);
            this.btnGetFaceId.TabIndex = 59;
            this.btnGetFaceId.Text = "人脸识别(&F4)";
            this.btnGetFaceId.UseVisualStyleBackColor = true;
            this.btnGetFaceId.Visible = false;
            // 
            // btnQuery
            // 
            this.btnQuery.ForeColor = System.Drawing.Color.Transparent;
            this.btnQuery.Location = new System.Drawing.Point(503, 11);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(88, 31);
            this.btnQuery.TabIndex = 58;
            this.btnQuery.Text = "查询(&F5)";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Visible = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // txtFaceId
            // 
            this.txtFaceId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFaceId.Enabled = false;
            this.txtFaceId.ForeColor = System.Drawing.Color.Red;
            this.txtFaceId.Location = new System.Drawing.Point(93, 14);
            this.txtFaceId.Name = "txtFaceId";
            this.txtFaceId.Size = new System.Drawing.Size(138, 26);
            this.txtFaceId.TabIndex = 0;
            this.txtFaceId.Text = "未录入";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "面部特征：";
            // 
            // tpd
            // 
            this.tpd.Controls.Add(this.txtMemo);
            this.tpd.Controls.Add(this.txtFavor);
            this.tpd.Controls.Add(this.ucmbDegree);
            this.tpd.Controls.Add(this.label42);
            this.tpd.Controls.Add(this.label41);
            this.tpd.Controls.Add(this.label40);
            this.tpd.Controls.Add(this.txtWeight);
            this.tpd.Controls.Add(this.label39);
            this.tpd.Controls.Add(this.txtHeight);
            this.tpd.Controls.Add(this.label38);
            this.tpd.Controls.Add(this.ucmbSalary);
            this.tpd.Controls.Add(this.label37);
            this.tpd.Controls.Add(this.txtDuty);
            this.tpd.Controls.Add(this.label36);
            this.tpd.Controls.Add(this.txtZip);
            this.tpd.Controls.Add(this.label35);
            this.tpd.Controls.Add(this.txtLivePlace);
            this.tpd.Controls.Add(this.label34);
            this.tpd.Controls.Add(this.txtHomeliace);
            this.tpd.Controls.Add(this.label33);
            this.tpd.Controls.Add(this.txtRegPlace);
            this.tpd.Controls.Add(this.label32);
            this.tpd.Controls.Add(this.ucmbBlood);
            this.tpd.Controls.Add(this.label31);
            this.tpd.Controls.Add(this.txtCompany);
            this.tpd.Controls.Add(this.label30);
            this.tpd.Controls.Add(this.txtNation);
            this.tpd.Controls.Add(this.label29);
            this.tpd.Controls.Add(this.txtWxid);
            this.tpd.Controls.Add(this.label28);
            this.tpd.Location = new System.Drawing.Point(4, 26);
            this.tpd.Name = "tpd";
            this.tpd.Padding = new System.Windows.Forms.Padding(3);
            this.tpd.Size = new System.Drawing.Size(761, 420);
            this.tpd.TabIndex = 1;
            this.tpd.Text = "详细信息(&F10)";
            this.tpd.UseVisualStyleBackColor = true;
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(89, 271);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(664, 26);
            this.txtMemo.TabIndex = 29;
            // 
            // txtFavor
            // 
            this.txtFavor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFavor.Location = new System.Drawing.Point(585, 227);
            this.txtFavor.Name = "txtFavor";
            this.txtFavor.Size = new System.Drawing.Size(169, 26);
            this.txtFavor.TabIndex = 28;
            // 
            // ucmbDegree
            // 
            this.ucmbDegree.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbDegree.CtlWidth = 151;
            this.ucmbDegree.HashTableData = null;
            this.ucmbDegree.Id = null;
            this.ucmbDegree.isEnable = true;
            this.ucmbDegree.Location = new System.Drawing.Point(339, 227);
            this.ucmbDegree.Margin = new System.Windows.Forms.Padding(4);
            this.ucmbDegree.Name = "ucmbDegree";
            this.ucmbDegree.Size = new System.Drawing.Size(151, 26);
            this.ucmbDegree.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbDegree.TabIndex = 27;
            this.ucmbDegree.TextType = 0;
            this.ucmbDegree.Value = "";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(9, 274);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(88, 16);
            this.label42.TabIndex = 26;
            this.label42.Text = "备    注：";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(502, 230);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(88, 16);
            this.label41.TabIndex = 25;
            this.label41.Text = "爱    好：";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(258, 230);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(88, 16);
            this.label40.TabIndex = 24;
            this.label40.Text = "文化程度：";
            // 
            // txtWeight
            // 
            this.txtWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWeight.Location = new System.Drawing.Point(89, 227);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(151, 26);
            this.txtWeight.TabIndex = 23;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(9, 230);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(88, 16);
            this.label39.TabIndex = 22;
            this.label39.Text = "体    重：";
            // 
            // txtHeight
            // 
            this.txtHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHeight.Location = new System.Drawing.Point(585, 184);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(169, 26);
            this.txtHeight.TabIndex = 21;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(502, 188);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(88, 16);
            this.label38.TabIndex = 20;
            this.label38.Text = "身    高：";
            // 
            // ucmbSalary
            // 
            this.ucmbSalary.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbSalary.CtlWidth = 151;
            this.ucmbSalary.HashTableData = null;
            this.ucmbSalary.Id = null;
            this.ucmbSalary.isEnable = true;
            this.ucmbSalary.Location = new System.Drawing.Point(339, 184);
            this.ucmbSalary.Margin = new System.Windows.Forms.Padding(4);
            this.ucmbSalary.Name = "ucmbSalary";
            this.ucmbSalary.Size = new System.Drawing.Size(151, 26);
            this.ucmbSalary.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbSalary.TabIndex = 19;
            this.ucmbSalary.TextType = 0;
            this.ucmbSalary.Value = "";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(255, 188);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(88, 16);
            this.label37.TabIndex = 18;
            this.label37.Text = "收入水平：";
            // 
            // txtDuty
            // 
            this.txtDuty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDuty.Location = new System.Drawing.Point(89, 184);
            this.txtDuty.Name = "txtDuty";
            this.txtDuty.Size = new System.Drawing.Size(151, 26);
            this.txtDuty.TabIndex = 17;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(9, 188);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(88, 16);
            this.label36.TabIndex = 16;
            this.label36.Text = "职    务：";
            // 
            // txtZip
            // 
            this.txtZip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZip.Location = new System.Drawing.Point(585, 139);
            this.txtZip.Name = "txtZip";
            this.txtZip.Size = new System.Drawing.Size(169, 26);
            this.txtZip.TabIndex = 15;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(502, 141);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(88, 16);
            this.label35.TabIndex = 14;
            this.label35.Text = "邮    编：";
            // 
            // txtLivePlace
            // 
            this.txtLivePlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLivePlace.Location = new System.Drawing.Point(89, 139);
            this.txtLivePlace.Name = "txtLivePlace";
            this.txtLivePlace.Size = new System.Drawing.Size(401, 26);
            this.txtLivePlace.TabIndex = 13;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(9, 141);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(88, 16);
            this.label34.TabIndex = 12;
            this.label34.Text = "居 住 地：";
            // 
            // txtHomeliace
            // 
            this.txtHomeliace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHomeliace.Location = new System.Drawing.Point(585, 93);
            this.txtHomeliace.Name = "txtHomeliace";
            this.txtHomeliace.Size = new System.Drawing.Size(169, 26);
            this.txtHomeliace.TabIndex = 11;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(499, 96);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(88, 16);
            this.label33.TabIndex = 10;
            this.label33.Text = "出 生 地：";
            // 
            // txtRegPlace
            // 
            this.txtRegPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRegPlace.Location = new System.Drawing.Point(89, 93);
            this.txtRegPlace.Name = "txtRegPlace";
            this.txtRegPlace.Size = new System.Drawing.Size(401, 26);
            this.txtRegPlace.TabIndex = 9;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(9, 96);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(88, 16);
            this.label32.TabIndex = 8;
            this.label32.Text = "户口地址：";
            // 
            // ucmbBlood
            // 
            this.ucmbBlood.CombFlag = PubVIP.CombListFlag.VipType;
            this.ucmbBlood.CtlWidth = 169;
            this.ucmbBlood.HashTableData = null;
            this.ucmbBlood.Id = null;
            this.ucmbBlood.isEnable = true;
            this.ucmbBlood.Location = new System.Drawing.Point(585, 52);
            this.ucmbBlood.Margin = new System.Windows.Forms.Padding(4);
            this.ucmbBlood.Name = "ucmbBlood";
            this.ucmbBlood.Size = new System.Drawing.Size(169, 26);
            this.ucmbBlood.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucmbBlood.TabIndex = 7;
            this.ucmbBlood.TextType = 0;
            this.ucmbBlood.Value = "";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(499, 55);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(88, 16);
            this.label31.TabIndex = 6;
            this.label31.Text = "血    型：";
            // 
            // txtCompany
            // 
            this.txtCompany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompany.Location = new System.Drawing.Point(89, 52);
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(401, 26);
            this.txtCompany.TabIndex = 5;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(9, 55);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(88, 16);
            this.label30.TabIndex = 4;
            this.label30.Text = "工作单位：";
            // 
            // txtNation
            // 
            this.txtNation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNation.Location = new System.Drawing.Point(585, 13);
            this.txtNation.Name = "txtNation";
            this.txtNation.Size = new System.Drawing.Size(169, 26);
            this.txtNation.TabIndex = 3;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(499, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(88, 16);
            this.label29.TabIndex = 2;
            this.label29.Text = "民    族：";
            // 
            // txtWxid
            // 
            this.txtWxid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWxid.Location = new System.Drawing.Point(89, 13);
            this.txtWxid.Name = "txtWxid";
            this.txtWxid.Size = new System.Drawing.Size(401, 26);
            this.txtWxid.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(25, 16);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(72, 16);
            this.label28.TabIndex = 0;
            this.label28.Text = "微信ID：";
            // 
            // btnSave
            // 
            this.btnSave.ForeColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(503, 493);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(88, 31);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存(&F6)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnEsc
            // 
            this.btnEsc.ForeColor = System.Drawing.Color.Transparent;
            this.btnEsc.Location = new System.Drawing.Point(653, 493);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(88, 31);
            this.btnEsc.TabIndex = 5;
            this.btnEsc.Text = "退出(&Esc)";
            this.btnEsc.UseVisualStyleBackColor = true;
            this.btnEsc.Visible = false;
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // btnReadIC
            // 
            this.btnReadIC.ForeColor = System.Drawing.Color.Transparent;
            this.btnReadIC.Location = new System.Drawing.Point(212, 493);
            this.btnReadIC.Name = "btnReadIC";
            this.btnReadIC.Size = new System.Drawing.Size(88, 31);
            this.btnReadIC.TabIndex = 2;
            this.btnReadIC.Text = "读卡(&F1)";
            this.btnReadIC.UseVisualStyleBackColor = true;
            this.btnReadIC.Visible = false;
            this.btnReadIC.Click += new System.EventHandler(this.btnReadIC_Click);
            // 
            // btnSend
            // 
            this.btnSend.ForeColor = System.Drawing.Color.Transparent;
            this.btnSend.Location = new System.Drawing.Point(361, 493);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(88, 31);
            this.btnSend.TabIndex = 3;
            this.btnSend.Text = "写卡(&F2)";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Visible = false;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // tlTitle
            // 
            this.tlTitle.AutoSize = false;
            this.tlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlTitle.BackgroundImage")));
            this.tlTitle.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlTitle.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlTitle.Location = new System.Drawing.Point(0, 33);
            this.tlTitle.Name = "tlTitle";
            this.tlTitle.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.tlTitle.Size = new System.Drawing.Size(769, 55);
            this.tlTitle.TabIndex = 6;
            this.tlTitle.Text = "toolStripEx1";
            // 
            // FrmVipCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(769, 538);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnReadIC);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabVip);
            this.Controls.Add(this.tlTitle);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmVipCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmVipCard_Load);
            this.Shown += new System.EventHandler(this.FrmVipCard_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVipCard_KeyDown);
            this.tabVip.ResumeLayout(false);
            this.tpm.ResumeLayout(false);
            this.tpm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRedAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAccIntegral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSumnum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipTax)).EndInit();
            this.tpd.ResumeLayout(false);
            this.tpd.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
