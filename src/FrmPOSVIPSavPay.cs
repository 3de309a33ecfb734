/*
 * Runs a point-of-sale dialog that charges, refunds or cancels a payment against a member's
 * stored-value card, along with any gift or earmarked balances listed for that card. The
 * constructor takes the mode (SavPayState), the amount cap and the sale lines. A card number that
 * is typed, scanned or read from an IC reader is looked up in txtVipNo_Validated or
 * txtPhone_Validated and vetted by VipDataCheck, which fills the labels, _remainAmt and vipPwd and
 * rebuilds the gift grid. btnOK_Click re-checks limits, posts gift rows before the main balance,
 * and gathers each posted entry in rtnSAV, which callers read through rtnList.
 */
namespace PubVIP
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog built on FrmChild. OK is reached through keys and code paths, because the
    /// designer hides btnOK. rtnList is created when the first entry is posted, so it can be
    /// non-null even when a later step returns before DialogResult is set to OK.
    /// </summary>
    public class FrmPOSVIPSavPay : FrmChild
    {
        private GVipInfoBll _gInfoBll = new GVipInfoBll();
        private GVipTypeBll _gTypeBll = new GVipTypeBll();
        private GPOSVipPayBll _gPosVipPayBll = new GPOSVipPayBll();
        /// <summary>
        /// Queried in place of the local BLL objects for card lookups and checks whenever
        /// Gparam.Yun_YesOrNo is "1". In pay mode both this object and the local BLL are called.
        /// </summary>
        private YunVipBll yun = new YunVipBll();
        private IContainer components;
        /// <summary>
        /// Result handed to the caller. It stays null until some amount is posted, and btnOK_Click
        /// then points its data at rtnSAV.
        /// </summary>
        public POSVipSalePayRtnList rtnList;
        /// <summary>
        /// One entry per posted amount: gift rows (SAC/SAZ) from SaveGivPayList or SaveGivPayBack,
        /// then at most one SAV entry for the main balance added by btnOK_Click.
        /// </summary>
        private List<POSVipSalePayRtn> rtnSAV = new List<POSVipSalePayRtn>();
        private string _faceId = string.Empty;
        private SpContext _spCont;
        /// <summary>
        /// Selects pay, back (refund) or cancel behaviour throughout the form. It is set only by
        /// the full constructor.
        /// </summary>
        private SavPayState _savPayState;
        /// <summary>
        /// Upper bound for the cash amount and for the gift rows' pay_amt. It is rounded to two
        /// decimals in the constructor.
        /// </summary>
        private decimal _maxPayAmt;
        /// <summary>
        /// Card number passed in by the caller. The savVipNo property returns this value unchanged,
        /// even after the operator switches cards.
        /// </summary>
        private string _savVipNo = "";
        /// <summary>
        /// Set only in BackAmt mode. When it is non-empty, a card read from the IC reader must
        /// equal it, or the refund is refused.
        /// </summary>
        private string _savVipNoRet = "";
        private decimal _saleAmt;
        private string _branchNo = string.Empty;
        private string _flowNo = "";
        private string _operId = "1001";
        /// <summary>
        /// Flow number of the earlier sale. SaveGivPayBack and InitGivAmtDgv use it to find the
        /// gift amounts paid on that sale.
        /// </summary>
        private string _savRetFlowNo = "";
        private decimal icRemainAmt;
        private decimal _savVipAmt;
        /// <summary>
        /// Card balance from the latest lookup or IC read. btnOK_Click compares against it through
        /// RemainAmt and uses it to detect a repeated payment.
        /// </summary>
        private decimal _remainAmt;
        /// <summary>
        /// Payment password of the validated card. btnOK_Click compares it with txtPwd and clears
        /// it after a successful post.
        /// </summary>
        private string vipPwd;
        private bool vipSavSale;
        /// <summary>
        /// Sale lines of the current bill. SaleListClsPayAmt sums their sale_money to cap gift rows
        /// by category, brand or item.
        /// </summary>
        private List<t_rm_saleflow> saleList;
        private PanelEx panelEx2;
        private PanelEx panelEx1;
        private PanelEx panelEx3;
        private Label label1;
        private LabelEx lbRemain;
        private LabelEx labelEx11;
        private LabelEx lbSumSaleAmt;
        private LabelEx labelEx9;
        private LabelEx lbVipName;
        private LabelEx labelEx7;
        private LabelEx lbVipFlow;
        private LabelEx labelEx5;
        private LabelEx lbVipNo;
        private LabelEx labelEx3;
        private LabelEx lbCardType;
        private LabelEx labelEx1;
        private Label label2;
        private NumKeyBoard ucKey;
        private TextBoxEx txtVipNo;
        private LabelEx labelEx2;
        private TextBoxEx txtxAmt;
        private TextBoxEx txtPwd;
        private LabelEx labelEx8;
        private LabelEx labelEx6;
        private TextBoxEx txtPhone;
        private LabelEx labelEx4;
        private ButtonForPos btnGetIC;
        private ButtonForPos btnScanCode;
        private LabelEx labelEx17;
        private LabelEx labelEx16;
        private LabelEx labelEx15;
        private LabelEx labelEx14;
        private LabelEx labelEx13;
        private LabelEx labelEx12;
        private LabelEx labelEx10;
        private ButtonForPos btnFaceRec;
        private PanelEx pnlzxgiv;
        private LabelEx lbPayReAmt;
        private LabelEx labelEx19;
        private GroupBoxEx groupBoxEx1;
        private DataGridViewEx dgvGivList;
        private LabelEx lbGivAmt;
        private LabelEx labelEx20;
        /// <summary>
        /// Started in Load only when VipSavNOInput is set. Each tick clears a card number that
        /// never produced a balance.
        /// </summary>
        private Timer timer1;

        /// <summary>
        /// Only builds the controls and the context. The mode, amounts and saleList keep their
        /// default values.
        /// </summary>
        public FrmPOSVIPSavPay()
        {
            this.InitializeComponent();
            this._spCont = SpContext.GetMcContext();
        }

        /// <summary>
        /// The caller supplies the mode, the sale total, the amount cap, an optional card number,
        /// the branch, the flow numbers and the sale lines. The constructor sets up the inputs for
        /// the card type and the mode before the form loads.
        /// </summary>
        public FrmPOSVIPSavPay(SavPayState savState, decimal saleAmt, decimal maxPayAmt, string cardNo, string branchNo, string flowNo, string retFlowNo, string operId, List<t_rm_saleflow> saleFlow)
        {
            this.InitializeComponent();
            this._spCont = SpContext.GetMcContext();
            this._savPayState = savState;
            this._saleAmt = saleAmt;
            // Rounding keeps the cap to cents, so a maxPayAmt of 12.346 becomes 12.35. Every later
            // "greater than cap" check uses this rounded value.
            this._maxPayAmt = Math.Round(maxPayAmt, 2);
            this._savVipNo = cardNo;
            this._branchNo = branchNo;
            this._flowNo = flowNo;
            this._operId = operId;
            this._savRetFlowNo = retFlowNo;
            this.saleList = saleFlow;
            this.rtnList = null;
            // When VipSavCardType is "1", the card number can only come from the IC reader, so the
            // text box is disabled. For any other value the read button is disabled instead.
            if (this._spCont.Gparam.VipSavCardType == "1")
            {
                this.lbCardType.Text = "IC卡";
                if (!this._spCont.Gparam.ICInitBool)
                {
                    MsgBox.Show("IC卡读卡器未设置或初始化失败！IC卡将不能读卡！");
                }
                this.txtVipNo.Enabled = false;
            }
            else
            {
                this.lbCardType.Text = "磁卡或条码卡";
                this.btnGetIC.Enabled = false;
            }
            // A passed-in card is kept only if its type has the saving flag; otherwise the box is
            // blanked. The yun path first maps the card to a type string.
            if (this._savVipNo.Trim().Length > 0)
            {
                bool yunVipTypeCheck = false;
                if (this._spCont.Gparam.Yun_YesOrNo == "1")
                {
                    yunVipTypeCheck = this.yun.GetYunVipTypeCheck(this.yun.GetVipTypeStr(this._savVipNo.Trim()), "saving_flag");
                }
                else
                {
                    yunVipTypeCheck = this._gTypeBll.GetVipAccOrSavCheck("saving_flag", this._savVipNo.Trim());
                }
                if (yunVipTypeCheck)
                {
                    this.txtVipNo.Text = this._savVipNo.Trim();
                    // Calls the validator directly with a null sender. This fills the labels,
                    // balance and gift grid before the form is shown.
                    this.txtVipNo_Validated(null, null);
                }
                else
                {
                    this.txtVipNo.Text = "";
                }
            }
            // Each mode returns from its own case. Refund and cancel lock the amount to the cap
            // and lock the card number when one was given. Cancel also disables IC reading and
            // scanning.
            switch (this._savPayState)
            {
                case SavPayState.PayAmt:
                    this.txtxAmt.Text = "默认付全款";
                    return;

                case SavPayState.BackAmt:
                    this.lbTitle.Text = "储值卡退款";
                    this.txtVipNo.Text = this._savVipNo.Trim();
                    this._savVipNoRet = this._savVipNo;
                    this.txtxAmt.Text = this._maxPayAmt.ToString("0.00");
                    if (this.txtVipNo.Text.Length != 0)
                    {
                        this.txtVipNo.Enabled = false;
                    }
                    this.txtPhone.Enabled = false;
                    this.txtxAmt.Enabled = false;
                    return;

                case SavPayState.PayCancel:
                    this.txtVipNo.Text = this._savVipNo.Trim();
                    this.txtxAmt.Text = this._maxPayAmt.ToString("0.00");
                    this.lbTitle.Text = "储值卡取消支付";
                    if (this.txtVipNo.Text.Length != 0)
                    {
                        this.txtVipNo.Enabled = false;
                    }
                    this.txtxAmt.Enabled = false;
                    this.txtPhone.Enabled = false;
                    this.btnGetIC.Enabled = false;
                    this.btnScanCode.Enabled = false;
                    return;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            LogWriter.WriteLog("btnCancel退出", false);
            base.Close();
        }

        private void btnFaceRec_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the same path as pressing F8, so the button and the key share one IC-read routine.
        /// </summary>
        private void btnGetIC_Click(object sender, EventArgs e)
        {
            this.FrmPOSVIPSavPay_KeyDown(null, new KeyEventArgs(Keys.F8));
        }

        /// <summary>
        /// Validates the amount and the card, then posts the payment or refund: gift rows first,
        /// then the main balance. It builds rtnSAV, writes the new balance back to an IC card and
        /// closes with OK. Any return before the end leaves the dialog open for another try.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (!this.btnOK.Enabled)
                    {
                        return;
                    }
                    // The button doubles as a re-entry guard while a post is in progress. The
                    // outer finally sets it back to enabled on every exit.
                    this.btnOK.Enabled = false;
                    string vipNo = this.txtVipNo.Text.Trim();
                    decimal payAmt = new decimal(0);
                    decimal redualAmt = new decimal(0);
                    // The placeholder text set in pay mode means the full cap. Any other text must
                    // parse as a decimal.
                    if (this.txtxAmt.Text.Trim().Equals("默认付全款"))
                    {
                        payAmt = this._maxPayAmt;
                    }
                    else if (!decimal.TryParse(this.txtxAmt.Text.Trim(), out payAmt))
                    {
                        this.txtxAmt.SelectAll();
                        this.txtxAmt.Focus();
                        MsgBox.Show("付款金额输入错误！");
                        return;
                    }
                    // A zero cash amount is accepted only when the gift grid has rows, since the
                    // whole amount may then come from gift balances.
                    if ((payAmt == new decimal(0)) && (this.dgvGivList.RowCount <= 0))
                    {
                        this.txtxAmt.SelectAll();
                        this.txtxAmt.Focus();
                        MsgBox.Show("请输入付款金额！");
                        return;
                    }
                    if (payAmt > this._maxPayAmt)
                    {
                        this.txtxAmt.SelectAll();
                        this.txtxAmt.Focus();
                        MsgBox.Show("付款金额不允许大于[" + this._maxPayAmt.ToString("0.00") + "]，请重新输入！");
                        return;
                    }
                    // The local check applies only when the looked-up card has a password. Yun
                    // mode checks the password again further down.
                    if (!string.IsNullOrEmpty(this.vipPwd))
                    {
                        if ((this.vipPwd.Length > 0) && (this.txtPwd.Text.Trim().Length <= 0))
                        {
                            this.txtPwd.Focus();
                            MsgBox.Show("此储值卡有支付密码，请输入支付密码！");
                            return;
                        }
                        if (this.vipPwd != this.txtPwd.Text.Trim())
                        {
                            this.txtPwd.Focus();
                            this.txtPwd.SelectAll();
                            MsgBox.Show("密码输入错误，请输入正确的支付密码！");
                            return;
                        }
                    }
                    try
                    {
                        // With an IC reader and an empty card box, the card is read at confirm
                        // time. It is then validated and the balance is taken from the card itself
                        // rather than from the lookup.
                        if ((this._spCont.Gparam.VipCardType == "1") && this._spCont.Gparam.ICInitBool && string.IsNullOrEmpty(this.txtVipNo.Text))
                        {
                            try
                            {
                                vipNo = GFunc.GetCardID();
                            }
                            catch (Exception readException)
                            {
                                LogWriter.WriteErrLog(readException);
                                MsgBox.Show(readException.Message);
                                return;
                            }
                            if (string.IsNullOrEmpty(vipNo) || (vipNo == "-1"))
                            {
                                MsgBox.Show("未读取到卡号，请重试！");
                                return;
                            }
                            // In refund mode a card is compared with the original card number, so
                            // a different card inserted at the reader cannot receive the refund.
                            if ((this._savPayState == SavPayState.BackAmt) && (this._savVipNoRet != "") && (vipNo != this._savVipNoRet))
                            {
                                MsgBox.Show("未插卡或者卡号不一致，请检查!");
                                return;
                            }
                            this.txtVipNo.Text = vipNo;
                            this.txtVipNo_Validated(null, null);
                            vipNo = this.txtVipNo.Text;
                            this._remainAmt = GFunc.GetCardAmt();
                        }
                        if (string.IsNullOrEmpty(vipNo))
                        {
                            this.txtVipNo.SelectAll();
                            this.txtVipNo.Focus();
                            MsgBox.Show("请先输入卡号！");
                            return;
                        }
                        // Yun mode checks the password remotely, even when it is empty. The remote
                        // call reports its own failure, so here the code only refocuses the box.
                        if (this._spCont.Gparam.Yun_YesOrNo == "1")
                        {
                            string pwd = this.txtPwd.Text.Trim();
                            if (string.IsNullOrEmpty(pwd))
                            {
                                pwd = "";
                            }
                            if (!this.yun.CheckVipPWD(vipNo, pwd))
                            {
                                this.txtPwd.Focus();
                                this.txtPwd.SelectAll();
                                return;
                            }
                        }
                        // Pay mode needs a positive balance that covers the cash amount. For
                        // example, a balance of 50.00 rejects a payment of 60.00.
                        if ((this._savPayState == SavPayState.PayAmt) && (payAmt > new decimal(0)))
                        {
                            if ((payAmt > this.RemainAmt) || (this.RemainAmt <= new decimal(0)))
                            {
                                MsgBox.Show("当前卡余额为[" + this.RemainAmt.ToString("0.00") + "]不足，不可支付！");
                                return;
                            }
                        }
                        // Balances above 9,999,999 are refused outright in every mode.
                        if (this.RemainAmt > new decimal(9999999))
                        {
                            MsgBox.Show("卡余额过大，超过限制，不可支付！");
                            return;
                        }
                        if (!this.CheckDataGivList())
                        {
                            return;
                        }
                        // pos_sav_min is a reserve that must stay on the card after paying, and an
                        // empty value means none. With a balance of 150 and a reserve of 50,
                        // paying 100 passes (150-100 is not below 50), while paying 120 is
                        // refused.
                        string minAmtStr = GFunc.GetSysValue(GFunc.SysType, "pos_sav_min");
                        if (string.IsNullOrEmpty(minAmtStr))
                        {
                            minAmtStr = "0";
                        }
                        decimal minAmt = decimal.Parse(minAmtStr);
                        if ((minAmt > new decimal(0)) && (this._savPayState == SavPayState.PayAmt))
                        {
                            if ((this.RemainAmt - payAmt) < minAmt)
                            {
                                MsgBox.Show("当前充值卡内余额不足，余额[" + this.RemainAmt.ToString("0.00") + "]，充值卡保底金额是[" + minAmt.ToString("0.00") + "]，请重新输入！");
                                return;
                            }
                            if (payAmt > (this.RemainAmt - minAmt))
                            {
                                payAmt = this.RemainAmt - minAmt;
                            }
                            if (payAmt <= new decimal(0))
                            {
                                MsgBox.Show("此卡支付后超过留底余额[" + minAmt.ToString("0.00") + "]，最大可支付金额[" + Math.Abs(payAmt).ToString("0.00") + "]！");
                                return;
                            }
                        }
                        // Daily and monthly limits apply only to pays. Each setting counts only
                        // when it is longer than two characters and starts with "1". The limit is
                        // parsed from the third character onward, so the second character is
                        // skipped.
                        if (this._savPayState == SavPayState.PayAmt)
                        {
                            decimal usedAmt = new decimal(0);
                            string limitStr = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_peramount"));
                            if (string.IsNullOrEmpty(limitStr))
                            {
                                limitStr = "";
                            }
                            if ((limitStr.Length > 2) && limitStr.Substring(0, 1).Equals("1"))
                            {
                                decimal dayLimit = decimal.Parse(limitStr.Substring(2));
                                // Yun mode never queries today's usage, so usedAmt stays 0 and
                                // only the current amount is tested against the limit.
                                if ((dayLimit > new decimal(0)) && (this._spCont.Gparam.Yun_YesOrNo != "1"))
                                {
                                    usedAmt = this._gPosVipPayBll.SavCardTodayPayAmt(this._spCont.Gparam.BranchNo, vipNo);
                                }
                                // For example, a daily limit of 500 with 420 already spent today
                                // rejects a payment of 100, because 500 < 520.
                                if (dayLimit < (usedAmt + payAmt))
                                {
                                    string dayMsg = string.Format("当前充值卡每日消费限额{0}元,现付金额{1}元,今日已消费{2}元!超过支付限额,不能支付！", dayLimit.ToString("0.00"), payAmt.ToString("0.00"), usedAmt.ToString("0.00"));
                                    LogWriter.WriteLog(dayMsg, false);
                                    this.txtxAmt.SelectAll();
                                    this.txtxAmt.Focus();
                                    MsgBox.Show(dayMsg);
                                    return;
                                }
                            }
                            limitStr = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_month_amt"));
                            if (string.IsNullOrEmpty(limitStr))
                            {
                                limitStr = "";
                            }
                            // Same rule as the daily limit, with usedAmt reset first so the
                            // monthly test does not carry over today's total.
                            if ((limitStr.Length > 2) && limitStr.Substring(0, 1).Equals("1"))
                            {
                                usedAmt = new decimal(0);
                                decimal monthLimit = decimal.Parse(limitStr.Substring(2));
                                if ((monthLimit > new decimal(0)) && (this._spCont.Gparam.Yun_YesOrNo != "1"))
                                {
                                    usedAmt = this._gPosVipPayBll.SavCardMonthPayAmt(this._spCont.Gparam.BranchNo, vipNo);
                                }
                                if (monthLimit < (usedAmt + payAmt))
                                {
                                    string monthMsg = string.Format("当前充值卡每月消费限额{0}元,本月已消费{1}元,现付金额{2}元!超过支付限额,不能支付!", monthLimit.ToString("0.00"), usedAmt.ToString("0.00"), payAmt.ToString("0.00"));
                                    LogWriter.WriteLog(monthMsg, false);
                                    this.txtxAmt.SelectAll();
                                    this.txtxAmt.Focus();
                                    MsgBox.Show(monthMsg);
                                    return;
                                }
                            }
                        }
                        switch (this._savPayState)
                        {
                            case SavPayState.PayAmt:
                                // Selected gift rows are posted first, and any failure stops
                                // before the balance is charged. The local sale amount is passed
                                // along with the posting.
                                if (!this.SaveGivPayList(vipNo, this._branchNo, this._flowNo, null, this._operId, this._saleAmt))
                                {
                                    return;
                                }
                                // Nothing was posted from gifts and no cash is due, so the dialog
                                // stays open without recording anything.
                                if ((this.rtnSAV.Count <= 0) && (payAmt <= new decimal(0)))
                                {
                                    return;
                                }
                                if (payAmt != new decimal(0))
                                {
                                    decimal yunRedualAmt = new decimal(0);
                                    decimal backSavAmt = new decimal(0);
                                    bool yunPayOk = true;
                                    // Yun mode charges the remote account first. If that fails,
                                    // rtnSAV is cleared and the gift deductions just posted on
                                    // this flow number are reversed through SaveGivPayBack, with
                                    // the current flow as the return flow.
                                    if (this._spCont.Gparam.Yun_YesOrNo == "1")
                                    {
                                        yunRedualAmt = this.yun.SavVipPOSPay(vipNo, this._branchNo, this._flowNo, this._saleAmt, payAmt, this._operId, null, ref yunPayOk);
                                        if (!yunPayOk)
                                        {
                                            this.rtnSAV.Clear();
                                            this.SaveGivPayBack(vipNo, this._branchNo, this._flowNo, this._flowNo, this._operId, payAmt, ref backSavAmt);
                                            return;
                                        }
                                    }
                                    // The local pay record is written in both modes. In yun mode
                                    // its returned balance is replaced by the remote one.
                                    redualAmt = this._gPosVipPayBll.POSVipSalePay(vipNo, this._branchNo, this._flowNo, this._saleAmt, payAmt, this._operId, "");
                                    if (this._spCont.Gparam.Yun_YesOrNo == "1")
                                    {
                                        redualAmt = yunRedualAmt;
                                    }
                                }
                                break;

                            // Refund and cancel first reverse the gift rows of the original flow.
                            // The SAV amount found in the original records then replaces the
                            // displayed amount, so the balance refund equals what was charged
                            // before.
                            case SavPayState.PayCancel:
                            case SavPayState.BackAmt:
                                decimal savAmt = new decimal(0);
                                if (!this.SaveGivPayBack(vipNo, this._branchNo, this._flowNo, this._savRetFlowNo, this._operId, payAmt, ref savAmt))
                                {
                                    return;
                                }
                                payAmt = savAmt;
                                if (payAmt != new decimal(0))
                                {
                                    string errMsg = "";
                                    // Yun mode records the refund as a recharge flow tied to the
                                    // original flow number and then re-reads the remote balance.
                                    // Local mode posts a back-pay and re-reads the local balance.
                                    if (this._spCont.Gparam.Yun_YesOrNo == "1")
                                    {
                                        t_zt_vip_recharge_flow rechargeFlow = new t_zt_vip_recharge_flow();
                                        rechargeFlow.add_amt = payAmt;
                                        rechargeFlow.vip_no = vipNo;
                                        rechargeFlow.flow_no = this._flowNo;
                                        rechargeFlow.branch_no = this._branchNo;
                                        if (!this.yun.SaveVipSavingRet(rechargeFlow, this._savRetFlowNo))
                                        {
                                            return;
                                        }
                                        redualAmt = this.yun.GetVipSavRedualAmt(vipNo);
                                    }
                                    else
                                    {
                                        if (!this._gPosVipPayBll.POSVipSaleBackPay(vipNo, this._branchNo, this._flowNo, this._savRetFlowNo, this._saleAmt, payAmt, this._operId, ref errMsg))
                                        {
                                            if (errMsg.Length > 0)
                                            {
                                                MsgBox.Show(errMsg);
                                            }
                                            return;
                                        }
                                        redualAmt = this._gInfoBll.GetVipNoRedualAmt(vipNo);
                                    }
                                }
                                break;
                        }
                        // When no cash moved, the balance is still re-read so the returned entry
                        // and the IC card show the current value.
                        if (payAmt <= new decimal(0))
                        {
                            if (this._spCont.Gparam.Yun_YesOrNo == "1")
                            {
                                redualAmt = this.yun.GetVipSavRedualAmt(vipNo);
                            }
                            else
                            {
                                redualAmt = this._gInfoBll.GetVipNoRedualAmt(vipNo);
                            }
                        }
                        // An unchanged balance after a non-zero post is treated as a repeated
                        // payment. The dialog then stays open and no SAV entry is added.
                        if ((redualAmt == this._remainAmt) && (payAmt != new decimal(0)))
                        {
                            MsgBox.Show("储值卡已支付！不可重复支付！");
                            return;
                        }
                        // Adds the main-balance entry with payWay "SAV". The memo distinguishes a
                        // pay from a refund or cancel.
                        if (payAmt != new decimal(0))
                        {
                            POSVipSalePayRtn item = new POSVipSalePayRtn();
                            item.vipNo = vipNo;
                            item.payWay = "SAV";
                            item.savPayAmt = payAmt;
                            item.redualAmt = redualAmt;
                            if (this._savPayState == SavPayState.PayAmt)
                            {
                                item.memo = "储值卡余额付款";
                            }
                            else
                            {
                                item.memo = "储值卡余额退款";
                            }
                            if (this.rtnList == null)
                            {
                                this.rtnList = new POSVipSalePayRtnList();
                            }
                            this.rtnSAV.Add(item);
                        }
                        if (this.rtnList != null)
                        {
                            this.rtnList.data = this.rtnSAV;
                        }
                        this.vipPwd = "";
                        // Writes the new balance to the IC card. A reader error is only reported,
                        // because the payment is already posted at this point.
                        if ((this._spCont.Gparam.VipCardType == "1") && this._spCont.Gparam.ICInitBool)
                        {
                            try
                            {
                                GFunc.SetCardAmt(vipNo, redualAmt);
                            }
                            catch (Exception cardException)
                            {
                                LogWriter.WriteErrLog(cardException);
                                MsgBox.Show("读卡器：" + cardException.Message);
                            }
                        }
                        // DialogResult must be set before Close, since the caller reads it to know
                        // that rtnList is final.
                        base.DialogResult = DialogResult.OK;
                        base.Close();
                        base.Dispose();
                    }
                    catch (Exception payException)
                    {
                        LogWriter.WriteErrLog(payException);
                        MsgBox.Show("储值卡扣款异常！" + payException.Message);
                    }
                }
                catch (Exception exception)
                {
                    LogWriter.WriteErrLog(exception);
                    MsgBox.Show("储值卡扣款时出现异常！" + exception.Message);
                }
            }
            finally
            {
                this.btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// Opens a modal scan form. A non-empty code is validated as the card number, and a
        /// simulated Enter then follows the card-box branch of the key handler. Errors are logged
        /// and rethrown to the caller.
        /// </summary>
        private void btnScanCode_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmScanCode scanCode = new FrmScanCode())
                {
                    scanCode.ShowDialog();
                    if (!string.IsNullOrEmpty(scanCode.StrCodeNo))
                    {
                        this.txtVipNo.Focus();
                        this.txtVipNo.Text = scanCode.StrCodeNo;
                        this.txtVipNo_Validated(null, null);
                        this.FrmPOSVIPSavPay_KeyDown(null, new KeyEventArgs(Keys.Return));
                    }
                }
            }
            catch (Exception exception)
            {
                LogWriter.WriteErrLog(exception);
                throw;
            }
        }

        /// <summary>
        /// Checks that the selected gift rows do not exceed what the bill's matching lines allow.
        /// Selected pay_amt is summed and check_cls strings are joined per limit type (C, P, I).
        /// Each total is then compared with SaleListClsPayAmt for the same type.
        /// </summary>
        private bool CheckDataGivList()
        {
            string str = "";
            string str2 = "";
            string str3 = "";
            decimal num = 0M;
            decimal num2 = 0M;
            decimal num3 = 0M;
            foreach (DataGridViewRow row in (IEnumerable) this.dgvGivList.Rows)
            {
                // Rows with an empty limit_type are not tested here. Their amounts count toward
                // none of the three totals.
                if (row.Cells["is_sel"].Value.ToString().Trim() == "1")
                {
                    string str4 = SISString.TryStr(row.Cells["limit_type"].Value);
                    if (!string.IsNullOrEmpty(str4))
                    {
                        string str5 = SISString.TryStr(row.Cells["check_cls"].Value);
                        decimal num4 = SISString.TryDec(row.Cells["pay_amt"].Value);
                        if (str4 == "C")
                        {
                            str = str + str5;
                            num += num4;
                        }
                        if (str4 == "P")
                        {
                            str2 = str2 + str5;
                            num2 += num4;
                        }
                        if (str4 == "I")
                        {
                            str3 = str3 + str5;
                            num3 += num4;
                        }
                    }
                }
            }
            // With no limited row selected there is nothing to compare, so the check passes.
            if ((num == new decimal(0)) && (num2 == new decimal(0)) && (num3 == new decimal(0)))
            {
                return true;
            }
            decimal num5 = new decimal(0);
            decimal num6 = new decimal(0);
            decimal num7 = new decimal(0);
            if (str.Length > 0)
            {
                num5 = this.SaleListClsPayAmt("C", str, new decimal(0));
            }
            if (str2.Length > 0)
            {
                num6 = this.SaleListClsPayAmt("P", str2, new decimal(0));
            }
            if (str3.Length > 0)
            {
                num7 = this.SaleListClsPayAmt("I", str3, new decimal(0));
            }
            if (((num <= num5) && (num2 <= num6)) && (num3 <= num7))
            {
                return true;
            }
            string str6 = string.Empty;
            // The detailed per-type figures go to the log, and the operator sees only the combined
            // limit.
            str6 = (("限定类别本单最大支付金额[" + num5.ToString("0.00") + "]，选择使用金额[" + num.ToString("0.00") + "]\r\n") + "限定品牌本单最大支付金额[" + num6.ToString("0.00") + "]，选择使用金额[" + num2.ToString("0.00") + "]\r\n") + "限定商品本单最大支付金额[" + num7.ToString("0.00") + "]，选择使用金额[" + num3.ToString("0.00") + "]\r\n";
            LogWriter.WriteLog(str6, false);
            MsgBox.Show("当前选择的赠送列表支付金额大于本单限定（类别、品牌或商品）支付金额[" + (num5 + num6 + num7).ToString("0.00") + "]，请重新选择！");
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A click in column index 1 toggles the current row through the Space branch of the key
        /// handler.
        /// </summary>
        private void dgvGivList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                this.FrmPOSVIPSavPay_KeyDown(sender, new KeyEventArgs(Keys.Space));
            }
        }

        /// <summary>
        /// Enter in the grid moves focus to the amount box first, so the forwarded key takes the
        /// amount-box branch and submits once a card number is present.
        /// </summary>
        private void dgvGivList_OnEnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.txtxAmt.Focus();
                this.FrmPOSVIPSavPay_KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Column definitions for the gift grid. num1, num2, giv_amt and flow_id are hidden after
        /// binding, though InitGivAmtDgv still reads them for the pay_amt calculation.
        /// </summary>
        protected List<object> GetColumns()
        {
            return new List<object>
            {
                new DataColumnParm("is_sel", "选择", 40, ColumnControl.CheckBox, GPubClass.GetComboTableData("t_zt_vip_plain", "is_sel")),
                new DataColumnParm("flow_id", "编号", 60, AlignmentMethod.Right, GlobalFormatType.Quantity, true),
                new DataColumnParm("pay_amt", "可用金额", 80, AlignmentMethod.Right, GlobalFormatType.Money, true),
                new DataColumnParm("gift_amt", "剩余金额", 80, AlignmentMethod.Right, GlobalFormatType.Money, true),
                new DataColumnParm("limit_type", "设定范围", 80, ColumnControl.CombBox, GPubClass.GetComboTableData("t_zt_vip_plain", "limit_type")),
                new DataColumnParm("check_cls", "范围", 150, AlignmentMethod.Left, true),
                new DataColumnParm("begin_date", "有效期开始", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar },
                new DataColumnParm("end_date", "有效期结束", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar },
                new DataColumnParm("pay_rate", "支付比率", 80, AlignmentMethod.Right, GlobalFormatType.Money, true),
                new DataColumnParm("describe", "描述", 150, AlignmentMethod.Left, true),
                new DataColumnParm("add_flowno", "充值小票号", 180, AlignmentMethod.Left, true),
                new DataColumnParm("plan_no", "方案编号", 180, AlignmentMethod.Left, true),
                new DataColumnParm("num1", "比率类型", 180, AlignmentMethod.Right, GlobalFormatType.Money, true),
                new DataColumnParm("num2", "消费满X元", 180, AlignmentMethod.Right, GlobalFormatType.Money, true),
                new DataColumnParm("giv_amt", "充值金额", 180, AlignmentMethod.Right, GlobalFormatType.Money, true)
            };
        }

        /// <summary>
        /// Form-wide key dispatcher. Escape closes; Enter moves between card, phone, password and
        /// amount boxes or submits; F3 focuses the amount; F8 reads the IC card; F4 focuses the
        /// grid; F9 starts face recognition; F2 scans; Space toggles a gift row.
        /// </summary>
        private void FrmPOSVIPSavPay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.btnEsc_Click(sender, e);
            }
            if (e.KeyCode == Keys.Return)
            {
                // In the amount box, Enter submits only once a card number exists. Otherwise focus
                // goes back to the card box, or to the password box when the card box is locked.
                if (this.txtxAmt.Focused)
                {
                    if (this.txtxAmt.Text.Trim() == "")
                    {
                        return;
                    }
                    if (this.txtVipNo.Text.Trim() == "")
                    {
                        if (this.txtVipNo.Enabled)
                        {
                            this.txtVipNo.SelectAll();
                            this.txtVipNo.Focus();
                            return;
                        }
                        this.txtPwd.SelectAll();
                        this.txtPwd.Focus();
                        return;
                    }
                    this.btnOK_Click(this.btnOK, null);
                    return;
                }
                // In the card box, a number moves focus on to phone or password, or validates at
                // once when both are locked. An empty box validates straight away, which shows the
                // not-found message.
                if (this.txtVipNo.Focused)
                {
                    if (this.txtVipNo.Text.Trim() != "")
                    {
                        if (this.txtPhone.Enabled)
                        {
                            this.txtPhone.SelectAll();
                            this.txtPhone.Focus();
                        }
                        else if (this.txtPwd.Enabled)
                        {
                            this.txtPwd.SelectAll();
                            this.txtPwd.Focus();
                        }
                        else
                        {
                            this.txtVipNo_Validated(null, null);
                        }
                    }
                    else
                    {
                        this.txtVipNo_Validated(null, null);
                    }
                    // Refund and cancel submit as soon as a card has been accepted, because their
                    // amount is fixed by the caller.
                    if ((this.lbVipNo.Text.Trim() != "") && ((this._savPayState == SavPayState.BackAmt) || (this._savPayState == SavPayState.PayCancel)))
                    {
                        this.btnOK_Click(this.btnOK, null);
                        return;
                    }
                }
                else if (this.txtPhone.Focused)
                {
                    // In the phone box with a card number already present, Enter moves on to the
                    // password. Otherwise the phone number (or the card number as a fallback) is
                    // looked up.
                    if (this.txtVipNo.Text.Trim() != "")
                    {
                        if (this.txtPwd.Enabled)
                        {
                            this.txtPwd.SelectAll();
                            this.txtPwd.Focus();
                        }
                        else
                        {
                            this.txtPhone_Validated(null, null);
                        }
                    }
                    else
                    {
                        this.txtPhone_Validated(null, null);
                    }
                }
                else
                {
                    this.btnOK_Click(this.btnOK, null);
                }
                return;
            }
            if (e.KeyCode == Keys.F3)
            {
                this.txtxAmt.SelectAll();
                this.txtxAmt.Focus();
                return;
            }
            if (e.KeyCode == Keys.F8)
            {
                // Reading by F8 applies only to IC-type cards and is skipped in cancel mode.
                if ((this._spCont.Gparam.VipSavCardType != "1") || (this._savPayState == SavPayState.PayCancel))
                {
                    return;
                }
                // btnGetIC is disabled while a read is in progress, so a second F8 during a slow
                // read is refused instead of starting another read.
                if (!this.btnGetIC.Enabled)
                {
                    MsgBox.Show("操作未完成，请等待...");
                    return;
                }
                string gCardID = "";
                gCardID = this.txtVipNo.Text.Trim();
                if ((this._spCont.Gparam.VipSavCardType == "1") && this._spCont.Gparam.ICInitBool)
                {
                    try
                    {
                        this.btnGetIC.Enabled = false;
                        // A MsgCheck result of "-1" is treated like a failed read and leads to the
                        // "enter card number" message below.
                        if (GFunc.MsgCheck() != "-1")
                        {
                            gCardID = GFunc.GetCardID();
                        }
                        else
                        {
                            gCardID = "-1";
                        }
                    }
                    catch (Exception exception)
                    {
                        LogWriter.WriteErrLog(exception);
                        MsgBox.Show(exception.Message);
                        return;
                    }
                    finally
                    {
                        this.btnGetIC.Enabled = true;
                    }
                    if (string.IsNullOrEmpty(gCardID) || (gCardID == "-1"))
                    {
                        LogWriter.WriteLog("卡号为空！", false);
                        MsgBox.Show("请输入卡号！");
                        return;
                    }
                    if ((this._savPayState == SavPayState.BackAmt) || (this._savPayState == SavPayState.PayCancel))
                    {
                        if ((this._savVipNoRet != "") && (gCardID != this._savVipNoRet))
                        {
                            MsgBox.Show("未插卡或者卡号不一致，请检查!");
                            return;
                        }
                    }
                    this.txtVipNo.Text = gCardID;
                    this.txtVipNo_Validated(null, null);
                    // Validation blanks the box when it rejects the card. A card that passes is
                    // submitted at once, except in refund mode when no original card number was
                    // given.
                    if (this.txtVipNo.Text.Trim().Length > 0)
                    {
                        gCardID = this.txtVipNo.Text;
                        if ((!string.IsNullOrEmpty(gCardID) && (this._savPayState == SavPayState.BackAmt)) && (this._savVipNoRet != ""))
                        {
                            this.btnOK_Click(this.btnOK, null);
                        }
                        if (!string.IsNullOrEmpty(gCardID) && (this._savPayState == SavPayState.PayCancel))
                        {
                            this.btnOK_Click(this.btnOK, null);
                        }
                        if (this._savPayState == SavPayState.PayAmt)
                        {
                            this.btnOK_Click(this.btnOK, null);
                        }
                    }
                }
                return;
            }
            if (e.KeyCode == Keys.F4)
            {
                this.dgvGivList.Focus();
                return;
            }
            if (e.KeyCode == Keys.F9)
            {
                if (this.btnFaceRec.Visible && this.btnFaceRec.Enabled)
                {
                    this.btnFaceRec_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                if (this.btnScanCode.Enabled)
                {
                    this.btnScanCode_Click(null, null);
                }
            }
            else if ((e.KeyCode == Keys.Space) && (this.dgvGivList.RowCount > 0))
            {
                this.dgvGivList.Focus();
                decimal num3 = 0M;
                if (SISString.TryDec(this.dgvGivList.CurrentRow.Cells["pay_amt"].Value) == new decimal(0))
                {
                    this.dgvGivList.CurrentRow.Cells["is_sel"].Value = "0";
                }
                else if (this.dgvGivList.CurrentRow.Cells["is_sel"].Value.ToString().Trim() == "1")
                {
                    this.dgvGivList.CurrentRow.Cells["is_sel"].Value = "0";
                }
                else
                {
                    this.dgvGivList.CurrentRow.Cells["is_sel"].Value = "1";
                }
                this.dgvGivList.EndEdit();
                foreach (DataGridViewRow row2 in (IEnumerable) this.dgvGivList.Rows)
                {
                    if (row2.Cells["is_sel"].Value.ToString().Trim() == "1")
                    {
                        num3 += SISString.TryDec(row2.Cells["pay_amt"].Value);
                    }
                }
                // For example, with a cap of 100 and 30 selected, the amount box becomes 70.00. A
                // balance of 200 previews 130.00 after paying, or 270.00 in refund modes.
                // Selections covering the cap set cash to 0.00.
                if (num3 >= this._maxPayAmt)
                {
                    this.txtxAmt.Text = "0.00";
                    this.lbPayReAmt.Text = this.lbRemain.Text;
                }
                else
                {
                    this.txtxAmt.Text = SISString.TryStr((this._maxPayAmt - num3).ToString("0.00"));
                    if (SISString.TryDec(this.lbRemain.Text) == new decimal(0))
                    {
                        this.lbPayReAmt.Text = "0.00";
                    }
                    else if (this._savPayState == SavPayState.PayAmt)
                    {
                        this.lbPayReAmt.Text = (SISString.TryDec(this.lbRemain.Text) - SISString.TryDec(this.txtxAmt.Text)).ToString("0.00");
                    }
                    else
                    {
                        this.lbPayReAmt.Text = (SISString.TryDec(this.lbRemain.Text) + SISString.TryDec(this.txtxAmt.Text)).ToString("0.00");
                    }
                }
                this.lbGivAmt.Text = num3.ToString("0.00");
            }
        }

        /// <summary>
        /// Checks the database connection and that stored-value payment is enabled (pos_vip_sav =
        /// "1"), closing otherwise. It then sets the idle timer, the phone input and the locked
        /// fields, and finally builds the gift grid.
        /// </summary>
        private void FrmPOSVIPSavPay_Load(object sender, EventArgs e)
        {
            if (!base.DesignMode && !DBHelper.SetSqlConn())
            {
                base.Close();
                base.Dispose();
            }
            this.InitBorder();
            LogWriter.WriteLog("进入储值消费界面....", false);
            this.vipSavSale = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "pos_vip_sav")) == "1";
            if (!this.vipSavSale)
            {
                LogWriter.WriteLog("储值消费功能未启用，直接关闭！", false);
                MsgBox.Show("请先在后台[中台会员--中台储值业务设置]中开启储值消费功能，请重试！");
                this.btnCancel_Click(null, null);
            }
            if (this.txtVipNo.Enabled)
            {
                this.txtVipNo.Focus();
            }
            else
            {
                this.txtPwd.Focus();
            }
            // saveCardClearTime is read in seconds, with a default of 600 when missing or not
            // positive. For example, 30 gives a 30000 ms timer interval.
            if (this._spCont.Gparam.VipSavNOInput)
            {
                string iniString = GFunc.SIIniFile.GetLocalSysParam("pos", "saveCardClearTime", "600", this._spCont.Gparam.IniFilePath);
                int num = SISString.TryInt(iniString, 600);
                if (num <= 0)
                {
                    num = 600;
                }
                this.timer1.Interval = num * 1000;
                this.timer1.Enabled = true;
            }
            // Phone lookup is offered only when cardpay_by_phone is "1". Refund and cancel then
            // lock phone, card and amount regardless.
            if (GFunc.GetSysValue(GFunc.SysType, "cardpay_by_phone") == "1")
            {
                this.txtPhone.Enabled = true;
            }
            else
            {
                this.txtPhone.Enabled = false;
            }
            if ((this._savPayState == SavPayState.BackAmt) || (this._savPayState == SavPayState.PayCancel))
            {
                this.txtPhone.Enabled = false;
                this.txtVipNo.Enabled = false;
                this.txtxAmt.Enabled = false;
            }
            this.InitGivAmtDgv();
        }

        /// <summary>
        /// Runs after Load and puts focus on the card box.
        /// </summary>
        private void FrmPOSVIPSavPay_Shown(object sender, EventArgs e)
        {
            this.txtVipNo.Focus();
        }

        /// <summary>
        /// Builds the gift grid for the current card. Each row's pay_amt is capped by the bill and
        /// the row's own limits, rows already paid back are preselected, and rows that do not apply
        /// to the mode are dropped. It runs from Load and again after every accepted card.
        /// </summary>
        private void InitGivAmtDgv()
        {
            this.dgvGivList.ListColumn = this.GetColumns();
            this.dgvGivList.SetDataGridViewColumns();
            string vipNo = this.txtVipNo.Text.Trim();
            if (string.IsNullOrEmpty(vipNo))
            {
                vipNo = "";
            }
            string branchNo = this._spCont.Gparam.BranchNo;
            // An empty card number still queries the source. A null result leaves the grid
            // unbound, so RowCount is zero.
            DataTable vipGivOrZXAmt = this._gPosVipPayBll.GetVipGivOrZXAmt(vipNo, branchNo, this._saleAmt);
            if (vipGivOrZXAmt != null)
            {
                this.dgvGivList.DtSource = vipGivOrZXAmt;
                this.dgvGivList.DataBind();
            }
            else
            {
                this.dgvGivList.DtSource = vipGivOrZXAmt;
            }
            this.dgvGivList.Columns["num1"].Visible = false;
            this.dgvGivList.Columns["num2"].Visible = false;
            this.dgvGivList.Columns["giv_amt"].Visible = false;
            this.dgvGivList.FooterVisible = false;
            this.dgvGivList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            bool flag = false;
            if (this.dgvGivList.RowCount > 0)
            {
                foreach (DataGridViewRow row in (IEnumerable) this.dgvGivList.Rows)
                {
                    decimal num2 = new decimal(0);
                    string str2 = row.Cells["check_cls"].Value.ToString().Trim();
                    decimal num3 = SISString.TryDec(row.Cells["pay_rate"].Value) / 100M;
                    decimal num4 = SISString.TryDec(row.Cells["gift_amt"].Value);
                    decimal num5 = SISString.TryDec(row.Cells["num1"].Value);
                    decimal num6 = SISString.TryDec(row.Cells["giv_amt"].Value);
                    string str3 = row.Cells["limit_type"].Value.ToString().Trim().ToUpper();
                    switch (str3)
                    {
                        case "C":
                            num2 = this.SaleListClsPayAmt("C", str2, num3);
                            break;

                        case "P":
                            num2 = this.SaleListClsPayAmt("P", str2, num3);
                            break;

                        case "I":
                            num2 = this.SaleListClsPayAmt("I", str2, num3);
                            break;

                        default:
                            num2 = this.SaleListClsPayAmt("D", str2, num3);
                            break;
                    }
                    if (num2 != new decimal(0))
                    {
                        // When num1 is 1, pay_amt = min(gift_amt, eligible*rate, cap). For
                        // example, eligible 80, rate 0.5, gift 60 and cap 100 give 40.
                        if (num5 == new decimal(1))
                        {
                            if (num4 <= (num2 * num3))
                            {
                                if (num4 > this._maxPayAmt)
                                {
                                    row.Cells["pay_amt"].Value = this._maxPayAmt;
                                }
                                else
                                {
                                    row.Cells["pay_amt"].Value = num4;
                                }
                            }
                            else if ((num2 * num3) > this._maxPayAmt)
                            {
                                row.Cells["pay_amt"].Value = this._maxPayAmt;
                            }
                            else
                            {
                                row.Cells["pay_amt"].Value = num2 * num3;
                            }
                        }
                        else if (num2 >= this._maxPayAmt)
                        {
                            if ((this._maxPayAmt <= (num6 * num3)) && (this._maxPayAmt <= num4))
                            {
                                row.Cells["pay_amt"].Value = this._maxPayAmt;
                            }
                            else if ((num6 * num3) <= num4)
                            {
                                row.Cells["pay_amt"].Value = num6 * num3;
                            }
                            else
                            {
                                row.Cells["pay_amt"].Value = num4;
                            }
                        }
                        else if ((num2 <= (num6 * num3)) && (num2 <= num4))
                        {
                            row.Cells["pay_amt"].Value = num2;
                        }
                        else if ((num6 * num3) <= num4)
                        {
                            row.Cells["pay_amt"].Value = num6 * num3;
                        }
                        else
                        {
                            row.Cells["pay_amt"].Value = num4;
                        }
                    }
                    else
                    {
                        // No matching sale lines means the row cannot be used on this bill, and
                        // the zero removes it in pay mode below.
                        row.Cells["pay_amt"].Value = new decimal(0);
                    }
                }
                // Sorting by pay_amt descending puts the largest usable amounts first.
                // SaveGivPayList consumes selected rows in this order when the cap runs short.
                this.dgvGivList.Sort(this.dgvGivList.Columns["pay_amt"], ListSortDirection.Descending);
                this.dgvGivList.EndEdit();
                // Gift amounts already paid on the original flow are looked up. Each non-SAV
                // record marks its grid row as selected and restores the amount paid, so refunds
                // show what will be returned.
                DataTable posVipGivSalePayBack = this._gPosVipPayBll.GetPOSVipGivSalePayBack(vipNo, branchNo, this._savRetFlowNo);
                if (posVipGivSalePayBack != null)
                {
                    foreach (DataRow row2 in posVipGivSalePayBack.Rows)
                    {
                        decimal num7 = SISString.TryDec(row2["add_amt"]);
                        string str8 = SISString.TryStr(row2["pay_way"]);
                        if (!(str8 == "SAV"))
                        {
                            string str9 = "";
                            decimal num8 = new decimal(0);
                            string str10 = SISString.TryStr(row2["other1"]);
                            if (!string.IsNullOrEmpty(str10))
                            {
                                // other1 is split on '+' with empty parts dropped. Part 0 is taken
                                // as add_flowno and part 2 as flow_id, the same order as the key
                                // built in the loop below.
                                string[] source = str10.Split(new char[] { '+' });
                                List<string> list2 = source.Where<string>(delegate (string t) {
                                    return t.Length > 0;
                                }).ToList<string>();
                                if (list2.Count > 1)
                                {
                                    str9 = list2[0];
                                    num8 = SISString.TryDec(list2[2]);
                                    // Quotes in add_flowno are doubled so the DataTable filter
                                    // string stays valid.
                                    DataRow[] rowArray = this.dgvGivList.DtSource.Select("flow_id = " + num8.ToString() + " and add_flowno = '" + str9.Replace("'", "''") + "'");
                                    if (rowArray.Length > 0)
                                    {
                                        rowArray[0]["is_sel"] = "1";
                                        rowArray[0]["pay_amt"] = num7;
                                    }
                                }
                            }
                        }
                    }
                }
                // Rows are removed while walking, so count and index are both stepped back after
                // each RemoveAt. The row that slides into the same position is then examined next.
                int count = this.dgvGivList.Rows.Count;
                int index = 0;
                while (index < count)
                {
                    decimal num9 = SISString.TryDec(this.dgvGivList.Rows[index].Cells["flow_id"].Value);
                    string str12 = SISString.TryStr(this.dgvGivList.Rows[index].Cells["add_flowno"].Value);
                    // The key is add_flowno+branch+flow_id, for example "A1+01+7". It asks whether
                    // this gift row was already paid on the current flow.
                    string str13 = str12 + "+" + branchNo + "+" + num9.ToString("0");
                    bool posVipGivSalePay = this._gPosVipPayBll.GetExistsVipGivSalePay(branchNo, this._flowNo, str13, vipNo);
                    decimal num10 = SISString.TryDec(this.dgvGivList.Rows[index].Cells["pay_amt"].Value);
                    // Outside refund mode, rows worth zero are dropped. In pay mode, rows already
                    // used on this flow are dropped too, and the flag raises a single notice
                    // afterwards.
                    if ((this._savPayState != SavPayState.BackAmt) && (Math.Round(num10, 2) == new decimal(0)))
                    {
                        if (posVipGivSalePay)
                        {
                            flag = true;
                        }
                        this.dgvGivList.Rows.RemoveAt(index);
                        count--;
                        index--;
                    }
                    else if ((this._savPayState == SavPayState.PayAmt) && posVipGivSalePay)
                    {
                        if (posVipGivSalePay)
                        {
                            flag = true;
                        }
                        this.dgvGivList.Rows.RemoveAt(index);
                        count--;
                        index--;
                    }
                    // In refund mode only rows marked by the paid-back lookup above are kept.
                    if ((this._savPayState == SavPayState.BackAmt) && (SISString.TryStr(this.dgvGivList.Rows[index].Cells["is_sel"].Value) == "0"))
                    {
                        this.dgvGivList.Rows.RemoveAt(index);
                        count--;
                        index--;
                    }
                    index++;
                }
            }
            if (flag)
            {
                MsgBox.Show("本单已使用过部分专项金额或赠送金额付款，已被使用的将不再显示!");
            }
            this.dgvGivList.Columns["limit_type"].ReadOnly = true;
            this.dgvGivList.Columns["flow_id"].Visible = false;
            // The selection column is hidden outside pay mode, since the rows to return are fixed
            // by the earlier sale.
            if (this._savPayState != SavPayState.PayAmt)
            {
                this.dgvGivList.Columns["is_sel"].Visible = false;
            }
            this.dgvGivList.EndEdit();
        }

        /// <summary>
        /// Designer layout of the info panel, input panel, gift grid and hint labels. It wires
        /// Click, Validated, KeyPress, Enter and Leave handlers, the grid's Enter and click
        /// callbacks, and the form's Load, Shown and KeyDown events. btnOK and btnEsc are hidden,
        /// and the 600 ms timer interval is replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmPOSVIPSavPay));
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.panelEx1 = new PanelEx(this.components);
            this.lbGivAmt = new LabelEx(this.components);
            this.labelEx20 = new LabelEx(this.components);
            this.lbPayReAmt = new LabelEx(this.components);
            this.labelEx19 = new LabelEx(this.components);
            this.lbRemain = new LabelEx(this.components);
            this.labelEx11 = new LabelEx(this.components);
            this.lbSumSaleAmt = new LabelEx(this.components);
            this.labelEx9 = new LabelEx(this.components);
            this.lbVipName = new LabelEx(this.components);
            this.labelEx7 = new LabelEx(this.components);
            this.lbVipFlow = new LabelEx(this.components);
            this.labelEx5 = new LabelEx(this.components);
            this.lbVipNo = new LabelEx(this.components);
            this.labelEx3 = new LabelEx(this.components);
            this.lbCardType = new LabelEx(this.components);
            this.labelEx1 = new LabelEx(this.components);
            this.panelEx3 = new PanelEx(this.components);
            this.label1 = new Label();
            this.panelEx2 = new PanelEx(this.components);
            this.btnFaceRec = new ButtonForPos();
            this.btnScanCode = new ButtonForPos();
            this.btnGetIC = new ButtonForPos();
            this.txtxAmt = new TextBoxEx(this.components);
            this.txtPwd = new TextBoxEx(this.components);
            this.labelEx8 = new LabelEx(this.components);
            this.labelEx6 = new LabelEx(this.components);
            this.txtPhone = new TextBoxEx(this.components);
            this.labelEx4 = new LabelEx(this.components);
            this.ucKey = new NumKeyBoard();
            this.txtVipNo = new TextBoxEx(this.components);
            this.labelEx2 = new LabelEx(this.components);
            this.label2 = new Label();
            this.labelEx10 = new LabelEx(this.components);
            this.labelEx12 = new LabelEx(this.components);
            this.labelEx13 = new LabelEx(this.components);
            this.labelEx14 = new LabelEx(this.components);
            this.labelEx15 = new LabelEx(this.components);
            this.labelEx16 = new LabelEx(this.components);
            this.labelEx17 = new LabelEx(this.components);
            this.pnlzxgiv = new PanelEx(this.components);
            this.groupBoxEx1 = new GroupBoxEx(this.components);
            this.dgvGivList = new DataGridViewEx();
            this.timer1 = new Timer(this.components);
            this.plMain.SuspendLayout();
            this.plBottom.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            ((ISupportInitialize) this.btnFaceRec).BeginInit();
            ((ISupportInitialize) this.btnScanCode).BeginInit();
            ((ISupportInitialize) this.btnGetIC).BeginInit();
            this.pnlzxgiv.SuspendLayout();
            this.groupBoxEx1.SuspendLayout();
            ((ISupportInitialize) this.dgvGivList).BeginInit();
            base.SuspendLayout();
            this.plMain.Controls.Add(this.panelEx2);
            this.plMain.Controls.Add(this.panelEx1);
            this.plMain.Dock = DockStyle.Top;
            this.plMain.Size = new Size(0x291, 0x16c);
            this.plBottom.Controls.Add(this.labelEx17);
            this.plBottom.Controls.Add(this.labelEx16);
            this.plBottom.Controls.Add(this.labelEx15);
            this.plBottom.Controls.Add(this.labelEx14);
            this.plBottom.Controls.Add(this.labelEx13);
            this.plBottom.Controls.Add(this.labelEx12);
            this.plBottom.Controls.Add(this.labelEx10);
            this.plBottom.Location = new Point(0, 0x238);
            this.plBottom.Size = new Size(0x291, 0x2a);
            this.plBottom.TabIndex = 0;
            this.plBottom.Controls.SetChildIndex(this.btnOK, 0);
            this.plBottom.Controls.SetChildIndex(this.btnEsc, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx10, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx12, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx13, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx14, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx15, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx16, 0);
            this.plBottom.Controls.SetChildIndex(this.labelEx17, 0);
            this.lbTitle.BackColor = Color.FromArgb(0, 160, 0xe9);
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Size = new Size(0x291, 0x25);
            this.lbTitle.Text = "充值卡付款";
            this.btnEsc.Location = new Point(4, 8);
            this.btnEsc.TabIndex = 0;
            this.btnEsc.Visible = false;
            this.btnOK.Location = new Point(4, 8);
            this.btnOK.Visible = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.panelEx1._setRoundRadius = 0;
            this.panelEx1.BorderColor = Color.FromArgb(0xa5, 0xac, 0xb5);
            this.panelEx1.BorderType = DockStyle.None;
            this.panelEx1.Controls.Add(this.lbGivAmt);
            this.panelEx1.Controls.Add(this.labelEx20);
            this.panelEx1.Controls.Add(this.lbPayReAmt);
            this.panelEx1.Controls.Add(this.labelEx19);
            this.panelEx1.Controls.Add(this.lbRemain);
            this.panelEx1.Controls.Add(this.labelEx11);
            this.panelEx1.Controls.Add(this.lbSumSaleAmt);
            this.panelEx1.Controls.Add(this.labelEx9);
            this.panelEx1.Controls.Add(this.lbVipName);
            this.panelEx1.Controls.Add(this.labelEx7);
            this.panelEx1.Controls.Add(this.lbVipFlow);
            this.panelEx1.Controls.Add(this.labelEx5);
            this.panelEx1.Controls.Add(this.lbVipNo);
            this.panelEx1.Controls.Add(this.labelEx3);
            this.panelEx1.Controls.Add(this.lbCardType);
            this.panelEx1.Controls.Add(this.labelEx1);
            this.panelEx1.Controls.Add(this.panelEx3);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Dock = DockStyle.Left;
            this.panelEx1.Location = new Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new Size(0x11c, 0x16c);
            this.panelEx1.TabIndex = 0;
            this.lbGivAmt.BackColor = Color.Transparent;
            this.lbGivAmt.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbGivAmt.ForeColor = Color.ForestGreen;
            this.lbGivAmt.Location = new Point(0x91, 0x148);
            this.lbGivAmt.Name = "lbGivAmt";
            this.lbGivAmt.Size = new Size(0x80, 0x13);
            this.lbGivAmt.TabIndex = 3;
            this.lbGivAmt.Text = "0.00";
            this.lbGivAmt.TextAlign = ContentAlignment.MiddleRight;
            this.lbGivAmt.UserProperty = "";
            this.labelEx20.AutoSize = true;
            this.labelEx20.BackColor = Color.Transparent;
            this.labelEx20.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx20.ForeColor = Color.ForestGreen;
            this.labelEx20.Location = new Point(0x10, 0x148);
            this.labelEx20.Name = "labelEx20";
            this.labelEx20.Size = new Size(0x7b, 0x13);
            this.labelEx20.TabIndex = 4;
            this.labelEx20.Text = "选择赠项额：";
            this.labelEx20.UserProperty = "";
            this.lbPayReAmt.BackColor = Color.Transparent;
            this.lbPayReAmt.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbPayReAmt.ForeColor = Color.ForestGreen;
            this.lbPayReAmt.Location = new Point(0x91, 0x127);
            this.lbPayReAmt.Name = "lbPayReAmt";
            this.lbPayReAmt.Size = new Size(0x80, 0x13);
            this.lbPayReAmt.TabIndex = 1;
            this.lbPayReAmt.Text = "0.00";
            this.lbPayReAmt.TextAlign = ContentAlignment.MiddleRight;
            this.lbPayReAmt.UserProperty = "";
            this.labelEx19.AutoSize = true;
            this.labelEx19.BackColor = Color.Transparent;
            this.labelEx19.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx19.ForeColor = Color.ForestGreen;
            this.labelEx19.Location = new Point(0x10, 0x127);
            this.labelEx19.Name = "labelEx19";
            this.labelEx19.Size = new Size(0x7b, 0x13);
            this.labelEx19.TabIndex = 2;
            this.labelEx19.Text = "支付后余额：";
            this.labelEx19.UserProperty = "";
            this.lbRemain.BackColor = Color.Transparent;
            this.lbRemain.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbRemain.Location = new Point(0x55, 0x109);
            this.lbRemain.Name = "lbRemain";
            this.lbRemain.Size = new Size(0xbc, 0x13);
            this.lbRemain.TabIndex = 0;
            this.lbRemain.TextAlign = ContentAlignment.MiddleRight;
            this.lbRemain.UserProperty = "";
            this.labelEx11.AutoSize = true;
            this.labelEx11.BackColor = Color.Transparent;
            this.labelEx11.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx11.Location = new Point(0x10, 0x109);
            this.labelEx11.Name = "labelEx11";
            this.labelEx11.Size = new Size(0x42, 0x13);
            this.labelEx11.TabIndex = 0;
            this.labelEx11.Text = "余额：";
            this.labelEx11.UserProperty = "";
            this.lbSumSaleAmt.BackColor = Color.Transparent;
            this.lbSumSaleAmt.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbSumSaleAmt.Location = new Point(0x7a, 0xec);
            this.lbSumSaleAmt.Name = "lbSumSaleAmt";
            this.lbSumSaleAmt.Size = new Size(0x97, 0x13);
            this.lbSumSaleAmt.TabIndex = 0;
            this.lbSumSaleAmt.Text = "0.00";
            this.lbSumSaleAmt.TextAlign = ContentAlignment.MiddleRight;
            this.lbSumSaleAmt.UserProperty = "";
            this.labelEx9.AutoSize = true;
            this.labelEx9.BackColor = Color.Transparent;
            this.labelEx9.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx9.Location = new Point(0x10, 0xec);
            this.labelEx9.Name = "labelEx9";
            this.labelEx9.Size = new Size(0x68, 0x13);
            this.labelEx9.TabIndex = 0;
            this.labelEx9.Text = "累计消费：";
            this.labelEx9.UserProperty = "";
            this.lbVipName.BackColor = Color.Transparent;
            this.lbVipName.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbVipName.Location = new Point(0x55, 180);
            this.lbVipName.Name = "lbVipName";
            this.lbVipName.Size = new Size(0xbc, 0x13);
            this.lbVipName.TabIndex = 0;
            this.lbVipName.TextAlign = ContentAlignment.MiddleRight;
            this.lbVipName.UserProperty = "";
            this.labelEx7.AutoSize = true;
            this.labelEx7.BackColor = Color.Transparent;
            this.labelEx7.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx7.Location = new Point(0x10, 180);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new Size(0x42, 0x13);
            this.labelEx7.TabIndex = 0;
            this.labelEx7.Text = "姓名：";
            this.labelEx7.UserProperty = "";
            this.lbVipFlow.BackColor = Color.Transparent;
            this.lbVipFlow.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbVipFlow.Location = new Point(0x59, 0x8e);
            this.lbVipFlow.Name = "lbVipFlow";
            this.lbVipFlow.Size = new Size(0xb8, 0x13);
            this.lbVipFlow.TabIndex = 0;
            this.lbVipFlow.TextAlign = ContentAlignment.MiddleRight;
            this.lbVipFlow.UserProperty = "";
            this.labelEx5.AutoSize = true;
            this.labelEx5.BackColor = Color.Transparent;
            this.labelEx5.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx5.Location = new Point(0x10, 0x8e);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new Size(0x55, 0x13);
            this.labelEx5.TabIndex = 0;
            this.labelEx5.Text = "卡面号：";
            this.labelEx5.UserProperty = "";
            this.lbVipNo.BackColor = Color.Transparent;
            this.lbVipNo.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbVipNo.Location = new Point(0x55, 0x66);
            this.lbVipNo.Name = "lbVipNo";
            this.lbVipNo.Size = new Size(0xbc, 0x13);
            this.lbVipNo.TabIndex = 0;
            this.lbVipNo.TextAlign = ContentAlignment.MiddleRight;
            this.lbVipNo.UserProperty = "";
            this.labelEx3.AutoSize = true;
            this.labelEx3.BackColor = Color.Transparent;
            this.labelEx3.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx3.Location = new Point(0x10, 0x66);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new Size(0x42, 0x13);
            this.labelEx3.TabIndex = 0;
            this.labelEx3.Text = "卡号：";
            this.labelEx3.UserProperty = "";
            this.lbCardType.BackColor = Color.Transparent;
            this.lbCardType.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lbCardType.Location = new Point(0x55, 0x3d);
            this.lbCardType.Name = "lbCardType";
            this.lbCardType.Size = new Size(0xbc, 0x13);
            this.lbCardType.TabIndex = 0;
            this.lbCardType.TextAlign = ContentAlignment.MiddleRight;
            this.lbCardType.UserProperty = "";
            this.labelEx1.AutoSize = true;
            this.labelEx1.BackColor = Color.Transparent;
            this.labelEx1.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx1.Location = new Point(0x10, 0x3d);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new Size(0x42, 0x13);
            this.labelEx1.TabIndex = 0;
            this.labelEx1.Text = "类型：";
            this.labelEx1.UserProperty = "";
            this.panelEx3._setRoundRadius = 0;
            this.panelEx3.BorderColor = Color.FromArgb(0xa5, 0xac, 0xb5);
            this.panelEx3.BorderStyle = BorderStyle.FixedSingle;
            this.panelEx3.BorderType = DockStyle.None;
            this.panelEx3.Location = new Point(14, 0xdd);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new Size(0xf7, 1);
            this.panelEx3.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 16f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label1.ForeColor = Color.FromArgb(0, 160, 0xe9);
            this.label1.Location = new Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x72, 0x16);
            this.label1.TabIndex = 0;
            this.label1.Text = "|储值信息";
            this.panelEx2._setRoundRadius = 0;
            this.panelEx2.BorderColor = Color.FromArgb(0xa5, 0xac, 0xb5);
            this.panelEx2.BorderType = DockStyle.None;
            this.panelEx2.Controls.Add(this.btnFaceRec);
            this.panelEx2.Controls.Add(this.btnScanCode);
            this.panelEx2.Controls.Add(this.btnGetIC);
            this.panelEx2.Controls.Add(this.txtxAmt);
            this.panelEx2.Controls.Add(this.txtPwd);
            this.panelEx2.Controls.Add(this.labelEx8);
            this.panelEx2.Controls.Add(this.labelEx6);
            this.panelEx2.Controls.Add(this.txtPhone);
            this.panelEx2.Controls.Add(this.labelEx4);
            this.panelEx2.Controls.Add(this.ucKey);
            this.panelEx2.Controls.Add(this.txtVipNo);
            this.panelEx2.Controls.Add(this.labelEx2);
            this.panelEx2.Controls.Add(this.label2);
            this.panelEx2.Dock = DockStyle.Fill;
            this.panelEx2.Location = new Point(0x11c, 0);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new Size(0x175, 0x16c);
            this.panelEx2.TabIndex = 0;
            this.btnFaceRec.BackColor = Color.Transparent;
            this.btnFaceRec.BaseColor = Color.FromArgb(0, 160, 0xf9);
            this.btnFaceRec.BeginColor = Color.FromArgb(0, 160, 0xf9);
            this.btnFaceRec.BorderColor = Color.Transparent;
            this.btnFaceRec.DirectionColor = Color.Transparent;
            this.btnFaceRec.DownFont = new Font("宋体", 9f);
            this.btnFaceRec.ForeColor = Color.FromArgb(0x20, 0x20, 0x20);
            this.btnFaceRec.IsDirection = false;
            this.btnFaceRec.IsDrawBorder = true;
            this.btnFaceRec.IsGrass = false;
            this.btnFaceRec.Location = new Point(0xe7, 14);
            this.btnFaceRec.MyFont = new Font("宋体", 14f, FontStyle.Bold);
            this.btnFaceRec.MyForeColor = Color.White;
            this.btnFaceRec.MyText = "人脸识别";
            this.btnFaceRec.Name = "btnFaceRec";
            this.btnFaceRec.PriceColor = null;
            this.btnFaceRec.Size = new Size(0x74, 0x1d);
            this.btnFaceRec.TabIndex = 1;
            this.btnFaceRec.TabStop = false;
            this.btnFaceRec.UpFont = new Font("宋体", 10f);
            this.btnFaceRec.Visible = false;
            this.btnFaceRec.Click += new EventHandler(this.btnFaceRec_Click);
            this.btnScanCode.BackColor = Color.Transparent;
            this.btnScanCode.BaseColor = Color.FromArgb(0, 160, 0xf9);
            this.btnScanCode.BeginColor = Color.FromArgb(0, 160, 0xf9);
            this.btnScanCode.BorderColor = Color.Transparent;
            this.btnScanCode.DirectionColor = Color.Transparent;
            this.btnScanCode.DownFont = new Font("宋体", 9f);
            this.btnScanCode.ForeColor = Color.FromArgb(0x20, 0x20, 0x20);
            this.btnScanCode.IsDirection = false;
            this.btnScanCode.IsDrawBorder = true;
            this.btnScanCode.IsGrass = false;
            this.btnScanCode.Location = new Point(0x11b, 0x33);
            this.btnScanCode.MyFont = new Font("宋体", 14f, FontStyle.Bold);
            this.btnScanCode.MyForeColor = Color.White;
            this.btnScanCode.MyText = "电子卡";
            this.btnScanCode.Name = "btnScanCode";
            this.btnScanCode.PriceColor = null;
            this.btnScanCode.Size = new Size(0x40, 0x1d);
            this.btnScanCode.TabIndex = 0x25;
            this.btnScanCode.TabStop = false;
            this.btnScanCode.UpFont = new Font("宋体", 10f);
            this.btnScanCode.Click += new EventHandler(this.btnScanCode_Click);
            this.btnGetIC.BackColor = Color.Transparent;
            this.btnGetIC.BaseColor = Color.FromArgb(0, 160, 0xe9);
            this.btnGetIC.BeginColor = Color.FromArgb(0, 160, 0xf9);
            this.btnGetIC.BorderColor = Color.Transparent;
            this.btnGetIC.DirectionColor = Color.Transparent;
            this.btnGetIC.DownFont = new Font("宋体", 9f);
            this.btnGetIC.ForeColor = Color.FromArgb(0x20, 0x20, 0x20);
            this.btnGetIC.IsDirection = false;
            this.btnGetIC.IsDrawBorder = true;
            this.btnGetIC.IsGrass = false;
            this.btnGetIC.Location = new Point(0xe7, 0x33);
            this.btnGetIC.MyFont = new Font("宋体", 14f, FontStyle.Bold);
            this.btnGetIC.MyForeColor = Color.White;
            this.btnGetIC.MyText = "读IC";
            this.btnGetIC.Name = "btnGetIC";
            this.btnGetIC.PriceColor = null;
            this.btnGetIC.Size = new Size(0x2f, 0x1d);
            this.btnGetIC.TabIndex = 0x24;
            this.btnGetIC.TabStop = false;
            this.btnGetIC.UpFont = new Font("宋体", 10f);
            this.btnGetIC.Click += new EventHandler(this.btnGetIC_Click);
            this.txtxAmt.BorderStyle = BorderStyle.FixedSingle;
            this.txtxAmt.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtxAmt.ForeColor = Color.Red;
            this.txtxAmt.Location = new Point(0x52, 0x9c);
            this.txtxAmt.Name = "txtxAmt";
            this.txtxAmt.Size = new Size(0x106, 0x1d);
            this.txtxAmt.TabIndex = 4;
            this.txtxAmt.Click += new EventHandler(this.txtxAmt_Click);
            this.txtxAmt.Enter += new EventHandler(this.txtxAmt_Enter);
            this.txtxAmt.KeyPress += new KeyPressEventHandler(this.txtxAmt_KeyPress);
            this.txtxAmt.Leave += new EventHandler(this.txtxAmt_Leave);
            this.txtPwd.BorderStyle = BorderStyle.FixedSingle;
            this.txtPwd.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtPwd.Location = new Point(0x52, 0x79);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new Size(0x106, 0x1d);
            this.txtPwd.TabIndex = 3;
            this.txtPwd.Enter += new EventHandler(this.textbox_Enter);
            this.labelEx8.AutoSize = true;
            this.labelEx8.BackColor = Color.Transparent;
            this.labelEx8.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx8.Location = new Point(12, 0xa1);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new Size(0x42, 0x13);
            this.labelEx8.TabIndex = 0;
            this.labelEx8.Text = "现付：";
            this.labelEx8.UserProperty = "";
            this.labelEx6.AutoSize = true;
            this.labelEx6.BackColor = Color.Transparent;
            this.labelEx6.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx6.Location = new Point(12, 0x7d);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new Size(0x42, 0x13);
            this.labelEx6.TabIndex = 0;
            this.labelEx6.Text = "密码：";
            this.labelEx6.UserProperty = "";
            this.txtPhone.BorderStyle = BorderStyle.FixedSingle;
            this.txtPhone.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtPhone.Location = new Point(0x52, 0x56);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(0x106, 0x1d);
            this.txtPhone.TabIndex = 2;
            this.txtPhone.Enter += new EventHandler(this.textbox_Enter);
            this.txtPhone.Validated += new EventHandler(this.txtPhone_Validated);
            this.labelEx4.AutoSize = true;
            this.labelEx4.BackColor = Color.Transparent;
            this.labelEx4.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx4.Location = new Point(12, 0x5b);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new Size(0x42, 0x13);
            this.labelEx4.TabIndex = 0;
            this.labelEx4.Text = "手机：";
            this.labelEx4.UserProperty = "";
            this.ucKey._setRoundRadius = 8;
            this.ucKey.EnterTag = "{ENTER}";
            this.ucKey.Location = new Point(0x23, 0xc0);
            this.ucKey.Name = "ucKey";
            this.ucKey.OkBtnBaseColor = Color.FromArgb(0, 160, 0xe9);
            this.ucKey.Size = new Size(0x131, 0xa4);
            this.ucKey.TabIndex = 5;
            this.txtVipNo.BorderStyle = BorderStyle.FixedSingle;
            this.txtVipNo.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtVipNo.Location = new Point(0x52, 0x33);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new Size(0x92, 0x1d);
            this.txtVipNo.TabIndex = 1;
            this.txtVipNo.Enter += new EventHandler(this.textbox_Enter);
            this.txtVipNo.Validated += new EventHandler(this.txtVipNo_Validated);
            this.labelEx2.AutoSize = true;
            this.labelEx2.BackColor = Color.Transparent;
            this.labelEx2.Font = new Font("宋体", 14f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx2.Location = new Point(12, 0x38);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new Size(0x42, 0x13);
            this.labelEx2.TabIndex = 0;
            this.labelEx2.Text = "卡号：";
            this.labelEx2.UserProperty = "";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 16f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label2.ForeColor = Color.FromArgb(0, 160, 0xe9);
            this.label2.Location = new Point(8, 15);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x72, 0x16);
            this.label2.TabIndex = 0;
            this.label2.Text = "|信息输入";
            this.labelEx10.AutoSize = true;
            this.labelEx10.BackColor = Color.Transparent;
            this.labelEx10.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx10.ForeColor = Color.Red;
            this.labelEx10.Location = new Point(3, 11);
            this.labelEx10.Name = "labelEx10";
            this.labelEx10.Size = new Size(160, 0x10);
            this.labelEx10.TabIndex = 1;
            this.labelEx10.Text = "如卡类型为IC卡,请按";
            this.labelEx10.UserProperty = "";
            this.labelEx12.AutoSize = true;
            this.labelEx12.BackColor = Color.Transparent;
            this.labelEx12.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.labelEx12.ForeColor = Color.FromArgb(0, 160, 0xf9);
            this.labelEx12.Location = new Point(0xa3, 11);
            this.labelEx12.Name = "labelEx12";
            this.labelEx12.Size = new Size(0x1a, 0x10);
            this.labelEx12.TabIndex = 2;
            this.labelEx12.Text = "F8";
            this.labelEx12.UserProperty = "";
            this.labelEx13.AutoSize = true;
            this.labelEx13.BackColor = Color.Transparent;
            this.labelEx13.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx13.ForeColor = Color.Red;
            this.labelEx13.Location = new Point(0xc1, 11);
            this.labelEx13.Name = "labelEx13";
            this.labelEx13.Size = new Size(0x60, 0x10);
            this.labelEx13.TabIndex = 3;
            this.labelEx13.Text = "读取卡号,按";
            this.labelEx13.UserProperty = "";
            this.labelEx14.AutoSize = true;
            this.labelEx14.BackColor = Color.Transparent;
            this.labelEx14.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.labelEx14.ForeColor = Color.FromArgb(0, 160, 0xf9);
            this.labelEx14.Location = new Point(290, 11);
            this.labelEx14.Name = "labelEx14";
            this.labelEx14.Size = new Size(0x1a, 0x10);
            this.labelEx14.TabIndex = 4;
            this.labelEx14.Text = "F2";
            this.labelEx14.UserProperty = "";
            this.labelEx15.AutoSize = true;
            this.labelEx15.BackColor = Color.Transparent;
            this.labelEx15.Font = new Font("宋体", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.labelEx15.ForeColor = Color.FromArgb(0, 160, 0xf9);
            this.labelEx15.Location = new Point(460, 11);
            this.labelEx15.Name = "labelEx15";
            this.labelEx15.Size = new Size(0x1a, 0x10);
            this.labelEx15.TabIndex = 5;
            this.labelEx15.Text = "F9";
            this.labelEx15.UserProperty = "";
            this.labelEx16.AutoSize = true;
            this.labelEx16.BackColor = Color.Transparent;
            this.labelEx16.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx16.ForeColor = Color.Red;
            this.labelEx16.Location = new Point(0x13b, 11);
            this.labelEx16.Name = "labelEx16";
            this.labelEx16.Size = new Size(0x90, 0x10);
            this.labelEx16.TabIndex = 6;
            this.labelEx16.Text = "扫电子卡二维码,按";
            this.labelEx16.UserProperty = "";
            this.labelEx17.AutoSize = true;
            this.labelEx17.BackColor = Color.Transparent;
            this.labelEx17.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.labelEx17.ForeColor = Color.Red;
            this.labelEx17.Location = new Point(0x1e9, 11);
            this.labelEx17.Name = "labelEx17";
            this.labelEx17.Size = new Size(0x68, 0x10);
            this.labelEx17.TabIndex = 7;
            this.labelEx17.Text = "使用人脸识别";
            this.labelEx17.UserProperty = "";
            this.pnlzxgiv._setRoundRadius = 0;
            this.pnlzxgiv.BorderColor = Color.FromArgb(0xa5, 0xac, 0xb5);
            this.pnlzxgiv.BorderType = DockStyle.None;
            this.pnlzxgiv.Controls.Add(this.groupBoxEx1);
            this.pnlzxgiv.Dock = DockStyle.Fill;
            this.pnlzxgiv.Location = new Point(0, 0x191);
            this.pnlzxgiv.Name = "pnlzxgiv";
            this.pnlzxgiv.Size = new Size(0x291, 0xa7);
            this.pnlzxgiv.TabIndex = 3;
            this.groupBoxEx1.Controls.Add(this.dgvGivList);
            this.groupBoxEx1.Dock = DockStyle.Fill;
            this.groupBoxEx1.ForeColor = Color.FromArgb(0, 160, 0xe9);
            this.groupBoxEx1.Location = new Point(0, 0);
            this.groupBoxEx1.Name = "groupBoxEx1";
            this.groupBoxEx1.Size = new Size(0x291, 0xa7);
            this.groupBoxEx1.TabIndex = 0;
            this.groupBoxEx1.TabStop = false;
            this.groupBoxEx1.Text = "|赠送金额与专项储值列表(F4)，选择请使用上下键及空格键，F3 输入现付金额";
            this.dgvGivList.AllowPaging = false;
            this.dgvGivList.AllowUserToAddRows = false;
            this.dgvGivList.AllowUserToDeleteRows = false;
            this.dgvGivList.AllowUserToResizeRows = false;
            style.BackColor = Color.FromArgb(0xf5, 0xf5, 0xf5);
            this.dgvGivList.AlternatingRowsDefaultCellStyle = style;
            this.dgvGivList.BackgroundColor = Color.White;
            this.dgvGivList.BorderStyle = BorderStyle.Fixed3D;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = Color.FromArgb(0xe7, 0xea, 0xed);
            style2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dgvGivList.ColumnHeadersDefaultCellStyle = style2;
            this.dgvGivList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGivList.Direction = null;
            this.dgvGivList.Dock = DockStyle.Fill;
            this.dgvGivList.DtSource = null;
            this.dgvGivList.Editcolor = Color.Snow;
            this.dgvGivList.EnableHeadersVisualStyles = false;
            this.dgvGivList.EnterToNextCell = false;
            this.dgvGivList.FooterVisible = false;
            this.dgvGivList.IsDataLoading = false;
            this.dgvGivList.IsDefaultCmdKey = true;
            this.dgvGivList.ListColumn = (List<object>) manager.GetObject("dgvGivList.ListColumn");
            this.dgvGivList.Location = new Point(3, 0x11);
            this.dgvGivList.Name = "dgvGivList";
            this.dgvGivList.PageCount = 0;
            this.dgvGivList.PageIndex = 1;
            this.dgvGivList.PageSize = 20;
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style3.ForeColor = Color.Black;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dgvGivList.RowHeadersDefaultCellStyle = style3;
            this.dgvGivList.RowHeadersVisible = false;
            this.dgvGivList.RowNoVisible = true;
            style4.ForeColor = Color.Black;
            this.dgvGivList.RowsDefaultCellStyle = style4;
            this.dgvGivList.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dgvGivList.RowTemplate.Height = 0x17;
            this.dgvGivList.Size = new Size(0x28b, 0x93);
            this.dgvGivList.SortName = null;
            this.dgvGivList.SummaryRowSpace = 0;
            this.dgvGivList.TabIndex = 0;
            this.dgvGivList.TotalCount = 0;
            this.dgvGivList.UserKeyDowns = false;
            this.dgvGivList.OnEnterKeyDown += new DataGridViewEx.KeyDownCallbackHandler(this.dgvGivList_OnEnterKeyDown);
            this.dgvGivList.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvGivList_CellMouseClick);
            this.timer1.Interval = 600;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x291, 0x262);
            base.Controls.Add(this.pnlzxgiv);
            base.Name = "FrmPOSVIPSavPay";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FrmPOSVIPSavPay";
            base.Load += new EventHandler(this.FrmPOSVIPSavPay_Load);
            base.Shown += new EventHandler(this.FrmPOSVIPSavPay_Shown);
            base.KeyDown += new KeyEventHandler(this.FrmPOSVIPSavPay_KeyDown);
            base.Controls.SetChildIndex(this.lbTitle, 0);
            base.Controls.SetChildIndex(this.plMain, 0);
            base.Controls.SetChildIndex(this.plBottom, 0);
            base.Controls.SetChildIndex(this.pnlzxgiv, 0);
            this.plMain.ResumeLayout(false);
            this.plBottom.ResumeLayout(false);
            this.plBottom.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            ((ISupportInitialize) this.btnFaceRec).EndInit();
            ((ISupportInitialize) this.btnScanCode).EndInit();
            ((ISupportInitialize) this.btnGetIC).EndInit();
            this.pnlzxgiv.ResumeLayout(false);
            this.groupBoxEx1.ResumeLayout(false);
            ((ISupportInitialize) this.dgvGivList).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Posts each selected gift row against the cap in grid order, appending a SAC or SAZ entry
        /// to rtnSAV for each success. It returns false on the first failure or exception; rows
        /// posted before that stay posted and stay in rtnSAV.
        /// </summary>
        private bool SaveGivPayList(string vipNo, string branchNo, string flowNo, string retFlowNo, string operId, decimal saleAmt)
        {
            decimal num = this._maxPayAmt;
            foreach (DataGridViewRow row in (IEnumerable) this.dgvGivList.Rows)
            {
                if (row.Cells["is_sel"].Value.ToString().Trim() == "1")
                {
                    decimal num2 = new decimal(0);
                    decimal num3 = SISString.TryDec(row.Cells["pay_amt"].Value);
                    // num is the part of the cap still left. For example, with cap 100 and
                    // selected rows of 70 and 50, the first posts 70, the second posts only the
                    // remaining 30, and any later row posts nothing.
                    num -= num3;
                    if (num >= new decimal(0))
                    {
                        num2 = num3;
                    }
                    else
                    {
                        num2 = num + num3;
                    }
                    string posType = string.Empty;
                    string payWaySav = "";
                    decimal idAndNo = new decimal(0);
                    // A describe text containing the earmarked marker posts as Z/SAZ. Every other
                    // row posts as C/SAC.
                    if (SISString.TryStr(row.Cells["describe"].Value).IndexOf("专项") >= 0)
                    {
                        posType = "Z";
                        payWaySav = "SAZ";
                    }
                    else
                    {
                        posType = "C";
                        payWaySav = "SAC";
                    }
                    idAndNo = SISString.TryDec(row.Cells["flow_id"].Value);
                    string flowno = SISString.TryStr(row.Cells["add_flowno"].Value);
                    if (num2 > new decimal(0))
                    {
                        try
                        {
                            if (this._gPosVipPayBll.POSVipGivSalePay(vipNo, branchNo, flowNo, saleAmt, num2, operId, posType, payWaySav, idAndNo, flowno))
                            {
                                if (this.rtnList == null)
                                {
                                    this.rtnList = new POSVipSalePayRtnList();
                                }
                                POSVipSalePayRtn item = new POSVipSalePayRtn();
                                item.vipNo = vipNo;
                                item.payWay = payWaySav;
                                item.savPayAmt = num2;
                                if (posType == "C")
                                {
                                    item.memo = "储值卡赠送金额付款";
                                }
                                else
                                {
                                    item.memo = "储值卡专项储值付款";
                                }
                                this.rtnSAV.Add(item);
                            }
                            else
                            {
                                MsgBox.Show("储值卡赠送数据扣款失败！");
                                return false;
                            }
                        }
                        catch (Exception exception)
                        {
                            LogWriter.WriteErrLog(exception);
                            MsgBox.Show("储值卡赠送数据扣款异常！" + exception.Message);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reverses the gift payments recorded on retFlowNo and returns the recorded SAV amount
        /// through savAmt. Each reversed row adds an entry to rtnSAV. It returns false on the first
        /// failed or throwing reversal.
        /// </summary>
        private bool SaveGivPayBack(string vipNo, string branchNo, string flowNo, string retFlowNo, string operId, decimal payAmt, ref decimal savAmt)
        {
            DataTable posVipGivSalePayBack = this._gPosVipPayBll.GetPOSVipGivSalePayBack(vipNo, branchNo, retFlowNo);
            if (posVipGivSalePayBack != null)
            {
                foreach (DataRow row in posVipGivSalePayBack.Rows)
                {
                    decimal num = SISString.TryDec(row["add_amt"]);
                    string posType = "";
                    string payWay = SISString.TryStr(row["pay_way"]);
                    // The SAV record is not reversed here. Its amount is handed back so
                    // btnOK_Click can refund the balance, and with several SAV records the last
                    // one wins.
                    if (payWay == "SAV")
                    {
                        savAmt = num;
                    }
                    else
                    {
                        // SAC reverses with posType "B" and SAZ with "Y". Any other pay_way keeps
                        // an empty posType.
                        if (payWay == "SAC")
                        {
                            posType = "B";
                        }
                        if (payWay == "SAZ")
                        {
                            posType = "Y";
                        }
                        string str4 = "";
                        decimal idAndNo = new decimal(0);
                        // Records whose other1 is empty or has fewer than two non-empty parts are
                        // skipped without reversal.
                        string str5 = SISString.TryStr(row["other1"]);
                        if (!string.IsNullOrEmpty(str5))
                        {
                            string[] source = str5.Split(new char[] { '+' });
                            List<string> list2 = source.Where<string>(delegate (string t) {
                                return t.Length > 0;
                            }).ToList<string>();
                            if (list2.Count > 1)
                            {
                                str4 = list2[0];
                                idAndNo = SISString.TryDec(list2[2]);
                                try
                                {
                                    if (this._gPosVipPayBll.POSVipGivSalePayBack(vipNo, branchNo, flowNo, payAmt, num, operId, posType, payWay, idAndNo, str4, retFlowNo))
                                    {
                                        if (this.rtnList == null)
                                        {
                                            this.rtnList = new POSVipSalePayRtnList();
                                        }
                                        POSVipSalePayRtn item = new POSVipSalePayRtn();
                                        item.vipNo = vipNo;
                                        item.payWay = payWay;
                                        item.savPayAmt = num;
                                        if (posType == "B")
                                        {
                                            item.memo = "储值卡赠送金额退款";
                                        }
                                        else
                                        {
                                            item.memo = "储值卡专项储值退款";
                                        }
                                        this.rtnSAV.Add(item);
                                    }
                                    else
                                    {
                                        MsgBox.Show("储值卡赠送数据退款失败！");
                                        return false;
                                    }
                                }
                                catch (Exception exception)
                                {
                                    LogWriter.WriteErrLog(exception);
                                    MsgBox.Show("储值卡赠送数据退款异常！" + exception.Message);
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        private decimal SaleListClsPayAmt(string type, string cls, decimal rate)
        {
            // The leading comma lets the first code match the ",code," pattern. Each code in cls
            // must be followed by a comma to match.
            cls = "," + cls;
            decimal num = new decimal(0);
            foreach (t_rm_saleflow saleflow in this.saleList)
            {
                int num2 = 0;
                string str2 = string.Empty;
                double num3 = 0.0;
                switch (type)
                {
                    case "C":
                        str2 = saleflow.item_clsno.Trim();
                        break;

                    case "P":
                        str2 = saleflow.item_brand.Trim();
                        break;

                    case "I":
                        str2 = saleflow.item_no.Trim();
                        break;
                }
                if ((type == "C") || (type == "P"))
                {
                    num2 = str2.Length;
                    // Prefixes are tried two characters at a time. Category "0102" tests "01" then
                    // "0102", and an odd length such as "010" tests only "01". A match at any
                    // level counts the whole line.
                    num3 = Math.Floor((double) (num2 / 2.0));
                    int num4 = -1;
                    for (int i = 1; i <= num3; i++)
                    {
                        int index = cls.IndexOf("," + str2.Substring(0, i * 2) + ",");
                        if (index >= 0)
                        {
                            num4 = 1;
                            break;
                        }
                    }
                    if (num4 >= 0)
                    {
                        num += saleflow.sale_money;
                    }
                }
                else if (type == "I")
                {
                    // Item codes must match in full, so "100" does not match an entry "1000,".
                    int num6 = cls.IndexOf("," + str2 + ",");
                    if (num6 >= 0)
                    {
                        num += saleflow.sale_money;
                    }
                }
                else if (type == "D")
                {
                    num += saleflow.sale_money;
                }
            }
            return num;
        }

        /// <summary>
        /// Selects the whole text on entry so a new value replaces the old one.
        /// </summary>
        private void textbox_Enter(object sender, EventArgs e)
        {
            ((TextBox) sender).SelectAll();
        }

        /// <summary>
        /// After the interval, a card number that never produced a balance is cleared in pay mode.
        /// Refund and cancel keep their fixed card.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (((this._spCont.Gparam.VipSavNOInput && (this.lbRemain.Text == "")) && (this._savPayState != SavPayState.BackAmt)) && (this._savPayState != SavPayState.PayCancel))
            {
                this.txtVipNo.Text = "";
            }
        }

        /// <summary>
        /// Looks the member up by phone, or by the card box when phone is empty, and fills the same
        /// fields as the card validator. It acts only when called directly with a null sender, so
        /// the control's own Validated event does nothing.
        /// </summary>
        private void txtPhone_Validated(object sender, EventArgs e)
        {
            if (sender == null)
            {
                string str = this.txtPhone.Text;
                if (!string.IsNullOrEmpty(this.txtVipNo.Text) && string.IsNullOrEmpty(str))
                {
                    str = this.txtVipNo.Text;
                }
                if (string.IsNullOrEmpty(str))
                {
                    MsgBox.Show("请输入会员手机号！");
                    return;
                }
                DataTable vipInfoDt = null;
                t_zt_vip_info vipInfoMod = null;
                if (this._spCont.Gparam.Yun_YesOrNo == "1")
                {
                    vipInfoMod = this.yun.GetVipInfoTop(str);
                }
                else
                {
                    // With pos_vipscan "1" and several matches, the operator picks one from a
                    // list, and closing without a choice aborts. A single match supplies its
                    // vip_no.
                    bool num = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";
                    vipInfoDt = this._gInfoBll.GetVipInfoDt(str, num);
                    if (((vipInfoDt != null) && (num == true)) && (vipInfoDt.Rows.Count > 1))
                    {
                        FrmVipList list = new FrmVipList(vipInfoDt);
                        list.IsInputVip = true;
                        list.FrmTitleTxt = "会员查询";
                        list.ShowDialog();
                        if (list.SelectRow == null)
                        {
                            return;
                        }
                        str = SISString.TryStr(list.SelectRow.Cells["vip_no"].Value).Trim();
                    }
                    else if ((vipInfoDt != null) && (vipInfoDt.Rows.Count == 1))
                    {
                        str = vipInfoDt.Rows[0]["vip_no"].ToString().Trim();
                    }
                    vipInfoMod = this._gInfoBll.GetVipInfoMod(str, true);
                }
                // A failed lookup clears all labels and inputs, so no stale balance stays on
                // screen.
                if (vipInfoMod == null)
                {
                    this.lbVipNo.Text = "";
                    this.lbVipFlow.Text = "";
                    this.lbVipName.Text = "";
                    this.lbSumSaleAmt.Text = "0.00";
                    this.lbRemain.Text = "";
                    this.txtPhone.Text = "";
                    this.txtPwd.Text = "";
                    if (this.txtVipNo.Enabled)
                    {
                        this.txtVipNo.Focus();
                    }
                    else
                    {
                        this.txtPhone.Focus();
                        this.txtPhone.SelectAll();
                    }
                }
                else
                {
                    // When branchModel is "2", only cards issued by this branch are accepted.
                    if ((this._spCont.Gparam.branchModel == "2") && (vipInfoMod.branch_no != this._spCont.Gparam.BranchNo))
                    {
                        this.txtVipNo.Text = "";
                        MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                        if (this.txtVipNo.Enabled)
                        {
                            this.txtVipNo.Focus();
                        }
                        else
                        {
                            this.txtPhone.Focus();
                            this.txtPhone.SelectAll();
                        }
                        return;
                    }
                    if (this.VipDataCheck(vipInfoMod))
                    {
                        this.lbVipNo.Text = vipInfoMod.vip_no.Trim();
                        this.lbVipFlow.Text = vipInfoMod.card_flowno.Trim();
                        this.lbVipName.Text = vipInfoMod.vip_name.Trim();
                        this.lbSumSaleAmt.Text = vipInfoMod.pay_sumamt.ToString("0.00");
                        this.lbRemain.Text = vipInfoMod.residual_amt.ToString("0.00");
                        if (vipInfoMod.residual_amt == new decimal(0))
                        {
                            this.lbPayReAmt.Text = "0.00";
                        }
                        else if (this._savPayState == SavPayState.PayAmt)
                        {
                            // The preview shows the balance after the full cap: residual minus cap
                            // when paying, plus cap for refund and cancel. A zero balance previews
                            // 0.00.
                            this.lbPayReAmt.Text = (vipInfoMod.residual_amt - this._maxPayAmt).ToString("0.00");
                        }
                        else
                        {
                            this.lbPayReAmt.Text = (vipInfoMod.residual_amt + this._maxPayAmt).ToString("0.00");
                        }
                        this._remainAmt = vipInfoMod.residual_amt;
                        this.vipPwd = vipInfoMod.vip_pwd;
                        this.txtVipNo.Text = vipInfoMod.vip_no.Trim();
                        this.txtPhone.Text = string.IsNullOrEmpty(vipInfoMod.mobile) ? "" : vipInfoMod.mobile;
                        this.txtxAmt.Focus();
                        // Refund and cancel submit as soon as the member is accepted.
                        if ((this._savPayState == SavPayState.BackAmt) || (this._savPayState == SavPayState.PayCancel))
                        {
                            this.btnOK_Click(this.btnOK, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the card box, which the code also calls directly after reading, scanning or
        /// pre-filling. It clears every label first, normalises the number and looks it up. An
        /// accepted card rebuilds the gift grid and fills the labels, balance and password.
        /// </summary>
        private void txtVipNo_Validated(object sender, EventArgs e)
        {
            try
            {
                string vipNo = this.txtVipNo.Text.Trim();
                this.lbVipNo.Text = "";
                this.lbVipFlow.Text = "";
                this.lbVipName.Text = "";
                this.lbSumSaleAmt.Text = "0.00";
                this.lbRemain.Text = "";
                this.txtPhone.Text = "";
                this.txtPwd.Text = "";
                if (!(vipNo == ""))
                {
                    // The number passes through ReplaceFix and is then cut to 20 characters. The
                    // cleaned value is written back so later reads use it.
                    vipNo = GFunc.ReplaceFix(vipNo);
                    if (vipNo.Length > 20)
                    {
                        vipNo = vipNo.Substring(0, 20);
                    }
                    this.txtVipNo.Text = vipNo;
                    DataTable vipInfoDt = null;
                    t_zt_vip_info vipInfoMod = null;
                    if (this._spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        vipInfoMod = this.yun.GetVipInfoMod(vipNo);
                    }
                    else
                    {
                        bool num = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";
                        vipInfoDt = this._gInfoBll.GetVipInfoDt(vipNo, num);
                        // Several matches with pos_vipscan "1" open a picker, and closing it
                        // without a choice leaves the labels cleared.
                        if (((vipInfoDt != null) && (num == true)) && (vipInfoDt.Rows.Count > 1))
                        {
                            FrmVipList list = new FrmVipList(vipInfoDt);
                            list.IsInputVip = true;
                            list.FrmTitleTxt = "会员查询";
                            list.ShowDialog();
                            if (list.SelectRow == null)
                            {
                                return;
                            }
                            vipNo = SISString.TryStr(list.SelectRow.Cells["vip_no"].Value).Trim();
                        }
                        else if ((vipInfoDt != null) && (vipInfoDt.Rows.Count == 1))
                        {
                            vipNo = vipInfoDt.Rows[0]["vip_no"].ToString().Trim();
                        }
                        vipInfoMod = this._gInfoBll.GetVipInfoMod(vipNo, true);
                    }
                    // A null result or one without vip_no counts as not found. A locked box is
                    // blanked so the stale number is not reused.
                    if ((vipInfoMod == null) || ((vipInfoMod != null) && string.IsNullOrEmpty(vipInfoMod.vip_no)))
                    {
                        if (!this.txtVipNo.Enabled)
                        {
                            this.txtVipNo.Text = "";
                        }
                        MsgBox.Show("请输入正确的会员卡号！");
                        this.txtVipNo.Focus();
                        this.txtVipNo.SelectAll();
                    }
                    else
                    {
                        if ((this._spCont.Gparam.branchModel == "2") && (vipInfoMod != null))
                        {
                            string branchNo = vipInfoMod.branch_no;
                            if (branchNo != this._spCont.Gparam.BranchNo)
                            {
                                if (!this.txtVipNo.Enabled)
                                {
                                    this.txtVipNo.Text = "";
                                }
                                MsgBox.Show("此卡非本门店卡或非储值卡，不可使用，请重新输入！");
                                this.txtVipNo.Focus();
                                this.txtVipNo.SelectAll();
                                return;
                            }
                        }
                        if (this.VipDataCheck(vipInfoMod))
                        {
                            // With an IC reader, the card's own balance is read here as well.
                            if ((this._spCont.Gparam.VipSavCardType == "1") && this._spCont.Gparam.ICInitBool)
                            {
                                this.icRemainAmt = GFunc.GetCardAmt();
                            }
                            // The grid is rebuilt after txtVipNo holds the cleaned number, so its
                            // gift rows belong to this card.
                            this.InitGivAmtDgv();
                            this.txtVipNo.Text = vipInfoMod.vip_no.Trim();
                            this.lbVipNo.Text = vipInfoMod.vip_no.Trim();
                            this.lbVipFlow.Text = (vipInfoMod.card_flowno == null) ? "" : vipInfoMod.card_flowno.Trim();
                            this.lbVipName.Text = (vipInfoMod.vip_name == null) ? "" : vipInfoMod.vip_name.Trim();
                            this.lbSumSaleAmt.Text = vipInfoMod.pay_sumamt.ToString("0.00");
                            this.lbRemain.Text = vipInfoMod.residual_amt.ToString("0.00");
                            this._remainAmt = vipInfoMod.residual_amt;
                            // For example, a balance of 200 and a cap of 80 preview 120.00 when
                            // paying and 280.00 when refunding.
                            if (vipInfoMod.residual_amt == new decimal(0))
                            {
                                this.lbPayReAmt.Text = "0.00";
                            }
                            else if (this._savPayState == SavPayState.PayAmt)
                            {
                                this.lbPayReAmt.Text = (vipInfoMod.residual_amt - this._maxPayAmt).ToString("0.00");
                            }
                            else
                            {
                                this.lbPayReAmt.Text = (vipInfoMod.residual_amt + this._maxPayAmt).ToString("0.00");
                            }
                            this.vipPwd = vipInfoMod.vip_pwd;
                            this.txtPhone.Text = string.IsNullOrEmpty(vipInfoMod.mobile) ? "" : vipInfoMod.mobile;
                            this.txtxAmt.Focus();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogWriter.WriteErrLog(exception);
                MsgBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Runs the checks that decide whether a found card may be used in the current mode. Each
        /// failure clears the card box, logs, shows a message and returns false.
        /// </summary>
        private bool VipDataCheck(t_zt_vip_info vipInfo)
        {
            string vip_no = vipInfo.vip_no.Trim();
            bool yunVipTypeCheck = false;
            // Yun mode checks the saving flag by the card's type_no, while local mode checks it by
            // card number.
            if (this._spCont.Gparam.Yun_YesOrNo == "1")
            {
                yunVipTypeCheck = this.yun.GetYunVipTypeCheck(vipInfo.type_no, "saving_flag");
            }
            else
            {
                yunVipTypeCheck = this._gTypeBll.GetVipAccOrSavCheck("saving_flag", vip_no);
            }
            if (!yunVipTypeCheck)
            {
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("查询卡号[" + vip_no.Trim() + "]为非储值卡！", false);
                MsgBox.Show("此卡为非储值卡，请插入充值卡！");
                return false;
            }
            // limit_qty at zero or below blocks the card.
            if (vipInfo.limit_qty <= 0)
            {
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("查询卡号[" + vip_no.Trim() + "]已达到限制的消费次数！", false);
                MsgBox.Show("此卡已达到限制的消费次数,不能再消费！");
                return false;
            }
            // Only status "0" is usable. Statuses 2, 3 and 4 get their own message text, and any
            // other value gets a generic one.
            if (!vipInfo.status.Equals("0"))
            {
                string str2 = "无效";
                switch (vipInfo.status)
                {
                    case "2":
                        str2 = "挂失";
                        break;

                    case "3":
                        str2 = "作废";
                        break;

                    case "4":
                        str2 = "黑名单";
                        break;
                }
                string format = "当前充值卡处于{0}状态，不能使用!";
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                format = string.Format(format, str2);
                LogWriter.WriteLog("查询卡号[" + vip_no.Trim() + "]" + format + "！", false);
                MsgBox.Show(format);
                return false;
            }
            // Valid only from start_date to end_date against the local clock.
            if ((vipInfo.start_date > DateTime.Now) || (vipInfo.end_date < DateTime.Now))
            {
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("查询会员卡号[" + vip_no.Trim() + "]已超过有效期！", false);
                MsgBox.Show("当前充值卡已超过有效期，不能使用！");
                return false;
            }
            // VipSavRange "1" limits the card to its issuing branch.
            if ((vipInfo.branch_no != this._spCont.Gparam.BranchNo) && (this._spCont.Gparam.VipSavRange == "1"))
            {
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！", false);
                MsgBox.Show("当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！");
                return false;
            }
            string s = GFunc.GetSysValue(GFunc.SysType, "pos_sav_min");
            if (string.IsNullOrEmpty(s))
            {
                s = "0";
            }
            decimal num = decimal.Parse(s);
            // Stricter than btnOK_Click: a balance equal to the reserve is rejected here. For
            // example, a balance of 50 with a reserve of 50 is refused at lookup.
            if (((num > new decimal(0)) && (this._savPayState == SavPayState.PayAmt)) && ((vipInfo.residual_amt - num) <= new decimal(0)))
            {
                this.txtVipNo.Text = "";
                this.txtVipNo.Focus();
                LogWriter.WriteLog("此卡已超过留底余额，卡[" + vipInfo.vip_no.Trim() + "]不可支付！", false);
                MsgBox.Show("此卡可用余额[" + vipInfo.residual_amt.ToString("0.00") + "]低于留底金额[" + num.ToString("0.00") + "]，不可支付！");
                return false;
            }
            // Here a card is refused once today's or this month's usage already reaches the limit,
            // without the amount to be paid. Both checks are skipped in yun mode, and btnOK_Click
            // repeats them with the amount.
            if (this._savPayState == SavPayState.PayAmt)
            {
                decimal num2 = new decimal(0);
                string str5 = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_peramount"));
                if (string.IsNullOrEmpty(str5))
                {
                    str5 = "";
                }
                if (((str5.Length > 2) && str5.Substring(0, 1).Equals("1")) && (this._spCont.Gparam.Yun_YesOrNo != "1"))
                {
                    decimal num3 = decimal.Parse(str5.Substring(2));
                    if (num3 > new decimal(0))
                    {
                        num2 = this._gPosVipPayBll.SavCardTodayPayAmt(this._spCont.Gparam.BranchNo, vip_no);
                    }
                    if (num3 <= num2)
                    {
                        this.txtVipNo.Text = "";
                        this.txtVipNo.Focus();
                        string str6 = string.Format("当前充值卡每日消费限额{0}元,今日已消费{1}元!", num3.ToString("0.00"), num2.ToString("0.00"));
                        LogWriter.WriteLog(str6, false);
                        MsgBox.Show(str6);
                        return false;
                    }
                }
                str5 = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_month_amt"));
                if (string.IsNullOrEmpty(str5))
                {
                    str5 = "";
                }
                if (((str5.Length > 2) && str5.Substring(0, 1).Equals("1")) && (this._spCont.Gparam.Yun_YesOrNo != "1"))
                {
                    num2 = new decimal(0);
                    decimal num4 = decimal.Parse(str5.Substring(2));
                    if (num4 > new decimal(0))
                    {
                        num2 = this._gPosVipPayBll.SavCardMonthPayAmt(this._spCont.Gparam.BranchNo, vip_no);
                    }
                    if (num4 <= num2)
                    {
                        this.txtVipNo.Text = "";
                        this.txtVipNo.Focus();
                        string str7 = string.Format("当前充值卡每月消费限额{0}元,本月已消费{1}元!", num4.ToString("0.00"), num2.ToString("0.00"));
                        LogWriter.WriteLog(str7, false);
                        MsgBox.Show(str7);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Clicking runs the same placeholder selection as entering the box.
        /// </summary>
        private void txtxAmt_Click(object sender, EventArgs e)
        {
            this.txtxAmt_Enter(null, null);
        }

        /// <summary>
        /// In pay mode the full-payment placeholder is selected, so the first keystroke replaces
        /// it.
        /// </summary>
        private void txtxAmt_Enter(object sender, EventArgs e)
        {
            if ((this._savPayState == SavPayState.PayAmt) && this.txtxAmt.Text.Equals("默认付全款"))
            {
                this.txtxAmt.SelectAll();
                this.txtxAmt.Focus();
            }
        }

        /// <summary>
        /// Lets control characters such as backspace through and accepts digits and a single
        /// decimal point. For example, typing '.' into "12.5" is ignored.
        /// </summary>
        private void txtxAmt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar > '\x001f')
            {
                if (e.KeyChar == '.')
                {
                    if (this.txtxAmt.Text.IndexOf('.') >= 0)
                    {
                        e.Handled = true;
                    }
                }
                else if (!char.IsDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// On leaving, any value other than the pay-mode placeholder must parse and must not exceed
        /// the cap, or focus returns to the box.
        /// </summary>
        private void txtxAmt_Leave(object sender, EventArgs e)
        {
            if ((this._savPayState != SavPayState.PayAmt) || !this.txtxAmt.Text.Equals("默认付全款"))
            {
                decimal num = new decimal(0);
                if (!decimal.TryParse(this.txtxAmt.Text.Trim(), out num))
                {
                    MsgBox.Show("现付金额输入错误!");
                    this.txtxAmt.SelectAll();
                    this.txtxAmt.Focus();
                }
                else if (num > this._maxPayAmt)
                {
                    MsgBox.Show("现付金额必须小于应付金额!");
                    this.txtxAmt.SelectAll();
                    this.txtxAmt.Focus();
                }
            }
        }

        public string savVipNo
        {
            get
            {
                return this._savVipNo;
            }
        }

        public decimal SavVipAmt
        {
            get
            {
                return this._savVipAmt;
            }
        }

        public string faceId
        {
            get
            {
                return this._faceId;
            }
            set
            {
                this._faceId = value;
            }
        }

        /// <summary>
        /// Wraps _remainAmt. btnOK_Click reads it for balance, reserve and cap checks, and both
        /// validators set the field.
        /// </summary>
        public decimal RemainAmt
        {
            get
            {
                return this._remainAmt;
            }
            set
            {
                this._remainAmt = value;
            }
        }
    }
}
