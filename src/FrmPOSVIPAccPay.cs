/*
 * Runs a point-of-sale dialog that pays part of a sale with a member card's points. It looks up a
 * card, checks that the card may pay with points, and converts the points the cashier types into a
 * money amount. On confirmation it writes a points flow record and lowers the card's balance.
 * Card, type and balance queries go to the Yun service object when Yun_YesOrNo is "1" and to the
 * local business objects otherwise. txtVipNo_Validated loads the card, runs VipDataCheck and sets
 * the ratio and limit fields. txtPayAcc_TextChanged uses those fields to fill the money box, and
 * btnOK_Click rechecks the same limits against a freshly read balance before writing.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 实现会员积分支付
    /// </summary>
    public class FrmPOSVIPAccPay : FrmChild
    {
        #region 变量定义

        /// <summary>
        /// Context object whose Gparam settings choose the Yun or local path, the card reader mode,
        /// the branch and the ini file path; it is fetched in both constructors.
        /// </summary>
        private SpContext _spCont = null;
        private GVipInfoBll _gInfoBll = new GVipInfoBll();
        private GVipTypeBll _gTypeBll = new GVipTypeBll();
        private GVipAccBll _gVipABll = new GVipAccBll();
        /// <summary>
        /// Used instead of the three local business objects whenever Yun_YesOrNo is "1".
        /// </summary>
        private YunVipBll yun = new YunVipBll();//yun卡

        private string _branchNo = string.Empty;
        /// <summary>
        /// Sale flow number. Load uses it to refuse a second points payment on the same sale, and
        /// it is written into the flow record.
        /// </summary>
        private string _flowNo = "";
        /// <summary>
        /// Default operator id kept when the parameterless constructor is used; the other
        /// constructor overwrites it.
        /// </summary>
        private string _operId = "1001";
        /// <summary>可抵金额</summary>
        private decimal AccAmt = (decimal)1.00;
        /// <summary>
        /// Card number of the last card that passed every check. Each lookup clears it first, so an
        /// empty value means no usable card is loaded.
        /// </summary>
        private string _accVipNo = "";
        private string _vipMemo = "";
        private bool vipNoVisible = false; //卡号显示
        private bool vipScan = false; //是否按卡号含有关键字搜索功能启用
        /// <summary>
        /// Amount still due on the sale. The converted money amount is never allowed to exceed it,
        /// and VipDataCheck compares it against the type's minimum sale amount.
        /// </summary>
        private decimal _needPayAmt = 0; //需要支付的积分
        /// <summary>
        /// Points that must stay on the card after paying. Each lookup resets it to 0, and only the
        /// local path in VipDataCheck sets it from the type's acc_pay_dec column.
        /// </summary>
        private decimal LdMinAcc = 0; //留底积分
        /// <summary>积分兑换比例</summary>
        private decimal AccRule = 0;
        /// <summary>
        /// Money amount paid with points. It is set only in btnOK_Click, so it stays 0 unless a
        /// payment was written.
        /// </summary>
        private decimal _accVipAmt = 0;
        /// <summary>
        /// Largest money amount one payment may convert; 0 or below means no cap. It is filled from
        /// the card type on the local path only.
        /// </summary>
        private decimal SignAmt = 0;
        /// <summary>
        /// Largest money amount a card may convert per day, counting what it has already used; 0 or
        /// below means no cap.
        /// </summary>
        private decimal DayAmt = 0;

        #endregion

        #region 属性定义

        /// <summary>
        /// 卡号
        /// </summary>
        public string AccVipNo
        {
            // Holds the number of the card that passed the checks; callers read it after the
            // dialog returns DialogResult.OK.
            get { return _accVipNo; }
        }
        /// <summary>
        /// 会员卡积分金额
        /// </summary>
        public decimal AccVipAmt
        {
            // Stays 0 unless btnOK_Click wrote a payment.
            get { return _accVipAmt; }
        }
        /// <summary>
        /// 积分使用备注
        /// </summary>
        public string AccVipMemo
        {
            // Built in btnOK_Click from the points entered, the rule text and the reserve points,
            // joined with "|".
            get { return _vipMemo; }
        }

        #endregion

        #region 方法定义

        /// <summary>
        /// 初始化
        /// </summary>
        public FrmPOSVIPAccPay()
        {
            InitializeComponent();
            // The parameterless constructor leaves branch, flow number and amount due at their
            // defaults, so any converted amount above 0 fails the amount-due check.
            _spCont = SpContext.GetMcContext();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="amt"></param>
        public FrmPOSVIPAccPay(string vipNo, decimal amt, string branchNo, string flowNo, string operId)
        {
            InitializeComponent();
            _spCont = SpContext.GetMcContext();
            if (!string.IsNullOrEmpty(vipNo))
            {
                // A prefilled number is only placed in the box; the card is looked up later, when
                // Return, F8 or a scan calls txtVipNo_Validated.
                txtVipNo.Text = vipNo;
            }

            // Amount due on the sale, in money. It caps the converted amount and is stored as
            // sale_amt in the flow record.
            _needPayAmt = amt;

            _branchNo = branchNo;
            _flowNo = flowNo;
            _operId = operId;
        }

        /// <summary>
        /// 窗体首次显示时调用
        /// </summary>
        private void FrmPOSVIPAccPay_Load(object sender, EventArgs e)
        {
            InitBorder();
            // The read-IC button is enabled only when the card type setting is "1", which marks IC
            // cards; F8 checks the same setting.
            if (_spCont.Gparam.VipCardType != "1")
            {
                this.btnGetIC.Enabled = false;
            }

            // When pos_vipno_visible is "1", the number box is masked and txtVipNo_Validated shows
            // asterisks instead of the number.
            vipNoVisible = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipno_visible")) == "1";
            if (vipNoVisible)
            {
                this.txtVipNo.PasswordChar = '*';
            }

            // This field copy is read again from the setting inside every local lookup.
            vipScan = (SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1");

            //设置没有扫描枪时的输入要求
            if (_spCont.Gparam.VipNOInput)
            {
                // In card input mode the timer wipes the card box on every tick while the box has
                // focus, so a number must arrive and be submitted within one interval. The
                // setting is in seconds, and a setting of zero or below falls back to 600.
                string saveCardTime = GFunc.SIIniFile.GetLocalSysParam("pos", "saveCardClearTime", "600", _spCont.Gparam.IniFilePath);
                int diffTime = SISString.TryInt(saveCardTime, 600);
                if (diffTime <= 0)
                {
                    diffTime = 600;
                }
                this.timer1.Interval = diffTime * 1000;
                this.timer1.Enabled = true;
            }
            else
            {
                this.txtVipNo.Focus();
            }

            txtVipNo.SelectAll();

            // On the local path, if this sale flow already has a points payment, the dialog warns
            // the cashier and closes itself through the Esc handler.
            if (_spCont.Gparam.Yun_YesOrNo != "1" && _gVipABll.GetVipAccPayCheck(_branchNo, _flowNo))
            {
                MsgBox.Show("此单已使用积分支付，不能再使用积分支付！");
                this.btnEsc_Click(sender, e);
            }

        }

        private void FrmPOSVIPAccPay_Shown(object sender, EventArgs e)
        {
            // Focus is set again after the form is shown so the number box has it whatever the
            // card-input branch in Load did.
            this.txtVipNo.Focus();
        }

        /// <summary>
        /// 快捷键处理
        /// </summary>
        private void FrmPOSVIPAccPay_KeyDown(object sender, KeyEventArgs e)
        {
            // Esc does not return, so the key checks below still run; none of them matches Escape.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                btnEsc_Click(sender, e);
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Return acts by focus. In the points box it submits when points and a card number
                // are present and otherwise refocuses. In the number box it looks the card up.
                // Anywhere else it submits.
                if (txtPayAcc.Focused)
                {
                    if (txtPayAcc.Text.Trim() != "")
                    {
                        if (txtVipNo.Text.Trim() != "")
                        {
                            // The handler is called with a null EventArgs; btnOK_Click does not
                            // read it.
                            this.btnOK_Click(btnOK, null);
                        }
                        else
                        {
                            if (txtVipNo.Enabled == true)
                            {
                                txtVipNo.SelectAll();
                                txtVipNo.Focus();
                                return;
                            }
                            else
                            {
                                txtPayAcc.SelectAll();
                                txtPayAcc.Focus();
                                return;
                            }
                        }
                    }
                }
                else if (txtVipNo.Focused)
                {
                    if (txtVipNo.Text.Trim() != "")
                    {
                        // Focus moves to the points box before the lookup, so the lookup's own
                        // refocus on a bad card wins.
                        txtPayAcc.SelectAll();
                        txtPayAcc.Focus();
                    }
                    // A null sender is required: txtVipNo_Validated ignores calls that carry a
                    // sender, including the control's own Validated event.
                    txtVipNo_Validated(null, null);
                    // Submits at once only when a card loaded and the points typed earlier already
                    // give a non-zero money amount.
                    if (lbVipNo.Text.Trim() != "" && SISString.TryDec(this.txtRuleAmt.Text.Trim()) != 0)
                    {
                        this.btnOK_Click(btnOK, null);
                    }

                }
                else
                {
                    btnOK_Click(btnOK, null);
                }

                // Return never falls through to the function-key checks below.
                return;
            }

            if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                this.txtVipNo.SelectAll();
                this.txtVipNo.Focus();
            }
            if (e.KeyCode == System.Windows.Forms.Keys.F3)
            {
                this.txtPayAcc.SelectAll();
                this.txtPayAcc.Focus();
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.F2)
            {
                // The scan dialog opens only while its button is enabled.
                if (btnScanCode.Enabled)
                {
                    //扫电子卡
                    btnScanCode_Click(null, null);
                }
                else
                {
                    return;
                }
            }

            // 按F8时，通过读卡器读IC卡，获取卡号
            if (e.KeyCode == System.Windows.Forms.Keys.F8)
            {
                if (_spCont.Gparam.VipCardType != "1")
                {
                    return;
                }

                // The button's Enabled flag doubles as a busy flag: it is cleared while the reader
                // is read and set again in finally, so a second F8 during a read is turned away.
                if (!this.btnGetIC.Enabled)
                {
                    MsgBox.Show("操作未完成，请等待...");
                    return;
                }

                string vipNo = "";

                vipNo = this.txtVipNo.Text.Trim();

                // When the reader was not initialised, F8 does nothing further, and the number
                // already typed is kept.
                if (_spCont.Gparam.VipCardType == "1" && _spCont.Gparam.ICInitBool)
                {
                    try
                    {
                        btnGetIC.Enabled = false;

                        // "-1" from MsgCheck is treated as a failed reader check and carried on as
                        // the card number "-1", which the test below rejects like an empty read.
                        if (GFunc.MsgCheck() != "-1")
                        {
                            vipNo = GFunc.GetCardID();
                        }
                        else
                        {
                            vipNo = "-1";
                        }


                    }
                    catch (Exception err)
                    {
                        LogWriter.WriteErrLog(err);
                        MsgBox.Show(err.Message);
                        return;
                    }
                    finally
                    {
                        btnGetIC.Enabled = true;
                    }

                    if (string.IsNullOrEmpty(vipNo) || "-1".Equals(vipNo))
                    {
                        LogWriter.WriteLog("卡号为空！", false);
                        MsgBox.Show("请输入卡号！");
                        return;
                    }
                    this.txtVipNo.Text = vipNo;
                    // The number read is looked up at once. A bad card empties the box when the
                    // box is disabled, and several checks in VipDataCheck empty it too, so
                    // submission happens only if a number remains.
                    txtVipNo_Validated(null, null);
                    if (this.txtVipNo.Text.Trim().Length > 0)
                    {
                        vipNo = this.txtVipNo.Text;
                        if (!string.IsNullOrEmpty(vipNo))
                        {
                            this.btnOK_Click(btnOK, null);
                        }
                    }
                }
            }//End F8
        }

        /// <summary>
        /// 根据卡号，查询会员信息
        /// </summary>
        private void txtVipNo_Validated(object sender, EventArgs e)
        {
            // The Validated event always arrives with the text box as sender, so the lookup runs
            // only when code calls it with a null sender.
            if (sender != null)
            {
                return;
            }
            try
            {
                // Every display label and the reserve points are reset before anything else, so a
                // failed lookup leaves no data from the previous card on screen.
                lbCardType.Text = "";
                lbStatus.Text = "";
                lbVipNo.Text = "";
                lbVipFlow.Text = "";
                lbVipName.Text = "";
                lbEndDate.Text = "";
                lbSumAcc.Text = "0.00";
                lbDecAcc.Text = "0.00";
                lbPlusAcc.Text = "0.00";
                lbBaseAcc.Text = "0.00";
                lbRule.Text = "";
                LdMinAcc = 0;
                _accVipNo = "";

                string vipNo = txtVipNo.Text.Trim();
                if (vipNo == "")
                {
                    return;
                }

                // The cleaned number is cut to 20 characters and written back to the box before
                // lookup.
                vipNo = GFunc.ReplaceFix(vipNo);
                if (vipNo.Length > 20)
                {
                    vipNo = vipNo.Substring(0, 20);
                }
                txtVipNo.Text = vipNo;

                //YunPOS
                t_zt_vip_info viInfo = null;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    viInfo = yun.GetVipInfoMod(vipNo);
                }
                else
                {
                    bool vipScan = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";
                    DataTable dtVip = _gInfoBll.GetVipInfoDt(vipNo, vipScan);
                    // With keyword search enabled and several matching rows, the cashier chooses
                    // from a list; closing the list without choosing ends the lookup. A single
                    // match is used directly, and with no match the typed number is passed on
                    // unchanged.
                    if (dtVip != null && vipScan != false && dtVip.Rows.Count > 1)
                    {

                        FrmVipList f = new FrmVipList(dtVip);
                        f.IsInputVip = true;
                        f.FrmTitleTxt = "会员查询";
                        f.ShowDialog();
                        if (f.SelectRow == null)
                        {
                            return;
                        }
                        vipNo = SISString.TryStr(f.SelectRow.Cells["vip_no"].Value).Trim();
                    }
                    else if (dtVip != null && dtVip.Rows.Count == 1)
                    {
                        vipNo = dtVip.Rows[0]["vip_no"].ToString().Trim();
                    }

                    viInfo = _gInfoBll.GetVipInfoMod(vipNo, true);
                }

                // A missing record or one with an empty number counts as an unknown card. The box
                // is emptied only when it is disabled, so a typed number stays available to
                // correct.
                if (viInfo == null || (viInfo != null && string.IsNullOrEmpty(viInfo.vip_no))) //检查卡号是否正确
                {
                    if (!txtVipNo.Enabled)
                    {
                        this.txtVipNo.Text = "";
                    }
                    MsgBox.Show("请输入正确的会员卡号！");

                    txtVipNo.Focus();
                    txtVipNo.SelectAll();

                    return;
                }

                //会员卡各种可用性检查
                if (!VipDataCheck(viInfo))
                {
                    txtVipNo.Focus();
                    txtVipNo.SelectAll();

                    return;
                }

                string typeName = string.Empty;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    typeName = yun.GetYunVipTypeName(viInfo.type_no);//YunPOS
                }
                else
                {
                    typeName = _gTypeBll.GetVipTypeColumnData("type_name", viInfo.type_no);
                }
                if (string.IsNullOrEmpty(typeName))
                {
                    typeName = "";
                }
                lbCardType.Text = typeName;

                string statusStr = string.Empty;
                // Status codes map to text shown beside the card type; any code other than 0 to 4
                // shows as invalid, and every status other than 0 is drawn in red.
                if (viInfo.status == "0")
                {
                    statusStr = "正常";
                }
                else if (viInfo.status == "1")
                {
                    statusStr = "无效";
                }
                else if (viInfo.status == "2")
                {
                    statusStr = "挂失";
                }
                else if (viInfo.status == "3")
                {
                    statusStr = "作废";
                }
                else if (viInfo.status == "4")
                {
                    statusStr = "黑名单";
                }
                else
                {
                    statusStr = "无效";
                }
                if (viInfo.status != "0")
                {
                    lbStatus.ForeColor = System.Drawing.Color.Red;
                }
                lbStatus.Text = statusStr;

                if (vipNoVisible)
                {
                    lbVipNo.Text = "*******";
                    lbVipFlow.Text = "*******";
                }
                else
                {
                    lbVipNo.Text = viInfo.vip_no;
                    lbVipFlow.Text = viInfo.card_flowno;
                }
                // The box is rewritten with the record's number, which may differ from what was
                // typed after a keyword search.
                this.txtVipNo.Text = viInfo.vip_no;
                lbVipName.Text = viInfo.vip_name;
                // Shows the first ten characters of the end date's string form.
                lbEndDate.Text = (viInfo.end_date).ToString().Substring(0, 10);
                // The card is marked usable only here, after all checks passed; the money box
                // stays at zero until this is set.
                _accVipNo = viInfo.vip_no;
                lbSumAcc.Text = viInfo.sum_salenum.ToString("####0.00");
                lbDecAcc.Text = viInfo.sum_deductionnum.ToString("####0.00");
                lbPlusAcc.Text = viInfo.acc_integral.ToString("####0.00");

                //YunPOS
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    // The Yun rule call fills AccRule (points) and AccAmt (money) by reference and
                    // returns 1 when points may be used. Any other result empties the card number
                    // and money box, so the points box does nothing until another card is loaded.
                    if (yun.ReVipTypeDeductionRule(viInfo.type_no, viInfo.acc_integral, _needPayAmt, ref AccRule, ref AccAmt) == 1)
                    {
                        this.lbRule.Text = "可以使用 " + AccRule.ToString("0.00") + " 积分兑换 " + AccAmt.ToString("0.00") + " 元";
                    }
                    else
                    {
                        _accVipNo = "";
                        lbVipNo.Text = "";
                        txtRuleAmt.Text = "0.00";
                        return;
                    }
                }
                else
                {
                    // On the local path AccAmt stays at its starting 1.00, so AccRule is the
                    // number of points per 1.00 of money. A type column that does not parse
                    // throws, and the catch below shows the error.
                    AccRule = decimal.Parse(_gTypeBll.GetVipTypeColumnData("acc_pay_amt", viInfo.type_no));
                    this.lbRule.Text = "可以使用 " + AccRule.ToString("0.00") + " 积分兑换 1.00 元";

                    // Per-payment and daily money caps come from the card type; a value of 0 turns
                    // the cap off.
                    SignAmt = decimal.Parse(_gTypeBll.GetVipTypeColumnData("max_jf_amt", viInfo.type_no));
                    DayAmt = decimal.Parse(_gTypeBll.GetVipTypeColumnData("daymax_jf_amt", viInfo.type_no));
                }
                // The money amount is worked out again with the new card's ratio and limits.
                txtPayAcc_TextChanged(null, null);
            }
            catch (Exception err)
            {
                LogWriter.WriteErrLog(err);
                MsgBox.Show(err.Message);
            }
        }


        /// <summary>
        /// 根据输入数值，得到兑换后的金额
        /// </summary>
        private void txtPayAcc_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every edit of the points box but does nothing until a card has loaded,
                // since both the number label and the stored card number must be set.
                string vipNo = lbVipNo.Text;
                if (string.IsNullOrEmpty(vipNo))
                {
                    return;
                }
                if (_accVipNo.Length <= 0)
                {
                    return;
                }

                decimal accNum = 0;
                //YunPOS
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    // The balance is read from the backend on each edit rather than taken from the
                    // record shown on screen.
                    accNum = yun.GetVipAcc(_accVipNo);
                }
                else
                {
                    accNum = _gInfoBll.GetVipAccNum(_accVipNo);
                }

                decimal tAcc = 0;
                // Text that does not parse counts as 0 points.
                decimal.TryParse(txtPayAcc.Text.Trim(), out tAcc);
                // The points typed may not go below the reserve points. Example: balance 500 and
                // reserve 100 allow at most 400, so 401 zeroes the money box and shows a message.
                if (tAcc > accNum - LdMinAcc)
                {
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    txtRuleAmt.Text = "0.00";
                    LogWriter.WriteLog("输入的积分[" + tAcc.ToString() + "]超过最大可使用积分[" + accNum.ToString() + "]，请重试！", false);
                    MsgBox.Show("输入的积分超过最大可使用积分，请重试！");
                    return;
                }
                if (AccRule == 0)
                {
                    txtRuleAmt.Text = "0.00";
                }
                else
                {
                    // Money is points divided by the ratio times the money per ratio, rounded to
                    // two places. Example: ratio 10, money 1.00, 250 points gives 25.00.
                    txtRuleAmt.Text = (tAcc / AccRule * AccAmt).ToString("0.00");
                }

                // Each failed check below zeroes the money box, which also makes btnOK_Click
                // refuse to submit until a valid amount is entered.
                if (_needPayAmt < decimal.Parse(this.txtRuleAmt.Text))
                {
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    txtRuleAmt.Text = "0.00";
                    MsgBox.Show("兑换金额不能大于应付金额！请重试！");
                    return;
                }

                // Example: a cap of 20.00 rejects the 25.00 from 250 points at ratio 10, while a
                // cap of 0 never rejects.
                if (SignAmt < decimal.Parse(this.txtRuleAmt.Text) && SignAmt > 0)
                {
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    txtRuleAmt.Text = "0.00";
                    MsgBox.Show("当前卡限制单笔最大兑换金额为[" + SignAmt.ToString("0.00") + "]元！请重新输入兑换积分金额！");
                    return;
                }

                #region
                if (_spCont.Gparam.Yun_YesOrNo != "1")
                {
                    // Money already paid with points today by this card, read from the local
                    // business object.
                    decimal yrAcc = _gVipABll.GetVipAccDayAmt(_accVipNo);
                    // Example: daily cap 50, 40 already used and 15 entered gives 50 < 55, so the
                    // amount is refused.
                    if (DayAmt < yrAcc + decimal.Parse(this.txtRuleAmt.Text) && DayAmt > 0)
                    {
                        txtPayAcc.SelectAll();
                        txtPayAcc.Focus();
                        txtRuleAmt.Text = "0.00";
                        decimal dayAmt = 0;
                        // The money box was zeroed just above, so this works out the cap minus
                        // today's use (50 − 40 = 10 in the example) and never shows a figure below
                        // 0.
                        dayAmt = DayAmt - (yrAcc + decimal.Parse(this.txtRuleAmt.Text));
                        if (dayAmt < 0)
                        {
                            dayAmt = 0;
                        }
                        MsgBox.Show("当前卡限制每天最大兑换金额为[" + DayAmt.ToString("0.00") + "]元！\r\n当日还可使用积分支付金额[" + dayAmt.ToString("0.00") + "]元！请重新输入兑换积分金额！");
                        return;
                    }
                }
                #endregion
            }
            catch (Exception err)
            {
                LogWriter.WriteErrLog(err);
                MsgBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Only digits, control keys such as backspace, and one decimal point reach the points box;
        /// other punctuation and any other characters are dropped.
        /// </summary>
        private void txtPayAcc_KeyPress(object sender, KeyPressEventArgs e)
        {    //屏蔽非法字符
            if (!char.IsNumber(e.KeyChar) && !char.IsPunctuation(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            if (char.IsPunctuation(e.KeyChar))
            {//标点符合
                if (e.KeyChar == '.')
                { //是小数点，判断是否在字符中间	
                    // A second point is refused whenever the text already holds one, even if that
                    // point is selected and would be replaced.
                    if (((TextBox)sender).Text.LastIndexOf('.') != -1)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 扫描会员卡二维码，填充会员卡卡号
        /// </summary>
        private void btnScanCode_Click(object sender, EventArgs e)
        {
            try
            {
                // The scan dialog is modal; an empty code leaves the form unchanged.
                using (FrmScanCode frmForm = new FrmScanCode())
                {
                    frmForm.ShowDialog();
                    if (!string.IsNullOrEmpty(frmForm.StrCodeNo))
                    {
                        this.txtVipNo.Focus();
                        this.txtVipNo.Text = frmForm.StrCodeNo;
                        // After the direct lookup, a simulated Return runs with the number box
                        // focused, so the card is looked up a second time and the payment is
                        // submitted if an amount is already present.
                        this.txtVipNo_Validated(null, null);
                        this.FrmPOSVIPAccPay_KeyDown(null, new KeyEventArgs(System.Windows.Forms.Keys.Return));
                    }
                }
            }
            catch (Exception err)
            {
                LogWriter.WriteErrLog(err);
                // Unlike the other handlers, errors here are logged and then thrown on to the
                // caller instead of being shown.
                throw err;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                decimal tAcc = 0;
                // Every check from the points box is repeated here against a freshly read balance,
                // since the balance or the day's use may have changed since the last edit.
                decimal.TryParse(txtPayAcc.Text.Trim(), out tAcc);

                decimal accNum = 0;
                //YunPOS
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    accNum = yun.GetVipAcc(_accVipNo);
                }
                else
                {
                    accNum = _gInfoBll.GetVipAccNum(_accVipNo);
                }
                // Remaining points after the payment; a negative value means the card cannot cover
                // the points entered.
                decimal leftNum = accNum - tAcc;
                if (leftNum < 0)
                {
                    MsgBox.Show("当前支付积分超过可使用积分！请重试！");
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    return;
                }
                // A remainder exactly equal to the reserve is allowed. Example: reserve 100 and
                // balance 500 allow 400 points, which leaves exactly 100.
                if (LdMinAcc > 0 && leftNum < LdMinAcc)
                {
                    MsgBox.Show("当前使用后的积分低于留底积分[" + LdMinAcc.ToString("0.00") + "]，不能支付！请重试！");
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    return;
                }

                if (string.IsNullOrEmpty(txtRuleAmt.Text))
                {
                    this.txtRuleAmt.Text = "0.00";
                }
                // A zero amount is refused, and the failed checks in txtPayAcc_TextChanged set it
                // to zero, so any amount they rejected cannot be submitted.
                if (Convert.ToDecimal(this.txtRuleAmt.Text) <= 0)
                {
                    MsgBox.Show("兑换金额不能为零！");
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    return;
                }
                if (Convert.ToDecimal(_needPayAmt) < Convert.ToDecimal(this.txtRuleAmt.Text))
                {
                    MsgBox.Show("兑换金额不能大于应付金额！");
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    return;
                }
                if (SignAmt < decimal.Parse(this.txtRuleAmt.Text) && SignAmt > 0)
                {
                    txtPayAcc.SelectAll();
                    txtPayAcc.Focus();
                    txtRuleAmt.Text = "0.00";
                    MsgBox.Show("当前卡限制单笔最大兑换金额为[" + SignAmt.ToString("0.00") + "]元！请重新输入兑换积分金额！");
                    return;
                }
                #region
                if (_spCont.Gparam.Yun_YesOrNo != "1")
                {
                    decimal yrAcc = _gVipABll.GetVipAccDayAmt(_accVipNo);
                    // Same daily-cap test and remaining-amount message as in
                    // txtPayAcc_TextChanged.
                    if (DayAmt < yrAcc + decimal.Parse(this.txtRuleAmt.Text) && DayAmt > 0)
                    {
                        txtPayAcc.SelectAll();
                        txtPayAcc.Focus();
                        txtRuleAmt.Text = "0.00";

                        decimal dayAmt = 0;
                        dayAmt = DayAmt - (yrAcc + decimal.Parse(this.txtRuleAmt.Text));
                        if (dayAmt < 0)
                        {
                            dayAmt = 0;
                        }

                        MsgBox.Show("当前卡限制每天最大兑换金额为[" + DayAmt.ToString("0.00") + "]元！\r\n当日还可使用积分支付金额[" + dayAmt.ToString("0.00") + "]元！请重新输入兑换积分金额！");
                        return;
                    }
                }
                #endregion
                decimal.TryParse(txtRuleAmt.Text.Trim(), out _accVipAmt);
                // Example: 250 points with the rule "可以使用 10.00 积分兑换 1.00 元" and reserve 100.00
                // give "250|可以使用 10.00 积分兑换 1.00 元|留底100.00".
                _vipMemo = txtPayAcc.Text + "|" + lbRule.Text + "|留底" + lbBaseAcc.Text;

                t_zt_vip_acc_flow flow = new t_zt_vip_acc_flow();
                flow.vip_no = _accVipNo;
                flow.branch_no = _branchNo;
                // Flow operation type "6" is what this dialog writes for a points payment.
                flow.oper_type = "6";
                flow.oper_id = _operId;
                flow.oper_date = System.DateTime.Now;
                flow.flow_no = _flowNo;
                flow.acc_num = decimal.Parse(txtPayAcc.Text);
                flow.old_accnum = accNum;
                // Points balance after the payment, computed from the balance read at the start of
                // this click.
                flow.new_accnum = accNum - decimal.Parse(txtPayAcc.Text);
                // The money amount paid with points, not a points value.
                flow.after_num = _accVipAmt;
                flow.memo = "会员[" + _accVipNo + "]==积分支付积分[" + txtPayAcc.Text + "]==兑换金额[" + _accVipAmt.ToString("0.00") + "]";
                // The record carries two branch values: the one passed to the constructor and the
                // one from the context settings.
                flow.branchNo = _spCont.Gparam.BranchNo;
                flow.sale_amt = _needPayAmt;
                int iret = 0;
                // The flow row is inserted first, and the balance is updated only after that
                // succeeds. A non-positive result from either call returns with the dialog still
                // open; a failed balance update after the row is written says so.
                iret = _gVipABll.Insert(flow);
                if (iret <= 0)
                {
                    return;
                }
                iret = _gVipABll.SetVipAccNum(flow);
                if (iret <= 0)
                {
                    MsgBox.Show("更新积分信息失败！");
                    return;
                }

                // The cancel flag is cleared before closing so the result counts as a completed
                // payment, and the form is closed and disposed here rather than by the caller.
                _isCancel = false;
                this.DialogResult = DialogResult.OK;
                this.Close();
                this.Dispose();
            }
            catch (Exception err)
            {
                LogWriter.WriteErrLog(err);
                MsgBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 调用读卡器，读取卡号
        /// </summary>
        private void btnGetIC_Click(object sender, EventArgs e)
        {
            // The button takes the same path as pressing F8, passing no sender.
            this.FrmPOSVIPAccPay_KeyDown(null, new KeyEventArgs(System.Windows.Forms.Keys.F8));
        }

        /// <summary>
        /// 会员卡可用性检查
        /// </summary>
        /// <param name="vipInfo"></param>
        /// <returns></returns>
        private bool VipDataCheck(t_zt_vip_info vipInfo)
        {
            // In branch model "2", a card issued by another branch is refused before any other
            // check.
            if (_spCont.Gparam.branchModel == "2" &&
                vipInfo != null &&
                vipInfo.branch_no != _spCont.Gparam.BranchNo)
            {
                MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                return false;
            }

            // Callers pass a record already known to be non-null with a non-empty number.
            string vipNo = vipInfo.vip_no.Trim();

            // True only when the card's type is a points card, asked from the Yun service or from
            // the local type data.
            bool accFlag = false;

            //YunPOS
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                // On the Yun path the type must also allow scored payment; the local path tests
                // the acc_pay column further down instead.
                if (!yun.GetYunVipTypeCheck(vipInfo.type_no, "scoredPay"))
                {
                    LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]未开启积分支付功能！", false);
                    MsgBox.Show("此积分卡未开启积分支付功能，请重试！");
                    return false;
                }

                accFlag = yun.GetYunVipTypeCheck(vipInfo.type_no, "acc_flag");
            }
            else
            {
                accFlag = _gTypeBll.GetVipAccOrSavCheck("acc_flag", vipNo);
            }
            if (!accFlag)
            {
                txtVipNo.Text = "";
                txtVipNo.Focus();
                LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]为非积分卡！", false);
                MsgBox.Show("此卡为非积分卡，请插入积分！");
                return false;
            }

            //限制消费次数
            if (vipInfo.limit_qty <= 0)
            {
                txtVipNo.Text = "";
                txtVipNo.Focus();
                LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]已达到限制的消费次数！", false);
                MsgBox.Show("此卡已达到限制的消费次数,不能再消费！");
                return false;
            }

            //只要状态不是0（可用），就需要进行提示。
            if (!vipInfo.status.Equals("0"))
            {
                // Gives the same text for each status as the display in txtVipNo_Validated; status
                // 0 passes this check.
                string tempStatus;
                switch (vipInfo.status)
                {
                    case "1":
                        tempStatus = "无效";
                        break;
                    case "2":
                        tempStatus = "挂失";
                        break;
                    case "3":
                        tempStatus = "作废";
                        break;
                    case "4":
                        tempStatus = "黑名单";
                        break;
                    default:
                        tempStatus = "无效";
                        break;
                }

                string tempMsg = "当前会员卡处于{0}状态，不能使用!";
                txtVipNo.Text = "";
                txtVipNo.Focus();
                tempMsg = string.Format(tempMsg, tempStatus);
                LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]" + tempMsg + "！", false);
                MsgBox.Show(tempMsg);
                return false;
            }

            //检查会员卡有效期
            if ((vipInfo.start_date > DateTime.Now)
                || (vipInfo.end_date < DateTime.Now))
            {
                txtVipNo.Text = "";
                txtVipNo.Focus();
                LogWriter.WriteLog("查询会员卡号[" + vipNo.Trim() + "]已超过有效期！", false);
                MsgBox.Show("当前充值卡已超过有效期，不能使用！");
                return false;
            }

            //设置充值卡使用范围
            if (vipInfo.branch_no != _spCont.Gparam.BranchNo
                && _spCont.Gparam.VipSavRange == "1")
            {
                txtVipNo.Text = "";
                txtVipNo.Focus();
                LogWriter.WriteLog("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！", false);
                MsgBox.Show("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！");
                return false;
            }
            // The local path applies the card type's extra rules in order: points payment allowed,
            // a ratio above 0, a minimum points balance, a minimum sale amount, and a reserve the
            // balance must exceed.
            if (_spCont.Gparam.Yun_YesOrNo != "1")
            {
                if (!_gTypeBll.GetVipTypeColumnData("acc_pay", vipInfo.type_no).Equals("1"))
                {
                    txtVipNo.Text = "";
                    txtVipNo.Focus();
                    LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]卡所属类型不能使用积分支付！", false);
                    MsgBox.Show("该卡所属类型不能使用积分支付！");
                    return false;
                }
                if (decimal.Parse(_gTypeBll.GetVipTypeColumnData("acc_pay_amt", vipInfo.type_no)) <= 0)
                {
                    txtVipNo.Text = "";
                    txtVipNo.Focus();
                    LogWriter.WriteLog("查询卡号[" + vipNo.Trim() + "]卡所属类型未设置对应的积分支付比例！", false);
                    MsgBox.Show("该卡所属类型未设置对应的积分支付比例！");
                    return false;
                }
                string value = _gTypeBll.GetVipTypeColumnData("jf_pay_limit", vipInfo.type_no);
                // A minimum of 0 turns this check off. Example: a minimum of 200 refuses a card
                // holding 150 points.
                if (vipInfo.acc_integral < decimal.Parse(value) && decimal.Parse(value) > 0)
                {
                    txtVipNo.Text = "";
                    txtVipNo.Focus();
                    LogWriter.WriteLog("此卡积分未满足积分支付最低积分值[" + value + "]，不可支付！", false);
                    MsgBox.Show("此卡积分未满足积分支付最低积分值，不可支付！");
                    return false;
                }
                value = _gTypeBll.GetVipTypeColumnData("min_jf_amt", vipInfo.type_no);
                // Example: with a minimum of 30.00, a sale with 25.00 due cannot use points at
                // all.
                if (_needPayAmt < decimal.Parse(value) && decimal.Parse(value) > 0)
                {
                    txtVipNo.Text = "";
                    txtVipNo.Focus();
                    LogWriter.WriteLog("此类卡已设置满金额[" + value + "]才能使用积分支付，不可支付！", false);
                    MsgBox.Show("此类卡已设置满金额[" + value + "]才能使用积分支付，不可支付！");
                    return false;
                }

                value = _gTypeBll.GetVipTypeColumnData("acc_pay_dec", vipInfo.type_no);
                if (string.IsNullOrEmpty(value))
                {
                    value = "0";
                }
                // An empty column counts as no reserve. This sets the reserve used by
                // txtPayAcc_TextChanged and btnOK_Click.
                LdMinAcc = decimal.Parse(value);

                // The balance must be strictly above the reserve. Example: 100 points with a
                // reserve of 100 is refused.
                if (LdMinAcc > 0 && vipInfo.acc_integral - LdMinAcc <= 0)
                {
                    txtVipNo.Text = "";
                    txtVipNo.Focus();
                    LogWriter.WriteLog("此卡[" + vipInfo.vip_no.Trim() + "]当前积分[" + vipInfo.acc_integral.ToString("0.00") + "],低于或等于留底积分[" + LdMinAcc.ToString("0.00") + "]，不可支付！", false);
                    MsgBox.Show("此卡当前积分[" + vipInfo.acc_integral.ToString("0.00") + "],低于或等于留底积分[" + LdMinAcc.ToString("0.00") + "]，不可支付！");
                    return false;
                }
            }
            // On the Yun path the reserve is still the 0 set at the start of the lookup.
            this.lbBaseAcc.Text = LdMinAcc.ToString("###0.00");
            return true;
        }

        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            // In card-input mode each tick empties the number box if it has focus; ticks while
            // another control has focus change nothing.
            if (_spCont.Gparam.VipNOInput)
            {
                if (txtVipNo.Focused)
                {
                    this.txtVipNo.Text = "";
                }
            }
        }

        #region 自动生成代码
        /// <summary>
        /// Container that the designer-created components, including the timer, are added to;
        /// Dispose releases it.
        /// </summary>
        private IContainer components;
        private PanelEx panelEx2;
        private PanelEx panelEx1;
        private System.Windows.Forms.Label label1;
        private LabelEx lbPlusAcc;
        private LabelEx labelEx14;
        private LabelEx lbDecAcc;
        private LabelEx labelEx12;
        private LabelEx lbSumAcc;
        private LabelEx labelEx10;
        private LabelEx lbEndDate;
        private LabelEx labelEx8;
        private LabelEx lbStatus;
        private LabelEx labelEx4;
        private LabelEx lbVipName;
        private LabelEx labelEx7;
        private LabelEx lbVipFlow;
        private LabelEx labelEx5;
        /// <summary>
        /// Its text is the "card loaded" test used by txtPayAcc_TextChanged and by Return in the
        /// number box; when masked it shows asterisks, which still counts as loaded.
        /// </summary>
        private LabelEx lbVipNo;
        private LabelEx labelEx3;
        private LabelEx lbCardType;
        private LabelEx labelEx1;
        private NumKeyBoard ucKey;
        private TableLayoutPanelEx tableLayoutPanelEx1;
        private PanelEx panelEx3;
        /// <summary>
        /// Shows the reserve points, and its text is copied into the payment memo.
        /// </summary>
        private LabelEx lbBaseAcc;
        private LabelEx labelEx17;
        /// <summary>
        /// Shows the current ratio; its text is part of the payment memo.
        /// </summary>
        private LabelEx lbRule;
        private LabelEx labelEx15;
        private System.Windows.Forms.Label label2;
        private ButtonForPos btnScanCode;
        private ButtonForPos btnGetIC;
        private TextBoxEx txtVipNo;
        private LabelEx labelEx19;
        /// <summary>
        /// Read-only money box: txtPayAcc_TextChanged writes it and btnOK_Click reads it as the
        /// amount to pay.
        /// </summary>
        private TextBoxEx txtRuleAmt;
        private LabelEx labelEx21;
        /// <summary>
        /// Points box; each change reruns the conversion and limit checks.
        /// </summary>
        private TextBoxEx txtPayAcc;
        private LabelEx labelEx20;
        private LabelEx labelEx22;
        private LabelEx labelEx23;
        private LabelEx labelEx24;
        private LabelEx labelEx25;
        private LabelEx labelEx26;
        private LabelEx labelEx30;
        private LabelEx labelEx29;
        private LabelEx labelEx28;
        private LabelEx labelEx27;
        /// <summary>
        /// The designer sets a 600 ms interval, but Load replaces it with the configured seconds
        /// and starts the timer only in card-input mode.
        /// </summary>
        private Timer timer1;

        protected override void Dispose(bool disposing)
        {
            // The component container is released only when disposing from code, then the base
            // form disposes itself.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx1 = new PanelEx(this.components);
            this.lbBaseAcc = new LabelEx(this.components);
            this.labelEx17 = new LabelEx(this.components);
            this.panelEx3 = new PanelEx(this.components);
            this.lbPlusAcc = new LabelEx(this.components);
            this.labelEx14 = new LabelEx(this.components);
            this.lbDecAcc = new LabelEx(this.components);
            this.labelEx12 = new LabelEx(this.components);
            this.lbSumAcc = new LabelEx(this.components);
            this.labelEx10 = new LabelEx(this.components);
            this.lbEndDate = new LabelEx(this.components);
            this.labelEx8 = new LabelEx(this.components);
            this.lbStatus = new LabelEx(this.components);
            this.labelEx4 = new LabelEx(this.components);
            this.lbVipName = new LabelEx(this.components);
            this.labelEx7 = new LabelEx(this.components);
            this.lbVipFlow = new LabelEx(this.components);
            this.labelEx5 = new LabelEx(this.components);
            this.lbVipNo = new LabelEx(this.components);
            this.labelEx3 = new LabelEx(this.components);
            this.lbCardType = new LabelEx(this.components);
            this.labelEx1 = new LabelEx(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.panelEx2 = new PanelEx(this.components);
            this.txtRuleAmt = new TextBoxEx(this.components);
            this.labelEx21 = new LabelEx(this.components);
            this.txtPayAcc = new TextBoxEx(this.components);
            this.labelEx20 = new LabelEx(this.components);
            this.btnScanCode = new ButtonForPos();
            this.btnGetIC = new ButtonForPos();
            this.txtVipNo = new TextBoxEx(this.components);
            this.labelEx19 = new LabelEx(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.ucKey = new NumKeyBoard();
            this.tableLayoutPanelEx1 = new TableLayoutPanelEx(this.components);
            this.labelEx15 = new LabelEx(this.components);
            this.lbRule = new LabelEx(this.components);
            this.labelEx22 = new LabelEx(this.components);
            this.labelEx23 = new LabelEx(this.components);
            this.labelEx24 = new LabelEx(this.components);
            this.labelEx25 = new LabelEx(this.components);
            this.labelEx26 = new LabelEx(this.components);
            this.labelEx27 = new LabelEx(this.components);
            this.labelEx28 = new LabelEx(this.components);
            this.labelEx29 = new LabelEx(this.components);
            this.labelEx30 = new LabelEx(this.components);
            this.timer1 = new Timer(this.components);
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
            this.plMain.Size = new System.Drawing.Size(661, 373);
            // 
            // plBottom
            // 
            this.plBottom.Controls.Add(this.labelEx30);
            this.plBottom.Controls.Add(this.labelEx29);
            this.plBottom.Controls.Add(this.labelEx28);
            this.plBottom.Controls.Add(this.labelEx27);
            this.plBottom.Controls.Add(this.labelEx22);
            this.plBottom.Controls.Add(this.labelEx23);
            this.plBottom.Controls.Add(this.labelEx24);
            this.plBottom.Controls.Add(this.labelEx25);
            this.plBottom.Controls.Add(this.labelEx26);
            this.plBottom.Controls.Add(this.lbRule);
            this.plBottom.Controls.Add(this.labelEx15);
            this.plBottom.Location = new System.Drawing.Point(0, 410);
            this.plBottom.Size = new System.Drawing.Size(661, 65);
            this.plBottom.Controls.SetChildIndex(this.btnOK, 0);
            this.plBottom.Controls.SetChildIndex(this.btnEsc, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx15, 0);
            this.plBottom.Controls.SetChildIndex(this.lbRule, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx26, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx25, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx24, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx23, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx22, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx27, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx28, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx29, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx30, 0);
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Size = new System.Drawing.Size(661, 37);
            this.lbTitle.Text = "会员积分支付";
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(752, 11);
            this.btnEsc.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(639, 12);
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panelEx1
            // 
            this.panelEx1._setRoundRadius = 0;
            this.panelEx1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx1.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx1.Controls.Add(this.lbBaseAcc);
            this.panelEx1.Controls.Add(this.labelEx17);
            this.panelEx1.Controls.Add(this.panelEx3);
            this.panelEx1.Controls.Add(this.lbPlusAcc);
            this.panelEx1.Controls.Add(this.labelEx14);
            this.panelEx1.Controls.Add(this.lbDecAcc);
            this.panelEx1.Controls.Add(this.labelEx12);
            this.panelEx1.Controls.Add(this.lbSumAcc);
            this.panelEx1.Controls.Add(this.labelEx10);
            this.panelEx1.Controls.Add(this.lbEndDate);
            this.panelEx1.Controls.Add(this.labelEx8);
            this.panelEx1.Controls.Add(this.lbStatus);
            this.panelEx1.Controls.Add(this.labelEx4);
            this.panelEx1.Controls.Add(this.lbVipName);
            this.panelEx1.Controls.Add(this.labelEx7);
            this.panelEx1.Controls.Add(this.lbVipFlow);
            this.panelEx1.Controls.Add(this.labelEx5);
            this.panelEx1.Controls.Add(this.lbVipNo);
            this.panelEx1.Controls.Add(this.labelEx3);
            this.panelEx1.Controls.Add(this.lbCardType);
            this.panelEx1.Controls.Add(this.labelEx1);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(341, 373);
            this.panelEx1.TabIndex = 0;
            // 
            // lbBaseAcc
            // 
            this.lbBaseAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbBaseAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBaseAcc.ForeColor = System.Drawing.Color.Red;
            this.lbBaseAcc.Location = new System.Drawing.Point(110, 337);
            this.lbBaseAcc.Name = "lbBaseAcc";
            this.lbBaseAcc.Size = new System.Drawing.Size(184, 19);
            this.lbBaseAcc.TabIndex = 5;
            this.lbBaseAcc.Text = "0.00";
            this.lbBaseAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbBaseAcc.UserProperty = "";
            // 
            // labelEx17
            // 
            this.labelEx17.AutoSize = true;
            this.labelEx17.BackColor = System.Drawing.Color.Transparent;
            this.labelEx17.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx17.ForeColor = System.Drawing.Color.Red;
            this.labelEx17.Location = new System.Drawing.Point(7, 339);
            this.labelEx17.Name = "labelEx17";
            this.labelEx17.Size = new System.Drawing.Size(104, 19);
            this.labelEx17.TabIndex = 4;
            this.labelEx17.Text = "留底积分：";
            this.labelEx17.UserProperty = "";
            // 
            // panelEx3
            // 
            this.panelEx3._setRoundRadius = 0;
            this.panelEx3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEx3.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx3.Location = new System.Drawing.Point(16, 228);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(291, 1);
            this.panelEx3.TabIndex = 20;
            // 
            // lbPlusAcc
            // 
            this.lbPlusAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbPlusAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPlusAcc.ForeColor = System.Drawing.Color.Blue;
            this.lbPlusAcc.Location = new System.Drawing.Point(110, 306);
            this.lbPlusAcc.Name = "lbPlusAcc";
            this.lbPlusAcc.Size = new System.Drawing.Size(184, 19);
            this.lbPlusAcc.TabIndex = 18;
            this.lbPlusAcc.Text = "0.00";
            this.lbPlusAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbPlusAcc.UserProperty = "";
            // 
            // labelEx14
            // 
            this.labelEx14.AutoSize = true;
            this.labelEx14.BackColor = System.Drawing.Color.Transparent;
            this.labelEx14.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx14.ForeColor = System.Drawing.Color.Blue;
            this.labelEx14.Location = new System.Drawing.Point(9, 307);
            this.labelEx14.Name = "labelEx14";
            this.labelEx14.Size = new System.Drawing.Size(104, 19);
            this.labelEx14.TabIndex = 19;
            this.labelEx14.Text = "剩余积分：";
            this.labelEx14.UserProperty = "";
            // 
            // lbDecAcc
            // 
            this.lbDecAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbDecAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDecAcc.ForeColor = System.Drawing.Color.Blue;
            this.lbDecAcc.Location = new System.Drawing.Point(110, 275);
            this.lbDecAcc.Name = "lbDecAcc";
            this.lbDecAcc.Size = new System.Drawing.Size(184, 19);
            this.lbDecAcc.TabIndex = 16;
            this.lbDecAcc.Text = "0.00";
            this.lbDecAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbDecAcc.UserProperty = "";
            // 
            // labelEx12
            // 
            this.labelEx12.AutoSize = true;
            this.labelEx12.BackColor = System.Drawing.Color.Transparent;
            this.labelEx12.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx12.ForeColor = System.Drawing.Color.Blue;
            this.labelEx12.Location = new System.Drawing.Point(9, 275);
            this.labelEx12.Name = "labelEx12";
            this.labelEx12.Size = new System.Drawing.Size(104, 19);
            this.labelEx12.TabIndex = 17;
            this.labelEx12.Text = "已用积分：";
            this.labelEx12.UserProperty = "";
            // 
            // lbSumAcc
            // 
            this.lbSumAcc.BackColor = System.Drawing.Color.Transparent;
            this.lbSumAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSumAcc.ForeColor = System.Drawing.Color.Blue;
            this.lbSumAcc.Location = new System.Drawing.Point(110, 244);
            this.lbSumAcc.Name = "lbSumAcc";
            this.lbSumAcc.Size = new System.Drawing.Size(184, 19);
            this.lbSumAcc.TabIndex = 14;
            this.lbSumAcc.Text = "0.00";
            this.lbSumAcc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbSumAcc.UserProperty = "";
            // 
            // labelEx10
            // 
            this.labelEx10.AutoSize = true;
            this.labelEx10.BackColor = System.Drawing.Color.Transparent;
            this.labelEx10.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx10.ForeColor = System.Drawing.Color.Blue;
            this.labelEx10.Location = new System.Drawing.Point(9, 243);
            this.labelEx10.Name = "labelEx10";
            this.labelEx10.Size = new System.Drawing.Size(104, 19);
            this.labelEx10.TabIndex = 15;
            this.labelEx10.Text = "累计积分：";
            this.labelEx10.UserProperty = "";
            // 
            // lbEndDate
            // 
            this.lbEndDate.BackColor = System.Drawing.Color.Transparent;
            this.lbEndDate.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbEndDate.Location = new System.Drawing.Point(110, 196);
            this.lbEndDate.Name = "lbEndDate";
            this.lbEndDate.Size = new System.Drawing.Size(223, 19);
            this.lbEndDate.TabIndex = 12;
            this.lbEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbEndDate.UserProperty = "";
            // 
            // labelEx8
            // 
            this.labelEx8.AutoSize = true;
            this.labelEx8.BackColor = System.Drawing.Color.Transparent;
            this.labelEx8.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx8.Location = new System.Drawing.Point(11, 195);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new System.Drawing.Size(104, 19);
            this.labelEx8.TabIndex = 13;
            this.labelEx8.Text = "有效期至：";
            this.labelEx8.UserProperty = "";
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbStatus.Location = new System.Drawing.Point(232, 47);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(101, 19);
            this.lbStatus.TabIndex = 10;
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbStatus.UserProperty = "";
            // 
            // labelEx4
            // 
            this.labelEx4.AutoSize = true;
            this.labelEx4.BackColor = System.Drawing.Color.Transparent;
            this.labelEx4.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx4.Location = new System.Drawing.Point(172, 47);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(66, 19);
            this.labelEx4.TabIndex = 11;
            this.labelEx4.Text = "状态：";
            this.labelEx4.UserProperty = "";
            // 
            // lbVipName
            // 
            this.lbVipName.BackColor = System.Drawing.Color.Transparent;
            this.lbVipName.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbVipName.Location = new System.Drawing.Point(68, 158);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new System.Drawing.Size(265, 19);
            this.lbVipName.TabIndex = 2;
            this.lbVipName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipName.UserProperty = "";
            // 
            // labelEx7
            // 
            this.labelEx7.AutoSize = true;
            this.labelEx7.BackColor = System.Drawing.Color.Transparent;
            this.labelEx7.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx7.Location = new System.Drawing.Point(11, 158);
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
            this.lbVipFlow.Location = new System.Drawing.Point(87, 121);
            this.lbVipFlow.Name = "lbVipFlow";
            this.lbVipFlow.Size = new System.Drawing.Size(246, 19);
            this.lbVipFlow.TabIndex = 4;
            this.lbVipFlow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipFlow.UserProperty = "";
            // 
            // labelEx5
            // 
            this.labelEx5.AutoSize = true;
            this.labelEx5.BackColor = System.Drawing.Color.Transparent;
            this.labelEx5.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx5.Location = new System.Drawing.Point(11, 121);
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
            this.lbVipNo.Location = new System.Drawing.Point(68, 84);
            this.lbVipNo.Name = "lbVipNo";
            this.lbVipNo.Size = new System.Drawing.Size(265, 19);
            this.lbVipNo.TabIndex = 6;
            this.lbVipNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbVipNo.UserProperty = "";
            // 
            // labelEx3
            // 
            this.labelEx3.AutoSize = true;
            this.labelEx3.BackColor = System.Drawing.Color.Transparent;
            this.labelEx3.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx3.Location = new System.Drawing.Point(11, 84);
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
            this.lbCardType.Location = new System.Drawing.Point(68, 47);
            this.lbCardType.Name = "lbCardType";
            this.lbCardType.Size = new System.Drawing.Size(98, 19);
            this.lbCardType.TabIndex = 8;
            this.lbCardType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCardType.UserProperty = "";
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.BackColor = System.Drawing.Color.Transparent;
            this.labelEx1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx1.Location = new System.Drawing.Point(11, 47);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(66, 19);
            this.labelEx1.TabIndex = 9;
            this.labelEx1.Text = "类型：";
            this.labelEx1.UserProperty = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "|会员信息";
            // 
            // panelEx2
            // 
            this.panelEx2._setRoundRadius = 0;
            this.panelEx2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.panelEx2.BorderType = System.Windows.Forms.DockStyle.None;
            this.panelEx2.Controls.Add(this.txtRuleAmt);
            this.panelEx2.Controls.Add(this.labelEx21);
            this.panelEx2.Controls.Add(this.txtPayAcc);
            this.panelEx2.Controls.Add(this.labelEx20);
            this.panelEx2.Controls.Add(this.btnScanCode);
            this.panelEx2.Controls.Add(this.btnGetIC);
            this.panelEx2.Controls.Add(this.txtVipNo);
            this.panelEx2.Controls.Add(this.labelEx19);
            this.panelEx2.Controls.Add(this.label2);
            this.panelEx2.Controls.Add(this.ucKey);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(341, 0);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(320, 373);
            this.panelEx2.TabIndex = 1;
            // 
            // txtRuleAmt
            // 
            this.txtRuleAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRuleAmt.Enabled = false;
            this.txtRuleAmt.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtRuleAmt.Location = new System.Drawing.Point(109, 137);
            this.txtRuleAmt.Name = "txtRuleAmt";
            this.txtRuleAmt.Size = new System.Drawing.Size(182, 29);
            this.txtRuleAmt.TabIndex = 45;
            this.txtRuleAmt.Text = "0.00";
            this.txtRuleAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx21
            // 
            this.labelEx21.AutoSize = true;
            this.labelEx21.BackColor = System.Drawing.Color.Transparent;
            this.labelEx21.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx21.Location = new System.Drawing.Point(8, 142);
            this.labelEx21.Name = "labelEx21";
            this.labelEx21.Size = new System.Drawing.Size(104, 19);
            this.labelEx21.TabIndex = 44;
            this.labelEx21.Text = "兑换金额：";
            this.labelEx21.UserProperty = "";
            // 
            // txtPayAcc
            // 
            this.txtPayAcc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPayAcc.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPayAcc.Location = new System.Drawing.Point(109, 92);
            this.txtPayAcc.Name = "txtPayAcc";
            this.txtPayAcc.Size = new System.Drawing.Size(182, 29);
            this.txtPayAcc.TabIndex = 1;
            this.txtPayAcc.Text = "0.00";
            this.txtPayAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPayAcc.TextChanged += new System.EventHandler(this.txtPayAcc_TextChanged);
            this.txtPayAcc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPayAcc_KeyPress);
            // 
            // labelEx20
            // 
            this.labelEx20.AutoSize = true;
            this.labelEx20.BackColor = System.Drawing.Color.Transparent;
            this.labelEx20.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx20.Location = new System.Drawing.Point(8, 97);
            this.labelEx20.Name = "labelEx20";
            this.labelEx20.Size = new System.Drawing.Size(104, 19);
            this.labelEx20.TabIndex = 42;
            this.labelEx20.Text = "使用积分：";
            this.labelEx20.UserProperty = "";
            // 
            // btnScanCode
            // 
            this.btnScanCode.BackColor = System.Drawing.Color.Transparent;
            this.btnScanCode.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.btnScanCode.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.btnScanCode.BorderColor = System.Drawing.Color.Transparent;
            this.btnScanCode.DirectionColor = System.Drawing.Color.Transparent;
            this.btnScanCode.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnScanCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnScanCode.IsDirection = false;
            this.btnScanCode.IsDrawBorder = true;
            this.btnScanCode.IsGrass = false;
            this.btnScanCode.Location = new System.Drawing.Point(227, 12);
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
            this.btnGetIC.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.btnGetIC.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.btnGetIC.BorderColor = System.Drawing.Color.Transparent;
            this.btnGetIC.DirectionColor = System.Drawing.Color.Transparent;
            this.btnGetIC.DownFont = new System.Drawing.Font("宋体", 9F);
            this.btnGetIC.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.btnGetIC.IsDirection = false;
            this.btnGetIC.IsDrawBorder = true;
            this.btnGetIC.IsGrass = false;
            this.btnGetIC.Location = new System.Drawing.Point(227, 47);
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
            // txtVipNo
            // 
            this.txtVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNo.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtVipNo.Location = new System.Drawing.Point(78, 47);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(146, 29);
            this.txtVipNo.TabIndex = 0;
            this.txtVipNo.Validated += new System.EventHandler(this.txtVipNo_Validated);
            // 
            // labelEx19
            // 
            this.labelEx19.AutoSize = true;
            this.labelEx19.BackColor = System.Drawing.Color.Transparent;
            this.labelEx19.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx19.Location = new System.Drawing.Point(8, 52);
            this.labelEx19.Name = "labelEx19";
            this.labelEx19.Size = new System.Drawing.Size(66, 19);
            this.labelEx19.TabIndex = 38;
            this.labelEx19.Text = "卡号：";
            this.labelEx19.UserProperty = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.label2.Location = new System.Drawing.Point(6, 12);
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
            this.ucKey.Location = new System.Drawing.Point(6, 191);
            this.ucKey.Name = "ucKey";
            this.ucKey.OkBtnBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(233)))));
            this.ucKey.Size = new System.Drawing.Size(305, 164);
            this.ucKey.TabIndex = 6;
            // 
            // tableLayoutPanelEx1
            // 
            this.tableLayoutPanelEx1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(226)))));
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
            // labelEx15
            // 
            this.labelEx15.AutoSize = true;
            this.labelEx15.BackColor = System.Drawing.Color.Transparent;
            this.labelEx15.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx15.ForeColor = System.Drawing.Color.Red;
            this.labelEx15.Location = new System.Drawing.Point(9, 9);
            this.labelEx15.Name = "labelEx15";
            this.labelEx15.Size = new System.Drawing.Size(104, 19);
            this.labelEx15.TabIndex = 2;
            this.labelEx15.Text = "支付规则：";
            this.labelEx15.UserProperty = "";
            // 
            // lbRule
            // 
            this.lbRule.BackColor = System.Drawing.Color.Transparent;
            this.lbRule.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbRule.ForeColor = System.Drawing.Color.Red;
            this.lbRule.Location = new System.Drawing.Point(107, 9);
            this.lbRule.Name = "lbRule";
            this.lbRule.Size = new System.Drawing.Size(525, 23);
            this.lbRule.TabIndex = 3;
            this.lbRule.Text = "可以使用 10.00 积分兑换 1.00 元";
            this.lbRule.UserProperty = "";
            // 
            // labelEx22
            // 
            this.labelEx22.AutoSize = true;
            this.labelEx22.BackColor = System.Drawing.Color.Transparent;
            this.labelEx22.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx22.ForeColor = System.Drawing.Color.Red;
            this.labelEx22.Location = new System.Drawing.Point(300, 40);
            this.labelEx22.Name = "labelEx22";
            this.labelEx22.Size = new System.Drawing.Size(144, 16);
            this.labelEx22.TabIndex = 11;
            this.labelEx22.Text = "扫电子卡二维码,按";
            this.labelEx22.UserProperty = "";
            // 
            // labelEx23
            // 
            this.labelEx23.AutoSize = true;
            this.labelEx23.BackColor = System.Drawing.Color.Transparent;
            this.labelEx23.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.labelEx23.Location = new System.Drawing.Point(278, 40);
            this.labelEx23.Name = "labelEx23";
            this.labelEx23.Size = new System.Drawing.Size(26, 16);
            this.labelEx23.TabIndex = 10;
            this.labelEx23.Text = "F2";
            this.labelEx23.UserProperty = "";
            // 
            // labelEx24
            // 
            this.labelEx24.AutoSize = true;
            this.labelEx24.BackColor = System.Drawing.Color.Transparent;
            this.labelEx24.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx24.ForeColor = System.Drawing.Color.Red;
            this.labelEx24.Location = new System.Drawing.Point(185, 40);
            this.labelEx24.Name = "labelEx24";
            this.labelEx24.Size = new System.Drawing.Size(96, 16);
            this.labelEx24.TabIndex = 9;
            this.labelEx24.Text = "读取卡号,按";
            this.labelEx24.UserProperty = "";
            // 
            // labelEx25
            // 
            this.labelEx25.AutoSize = true;
            this.labelEx25.BackColor = System.Drawing.Color.Transparent;
            this.labelEx25.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.labelEx25.Location = new System.Drawing.Point(160, 40);
            this.labelEx25.Name = "labelEx25";
            this.labelEx25.Size = new System.Drawing.Size(26, 16);
            this.labelEx25.TabIndex = 8;
            this.labelEx25.Text = "F8";
            this.labelEx25.UserProperty = "";
            // 
            // labelEx26
            // 
            this.labelEx26.AutoSize = true;
            this.labelEx26.BackColor = System.Drawing.Color.Transparent;
            this.labelEx26.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx26.ForeColor = System.Drawing.Color.Red;
            this.labelEx26.Location = new System.Drawing.Point(3, 40);
            this.labelEx26.Name = "labelEx26";
            this.labelEx26.Size = new System.Drawing.Size(160, 16);
            this.labelEx26.TabIndex = 7;
            this.labelEx26.Text = "如卡类型为IC卡,请按";
            this.labelEx26.UserProperty = "";
            // 
            // labelEx27
            // 
            this.labelEx27.AutoSize = true;
            this.labelEx27.BackColor = System.Drawing.Color.Transparent;
            this.labelEx27.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.labelEx27.Location = new System.Drawing.Point(441, 40);
            this.labelEx27.Name = "labelEx27";
            this.labelEx27.Size = new System.Drawing.Size(26, 16);
            this.labelEx27.TabIndex = 12;
            this.labelEx27.Text = "F1";
            this.labelEx27.UserProperty = "";
            // 
            // labelEx28
            // 
            this.labelEx28.AutoSize = true;
            this.labelEx28.BackColor = System.Drawing.Color.Transparent;
            this.labelEx28.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx28.ForeColor = System.Drawing.Color.Red;
            this.labelEx28.Location = new System.Drawing.Point(464, 40);
            this.labelEx28.Name = "labelEx28";
            this.labelEx28.Size = new System.Drawing.Size(104, 16);
            this.labelEx28.TabIndex = 13;
            this.labelEx28.Text = "输入卡号，按";
            this.labelEx28.UserProperty = "";
            // 
            // labelEx29
            // 
            this.labelEx29.AutoSize = true;
            this.labelEx29.BackColor = System.Drawing.Color.Transparent;
            this.labelEx29.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(160)))), ((int)(((byte)(249)))));
            this.labelEx29.Location = new System.Drawing.Point(565, 40);
            this.labelEx29.Name = "labelEx29";
            this.labelEx29.Size = new System.Drawing.Size(26, 16);
            this.labelEx29.TabIndex = 14;
            this.labelEx29.Text = "F3";
            this.labelEx29.UserProperty = "";
            // 
            // labelEx30
            // 
            this.labelEx30.AutoSize = true;
            this.labelEx30.BackColor = System.Drawing.Color.Transparent;
            this.labelEx30.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelEx30.ForeColor = System.Drawing.Color.Red;
            this.labelEx30.Location = new System.Drawing.Point(586, 40);
            this.labelEx30.Name = "labelEx30";
            this.labelEx30.Size = new System.Drawing.Size(72, 16);
            this.labelEx30.TabIndex = 15;
            this.labelEx30.Text = "输入积分";
            this.labelEx30.UserProperty = "";
            // 
            // timer1
            // 
            this.timer1.Interval = 600;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmPOSVIPAccPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 475);
            this.Name = "FrmPOSVIPAccPay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmPOSVIPAccPay";
            this.Load += new System.EventHandler(this.FrmPOSVIPAccPay_Load);
            this.Shown += new System.EventHandler(this.FrmPOSVIPAccPay_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPOSVIPAccPay_KeyDown);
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

        #endregion
    }
}
