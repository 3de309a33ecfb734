/*
 * Lets an operator look up a member card and convert its points into stored value, at a rate of
 * toAcc points to toAmt money read from the system settings "vip_to_savamt_acc" and
 * "vip_to_savamt_amt". Load checks the grant string and database connection, clears the form,
 * reads the rate and builds the toolbar. Enter, leaving the card box, the toolbar and IC reads all
 * lead to VipQuery. VipQuery resolves the card through the cloud (yun) or local BLLs depending on
 * Gparam.Yun_YesOrNo, validates it, fills the fields and prefills a conversion of the whole
 * balance, which nudThisAcc_Leave recomputes for a smaller amount. btnToSavAmt_Click only proceeds
 * while txtQVipNo.Tag, set by a successful query, still equals the typed card number. It then
 * re-reads the balance, asks for confirmation, writes a points flow record and applies it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    public class FrmVipAccToSavAmt : FrmBase
    {
        /// <summary>
        /// Each character is a flag: the first decides in Load whether the form may open at all,
        /// and the second sets MenuModel.GrantEdit, which enables the save toolbar item; the
        /// parameterless constructor keeps "111".
        /// </summary>
        private string _grantString = "111";
        private SpContext _spCont;
        private GVipInfoBll gvipBll = new GVipInfoBll();
        private GVipTypeBll gVipTBll = new GVipTypeBll();
        private GVipAccBll gVipABll = new GVipAccBll();
        /// <summary>
        /// Used instead of gvipBll, gVipTBll and gVipABll for reads and writes whenever
        /// Gparam.Yun_YesOrNo is "1".
        /// </summary>
        private YunVipBll yun = new YunVipBll();
        /// <summary>
        /// Conversion rate: toAcc points give toAmt of stored value. Set in Load and reloaded on
        /// every VipQuery; zero in either means no conversion is possible.
        /// </summary>
        private decimal toAcc = 0;
        private decimal toAmt = 0;

        //退出标识
        private bool blnExists = false;

        private System.ComponentModel.IContainer components = null;
        private PanelFrameTitleEx pnlTitle;
        private GroupBoxEx groupBoxEx1;
        private GroupBoxEx groupBoxEx2;
        private TextBoxEx txtQVipNo;
        private LabelEx labelEx1;
        private ButtonEx btnQuery;
        private NumericUpDownEx nudThisAmt;
        private LabelEx labelEx3;
        private NumericUpDownEx nudThisAcc;
        private LabelEx labelEx2;
        private ButtonEx btnToSavAmt;
        private ButtonEx btnEsc;
        private LabelEx labelEx4;
        private TextBoxEx txtVipNo;
        private NumericUpDownEx nudVipRedAmt;
        private LabelEx labelEx18;
        private NumericUpDownEx nudSupAcc;
        private LabelEx labelEx19;
        private NumericUpDownEx nudVipAmt;
        private LabelEx labelEx16;
        private NumericUpDownEx nudVipAcc;
        private LabelEx labelEx17;
        private NumericUpDownEx nudExcAmt;
        private LabelEx labelEx15;
        private NumericUpDownEx nudUseAcc;
        private LabelEx labelEx14;
        private ExControl.UCDate ucdExcDate;
        private LabelEx labelEx13;
        private TextBoxEx txtOperId;
        private LabelEx labelEx12;
        private UCCombList ucbStatus;
        private LabelEx labelEx11;
        private ExControl.UCDate ucdDate;
        private LabelEx labelEx10;
        private UCCombList ucbVipType;
        private LabelEx labelEx9;
        private TextBoxEx txtSocial;
        private LabelEx labelEx8;
        private TextBoxEx txtBranchNo;
        private LabelEx labelEx7;
        private TextBoxEx txtVipName;
        private LabelEx labelEx6;
        private TextBoxEx txtVipFlow;
        private LabelEx labelEx5;
        private ButtonEx btnGetIC;
        private ToolStripEx tlTitle;

        public FrmVipAccToSavAmt()
        {
            InitializeComponent();
            _spCont = SpContext.GetMcContext();
        }

        public FrmVipAccToSavAmt(string grantString)
        {
            this._grantString = grantString;
            // Substring(1, 1) needs a grant string of at least two characters; it is evaluated
            // before InitializeComponent, so the edit grant is known when LoadToolBar later runs.
            MenuModel.GrantEdit = _grantString.Substring(1, 1) == "1";
            InitializeComponent();
            this._spCont = SpContext.GetMcContext();
        }

        private void FrmVipAccToSavAmt_Load(object sender, EventArgs e)
        {
            // Without the first grant flag the form closes immediately and none of the setup below
            // runs.
            if (_grantString.Substring(0, 1) != "1")
            {
                MsgBox.Show("您没有打开中台会员积分转储值的权限！请于管理员联系！");
                btnEsc_Click(null, null);
                return;
            }

            //检测是否连接中台
            if (!this.DesignMode)
            {
                // Skipped in the designer so the form can be opened there without a database.
                if (!DBHelper.SetSqlConn())
                {
                    Close();
                }
            }

            InitBorder();

            InitFrm();

            // IC reading is offered when either card-type setting is "1"; LoadToolBar copies
            // btnGetIC.Enabled to its tliGetIC item, so this must come before that call.
            if (_spCont.Gparam.VipCardType == "1" || _spCont.Gparam.VipSavCardType == "1")
                btnGetIC.Enabled = true;
            else
                btnGetIC.Enabled = false;

            //获取设置多少积分可以转多少储值
            toAcc = SISString.TryDec(GFunc.GetSysValue(GFunc.SysType, "vip_to_savamt_acc"));
            // Read here for nudThisAcc_Leave, which does nothing while either value is zero;
            // VipQuery reads both again and refuses to query unless both are positive.
            toAmt = SISString.TryDec(GFunc.GetSysValue(GFunc.SysType, "vip_to_savamt_amt"));

            LoadToolBar();
        }

        private void FrmVipAccToSavAmt_Shown(object sender, EventArgs e)
        {
            this.txtQVipNo.Focus();
        }

        #region ToolBar设置

        /// <summary>
        /// 创建ToolBar
        /// </summary>
        protected virtual void LoadToolBar()
        {
            // Each of the four items forwards to the matching button handler with a null sender,
            // so toolbar actions behave like keyboard-triggered ones rather than clicks.
            ToolStripItem tsi;

            tsi = tlTitle.Items.Add("查询(&Q)", Properties.Resources.查询,
                new EventHandler(tlTitle_Query));
            tsi.TextImageRelation = TextImageRelation.ImageAboveText;
            tsi.Name = "tliQuery";

            tsi = tlTitle.Items.Add("读IC(&R)", Properties.Resources.读IC卡,
                new EventHandler(tlTitle_GetIC));
            tsi.TextImageRelation = TextImageRelation.ImageAboveText;
            tsi.Name = "tliGetIC";

            tsi = tlTitle.Items.Add("积分转储值(&T)", Properties.Resources.保存,
                new EventHandler(tlTitle_Save));
            tsi.TextImageRelation = TextImageRelation.ImageAboveText;
            tsi.Name = "tliSave";

            tsi = tlTitle.Items.Add("退出(Esc)", Properties.Resources.退出,
                new EventHandler(tlTitle_Esc));
            tsi.TextImageRelation = TextImageRelation.ImageAboveText;
            tsi.Name = "tliClose";
            tsi.Alignment = ToolStripItemAlignment.Right;

            //权限设置
            if (MenuModel != null)
            {
                // Without the edit grant only the save toolbar item is disabled; btnToSavAmt
                // itself is hidden by the designer rather than disabled.
                if (!(MenuModel.GrantEdit))
                {
                    tlTitle.Items["tliSave"].Enabled = false;
                }
            }
            tlTitle.Items["tliGetIC"].Enabled = btnGetIC.Enabled;
        }

        /// <summary>
        /// 查询
        /// </summary>
        protected virtual void tlTitle_Query(object sender, EventArgs e)
        {
            // A null sender makes VipQuery run with blnAccurate false, so a fuzzy lookup is
            // allowed when the system setting turns it on.
            btnQuery_Click(null, null);
        }

        /// <summary>
        /// 读IC卡
        /// </summary>
        protected virtual void tlTitle_GetIC(object sender, EventArgs e)
        {
            btnGetIC_Click(null, null);
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected virtual void tlTitle_Save(object sender, EventArgs e)
        {
            btnToSavAmt_Click(null, null);
        }

        /// <summary>
        /// 退出
        /// </summary>
        protected virtual void tlTitle_Esc(object sender, EventArgs e)
        {
            // Set before closing so that a Leave event from nudThisAcc during the close does not
            // validate or show a message.
            blnExists = true;
            btnEsc_Click(null, null);
        }

        #endregion

        /// <summary>
        /// 键盘事件
        /// </summary>
        private void FrmVipAccToSavAmt_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape focuses btnEsc first so the btnEsc.Focused checks in the Leave and query
            // handlers return early while closing; Enter sends Tab, moving focus and so firing the
            // Leave handlers that query the card or recompute the amounts.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.btnEsc.Focus();
                    btnEsc_Click(null, null);
                    break;
                case Keys.F1:
                    if (btnGetIC.Enabled)
                        btnGetIC_Click(null, null);
                    break;
                case Keys.Enter:
                    SendKeys.Send("{TAB}");
                    if (this.nudThisAcc.Focused)
                    {
                        this.nudThisAcc.Select();
                    }
                    break;
            }
        }

        private void txtQVipNo_Leave(object sender, EventArgs e)
        {
            // Leaving the card box for the exit or read-IC button skips the lookup, so those
            // buttons act without a "no such card" message first.
            if (btnEsc.Focused || btnGetIC.Focused) return;
            btnQuery_Click(null, null);
        }

        //中台会员积分转储值计算公式
        //已知：转换条件：多少积分转多少储值 A=1000,B=1 即1000分换1元
        //      根据计算公式：
        //      需要转储值= 积分÷A×B

        //【输入框离开事件】会员积分开始输入
        private void nudThisAcc_Leave(object sender, EventArgs e)
        {
            // 指定为0，则不予计算
            if (blnExists) return;
            if (btnEsc.Focused) return;
            // Both rate values must be non-zero; this also keeps the divisions below from dividing
            // by zero.
            if (toAcc == 0 || toAmt == 0) return;

            // Checks run in order: below the minimum conversion, above the card balance, then a
            // result over 10,000,000, which is the Maximum of the numeric boxes. Each failure
            // highlights the entered value for retyping and leaves the derived fields unchanged.
            if (nudThisAcc.Value < toAcc)
            {
                nudThisAcc.Select(0, nudThisAcc.Value.ToString().Length);
                MsgBox.Show("本次使用积分小于设置的转储值的积分值，不能转储值！");
                return;
            }

            if (nudThisAcc.Value > nudVipAcc.Value)
            {
                nudThisAcc.Select(0, nudThisAcc.Value.ToString().Length);
                MsgBox.Show("本次使用的积分超过结余积分！");
                return;
            }

            if (Math.Round(nudThisAcc.Value / toAcc, 4) * toAmt > 10000000)
            {
                nudThisAcc.Select(0, nudThisAcc.Value.ToString().Length);
                MsgBox.Show("本次积分转储值金额太大，不能转存，请重试！");
                return;
            }

            // Points are divided by toAcc and rounded to four places before multiplying by toAmt.
            // With a rate of 1000 to 1 and 2500 points, 2500/1000 = 2.5 gives 2.50; with 3 to 1
            // and 100 points, 33.3333 is kept and shows as 33.33.
            nudThisAmt.Value = Math.Round(nudThisAcc.Value / toAcc, 4) * toAmt;
            nudUseAcc.Value = nudThisAcc.Value;
            nudExcAmt.Value = nudThisAmt.Value;
            // Remaining points are the balance minus the points used, and the new card balance is
            // the current stored value plus the converted amount. For example, 5000 points, 120.00
            // stored and 2500 used at 1000 to 1 give 2500 remaining and 122.50.
            nudSupAcc.Value = nudVipAcc.Value - nudThisAcc.Value;
            nudVipRedAmt.Value = nudVipAmt.Value + nudThisAmt.Value;
        }

        /// <summary>
        /// 查询会员卡
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (btnEsc.Focused || btnGetIC.Focused) return;
            // A non-null sender (a real click, or "1" after a save) asks for an exact lookup; null
            // senders from keys, Leave and the toolbar allow fuzzy matching.
            VipQuery(sender != null);
        }

        //【读IC事件】
        private void btnGetIC_Click(object sender, EventArgs e)
        {
            // 是否读IC
            if (_spCont.Gparam.VipCardType == "1" || _spCont.Gparam.VipSavCardType == "1")
            {
                // With ICInitBool false, pressing read-IC does nothing, not even clearing the card
                // box.
                if (_spCont.Gparam.ICInitBool)
                {
                    string CardID = "";
                    // Both a "-1" from MsgCheck and a "-1" card ID from GetCardID end as an empty
                    // string, which clears the card box and stops before querying.
                    if(GFunc.MsgCheck() != "-1")
                    {
                        CardID = GFunc.GetCardID();
                    }
                    else
                 	{
                        CardID="-1";
                    }
                    
                    //解决点击读卡按钮进行读卡如果无卡返回"-1"一串字符。
                    if (CardID == "-1")
                    {
                        CardID = "";
                    }

                    this.txtQVipNo.Text = CardID.Trim();
                    if (CardID == string.Empty) return;
                    btnQuery_Click(null, null);
                }
            }
        }

        //【积分转储值按钮】
        //只允许转储值，不许退积分
        private void btnToSavAmt_Click(object sender, EventArgs e)
        {
            // Saving needs a query that succeeded for exactly the number now typed; editing the
            // card box after a query blocks the conversion until it is queried again.
            if (this.txtQVipNo.Tag == null || this.txtQVipNo.Tag.ToString() != this.txtQVipNo.Text.Trim())
            {
                MsgBox.Show("请先查询正确的会员卡号！");
                return;
            }

            if (this.nudThisAcc.Value <= 0)
            {
                this.nudThisAcc.Focus();
                MsgBox.Show("请先输入正确的兑换积分！");
                return;
            }

            if (this.txtVipNo.Text.Trim().Length <= 0)
            {
                txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                MsgBox.Show("请先查询会员信息，再转储值！");
                return;
            }

            // The balance is read again from the backend just before converting, so it reflects
            // changes made since the query.
            decimal acc = 0;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                acc = yun.GetVipAcc(txtVipNo.Text.Trim());
            }
            else
            {
                acc = gvipBll.GetVipAccNum(txtVipNo.Text.Trim());
            } 
            
            // Zero or less on re-read means the points were already used, and a balance that
            // differs from the queried one means it changed, so the form is reset.
            if (acc <= 0)
            {
                MsgBox.Show("此卡剩余积分此时已为零，不能转储值！可能已被其他用户刚转过储值！");
                InitFrm();
                return;
            }
            // If another terminal changed the points after the query, for example the balance went
            // from 5000 to 4800, the re-read no longer matches nudVipAcc and the form is cleared
            // instead of saving stale figures.
            if (acc != nudVipAcc.Value)
            {
                MsgBox.Show("此卡积分已变动，请重新查询后再转储值！");
                InitFrm();
                return;
            }

            if (nudVipAcc.Value < toAcc)
            {
                txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                MsgBox.Show("此卡积分不够最低转换积分值！不能转储值！");
                return;
            }

            // The confirmed figures come from nudUseAcc and nudThisAmt, which VipQuery or
            // nudThisAcc_Leave filled; nudThisAcc itself is not written to the record.
            if (MsgBox.ShowYesNo(string.Format("确认使用[{0}]积分，转换储值[{1}]吗？",
                nudUseAcc.Value.ToString("0.00"), nudThisAmt.Value.ToString("0.00"))) == DialogResult.No)
                return;

            // Disabled to stop a second click while the write is in progress; the finally block
            // turns it back on however the try block ends.
            this.btnToSavAmt.Enabled = false;

            try
            {
                //组织积分流水Bll
                t_zt_vip_acc_flow gModel = new t_zt_vip_acc_flow();
                // Flow record fields: acc_num is the points used, old_accnum and new_accnum are
                // the balance before and after, and after_num is the stored value gained.
                gModel.vip_no = this.txtVipNo.Text.Trim();
                gModel.branch_no = _spCont.Gparam.BranchNo;
                gModel.oper_type = "3"; //转储值=3
                gModel.acc_num = nudUseAcc.Value;
                gModel.old_accnum = nudVipAcc.Value;
                gModel.new_accnum = nudSupAcc.Value;
                gModel.after_num = nudExcAmt.Value;
                gModel.oper_id = _spCont.Gparam.OperId;
                gModel.oper_date = DateTime.Now;
                gModel.memo = "积分转储值操作";

                //云会员生成流水号
                gModel.branchNo = _spCont.Gparam.BranchNo;
                if (_spCont.Gparam.Yun_YesOrNo == "1")
                {
                    // In cloud mode the flow number is built from card number, branch number and a
                    // timestamp.
                    gModel.flow_no = gModel.vip_no + gModel.branchNo + YunMember.GetTimeStamp();
                }

                // Two steps in order: the flow record is inserted first, and only when that
                // reports more than zero rows is the same model applied to the member, through the
                // cloud service or through SetVipAccNum locally.
                if (gVipABll.Insert(gModel) > 0)
                {
                    //更新积分并写入储值
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        if (!yun.SaveVipAccToSavAdd(gModel))
                        {
                            MsgBox.Show("转储值失败！写储值异常，请使用充值功能充值金额！");
                            return;
                        }
                    }
                    else
                    {
                        if (gVipABll.SetVipAccNum(gModel) <= 0)
                        {
                            MsgBox.Show("转储值失败！写积分异常，请重试！");
                            return;
                        }
                    }

                    MsgBox.Show("转储值成功！");

                    // Runs while btnToSavAmt is still disabled, so VipQuery's minimum-points and
                    // size checks are skipped and no message appears for the now smaller balance;
                    // the "1" sender forces an exact lookup.
                    btnQuery_Click("1", null);
                    txtQVipNo.Focus();
                    txtQVipNo.SelectAll();

                    this.btnToSavAmt.Enabled = true;
                }
                else
                {
                    MsgBox.Show("转储值失败！写积分流水异常，请重试！");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.btnToSavAmt.Enabled = true;
            }
        }

        private void btnEsc_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Reloads both combo lists from the database and clears the member fields and balances;
        /// txtQVipNo, its Tag, nudThisAcc and nudThisAmt are left as they are.
        /// </summary>
        private void InitFrm()
        {
            string vstr = "";
            InitVipComb(ucbStatus, "status"); //会员状态
            txtVipNo.Text = vstr; //会员卡号
            txtVipFlow.Text = vstr; //卡面卡号
            txtVipName.Text = vstr; //会员姓名
            txtSocial.Text = vstr; //身份证号
            txtBranchNo.Text = vstr; //发卡门店
            InitVipComb(ucbVipType, "type");   //会员类型
            ucdDate.DateValue = DateTime.Now; //有效期至
            txtOperId.Text = _spCont.Gparam.OperId; //操作员
            ucdExcDate.DateValue = DateTime.Now; //兑换日期

            nudUseAcc.Value = 0;//使用积分
            nudExcAmt.Value = 0;//兑换金额

            ucbStatus.Id = vstr;
            ucbVipType.Id = vstr;
            this.nudVipAcc.Value = 0;
            this.nudVipAmt.Value = 0;
            this.nudSupAcc.Value = 0;
            this.nudVipRedAmt.Value = 0;
        }


        /// <summary>
        /// 初始化会员类型与状态
        /// </summary>
        /// <param name="cmbData">控件名称</param>
        /// <param name="data">type：表类型；status：状态</param>
        private void InitVipComb(UCCombList cmbData, string data)
        {
            // Fills the combo from a key-to-name Hashtable built from the rows; a repeated key in
            // the rows makes Hashtable.Add throw.
            string keyField = "";
            string valueField = "";
            DataTable dt = null;
            Hashtable htData = new Hashtable();

            cmbData.ResetText();

            switch (data)
            {
                case "status":
                    dt = GPubClass.GetComboTableData("t_zt_vip_info", "status");
                    keyField = "status";
                    valueField = "status_name";
                    break;

                case "type":
                    // Member types come from the cloud service or the local table, matching the
                    // source used for the card itself.
                    if (_spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        dt = yun.GetYunVipType();
                    }
                    else
                    {
                        dt = gVipTBll.GetVipType();
                    }
                    keyField = "type_no";
                    valueField = "type_name";
                    break;
            }

            foreach (DataRow dr in dt.Rows)
            {
                htData.Add(dr[keyField].ToString().Trim(), dr[valueField].ToString().Trim());
            }

            cmbData.SetHashTableData(htData);

        }

        private void VipQuery(bool blnAccurate = false)
        {
            string strCardNo = this.txtQVipNo.Text.Trim();
            if (string.IsNullOrEmpty(strCardNo))
            {
                txtQVipNo.Focus();
                return;
            }

            //重新获取设置多少积分可以转多少储值
            toAcc = SISString.TryDec(GFunc.GetSysValue(GFunc.SysType, "vip_to_savamt_acc"));
            // Reloaded on each query so a changed setting takes effect without reopening the form;
            // both values must be positive.
            toAmt = SISString.TryDec(GFunc.GetSysValue(GFunc.SysType, "vip_to_savamt_amt"));
            if (toAcc <= 0 || toAmt <= 0)
            {
                MsgBox.Show("您没有设置多少积分转多少储值，请在“中台储值业务设置”中设置！");
                return;
            }


            strCardNo = GFunc.ReplaceFix(strCardNo);
            t_zt_vip_info vipModel = null;

            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                vipModel = yun.GetVipInfoMod(strCardNo);
            }
            else
            {
                // Fuzzy search only applies in local mode, without blnAccurate, and with
                // "pos_vipscan" set to "1". More than one row opens a pick list, where cancelling
                // stops the query; exactly one row gives its vip_no; otherwise the typed number is
                // used as is.
                bool blnFuzzy = false; //模糊标志
                if (blnAccurate)
                    blnFuzzy = false;
                else
                    blnFuzzy = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipscan")) == "1";
                DataTable dt = gvipBll.GetVipInfoDt(strCardNo, blnFuzzy);
                if (dt != null && blnFuzzy != false && dt.Rows.Count > 1)
                {
                    FrmVipList frm = new FrmVipList(dt);
                    frm.IsInputVip = true;
                    frm.FrmTitleTxt = "会员查询";
                    frm.ShowDialog();
                    if (frm.SelectRow == null) return;
                    strCardNo = SISString.TryStr(frm.SelectRow.Cells["vip_no"].Value).Trim();
                }
                else if (dt != null && dt.Rows.Count == 1)
                {
                    strCardNo = dt.Rows[0]["vip_no"].ToString().Trim();
                }

                vipModel = gvipBll.GetVipInfoMod(strCardNo, true);
            }

            // Checks run in order: the card exists, it belongs to this branch when branchModel is
            // "2", its type allows saving, its status is "0", and today is within its dates. Each
            // failure clears the form.
            if (vipModel == null || (vipModel != null && string.IsNullOrEmpty(vipModel.vip_no)))
            {
                this.txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                MsgBox.Show("无此卡号，请重新输入！");
                InitFrm();
                return;
            }


            //检查是否属于本门店卡
            if (_spCont.Gparam.branchModel == "2"
                && vipModel != null
                && vipModel.branch_no != _spCont.Gparam.BranchNo)

            {
                this.txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                MsgBox.Show("无此卡号或此卡非本门店卡，不可使用，请重新输入！");
                InitFrm();
                return;
            }


            //检查此卡是否开通了储值功能
            bool blnSaving = false;
            if (_spCont.Gparam.Yun_YesOrNo == "1")
            {
                // The cloud and local checks take the type number and the flag name in opposite
                // order.
                blnSaving = yun.GetYunVipTypeCheck(vipModel.type_no, "saving_flag");
            }
            else
            {
                blnSaving = gVipTBll.GetVipSavCheck("saving_flag", vipModel.type_no);
            }

            if (!blnSaving)
            {
                txtQVipNo.Text = "";
                this.txtQVipNo.Focus();
                MsgBox.Show("此卡未开启储值功能，请重新输入！");
                InitFrm();
                return;
            }

            if (vipModel.status != "0")
            {
                string vipStatus = "";
                txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                // The status code is mapped to a name only for the message; an unlisted code shows
                // an empty name.
                switch (vipModel.status)
                {
                    case "1":
                        vipStatus = "无效";
                        break;
                    case "2":
                        vipStatus = "挂失";
                        break;
                    case "3":
                        vipStatus = "作废";
                        break;
                    case "4":
                        vipStatus = "黑名单";
                        break;
                    case "5":
                        vipStatus = "初始化";
                        break;
                    case "6":
                        vipStatus = "已入库";
                        break;
                    case "7":
                        vipStatus = "已领用";
                        break;
                }
                MsgBox.Show("此卡状态为[" + vipStatus.Trim() + "]不是正常生效卡，请重新输入查询！");
                InitFrm();
                return;

            }

            // Both ends of the validity range are inclusive: a card whose end_date is exactly now
            // still passes.
            if (!(vipModel.start_date <= DateTime.Now && vipModel.end_date >= DateTime.Now))
            {
                txtQVipNo.Focus();
                txtQVipNo.SelectAll();
                MsgBox.Show("此卡有效期不对，请确认！");
                InitFrm();
                return;

            }


            #region 记忆输入会员卡信息

            // Writing the resolved number back makes the box equal to the Tag set below, even when
            // a fuzzy search or pick list found a longer number.
            this.txtQVipNo.Text = vipModel.vip_no;    //此卡卡号（弹窗查询确定用此值）

            this.txtVipNo.Text = vipModel.vip_no; //会员卡号
            this.txtVipFlow.Text = vipModel.card_flowno;//卡面卡号
            this.txtVipName.Text = vipModel.vip_name;//会员姓名
            this.txtSocial.Text = vipModel.social_id;//身份证号
            this.txtBranchNo.Text = vipModel.branch_no;//发卡门店
            this.ucbVipType.Id = vipModel.type_no;   //会员类型
            this.ucbStatus.Id = vipModel.status; //会员状态
            this.ucdDate.DateValue = vipModel.end_date == null ? DateTime.Now : (DateTime)vipModel.end_date; //有效期至
            this.txtOperId.Text = vipModel.oper_id == null ? _spCont.Gparam.OperId
                : (vipModel.oper_id == "" ? _spCont.Gparam.OperId : vipModel.oper_id); //操作员

            this.ucdExcDate.DateValue = DateTime.Now; //兑换日期

            this.nudVipAcc.Value = vipModel.acc_integral;
            this.nudVipAmt.Value = vipModel.residual_amt;
            // Tag is set last, after every card check has passed, and is cleared again when the
            // points cannot be converted.
            this.txtQVipNo.Tag = vipModel.vip_no; //记忆查询得到的实际卡号

            #endregion

            // Conditioned on btnToSavAmt.Enabled, which is false only during the post-save
            // requery. Below the minimum, the balance is shown as unconverted and the Tag is
            // cleared, so saving is refused until another query.
            if (vipModel.acc_integral < toAcc && btnToSavAmt.Enabled)
            {
                MsgBox.Show("此卡积分小于设置的转储值的积分值，不能转储值！");
                nudThisAcc.Value = vipModel.acc_integral;
                nudSupAcc.Value = vipModel.acc_integral;
                nudVipRedAmt.Value = vipModel.residual_amt;
                this.txtQVipNo.Tag = null;
                return;
            }


            // Caps the whole-balance conversion at 1,000,000; at 1000 to 1 that is a balance above
            // 1,000,000,000 points.
            if (Math.Round(vipModel.acc_integral / toAcc, 4) * toAmt > 1000000 && btnToSavAmt.Enabled)
            {
                this.txtQVipNo.Tag = null;
                nudThisAcc.Focus();
                nudThisAcc.Select(0, nudThisAcc.Value.ToString().Length);
                MsgBox.Show("本次积分转储值金额太大，不能转存，请重试！");
                return;
            }

            // By default the whole balance is converted, for example 5000 points at 1000 to 1
            // gives 5.00 with 0 remaining; lowering nudThisAcc and leaving it recomputes the
            // amounts through nudThisAcc_Leave.
            nudThisAcc.Value = vipModel.acc_integral;
            nudThisAmt.Value = Math.Round(vipModel.acc_integral / toAcc, 4) * toAmt;
            nudUseAcc.Value = vipModel.acc_integral;
            nudExcAmt.Value = nudThisAmt.Value;
            nudSupAcc.Value = nudVipAcc.Value - nudThisAcc.Value;
            nudVipRedAmt.Value = nudVipAmt.Value + nudThisAmt.Value;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created controls constructed with it, so they are
            // disposed together with the form.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter in the card box queries with a null sender, so a fuzzy search is allowed.
        /// </summary>
        private void txtQVipNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            //按回车键时
            if (e.KeyChar == 13)
            {
                //查询
                btnQuery_Click(null, null);
            }
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// All four buttons are hidden, so querying, IC reading, saving and exit are reached
        /// through the toolbar and keys. Among the numeric boxes only nudThisAcc can be edited; all
        /// of them allow two decimals up to 10,000,000. The Load, Shown and KeyDown handlers are
        /// attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVipAccToSavAmt));
            this.pnlTitle = new PanelFrameTitleEx(this.components);
            this.groupBoxEx1 = new GroupBoxEx(this.components);
            this.btnGetIC = new ButtonEx(this.components);
            this.btnToSavAmt = new ButtonEx(this.components);
            this.txtQVipNo = new TextBoxEx(this.components);
            this.nudThisAmt = new NumericUpDownEx(this.components);
            this.labelEx3 = new LabelEx(this.components);
            this.nudThisAcc = new NumericUpDownEx(this.components);
            this.labelEx2 = new LabelEx(this.components);
            this.btnQuery = new ButtonEx(this.components);
            this.labelEx1 = new LabelEx(this.components);
            this.groupBoxEx2 = new GroupBoxEx(this.components);
            this.nudVipRedAmt = new NumericUpDownEx(this.components);
            this.labelEx18 = new LabelEx(this.components);
            this.nudSupAcc = new NumericUpDownEx(this.components);
            this.labelEx19 = new LabelEx(this.components);
            this.nudVipAmt = new NumericUpDownEx(this.components);
            this.labelEx16 = new LabelEx(this.components);
            this.nudVipAcc = new NumericUpDownEx(this.components);
            this.labelEx17 = new LabelEx(this.components);
            this.nudExcAmt = new NumericUpDownEx(this.components);
            this.labelEx15 = new LabelEx(this.components);
            this.nudUseAcc = new NumericUpDownEx(this.components);
            this.labelEx14 = new LabelEx(this.components);
            this.ucdExcDate = new ExControl.UCDate();
            this.labelEx13 = new LabelEx(this.components);
            this.txtOperId = new TextBoxEx(this.components);
            this.labelEx12 = new LabelEx(this.components);
            this.ucbStatus = new UCCombList();
            this.labelEx11 = new LabelEx(this.components);
            this.ucdDate = new ExControl.UCDate();
            this.labelEx10 = new LabelEx(this.components);
            this.ucbVipType = new UCCombList();
            this.labelEx9 = new LabelEx(this.components);
            this.txtSocial = new TextBoxEx(this.components);
            this.labelEx8 = new LabelEx(this.components);
            this.txtBranchNo = new TextBoxEx(this.components);
            this.labelEx7 = new LabelEx(this.components);
            this.txtVipName = new TextBoxEx(this.components);
            this.labelEx6 = new LabelEx(this.components);
            this.txtVipFlow = new TextBoxEx(this.components);
            this.labelEx5 = new LabelEx(this.components);
            this.txtVipNo = new TextBoxEx(this.components);
            this.labelEx4 = new LabelEx(this.components);
            this.btnEsc = new ButtonEx(this.components);
            this.tlTitle = new ToolStripEx(this.components);
            this.groupBoxEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThisAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThisAcc)).BeginInit();
            this.groupBoxEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipRedAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSupAcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipAcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExcAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUseAcc)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.pnlTitle.BorderButtonColor = System.Drawing.Color.FromArgb(0, 160, 233);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.ForeColor = System.Drawing.Color.White;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlTitle.Size = new System.Drawing.Size(529, 27);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.Text = "中台会员积分转储值";
            this.pnlTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlTitle.Visible = false;
            // 
            // groupBoxEx1
            // 
            this.groupBoxEx1.BackColor = System.Drawing.Color.White;
            this.groupBoxEx1.Controls.Add(this.btnGetIC);
            this.groupBoxEx1.Controls.Add(this.btnToSavAmt);
            this.groupBoxEx1.Controls.Add(this.txtQVipNo);
            this.groupBoxEx1.Controls.Add(this.nudThisAmt);
            this.groupBoxEx1.Controls.Add(this.labelEx3);
            this.groupBoxEx1.Controls.Add(this.nudThisAcc);
            this.groupBoxEx1.Controls.Add(this.labelEx2);
            this.groupBoxEx1.Controls.Add(this.btnQuery);
            this.groupBoxEx1.Controls.Add(this.labelEx1);
            this.groupBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEx1.ForeColor = System.Drawing.Color.Blue;
            this.groupBoxEx1.Location = new System.Drawing.Point(0, 82);
            this.groupBoxEx1.Name = "groupBoxEx1";
            this.groupBoxEx1.Size = new System.Drawing.Size(529, 92);
            this.groupBoxEx1.TabIndex = 1;
            this.groupBoxEx1.TabStop = false;
            this.groupBoxEx1.Text = "会员转储条件";
            // 
            // btnGetIC
            // 
            this.btnGetIC.ForeColor = System.Drawing.Color.Transparent;
            this.btnGetIC.Location = new System.Drawing.Point(415, 18);
            this.btnGetIC.Name = "btnGetIC";
            this.btnGetIC.Size = new System.Drawing.Size(95, 23);
            this.btnGetIC.TabIndex = 8;
            this.btnGetIC.Text = "读IC(&R)";
            this.btnGetIC.UseVisualStyleBackColor = true;
            this.btnGetIC.Visible = false;
            this.btnGetIC.Click += new System.EventHandler(this.btnGetIC_Click);
            // 
            // btnToSavAmt
            // 
            this.btnToSavAmt.ForeColor = System.Drawing.Color.Transparent;
            this.btnToSavAmt.Location = new System.Drawing.Point(415, 52);
            this.btnToSavAmt.Name = "btnToSavAmt";
            this.btnToSavAmt.Size = new System.Drawing.Size(95, 23);
            this.btnToSavAmt.TabIndex = 7;
            this.btnToSavAmt.Text = "积分转储值(&T)";
            this.btnToSavAmt.UseVisualStyleBackColor = true;
            this.btnToSavAmt.Visible = false;
            this.btnToSavAmt.Click += new System.EventHandler(this.btnToSavAmt_Click);
            // 
            // txtQVipNo
            // 
            this.txtQVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQVipNo.Location = new System.Drawing.Point(98, 19);
            this.txtQVipNo.Name = "txtQVipNo";
            this.txtQVipNo.Size = new System.Drawing.Size(202, 21);
            this.txtQVipNo.TabIndex = 1;
            this.txtQVipNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQVipNo_KeyPress);
            // 
            // nudThisAmt
            // 
            this.nudThisAmt.DecimalPlaces = 2;
            this.nudThisAmt.Enabled = false;
            this.nudThisAmt.Location = new System.Drawing.Point(288, 54);
            this.nudThisAmt.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudThisAmt.Name = "nudThisAmt";
            this.nudThisAmt.Size = new System.Drawing.Size(110, 21);
            this.nudThisAmt.TabIndex = 6;
            this.nudThisAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx3
            // 
            this.labelEx3.AutoSize = true;
            this.labelEx3.BackColor = System.Drawing.Color.Transparent;
            this.labelEx3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx3.Location = new System.Drawing.Point(227, 58);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(65, 12);
            this.labelEx3.TabIndex = 5;
            this.labelEx3.Text = "换取储值：";
            this.labelEx3.UserProperty = "";
            // 
            // nudThisAcc
            // 
            this.nudThisAcc.DecimalPlaces = 2;
            this.nudThisAcc.Location = new System.Drawing.Point(98, 54);
            this.nudThisAcc.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudThisAcc.Name = "nudThisAcc";
            this.nudThisAcc.Size = new System.Drawing.Size(110, 21);
            this.nudThisAcc.TabIndex = 2;
            this.nudThisAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudThisAcc.Leave += new System.EventHandler(this.nudThisAcc_Leave);
            // 
            // labelEx2
            // 
            this.labelEx2.AutoSize = true;
            this.labelEx2.BackColor = System.Drawing.Color.Transparent;
            this.labelEx2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx2.Location = new System.Drawing.Point(13, 58);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(89, 12);
            this.labelEx2.TabIndex = 3;
            this.labelEx2.Text = "本次使用积分：";
            this.labelEx2.UserProperty = "";
            // 
            // btnQuery
            // 
            this.btnQuery.ForeColor = System.Drawing.Color.Transparent;
            this.btnQuery.Location = new System.Drawing.Point(311, 18);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(95, 23);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "查询(&Q)";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Visible = false;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.BackColor = System.Drawing.Color.Transparent;
            this.labelEx1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx1.Location = new System.Drawing.Point(37, 23);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(65, 12);
            this.labelEx1.TabIndex = 0;
            this.labelEx1.Text = "会员卡号：";
            this.labelEx1.UserProperty = "";
            // 
            // groupBoxEx2
            // 
            this.groupBoxEx2.BackColor = System.Drawing.Color.White;
            this.groupBoxEx2.Controls.Add(this.nudVipRedAmt);
            this.groupBoxEx2.Controls.Add(this.labelEx18);
            this.groupBoxEx2.Controls.Add(this.nudSupAcc);
            this.groupBoxEx2.Controls.Add(this.labelEx19);
            this.groupBoxEx2.Controls.Add(this.nudVipAmt);
            this.groupBoxEx2.Controls.Add(this.labelEx16);
            this.groupBoxEx2.Controls.Add(this.nudVipAcc);
            this.groupBoxEx2.Controls.Add(this.labelEx17);
            this.groupBoxEx2.Controls.Add(this.nudExcAmt);
            this.groupBoxEx2.Controls.Add(this.labelEx15);
            this.groupBoxEx2.Controls.Add(this.nudUseAcc);
            this.groupBoxEx2.Controls.Add(this.labelEx14);
            this.groupBoxEx2.Controls.Add(this.ucdExcDate);
            this.groupBoxEx2.Controls.Add(this.labelEx13);
            this.groupBoxEx2.Controls.Add(this.txtOperId);
            this.groupBoxEx2.Controls.Add(this.labelEx12);
            this.groupBoxEx2.Controls.Add(this.ucbStatus);
            this.groupBoxEx2.Controls.Add(this.labelEx11);
            this.groupBoxEx2.Controls.Add(this.ucdDate);
            this.groupBoxEx2.Controls.Add(this.labelEx10);
            this.groupBoxEx2.Controls.Add(this.ucbVipType);
            this.groupBoxEx2.Controls.Add(this.labelEx9);
            this.groupBoxEx2.Controls.Add(this.txtSocial);
            this.groupBoxEx2.Controls.Add(this.labelEx8);
            this.groupBoxEx2.Controls.Add(this.txtBranchNo);
            this.groupBoxEx2.Controls.Add(this.labelEx7);
            this.groupBoxEx2.Controls.Add(this.txtVipName);
            this.groupBoxEx2.Controls.Add(this.labelEx6);
            this.groupBoxEx2.Controls.Add(this.txtVipFlow);
            this.groupBoxEx2.Controls.Add(this.labelEx5);
            this.groupBoxEx2.Controls.Add(this.txtVipNo);
            this.groupBoxEx2.Controls.Add(this.labelEx4);
            this.groupBoxEx2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEx2.ForeColor = System.Drawing.Color.Blue;
            this.groupBoxEx2.Location = new System.Drawing.Point(0, 174);
            this.groupBoxEx2.Name = "groupBoxEx2";
            this.groupBoxEx2.Size = new System.Drawing.Size(529, 296);
            this.groupBoxEx2.TabIndex = 2;
            this.groupBoxEx2.TabStop = false;
            this.groupBoxEx2.Text = "会员信息";
            // 
            // nudVipRedAmt
            // 
            this.nudVipRedAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudVipRedAmt.DecimalPlaces = 2;
            this.nudVipRedAmt.Enabled = false;
            this.nudVipRedAmt.Location = new System.Drawing.Point(350, 255);
            this.nudVipRedAmt.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudVipRedAmt.Name = "nudVipRedAmt";
            this.nudVipRedAmt.Size = new System.Drawing.Size(156, 21);
            this.nudVipRedAmt.TabIndex = 31;
            this.nudVipRedAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx18
            // 
            this.labelEx18.AutoSize = true;
            this.labelEx18.BackColor = System.Drawing.Color.Transparent;
            this.labelEx18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx18.Location = new System.Drawing.Point(288, 259);
            this.labelEx18.Name = "labelEx18";
            this.labelEx18.Size = new System.Drawing.Size(65, 12);
            this.labelEx18.TabIndex = 30;
            this.labelEx18.Text = "卡 余 额：";
            this.labelEx18.UserProperty = "";
            // 
            // nudSupAcc
            // 
            this.nudSupAcc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudSupAcc.DecimalPlaces = 2;
            this.nudSupAcc.Enabled = false;
            this.nudSupAcc.Location = new System.Drawing.Point(77, 255);
            this.nudSupAcc.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudSupAcc.Name = "nudSupAcc";
            this.nudSupAcc.Size = new System.Drawing.Size(156, 21);
            this.nudSupAcc.TabIndex = 29;
            this.nudSupAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx19
            // 
            this.labelEx19.AutoSize = true;
            this.labelEx19.BackColor = System.Drawing.Color.Transparent;
            this.labelEx19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx19.Location = new System.Drawing.Point(15, 259);
            this.labelEx19.Name = "labelEx19";
            this.labelEx19.Size = new System.Drawing.Size(65, 12);
            this.labelEx19.TabIndex = 28;
            this.labelEx19.Text = "剩余积分：";
            this.labelEx19.UserProperty = "";
            // 
            // nudVipAmt
            // 
            this.nudVipAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudVipAmt.DecimalPlaces = 2;
            this.nudVipAmt.Enabled = false;
            this.nudVipAmt.Location = new System.Drawing.Point(350, 224);
            this.nudVipAmt.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudVipAmt.Name = "nudVipAmt";
            this.nudVipAmt.Size = new System.Drawing.Size(156, 21);
            this.nudVipAmt.TabIndex = 27;
            this.nudVipAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx16
            // 
            this.labelEx16.AutoSize = true;
            this.labelEx16.BackColor = System.Drawing.Color.Transparent;
            this.labelEx16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx16.Location = new System.Drawing.Point(288, 228);
            this.labelEx16.Name = "labelEx16";
            this.labelEx16.Size = new System.Drawing.Size(65, 12);
            this.labelEx16.TabIndex = 26;
            this.labelEx16.Text = "卡 金 额：";
            this.labelEx16.UserProperty = "";
            // 
            // nudVipAcc
            // 
            this.nudVipAcc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudVipAcc.DecimalPlaces = 2;
            this.nudVipAcc.Enabled = false;
            this.nudVipAcc.Location = new System.Drawing.Point(77, 224);
            this.nudVipAcc.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudVipAcc.Name = "nudVipAcc";
            this.nudVipAcc.Size = new System.Drawing.Size(156, 21);
            this.nudVipAcc.TabIndex = 25;
            this.nudVipAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx17
            // 
            this.labelEx17.AutoSize = true;
            this.labelEx17.BackColor = System.Drawing.Color.Transparent;
            this.labelEx17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx17.Location = new System.Drawing.Point(15, 228);
            this.labelEx17.Name = "labelEx17";
            this.labelEx17.Size = new System.Drawing.Size(65, 12);
            this.labelEx17.TabIndex = 24;
            this.labelEx17.Text = "当前积分：";
            this.labelEx17.UserProperty = "";
            // 
            // nudExcAmt
            // 
            this.nudExcAmt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudExcAmt.DecimalPlaces = 2;
            this.nudExcAmt.Enabled = false;
            this.nudExcAmt.Location = new System.Drawing.Point(350, 191);
            this.nudExcAmt.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudExcAmt.Name = "nudExcAmt";
            this.nudExcAmt.Size = new System.Drawing.Size(156, 21);
            this.nudExcAmt.TabIndex = 23;
            this.nudExcAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx15
            // 
            this.labelEx15.AutoSize = true;
            this.labelEx15.BackColor = System.Drawing.Color.Transparent;
            this.labelEx15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx15.Location = new System.Drawing.Point(288, 195);
            this.labelEx15.Name = "labelEx15";
            this.labelEx15.Size = new System.Drawing.Size(65, 12);
            this.labelEx15.TabIndex = 22;
            this.labelEx15.Text = "兑换金额：";
            this.labelEx15.UserProperty = "";
            // 
            // nudUseAcc
            // 
            this.nudUseAcc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudUseAcc.DecimalPlaces = 2;
            this.nudUseAcc.Enabled = false;
            this.nudUseAcc.Location = new System.Drawing.Point(77, 191);
            this.nudUseAcc.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudUseAcc.Name = "nudUseAcc";
            this.nudUseAcc.Size = new System.Drawing.Size(156, 21);
            this.nudUseAcc.TabIndex = 21;
            this.nudUseAcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelEx14
            // 
            this.labelEx14.AutoSize = true;
            this.labelEx14.BackColor = System.Drawing.Color.Transparent;
            this.labelEx14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx14.Location = new System.Drawing.Point(15, 195);
            this.labelEx14.Name = "labelEx14";
            this.labelEx14.Size = new System.Drawing.Size(65, 12);
            this.labelEx14.TabIndex = 20;
            this.labelEx14.Text = "使用积分：";
            this.labelEx14.UserProperty = "";
            // 
            // ucdExcDate
            // 
            this.ucdExcDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucdExcDate.CustomFormat = "yyyy-MM-dd";
            this.ucdExcDate.DateValue = new System.DateTime(2020, 4, 14, 17, 32, 58, 489);
            this.ucdExcDate.Enabled = false;
            this.ucdExcDate.EndDate = false;
            this.ucdExcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucdExcDate.IsEnable = true;
            this.ucdExcDate.Location = new System.Drawing.Point(350, 157);
            this.ucdExcDate.Name = "ucdExcDate";
            this.ucdExcDate.Size = new System.Drawing.Size(156, 20);
            this.ucdExcDate.TabIndex = 19;
            this.ucdExcDate.TitleAutoSize = false;
            this.ucdExcDate.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelEx13
            // 
            this.labelEx13.AutoSize = true;
            this.labelEx13.BackColor = System.Drawing.Color.Transparent;
            this.labelEx13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx13.Location = new System.Drawing.Point(286, 161);
            this.labelEx13.Name = "labelEx13";
            this.labelEx13.Size = new System.Drawing.Size(65, 12);
            this.labelEx13.TabIndex = 18;
            this.labelEx13.Text = "兑换日期：";
            this.labelEx13.UserProperty = "";
            // 
            // txtOperId
            // 
            this.txtOperId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOperId.Enabled = false;
            this.txtOperId.Location = new System.Drawing.Point(77, 157);
            this.txtOperId.Name = "txtOperId";
            this.txtOperId.Size = new System.Drawing.Size(156, 21);
            this.txtOperId.TabIndex = 17;
            // 
            // labelEx12
            // 
            this.labelEx12.AutoSize = true;
            this.labelEx12.BackColor = System.Drawing.Color.Transparent;
            this.labelEx12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx12.Location = new System.Drawing.Point(15, 161);
            this.labelEx12.Name = "labelEx12";
            this.labelEx12.Size = new System.Drawing.Size(65, 12);
            this.labelEx12.TabIndex = 16;
            this.labelEx12.Text = "操 作 员：";
            this.labelEx12.UserProperty = "";
            // 
            // ucbStatus
            // 
            this.ucbStatus.CombFlag = CombListFlag.VipType;
            this.ucbStatus.CtlWidth = 156;
            this.ucbStatus.Enabled = false;
            this.ucbStatus.HashTableData = null;
            this.ucbStatus.Id = null;
            this.ucbStatus.isEnable = true;
            this.ucbStatus.Location = new System.Drawing.Point(350, 123);
            this.ucbStatus.Name = "ucbStatus";
            this.ucbStatus.Size = new System.Drawing.Size(156, 20);
            this.ucbStatus.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbStatus.TabIndex = 15;
            this.ucbStatus.TextType = 0;
            this.ucbStatus.Value = "";
            // 
            // labelEx11
            // 
            this.labelEx11.AutoSize = true;
            this.labelEx11.BackColor = System.Drawing.Color.Transparent;
            this.labelEx11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx11.Location = new System.Drawing.Point(288, 127);
            this.labelEx11.Name = "labelEx11";
            this.labelEx11.Size = new System.Drawing.Size(65, 12);
            this.labelEx11.TabIndex = 14;
            this.labelEx11.Text = "卡 状 态：";
            this.labelEx11.UserProperty = "";
            // 
            // ucdDate
            // 
            this.ucdDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucdDate.CustomFormat = "yyyy-MM-dd";
            this.ucdDate.DateValue = new System.DateTime(2020, 4, 14, 17, 32, 58, 489);
            this.ucdDate.Enabled = false;
            this.ucdDate.EndDate = false;
            this.ucdDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ucdDate.IsEnable = true;
            this.ucdDate.Location = new System.Drawing.Point(77, 123);
            this.ucdDate.Name = "ucdDate";
            this.ucdDate.Size = new System.Drawing.Size(156, 20);
            this.ucdDate.TabIndex = 13;
            this.ucdDate.TitleAutoSize = false;
            this.ucdDate.TitleTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelEx10
            // 
            this.labelEx10.AutoSize = true;
            this.labelEx10.BackColor = System.Drawing.Color.Transparent;
            this.labelEx10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx10.Location = new System.Drawing.Point(13, 127);
            this.labelEx10.Name = "labelEx10";
            this.labelEx10.Size = new System.Drawing.Size(65, 12);
            this.labelEx10.TabIndex = 12;
            this.labelEx10.Text = "有效期至：";
            this.labelEx10.UserProperty = "";
            // 
            // ucbVipType
            // 
            this.ucbVipType.CombFlag = CombListFlag.VipType;
            this.ucbVipType.CtlWidth = 156;
            this.ucbVipType.Enabled = false;
            this.ucbVipType.HashTableData = null;
            this.ucbVipType.Id = null;
            this.ucbVipType.isEnable = true;
            this.ucbVipType.Location = new System.Drawing.Point(350, 89);
            this.ucbVipType.Name = "ucbVipType";
            this.ucbVipType.Size = new System.Drawing.Size(156, 20);
            this.ucbVipType.Style = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ucbVipType.TabIndex = 11;
            this.ucbVipType.TextType = 0;
            this.ucbVipType.Value = "";
            // 
            // labelEx9
            // 
            this.labelEx9.AutoSize = true;
            this.labelEx9.BackColor = System.Drawing.Color.Transparent;
            this.labelEx9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx9.Location = new System.Drawing.Point(288, 93);
            this.labelEx9.Name = "labelEx9";
            this.labelEx9.Size = new System.Drawing.Size(65, 12);
            this.labelEx9.TabIndex = 10;
            this.labelEx9.Text = "会员类型：";
            this.labelEx9.UserProperty = "";
            // 
            // txtSocial
            // 
            this.txtSocial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSocial.Enabled = false;
            this.txtSocial.Location = new System.Drawing.Point(77, 89);
            this.txtSocial.Name = "txtSocial";
            this.txtSocial.Size = new System.Drawing.Size(156, 21);
            this.txtSocial.TabIndex = 9;
            // 
            // labelEx8
            // 
            this.labelEx8.AutoSize = true;
            this.labelEx8.BackColor = System.Drawing.Color.Transparent;
            this.labelEx8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx8.Location = new System.Drawing.Point(15, 93);
            this.labelEx8.Name = "labelEx8";
            this.labelEx8.Size = new System.Drawing.Size(65, 12);
            this.labelEx8.TabIndex = 8;
            this.labelEx8.Text = "身份证号：";
            this.labelEx8.UserProperty = "";
            // 
            // txtBranchNo
            // 
            this.txtBranchNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBranchNo.Enabled = false;
            this.txtBranchNo.Location = new System.Drawing.Point(350, 55);
            this.txtBranchNo.Name = "txtBranchNo";
            this.txtBranchNo.Size = new System.Drawing.Size(156, 21);
            this.txtBranchNo.TabIndex = 7;
            // 
            // labelEx7
            // 
            this.labelEx7.AutoSize = true;
            this.labelEx7.BackColor = System.Drawing.Color.Transparent;
            this.labelEx7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx7.Location = new System.Drawing.Point(288, 59);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(65, 12);
            this.labelEx7.TabIndex = 6;
            this.labelEx7.Text = "门 店 号：";
            this.labelEx7.UserProperty = "";
            // 
            // txtVipName
            // 
            this.txtVipName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipName.Enabled = false;
            this.txtVipName.Location = new System.Drawing.Point(77, 55);
            this.txtVipName.Name = "txtVipName";
            this.txtVipName.Size = new System.Drawing.Size(156, 21);
            this.txtVipName.TabIndex = 5;
            // 
            // labelEx6
            // 
            this.labelEx6.AutoSize = true;
            this.labelEx6.BackColor = System.Drawing.Color.Transparent;
            this.labelEx6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx6.Location = new System.Drawing.Point(15, 59);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new System.Drawing.Size(65, 12);
            this.labelEx6.TabIndex = 4;
            this.labelEx6.Text = "会员姓名：";
            this.labelEx6.UserProperty = "";
            // 
            // txtVipFlow
            // 
            this.txtVipFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipFlow.Enabled = false;
            this.txtVipFlow.Location = new System.Drawing.Point(350, 21);
            this.txtVipFlow.Name = "txtVipFlow";
            this.txtVipFlow.Size = new System.Drawing.Size(156, 21);
            this.txtVipFlow.TabIndex = 3;
            // 
            // labelEx5
            // 
            this.labelEx5.AutoSize = true;
            this.labelEx5.BackColor = System.Drawing.Color.Transparent;
            this.labelEx5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx5.Location = new System.Drawing.Point(288, 25);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(65, 12);
            this.labelEx5.TabIndex = 2;
            this.labelEx5.Text = "卡面卡号：";
            this.labelEx5.UserProperty = "";
            // 
            // txtVipNo
            // 
            this.txtVipNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVipNo.Enabled = false;
            this.txtVipNo.Location = new System.Drawing.Point(77, 21);
            this.txtVipNo.Name = "txtVipNo";
            this.txtVipNo.Size = new System.Drawing.Size(156, 21);
            this.txtVipNo.TabIndex = 1;
            // 
            // labelEx4
            // 
            this.labelEx4.AutoSize = true;
            this.labelEx4.BackColor = System.Drawing.Color.Transparent;
            this.labelEx4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelEx4.Location = new System.Drawing.Point(15, 25);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(65, 12);
            this.labelEx4.TabIndex = 0;
            this.labelEx4.Text = "会员卡号：";
            this.labelEx4.UserProperty = "";
            // 
            // btnEsc
            // 
            this.btnEsc.ForeColor = System.Drawing.Color.Transparent;
            this.btnEsc.Location = new System.Drawing.Point(439, 421);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(75, 23);
            this.btnEsc.TabIndex = 3;
            this.btnEsc.Text = "退出(&Esc)";
            this.btnEsc.UseVisualStyleBackColor = true;
            this.btnEsc.Visible = false;
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // tlTitle
            // 
            this.tlTitle.AutoSize = false;
            this.tlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlTitle.BackgroundImage")));
            this.tlTitle.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlTitle.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tlTitle.Location = new System.Drawing.Point(0, 27);
            this.tlTitle.Name = "tlTitle";
            this.tlTitle.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.tlTitle.Size = new System.Drawing.Size(529, 55);
            this.tlTitle.TabIndex = 4;
            this.tlTitle.Text = "toolStripEx1";
            // 
            // FrmVipAccToSavAmt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(529, 456);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.groupBoxEx2);
            this.Controls.Add(this.groupBoxEx1);
            this.Controls.Add(this.tlTitle);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmVipAccToSavAmt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmVipAccToSavAmt";
            this.Load += new System.EventHandler(this.FrmVipAccToSavAmt_Load);
            this.Shown += new System.EventHandler(this.FrmVipAccToSavAmt_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmVipAccToSavAmt_KeyDown);
            this.groupBoxEx1.ResumeLayout(false);
            this.groupBoxEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThisAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThisAcc)).EndInit();
            this.groupBoxEx2.ResumeLayout(false);
            this.groupBoxEx2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipRedAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSupAcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVipAcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudExcAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUseAcc)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
