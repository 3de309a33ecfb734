/*
 * Lets a cashier buy a PLUS plan for one member. The constructor stores the member, the default
 * salesperson and the shift. On Load the form shows the member's details, lays out one tile per
 * plan from plusBll, and adds one button per payment way from a combo table. F1/F2 move the
 * selection among plan tiles, F3/F4 among payment buttons, F5 buys and F7 opens the salesperson
 * lookup. SelectedPlus, set by tile selection, is read by the purchase and the receipt; the
 * purchase validates its inputs, may charge a card, saves all records through one POSBuyPlusVip
 * call, prints and then reloads the screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PubVIP.ExControl;
using SISS.GUID;

namespace PubVIP
{
    public partial class FrmPOSPlusPurchase : FrmChild
    {
        #region Field Scope
        /// <summary>
        /// Supplies the plan list and end dates and saves the purchase; pluspay is used only for
        /// the card charge.
        /// </summary>
        GPlusVipBll plusBll = new GPlusVipBll();
        GPlusVipDal pluspay = new GPlusVipDal();
        UCPayButtonEx up = new UCPayButtonEx();
        /// <summary>
        /// InitPlusInfo and btnPOSOK_Click read this member's fields without a null check, so the
        /// caller must pass a member even though InitUI tolerates null.
        /// </summary>
        t_zt_vip_info vipInfo { get; set; }
        /// <summary>
        /// Set only through uc_EventSelectedPlus and null until a tile is chosen; while it is null
        /// btnPOSOK_Click refuses to buy.
        /// </summary>
        t_zt_vip_plusplan SelectedPlus;
        string SaleMan { get; set; }
        string shiftNo { get; set; }
        /// <summary>
        /// Taken from SpContext in the constructor; its Gparam gives the branch, stock number,
        /// operator, cached salesperson list and cloud flag.
        /// </summary>
        SpContext spCon;

        /// <summary>
        /// Used after a saved purchase to write the member's new type when cloud mode is on.
        /// </summary>
        YunVipBll yunVip = new YunVipBll();
        #endregion


        /// <summary>
        /// saleMan is copied into the text box by InitUI, and _shiftNo becomes the shift_no of the
        /// POS flow record.
        /// </summary>
        public FrmPOSPlusPurchase(t_zt_vip_info vip,string saleMan,string _shiftNo)
        {
            InitializeComponent();
            vipInfo = vip;
            SaleMan = saleMan;
            shiftNo = _shiftNo;
            spCon = SpContext.GetMcContext();
            // Initialised here so PrintFlow can print the receipt after a purchase.
            GPrinter.Init(false);
        }

        /// <summary>
        /// InitUI must run before InitPlusInfo because it blanks the info labels; payment buttons
        /// are built last.
        /// </summary>
        private void FrmPOSPlusPurchase_Load(object sender, EventArgs e)
        {
            InitBorder();
            InitUI();
            InitPlusInfo();
            InitPayInfo();
        }

        /// <summary>
        /// 快键键操作，F1-F7按键（左增、右选、付款方式等）等
        /// </summary>
        private void FrmPOSPlusPurchase_KeyDown(object sender, KeyEventArgs e)
        {
            // Esc goes to the base form's btnEsc_Click, the same handler the cancel button uses.
            if (e.KeyCode == Keys.Escape)
            {
                btnEsc_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F1)//左
            {
                KeyClick("left");
            }
            else if (e.KeyCode == Keys.F2)//右
            {
                KeyClick("right");
            }
            else if (e.KeyCode == Keys.F3)//左
            {
                KeyPayClick("left");
            }
            else if (e.KeyCode == Keys.F4)//右
            {
                KeyPayClick("right");
            }
            else if (e.KeyCode == Keys.F5)
            {
                // The handlers ignore sender and args, so null is passed for key calls.
                btnPOSOK_Click(null, null);
            }
            else if (e.KeyCode == Keys.F6)
            {
                // btnPOSRet_Click has an empty body, so F6 does nothing.
                btnPOSRet_Click(null, null);
            }
            else if (e.KeyCode == Keys.F7)
            {
                btnPOSSaleMan_Click(null, null);
            }
        }

        /// <summary>
        /// 根据快键调整相应的选中项
        /// </summary>
        /// <param name="key"></param>
        private void KeyClick(string key)
        {
            // Tiles are Tagged with their list position, so selectedIndex is the position of the
            // selected tile. KeyClick clears that tile and selects the one at selectedIndex plus
            // or minus one in Controls order. Example: with tile 2 selected, F2 selects 3 and F1
            // selects 1. With nothing selected, either key selects tile 0. With tile 0 selected,
            // F1 keeps tile 0. Past the last tile no tile matches, so none stays selected and
            // SelectedPlus keeps its old plan.
            if (plContainer.Controls.Count > 0)
            {
                int selectedIndex = 0;
                bool isSetIndex = false;
                int index = 0;

                if (key.ToUpper().Trim() == "LEFT")
                {
                    index = -1;
                }
                else if (key.ToUpper().Trim() == "RIGHT")
                {
                    index = 1;
                }

                // Every child of plContainer is cast to UCPlusView, so only plan tiles may be
                // added to it.
                foreach (UCPlusView ipo in plContainer.Controls)
                {
                    if (ipo.IsSelect)
                    {
                        selectedIndex = SISString.TryInt(ipo.Tag);
                        ipo.IsSelect = false;
                        isSetIndex = true;
                        break;
                    }
                }

                int curIndex = 0;
                foreach (UCPlusView ipo in plContainer.Controls)
                {
                    // Position 0 is handled here. F2 from a selected tile 0 skips it, and the next
                    // pass matches 0+1 in the else branch.
                    if (selectedIndex == 0 && curIndex == 0)
                    {
                        if (index == 1)
                        {
                            if (isSetIndex)
                            {
                                curIndex++;
                                continue;
                            }
                        }

                        ipo.IsSelect = true;
                        // Going through the same handler as a mouse selection keeps SelectedPlus
                        // and the info labels in step with the key move.
                        uc_EventSelectedPlus(ipo.VipPlus);
                        ipo.Focus();
                        break;
                    }
                    else
                    {
                        if (selectedIndex + index == curIndex)
                        {
                            ipo.IsSelect = true;
                            uc_EventSelectedPlus(ipo.VipPlus);
                            ipo.Focus();
                            break;
                        }
                    }
                    curIndex++;
                }
            }
        }


        /// <summary>
        /// Walks the payment buttons the same way as KeyClick, but it raises no handler. Only
        /// IsSelect changes, and btnPOSOK_Click reads the selected button's payID at buy time. The
        /// first loop has no break, so it clears every selected button and keeps the Tag of the
        /// last one.
        /// </summary>
        private void KeyPayClick(string key)
        {
            if (plPay.Controls.Count > 0)
            {
                int selectedIndex = 0;
                bool isSetIndex = false;
                int index = 0;

                if (key.ToUpper().Trim() == "LEFT")
                {
                    index = -1;
                }
                else if (key.ToUpper().Trim() == "RIGHT")
                {
                    index = 1;
                }

                foreach (UCPayButtonEx ipo in plPay.Controls)
                {
                    if (ipo.IsSelect)
                    {
                        // Tag holds the running count assigned in InitPayInfo.
                        selectedIndex = SISString.TryInt(ipo.Tag);
                        ipo.IsSelect = false;
                        isSetIndex = true;
                    }
                }

                int curIndex = 0;
                foreach (UCPayButtonEx ipo in plPay.Controls)
                {
                    if (selectedIndex == 0 && curIndex == 0)
                    {
                        if (index == 1)
                        {
                            if (isSetIndex)
                            {
                                curIndex++;
                                continue;
                            }
                        }

                        ipo.IsSelect = true;
                        break;
                    }
                    else
                    {
                        if (selectedIndex + index == curIndex)
                        {
                            ipo.IsSelect = true;
                            break;
                        }
                    }
                    curIndex++;
                }
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitUI()
        {
            // The designer fills these labels with placeholder text; they stay empty until a plan
            // is selected.
            lbInfo1.Text = string.Empty;
            lbInfo2.Text = string.Empty;
            lbInfo3.Text = string.Empty;
            lbInfo4.Text = string.Empty;

            if (vipInfo != null)
            {
                lbVipNo.Text = vipInfo.vip_no;
                lbVipName.Text = vipInfo.vip_name;
                lbSocialID.Text = vipInfo.social_id;
                lbMobile.Text = vipInfo.mobile;

                // The end date is shown as is. lblOutDate appears only when server time is
                // strictly later than it, so a date equal to now is not expired. Server time is
                // used instead of the local clock.
                if (plusBll.GetPlusVipEndDate(vipInfo.vip_no) != null)
                {
                    DateTime? dt = plusBll.GetPlusVipEndDate(vipInfo.vip_no);
                    if (dt.HasValue)
                    {
                        if (dt.HasValue)
                        {
                            lbDate.Text = dt.ToString();
                            DateTime serverDate = GCommonBll.GetServerDateTime();
                            if (DateTime.Compare(serverDate, dt.Value) > 0)
                            {
                                lblOutDate.Visible = true;
                            }
                            else
                            {
                                lblOutDate.Visible = false;
                            }
                        }
                    }
                }
            }

            // With no salesperson passed in, the box keeps its empty designer text.
            if (!string.IsNullOrEmpty(SaleMan))
            {
                txtSaleMan.Text = SaleMan;
            }
        }

        /// <summary>
        /// 初始化PLUS会员信息
        /// </summary>
        private void InitPlusInfo()
        {
            // Tiles are laid out three to a row, so count is the row count n/3 rounded up.
            // Example: 7 plans give 2 rows plus one for the remainder, so 3 rows. AutoScroll is
            // turned off when n/3 is 3 or less, which is at most 9 plans.
            List<t_zt_vip_plusplan> list = plusBll.GetPlusVipPlanInfo(vipInfo.type_no,vipInfo.vip_no);

            if (list != null && list.Count > 0)
            {
                int count = list.Count / 3;
                if ((double)list.Count / 3 <= 3)
                {
                    plPlusView.AutoScroll = false;
                }
                if (list.Count % 3 != 0)
                {
                    count += 1;
                }

                // With more than three rows the height grows 86 per extra row. Example: 10 plans
                // give 4 rows, so 256 + 86 = 342. With three rows or fewer it is fixed at 514.
                if (count > 3)
                {
                    plContainer.Height = 256 + (count - 3) * 86;
                }
                else
                {
                    plContainer.Height = 514;
                }

                for (int i = 0; i < count; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        int index = i * 3 + j;
                        if (index < list.Count)
                        {
                            UCPlusView uc = new UCPlusView();
                            uc.VipPlus = list[index];
                            // Clicking a tile reaches the same handler the F1/F2 keys use.
                            uc.EventSelectedPlus += new UCPlusView.SelectedPlusHandle(uc_EventSelectedPlus);
                            // Tiles sit 246 px apart across and 86 px apart down. The Tag is the
                            // list index, which KeyClick uses as the position.
                            uc.Location = new Point(3 + (j * 246), 3 + (i * 86));
                            uc.Tag = index.ToString();
                            plContainer.Controls.Add(uc);
                        }
                    }
                }
            }

            // Only vertical scrolling is meant for the plan area, so the horizontal bar is hidden.
            plPlusView.HorizontalScroll.Visible = false;
        }

        /// <summary>
        /// 设置选中的plus方式及相应信息
        /// </summary>
        /// <param name="plus"></param>
        private void uc_EventSelectedPlus(t_zt_vip_plusplan plus)
        {
            // Stores the shared selection; null blanks all info labels.
            SelectedPlus = plus;
            if (plus != null)
            {
                // Clears only the first other tile still selected, then stops. This assumes at
                // most one other tile was selected.
                foreach (UCPlusView uc in plContainer.Controls)
                {
                    if (uc.VipPlus != plus && uc.IsSelect)
                    {
                        uc.IsSelect = false;
                        break;
                    }
                }

                // A vip_type of "ALL" is shown as all categories; price and limit are shown with
                // two decimals.
                lbInfo1.Text = string.Format("方案编号：{0}，方案名称：{1}，售价：￥{2}，会员类别：{3}，每月限额：{4}。", plus.plus_planno, plus.plus_planname, plus.sale_price.ToString("0.00"), plus.vip_type == "ALL" ? "所有类别" : plus.vip_type, plus.limit_consume.ToString("F2"));

                if (plus.newGivGift != null)
                {
                    // For the new-purchase gift, plan_type "0" reads as yes; for the monthly gift
                    // further down, "1" does. A missing gift object shows no and none.
                    lbInfo2.Text = string.Format("是否新买赠送券：{0}，赠送券类型：{1}。", plus.newGivGift.plan_type == "0" ? "是" : "否", string.IsNullOrEmpty(plus.newGivGift.gift_name) ? "无" : plus.newGivGift.gift_name);
                }
                else
                {
                    lbInfo2.Text = string.Format("是否新买赠送券：{0}，赠送券类型：{1}。", "否", "无");
                }
                if (plus.eachMonthGiv != null)
                {
                    lbInfo3.Text = string.Format("是否固定赠送券：{0}，固定赠送日期：每月{1}号，固定赠送券类型：{2}。", plus.eachMonthGiv.plan_type == "1" ? "是" : "否", plus.eachMonthGiv.valid_day.ToString(), string.IsNullOrEmpty(plus.eachMonthGiv.gift_name) ? "无" : plus.eachMonthGiv.gift_name);
                }
                else
                {
                    lbInfo3.Text = string.Format("是否固定赠送券：{0}，固定赠送日期：每月{1}号，固定赠送券类型：{2}。", "否", "0", "无");
                }
            }
            else
            {
                lbInfo1.Text = string.Empty;
                lbInfo2.Text = string.Empty;
                lbInfo3.Text = string.Empty;
                lbInfo4.Text = string.Empty;
            }
        }


        /// <summary>
        /// 初始化支付方式
        /// </summary>
        private void InitPayInfo()
        {
            // Each row must carry pay_way and pay_way_name, which become the button's payID and
            // payName.
            DataTable dt = GPubClass.GetComboTableData("t_zt_vip_plusplan", "pay_way");
            int payIndex = 0;
            int count = 0;
            foreach (DataRow dr in dt.Rows)
            {
                int startcount = 0;
                // payIndex wraps back to 0 after every fifth button.
                if (payIndex != 0 && payIndex % 5 == 0)
                {
                    startcount += 1;
                    payIndex = 0;
                }

                // This local hides the field of the same name, so buttons are reached only through
                // plPay.Controls.
                UCPayButtonEx up = new UCPayButtonEx();
                up.payID = SISString.TryStr(dr["pay_way"]);
                up.payName = SISString.TryStr(dr["pay_way_name"]);
                up.EventSelectedPay += new UCPayButtonEx.SelectedPayHandle(up_EventSelectedPay);
                up.Location = new Point(5 + (payIndex * 106), 5 + (startcount * 66));
                // The running count, not payIndex, is the Tag, so KeyPayClick sees positions 0, 1,
                // 2 and so on over all buttons.
                up.Tag = count.ToString();
                // The first button starts selected, so a payment way is preset when the form
                // opens.
                if (payIndex == 0)
                {
                    up.IsSelect = true;
                }

                plPay.Controls.Add(up);
                payIndex++;
                count++;
            }
        }


        /// <summary>
        /// 设置选中的支付方式
        /// </summary>
        /// <param name="payid"></param>
        /// <param name="payname"></param>
        private void up_EventSelectedPay(string payid, string payname)
        {
            // Clears the first selected button found; payid and payname are not used here.
            foreach (UCPayButtonEx pay in plPay.Controls)
            {
                if (pay.IsSelect)
                {
                    pay.IsSelect = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 确定按钮  购买Plus
        /// </summary>
        private void btnPOSOK_Click(object sender, EventArgs e)
        {
            #region || 购买准备 ||
            // The first selected button supplies payWay; an empty value means none is selected.
            string payWay = "";
            foreach (UCPayButtonEx pay in plPay.Controls)
            {
                if (pay.IsSelect)
                {
                    payWay = pay.payID;
                    break;
                }
            }

            if (payWay == "")
            {
                MsgBox.Show("请先选择付款方式后再购买！");
                return;
            }

            if (SelectedPlus == null)
            {
                MsgBox.Show("请先选择PLUS会员方案后再购买！");
                return;
            }

            // An empty box becomes "9999", which both validation branches accept without a lookup.
            string saleMan = SISString.TryStr(txtSaleMan.Text);
            if (String.IsNullOrEmpty(saleMan))
            {
                saleMan = "9999";
            }

            #region || 营业员 ||
            // A "]" after the first character marks the "[code]name" text written by
            // btnPOSSaleMan_Click. The code between the brackets is taken without further checks.
            // Example: "[0012]name" gives "0012".
            if (saleMan.IndexOf("]") > 0)
            {
                saleMan = SISString.GetString(saleMan, "[", "]");
            }
            else
            {
                // A typed code must be exactly four characters before it is looked up.
                if (saleMan.Length != 4)
                {
                    MsgBox.Show("请输入正确的4位营业员编号！");
                    txtSaleMan.Focus();
                    txtSaleMan.SelectAll();
                    return;
                }
                else
                {
                    #region || 门店

                    // When BranchNo differs from zbBranchNo and a cached salesperson list exists,
                    // the code is checked against that list; otherwise it is checked with a
                    // GetItemClsOrBrand query.
                    if (spCon.Gparam.BranchNo != spCon.Gparam.zbBranchNo && spCon.Gparam.saleMan != null)
                    {
                        if (saleMan != "9999")
                        {
                            if (spCon.Gparam.saleMan.FindAll(a => a.saleMan == saleMan).Count <= 0)
                            {
                                MsgBox.Show("当前输入的营业员编号不存在，请重新输入！");
                                txtSaleMan.Focus();
                                txtSaleMan.SelectAll();
                                return;
                            }
                        }
                    }
                    else
                    {
                        DataTable clsOrBrand = GCommonBll.GetItemClsOrBrand(saleMan, "saleman");

                        if (clsOrBrand == null || (clsOrBrand != null && clsOrBrand.Rows.Count <= 0))
                        {
                            if (saleMan != "9999")
                            {
                                MsgBox.Show("当前输入的营业员编号不存在，请重新输入！");
                                txtSaleMan.Focus();
                                txtSaleMan.SelectAll();
                                return;
                            }
                        }
                    }
                    #endregion
                }
            }
            #endregion
            #endregion 

            // Nothing is charged or saved unless the cashier confirms the displayed price.
            string message = "当前选择购买的PLUS方案为[" + SelectedPlus.sale_price.ToString("0.00") + "]元，请确认是否购买？";
            if (MsgBox.ShowYesNo(message) == DialogResult.Yes)
            {
                // The flow id is the timestamp plus one digit from 0 to 8, drawn from a Random
                // seeded with a GUID hash. The same id is used for the card charge, the PLUS flow
                // and the POS flow.
                Guid tempId = Guid.NewGuid();
                Random rnd = new Random(tempId.GetHashCode());
                string timestamp = YunMember.GetTimeStamp();
                int randomId = rnd.Next(9);
                string timestampId = timestamp + randomId.ToString("");

                // Only payment way "SXP" is charged here. Success is detected by the returned
                // message containing "交易成功"; any other text aborts before anything is saved. Other
                // payment ways are recorded without a charge.
                if (payWay == "SXP")
                {
                    //弹出付款页面
                    decimal money = SelectedPlus.sale_price;
                    string strMessage = "";
                    pluspay.FunKeySPay(timestampId, money, ref strMessage);
                    if (strMessage.Contains("交易成功"))
                    {
                        LogWriter.WriteLog("思迅PAY付款成功！" + strMessage + "",false);
                    }
                    else
                    {
                        MsgBox.Show("思迅PAY付款失败！");
                        return;
                    }
                }

                DateTime nowDate = DateTime.Now;

                #region || PLUS购买信息 ||
                // For a member with existing PLUS data, the new period counts from the current end
                // date, so the terms chain. The cast requires GetPlusVipEndDate to return a value
                // whenever the check is true.
                if (plusBll.GetPlusVipCheckData(vipInfo.vip_no))
                {
                    nowDate = (DateTime)plusBll.GetPlusVipEndDate(vipInfo.vip_no);
                }

                t_zt_vip_plusflow flow = new t_zt_vip_plusflow();
                flow.card_no = vipInfo.vip_no;
                flow.vip_no = vipInfo.vip_no;
                // When auto_viptype_flag is "1", the plan's auto_viptype is recorded as the card
                // type instead of the member's current type.
                flow.card_type = SelectedPlus.auto_viptype_flag == "1" ? SelectedPlus.auto_viptype : vipInfo.type_no;
                flow.plus_no = SelectedPlus.plus_planno;
                flow.branch_no = spCon.Gparam.BranchNo;
                flow.flow_no = timestampId;
                flow.sale_amt = SelectedPlus.sale_price;
                flow.real_amt = SelectedPlus.sale_price;
                flow.sell_way = "A";
                flow.oper_id = spCon.Gparam.OperId;
                flow.oper_date = SISString.TryDateTime(DateTime.Now);
                flow.sale_man = saleMan;
                // comsn_type "0" takes comsn_rate as a fixed amount; otherwise it is a rate times
                // the price. Example: rate 0.1 at price 99 gives 9.9.
                flow.return_amt = SelectedPlus.comsn_type == "0" ? (SelectedPlus.comsn_rate) : (SelectedPlus.comsn_rate * SelectedPlus.sale_price);
                flow.com_flag = "0";
                flow.send_flag = "0";
                flow.valid_days = SelectedPlus.valid_days;

                // A base time of exactly 23:59:59 is a chained end date, and the start keeps that
                // instant. Otherwise the start is midnight of the base day. Example: buying at
                // 10:15 on day D with valid_days 30 runs from D 00:00:00 to D+30 23:59:59.
                if (nowDate.Hour.ToString("00").Trim()
                    + ":" + nowDate.Minute.ToString("00").Trim()
                    + ":" + nowDate.Second.ToString("00").Trim() == "23:59:59")
                {
                    flow.start_date = nowDate;
                }
                else
                {
                    flow.start_date = SISString.TryDateTime(nowDate.Date.ToString("yyyy-MM-dd") + " 00:00:00");
                }
                flow.end_date = SISString.TryDateTime(nowDate.AddDays(SelectedPlus.valid_days).Date.ToString("yyyy-MM-dd") + " 23:59:59");
                flow.memo = "购买PLUS会员支付方式：" + payWay + "，原价：" + SelectedPlus.source_price.ToString("0.00");

                t_zt_vip_plusinfo vipPlus = new t_zt_vip_plusinfo();
                vipPlus.plus_planno = SelectedPlus.plus_planno;
                vipPlus.vip_no = vipInfo.vip_no;
                // Unlike the flow, this start is always midnight of the base day; the end date
                // matches the flow's.
                vipPlus.start_date = SISString.TryDateTime(nowDate.Date.ToString("yyyy-MM-dd") + " 00:00:00");
                vipPlus.end_date = SISString.TryDateTime(nowDate.AddDays(SelectedPlus.valid_days).Date.ToString("yyyy-MM-dd") + " 23:59:59");
                vipPlus.stop_flag = "0";
                vipPlus.last_date = SISString.TryDateTime(DateTime.Now);
                vipPlus.limit_consume = SelectedPlus.limit_consume;
                #endregion

                #region || 赠品信息 ||
                // The list is empty when the plan has gifts and null otherwise; no gift rows are
                // added here.
                List<t_zt_vip_plusgift> giftList = null;
                if (SelectedPlus.newGivGift != null || SelectedPlus.eachMonthGiv != null)
                {
                    giftList = new List<t_zt_vip_plusgift>();
                }
                #endregion

                #region || 写流水 ||

                t_rm_posflow posFlow = new t_rm_posflow();
                // The POS flow gets a fresh GUID as pos_no and the stock number as branch. Its
                // payment row always records pay_way "PLS"; the chosen way is kept only in
                // flow.memo.
                posFlow.pos_no = GenerateGUID.Do();
                posFlow.flow_no = timestampId;
                posFlow.branch_no = spCon.Gparam.StockNo;
                posFlow.oper_id = flow.oper_id;
                posFlow.vip_no = flow.vip_no;
                posFlow.oper_date = System.DateTime.Now;
                posFlow.shift_no = shiftNo;
                posFlow.flowno_rand = timestampId;

                t_rm_pospay payFlow = new t_rm_pospay();
                payFlow.pos_no = posFlow.pos_no;
                payFlow.flow_id = 1;
                payFlow.sale_amount = flow.sale_amt;
                payFlow.pay_way = "PLS";
                payFlow.sell_way = "A";
                payFlow.card_no = vipInfo.vip_no;
                payFlow.coin_no = "RMB";
                payFlow.coin_rate = 1;
                payFlow.pay_amount = payFlow.sale_amount;
                payFlow.memo = "plus会员购买.";
                // checkdata is built from flow_no, posFlow.oper_date as yyyyMMddHHmmss, and the
                // amount, so it must use the same oper_date stored on posFlow.
                payFlow.checkdata = GFunc.StrDataDeccrypt(posFlow.flow_no, posFlow.oper_date.ToString("yyyyMMddHHmmss"), SISString.TryDec(payFlow.pay_amount));
                #endregion

                // All five records go to one call. On false the dialog stays open for a retry,
                // even after an "SXP" card charge has already succeeded.
                if (plusBll.POSBuyPlusVip(flow, vipPlus, giftList, posFlow, payFlow))
                {
                    // In cloud mode ("1"), when the plan switches the member's type, the member is
                    // reloaded and updated. If that update fails the method returns with the
                    // purchase already saved, but with no receipt, no refresh and no dialog
                    // result.
                    if(spCon.Gparam.Yun_YesOrNo == "1" && SelectedPlus.auto_viptype_flag == "1" && vipInfo.type_no != SelectedPlus.auto_viptype)
                    {
                        vipInfo = yunVip.GetVipInfoMod(vipInfo.vip_no);
                        vipInfo.type_no = SelectedPlus.auto_viptype;
                        if(!yunVip.UpdateVipInfoNew(vipInfo))
                        {
                            return ;
                        }
                    }
                    PrintFlow(flow);
                    // InitUI refreshes the end-date labels. The tiles are cleared before
                    // InitPlusInfo rebuilds them, since it only adds tiles. SelectedPlus still
                    // holds the bought plan.
                    InitUI();
                    if (plContainer != null
                        && plContainer.Controls.Count > 0)
                    {
                        plContainer.Controls.Clear();
                    }
                    InitPlusInfo();
                    MsgBox.Show("购买PLUS会员成功！");
                    // The purchase is reported to the caller through the dialog's result.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MsgBox.Show("购买PLUS会员出错！请重试！");
                }
            }
        }


        private void PrintFlow(t_zt_vip_plusflow flow)
        {
            // sale_amt and real_amt are both set to the sale price, so the price lines match. The
            // member name comes from vipInfo.
            List<PrintString> lstR = new List<PrintString>();
            lstR.Add(new PrintString(" "));
            lstR.Add(new PrintString("======购买PLUS会员小票======="));
            lstR.Add(new PrintString("小 票 号: " + flow.flow_no));
            lstR.Add(new PrintString("购买分店: " + spCon.Gparam.BranchNo));
            lstR.Add(new PrintString("会员卡号: " + flow.vip_no.Trim()));
            lstR.Add(new PrintString("会员姓名: " + vipInfo.vip_name.Trim()));
            lstR.Add(new PrintString("购买方案: [" + flow.plus_no + "]" + SelectedPlus.plus_planname));
            lstR.Add(new PrintString("PLUS有效期: "));
            lstR.Add(new PrintString(SISString.TryStr(flow.start_date)));
            lstR.Add(new PrintString("   至   "));
            lstR.Add(new PrintString(SISString.TryStr(flow.end_date)));
            lstR.Add(new PrintString("方案原价: " + flow.sale_amt.ToString("0.00")));
            lstR.Add(new PrintString("购买价格: " + flow.real_amt.ToString("0.00")));
            lstR.Add(new PrintString("支付金额: " + flow.real_amt.ToString("0.00")));
            lstR.Add(new PrintString("营 业 员: " + flow.sale_man.Trim()));
            lstR.Add(new PrintString("操 作 员: " + flow.oper_id));
            lstR.Add(new PrintString("购买日期: " + System.DateTime.Today.ToString("yyyy-MM-dd")));
            for (int i = 0; i < 4; i++)
            {
                lstR.Add(new PrintString("."));
            }
            // Printing errors are swallowed, so a printer failure never undoes or reports against
            // the saved purchase.
            try
            {
                GPrinter.PrintStrings(lstR);
            }
            catch
            {
            }
        }


        /// <summary>
        /// 退货
        /// </summary>
        private void btnPOSRet_Click(object sender, EventArgs e)
        { }

        /// <summary>
        /// 选择营业员
        /// </summary>
        private void btnPOSSaleMan_Click(object sender, EventArgs e)
        {
            // Cancelling the lookup leaves the text box unchanged.
            FrmSearchCode frm = null;
            frm = new FrmSearchCode(SearchCodeFlag.SaleMan, "营业员:", false);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (frm.SelectedRows != null && frm.SelectedRows.Count > 0)
            {
                string type = string.Empty;

                // Only the first selected row is used. Its "[type_no]type_name" text is what
                // btnPOSOK_Click recognises by the "]".
                foreach (DataRow dr in frm.SelectedRows)
                {
                    string typeNo = SISString.Str2Str(SISString.TryStr(dr["type_no"].ToString()));
                    string typeName = SISString.Str2Str(SISString.TryStr(dr["type_name"].ToString()));

                    if (String.IsNullOrEmpty(type))
                    {
                        type = "[" + typeNo.Trim() + "]" + typeName;
                    }
                }
                txtSaleMan.Text = type;
            }
        }

        /// <summary>
        /// Cancel goes to the base form's btnEsc_Click, like the Esc key.
        /// </summary>
        private void btnPOSEsc_Click(object sender, EventArgs e)
        {
            btnEsc_Click(sender, e);
        }
    }
}
