/*
 * Lets an operator award or deduct a member's points. The member is found by typing or scanning a
 * card number, reading an IC card (F8), scanning an e-card (F2), or entering a phone number. Each
 * lookup first clears the form with SetDefaultValue. It then queries the cloud service or the
 * local database, depending on Yun_YesOrNo. The result is checked by VipDataCheck and shown by
 * SetFromValue. Leaving the points box fills the used and remaining labels, and btnOK_Click builds
 * a flow record from those labels, inserts it, updates the balance and looks the member up again.
 * AddOrDec and _grantString are fixed at construction and read throughout.
 */
using PubVIP;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 会员积分奖励和扣减窗体
    /// </summary>
    public class FrmVipAccMod : FrmChild
    {
        /// <summary>
        /// 上下文
        /// </summary>
        private SpContext _spCont;

        //会员类型BLL
        GVipTypeBll _gTypeBll = new GVipTypeBll();
        //会员信息BLL
        GVipInfoBll _gInfoBll = new GVipInfoBll();
        //云会员
        YunVipBll yun = new YunVipBll();
        //会员积分BLL
        GVipAccBll _gVipABll = new GVipAccBll();

        // 增加还是扣减 True:扣减 False：奖励
        private bool AddOrDec = false;
        // 留底积分
        private decimal ldMinAcc = 0;
        /// <summary>
        /// Three-character permission flag. A "1" in the first position lets the form open. A "1"
        /// in the second keeps the card, phone, points and memo boxes editable.
        /// </summary>
        private string _grantString = "111";

        //会员卡号标记是否可打印
        bool vipNoVisible = false;

        /// <summary>
        /// Keeps the default grant "111" and AddOrDec false, so this form awards points under the
        /// designer's title.
        /// </summary>
        public FrmVipAccMod()
        {
            InitializeComponent();
            _spCont = SpContext.GetMcContext();
        }
        /// <summary>
        /// 无参数构造含标题栏参数
        /// </summary>
        /// <param name="grant"></param>
        /// <param name="title"></param>
        public FrmVipAccMod(string grant, string title)
        {
            //中台权限标记
            _grantString = grant;
            // An empty grant becomes "111", and a shorter one is padded with "1". For example, "0"
            // becomes "0111".Substring(0, 3) = "011", which cannot open the form. Longer grants
            // are kept as they are, and only their first two characters are read.
            if (_grantString == "")
            {
                _grantString = "111";
            }
            else if (_grantString.Length < 3)
            {
                _grantString = (_grantString + "111").Substring(0, 3);
            }

            // Must run before the title and labels below are set, because InitializeComponent
            // creates those controls.
            InitializeComponent();
            _spCont = SpContext.GetMcContext();
            this.lbTitle.Text = title;
            // The mode comes only from the title text. Any title containing "扣减" switches to
            // deduction. Every other title stays in award mode and gets award wording on the two
            // labels.
            if (title.IndexOf("扣减") >= 0)
            {
                AddOrDec = true;
            }
            else
            {
                this.labelEx6.Text = "本次奖励积分：";
                this.labelEx15.Text = "本次奖励：";
            }
        }

        /// <summary>
        /// 窗体打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmVipAccMod_Load(object sender, EventArgs e)
        {
            // 中台权限判断
            if (_grantString.Substring(0, 1) != "1")
            {
                // The check reads the first grant character, which both constructors guarantee
                // exists.
                MsgBox.Show("您没有打开中台"+this.lbTitle.Text+"的权限！请于管理员联系！");
                // Closed, not disposed: ShowDialog is still running. The return stops any further
                // control access.
                this._isCancel = true;
                Close();
                return;
            }

            //初始化边框
            InitBorder();
            //中台参数是否可打印
            vipNoVisible = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipno_visible")) == "1";
            // When the system value pos_vipno_visible is "1", the typed card number is masked with
            // '*'.
            if (vipNoVisible)
            {
                this.txtVipNo.PasswordChar = '*';
            }
            // 表示是否输入卡号
            if (_spCont.Gparam.VipNOInput)
            {
                // The interval defaults to 600 and falls back to 600 when zero or negative. The
                // setting is in seconds and Timer.Interval is in milliseconds, so it is scaled by 1000.
                string timeOut = GFunc.SIIniFile.GetLocalSysParam("pos", "saveCardClearTime", "600", _spCont.Gparam.IniFilePath);
                // For example, a setting of "30" gives an Interval of 30000 ms, so timer1_Tick
                // clears the card box every 30 seconds while it has focus.
                int iTimeOut = SISString.TryInt(timeOut, 600);
                if (iTimeOut <= 0)
                {
                    iTimeOut = 600;
                }
                this.timer1.Interval = iTimeOut * 1000;
                this.timer1.Enabled = true;
            }
            else
            {
                // Without card-number input mode the timer stays off and the card box simply gets
                // focus.
                this.txtVipNo.Focus();
            }

            // 1－IC卡 2－磁卡／条码卡 3-IC卡+磁卡／条码卡
            if (_spCont.Gparam.VipSavCardType == "1")
            {
                // Only card type "1" enables the IC read button. Types "2" and "3" both show the
                // magnetic/barcode label and disable it, and the F8 handler likewise returns early
                // for any type other than "1".
                this.lbCardType.Text = "IC卡";
                this.btnGetIC.Enabled = true;
            }
            else
            {
                this.lbCardType.Text = "磁卡或条码卡";
                this.btnGetIC.Enabled = false;
            }
            // 查询
            _isCancel = false;
            // _isCancel is reset before the grant check because every lookup handler returns at
            // once while it is true. With the second grant character not "1", the four inputs are
            // disabled. Card numbers can then still arrive from F8 or F2, which set the text in
            // code.
            if (_grantString.Substring(1, 1) != "1")
            {
                this.txtVipNo.Enabled = false;
                this.txtPhone.Enabled = false;
                this.txtAcc.Enabled = false;
                this.txtMemo.Enabled = false;
            }
        }

        /// <summary>
        /// Enter walks focus card → phone → points → memo, skipping disabled boxes. Where no later
        /// box can take focus, it runs a lookup directly. Enter in the memo box submits only when
        /// both the points and card boxes are filled.
        /// </summary>
        private void FrmVipAccMod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Esc
                this.btnEsc_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Return)
            {
                // With the points box empty, Enter in the memo box does nothing.
                if (this.txtMemo.Focused)
                {
                    if (this.txtAcc.Text.Trim() != "")
                    {
                        if (txtVipNo.Text.Trim() != "")
                        {
                            this.btnOK_Click(btnOK, null);
                        }
                        else
                        {
                            // With no card number, focus returns to the card box, or to the points
                            // box when the card box is disabled.
                            if (txtVipNo.Enabled)
                            {
                                this.txtVipNo.SelectAll();
                                this.txtVipNo.Focus();
                            }
                            else
                            {
                                this.txtAcc.SelectAll();
                                this.txtAcc.Focus();
                            }
                        }
                       
                    }
                }
                else if (this.txtVipNo.Focused)
                {
                    // Moving focus off the card box lets its Validated handler run the lookup.
                    // When no other box can take focus, the handler is called directly instead.
                    if (this.txtVipNo.Text.Trim() != "")
                    {
                        if (this.txtPhone.Enabled)
                        {
                            this.txtPhone.SelectAll();
                            this.txtPhone.Focus();
                        }
                        else if (this.txtAcc.Enabled)
                        {
                            this.txtAcc.SelectAll();
                            this.txtAcc.Focus();
                        }
                        else
                        {
                            txtVipNo_Validated(null, null);
                        }
                    }
                    else
                    {
                        // With an empty card box, the direct call only clears the form through
                        // SetDefaultValue and returns.
                        txtVipNo_Validated(null, null);
                    }
                    // lbVipNo is filled only by SetFromValue, so non-empty text here means a
                    // successful lookup, and focus goes straight to the points box.
                    if (!this.lbVipNo.Text.Trim().Equals(""))
                    {
                        this.txtAcc.SelectAll();
                        this.txtAcc.Focus();
                    }
                }
                else if (this.txtPhone.Focused)
                {
                    // Enter in the phone box moves to the points box when a card number is
                    // present. Otherwise it looks up by phone.
                    if (this.txtVipNo.Text.Trim() != "")
                    {
                        if (this.txtAcc.Enabled)
                        {
                            this.txtAcc.SelectAll();
                            this.txtAcc.Focus();
                        }
                        else
                        {
                            this.txtPhone_Validated(null, null);
                        }
                    }
                    else 
                    {
                        // With no card number, the phone handler searches by the phone text.
                        this.txtPhone_Validated(null, null);
                    }
                }
                else if (this.txtAcc.Focused)
                {
                    // Enter in the points box moves on to the memo box only once a card number
                    // exists. Otherwise it sends the operator back to the card box.
                    if (this.txtVipNo.Text.Trim() != "")
                    {
                        if (this.txtMemo.Enabled)
                        {
                            this.txtMemo.SelectAll();
                            this.txtMemo.Focus();
                        }
                        else
                        {
                            txtVipNo_Validated(null, null);
                        }
                    }
                    else 
                    {
                        // No member is loaded yet, so the points cannot be used.
                        this.txtVipNo.Focus();
                        this.txtVipNo.SelectAll();
                    }
                }
                else
                {
                    // Any other focused control, such as the keypad, submits on Enter.
                    this.btnOK_Click(btnOK, null);
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                // F3 jumps straight to the points box.
                this.txtAcc.SelectAll();
                this.txtAcc.Focus();
            }
            else if (e.KeyCode == Keys.F8)
            {
                // 读取IC卡卡号
                if (_spCont.Gparam.VipSavCardType != "1")
                {
                    // F8 applies only to IC cards (type "1").
                    return;
                }
                // btnGetIC is disabled while a read is in progress and re-enabled in finally. A
                // second F8 during a read therefore gets the wait message instead of starting
                // another read.
                if (!this.btnGetIC.Enabled)
                {
                    MsgBox.Show("操作未完成，请等待...");
                    return;
                }
                string CardID = "";
                CardID = this.txtVipNo.Text.Trim();
                // When ICInitBool is false, F8 does nothing further.
                if (_spCont.Gparam.VipSavCardType == "1" && _spCont.Gparam.ICInitBool == true)
                {
                    try
                    {
                        this.btnGetIC.Enabled = false;
                        // A "-1" from MsgCheck is turned into the "-1" card id, which the check
                        // below rejects with the enter-card message.
                        if (GFunc.MsgCheck() != "-1")
                        {
                            CardID = GFunc.GetCardID();
                        }
                        else
                        {
                            CardID = "-1";
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteErrLog(ex);
                        MsgBox.Show(ex.Message);
                        return;
                    }
                    finally
                    {
                        // Runs on success and on exception alike, so the button is never left
                        // disabled.
                        this.btnGetIC.Enabled = true;
                    }
                    // An empty result and "-1" are both treated as no card read.
                    if (string.IsNullOrEmpty(CardID) || string.Compare(CardID, "-1") == 0)
                    {
                        LogWriter.WriteLog("卡号为空！", false);
                        MsgBox.Show("请输入卡号！");
                        return;
                    }
                    else
                    {
                        this.txtVipNo.Text = CardID;
                        // The lookup clears the card box when the card is rejected, and that empty
                        // box stops the F8 path here.
                        txtVipNo_Validated(null, null);
                        if (this.txtVipNo.Text.Trim().Length <= 0)
                        {
                            return;
                        }
                        CardID = this.txtVipNo.Text;
                        this.txtAcc.SelectAll();
                        this.txtAcc.Focus();
                    }
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                // 扫电子卡
                if (this.btnScanCode.Enabled)
                {
                    // F2 starts a scan only while the e-card button is enabled.
                    btnScanCode_Click(null, null);
                }
            }
        }

        #region 窗体按钮

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void btnEsc_Click(object sender, EventArgs e)
        {
            // _isCancel is set first so that Validated handlers fired by focus loss during closing
            // return without running lookups.
            this._isCancel = true;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
            // Dispose follows Close, so the form cannot be shown again after Esc.
            this.Dispose();
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The card box must hold text, and TryStr must not reduce it to empty.
                if (string.IsNullOrEmpty(this.txtVipNo.Text)
                  || SISString.TryStr(this.txtVipNo.Text) == "")
                {
                    MsgBox.Show("请先查询出会员信息！");
                    this.txtVipNo.Focus();
                    this.txtVipNo.SelectAll();
                    return;
                }
                // Rejects an empty box and any text that TryDec turns into 0, including the reset
                // value "0.00".
                if (string.IsNullOrEmpty(this.txtAcc.Text)
                    || SISString.TryDec(this.txtAcc.Text) == 0)
                {
                    MsgBox.Show("请输入正确的使用积分！");
                    this.txtAcc.Focus();
                    this.txtAcc.SelectAll();
                    return;
                }
                // The limit is 50 units of GetValueLeng, which the message equates with 25 Chinese
                // characters.
                if (SISString.GetValueLeng(this.txtMemo.Text.Trim()) > 50)
                {
                    MsgBox.Show("备注信息输入超长，最多输入25个汉字，请重新输入！");
                    this.txtMemo.SelectAll();
                    this.txtMemo.Focus();
                    return;
                }
                //YunModel模型对象(t_zt_vip_acc)
                t_zt_vip_acc_flow _vipAcc = new t_zt_vip_acc_flow();
                // The card number comes from lbVipNo, which only a successful lookup sets, not
                // from the editable card box.
                _vipAcc.vip_no = this.lbVipNo.Text;
                _vipAcc.branch_no = _spCont.Gparam.BranchNo;
                _vipAcc.oper_id = _spCont.Gparam.OperId;
                _vipAcc.oper_date = DateTime.Now;
                // Flow number is branch number + card number + timestamp. For example, branch "01"
                // and card "8888" give "018888" followed by the timestamp.
                _vipAcc.flow_no = _spCont.Gparam.BranchNo + lbVipNo.Text + YunMember.GetTimeStamp();
                // All three amounts are read from the labels filled by txtAcc_Leave, not from the
                // points box itself.
                _vipAcc.acc_num = SISString.TryDec(this.lbUseAcc.Text);
                _vipAcc.old_accnum = SISString.TryDec(this.lbSumAcc.Text);
                _vipAcc.new_accnum = SISString.TryDec(this.lbSurplusAcc.Text);
                // after_num and sale_amt are written as zero for these manual adjustments.
                _vipAcc.after_num = 0.00M;
                _vipAcc.memo = this.txtMemo.Text;
                if (string.IsNullOrEmpty(_vipAcc.memo))
                {
                    _vipAcc.memo = "";
                }
                // Deduction is stored as oper_type "7" and award as "5". Each appends a summary of
                // card, points and operator to any memo the operator typed.
                if (AddOrDec)
                {
                    _vipAcc.oper_type = "7";
                    _vipAcc.memo += "会员[" + this.lbVipNo.Text + "]==扣减积分[" +
                          this.lbUseAcc.Text + "]==操作员[" + _spCont.Gparam.OperId + "]";
                }
                else
                {
                    _vipAcc.oper_type = "5";
                    _vipAcc.memo += "会员[" + this.lbVipNo.Text + "]==奖励积分[" +
                            this.lbUseAcc.Text + "]==操作员[" + _spCont.Gparam.OperId + "]";
                }

                //门店号
                _vipAcc.branchNo = _spCont.Gparam.BranchNo;
                //销售金额
                _vipAcc.sale_amt = 0.00M;
                //写入积分操作流水,更新积分余额 
                if (_gVipABll.Insert(_vipAcc) <= 0)
                {
                    // When Insert reports no row, the method returns without a message, and
                    // SetVipAccNum is not called, so the balance is untouched.
                    return;
                }
                // The balance update runs only after the flow row is inserted.
                if (_gVipABll.SetVipAccNum(_vipAcc) <= 0)
                {
                    MsgBox.Show("更新积分信息失败！");
                    return;
                }
                // Looking the member up again reloads the new balance into the labels and resets
                // the inputs for the next operation.
                txtVipNo_Validated(null, null);
                MsgBox.Show("积分操作成功！");
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                MsgBox.Show("写积分时出现异常！" + ex.Message);
            }
        }

        /// <summary>
        /// 扫电子卡按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnScanCode_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the scan dialog once its result has been read.
                using (FrmScanCode frmscancode = new FrmScanCode())
                {
                    //扫描电子会员卡

                    frmscancode.ShowDialog();
                    //扫描到电子会员号
                    if (!string.IsNullOrEmpty(frmscancode.StrCodeNo))
                    {
                        // The card box gets focus before its text is set, so the lookup and the
                        // synthetic Enter start from the card box.
                        this.txtVipNo.Focus();
                        this.txtVipNo.Text = frmscancode.StrCodeNo;
                        txtVipNo_Validated(null, null);
                        // The synthetic Enter runs whichever KeyDown branch matches the box that
                        // has focus after the lookup.
                        FrmVipAccMod_KeyDown(null, new KeyEventArgs(Keys.Return));
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // The exception is logged and then passed on to the caller.
                throw ex;
            }
        }
       
        /// <summary>
        /// 读取IC卡按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetIC_Click(object sender, EventArgs e)
        {
            // The button reuses the F8 path, including its card-type and busy checks.
            this.FrmVipAccMod_KeyDown(null, new KeyEventArgs(Keys.F8));
        }

        #endregion

        #region 文本框失去焦点事件

        /// <summary>
        /// 会员卡号回删查询，会员卡卡号验证事件(回车查询)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtVipNo_Validated(object sender, EventArgs e)
        {
            try
            {
                //门店是否取消，则不查询会员信息（门店菜单中取消操作调用）
                if (_isCancel)
                {
                    // Lookups are skipped while the form is closing or was refused by the grant
                    // check.
                    return;
                }
                // The number is read before SetDefaultValue clears the box.
                string strVipNo = this.txtVipNo.Text.Trim();
                //当会员卡文本框无内容时则清空界面初始化
                this.SetDefaultValue();
                if (strVipNo == "" || string.IsNullOrEmpty(strVipNo))
                {
                    return;
                }
                // ReplaceFix runs first, then the result is cut to 20 characters. A 25-character
                // input keeps its first 20.
                strVipNo = GFunc.ReplaceFix(strVipNo);
                if (strVipNo.Length > 20)
                {
                    strVipNo = strVipNo.Substring(0, 20);
                }
                //设置显示
                txtVipNo.Text = strVipNo;
                //YunModel模型对象（t_zt_vip_info）
                t_zt_vip_info vipInfo = null;
                // Yun_YesOrNo "1" sends the lookup to the cloud service. Every other value uses
                // the local database.
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    vipInfo = yun.GetVipInfoMod(strVipNo);
                }
                else
                {
                    // When pos_vipscan is "1", the local query may return several matches, and the
                    // operator picks one from FrmVipList.
                    bool getOneOrMore = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";

                    DataTable dt = _gInfoBll.GetVipInfoDt(strVipNo, getOneOrMore);

                    if (dt != null && getOneOrMore != false && dt.Rows.Count > 1)
                    {

                        FrmVipList frmVipList = new FrmVipList(dt);
                        frmVipList.IsInputVip = true;
                        frmVipList.FrmTitleTxt = "会员查询";
                        frmVipList.ShowDialog();
                        // Closing the list without a choice aborts and leaves the form cleared.
                        if (frmVipList.SelectRow == null)
                        {
                            return;
                        }

                        strVipNo = SISString.TryStr(frmVipList.SelectRow.Cells["vip_no"].Value).Trim();


                    }
                    else if (dt != null && dt.Rows.Count == 1)
                    {
                        // A single row replaces the typed text with that row's card number.
                        strVipNo = dt.Rows[0]["vip_no"].ToString().Trim();
                    }
                    // With a null table, no rows, or several rows while pos_vipscan is off, the
                    // number is passed on as typed.
                    vipInfo = _gInfoBll.GetVipInfoMod(strVipNo, true);
                }
                //调用方法获取会员信息
                if (vipInfo == null)
                {
                    //卡信息错误
                    this.txtVipNo.Text = "";
                    // No record found: the card box is emptied so the next Enter starts over.
                    MsgBox.Show("请输入正确的会员卡号！");
                    this.txtVipNo.Focus();
                    this.txtVipNo.SelectAll();
                    return;
                }
                else if (vipInfo != null && string.IsNullOrEmpty(vipInfo.vip_no))
                {
                    //卡信息错误
                    this.txtVipNo.Text = "";
                    // A record with an empty card number is treated exactly like no record.
                    MsgBox.Show("请输入正确的会员卡号！");
                    this.txtVipNo.Focus();
                    this.txtVipNo.SelectAll();
                    return;
                }
                //是否跨门店使用
                if (_spCont.Gparam.branchModel == "2"
                    && vipInfo != null
                    && vipInfo.branch_no != _spCont.Gparam.BranchNo)
                {
                    //卡信息错误
                    this.txtVipNo.Text = "";
                    // With branchModel "2", only cards issued by this branch are accepted.
                    MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                    this.txtVipNo.Focus();
                    this.txtVipNo.SelectAll();
                    return;
                }
                //存在当前会员信息合法校验
                if (!VipDataCheck(vipInfo))
                {
                    //不允许使用当前卡的情况
                    return;
                }
                //从vipMode模型对象中获取会员信息并赋值给相应的控件
                SetFromValue(vipInfo);

                // After a successful lookup the operator continues in the points box.
                this.txtAcc.Focus();
                this.txtAcc.SelectAll();
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                MsgBox.Show(ex.Message);
            }
        }
       
        /// <summary>
        /// 会员手机号验证事件（查询数据库信息）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPhone_Validated(object sender, EventArgs e)
        {
            // Same closing guard as the card lookup.
            if (_isCancel)
            {
                return;
            }
            // Captured before SetDefaultValue, which clears txtPhone and txtVipNo along with every
            // other input.
            string strMobile = this.txtPhone.Text;
            string strVipNo = this.txtVipNo.Text;
            //当会员卡文本框无内容时则清空界面初始化
            this.SetDefaultValue();

            // When the phone box is empty but a card number was typed, that card number is used as
            // the phone search value.
            if (!string.IsNullOrEmpty(strVipNo) && string.IsNullOrEmpty(strMobile))
            {
                strMobile = strVipNo;
            }
            if (string.IsNullOrEmpty(strMobile))
            {
                return;
            }
            //YunModel模型对象（t_zt_vip_info）
            t_zt_vip_info vipInfo = null;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                // The cloud path uses GetVipInfoTop. The local call passes false here, where the
                // card lookup passes true.
                vipInfo = yun.GetVipInfoTop(strMobile);
            }
            else
            {
                vipInfo = _gInfoBll.GetVipInfoMod(strMobile, false);
            }
            //调用方法获取会员信息
            if (vipInfo == null)
            {
                //卡信息错误
                this.txtPhone.Focus();
                this.txtPhone.SelectAll();
                // Both inputs were already cleared by SetDefaultValue, so only the phone box gets
                // focus for a retry.
                MsgBox.Show("此手机号未关联会员卡，请重试！");
                return;
            }
            //是否跨门店使用
            if (_spCont.Gparam.branchModel == "2"
                && vipInfo.branch_no != _spCont.Gparam.BranchNo)
            {
                this.txtPhone.Focus();
                this.txtPhone.SelectAll();
                // Same branchModel "2" restriction as the card lookup.
                MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                return;
            }
            //存在当前会员信息合法校验
            if (!VipDataCheck(vipInfo))
            {
                //不允许使用当前卡的情况
                return;
            }
            // A successful phone lookup fills the card box too, so the save path and Enter
            // handling work as after a card lookup.
            SetFromValue(vipInfo);
            this.txtAcc.Focus();
            this.txtAcc.SelectAll();
        }

        /// <summary>
        /// 会员使用积分的信息合法性验证，根据使用积分算出本次冲减金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAcc_Leave(object sender, EventArgs e)
        {
            // Skipped while closing, so focus loss during Esc does not raise validation messages.
            if (_isCancel)
            {
                return;
            }
            // The check reads the input boxes, not lbVipNo. Both are empty only when no member has
            // been entered.
            if (string.IsNullOrEmpty(this.txtPhone.Text) &&
                string.IsNullOrEmpty(this.txtVipNo.Text))
            {
                return;
            }
            // Zero or unparsable points leave the used and remaining labels unchanged.
            if (SISString.TryDec(this.txtAcc.Text) == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(this.txtAcc.Text))
            {
                MsgBox.Show("请输入正确的使用积分！");
                this.txtAcc.Focus();
                this.txtAcc.SelectAll();
                return;
            }
            // The current balance comes from lbSumAcc, which SetFromValue filled from
            // acc_integral.
            decimal decAcc = SISString.TryDec(this.txtAcc.Text);
            decimal decNowAcc = SISString.TryDec(this.lbSumAcc.Text);
            // In deduct mode the points may not exceed the balance. With 100 available, 150 is
            // rejected and 100 is allowed.
            if (AddOrDec && decAcc > decNowAcc)
            {
                MsgBox.Show("扣减积分时，使用积分不能大于当前可用积分，请重试！");
                this.txtAcc.Focus();
                this.txtAcc.SelectAll();
                return;
            }
            //积分合理性判断
            if (decAcc > 999999 || decAcc < 0)
            {
                // Values above 999999 are refused.
                MsgBox.Show("使用积分值超过限制范围[1~999999]，请重试！");
                this.txtAcc.Focus();
                this.txtAcc.SelectAll();
                return;
            }
            // ldMinAcc is set only by VipDataCheck in local deduct mode. For example, with balance
            // 100 and floor 20, deducting 90 leaves 10 < 20 and is refused, while deducting 80
            // leaves exactly 20 and passes.
            if (ldMinAcc > 0 && AddOrDec && _spCont.Gparam.Yun_YesOrNo != "1" && (decNowAcc - decAcc) < ldMinAcc)
            {
                MsgBox.Show("扣减积分时，扣减后积分低于留底积分[" + SISString.TryStr(ldMinAcc) + "]，请重试！");
                this.txtAcc.Focus();
                this.txtAcc.SelectAll();
                return;
            }

            //可用积分
            this.lbUseAcc.Text = decAcc.ToString("#0.00");
            // Both the label and the box are rewritten with two decimals, so "12.5" becomes
            // "12.50".
            this.txtAcc.Text = decAcc.ToString("#0.00");
            //操作后的积分=目前的可用积分加减本次使用积分
            if (AddOrDec)
            {
                // Deduction: 100 available and 30 entered shows 70 remaining.
                this.lbSurplusAcc.Text = SISString.TryStr(decNowAcc - decAcc);
            }
            else
            {
                // Award: 100 available and 30 entered shows 130 remaining.
                this.lbSurplusAcc.Text = SISString.TryStr(decNowAcc + decAcc);
            }
        }

        #endregion


        #region 自定义方法

        /// <summary>
        /// 判断当前会员信息是否合法 true-合法 false-不合法
        /// </summary>
        /// <param name="vipInfo">会员信息实体对象</param>
        /// <returns>true-合法 false-不合法</returns>
        private bool VipDataCheck(t_zt_vip_info vipInfo)
        {
            // The caller has already rejected an empty card number, so Trim has text to work on
            // here.
            string strVipNo = vipInfo.vip_no.Trim();
            #region 检查会员类型是否可使用积分
            // The cloud path checks the member type's acc_flag by type_no. The local path checks
            // it by card number.
            bool canAccOrSav = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                canAccOrSav = yun.GetYunVipTypeCheck(vipInfo.type_no, "acc_flag");
            }
            else
            {
                canAccOrSav = _gTypeBll.GetVipAccOrSavCheck("acc_flag", strVipNo);
            }
            // A card whose type does not take points is refused and the card box is cleared.
            if (!canAccOrSav)
            {
                //卡信息错误
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("查询卡号[" + strVipNo.Trim() + "]为非积分卡！", false);
                MsgBox.Show("此卡为非积分卡，请插入积分卡！");
                return false;
            }
            #endregion
            //会员卡有效性检查('0'--有效;'1'--无效;'2'--挂失;'3'--作废;'4'-黑名单)
            if (!string.Equals(vipInfo.status, "0"))
            {
                // Any status other than "0" is refused. Unknown codes keep the default "无效"
                // wording.
                string useState = "无效";
                switch (vipInfo.status)
                {
                    case "1":
                        useState = "无效";
                        break;
                    case "2":
                        useState = "挂失";
                        break;
                    case "3":
                        useState = "作废";
                        break;
                    case "4":
                        useState = "黑名单";
                        break;
                }
                // The state word is put into the {0} slot of this message.
                string msg = "当前积分卡处于{0}状态，不能使用!";
                //卡信息错误
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                msg = string.Format(msg, useState);
                LogWriter.WriteLog("查询卡号[" + strVipNo.Trim() + "]" + msg + "！", false);
                MsgBox.Show(msg);
                return false;
            }
            //卡片有效性检查
            if (vipInfo.start_date > DateTime.Now || vipInfo.end_date < DateTime.Now)
            {
                //卡信息错误
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("查询会员卡号[" + strVipNo.Trim() + "]已超过有效期！", false);
                // The card is accepted only when the current time lies between start_date and
                // end_date inclusive.
                MsgBox.Show("当前充值卡已超过有效期，不能使用！");
                return false;
            }
            //卡片使用范围检查
            if (vipInfo.branch_no != _spCont.Gparam.BranchNo &&
                _spCont.Gparam.VipSavRange == "1")
            {
                // VipSavRange "1" limits cards to their issuing branch. This is checked
                // independently of the caller's branchModel test.
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！", false);
                MsgBox.Show("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！");
                return false;
            }
            //当前扣减积分的时候判断(存储加减积分金额,积分是否满足留底积分)
            if (_spCont.Gparam.Yun_YesOrNo != "1" && this.AddOrDec)
            {
                // The floor comes from the member type's acc_pay_dec column, and an empty value
                // counts as 0. It is read only in local deduct mode.
                string ldAccNum = _gTypeBll.GetVipTypeColumnData("acc_pay_dec", vipInfo.type_no);
                if (string.IsNullOrEmpty(ldAccNum))
                {
                    ldAccNum = "0";
                }
                decimal invAccPayDec = decimal.Parse(ldAccNum);
                // Stored so that txtAcc_Leave can refuse deductions that would go below this
                // floor.
                this.ldMinAcc = invAccPayDec;
                // A balance already below a positive floor is refused. For example, floor 50 and
                // balance 30 fail. Unlike the other rejections, this one leaves the card box
                // filled.
                if (invAccPayDec > 0 && vipInfo.acc_integral - invAccPayDec < 0)
                {
                    //卡信息错误
                    LogWriter.WriteLog("此卡已超过留底积分，卡[" + vipInfo.vip_no.Trim() + "]不可操作！", false);
                    MsgBox.Show("此卡已超过留底积分，不可使用！");
                    return false;
                }
            }
            // All checks passed, and the caller goes on to fill the form.
            return true;
        }

        /// <summary>
        /// 初始化显示存储的会员信息
        /// </summary>
        /// <param name="vip"></param>
        private void SetFromValue(t_zt_vip_info vip)
        {
            // The card box and lbVipNo both get the trimmed number. lbVipNo is what the save path
            // and the Enter handler read.
            this.txtVipNo.Text = vip.vip_no.Trim();
            this.lbVipNo.Text = vip.vip_no.Trim();//会员卡号
            this.lbVipFlow.Text = vip.card_flowno.Trim();//卡面号
            this.lbVipName.Text = vip.vip_name.Trim();//会员姓名
            this.lbSumAcc.Text = vip.acc_integral.ToString("0.00");//可用积分
            this.lbDecAcc.Text = vip.sum_deductionnum.ToString("0.00");//已用积分
            // Shows the first ten characters of the converted end date.
            this.lbEndDate.Text = SISString.TryStr(vip.end_date).Substring(0, 10);//有效期
            // A missing mobile number shows as empty text.
            this.txtPhone.Text = (string.IsNullOrEmpty(vip.mobile) ? "" : vip.mobile);//手机号
        }

        /// <summary>
        /// 没有会员卡信息时默认信息值
        /// </summary>
        private void SetDefaultValue()
        {
            // Resets every label and input, including both lookup boxes. The points box returns to
            // "0.00", so txtAcc_Leave stops early until a new amount is typed.
            this.lbVipNo.Text = "";
            this.lbVipFlow.Text = "";
            this.lbVipName.Text = "";
            this.lbEndDate.Text = "";
            this.txtVipNo.Text = "";
            this.txtPhone.Text = "";
            this.txtAcc.Text = "0.00";
            this.txtMemo.Text = "";
            this.lbSumAcc.Text = "0.00";
            this.lbDecAcc.Text = "0.00";
            this.lbUseAcc.Text = "0.00";
            this.lbSurplusAcc.Text = "0.00";
        }

        #endregion

        /// <summary>
        /// The card box gets focus once the form is visible, whichever input mode Load chose.
        /// </summary>
        private void FrmVipAccMod_Shown(object sender, EventArgs e)
        {
            (this.txtVipNo).Focus();
        }

        /// <summary>
        /// Clears only the card box text, and only in card-input mode while that box has focus.
        /// Labels from an earlier lookup stay as they were.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (_spCont.Gparam.VipNOInput == true && this.txtVipNo.Focused == true)
            {
                this.txtVipNo.Text = "";
            }
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Container that owns the timer and the custom controls created with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the owned components before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the behaviour: Validated on the card and phone boxes, Leave
        /// on the points box, and Load, Shown and KeyDown on the form. The inherited OK and Esc
        /// buttons are hidden, so saving and closing go through the key handler. timer1 gets 600 ms
        /// here but stays disabled until Load enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx1 = new PanelEx(this.components);
            this.lbSurplusAcc = new LabelEx(this.components);
            this.labelEx17 = new LabelEx(this.components);
            this.lbUseAcc = new LabelEx(this.components);
            this.labelEx15 = new LabelEx(this.components);
            this.lbDecAcc = new LabelEx(this.components);
            this.labelEx13 = new LabelEx(this.components);
            this.lbSumAcc = new LabelEx(this.components);
            this.labelEx11 = new LabelEx(this.components);
            this.panelEx3 = new PanelEx(this.components);
            this.lbEndDate = new LabelEx(this.components);
            this.labelEx10 = new LabelEx(this.components);
            this.lbVipName = new LabelEx(this.components);
            this.labelEx7 = new LabelEx(this.components);
            this.lbVipFlow = new LabelEx(this.components);
            this.labelEx5 = new LabelEx(this.components);
            this.lbVipNo = new LabelEx(this.components);
            this.labelEx3 = new LabelEx(this.components);
            this.lbCardType = new LabelEx(this.components);
            this.labelEx8 = new LabelEx(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.panelEx2 = new PanelEx(this.components);
            this.txtVipNo = new TextBoxEx(this.components);
            this.txtMemo = new TextBoxEx(this.components);
            this.labelEx1 = new LabelEx(this.components);
            this.txtAcc = new TextBoxEx(this.components);
            this.labelEx6 = new LabelEx(this.components);
            this.txtPhone = new TextBoxEx(this.components);
            this.labelEx4 = new LabelEx(this.components);
            this.btnScanCode = new ButtonForPos();
            this.btnGetIC = new ButtonForPos();
            this.labelEx2 = new LabelEx(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.ucKey = new NumKeyBoard();
            this.tableLayoutPanelEx1 = new TableLayoutPanelEx(this.components);
            this.labelEx18 = new LabelEx(this.components);
            this.labelEx19 = new LabelEx(this.components);
            this.labelEx20 = new LabelEx(this.components);
            this.labelEx21 = new LabelEx(this.components);
            this.labelEx22 = new LabelEx(this.components);
            this.labelEx9 = new LabelEx(this.components);
            this.labelEx12 = new LabelEx(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnScanCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetIC)).BeginInit();
            this.ucKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMain
            // 
            this.plMain.Controls.Add(this.panelEx2);
            this.plMain.Controls.Add(this.panelEx1);
            this.plMain.Size = new System.Drawing.Size(653, 429);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.labelEx12);
            this.plBottom.Controls.Add(this.labelEx9);
            this.plBottom.Controls.Add(this.labelEx18);
            this.plBottom.Controls.Add(this.labelEx19);
            this.plBottom.Controls.Add(this.labelEx20);
            this.plBottom.Controls.Add(this.labelEx21);
            this.plBottom.Controls.Add(this.labelEx22);
            this.plBottom.Location = new System.Drawing.Point(0, 466);
            this.plBottom.Size = new System.Drawing.Size(653, 43);
            this.plBottom.Controls.SetChildIndex(this.btnOK, 0);
            this.plBottom.Controls.SetChildIndex(this.btnEsc, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx22, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx21, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx20, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx19, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx18, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx9, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx12, 0);
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Size = new System.Drawing.Size(653, 37);
            this.lbTitle.Text = "会员积分奖励";
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(555, 11);
            this.btnEsc.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(519, 13);
            this.btnOK.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1._setRoundRadius = 0;
            this.panelEx1.BorderColor = System.Drawing.Color.FromArgb(165, 172, 181);
            this.panelEx1.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx1.Controls.Add(this.lbSurplusAcc);
            this.panelEx1.Controls.Add(this.labelEx17);
            this.panelEx1.Controls.Add(this.lbUseAcc);
            this.panelEx1.Controls.Add(this.labelEx15);
            this.panelEx1.Controls.Add(this.lbDecAcc);
            this.panelEx1.Controls.Add(this.labelEx13);
            this.panelEx1.Controls.Add(this.lbSumAcc);
            this.panelEx1.Controls.Add(this.labelEx11);
            this.panelEx1.Controls.Add(this.panelEx3);
            this.panelEx1.Controls.Add(this.lbEndDate);
            this.panelEx1.Controls.Add(this.labelEx10);
            this.panelEx1.Controls.Add(this.lbVipName);
            this.panelEx1.Controls.Add(this.labelEx7);
            this.panelEx1.Controls.Add(this.lbVipFlow);
            this.panelEx1.Controls.Add(this.labelEx5);
            this.panelEx1.Controls.Add(this.lbVipNo);
            this.panelEx1.Controls.Add(this.labelEx3);
            this.panelEx1.Controls.Add(this.lbCardType);
            this.panelEx1.Controls.Add(this.labelEx8);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(313, 429);
            this.panelEx1.TabIndex = 0;
            // 
            // lbSurplusAcc
            // 
            this.lbSurplusAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbSurplusAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSurplusAcc.ForeColor = System.Drawing.Color.Blue;
            this.lbSurplusAcc.Location = new System.Drawing.Point(115, 388);
            this.lbSurplusAcc.Name = "lbSurplusAcc";
            this.lbSurplusAcc.Size = new System.Drawing.Size(171, 19);
            this.lbSurplusAcc.TabIndex = 19;
            this.lbSurplusAcc.Text = "0.00";
            this.lbSurplusAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbSurplusAcc.UserProperty = "";
            // 
            // labelEx17
            // 
            this.labelEx17.AutoSize = true;
            this.labelEx17.BackColor = System.Drawing.Color.Transparent;
            this.labelEx17.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx17.Location = new System.Drawing.Point(15, 388);
            this.labelEx17.Name = "labelEx17";
            this.labelEx17.Size = new System.Drawing.Size(104, 19);
            this.labelEx17.TabIndex = 20;
            this.labelEx17.Text = "剩余积分：";
            this.labelEx17.UserProperty = "";
            // 
            // lbUseAcc
            // 
            this.lbUseAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbUseAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbUseAcc.ForeColor = System.Drawing.Color.Blue;
            this.lbUseAcc.Location = new System.Drawing.Point(115, 347);
            this.lbUseAcc.Name = "lbUseAcc";
            this.lbUseAcc.Size = new System.Drawing.Size(171, 19);
            this.lbUseAcc.TabIndex = 17;
            this.lbUseAcc.Text = "0.00";
            this.lbUseAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbUseAcc.UserProperty = "";
            // 
            // labelEx15
            // 
            this.labelEx15.AutoSize = true;
            this.labelEx15.BackColor = System.Drawing.Color.Transparent;
            this.labelEx15.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx15.Location = new System.Drawing.Point(15, 347);
            this.labelEx15.Name = "labelEx15";
            this.labelEx15.Size = new System.Drawing.Size(104, 19);
            this.labelEx15.TabIndex = 18;
            this.labelEx15.Text = "本次冲减：";
            this.labelEx15.UserProperty = "";
            // 
            // lbDecAcc
            // 
            this.lbDecAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbDecAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDecAcc.Location = new System.Drawing.Point(115, 305);
            this.lbDecAcc.Name = "lbDecAcc";
            this.lbDecAcc.Size = new System.Drawing.Size(171, 19);
            this.lbDecAcc.TabIndex = 15;
            this.lbDecAcc.Text = "0.00";
            this.lbDecAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbDecAcc.UserProperty = "";
            // 
            // labelEx13
            // 
            this.labelEx13.AutoSize = true;
            this.labelEx13.BackColor = System.Drawing.Color.Transparent;
            this.labelEx13.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx13.Location = new System.Drawing.Point(15, 305);
            this.labelEx13.Name = "labelEx13";
            this.labelEx13.Size = new System.Drawing.Size(104, 19);
            this.labelEx13.TabIndex = 16;
            this.labelEx13.Text = "已用积分：";
            this.labelEx13.UserProperty = "";
            // 
            // lbSumAcc
            // 
            this.lbSumAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbSumAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSumAcc.Location = new System.Drawing.Point(115, 266);
            this.lbSumAcc.Name = "lbSumAcc";
            this.lbSumAcc.Size = new System.Drawing.Size(171, 19);
            this.lbSumAcc.TabIndex = 13;
            this.lbSumAcc.Text = "0.00";
            this.lbSumAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbSumAcc.UserProperty = "";
            // 
            // labelEx11
            // 
            this.labelEx11.AutoSize = true;
            this.labelEx11.BackColor = System.Drawing.Color.Transparent;
            this.labelEx11.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx11.Location = new System.Drawing.Point(15, 266);
            this.labelEx11.Name = "labelEx11";
            this.labelEx11.Size = new System.Drawing.Size(104, 19);
            this.labelEx11.TabIndex = 14;
            this.labelEx11.Text = "可用积分：";
            this.labelEx11.UserProperty = "";
            // 
            // panelEx3
            // 
            this.panelEx3._setRoundRadius = 0;
            this.panelEx3.BorderColor = System.Drawing.Color.FromArgb(165, 172, 181);
            this.panelEx3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEx3.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx3.Location = new System.Drawing.Point(16, 253);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(284, 1);
            this.panelEx3.TabIndex = 12;
            // 
            // lbEndDate
            // 
            this.lbEndDate.BackColor = System.Drawing.Color.Transparent;
            this.lbEndDate.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbEndDate.Location = new System.Drawing.Point(123, 212);
            this.lbEndDate.Name = "lbEndDate";
            this.lbEndDate.Size = new System.Drawing.Size(163, 19);
            this.lbEndDate.TabIndex = 10;
            this.lbEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbEndDate.UserProperty = "";
            // 
            // labelEx10
            // 
            this.labelEx10.AutoSize = true;
            this.labelEx10.BackColor = System.Drawing.Color.Transparent;
            this.labelEx10.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx10.Location = new System.Drawing.Point(15, 211);
            this.labelEx10.Name = "labelEx10";
            this.labelEx10.Size = new System.Drawing.Size(104, 19);
            this.labelEx10.TabIndex = 11;
            this.labelEx10.Text = "有效期至：";
            this.labelEx10.UserProperty = "";
            // 
            // lbVipName
            // 
            this.lbVipName.BackColor = System.Drawing.Color.Transparent;
            this.lbVipName.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbVipName.Location = new System.Drawing.Point(76, 171);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new System.Drawing.Size(210, 19);
            this.lbVipName.TabIndex = 2;
            this.lbVipName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipName.UserProperty = "";
            // 
            // labelEx7
            // 
            this.labelEx7.AutoSize = true;
            this.labelEx7.BackColor = System.Drawing.Color.Transparent;
            this.labelEx7.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx7.Location = new System.Drawing.Point(15, 170);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(66, 19);
            this.labelEx7.TabIndex = 3;
            this.labelEx7.Text = "姓名：";
            this.labelEx7.UserProperty = "";
            // 
            // lbVipFlow
            // 
            this.lbVipFlow.BackColor = System.Drawing.Color.Transparent;
            this.lbVipFlow.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbVipFlow.Location = new System.Drawing.Point(87, 133);
            this.lbVipFlow.Name = "lbVipFlow";
            this.lbVipFlow.Size = new System.Drawing.Size(199, 19);
            this.lbVipFlow.TabIndex = 4;
            this.lbVipFlow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipFlow.UserProperty = "";
            // 
            // labelEx5
            // 
            this.labelEx5.AutoSize = true;
            this.labelEx5.BackColor = System.Drawing.Color.Transparent;
            this.labelEx5.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx5.Location = new System.Drawing.Point(15, 131);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(85, 19);
            this.labelEx5.TabIndex = 5;
            this.labelEx5.Text = "卡面号：";
            this.labelEx5.UserProperty = "";
            // 
            // lbVipNo
            // 
            this.lbVipNo.BackColor = System.Drawing.Color.Transparent;
            this.lbVipNo.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbVipNo.Location = new System.Drawing.Point(87, 93);
            this.lbVipNo.Name = "lbVipNo";
            this.lbVipNo.Size = new System.Drawing.Size(199, 19);
            this.lbVipNo.TabIndex = 6;
            this.lbVipNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipNo.UserProperty = "";
            // 
            // labelEx3
            // 
            this.labelEx3.AutoSize = true;
            this.labelEx3.BackColor = System.Drawing.Color.Transparent;
            this.labelEx3.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx3.Location = new System.Drawing.Point(15, 92);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(66, 19);
            this.labelEx3.TabIndex = 7;
            this.labelEx3.Text = "卡号：";
            this.labelEx3.UserProperty = "";
            // 
            // lbCardType
            // 
            this.lbCardType.BackColor = System.Drawing.Color.Transparent;
            this.lbCardType.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCardType.Location = new System.Drawing.Point(87, 52);
            this.lbCardType.Name = "lbCardType";
            this.lbCardType.Size = new System.Drawing.Size(199, 20);
            this.lbCardType.TabIndex = 8;
            this.lbCardType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCardType.UserProperty = "";
            // 
            // labelEx8
            // 
            this.labelEx8.AutoSize = true;
            this.labelEx8.BackColor = System.Drawing.Color.Transparent;
            this.labelEx8.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx8.Location = new System.Drawing.Point(15, 52);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new System.Drawing.Size(66, 19);
            this.labelEx8.TabIndex = 9;
            this.labelEx8.Text = "类型：";
            this.labelEx8.UserProperty = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "|会员信息";
            // 
            // panelEx2
            // 
            this.panelEx2._setRoundRadius = 0;
            this.panelEx2.BorderColor = System.Drawing.Color.FromArgb(165, 172, 181);
            this.panelEx2.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx2.Controls.Add(this.txtVipNo);
            this.panelEx2.Controls.Add(this.txtMemo);
            this.panelEx2.Controls.Add(this.labelEx1);
            this.panelEx2.Controls.Add(this.txtAcc);
            this.panelEx2.Controls.Add(this.labelEx6);
            this.panelEx2.Controls.Add(this.txtPhone);
            this.panelEx2.Controls.Add(this.labelEx4);
            this.panelEx2.Controls.Add(this.btnScanCode);
            this.panelEx2.Controls.Add(this.btnGetIC);
            this.panelEx2.Controls.Add(this.labelEx2);
            this.panelEx2.Controls.Add(this.label2);
            this.panelEx2.Controls.Add(this.ucKey);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(313, 0);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(340, 429);
            this.panelEx2.TabIndex = 1;
            // 
            // txtVipNo
            // 
            this.txtVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNo.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipNo.Location = new System.Drawing.Point(68, 52);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(178, 29);
            this.txtVipNo.TabIndex = 1;
            this.txtVipNo.Validated += new System.EventHandler(this.txtVipNo_Validated);
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMemo.Location = new System.Drawing.Point(68, 202);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(262, 29);
            this.txtMemo.TabIndex = 4;
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.BackColor = System.Drawing.Color.Transparent;
            this.labelEx1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx1.Location = new System.Drawing.Point(5, 207);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(66, 19);
            this.labelEx1.TabIndex = 46;
            this.labelEx1.Text = "备注：";
            this.labelEx1.UserProperty = "";
            // 
            // txtAcc
            // 
            this.txtAcc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtAcc.Location = new System.Drawing.Point(140, 155);
            this.txtAcc.Name = "txtAcc";
            this.txtAcc.Size = new System.Drawing.Size(190, 29);
            this.txtAcc.TabIndex = 3;
            this.txtAcc.Text = "0.00";
            this.txtAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtAcc.Leave += new System.EventHandler(this.txtAcc_Leave);
            // 
            // labelEx6
            // 
            this.labelEx6.AutoSize = true;
            this.labelEx6.BackColor = System.Drawing.Color.Transparent;
            this.labelEx6.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx6.Location = new System.Drawing.Point(5, 159);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new System.Drawing.Size(142, 19);
            this.labelEx6.TabIndex = 42;
            this.labelEx6.Text = "本次使用积分：";
            this.labelEx6.UserProperty = "";
            // 
            // txtPhone
            // 
            this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPhone.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPhone.Location = new System.Drawing.Point(68, 104);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(262, 29);
            this.txtPhone.TabIndex = 2;
            this.txtPhone.Validated += new System.EventHandler(this.txtPhone_Validated);
            // 
            // labelEx4
            // 
            this.labelEx4.AutoSize = true;
            this.labelEx4.BackColor = System.Drawing.Color.Transparent;
            this.labelEx4.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx4.Location = new System.Drawing.Point(5, 109);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(66, 19);
            this.labelEx4.TabIndex = 43;
            this.labelEx4.Text = "手机：";
            this.labelEx4.UserProperty = "";
            // 
            // btnScanCode
            // 
            this.btnScanCode.BackColor = System.Drawing.Color.Transparent;
            this.btnScanCode.BaseColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.btnScanCode.BeginColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.btnScanCode.BorderColor = System.Drawing.Color.Transparent;
            this.btnScanCode.DirectionColor = System.Drawing.Color.Transparent;
            this.btnScanCode.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnScanCode.ForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.btnScanCode.IsDirection = false;
            this.btnScanCode.IsDrawBorder = true;
            this.btnScanCode.IsGrass = false;
            this.btnScanCode.Location = new System.Drawing.Point(254, 15);
            this.btnScanCode.MyFont = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold);
            this.btnScanCode.MyForeColor = System.Drawing.Color.White;
            this.btnScanCode.MyText = "电子卡";
            this.btnScanCode.Name = "btnScanCode";
            this.btnScanCode.PriceColor = null;
            this.btnScanCode.Size = new System.Drawing.Size(64, 29);
            this.btnScanCode.TabIndex = 41;
            this.btnScanCode.TabStop = false;
            this.btnScanCode.UpFont = new System.Drawing.Font("宋体", 10F);
            this.btnScanCode.Click += new System.EventHandler(this.btnScanCode_Click);
            // 
            // btnGetIC
            // 
            this.btnGetIC.BackColor = System.Drawing.Color.Transparent;
            this.btnGetIC.BaseColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.btnGetIC.BeginColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.btnGetIC.BorderColor = System.Drawing.Color.Transparent;
            this.btnGetIC.DirectionColor = System.Drawing.Color.Transparent;
            this.btnGetIC.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnGetIC.ForeColor = System.Drawing.Color.FromArgb(32, 32, 32);
            this.btnGetIC.IsDirection = false;
            this.btnGetIC.IsDrawBorder = true;
            this.btnGetIC.IsGrass = false;
            this.btnGetIC.Location = new System.Drawing.Point(254, 50);
            this.btnGetIC.MyFont = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold);
            this.btnGetIC.MyForeColor = System.Drawing.Color.White;
            this.btnGetIC.MyText = "读IC";
            this.btnGetIC.Name = "btnGetIC";
            this.btnGetIC.PriceColor = null;
            this.btnGetIC.Size = new System.Drawing.Size(64, 29);
            this.btnGetIC.TabIndex = 40;
            this.btnGetIC.TabStop = false;
            this.btnGetIC.UpFont = new System.Drawing.Font("宋体", 10F);
            this.btnGetIC.Click += new System.EventHandler(this.btnGetIC_Click);
            // 
            // labelEx2
            // 
            this.labelEx2.AutoSize = true;
            this.labelEx2.BackColor = System.Drawing.Color.Transparent;
            this.labelEx2.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx2.Location = new System.Drawing.Point(5, 55);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(66, 19);
            this.labelEx2.TabIndex = 38;
            this.labelEx2.Text = "卡号：";
            this.labelEx2.UserProperty = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.label2.Location = new System.Drawing.Point(6, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 22);
            this.label2.TabIndex = 7;
            this.label2.Text = "|信息输入";
            // 
            // ucKey
            // 
            this.ucKey._setRoundRadius = 8;
            this.ucKey.Controls.Add(this.tableLayoutPanelEx1);
            this.ucKey.EnterTag = "{ENTER}";
            this.ucKey.Location = new System.Drawing.Point(16, 251);
            this.ucKey.Name = "ucKey";
            this.ucKey.OkBtnBaseColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.ucKey.Size = new System.Drawing.Size(305, 164);
            this.ucKey.TabIndex = 6;
            // 
            // tableLayoutPanelEx1
            // 
            this.tableLayoutPanelEx1.BackColor = System.Drawing.Color.FromArgb(217, 221, 226);
            this.tableLayoutPanelEx1.ColumnCount = 5;
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelEx1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
            this.tableLayoutPanelEx1.RowCount = 3;
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanelEx1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            this.tableLayoutPanelEx1.Size = new System.Drawing.Size(305, 164);
            this.tableLayoutPanelEx1.TabIndex = 0;
            // 
            // labelEx18
            // 
            this.labelEx18.AutoSize = true;
            this.labelEx18.BackColor = System.Drawing.Color.Transparent;
            this.labelEx18.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx18.ForeColor = System.Drawing.Color.Red;
            this.labelEx18.Location = new System.Drawing.Point(318, 14);
            this.labelEx18.Name = "labelEx18";
            this.labelEx18.Size = new System.Drawing.Size(144, 16);
            this.labelEx18.TabIndex = 11;
            this.labelEx18.Text = "扫电子卡二维码,按";
            this.labelEx18.UserProperty = "";
            // 
            // labelEx19
            // 
            this.labelEx19.AutoSize = true;
            this.labelEx19.BackColor = System.Drawing.Color.Transparent;
            this.labelEx19.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx19.ForeColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.labelEx19.Location = new System.Drawing.Point(293, 14);
            this.labelEx19.Name = "labelEx19";
            this.labelEx19.Size = new System.Drawing.Size(26, 16);
            this.labelEx19.TabIndex = 10;
            this.labelEx19.Text = "F2";
            this.labelEx19.UserProperty = "";
            // 
            // labelEx20
            // 
            this.labelEx20.AutoSize = true;
            this.labelEx20.BackColor = System.Drawing.Color.Transparent;
            this.labelEx20.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx20.ForeColor = System.Drawing.Color.Red;
            this.labelEx20.Location = new System.Drawing.Point(196, 14);
            this.labelEx20.Name = "labelEx20";
            this.labelEx20.Size = new System.Drawing.Size(96, 16);
            this.labelEx20.TabIndex = 9;
            this.labelEx20.Text = "读取卡号,按";
            this.labelEx20.UserProperty = "";
            // 
            // labelEx21
            // 
            this.labelEx21.AutoSize = true;
            this.labelEx21.BackColor = System.Drawing.Color.Transparent;
            this.labelEx21.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx21.ForeColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.labelEx21.Location = new System.Drawing.Point(166, 14);
            this.labelEx21.Name = "labelEx21";
            this.labelEx21.Size = new System.Drawing.Size(26, 16);
            this.labelEx21.TabIndex = 8;
            this.labelEx21.Text = "F8";
            this.labelEx21.UserProperty = "";
            // 
            // labelEx22
            // 
            this.labelEx22.AutoSize = true;
            this.labelEx22.BackColor = System.Drawing.Color.Transparent;
            this.labelEx22.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx22.ForeColor = System.Drawing.Color.Red;
            this.labelEx22.Location = new System.Drawing.Point(6, 14);
            this.labelEx22.Name = "labelEx22";
            this.labelEx22.Size = new System.Drawing.Size(160, 16);
            this.labelEx22.TabIndex = 7;
            this.labelEx22.Text = "如卡类型为IC卡,请按";
            this.labelEx22.UserProperty = "";
            // 
            // labelEx9
            // 
            this.labelEx9.AutoSize = true;
            this.labelEx9.BackColor = System.Drawing.Color.Transparent;
            this.labelEx9.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx9.ForeColor = System.Drawing.Color.FromArgb(0, 160, 249);
            this.labelEx9.Location = new System.Drawing.Point(461, 14);
            this.labelEx9.Name = "labelEx9";
            this.labelEx9.Size = new System.Drawing.Size(26, 16);
            this.labelEx9.TabIndex = 12;
            this.labelEx9.Text = "F3";
            this.labelEx9.UserProperty = "";
            // 
            // labelEx12
            // 
            this.labelEx12.AutoSize = true;
            this.labelEx12.BackColor = System.Drawing.Color.Transparent;
            this.labelEx12.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx12.ForeColor = System.Drawing.Color.Red;
            this.labelEx12.Location = new System.Drawing.Point(487, 14);
            this.labelEx12.Name = "labelEx12";
            this.labelEx12.Size = new System.Drawing.Size(136, 16);
            this.labelEx12.TabIndex = 13;
            this.labelEx12.Text = "输入本次使用积分";
            this.labelEx12.UserProperty = "";
            // 
            // timer1
            // 
            this.timer1.Interval = 600;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmVipAccMod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 509);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVipAccMod";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmVipAccMod";
            this.Load += new System.EventHandler(this.FrmVipAccMod_Load);
            this.Shown += new System.EventHandler(this.FrmVipAccMod_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVipAccMod_KeyDown);
            this.plMain.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.plBottom.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnScanCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGetIC)).EndInit();
            this.ucKey.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private PanelEx panelEx2;
        private PanelEx panelEx1;
        private NumKeyBoard ucKey;
        private TableLayoutPanelEx tableLayoutPanelEx1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ButtonForPos btnScanCode;
        private ButtonForPos btnGetIC;
        /// <summary>
        /// Card-number input. Its text is replaced by the lookup with the normalized number, or
        /// cleared on rejection.
        /// </summary>
        private TextBoxEx txtVipNo;
        private LabelEx labelEx2;
        /// <summary>
        /// Points input. Its Leave handler turns the typed amount into the used and remaining
        /// labels.
        /// </summary>
        private TextBoxEx txtAcc;
        private LabelEx labelEx6;
        private TextBoxEx txtPhone;
        private LabelEx labelEx4;
        private TextBoxEx txtMemo;
        private LabelEx labelEx1;
        private LabelEx lbVipName;
        private LabelEx labelEx7;
        private LabelEx lbVipFlow;
        private LabelEx labelEx5;
        private LabelEx lbVipNo;
        private LabelEx labelEx3;
        private LabelEx lbCardType;
        private LabelEx labelEx8;
        private LabelEx lbEndDate;
        private LabelEx labelEx10;
        private PanelEx panelEx3;
        /// <summary>
        /// Remaining points after the operation, computed in txtAcc_Leave and saved as new_accnum.
        /// </summary>
        private LabelEx lbSurplusAcc;
        private LabelEx labelEx17;
        /// <summary>
        /// Points used in this operation, normalized to two decimals and saved as acc_num.
        /// </summary>
        private LabelEx lbUseAcc;
        private LabelEx labelEx15;
        private LabelEx lbDecAcc;
        private LabelEx labelEx13;
        /// <summary>
        /// Balance shown after lookup. It is the base for both the deduction limit and the
        /// remaining-points sum.
        /// </summary>
        private LabelEx lbSumAcc;
        private LabelEx labelEx11;
        private LabelEx labelEx18;
        private LabelEx labelEx19;
        private LabelEx labelEx20;
        private LabelEx labelEx21;
        private LabelEx labelEx22;
        private LabelEx labelEx12;
        private LabelEx labelEx9;
        /// <summary>
        /// Clears the card box on its interval. It is enabled only in card-number input mode.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        #endregion
    
    }    
}
