/*
 * Looks up a stored-value member card, shows its details and the matching top-up promotion plans,
 * and records a top-up against it. Load checks the open right, fills the combo lists, reads system
 * switches, builds the plan grid and the toolbar. A card number from the keyboard, F1 or the IC
 * reader goes through btnQuery_Click, which validates the card, fills the read-only member fields
 * and stores the number in txtVipNo.Tag as the marker of a loaded card. Leaving the amount box
 * reloads the plans and totals their gifts. btnAdd_Click then validates, optionally takes a mobile
 * payment through SissPay, saves the gift rows and the recharge record, writes the chip balance,
 * and either raises EventActionDown with JSON or prints a receipt before re-querying the card. The
 * fields ReadIC, ZXAdd and txtVipNo.Tag carry state between these handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

using PubVIP.Properties;

namespace PubVIP
{
    /// <summary>
    /// 会员储值充值
    /// </summary>
    public partial class FrmVipSavingAdd : FrmBase
    {
        /// <summary>
        /// The handler receives the JSON form of a ResponsePOSVipPayCharge, built only after the
        /// recharge record has been saved.
        /// </summary>
        public delegate void EventActionHandler(string dataJson);
        /// <summary>
        /// When a subscriber is attached, btnAdd_Click also builds a t_rm_payflow for the save and
        /// reports through this event instead of printing. It reads parm.shift_no on that path, so
        /// a subscriber needs the form built with a non-null parm.
        /// </summary>
        public event EventActionHandler EventActionDown;
        /// <summary>
        /// Only the two-argument constructor turns this into the three grant flags; the
        /// parameterless one leaves MenuModel untouched.
        /// </summary>
        private string _grantString = "1";
        private SpContext _spCon; //工具类
        /// <summary>
        /// Replaced on every InitDgvData call and bound to the grid as its DtSource.
        /// </summary>
        private DataTable _dtSource;	// 查询结果集
        /// <summary>
        /// Set true by btnGetIC_Click only when its lookup loaded a card. Cleared by btnQuery_Click
        /// when a different number is searched, and by btnAdd_Click once it commits to writing the
        /// chip, so every chip write needs a fresh read.
        /// </summary>
        private bool ReadIC;		// 是否读IC
        /// <summary>
        /// Read once in Load; when true, btnAdd_Click skips its "must be positive" checks and
        /// nudAddAmt_Leave skips gift totals for negative amounts.
        /// </summary>
        private bool AddAmtMinus;	// 充值金额是否允许负数
        private bool AddSetFlow;	// 导入系统卡面卡号到会员卡号
        private bool NoInputVipNo;	// 不允许收银输入卡号（扫码器专用）
        /// <summary>
        /// Set by btnAdd_Click; a positive top-up with a special-purpose row skips the cloud save.
        /// </summary>
        private bool ZXAdd;         //是否有专项充值
        /// <summary>
        /// Only its shift_no is read, when EventActionDown has a subscriber.
        /// </summary>
        private PromVipSavingClass parm;
        /// <summary>
        /// 查询所需数据
        /// </summary>
        public List<string> QueryValues { get; set; }
        private GVipInfoBll _gvipBll = new GVipInfoBll();	//Bll 会员基础信息
        private GVipSundryBll gVipSBll = new GVipSundryBll();	//Bll 会员储值相关信息
        private GVipTypeBll gVipTBll = new GVipTypeBll();	//Bll 会员类型
        private YunVipBll yunVip = new YunVipBll();			// Bll 云会员
        /// <summary>
        /// Static Init
        /// </summary>
        public FrmVipSavingAdd()
        {
            // Unlike the other constructor, this one leaves QueryValues unset, and GetColumns
            // writes its first element.
            InitializeComponent();
            // Shared context; its Gparam settings (branch, operator, cloud mode, card type,
            // payment settings) are read throughout the form.
            _spCon = SpContext.GetMcContext();
        }

        /// <summary>
        /// Dynamic Init
        /// </summary>
        /// <param name="grantString">权限字符（1位：查1增2删3）</param>
        public FrmVipSavingAdd(string grantString, PromVipSavingClass _parm = null)
        {
            _grantString = grantString;
            parm = _parm;
            // An empty grant string gives all three rights.
            if (_grantString == "")
            {
                _grantString = "111";
            }
            else if (_grantString.Length < 3)
            {
                // Missing positions are filled with "1": "1" becomes "111" and "10" becomes "101".
                // Strings of three or more are kept, and only the first three characters are read.
                _grantString = (_grantString + "111").Substring(0, 3);
            }
            // Position 0 is the open right checked in Load, position 1 the top-up right that
            // LoadToolBar maps onto tliAdd, and position 2 the delete right.
            MenuModel.GrantOpen = (_grantString.Substring(0, 1) == "1" ? true : false);
            MenuModel.GrantEdit = (_grantString.Substring(1, 1) == "1" ? true : false);
            MenuModel.GrantDelete = (_grantString.Substring(2, 1) == "1" ? true : false);

            InitializeComponent();
            _spCon = SpContext.GetMcContext();
            // One element so GetColumns can overwrite index 0 before building the branch lookup.
            QueryValues = new List<string>() { string.Empty };
        }
        #region 窗体加载
        /// <summary>
        /// The order matters: the combos are filled before InitDgvData, which reads ucbVipType.Id.
        /// Toolbar items must exist before the hotkeys look them up by name.
        /// </summary>
        private void FrmVipSavingAdd_Load(object sender, EventArgs e)
        {
            //初始化打印机
            GPrinter.Init(false);
            //验证是否有权限打开
            if (!MenuModel.GrantOpen)
            {
                // Without the open right the form closes during Load, before any setup runs (closed, not disposed:
                // ShowDialog is still running).
                MsgBox.Show("您没有打开中台会员充值的权限！请于管理员联系！");
                Close();
                return;
            }
            //初始化界面
            InitBorder();
            //初始化会员状态
            InitVipComb(ucbStatus, "status");
            //初始化会员储值支付方式
            InitVipComb(ucbPayWay, "pay_way2");
            //初始化会员类型
            InitVipComb(ucbVipType, "type");
            //设置默认付款方式为现金
            ucbPayWay.ComboBoxObject.SelectedIndex = 1;
            //初始化Grid
            InitDgvData();
            //允许负数充值判断
            AddAmtMinus = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "pos_sav_plus")) == "1";
            //导入系统卡面卡号到会员卡号
            AddSetFlow = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "can_card_no")) == "1";
            //返券客扫码设备不允许收银员输入
            NoInputVipNo = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "sav_card_no")) == "1";
            // The clearing timer runs only when this switch is on; timer1_Tick then wipes the card
            // box only while it has focus.
            if (NoInputVipNo)
            {

                // The setting is in seconds and timer intervals are in milliseconds. A missing,
                // non-numeric, zero or negative setting becomes 600.
                string SaveTime = GFunc.SIIniFile.GetLocalSysParam("pos", "saveCardClearTime", "600", _spCon.Gparam.IniFilePath);
                int interval = SISString.TryInt(SaveTime, 600);
                if (interval <= 0)
                {
                    interval = 600;
                }
                // For example, a setting of "30" gives 30000 ms, and the default 600 gives 600000
                // ms.
                this.timer1.Interval = interval * 1000;
                this.timer1.Enabled = true;
            }
            // 初始化工具栏
            LoadToolBar();
            //界面分值
            groupBoxEx2.Height = this.Height - tlTitle.Height - groupBoxEx1.Height - groupBoxEx3.Height;
        }
        #endregion
        #region 窗体显示
        /// <summary>
        /// Focus is set in Shown rather than Load because the control is not yet visible during
        /// Load.
        /// </summary>
        private void FrmVipSavingAdd_Shown(object sender, EventArgs e)
        {
            txtVipNoSel.Focus();
        }
        #endregion
        #region 工具条
        /// <summary>
        /// 功能菜单
        /// </summary>
        protected virtual void LoadToolBar()
        {
            // Items get names because other code finds them by key: the F2 and F5 hotkeys check
            // tliReadIC and tliAdd, and btnGetIC_Click also uses tliReadIC's Enabled state as a
            // busy flag.
            ToolStripItem toolItem;
            // 创建toolItem
            toolItem = tlTitle.Items.Add("查询(&F1)", Resources.查询, this.tlTitle_Query);
            // 定义文字与图标的排列方式：文字在下、图标在上
            toolItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolItem.Name = "tliQuery";

            toolItem = tlTitle.Items.Add("读卡(&F2)", Resources.读IC卡, this.tlTitle_ReadIC);
            // 定义文字与图标的排列方式：文字在下、图标在上
            toolItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolItem.Name = "tliReadIC";

            toolItem = tlTitle.Items.Add("充值(&F5)", Resources.保存, this.tlTitle_Add);
            // 定义文字与图标的排列方式：文字在下、图标在上
            toolItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolItem.Name = "tliAdd";

            toolItem = tlTitle.Items.Add("退出(Esc)", Resources.退出, this.tlTitle_Esc);
            // 定义文字与图标的排列方式：文字在下、图标在上
            toolItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolItem.Name = "tliClose";
            // Right alignment puts the exit item at the far end of the strip.
            toolItem.Alignment = ToolStripItemAlignment.Right;
            if (MenuModel != null)
            {
                if (MenuModel.GrantOpen == false)
                {
                    tlTitle.Items["tliQuery"].Enabled = false;
                }
                // A missing top-up right disables tliAdd, which also blocks F5 in
                // FrmVipSavingAdd_KeyDown.
                if (MenuModel.GrantEdit == false)
                {
                    tlTitle.Items["tliAdd"].Enabled = false;
                }
            }
            // Card reading is only offered when the stored-value card type setting is "1". F2 and
            // btnGetIC_Click both respect this.
            if (_spCon.Gparam.VipSavCardType != "1")
            {
                tlTitle.Items["tliReadIC"].Enabled = false;
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tlTitle_Query(object sender, EventArgs e)
        {
            // The toolbar handlers forward null sender and args; the button handlers never read
            // them.
            btnQuery_Click(null, null);
        }

        /// <summary>
        /// 读卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tlTitle_ReadIC(object sender, EventArgs e)
        {
            btnGetIC_Click(null, null);
        }

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tlTitle_Add(object sender, EventArgs e)
        {
            btnAdd_Click(null, null);
        }

        /// <summary>
        /// 打印收据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tlTitle_Print(object sender, EventArgs e)
        {
            btnPrint_Click(null, null);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void tlTitle_Esc(object sender, EventArgs e)
        {
            btnEsc_Click(null, null);
        }

        #endregion

        #region 查询会员信息
        /// <summary>
        /// Clears every top-up input first, so a newly loaded card never inherits the previous
        /// amounts, gifts or memo. Each failed check shows a message and usually clears the input.
        /// The info panel and txtVipNo.Tag keep the previously loaded card until a lookup succeeds.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            nudAddAmt.Value = 0;
            nudPayAmt.Value = 0;
            nudGivAmt.Value = 0;
            nudGivAcc.Value = 0;
            txtMemo.Text = "";
            ckbGivCheck.Checked = false;
            // Called directly because setting Checked to false when it is already false raises no
            // CheckedChanged, and nudCheckAmt must end up disabled.
            ckbGivCheck_CheckedChanged(null, null);
            string strVipNo = txtVipNoSel.Text;
            // If a number other than the chip-read card is searched, the chip mark is dropped so
            // the later top-up does not write the chip of a different card.
            if (ReadIC && strVipNo != txtVipNo.Text)
            {
                ReadIC = false;
            }
            // An empty box returns silently after the amounts have been cleared.
            if (string.IsNullOrEmpty(strVipNo) || strVipNo == "")
            {
                return;
            }
            //云会员查询
            if (_spCon.Gparam.Yun_YesOrNo == "1")
            {
                // strVipNo is passed by ref, so the number looked up next is whatever VipInfoCheck
                // leaves in it.
                if (AddSetFlow && !yunVip.VipInfoCheck(ref strVipNo))
                {//如果设置了可以使用系统卡号
                    MsgBox.Show("输入的会员卡号不存在！请重试！");
                    txtVipNoSel.Focus();
                    txtVipNoSel.Text = "";
                    return;
                }
            }
            t_zt_vip_info gviMod = new t_zt_vip_info();
            bool getCheck = false;
            if (_spCon.Gparam.Yun_YesOrNo == "1")
            {
                gviMod = this.yunVip.GetVipInfoMod(strVipNo);
            }
            else
            {
                /// 会员卡是否允许查询到系统卡
                if (AddSetFlow)
                {
                    // When system card numbers are allowed, the input can match several rows. More
                    // than one opens a picker, none is an error, and exactly one supplies its
                    // vip_no for the lookup below.
                    DataTable dtRow = this._gvipBll.GetVipInfoDt(strVipNo, AddSetFlow);
                    if (dtRow != null && dtRow.Rows.Count > 1)
                    {
                        FrmVipList frmVip = new FrmVipList(dtRow);
                        frmVip.IsInputVip = true;
                        frmVip.FrmTitleTxt = "会员查询";
                        frmVip.ShowDialog();
                        if (frmVip.SelectRow == null)
                        {
                            // Closing the picker without a selection returns with no message and
                            // leaves the input in place.
                            return;
                        }
                        else
                        {
                            strVipNo = SISString.TryStr(frmVip.SelectRow.Cells["vip_no"].Value).Trim();
                        }
                    }
                    else if (dtRow == null || (dtRow != null && dtRow.Rows.Count <= 0))
                    {
                        MsgBox.Show("输入的会员卡号信息不存在！请重试！");
                        txtVipNoSel.Focus();
                        txtVipNoSel.Text = "";
                        return;
                    }
                    else if (dtRow != null && dtRow.Rows.Count == 1)
                    {
                        strVipNo = dtRow.Rows[0]["vip_no"].ToString().Trim();
                    }
                }
                gviMod = this._gvipBll.GetVipInfoMod(strVipNo, true);
            }
            if (gviMod == null)
            {
                MsgBox.Show("输入的会员卡号不存在！请重试！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }

            // A model with an empty vip_no counts as not found or out of date.
            if (gviMod != null && string.IsNullOrEmpty(gviMod.vip_no))
            {
                MsgBox.Show("输入的会员卡号不存在或不再有效期内！请重试！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }
            //会员默认设置门店必须是此门店发的会员卡才可以在此门店充值
            if (_spCon.Gparam.branchModel == "2" && gviMod != null && gviMod.branch_no != _spCon.Gparam.BranchNo)
            {
                MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }
            if (_spCon.Gparam.Yun_YesOrNo == "1")
            {
                getCheck = this.yunVip.GetYunVipTypeCheck(gviMod.type_no, "saving_flag");

            }
            else
            {
                getCheck = this.gVipTBll.GetVipSavCheck("saving_flag", gviMod.type_no);
            }
            if (!getCheck)
            {
                MsgBox.Show("输入的会员卡号为非储值卡！请重试！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }
            // Only status "0" passes. The date test compares with today's date, so a card that
            // starts or ends today is accepted.
            if (gviMod.status != "0")
            {
                MsgBox.Show("输入的会员卡号状态异常，不能充值，请重试！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }
            else if ((gviMod.start_date != null && gviMod.start_date > DateTime.Now.Date) || (gviMod.end_date != null && gviMod.end_date < DateTime.Now.Date))
            {
                MsgBox.Show("输入的会员卡不在有效期内，不能充值，请重试！");
                txtVipNoSel.Focus();
                txtVipNoSel.Text = "";
                return;
            }
            // Uses the same 9999999 cap that btnAdd_Click applies to balance plus top-up, which is
            // also nudAddAmt's maximum.
            if (gviMod.residual_amt > 9999999)
            {
                MsgBox.Show("输入的会员卡余额超大，请确认后重试！");
                return;
            }
            // Only txtVipNo is cleared here. Its text then differs from txtVipNo.Tag, so
            // btnAdd_Click refuses until another lookup succeeds.
            if (gviMod.branch_no != _spCon.Gparam.BranchNo && _spCon.Gparam.VipSavRange == "1")
            {
                txtVipNo.Text = "";
                txtVipNo.Focus();
                LogWriter.WriteLog("当前设置会员使用范围为仅发卡门店使用，卡[" + gviMod.vip_no.Trim() + "]不能在本门店使用！", false);
                MsgBox.Show("当前设置会员使用范围为仅发卡门店使用，卡[" + gviMod.vip_no.Trim() + "]不能在本门店使用！");
                return;
            }
            // Success path: the panel shows the card's stored values. nudRedAmount is the balance
            // that the receipt and the event result add the top-up to.
            txtVipNo.Text = gviMod.vip_no;
            txtVipFlow.Text = gviMod.card_flowno;
            txtVipName.Text = gviMod.vip_name;
            txtSocial.Text = gviMod.social_id;
            ucbStatus.Id = gviMod.status;
            txtMobile.Text = gviMod.mobile;
            nudRedAmount.Value = gviMod.residual_amt;
            nudAccIntegral.Value = gviMod.acc_integral;
            ucbVipType.Id = gviMod.type_no;
            // The search box is replaced by the stored card number, so a face number or other
            // input becomes the canonical vip_no.
            txtVipNoSel.Text = gviMod.vip_no;
            // The Tag is the loaded-card marker that btnAdd_Click compares with txtVipNo.Text.
            txtVipNo.Tag = gviMod.vip_no;
            txtVipNo.Text = gviMod.vip_no;
        }
        #endregion

        #region 充值
        /// <summary>
        /// 会员充值
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Order: validate the inputs, take the payment, build the recharge and gift rows, save
            // to the cloud when needed, save the gift rows, save the recharge record, then write
            // the chip and report. Any exception is shown and logged by the catch below.
            try
            {
                // Ensures the amounts are applied to the card from the last successful lookup and
                // not to edited text.
                if (txtVipNo.Tag == null || txtVipNo.Tag.ToString() != txtVipNo.Text.Trim())
                {
                    MsgBox.Show("请先查询正确的会员卡号！");
                    return;
                }
                string vipNo = txtVipNo.Text;
                if (string.IsNullOrEmpty(vipNo) || vipNo == "")
                {
                    MsgBox.Show("请先查询会员信息！请重试！");
                    txtVipNoSel.Focus();
                    txtVipNoSel.SelectAll();
                    return;
                }

                decimal redAmt = 0;
                // With negatives not allowed, both amounts must be above zero. With negatives
                // allowed, the checks below still hold: add -50 with pay -50 passes, while both
                // zero, or add 100 with pay 0, is rejected.
                if (nudAddAmt.Value <= 0 && !AddAmtMinus)
                {
                    MsgBox.Show("请输入正确的充值金额！");
                    nudAddAmt.Focus();
                    return;
                }
                if (nudPayAmt.Value <= 0 && !AddAmtMinus)
                {
                    MsgBox.Show("请输入正确的支付金额！");
                    nudPayAmt.Focus();
                    return;
                }
                if (nudAddAmt.Value == 0 && nudPayAmt.Value == 0)
                {
                    MsgBox.Show("请输入充值金额！");
                    nudPayAmt.Focus();
                    return;
                }
                if (nudAddAmt.Value > 0 && nudPayAmt.Value <= 0)
                {
                    MsgBox.Show("请输入正确的支付金额！");
                    nudPayAmt.Focus();
                    return;
                }
                // For example, adding 100 while paying 120 needs the operator's confirmation.
                if (nudPayAmt.Value > nudAddAmt.Value)
                {
                    if (MsgBox.ShowYesNo("支付金额比充值金额大，请确认？") != DialogResult.Yes)
                    {
                        return;
                    }
                }
                if (nudGivAmt.Value > 0)
                {
                    redAmt = 0;
                }
                // For example, a balance of 9999000 plus 1000 gives 10000000, which exceeds
                // 9999999 and is refused.
                if (nudAddAmt.Value + nudRedAmount.Value > 9999999)
                {
                    MsgBox.Show("输入的会员卡余额超大，请确认后重试！");
                    return;
                }
                if (ckbGivCheck.Checked && nudGivAmt.Value <= 0)
                {
                    MsgBox.Show("选择了赠送金额每日限付金额，请输入正确的赠送金额！");
                    return;
                }
                // Load selects index 1 as the default, so this only fails when the list has no
                // usable entry there or the selection was cleared.
                if (ucbPayWay.Id.Length <= 0)
                {
                    MsgBox.Show("请选择正确的付款方式！");
                    return;
                }
                string tradeNo = string.Empty;   //支付返回的交易单号
                string payWay = ucbPayWay.Id;   //付款方式
                // The flow number is made before payment so the payment module uses it as the
                // merchant order number. SissPay then checks that the returned number contains it.
                string flow_no = GetFlowNo();   //流水号
                //支付宝或微信支付
                if (payWay == "SXP")
                {
                    // On success SissPay replaces payWay with the code of the mobile method
                    // actually used and fills tradeNo. A false result aborts before anything is
                    // saved.
                    if (!SissPay(nudPayAmt.Value, flow_no, ref payWay, ref tradeNo))
                    {
                        return;
                    }
                }

                //新建一个数据流水对象
                t_zt_vip_recharge_flow vipSavingMod = new t_zt_vip_recharge_flow();
                vipSavingMod.vip_no = txtVipNo.Text;
                vipSavingMod.branch_no = _spCon.Gparam.BranchNo;
                // "1" marks a normal top-up; the special-purpose branch below changes it to "6".
                vipSavingMod.oper_type = "1";
                vipSavingMod.pay_way = payWay;
                vipSavingMod.coin_rate = 1;	// 新增主币比率
                vipSavingMod.add_amt = nudAddAmt.Value;
                vipSavingMod.pay_amt = nudPayAmt.Value;
                // Gift money is recorded as separate rows in addGiftList; redAmt is 0 here.
                vipSavingMod.giv_amt = redAmt;
                vipSavingMod.giv_acc = nudGivAcc.Value;
                // The daily limit amount is stored only when the checkbox is ticked; otherwise
                // limit_type "0" is saved with no limit amount.
                if (ckbGivCheck.Checked)
                {
                    vipSavingMod.limit_type = "1";
                    vipSavingMod.limit_amt = nudCheckAmt.Value;
                }
                else
                {
                    vipSavingMod.limit_type = "0";
                }
                vipSavingMod.oper_id = _spCon.Gparam.OperId;
                vipSavingMod.oper_date = DateTime.Now;
                vipSavingMod.memo = txtMemo.Text;
                vipSavingMod.flow_no = flow_no;
                //待添加赠送明细list
                List<t_zt_vip_savgiv_flow> addGiftList = new List<t_zt_vip_savgiv_flow>();
                ZXAdd = false;
                if (dgvVipDis.RowCount > 0)
                {
                    // i numbers the gift rows from 1 in grid order, and the special-purpose row
                    // takes the next number. For example, two selected rows get 1 and 2, and the
                    // special row gets 3.
                    int i = 1;
                    bool isAddFlag = false;
                    decimal rate_num = 0;
                    decimal rateType = 0;
                    decimal limitAmt = 0;
                    string tmp_limittype = string.Empty;
                    string tmp_checkCls = string.Empty;
                    string tmp_planno = string.Empty;
                    DateTime? sBigen_date = null;
                    DateTime? sEnd_date = null;
                    #region 赠送
                    foreach (DataGridViewRow dr in dgvVipDis.Rows)
                    {
                        // Only selected rows of send type "0" (money) become gift rows. Points
                        // rows reach the record only through nudGivAcc as giv_acc.
                        if ("1" == SISString.TryStr(dr.Cells["is_sel"].Value).Trim()
                            //验证赠送类型 在为固定类型的时候判断
                             && "0" == SISString.TryStr(dr.Cells["send_type"].Value).Trim())
                        {
                            t_zt_vip_savgiv_flow SavgiveMod = new t_zt_vip_savgiv_flow();
                            SavgiveMod.vip_no = vipSavingMod.vip_no;
                            SavgiveMod.branch_no = _spCon.Gparam.BranchNo;
                            SavgiveMod.add_flowno = vipSavingMod.flow_no;
                            SavgiveMod.flow_id = i;
                            SavgiveMod.givamt_type = "0";
                            if (SISString.TryStr(dr.Cells["mult_flag"].Value) == "1")
                            {
                                decimal addAmt = SISString.TryDec(nudAddAmt.Value);
                                decimal startAmt = SISString.TryDec(dr.Cells["start_amt"].Value);
                                // Multiples are whole steps of start_amt. For example, adding 250
                                // with start 100 and gift 20 gives truncate(2.5)=2, so 40. A
                                // start_amt of 0 throws DivideByZeroException, which the outer
                                // catch reports.
                                decimal multNum = Math.Truncate(addAmt / startAmt);
                                decimal givAmt = multNum * SISString.TryDec(dr.Cells["gift_amt"].Value);
                                SavgiveMod.giv_amt = givAmt;
                            }
                            else
                            {
                                SavgiveMod.giv_amt = SISString.TryDec(dr.Cells["gift_amt"].Value);
                            }
                            // The gift row's pay_rate takes the plan's giv_rate, while rate_num
                            // keeps the plan's pay_rate for the special-purpose row built below.
                            SavgiveMod.pay_rate = SISString.TryDec(dr.Cells["giv_rate"].Value);
                            rate_num = SISString.TryDec(dr.Cells["pay_rate"].Value);
                            // These tmp_ values are overwritten by each selected row, so the
                            // special-purpose row takes the last selected row's settings.
                            tmp_limittype = SISString.TryStr(dr.Cells["limit_type"].Value);
                            tmp_checkCls = SISString.TryStr(dr.Cells["check_cls"].Value);
                            SavgiveMod.limit_type = tmp_limittype;
                            SavgiveMod.check_cls = tmp_checkCls;
                            // A check_cls longer than one character marks the top-up as
                            // special-purpose and adds an extra row after the loop.
                            if (!string.IsNullOrEmpty(SavgiveMod.check_cls) && SavgiveMod.check_cls.Length > 1)
                            {
                                isAddFlag = true;
                            }
                            SavgiveMod.begin_date = SISString.TryDateTime(dr.Cells["valid_bdate"].Value);
                            // The end date is moved to 23:59:59 of that day, so the gift stays
                            // usable through its last day. A null valid_edate throws here.
                            string endDate = SISString.TryDateTime(dr.Cells["valid_edate"].Value).Value.Date.ToString("yyyy-MM-dd");
                            SavgiveMod.end_date = SISString.TryDateTime(endDate + " 23:59:59");
                            sBigen_date = SISString.TryDateTime(dr.Cells["begin_date"].Value);
                            // end_date is cast directly to DateTime, unlike begin_date, which goes
                            // through TryDateTime.
                            sEnd_date = SISString.TryDateTime(((DateTime)dr.Cells["end_date"].Value).Date.ToString("yyyy-MM-dd") + " 23:59:59");
                            SavgiveMod.oper_id = vipSavingMod.oper_id;
                            SavgiveMod.oper_date = vipSavingMod.oper_date;
                            tmp_planno = SISString.TryStr(dr.Cells["plan_no"].Value);
                            SavgiveMod.plan_no = tmp_planno;
                            SavgiveMod.memo = "会员充值-赠送金额";
                            rateType = SISString.TryDec(dr.Cells["rate_type"].Value);
                            limitAmt = SISString.TryDec(dr.Cells["buy_fullamt"].Value);

                            SavgiveMod.num1 = rateType;//用num1储存比率类型
                            SavgiveMod.num2 = limitAmt;//用num2储存金额

                            addGiftList.Add(SavgiveMod);
                            i++;
                        }
                    }
                    #endregion
                    #region 专项充值
                    if (isAddFlag)
                    {
                        // ZXAdd is cleared at the start of each top-up, so only a top-up that
                        // builds a special-purpose row skips the cloud save.
                        ZXAdd = true;
                        // The special-purpose row carries the whole top-up amount as giv_amt with
                        // givamt_type "1". The main record's oper_type and memo switch to the
                        // special-purpose values.
                        t_zt_vip_savgiv_flow SavgiveMod = new t_zt_vip_savgiv_flow();
                        SavgiveMod.vip_no = vipSavingMod.vip_no;
                        SavgiveMod.branch_no = _spCon.Gparam.BranchNo;
                        SavgiveMod.add_flowno = vipSavingMod.flow_no;
                        SavgiveMod.flow_id = i;
                        SavgiveMod.givamt_type = "1";//为专项充值
                        SavgiveMod.giv_amt = vipSavingMod.add_amt;
                        SavgiveMod.pay_rate = rate_num;
                        SavgiveMod.limit_type = tmp_limittype;
                        SavgiveMod.check_cls = tmp_checkCls;
                        if (!string.IsNullOrEmpty(SavgiveMod.check_cls) && SavgiveMod.check_cls.Length > 2)
                        {
                            isAddFlag = true;
                        }
                        SavgiveMod.begin_date = sBigen_date;
                        SavgiveMod.end_date = sEnd_date;
                        SavgiveMod.oper_id = vipSavingMod.oper_id;
                        SavgiveMod.oper_date = vipSavingMod.oper_date;
                        SavgiveMod.plan_no = tmp_planno;
                        SavgiveMod.memo = "会员充值-专项储值金额";
                        vipSavingMod.oper_type = "6";
                        vipSavingMod.memo = "会员充值-专项储值金额";
                        SavgiveMod.num1 = rateType;//用num1储存比率类型
                        SavgiveMod.num2 = limitAmt;//用num2储存金额
                        addGiftList.Add(SavgiveMod);
                    }
                    #endregion
                }

                 // Appends the mobile payment's order number; it stays empty for other payment
                 // methods.
                 vipSavingMod.memo += tradeNo;
                decimal vipRedualAmt = 0;
                bool writeIC = false;
                /// IC+
                if (_spCon.Gparam.VipSavCardType == "1" && this.ReadIC && _spCon.Gparam.ICInitBool)
                {
                    /// 查询代收款余额
                    if (_spCon.Gparam.Yun_YesOrNo == "1")
                    {
                        // The chip balance is computed from the stored balance rather than the
                        // panel. For example, a stored 80 plus a top-up of 100 gives 180.
                        vipRedualAmt = yunVip.GetVipSavRedualAmt(vipSavingMod.vip_no);
                    }
                    else
                    {
                        vipRedualAmt = this._gvipBll.GetVipNoRedualAmt(vipSavingMod.vip_no);
                    }
                    vipRedualAmt = vipRedualAmt + vipSavingMod.add_amt + redAmt;
                    writeIC = true;
                    // Cleared here, before saving, so a retry needs a fresh card read whatever the
                    // result of the save.
                    this.ReadIC = false;
                }
                //插入充值记录，更新会员余额，插入赠送充值纪录,

                var controlBool = false;
                // Positive top-ups without a special-purpose row, and negative ones, are saved to
                // the cloud first. A zero amount, or a special-purpose positive top-up, skips the
                // cloud. A failed cloud save returns with no message.
                if (_spCon.Gparam.Yun_YesOrNo == "1" && vipSavingMod.add_amt > 0 && !ZXAdd)
                {
                    controlBool = yunVip.SaveVipSavingAdd(vipSavingMod);
                    // The memo is replaced after the cloud call, so the local save below stores
                    // this label instead of the typed memo and trade number.
                    vipSavingMod.memo = "云会员充值";
                }
                else if (_spCon.Gparam.Yun_YesOrNo == "1" && vipSavingMod.add_amt < 0)
                {
                    controlBool = yunVip.SaveVipSavingAdd(vipSavingMod);
                    vipSavingMod.memo = "云会员反充值";
                }
                else controlBool = true;
                if (!controlBool) return;

                // The gift rows are saved before the main record; if they fail, no recharge record
                // is written.
                if (addGiftList.Count > 0)
                {
                    controlBool = gVipSBll.SaveVipSavingZXAdd(addGiftList);
                    if (!controlBool)
                    {
                        MsgBox.Show("充值失败！");
                        return;
                    }
                }

                t_rm_payflow payFlow = null;
                // A pay-flow row is added only for a host that listens to the event. It gets a
                // random GUID as pos_no and a checkdata value from GFunc.StrDataDeccrypt over the
                // flow number, the operation time to the second, and the paid amount.
                if (EventActionDown != null)
                {
                    payFlow = new t_rm_payflow();
                    payFlow.pos_no = SISS.GUID.GenerateGUID.Do();
                    payFlow.flow_no = flow_no;
                    payFlow.sale_amount = vipSavingMod.add_amt;
                    payFlow.pay_amount = vipSavingMod.pay_amt;
                    payFlow.storeNo = _spCon.Gparam.StockNo;
                    payFlow.pay_way = payWay;
                    payFlow.oper_id = _spCon.Gparam.OperId;
                    payFlow.memo = "前台中台充值:" + vipSavingMod.vip_no;
                    payFlow.shift_no = this.parm.shift_no;
                    payFlow.flowno_rand = flow_no;
                    payFlow.oper_date = vipSavingMod.oper_date.Value;
                    payFlow.checkdata = GFunc.StrDataDeccrypt(payFlow.flow_no, payFlow.oper_date.ToString("yyyyMMddHHmmss"), SISString.TryDec(payFlow.pay_amount));

                }
                controlBool = gVipSBll.SaveVipSavingAdd(vipSavingMod, payFlow);
                // The plan table is reset after the save whatever its result, so the grid must be
                // reloaded (nudAddAmt_Leave or InitDgvData) before further gift selection.
                dgvVipDis.DtSource.Reset();

                if (controlBool)
                {
                    //写入IC 
                    if (writeIC && GFunc.MsgCheck() != "-1")
                    {
                        GFunc.SetCardAmt(vipSavingMod.vip_no, vipRedualAmt);
                    }
                    if (EventActionDown != null)
                    {
                        ResponsePOSVipPayCharge ret_vip = new ResponsePOSVipPayCharge();
                        ret_vip.accAmt = vipSavingMod.add_amt;
                        ret_vip.branchNo = _spCon.Gparam.BranchNo;
                        ret_vip.payWay = payWay;
                        ret_vip.pay_name = ucbPayWay.Value;
                        // The reported balance is the panel balance plus the top-up. For example,
                        // 50 plus 100 reports 150.
                        ret_vip.redualAmt = nudRedAmount.Value + vipSavingMod.add_amt;
                        ret_vip.savPayAmt = nudPayAmt.Value;
                        ret_vip.vipNo = vipNo;
                        // Trade number and memo are combined and clipped with GFunc.ClipString
                        // when GFunc.StrLength reports 100 or more.
                        string zhifubaoNO = tradeNo + txtMemo.Text.Trim();
                        int maxByte = GFunc.StrLength(zhifubaoNO);
                        if (maxByte >= 100)
                        {
                            zhifubaoNO = GFunc.ClipString(zhifubaoNO, 100);
                        }
                        ret_vip.memo = zhifubaoNO;
                        EventActionDown(JsonConvert.SerializeObject(ret_vip));
                    }
                    else
                    {
                        // Without a listening host, a receipt is printed instead; it runs before
                        // the re-query, so the fields still hold this top-up.
                        btnPrint_Click(null, null);
                    }
                    MsgBox.Show("充值成功！");
                }
                // Runs on success and on failure, reloading the card and clearing every amount.
                btnQuery_Click(null, null);
            }
            catch (Exception ex)
            {
                // This uses the platform MessageBox directly, unlike the rest of the form.
                System.Windows.Forms.MessageBox.Show("充值出现异常:" + ex.Message);
                LogWriter.WriteErrLog(ex);
            }
        }


        /// <summary>
        /// 移动支付
        /// </summary>
        /// <param name="PayAmt"></param>
        /// <param name="flow_no"></param>
        /// <param name="PayWay"></param>
        /// <returns></returns>
        private bool SissPay(decimal PayAmt, string flow_no, ref string PayWay, ref string tradeNo)
        {
            // Fills the payment request, runs the payment module's dialog synchronously, then
            // checks its response. It returns true only when tradeflag is 1 and the checks for the
            // chosen path pass. Every other outcome ends in the cancel message, except the offline
            // verification case, which only logs.
            if (string.IsNullOrEmpty(_spCon.Gparam.SPay_shopno))
            {
                MsgBox.Show("思迅支付商户号未设置,请到后台设置！");
                return false;
            }
            if (string.IsNullOrEmpty(_spCon.Gparam.SPay_sisspayapi))
            {
                MsgBox.Show("思迅支付服务器地址未设置,请到后台设置！");
                return false;
            }
            string pubKey = GPubClass.Pay_Public_Key;
            // The lock serial is fitted to eight characters: empty becomes "00000000", and a
            // longer value keeps its last eight, so "AB12345678" becomes "12345678".
            string lockSerialNo = SISString.TryStr(_spCon.Gparam.SerisNo);
            if (string.IsNullOrEmpty(lockSerialNo))
            {
                lockSerialNo = "00000000";
            }
            else if (lockSerialNo.Length > 8)
            {
                lockSerialNo = lockSerialNo.Substring(lockSerialNo.Length - 8);
            }

            string out_trade_no = flow_no;
            bool isYun = _spCon.Gparam.Yun_YesOrNo == "1";
            try
            {
                SissPayCore.SissPayInfo conf = new SissPayCore.SissPayInfo();
                conf.interface_type = 0;// 0:调用交易
                conf.app_name = _spCon.Gparam.ProductName;
                conf.softdog_id = string.IsNullOrEmpty(_spCon.Gparam.KeyID) ? "00000000" : _spCon.Gparam.KeyID;
                conf.lock_serial_no = lockSerialNo;
                conf.branch_no = _spCon.Gparam.BranchNo;
                conf.flow_no = out_trade_no;
                conf.discountable_amount = "0.00";
                // The whole amount is sent as non-discountable, formatted to two decimals; 100
                // becomes "100.00".
                conf.undiscountable_amount = PayAmt.ToString("0.00");
                conf.server_ip = _spCon.Gparam.SPay_sisspayapi;
                conf.siss_pay_id = _spCon.Gparam.SPay_shopno;
                conf.order_title = "条码支付-" + _spCon.Gparam.BranchName;
                conf.total_amount = PayAmt.ToString("0.00");
                conf.EnableQueryOrderBtn = 1;
                conf.goods_detail = new List<SissPayCore.goods_detail>();
                conf.branch_name = string.IsNullOrWhiteSpace(_spCon.Gparam.BranchName) ? _spCon.Gparam.BranchNo : _spCon.Gparam.BranchName;
                conf.siss_posid = string.IsNullOrWhiteSpace(_spCon.Gparam.PosId) ? _spCon.Gparam.OperId : _spCon.Gparam.PosId;
                conf.siss_oper_id = _spCon.Gparam.OperId;
                conf.siss_oper_name = string.IsNullOrWhiteSpace(_spCon.Gparam.CashierName) ? _spCon.Gparam.OperId : _spCon.Gparam.CashierName;
                if (_spCon.Gparam.UseProxy)
                {
                    conf.z_use_proxy = "1";
                    conf.z_proxy_ip = _spCon.Gparam.ProxyIP;
                    conf.z_proxy_port = _spCon.Gparam.ProxyPort;
                }
                // This overrides the earlier value of 1, so the request is sent with 0.
                conf.EnableQueryOrderBtn = 0;
                // Request and response go through static members: PayReq must be set before MainS
                // runs, and PayRsp is read after it returns.
                SissPayCore.SixunPayInput.PayReq = conf;
                SissPayCore.PayMain pay = new SissPayCore.PayMain();
                pay.MainS();
                SissPayCore.PayReturnToProduct sr = SissPayCore.SixunPayOutput.PayRsp;
                StringBuilder strInfo = new StringBuilder();
                strInfo.Append("1思迅支付程序返回数据：\r\n{tradeflag:");
                strInfo.Append(sr.tradeflag);
                strInfo.Append(",total_amount:");
                strInfo.Append(sr.total_amount);
                strInfo.Append(",out_trade_no:");
                strInfo.Append(sr.out_trade_no);
                strInfo.Append(",trade_no:");
                strInfo.Append(sr.trade_no);
                strInfo.Append(",PayClientOperType:");
                strInfo.Append(sr.PayClientOperType);
                strInfo.Append(",mobile_pay_way:");
                strInfo.Append(sr.mobile_pay_way);
                strInfo.Append("}");
                LogWriter.WriteLog(strInfo.ToString(), true);
                if (sr.tradeflag == 1)
                {
                    // 云会员不支持手工核销
                    if (sr.PayClientOperType == AliV2CR.PayClientOperType.手工核销交易单号)
                    {
                        // Manual verification of an existing trade number is refused for cloud
                        // members. Otherwise the original trade time must be under 48 hours old,
                        // and an unparseable time falls back to a fixed early default and fails
                        // that test.
                        if (isYun)
                        {
                            MsgBox.Show("暂不支持云会员核销操作。");
                            return false;
                        }
                        DateTime OrgTradeTime = SISString.TryDateTime(sr.OrgTradeTime, new DateTime(1900, 1, 1));
                        if ((DateTime.Now - OrgTradeTime).TotalHours < 48)
                        {
                            // Without a database connection the check cannot run, and the method
                            // returns false with only a log entry.
                            if (!_spCon.Gparam.IsConnectServer)
                            {
                                var logInfo = "程序判断为思迅支付手工核销失败,与数据库断开,无法核销\r\n";
                                LogWriter.WriteLog(logInfo, true);
                                return false;
                            }
                            MobilePayBll mobileBll = new MobilePayBll();
                            // A trade number already recorded is refused. A new one must match the
                            // requested amount exactly; 100 against "100.00" passes.
                            bool existFlow = mobileBll.IsExistMobilePayFlowNo(isYun, sr.out_trade_no);
                            if (!existFlow)
                            {
                                if (PayAmt != SISString.TryDec(sr.total_amount))
                                {
                                    MsgBox.Show("手工核销失败，金额不正确!");
                                    LogWriter.WriteLog("程序判断为思迅支付手工核销失败,金额不正确\r\n", true);
                                    return false;
                                }
                            }
                            else
                            {
                                var strInfo2 = "程序判断为思迅支付手工核销失败,交易单号已经存在\r\n";
                                MsgBox.Show(strInfo2);
                                LogWriter.WriteLog(strInfo2, true);
                                return false;
                            }
                        }
                        else
                        {
                            var strInfo2 = "程序判断为思迅支付手工核销失败,超过24小时\r\n";
                            MsgBox.Show(strInfo2);
                            LogWriter.WriteLog(strInfo2, true);
                            return false;
                        }
                        LogWriter.WriteLog("1程序判断为思迅支付手工核销成功\r\n", true);
                    }
                    else if (!sr.out_trade_no.Contains(out_trade_no))
                    {
                        var errInfo = string.Format("交易有异常，商户单号[{0}]不包含业务流水号[{1}]", sr.out_trade_no, out_trade_no);
                        MsgBox.Show(errInfo);
                        LogWriter.WriteErrLog(new Exception(errInfo));
                        return false;
                    }
                    // On success, the trade number goes back to btnAdd_Click for the memo and the
                    // event, and the mobile method code replaces the chosen payment way.
                    tradeNo = sr.out_trade_no;
                    PayWay = GPubClass.GetSysSPayWay(sr.mobile_pay_way);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the order number and fall through to the cancel
                // message.
                LogWriter.WriteErrLog(new Exception("1思迅支付时出现异常，单号：" + out_trade_no + ";异常信息：" + ex.Message));
            }
            MsgBox.Show("取消付款!");
            return false;
        }


        /// <summary>
        /// 获取单号
        /// </summary>
        /// <returns></returns>
        private string GetFlowNo()
        {
            // The flow number is a timestamp followed by a random number padded to two digits; 7
            // becomes "07".
            string d = YunMember.GetTimeStamp(null);
            string r = GPubClass.GetRandom(1, 99).ToString().PadLeft(2, '0');
            return d + r;
        }

        #endregion

        #region 热键
        private void FrmVipSavingAdd_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is turned into Tab to move focus. F2 and F5 obey the toolbar items' Enabled
            // state, so rights and card mode apply to the hotkeys too; F1 is not gated.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SendKeys.Send("{TAB}");
                    break;
                case Keys.Escape:
                    btnEsc.Focus();
                    this.btnEsc_Click(null, null);
                    break;
                case Keys.F1:
                    btnQuery_Click(null, null);
                    break;
                case Keys.F2:
                    if (!tlTitle.Items["tliReadIC"].Enabled) return;
                    this.btnGetIC_Click(null, null);
                    break;
                case Keys.F5:
                    if (!tlTitle.Items["tliAdd"].Enabled) return;
                    btnAdd_Click(null, null);
                    break;
            }
        }
        #endregion

        #region 打印充值单据
        /// <summary>
        /// Built entirely from the current fields. The balance line adds the top-up to the panel
        /// balance, and four blank lines are fed before the cut.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            List<PrintString> lstPStr = new List<PrintString>();
            lstPStr.Add(new PrintString("======分店充值小票======="));
            lstPStr.Add(new PrintString("充值分店: " + _spCon.Gparam.BranchNo));
            lstPStr.Add(new PrintString("会员卡号: " + this.txtVipNo.Text.Trim()));
            lstPStr.Add(new PrintString("卡 面 号: " + this.txtVipFlow.Text.Trim()));
            lstPStr.Add(new PrintString("会员姓名: " + this.txtVipName.Text.Trim()));
            lstPStr.Add(new PrintString("身份证号: " + this.txtSocial.Text.Trim()));
            lstPStr.Add(new PrintString("联系电话: " + this.txtMobile.Text.Trim()));
            lstPStr.Add(new PrintString("卡 状 态: " + this.ucbStatus.Value.Trim()));
            lstPStr.Add(new PrintString("卡 积 分: " + this.nudAccIntegral.Value.ToString("0.00")));
            lstPStr.Add(new PrintString("付款方式: " + this.ucbPayWay.Value.ToString()));
            lstPStr.Add(new PrintString("充值金额: " + this.nudAddAmt.Value.ToString("0.00")));
            lstPStr.Add(new PrintString("实付金额: " + this.nudPayAmt.Value.ToString("0.00")));
            lstPStr.Add(new PrintString("卡 余 额: " + (this.nudRedAmount.Value + this.nudAddAmt.Value).ToString("0.00")));
            lstPStr.Add(new PrintString("充值时间: " + DateTime.Today.ToString("yyyy-MM-dd")));
            lstPStr.Add(new PrintString("备    注: " + this.txtMemo.Text.Trim()));
            for (var i = 0; i < 4; i++)
            {
                lstPStr.Add(new PrintString("    "));
            }
            GPrinter.PrintStringsAndCut(lstPStr);
        }
        #endregion

        #region 充值金额改变
        /// <summary>
        /// 充值金额修改触发赠送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nudAddAmt_Leave(object sender, EventArgs e)
        {
            ///查询充值上限
            string data_str;
            // An empty setting becomes "0", which means no upper limit. decimal.Parse throws on a
            // non-numeric value.
            data_str = GFunc.GetSysValue(GFunc.SysType, "pos_sav_max");
            if (string.IsNullOrEmpty(data_str))
            {
                data_str = "0";
            }

            decimal addMax = decimal.Parse(data_str);
            if (addMax > 0)
            {
                if (this.nudAddAmt.Value > addMax)
                {
                    MsgBox.Show("充值金额大于最大充值额[" + addMax.ToString("0.00") + "]，请在储值设置中修改最大充值额或修改充值金额，请重新输入！");
                    // An over-limit amount is reset to 0 and the plans are not reloaded.
                    nudAddAmt.Value = 0;
                    nudAddAmt.Focus();
                    return;
                }
            }
            //重新加载DGV
            InitDgvData();
            // For an allowed negative amount, the grid is reloaded but the gift totals keep their
            // previous values.
            if (this.AddAmtMinus && this.nudAddAmt.Value < 0)
            {
                return;
            }

            if (this.dgvVipDis.DtSource.Rows.Count > 0)
            {
                // The totals are rebuilt from scratch over every row that is unset or checked.
                this.nudGivAmt.Value = 0;
                this.nudGivAcc.Value = 0;
                foreach (DataGridViewRow dr in dgvVipDis.Rows)
                {
                    if (dr.Cells["is_sel"].Value == null
                        || (dr.Cells["is_sel"].Value != null
                        && dr.Cells["is_sel"].EditedFormattedValue.ToString() != "False"))
                    {
                        string sendType = string.Empty;
                        string multType = string.Empty;
                        if (dr.Cells["send_type"].Value != null)
                        {
                            sendType = dr.Cells["send_type"].Value.ToString().Trim();
                        }
                        if (dr.Cells["mult_flag"].Value != null)
                        {
                            multType = dr.Cells["mult_flag"].Value.ToString().Trim();
                        }
                        decimal gvNum = 0;
                        decimal multNum = 1;
                        decimal addAmt = SISString.TryDec(this.nudAddAmt.Value);
                        decimal startAmt = SISString.TryDec(dr.Cells["start_amt"].Value);
                        if (multType == "1")
                        {
                            multNum = Math.Truncate(addAmt / startAmt);
                        }
                        if (dr.Cells["gift_amt"].Value != null)
                        {
                            gvNum = SISString.TryDec(dr.Cells["gift_amt"].Value);
                        }
                        // Only the points total is compared with 999999, plus this row's gift. For
                        // example, 999000 points plus 2000 from this row exceeds the limit and
                        // resets the amount.
                        if (SISString.TryDec(this.nudGivAcc.Value) + gvNum * multNum > 999999)
                        {
                            MsgBox.Show("当前输入充值金额过大，请重新输入！");
                            nudAddAmt.Value = 0;
                            nudAddAmt.Focus();
                            return;
                        }
                        // Send type "1" adds to points and "0" to gift money; any other value adds
                        // nothing.
                        if (sendType == "1")
                        {
                            this.nudGivAcc.Value += (gvNum * multNum);
                            continue;
                        }
                        if (sendType == "0")
                        {
                            this.nudGivAmt.Value += (gvNum * multNum);
                        }
                    }
                }
            }
            // These columns are locked after each reload because InitDgvData rebuilds them.
            dgvVipDis.Columns["send_type"].ReadOnly = true;
            dgvVipDis.Columns["valid_day_mode"].ReadOnly = true;
            dgvVipDis.Columns["type_no"].ReadOnly = true;
        }
        #endregion

        #region 选择方案
        private void dgvVipDis_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in column index 1 are handled.
            if (e.ColumnIndex == 1)
            {
                // Commits the checkbox edit so the cell Value read below reflects the click.
                dgvVipDis.EndEdit();
                //验证不可变
                if (e.ColumnIndex == 3 && dgvVipDis.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                {
                    return;
                }
                //方案编号
                string curPlanNo = dgvVipDis.Rows[e.RowIndex].Cells["plan_no"].Value.ToString().Trim();
                //选择值
                string curSelVal = dgvVipDis.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Trim();
                //按计算倍数送方式
                string multFlag = dgvVipDis.Rows[e.RowIndex].Cells["mult_flag"].EditedFormattedValue.ToString();

                // Enforces a single plan: every row is cleared, then, if the clicked row was
                // checked, every row sharing its plan_no is checked. Unchecking clears all rows.
                foreach (DataGridViewRow dr in dgvVipDis.Rows)
                {
                    dr.Cells["is_sel"].Value = "0";
                    if (curSelVal == "1")
                    {
                        if (curPlanNo == dr.Cells["plan_no"].Value.ToString().Trim())
                        {
                            dr.Cells["is_sel"].Value = "1";
                        }
                    }
                }
                // The totals are recomputed: points come from the clicked row alone, while gift
                // money sums every row of the plan.
                dgvVipDis.EndEdit();
                this.nudGivAcc.Value = 0.00m;
                this.nudGivAmt.Value = 0.00m;

                string tmp_sendtype = SISString.TryStr(dgvVipDis.Rows[e.RowIndex].Cells["send_type"].Value);
                decimal addAmt = SISString.TryDec(this.nudAddAmt.Value);
                decimal tmp_givamt = SISString.TryDec(dgvVipDis.Rows[e.RowIndex].Cells["gift_amt"].Value);
                decimal tmp_startamt = SISString.TryDec(dgvVipDis.Rows[e.RowIndex].Cells["start_amt"].Value);
                decimal tmp_total_amt = 0;
                decimal tmp_multNum; //增加按倍数赠送类型
                if (tmp_sendtype == "1") //赠送积分
                {
                    if (curSelVal == "1")
                    {

                        // The checkbox column's formatted value is the string "True" when ticked.
                        if (multFlag == "True")
                        {
                            tmp_multNum = Math.Truncate(addAmt / tmp_startamt);
                            this.nudGivAcc.Value = tmp_givamt * tmp_multNum;
                        }
                        else
                        {
                            this.nudGivAcc.Value = tmp_givamt;
                        }
                    }
                    else
                    {
                        this.nudGivAcc.Value = 0.00m;
                    }
                }

                // For example, a plan with two rows giving 10 and 20 without multiples totals 30.
                // With multiples, adding 250 against a start of 100 turns a gift of 10 into 20.
                if (tmp_sendtype == "0" && curSelVal == "1") //赠送固定面额（按倍数送）
                {
                    foreach (DataGridViewRow dr in dgvVipDis.Rows)
                    {
                        if (curSelVal == "1")
                        {
                            if (curPlanNo == dr.Cells["plan_no"].Value.ToString().Trim())
                            {
                                tmp_givamt = SISString.TryDec(dr.Cells["gift_amt"].Value);
                                tmp_multNum = 0;
                                if (dr.Cells["mult_flag"].EditedFormattedValue.ToString() == "True")
                                {
                                    // tmp_multNum is reused here to hold the row's start amount
                                    // before dividing.
                                    tmp_multNum = SISString.TryDec(dr.Cells["start_amt"].Value);
                                    tmp_givamt = tmp_givamt * (Math.Truncate(addAmt / tmp_multNum));
                                }
                                tmp_total_amt = tmp_total_amt + tmp_givamt;
                            }
                        }
                    }
                    this.nudGivAmt.Value = tmp_total_amt;
                }
                dgvVipDis.EndEdit();
            }
        }
        #endregion

        #region 保存赠送方案复选代码
        /// <summary>
        /// Also called directly by btnQuery_Click so the limit box ends disabled after a reset.
        /// </summary>
        private void ckbGivCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbGivCheck.Checked)
            {
                nudCheckAmt.Enabled = true;
            }
            else
            {
                nudCheckAmt.Enabled = false;
            }
        }


        #endregion

        #region 失去焦点时查询信息
        /// <summary>
        /// Called by btnGetIC_Click after a card read. It skips the lookup when focus has gone to
        /// the exit button, so leaving the form does not trigger lookup messages.
        /// </summary>
        private void txtVipNoSel_Leave(object sender, EventArgs e)
        {
            if (btnEsc.Focused)
            {
                return; //退出按钮
            }
            this.btnQuery_Click(null, null);
        }
        #endregion

        #region 读卡操作（IC）
        /// <summary>
        /// Disabling tliReadIC marks a read in progress; a second click meanwhile only gets a wait
        /// message. The finally block re-enables it even after an exception.
        /// </summary>
        private void btnGetIC_Click(object sender, EventArgs e)
        {
            //读卡器
            if (_spCon.Gparam.VipSavCardType != "1")
                return;
            if (!tlTitle.Items["tliReadIC"].Enabled)
            {
                MsgBox.Show("操作未完成，请等待...");
                return;
            }
            string vipNo = "";
            vipNo = txtVipNoSel.Text.Trim();
            try
            {
                tlTitle.Items["tliReadIC"].Enabled = false;
                // A reader check of "-1" is treated like an empty read and ends with the prompt to
                // enter a number.
                if (GFunc.MsgCheck() != "-1")
                {
                    vipNo = GFunc.GetCardID();
                }
                else
                {
                    vipNo = "-1";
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
                tlTitle.Items["tliReadIC"].Enabled = true;
            }
            if (string.IsNullOrEmpty(vipNo) || vipNo == "-1")
            {
                LogWriter.WriteLog("卡号为空！", false);
                MsgBox.Show("请输入卡号！");
                return;
            }
            vipNo = vipNo.Trim();
            txtVipNoSel.Text = vipNo;
            // ReadIC is held false while the lookup runs. This stops btnQuery_Click from comparing
            // against the previous card, and afterwards the card is marked as read from the chip
            // only if the lookup loaded it.
            object prevTag = txtVipNo.Tag;
            txtVipNo.Tag = null;
            this.ReadIC = false;
            this.txtVipNoSel_Leave(null, null);
            this.ReadIC = txtVipNo.Tag != null;
            // When the lookup fails, the previous Tag comes back, so the card still shown in the
            // panel can be topped up, but without a chip write.
            if (txtVipNo.Tag == null)
            {
                txtVipNo.Tag = prevTag;
            }
        }
        #endregion

        #region 关闭窗体
        /// <summary>
        /// 退出会员储值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEsc_Click(object sender, EventArgs e)
        {
            // The form is closed and then disposed.
            this.Close();
            this.Dispose();
        }
        #endregion


        #region 查询优惠方案
        /// <summary>
        /// 查询优惠方案
        /// </summary>
        protected virtual void InitDgvData()
        {
            //加载列
            dgvVipDis.ListColumn = this.GetColumns();
            // The columns are rebuilt on every call, so settings such as ReadOnly made after a
            // load are lost on the next reload.
            dgvVipDis.SetDataGridViewColumns();
            //隐藏列——倍数计算方式
            dgvVipDis.Columns["mult_flag"].Visible = false;
            //隐藏列——比率计算方式
            dgvVipDis.Columns["rate_type"].Visible = false;
            //隐藏列——买满金额验证
            dgvVipDis.Columns["buy_fullamt"].Visible = false;
            // The card type from the last lookup, the current add amount and this branch select
            // the plans, so the list changes with both card and amount.
            string v_TypeNo = ucbVipType.Id;
            if (string.IsNullOrEmpty(v_TypeNo))
            {
                v_TypeNo = "";
            }
            decimal tmpAddAmt = this.nudAddAmt.Value;
            this._dtSource = gVipSBll.GetVipSavProgram(v_TypeNo, tmpAddAmt, _spCon.Gparam.BranchNo);
            if (this._dtSource != null)
            {
                dgvVipDis.DtSource = this._dtSource;
                dgvVipDis.DataBind();
            }
            else
            {
                dgvVipDis.DtSource = this._dtSource;
            }
            dgvVipDis.FooterVisible = false;
            if (this.dgvVipDis.DtSource.Rows.Count > 0)
            {
                string tmp_planno = string.Empty;
                string tmp_multflag;
                foreach (DataGridViewRow drt in dgvVipDis.Rows)
                {
                    tmp_multflag = string.Empty;
                    if (drt.Cells["mult_flag"].Value != null)
                    {
                        tmp_multflag = drt.Cells["mult_flag"].Value.ToString().Trim();
                    }
                    // A single row with mult_flag "0" locks the whole column.
                    if (!string.IsNullOrEmpty(tmp_multflag) && tmp_multflag == "0")
                    {
                        dgvVipDis.Columns["mult_flag"].ReadOnly = true;
                    }

                    // The first row's plan is kept as reference; rows of any other plan are
                    // unselected, so only the first plan's rows keep their loaded selection.
                    if (string.IsNullOrEmpty(tmp_planno))
                    {
                        tmp_planno = drt.Cells["plan_no"].Value.ToString().Trim();
                    }
                    if (tmp_planno != drt.Cells["plan_no"].Value.ToString().Trim())
                    {
                        drt.Cells["is_sel"].Value = "0";
                    }
                    // Mode "0" gives dates relative to today: start_day 1 and valid_day 30 run
                    // from tomorrow at 00:00:00 to 31 days from today at 23:59:59.
                    if (drt.Cells["valid_day_mode"].Value.ToString().Trim() == "0")
                    {
                        double valid_day = SISString.TryInt(drt.Cells["valid_day"].Value);
                        double start_day = SISString.TryInt(drt.Cells["start_day"].Value);
                        DateTime tmptime = DateTime.Now;
                        DateTime validtime = tmptime.AddDays(start_day);

                        DateTime? bdate = SISString.TryDateTime(validtime.Date.ToString("yyyy-MM-dd") + " 00:00:00");
                        DateTime? edate = SISString.TryDateTime(validtime.AddDays(valid_day).Date.ToString("yyyy-MM-dd") + " 23:59:59");
                        drt.Cells["valid_bdate"].Value = bdate;
                        drt.Cells["valid_edate"].Value = edate;
                    }
                    //增加方案验证条件的说明
                    string checkrate = string.Empty;
                    string ratetype = string.Empty;
                    decimal amt = 0;
                    ratetype = SISString.TryStr(drt.Cells["rate_type"].Value);
                    amt = SISString.TryDec(drt.Cells["buy_fullamt"].Value);
                    checkrate = "按{0}计算{1}";
                    // Rate type "0" means the top-up amount and any other value the spending
                    // amount; a positive buy_fullamt adds the minimum spend. For example, type "1"
                    // with 50 reads "按消费金额计算并且必须消费满50.00元才可使用".
                    checkrate = string.Format(checkrate, ratetype == "0" ? "充值金额" : "消费金额", amt > 0 ? "并且必须消费满" + amt.ToString("#0.00") + "元才可使用" : "");
                    drt.Cells["rate_way"].Value = checkrate;
                }
                dgvVipDis.EndEdit();
            }
            dgvVipDis.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }
        #endregion

        #region 查询优惠方案列
        /// <summary>
        /// 获取优惠方案查询控件
        /// </summary>
        /// <returns></returns>
        protected List<object> GetColumns()
        {
            // Column names here are the keys the rest of the form reads from grid rows. rate_type
            // and buy_fullamt get zero width and are hidden by InitDgvData but are still read.
            List<object> colums = new List<object>();
            //倍数，方案，门店(两个参数添加)
            this.QueryValues[0] = "%";

            #region 为GRID赋值
            colums.Add(new DataColumnParm("is_sel", "选择", 50, ColumnControl.CheckBox, GPubClass.GetComboTableData("t_zt_vip_plain", "is_sel")));
            colums.Add(new DataColumnParm("send_type", "赠送类型", 100, ColumnControl.CombBox, GPubClass.GetComboTableData("t_zt_vip_plain", "send_type")));
            colums.Add(new DataColumnParm("mult_flag", "按倍数送", 80, ColumnControl.CheckBox, GPubClass.GetComboTableData("t_zt_vip_plain", "mult_flag")));
            colums.Add(new DataColumnParm("gift_amt", "赠送金额/积分", 150, AlignmentMethod.Right, GlobalFormatType.Money, true));
            colums.Add(new DataColumnParm("valid_day_mode", "有效期方式", 120, ColumnControl.CombBox, GPubClass.GetComboTableData("t_zt_vip_plain", "valid_day_mode")));
            colums.Add(new DataColumnParm("valid_day", "有效天数", 100, AlignmentMethod.Right, GlobalFormatType.Quantity, true));
            colums.Add(new DataColumnParm("start_day", "几天后可用", 120, AlignmentMethod.Right, GlobalFormatType.Quantity, true));
            colums.Add(new DataColumnParm("valid_bdate", "开始日期", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar });
            colums.Add(new DataColumnParm("valid_edate", "结束日期", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar });
            colums.Add(new DataColumnParm("start_amt", "开始金额", 100, AlignmentMethod.Right, GlobalFormatType.Money, true));
            colums.Add(new DataColumnParm("begin_date", "有效期开始", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar });
            colums.Add(new DataColumnParm("end_date", "有效期结束", 100) { Direction = AlignmentMethod.Center, IsReadonly = true, ColumnCtl = ColumnControl.Calendar });
            colums.Add(new DataColumnParm("plan_no", "方案编号", 180, AlignmentMethod.Left, true));
            // This column's lookup data is fetched with QueryValues, whose first element was just
            // set to "%".
            colums.Add(new DataColumnParm("type_no", "分店", 100, ColumnControl.CombBox, SearchCodeHelper.GetData(SearchCodeFlag.Branch, this.QueryValues.ToArray())));
            colums.Add(new DataColumnParm("limit_type", "设定范围", 80, ColumnControl.CombBox, GPubClass.GetComboTableData("t_zt_vip_plain", "limit_type")));
            colums.Add(new DataColumnParm("check_cls", "范围", 260, AlignmentMethod.Left, true));
            colums.Add(new DataColumnParm("rate_way", "支付比率计算方式", 300, AlignmentMethod.Left, true));
            colums.Add(new DataColumnParm("pay_rate", "充值金额支付比率", 180, AlignmentMethod.Right, GlobalFormatType.Money, true));
            colums.Add(new DataColumnParm("giv_rate", "赠送金额支付比率", 180, AlignmentMethod.Right, GlobalFormatType.Money, true));
            colums.Add(new DataColumnParm("plan_memo", "备注", 150, AlignmentMethod.Left, true));

            colums.Add(new DataColumnParm("rate_type", "比率类型", 0, AlignmentMethod.Left, true));
            colums.Add(new DataColumnParm("buy_fullamt", "买满金额", 0, AlignmentMethod.Right, GlobalFormatType.Money, true));
            #endregion
            return colums;
        }



        #endregion

        #region 初始化会员数据
        /// <summary>
        /// 初始化会员数据
        /// </summary>
        /// <param name="cmbData">ComboBox</param>
        /// <param name="data">其他参数</param>
        private void InitVipComb(UCCombList cmbData, string data)
        {
            // Builds a value-to-display table from the chosen source and hands it to the combo.
            // Hashtable.Add throws if two rows trim to the same value, and an unlisted data key
            // leaves dt null.
            string valueMember = string.Empty;
            string displayMember = string.Empty;
            DataTable dt = null;
            Hashtable hs = new Hashtable();
            cmbData.ResetText();

            switch (data)
            {
                case "pay_way":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "pay_way");
                    valueMember = "pay_way";
                    displayMember = "pay_way_name";
                    break;
                case "pay_way2":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", data);
                    valueMember = data;
                    displayMember = "pay_way2_name";
                    break;
                case "status":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "status");
                    valueMember = "status";
                    displayMember = "status_name";
                    break;
                case "type":
                    // Card types come from the cloud in cloud mode and from the local database
                    // otherwise.
                    if (_spCon.Gparam.Yun_YesOrNo == "1")
                    {
                        dt = this.yunVip.GetYunVipType();
                    }
                    else
                    {
                        dt = this.gVipTBll.GetVipType();
                    }
                    valueMember = "type_no";
                    displayMember = "type_name";
                    break;
            }
            foreach (DataRow row in dt.Rows)
            {
                hs.Add(row[valueMember].ToString().Trim(), row[displayMember].ToString().Trim());
            }
            cmbData.SetHashTableData(hs);
        }
        #endregion

        #region 初始化字体
        private void InitFrmFont()
        {
            // One 9-point Font instance is shared by every control set below.
            Font winFont = new Font("宋体", 9, FontStyle.Regular, GraphicsUnit.Point, 134);
            //1
            groupBoxEx1.Font = winFont;
            label1.Font = winFont;
            txtVipNoSel.Font = winFont;
            btnGetIC.Font = winFont;
            btnQuery.Font = winFont;
            label3.Font = winFont;
            label2.Font = winFont;
            label4.Font = winFont;
            nudAddAmt.Font = winFont;
            nudPayAmt.Font = winFont;
            ucbPayWay.Font = winFont;
            label5.Font = winFont;
            label6.Font = winFont;
            nudGivAmt.Font = winFont;
            nudGivAcc.Font = winFont;
            label7.Font = winFont;
            txtMemo.Font = winFont;
            //2
            groupBoxEx2.Font = winFont;
            dgvVipDis.ColumnHeadersDefaultCellStyle.Font = winFont;
            //3
            groupBoxEx3.Font = winFont;
            label8.Font = winFont;
            label9.Font = winFont;
            label10.Font = winFont;
            label11.Font = winFont;
            label12.Font = winFont;
            label13.Font = winFont;
            label14.Font = winFont;
            label16.Font = winFont;
            label19.Font = winFont;
            txtVipNo.Font = winFont;
            txtVipFlow.Font = winFont;
            ucbStatus.Font = winFont;
            txtVipName.Font = winFont;
            txtSocial.Font = winFont;
            txtMobile.Font = winFont;
            nudRedAmount.Font = winFont;
            nudAccIntegral.Font = winFont;
            ucbVipType.Font = winFont;
        }
        #endregion

        private void txtVipNoSel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the card box runs the lookup directly.
            if (e.KeyChar == '\r')
            {
                this.btnQuery_Click(null, null);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Input left in the card box longer than one interval is wiped. Nothing is cleared
            // while focus is elsewhere, and the loaded card and its Tag are not touched.
            if (NoInputVipNo == true && this.txtVipNoSel.Focused == true)
            {
                this.txtVipNoSel.Text = "";
            }
        }

    }
}
