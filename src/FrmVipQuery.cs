/*
 * Prompts for a member card number and resolves it to a validated t_zt_vip_info that the caller
 * reads through RetVipInfo. The number can come from typing, the on-screen keypad, an IC card
 * reader or a scanned electronic card. Every lookup goes through the form's key handler, which
 * picks the data source from the SpContext parameters: the cloud service when Yun_YesOrNo is "1",
 * otherwise the server when connected or the local database when not. A record that is found must
 * pass CheckVipValid. It then gets its birthday calendar label and plus-member fields filled in,
 * and the form closes with DialogResult.OK. A failed lookup or check shows a message and returns,
 * leaving the form open for another try.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PubVIP
{
    public partial class FrmVipQuery : FrmChild
    {
        private string _grantString = "11";//授权串1,2=1，3,4为1时不做权限，grantString默认为11
        private SpContext _spCont;
        /// <summary>
        /// vipScan, when on, lets the Enter lookup match loosely and offers a pick list when
        /// several cards match.
        /// </summary>
        private bool vipNoVisible, vipScan; //会员卡输入界面输入的会员卡是否需要隐藏显示

        GVipInfoBll _gvipBll = new GVipInfoBll();
        GVipTypeBll _gvipType = new GVipTypeBll();
        /// <summary>
        /// Reset to null whenever a fetched card fails CheckVipValid, so a value that survives an
        /// OK close has passed validation.
        /// </summary>
        t_zt_vip_info _retVipInfo;

        YunVipBll yunBll = new YunVipBll();
        GLocalDBBll _gLocDB;
        GPlusVipBll plusBll = new GPlusVipBll();

        public t_zt_vip_info RetVipInfo
        {
            get { return _retVipInfo; }
        }

        public FrmVipQuery()
            : this("11")
        {
        }

        /// <summary>
        /// Normalizes the grant string. An empty string becomes "11", and a one-character string is
        /// padded from "11" and cut to two characters, so "0" becomes "01". Strings of two or more
        /// characters are kept as given.
        /// </summary>
        public FrmVipQuery(string grantString)
        {
            _grantString = grantString;

            if (_grantString == "")
            {
                _grantString = "11";
            }
            else
            {
                if (_grantString.Length < 2)
                {
                    _grantString = (_grantString + "11").Substring(0, 2);
                }
            }

            InitializeComponent();
            // The context's Gparam values are read again on every lookup, so changes made to them
            // later still take effect.
            _spCont = SpContext.GetMcContext();
        }

        private void FrmVipQuery_Load(object sender, EventArgs e)
        {
            InitBorder();

            // Keypad presses are routed into the card number box.
            NKey.ControlFocus = txtVipNo;

            txtVipNo.Text = "";
            txtVipNo.Focus();

            // IC reading is allowed only when VipCardType is "1". The F1 handler checks this
            // button's Enabled flag, so disabling it here also blocks the F1 key.
            if (_spCont.Gparam.VipCardType != "1")
            {
                btnGetIC.Enabled = false;
            }

            // When the setting is "1", typed card numbers are masked with '*'.
            vipNoVisible = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipno_visible")) == "1";
            if (vipNoVisible)
            {
                txtVipNo.PasswordChar = '*';
            }
            vipScan = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";//输入会员卡查询时，是否支持电子卡扫描后模糊匹配
            #region 当是会员模式时 定时清除输入的会员id
            if (_spCont.Gparam.VipNOInput)
            {
                string str = GFunc.SIIniFile.GetLocalSysParam("pos", "saveCardClearTime", "600", _spCont.Gparam.IniFilePath);
                int time = SISString.TryInt(str, 600);
                if (time <= 0)
                {
                    time = 600;
                }
                // The setting is in seconds and Timer.Interval is in milliseconds, so the value is
                // scaled by 1000. Zero or negative settings fall back to 600.
                timer1.Interval = time * 1000;
                timer1.Enabled = true;
            }
            #endregion

            // The local-database helper exists only from Load onward. Offline lookups, validation
            // and the plus-member checks all depend on it.
            _gLocDB = new GLocalDBBll(_spCont.sqliteHelp);
        }

        private void FrmVipQuery_Shown(object sender, EventArgs e)
        {
            // A focus request made during Load has no effect until the form is visible, so it is
            // repeated once the form is shown.
            txtVipNo.Focus();
        }

        void btnScanCode_Click(object sender, EventArgs e)
        {
            FrmScanCode frmScanCode = new FrmScanCode();
            frmScanCode.ShowDialogWithMack(this.Location, this.Width, this.Height);

            // A non-empty scanned code is fed through the Enter path as if it had been typed.
            // Focus and selection are restored whether or not a code came back.
            if (!string.IsNullOrEmpty(frmScanCode.StrCodeNo))
            {
                txtVipNo.Text = frmScanCode.StrCodeNo;
                FrmVipQuery_KeyDown(null, new KeyEventArgs(Keys.Return));
            }
            txtVipNo.Focus();
            txtVipNo.SelectAll();
        }

        private void btnGetIC_Click(object sender, EventArgs e)
        {
            // The button and the F1 key share one code path, so both go through the same enabled
            // and visible guard.
            FrmVipQuery_KeyDown(null, new KeyEventArgs(Keys.F1));
        }

        private void btnFace_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Central dispatcher. F1 reads an IC card, F2 opens the scanner, F4 runs face recognition,
        /// Enter looks up the typed number, and Escape closes the form. The buttons call it with a
        /// null sender.
        /// </summary>
        private void FrmVipQuery_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                if (!btnGetIC.Enabled || !btnGetIC.Visible) return;

                txtVipNo.Text = string.Empty;

                if (_spCont.Gparam.VipCardType == "1" && _spCont.Gparam.ICInitBool)
                {
                    string cardNo = "";
                    // A "-1" result marks the reader as unavailable. cardNo is then forced to "-1"
                    // so that the next check shows the prompt and stops.
                    if (GFunc.MsgCheck() != "-1")
                    {
                        cardNo = GFunc.GetCardID();
                        txtVipNo.Text = cardNo.Trim();
                    }
                    else
                    {
                        cardNo = "-1";
                    }

                    if (string.IsNullOrEmpty(cardNo) || cardNo == "-1")
                    {
                        MsgBox.Show("请输入会员卡！");
                        txtVipNo.Text = "";
                        return;
                    }


                    GConn.CheckDbConnect();
                    DataTable dt = null;
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        // The F1 path always passes false as the second lookup flag, while the
                        // Enter path passes vipScan.
                        dt = yunBll.GetVipInfoList(cardNo);
                    }
                    else
                    {
                        if (!_spCont.Gparam.IsConnectServer)
                        {
                            dt = _gLocDB.GetVipInfoDt(cardNo, false);
                        }
                        else
                        {
                            dt = _gvipBll.GetVipInfoDt(cardNo, false);
                        }
                    }
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The first row's vip_no, rather than the raw ID read from the card, is
                        // used to fetch the full record.
                        cardNo = dt.Rows[0]["vip_no"].ToString().Trim();

                        if (SISString.TryStr(cardNo) != string.Empty && SISString.TryStr(cardNo).Trim() != string.Empty)
                        {
                            try
                            {
                                if (_spCont.Gparam.Yun_YesOrNo == "1")
                                {
                                    _retVipInfo = yunBll.GetVipInfoMod(cardNo);
                                }
                                else
                                {
                                    if (!_spCont.Gparam.IsConnectServer)
                                    {
                                        _retVipInfo = _gLocDB.GetVipInfoMod(cardNo);
                                    }
                                    else
                                    {
                                        _retVipInfo = _gvipBll.GetVipInfoMod(cardNo, false);
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                throw err;
                            }

                            string retMsg = string.Empty;
                            if (!CheckVipValid(_retVipInfo, ref retMsg))
                            {
                                _retVipInfo = null;
                                MsgBox.Show(retMsg);
                                txtVipNo.SelectAll();
                                return;
                            }
                            #region 赋值新增变量
                            // A bth_flag of "0" or empty becomes the Gregorian label, and any
                            // other value becomes the lunar label. The field is overwritten in
                            // place, so the caller receives the text label and not the code.
                            if (_retVipInfo.bth_flag == "0" || string.IsNullOrEmpty(_retVipInfo.bth_flag))
                            {
                                _retVipInfo.bth_flag = "公历";
                            }
                            else
                            {
                                _retVipInfo.bth_flag = "农历";
                            }
                            // Only IsConnectServer chooses between the local and server checks
                            // here, even in cloud mode.
                            _retVipInfo.plusFlag = !_spCont.Gparam.IsConnectServer ? _gLocDB.GetPlusVipCheckData(_retVipInfo.vip_no) : plusBll.GetPlusVipCheckData(_retVipInfo.vip_no);
                            if (_retVipInfo.plusFlag)
                            {
                                if (_spCont.Gparam.IsConnectServer)
                                {
                                    // limit_consume is fetched only for plus members. Otherwise
                                    // the value stays as the record fetch left it.
                                    _retVipInfo.plusLimit_consume = SISString.TryDec(plusBll.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                                }
                                else
                                {
                                    _retVipInfo.plusLimit_consume = SISString.TryDec(_gLocDB.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                                }
                            }
                            #endregion
                            DialogResult = DialogResult.OK;
                            this.Close();
                            this.Dispose();
                            return;
                        }
                    }
                    else if (dt == null || dt.Rows.Count < 1)
                    {
                        MsgBox.Show("未输入有效会员卡号,请重新输入！");
                        txtVipNo.Focus();
                        txtVipNo.SelectAll();
                        return;
                    }
                }
                else
                {
                    // Reached when the card type is not "1" or ICInitBool is false.
                    MsgBox.Show("会员卡类型必须为IC卡才可使用读卡器！");
                    txtVipNo.SelectAll();
                    return;
                }

            }
            else if (e.KeyData == Keys.F2)
            {
                btnScanCode_Click(null, null);
            }
            else if (e.KeyData == Keys.F4)
            {
                if (!btnFace.Enabled || !btnFace.Visible) return;

                btnFace_Click(null, null);
            }
            else if (e.KeyData == Keys.Return)
            {
                GConn.CheckDbConnect();
                string vipno = txtVipNo.Text.Trim();
                // Input longer than 20 characters is cut, so a 25-character scan keeps only its
                // first 20.
                if (vipno.Length > 20)
                {
                    vipno = vipno.Substring(0, 20);
                }

                if (vipno == string.Empty)
                {
                    MsgBox.Show("请输入会员卡！");
                    return;
                }
                vipno = GFunc.ReplaceFix(vipno);
                DataTable dt = null;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    dt = yunBll.GetVipInfoList(vipno);
                }
                else
                {
                    if (!_spCont.Gparam.IsConnectServer)
                    {
                        dt = _gLocDB.GetVipInfoDt(vipno, vipScan);
                    }
                    else
                    {
                        dt = _gvipBll.GetVipInfoDt(vipno, vipScan);
                    }
                }
                // The pick list opens only when vipScan is on and more than one row matches.
                // Because IsInputVip is set, the list shows only rows with status "0".
                if (dt != null && dt.Rows.Count > 1 && vipScan)//当输入会员查询时，且配置多卡查询选择为是时 
                {
                    FrmVipList frm = new FrmVipList(dt);
                    frm.IsInputVip = true;
                    frm.FrmTitleTxt = "会员查询";
                    frm.ShowDialog();

                    // A null SelectRow means the list was closed without a choice, so the lookup
                    // ends quietly with no message.
                    if (frm.SelectRow == null)
                    {
                        return;
                    }

                    vipno = SISString.TryStr(frm.SelectRow.Cells["vip_no"].Value).Trim();

                    try
                    {
                        if (_spCont.Gparam.Yun_YesOrNo == "1")
                        {
                            _retVipInfo = yunBll.GetVipInfoMod(vipno);
                        }
                        else
                        {
                            if (!_spCont.Gparam.IsConnectServer)
                            {
                                _retVipInfo = _gLocDB.GetVipInfoMod(vipno);
                            }
                            else
                            {
                                // The server fetch passes true here, while the single-match path
                                // below passes false.
                                _retVipInfo = _gvipBll.GetVipInfoMod(vipno, true);
                            }
                        }

                    }
                    catch (Exception err)
                    {
                        throw err;
                    }
                    string retMsg = string.Empty;
                    if (!CheckVipValid(_retVipInfo, ref retMsg))
                    {
                        _retVipInfo = null;
                        MsgBox.Show(retMsg);
                        txtVipNo.SelectAll();
                        return;
                    }

                    // sender is null when the lookup came from the scan button or an F-key call.
                    IsBindFaceID(vipno, sender);

                    #region 赋值新增变量
                    if (_retVipInfo.bth_flag == "0" || string.IsNullOrEmpty(_retVipInfo.bth_flag))
                    {
                        _retVipInfo.bth_flag = "公历";
                    }
                    else
                    {
                        _retVipInfo.bth_flag = "农历";
                    }
                    _retVipInfo.plusFlag = !_spCont.Gparam.IsConnectServer ? _gLocDB.GetPlusVipCheckData(_retVipInfo.vip_no) : plusBll.GetPlusVipCheckData(_retVipInfo.vip_no);
                    if (_retVipInfo.plusFlag)
                    {
                        if (_spCont.Gparam.IsConnectServer)
                        {
                            _retVipInfo.plusLimit_consume = SISString.TryDec(plusBll.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                        }
                        else
                        {
                            _retVipInfo.plusLimit_consume = SISString.TryDec(_gLocDB.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                        }
                    }
                    #endregion
                    DialogResult = DialogResult.OK;
                    this.Close();
                    this.Dispose();
                    return;
                }

                // Taken when only one row matches or when vipScan is off. In both cases the first
                // row is used, even if there are several.
                if (dt != null && dt.Rows.Count > 0)
                {
                    vipno = dt.Rows[0]["vip_no"].ToString().Trim();

                    if (SISString.TryStr(vipno) != string.Empty && SISString.TryStr(vipno).Trim() != string.Empty)
                    {
                        try
                        {
                            if (_spCont.Gparam.Yun_YesOrNo == "1")
                            {
                                _retVipInfo = yunBll.GetVipInfoMod(vipno);
                            }
                            else
                            {
                                if (!_spCont.Gparam.IsConnectServer)
                                {
                                    _retVipInfo = _gLocDB.GetVipInfoMod(vipno);
                                }
                                else
                                {
                                    _retVipInfo = _gvipBll.GetVipInfoMod(vipno, false);
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            throw err;
                        }
                        string retMsg = string.Empty;
                        if (!CheckVipValid(_retVipInfo, ref retMsg))
                        {
                            _retVipInfo = null;
                            MsgBox.Show(retMsg);
                            txtVipNo.SelectAll();
                            return;
                        }

                        IsBindFaceID(vipno, sender);

                        #region 赋值新增变量
                        if (_retVipInfo.bth_flag == "0" || string.IsNullOrEmpty(_retVipInfo.bth_flag))
                        {
                            _retVipInfo.bth_flag = "公历";
                        }
                        else
                        {
                            _retVipInfo.bth_flag = "农历";
                        }
                        _retVipInfo.plusFlag = !_spCont.Gparam.IsConnectServer ? _gLocDB.GetPlusVipCheckData(_retVipInfo.vip_no) : plusBll.GetPlusVipCheckData(_retVipInfo.vip_no);
                        if (_retVipInfo.plusFlag)
                        {
                            if (_spCont.Gparam.IsConnectServer)
                            {
                                _retVipInfo.plusLimit_consume = SISString.TryDec(plusBll.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                            }
                            else
                            {
                                _retVipInfo.plusLimit_consume = SISString.TryDec(_gLocDB.GetPlusVipColumnsData(_retVipInfo.vip_no, "limit_consume"));
                            }
                        }
                        #endregion
                        DialogResult = DialogResult.OK;
                        this.Close();
                        this.Dispose();
                        return;
                    }
                }
                else
                {
                    // Reached when the lookup returned null or no rows.
                    MsgBox.Show("未输入有效会员卡号,请重新输入！");
                    txtVipNo.Focus();
                    txtVipNo.SelectAll();
                    return;
                }
            }
            else if (e.KeyData == Keys.Escape)
            {
                // Escape closes the form without setting DialogResult to OK.
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Runs its checks in a fixed order. The first one that fails writes retMsg and returns
        /// false. The later checks assume a non-null record with start_date and end_date set.
        /// </summary>
        private bool CheckVipValid(t_zt_vip_info vipInfo, ref string retMsg)
        {
            if (vipInfo == null)
            {
                retMsg = "卡不存在,请检查！";
                return false;
            }

            //支持多门店会员 && 会员为储值卡 && 卡门店信息不等于当前门店编号
            bool saving_flag = false;
            // The source of saving_flag follows the same source choice as the lookups. The server
            // branch keys the check by vip_no, while the other two key it by type_no.
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                saving_flag = yunBll.GetYunVipTypeCheck(vipInfo.type_no, "saving_flag");
            }
            else
            {
                if (!_spCont.Gparam.IsConnectServer)
                {
                    saving_flag = _gLocDB.GetVipSavCheck("saving_flag", vipInfo.type_no);
                }
                else
                {
                    saving_flag = _gvipType.GetVipAccOrSavCheck("saving_flag", vipInfo.vip_no);
                }
            }
            // In branch model "2", a card from another branch is rejected only when its type is a
            // stored-value type.
            if (_spCont.Gparam.branchModel == "2" && vipInfo != null && vipInfo.branch_no != _spCont.Gparam.BranchNo)
            {
                if (saving_flag)
                {
                    retMsg = "此卡非本门店卡或非储值卡，不可使用，请重新输入！";
                    return false;
                }
            }
            string msg = string.Empty;
            // Status codes "1" to "7" each map to a reason and are rejected. "0" and any unlisted
            // value pass this check.
            switch (vipInfo.status)
            {
                case "1": msg = "无效"; break;
                case "2": msg = "挂失"; break;
                case "3": msg = "作废"; break;
                case "4": msg = "黑名单"; break;
                case "5": msg = "初始化"; break;
                case "6": msg = "已入库"; break;
                case "7": msg = "已领用"; break;
            }
            if (msg != string.Empty)
            {
                retMsg = string.Format("卡[{0}]的状态为[{1}]，不可使用！", vipInfo.vip_no, msg);
                return false;
            }

            // A remaining-use count that parses to zero or below rejects the card.
            if (SISString.TryInt(vipInfo.limit_qty) <= 0)
            {
                retMsg = string.Format("卡[{0}]的使用次数已超过限用次数！", vipInfo.vip_no);
                return false;
            }

            // Only the date parts are compared, so a card whose end date is today still passes.
            if (
                (vipInfo.start_date.Value.Date > DateTime.Now.Date || vipInfo.end_date.Value.Date < DateTime.Now.Date)
                )
            {
                retMsg = string.Format("卡[{0}]有效期未开始或已过有效期！", vipInfo.vip_no);
                return false;
            }
            /// 主门店控制 
            if (vipInfo.branch_no != _spCont.Gparam.BranchNo && _spCont.Gparam.VipSavRange == "1")
            {
                retMsg = string.Format("当前设置会员使用范围为仅发卡门店使用，卡[{0}]不能在本门店使用！", vipInfo.vip_no);
                return false;
            }

            return true;
        }

        void IsBindFaceID(string cardId, object sender)
        {
        }

        /// <summary>
        /// Fires at the configured interval and clears the box only while it has focus, so text
        /// survives while focus is elsewhere.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ///需求： 刷会员返回的界面 定时清除 id
            if (_spCont.Gparam.VipNOInput && txtVipNo.Focused)
            {
                txtVipNo.Text = "";
            }
        }
    }
}
