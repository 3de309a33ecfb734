/*
 * Computes loyalty points for one receipt and records them against a member card. ComputerVipPiont
 * is the entry point. It loads the card type's settings through GetVipRefValue, which reads the
 * server or the local SQLite store depending on spCont.Gparam.IsConnectServer. It then marks each
 * payment as point-bearing or not and dispatches on the type's pos_consume_type value to one of
 * nine rule methods, which fill the shared _totalPoints and _operDes fields. ComputerVipPiontTime
 * then applies the type rate, optional truncation and the largest day, time, member-day or
 * birthday multiplier, and ComputerVipPiontUpdate writes a flow record through Insert, Update and
 * SetVipAccNum. Several rules add to _totalPoints without clearing it, so a computation starts
 * from a fresh instance's zero.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace PubVIP
{
    /// <summary>
    /// VIP积分
    /// </summary>
    public class GVipAccBll
    {
        private GVipTypeBll _gVipTBll = new GVipTypeBll();
        private GVipAccDal _gVipAccDal = new GVipAccDal();

        /// <summary>
        /// Cloud service client, used in place of the server or local store wherever
        /// Gparam.Yun_YesOrNo is "1".
        /// </summary>
        private YunVipBll yun = new YunVipBll();
        /// <summary>
        /// Shared context supplying the connection-mode flags, the branch number and the SQLite
        /// helper that every GLocalDBBll here is built on.
        /// </summary>
        SpContext spCont = SpContext.GetMcContext();
        /// <summary>
        /// Description text built up by the rule methods and the multiplier step;
        /// ComputerVipPiontUpdate puts it at the front of the flow record's memo.
        /// </summary>
        string _operDes = string.Empty;

        /// <summary>
        /// Sale lines and payments of one receipt. Only the two-list constructor sets them, and
        /// ComputerVipPiont returns false while either is null.
        /// </summary>
        List<t_rm_saleflow> _listSaleflow;
        List<t_rm_payflow> _listPayflow;

        /// <summary>
        /// Card-type pos_vipitem_point value; when it is "1", most rule methods skip lines whose
        /// vip_acc_flag is "0".
        /// </summary>
        string IsVipitem_point;

        /// <summary>
        /// Birthday and calendar label copied from the member record before the multipliers run;
        /// the label is turned into a solar or lunar marker by ComputerVipPiont.
        /// </summary>
        private DateTime? _birthday;
        private string _bth_flag;
        private string _vipType;
        private string _father_card;

        private decimal _totalAmt;      // 总金额
        private decimal _totalPoints;   // 总积分

        /// <summary>
        /// Birthday settings loaded by InitSysParm: each of the two switches must be "1" for its
        /// multiplier to apply, and the two decimals are the day and month multipliers.
        /// </summary>
        string ls_vip_birthday = string.Empty;
        private string ls_vip_birthday_m;
        private string ls_consume_type;
        private string ls_acc_flag;
        private decimal li_vip_birthday_num;
        private decimal li_vip_birthday_n_m;

        /// <summary>
        /// Number of characters dropped from a category or brand code on each lookup attempt;
        /// InitSysParm sets it to 2.
        /// </summary>
        private int li_clslen;
        string ls_tjjf_flag;    // 特价参与积分
        string ls_vipjf_flag;   // 会员特价参与积分
        /// <summary>
        /// When this is "1", ComputerVipPiontTime truncates the rated points toward zero.
        /// </summary>
        private string ls_acc_int;

        // 享受会员日积分影响参数
        int li_Vipday_Disone;//设置方式：1是按每月几号 2是按周日 3是按每周几号 4按每年几号
        int liVipday_Acctwo;//设置1倍到9倍。
        string ls_Vipday_Disthree;//如果按每周是星期日就设置1，1个月中的天。
        /// <summary>
        /// IsVipDay is only ever set to true, inside ComputerVipPiontTime; IsVipday_AccOne comes
        /// from the first part of pos_vipday_acc and must be true for the member-day multiplier to
        /// apply.
        /// </summary>
        bool IsVipDay;
        bool IsVipday_AccOne;

        /// <summary>
        /// Payment-method switch. Any value other than "1" is stored as "0", and "0" makes every
        /// payment count toward points.
        /// </summary>
        private string m_payway_integral = "0";
        /// <summary>
        /// Per-payment-method point settings loaded by InitSysParm. An entry's is_integral is "0"
        /// only when the store holds exactly "0".
        /// </summary>
        private List<t_bd_payment_info> m_listPayWayPoint = new List<t_bd_payment_info>();

        /// <summary>
        /// The lists are used in place: ComputerVipPiont writes jf_flag onto the payments, and the
        /// rule methods write temp_vip_jf onto the sale lines.
        /// </summary>
        public GVipAccBll(List<t_rm_saleflow> listSaleflow, List<t_rm_payflow> listPayflow)
        {
            this._listSaleflow = listSaleflow;
            this._listPayflow = listPayflow;
        }

        /// <summary>
        /// Leaves both lists null, so ComputerVipPiont returns false; the other public members do
        /// not read the lists.
        /// </summary>
        public GVipAccBll()
        {

        }

        /// <summary>
        /// 计算会员积分
        /// </summary>
        /// <param name="VipInfo"></param>
        /// <param name="acclist"></param>
        /// <returns></returns>
        public bool ComputerVipPiont(t_zt_vip_info VipInfo, ref t_zt_vip_acc_flow acclist)
        {
            // Returns false only when an input is missing. Otherwise it returns true when no rule
            // is set, or the result of ComputerVipPiontUpdate. Both lists need at least one entry,
            // since several steps read element 0.
            if (VipInfo == null || _listSaleflow == null || _listPayflow == null)
            {
                return false;
            }
            // acc_flag selects the rule method below, and an empty value means no rule.
            // InitSysParm reads the same key again into ls_consume_type.
            string acc_flag = GetVipRefValue(VipInfo.type_no, "pos_consume_type");   // 业务参数
            IsVipitem_point = GetVipRefValue(VipInfo.type_no, "pos_vipitem_point");

            // The type's acc_flag check decides whether this card type earns points at all. The
            // cloud service answers in cloud mode; otherwise the server or the local store
            // answers, by connection mode.
            bool ischeck = false;
            //云平台
            if (spCont.Gparam.Yun_YesOrNo == "1")
            {
                ischeck = yun.GetYunVipTypeCheck(VipInfo.type_no, "acc_flag");
            }
            else
            {
                if (spCont.Gparam.IsConnectServer)
                    ischeck = _gVipTBll.GetVipSavCheck("acc_flag", VipInfo.type_no);
                else
                {
                    GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                    ischeck = lBll.GetVipSavCheck("acc_flag", VipInfo.type_no);
                }
            }

            // Both the type check and a rule value are required. Without either, the receipt is
            // logged and reported as handled with no points, so the caller still sees success.
            if (!ischeck || acc_flag == string.Empty)
            {
                _operDes = "小票号[" + _listSaleflow[0].flow_no + "]会员卡[" + VipInfo.vip_no + "]未设置积分规则，不积分！";
                LogWriter.WriteLog(_operDes);
                return true;
            }

            _birthday = VipInfo.birthday;
            // Stored flag "0" becomes the solar label and "1" the lunar label that
            // ComputerVipPiontTime compares against. Any other value passes through unchanged and
            // matches neither birthday branch.
            _bth_flag = SISString.TryStr(VipInfo.bth_flag);
            if (_bth_flag == "0") { _bth_flag = "公历"; }
            else if (_bth_flag == "1") { _bth_flag = "农历"; }

            _vipType = VipInfo.type_no;
            _father_card = VipInfo.father_card;

            // Must run before the rule methods, which read the flags, the class length and the
            // payment settings it loads.
            InitSysParm(_vipType);

            // Marks every payment with jf_flag. Example: with payway_integral "1" and a configured
            // entry whose is_integral is "0", that pay way gets "0", and the rule methods treat
            // its amount as non-point money. A pay way with no configured entry, or any pay way
            // when the switch is "0", gets "1".
            foreach (t_rm_payflow payflow in _listPayflow)
            {
                if (m_payway_integral == "0" ||
                        m_listPayWayPoint.Exists(x => x.pay_way == payflow.pay_way) == false)
                {
                    payflow.jf_flag = "1";
                }
                else
                {
                    payflow.jf_flag = m_listPayWayPoint.Exists(x => x.pay_way == payflow.pay_way && x.is_integral == "1") ? "1" : "0";
                }
            }

            _totalAmt = _listPayflow[0].sale_amount;

            // Values outside "1" to "9" call no rule and leave _totalPoints at its current value,
            // yet the multiplier and update steps still run.
            if (acc_flag == "1")
            {
                ComputerVipPiont1();
            }
            else if (acc_flag == "2")
            {
                ComputerVipPiont2();
            }
            else if (acc_flag == "3")
            {
                ComputerVipPiont3();
            }
            else if (acc_flag == "4")
            {
                ComputerVipPiont4();
            }
            else if (acc_flag == "5")
            {
                ComputerVipPiont5();
            }
            else if (acc_flag == "6")
            {
                ComputerVipPiont6();
            }
            else if (acc_flag == "7")
            {
                ComputerVipPiont7();
            }
            else if (acc_flag == "8")
            {
                ComputerVipPiont8();
            }
            else if (acc_flag == "9")
            {
                ComputerVipPiont9();
            }

            // The order is required: multipliers act on the rule result, and the update writes the
            // final figure.
            ComputerVipPiontTime();
            return ComputerVipPiontUpdate(VipInfo, ref acclist);
        }

        /// <summary>
        /// 获取会员设置内容
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="varID"></param>
        /// <returns></returns>
        public string GetVipRefValue(string cardType, string varID)
        {
            // Reads a card-type setting by key from the server parameters when connected,
            // otherwise from the local SQLite store. Every rule setting in this class is read
            // through here.
            if (spCont.Gparam.IsConnectServer)
            {
                return GCommonBll.GetSysParm(cardType, varID);
            }
            else
            {
                GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                return lBll.GetSysParm(cardType, varID);
            }
        }

        /// <summary>
        /// 获取会员设置的积分参数
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="payway"></param>
        /// <returns></returns>
        public DataTable GetPaymentJF(string cardType, string payway)
        {
            // Uses the same connection split as GetVipRefValue. InitSysParm passes an empty pay
            // way and reads pay_way, pay_name and is_integral from each returned row.
            if (spCont.Gparam.IsConnectServer)
            {
                return GCommonBll.GetPaymentJF(cardType, payway);
            }
            else
            {
                GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                return lBll.GetPaymentJF(cardType, payway);
            }
        }

        /// <summary>
        /// 初始化会员参数
        /// </summary>
        /// <param name="is_vip_type"></param>
        private void InitSysParm(string is_vip_type)
        {
            // Switches default to "0" when the setting is missing, and the multipliers are read
            // through TryDec.
            ls_vip_birthday = SISString.TryStr(GetVipRefValue(is_vip_type, "pos_vip_birthday"), "0");
            li_vip_birthday_num = SISString.TryDec(GetVipRefValue(is_vip_type, "pos_vip_birthday_num"));
            ls_vip_birthday_m = SISString.TryStr(GetVipRefValue(is_vip_type, "pos_vip_birthday_m"), "0");
            li_vip_birthday_n_m = SISString.TryDec(GetVipRefValue(is_vip_type, "pos_vip_birthday_n_m"));

            // Category and brand codes are shortened two characters at a time during rule lookup.
            li_clslen = 2;

            ls_consume_type = GetVipRefValue(is_vip_type, "pos_consume_type");
            ls_acc_flag = GetVipRefValue(is_vip_type, "pos_vipitem_point");
            ls_acc_flag = "1";
            ls_tjjf_flag = GetVipRefValue(is_vip_type, "pos_vip_policy");
            ls_vipjf_flag = GetVipRefValue(is_vip_type, "pos_vipprice_point");
            ls_acc_int = GetVipRefValue(is_vip_type, "pos_vip_acc_int");

            // Member-day setting is read as slash-separated parts and needs at least three of
            // them. Part 0 is the mode, parsed with int.Parse, and part 2 is the day text; part 1
            // is not read. Example: "2/0/17" gives mode 2 with day text "17".
            string lspos_vipday_dis = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipday_dis"));
            if (string.IsNullOrEmpty(lspos_vipday_dis))
            {
                lspos_vipday_dis = "";
            }
            if (lspos_vipday_dis.Length > 0)
            {
                string[] liparr1 = lspos_vipday_dis.Split('/');
                li_Vipday_Disone = int.Parse(liparr1[0]);
                ls_Vipday_Disthree = liparr1[2];

                // Member-day multiplier is only read when a member-day setting exists. Part 0 "1"
                // turns it on and part 1 is the integer multiplier, so "1/3" triples points on a
                // member day.
                string lspos_vipday_acc = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vipday_acc"));
                if (string.IsNullOrEmpty(lspos_vipday_acc))
                {
                    lspos_vipday_acc = "";
                }

                if (lspos_vipday_acc.Length > 0)
                {
                    string[] liparr = lspos_vipday_acc.Split('/');
                    IsVipday_AccOne = liparr[0] == "1" ? true : false;
                    liVipday_Acctwo = int.Parse(liparr[1]);
                }
            }

            m_payway_integral = GetVipRefValue(is_vip_type, "payway_integral");
            if (string.IsNullOrEmpty(m_payway_integral) || m_payway_integral != "1")
            {
                m_payway_integral = "0";
            }

            // Clearing first keeps entries from an earlier call off the list before the rows for
            // this card type are added.
            m_listPayWayPoint.Clear();
            DataTable dt_payment = GetPaymentJF(is_vip_type, "");
            string is_integral;
            // Each returned row becomes one entry; a missing or empty is_integral counts as
            // point-bearing.
            foreach (DataRow row_pay in dt_payment.Rows)
            {
                is_integral = row_pay["is_integral"].ToString().Trim();
                if (string.IsNullOrEmpty(is_integral) || is_integral != "0")
                    is_integral = "1";

                m_listPayWayPoint.Add(new t_bd_payment_info()
                {
                    pay_way = row_pay["pay_way"].ToString().Trim(),
                    pay_name = row_pay["pay_name"].ToString().Trim(),
                    is_integral = is_integral
                });
            }

        }

        /// <summary>
        ///  计算固定额可打折积分
        /// </summary>
        private decimal ComputerVipPiont1()
        {
            // Fixed-ratio rule: points = (eligible line money − non-point payments) /
            // pos_byonly_limit × pos_byonly_limitnum, with no rounding at this stage.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal vip_amt = 0;          // 最终递增额
            decimal li_vol = 0;
            decimal lnVipFullMoney = 0;
            //特价和会员价不参与积分

            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                // Only payments that ComputerVipPiont marked "0" count as non-point money here.
                if (saleflow.jf_flag == "0")
                {
                    lnNoAmt = lnNoAmt + saleflow.convert_amt;
                }
            }

            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                // && binds tighter than ||, so a line is skipped when any of these holds: sell_way
                // is "C"; temp_dram_flag is "1"; vip_acc_flag is "0" while IsVipitem_point is "1"
                // (ls_acc_flag is always "1" after InitSysParm); the line is specially priced
                // (spec_flag neither empty nor "pv", or a plan_no set), its sale_price differs
                // from source_price and pos_vip_policy is "0"; or it is a "pv" line and
                // pos_vipprice_point is "0".
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (ls_acc_flag == "1" && saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    !((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim()))
                    && string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim()))
                    && saleflow.source_price != saleflow.sale_price
                    && ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv")
                    && ls_vipjf_flag == "0"))
                {
                    continue;
                }

                // lnVipFullMoney is the unreduced eligible total shown in the description, while
                // lnVipAmt is the figure reduced below.
                lnVipFullMoney += saleflow.sale_money;

                saleflow.temp_vip_jf = 0;
                if (saleflow.temp_vip_jf > 0)
                {
                    lnVipAmt += saleflow.sale_money * saleflow.temp_vip_jf;
                }
                else
                {
                    lnVipAmt += saleflow.sale_money;
                }
            }

            // Non-point money as large in size as the eligible total zeroes it instead of driving
            // it negative. Example: eligible 250 and non-point 50 leave 200; non-point 300 leaves
            // 0.
            if (Math.Abs(lnNoAmt) > 0)
            {
                if (Math.Abs(lnNoAmt) >= Math.Abs(lnVipAmt))
                {
                    lnVipAmt = 0;
                }
                else
                {
                    lnVipAmt = lnVipAmt - lnNoAmt;
                }
            }
            li_vol = SISString.TryDec(GetVipRefValue(_vipType, "pos_byonly_limit"));
            vip_amt = SISString.TryDec(GetVipRefValue(_vipType, "pos_byonly_limitnum"));
            // A base of zero or less gives no points and avoids dividing by zero. Example: 200
            // spent at 10 per 1 point gives 20; a base of 15 gives 13.333…, left for
            // ComputerVipPiontTime to round.
            if (li_vol <= 0)
            {
                _totalPoints = 0;
            }
            else
            {
                _totalPoints = (lnVipAmt / li_vol) * vip_amt;
            }
            _operDes = "固定额积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipFullMoney, 2))
                               + "],比例[" + SISString.TryStr(li_vol) + "元积" + SISString.TryStr(Math.Round(vip_amt, 2)) + "分]";
            // ComputerVipPiont ignores this return value; the results are carried in _totalPoints
            // and _operDes.
            return 1;
        }

        /// <summary>
        /// 计算会员积分
        /// </summary>
        /// <param name="vipType">卡类型</param>
        /// <param name="saleflow">销售流水</param>
        /// <returns></returns>
        private decimal GetVipJfValue(string vipType, t_rm_saleflow saleflow)
        {
            decimal rate = 0;

            return rate;
        }

        /// <summary>
        /// D	消费次数积分
        /// 会员整单消费满一定的金额即可赠送若干积分，
        /// 不满足条件则不赠送，积分可以设置合并或叠加，
        /// 交易不参与积分外额从参与积分额中扣除。
        /// </summary>
        private decimal ComputerVipPiont2()
        {
            // Per-visit rule: a fixed pos_bytiem_score is awarded once the eligible money, net of
            // non-point payments, is larger in size than pos_bytiem_limit.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal db_lact;

            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.jf_flag == "0")
                {
                    lnNoAmt = lnNoAmt + saleflow.convert_amt;
                }
            }

            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                // Same exclusions as the fixed-ratio rule, except that a line with vip_acc_flag
                // "0" is skipped whatever IsVipitem_point holds.
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (ls_acc_flag == "1" && saleflow.vip_acc_flag == "0") ||
                    !((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                    ls_vipjf_flag == "0"))
                {
                    continue;
                }
                lnVipAmt += saleflow.sale_money;
            }

            if (Math.Abs(lnNoAmt) > 0)
            {
                if (Math.Abs(lnNoAmt) >= Math.Abs(lnVipAmt))
                {
                    lnVipAmt = 0;
                }
                else
                {
                    lnVipAmt = lnVipAmt - lnNoAmt;
                }
            }

            li_vol = SISString.TryDec(GetVipRefValue(_vipType, "pos_bytiem_score"));
            db_lact = SISString.TryDec(GetVipRefValue(_vipType, "pos_bytiem_limit"));
            // The comparison is strict. With limit 100 and score 5, an amount of 150 earns 5, −150
            // earns −5, and exactly 100 earns nothing.
            if (Math.Abs(lnVipAmt) > Math.Abs(db_lact))
            {
                if (li_vol <= 0)
                {
                    _totalPoints = 0;
                }
                else
                {
                    if (lnVipAmt < 0)
                    {
                        _totalPoints = -li_vol;
                    }
                    else
                    {
                        _totalPoints = li_vol;
                    }
                }
            }
            else
            {
                _totalPoints = 0;
            }

            _operDes = "消费次数积分:消费额满[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]元,比例[" + SISString.TryStr(li_vol) + "]";
            return 1;
        }

        /// <summary>
        /// C	单品积分
        /// 按交易行小计的特定数量积分，
        /// 可以设置按小票,按小计计算，
        /// 商品积分参数优先（有交易参数即使商品参数未设置仍然参数交易行积分），
        /// 及原有积分参数处理
        /// </summary>
        private decimal ComputerVipPiont3()
        {
            // Per-item rule: each eligible line earns vip_acc_num × sale_qnty, added onto
            // _totalPoints without clearing it first; a share is then taken off for gift or
            // non-point payments.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vt;
            decimal li_vt1;
            // Unlike the fixed-ratio rule, lnNoAmt here is the converted total of every payment,
            // used as the denominator of the deduction share.
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                lnNoAmt += saleflow.convert_amt * saleflow.coin_rate;
            }

            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                // Lines also need a vip_acc_flag other than "0" and a positive vip_acc_num; a
                // vip_acc_flag of "0" excludes the line whatever the other settings are.
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    saleflow.vip_acc_flag == "0" ||
                    saleflow.vip_acc_num <= 0 ||
                     !((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") || string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                   ls_vipjf_flag == "0"))
                {
                    continue;
                }

                lnVipAmt += saleflow.sale_money;
                saleflow.temp_vip_jf = 0;

                if (saleflow.temp_vip_jf > 0)
                {
                    _totalPoints = _totalPoints + saleflow.vip_acc_num * saleflow.temp_vip_jf * saleflow.sale_qnty;
                }
                else
                {
                    _totalPoints = _totalPoints + saleflow.vip_acc_num * saleflow.sale_qnty;
                }
            }

            // li_vt holds the points before any deduction, so each deduction is a share of the
            // same base rather than of the shrinking total.
            li_vt = _totalPoints;

            // Each "GIF" or non-point payment removes points in proportion to its part of all
            // payments. Example: 30 points, with 300 paid in total of which 100 is non-point,
            // gives 30 − 30×100/300 = 20.
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.pay_way == "GIF" || saleflow.jf_flag == "0")
                {
                    li_vt1 = saleflow.pay_amount * saleflow.coin_rate;
                    if (lnNoAmt != 0)
                    {
                        _totalPoints = _totalPoints - li_vt * li_vt1 / lnNoAmt;
                    }
                }
            }

            // A positive base is never left below zero; a negative base is left as computed.
            if (li_vt > 0 && _totalPoints < 0)
            {
                _totalPoints = 0;
            }

            _operDes = "按单品的积分值积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]";
            return 1;
        }

        /// <summary>
        /// A	类别积分
        /// 按交易行小计商品分类积分，
        /// 可以设置按小票,按小计计算，
        /// 商品积分参数优先（有交易参数即使商品参数未设置仍然参数交易行积分），
        /// 及原有积分参数处理
        /// </summary>
        private decimal ComputerVipPiont4()
        {
            // Category rule: each eligible line earns money / vip_amt × vip_num from the
            // best-matching category entry, or from the type-level pos_consume_score and
            // pos_consume_scorenum ratio when no entry matches.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal db_lact;
            decimal li_vt;
            decimal li_vt1;
            string ls_itemcls;
            t_zt_vip_jfset row = null;
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                lnNoAmt += saleflow.convert_amt * saleflow.coin_rate;
            }

            li_vol = SISString.TryDec(GetVipRefValue(_vipType, "pos_consume_score"));
            db_lact = SISString.TryDec(GetVipRefValue(_vipType, "pos_consume_scorenum"));

            // Distinct category codes are gathered so GetVipSet can query the store once per code,
            // and the per-line search below only looks in a dictionary.
            List<string> listItemCls = new List<string>();
            _listSaleflow.ForEach(s =>
            {
                if (!listItemCls.Contains(s.item_clsno))
                    listItemCls.Add(s.item_clsno);
            });

            // 一次性读取商品分类积分比例
            Dictionary<string, t_zt_vip_jfset> lVipSet = this.GetVipSet(_vipType, "4", listItemCls);

            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                // A line with vip_acc_flag "0" is skipped only when IsVipitem_point is "1"; the
                // remaining clauses match the fixed-ratio rule.
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    !((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") || string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv")
                    && ls_vipjf_flag == "0"))
                {
                    continue;
                }

                // Category lookup tries the full code, then shorter prefixes, dropping 2
                // characters each time. Example: "010203" tries "010203", then "0102", then
                // "01", and stops. With no match, the type-level ratio is used instead.
                ls_itemcls = saleflow.item_clsno;
                int ij = ls_itemcls.Length;
                do
                {
                    row = lVipSet.ContainsKey(ls_itemcls) ? lVipSet[ls_itemcls] : null;

                    // The full code is always tried first; a matching entry or a class length
                    // below 1 ends the search.
                    if (row != null || li_clslen < 1)
                    {
                        break;
                    }

                    ij = ij - li_clslen;

                    if (ij <= 0)
                    {
                        break;
                    }

                    ls_itemcls = saleflow.item_clsno.Substring(0, ij);
                } while (ij > 0);

                // temp_vip_jf always ends as 1 here, so it does not scale the line's points.
                saleflow.temp_vip_jf = 0;
                lnVipAmt = lnVipAmt + saleflow.sale_money;
                saleflow.temp_vip_jf = saleflow.temp_vip_jf > 0 ? saleflow.temp_vip_jf : 1;

                // Example: a line of 60 with an entry of vip_amt 20 and vip_num 3 earns 60/20×3 =
                // 9. With no entry and a type ratio of 10 per 1, it earns 6. A zero base adds
                // nothing.
                if (row == null)
                {
                    if (li_vol != 0)
                    {
                        this._totalPoints = this._totalPoints + (saleflow.sale_money * saleflow.temp_vip_jf) / li_vol * db_lact;
                    }
                }
                else
                {
                    li_vt = row.vip_amt;
                    li_vt1 = SISString.TryDec(row.vip_num);
                    if (li_vt != 0)
                    {
                        this._totalPoints = this._totalPoints + (saleflow.sale_money * saleflow.temp_vip_jf) / li_vt * li_vt1;
                    }
                }
            }

            // Applies the same proportional deduction as the per-item rule, taken over the
            // converted total of all payments.
            li_vt = this._totalPoints;

            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.pay_way == "GIF" || saleflow.jf_flag == "0")
                {
                    li_vt1 = saleflow.pay_amount * saleflow.coin_rate;
                    if (lnNoAmt != 0)
                    {
                        _totalPoints = _totalPoints - li_vt * li_vt1 / lnNoAmt;
                    }
                }
            }

            _operDes = "按类别积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]";

            // If no payment is both point-bearing and not "GIF", the result is forced to 0 and the
            // description replaced. A payment with an empty jf_flag does not count as
            // point-bearing.
            t_rm_payflow s = this._listPayflow.Find(a => (a.pay_way != "GIF" && a.jf_flag != "0" && !string.IsNullOrEmpty(a.jf_flag)));
            if (s == null)
            {
                this._totalPoints = 0;
                this._operDes = "按类别积分:本单所有付款方式都不积分，积分为0.";
            }

            return 1;
        }

        /// <summary>
        /// 按交易行分类积分特定品牌积分
        /// </summary>
        public Dictionary<string, t_zt_vip_jfset> GetVipSet(string vip_type, string jf_type, List<string> listItemCls)
        {
            // Maps the longest prefix that has an entry in the local store to that entry, for the
            // given rule type, whatever the connection mode. Example: code "010203" with an entry
            // only for "01" queries "010203", "0102" and then "01", and stores the entry under
            // "01", which the category rule's own prefix walk also reaches. Codes shorter than two
            // characters are never queried, and a prefix that is already mapped ends the search
            // without adding a second entry.
            GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
            Dictionary<string, t_zt_vip_jfset> dir = new Dictionary<string, t_zt_vip_jfset>();

            if (listItemCls != null)
            {
                foreach (string item_clsno in listItemCls)
                {
                    string ls_itemcls = item_clsno;
                    // The loop runs while two or more characters remain.
                    while (ls_itemcls.Length >= 2)
                    {
                        DataTable lTable = lBll.GetVipSet(vip_type, jf_type, ls_itemcls);
                        if (lTable != null && lTable.Rows.Count > 0)
                        {
                            if (dir.ContainsKey(ls_itemcls))
                            {
                                break;
                            }

                            dir.Add(ls_itemcls, DataRowToIEntitySet(lTable.Rows[0]));
                            break;
                        }
                        else
                        {
                            // A two-character code with no entry ends the search by emptying the
                            // string, which then fails the length test.
                            if (ls_itemcls.Length <= 2)
                            {
                                ls_itemcls = string.Empty;
                            }
                            else
                            {
                                ls_itemcls = ls_itemcls.Remove(ls_itemcls.Length - 2);
                            }
                        }
                    }
                }
            }

            return dir;
        }

        /// <summary>
        /// 将DataRow转换为IEntitySet实体
        /// </summary>
        public t_zt_vip_jfset DataRowToIEntitySet(DataRow row)
        {
            // Copies one rule row into an entity through TryStr, TryDec and TryInt. vip_num is
            // held as an integer, and callers turn it back into a decimal.
            return new t_zt_vip_jfset()
            {
                vip_typeno = SISString.TryStr(row["vip_typeno"]),
                vip_jftype = SISString.TryStr(row["vip_jftype"]),
                vip_item_cls = SISString.TryStr(row["vip_item_cls"]),
                low_amt = SISString.TryDec(row["low_amt"]),
                hight_amt = SISString.TryDec(row["hight_amt"]),
                vip_amt = SISString.TryDec(row["vip_amt"]),
                vip_num = SISString.TryInt(row["vip_num"]),
                memo = SISString.TryStr(row["memo"])
            };
        }

        /// <summary>
        /// 单品分段积分
        /// </summary>
        private decimal ComputerVipPiont5()
        {
            // Tiered per-item rule: eligible lines are summed per item_no, each item's total is
            // priced against the tier rows for rule "5", and the sum is negated if any line of the
            // receipt has sell_way "B".
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal db_late;
            decimal db_hlact;
            decimal ld_points;
            decimal li_vt;
            int i;
            bool lb_plusminus = true;
            DataTable ll_vip;

            List<t_rm_saleflow> listSaleflowTemp = new List<t_rm_saleflow>();
            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                // The "B" check comes before the skip test, so an excluded line still flips the
                // sign.
                if (saleflow.sell_way == "B")
                {
                    lb_plusminus = false;
                }
                if (saleflow.sell_way == "C" ||
                     saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    (!((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                     ls_vipjf_flag == "0")))
                {
                    continue;
                }

                saleflow.temp_vip_jf = 0;
                saleflow.temp_vip_jf = saleflow.temp_vip_jf > 0 ? saleflow.temp_vip_jf : 1;

                // Grouping by item_no means the tiers apply to an item's combined money; the group
                // keeps the first line's temp_vip_jf, which is 1.
                t_rm_saleflow vt = listSaleflowTemp.Find(a => a.item_no == saleflow.item_no);
                if (vt == null)
                {
                    vt = new t_rm_saleflow();
                    vt.item_no = saleflow.item_no;
                    vt.sale_money = saleflow.sale_money;
                    vt.temp_vip_jf = saleflow.temp_vip_jf;
                    listSaleflowTemp.Add(vt);
                }
                else
                {
                    vt.sale_money += saleflow.sale_money;
                }
            }

            foreach (t_rm_saleflow saleflow in listSaleflowTemp)
            {
                ld_points = 0;
                // The absolute amount selects the rows; the sign is applied once, after all items.
                ll_vip = GetVipSet(_vipType, "5", Math.Abs(saleflow.sale_money));
                if (ll_vip != null && ll_vip.Rows.Count > 0)
                {
                    for (i = 0; i < ll_vip.Rows.Count; i++)
                    {
                        li_vol = SISString.TryDec(ll_vip.Rows[i]["vip_amt"]);
                        li_vt = SISString.TryDec(ll_vip.Rows[i]["vip_num"]);
                        db_late = SISString.TryDec(ll_vip.Rows[i]["low_amt"]);
                        db_hlact = SISString.TryDec(ll_vip.Rows[i]["hight_amt"]);
                        if (li_vol != 0)
                        {
                            // Row 0 is counted from its low_amt up to the item's amount, and every
                            // later row as its whole band. Example: if the rows come back as (low
                            // 200, vip_amt 10, vip_num 3) and then (low 100, high 200, vip_amt 10,
                            // vip_num 2), an item of 250 earns (250−200)/10×3 + (200−100)/10×2 =
                            // 15 + 20 = 35.
                            if (i == 0)
                            {
                                ld_points = ld_points + ((Math.Abs(saleflow.sale_money) - db_late) / li_vol * li_vt);
                            }
                            else
                            {
                                ld_points = ld_points + ((db_hlact - db_late) / li_vol * li_vt);
                            }
                        }
                    }
                    // Only items with at least one row add to the points and to the money shown in
                    // the description.
                    _totalPoints = _totalPoints + (ld_points * saleflow.temp_vip_jf);
                    lnVipAmt += saleflow.sale_money;
                }
            }


            if (lb_plusminus == false)
            {
                _totalPoints = -_totalPoints;
            }

            _operDes = "单品分段积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]";
            return 1;
        }

        /// <summary>
        /// 根据次数、交易额获取会员设定积分
        /// </summary>
        public DataTable GetVipSet(string vipType, string js_type, decimal amt)
        {
            // Reads the local store whatever the connection mode and passes the absolute amount,
            // so the caller's sign has no effect on which rows come back.
            GLocalDBBll lbll = new GLocalDBBll(spCont.sqliteHelp);
            return lbll.GetVipSet(vipType, js_type, Math.Abs(amt));
        }

        /// <summary>
        /// 单品满额积分
        /// </summary>
        private decimal ComputerVipPiont6()
        {
            // Full-amount per-item rule: it groups like the tiered rule, but uses only the first
            // returned row and rates the whole absolute item money by it.
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal db_hlact = 0;
            decimal li_vt;
            bool lb_plusminus = true;
            DataTable ll_vip;

            List<t_rm_saleflow> listSaleflowTemp = new List<t_rm_saleflow>();
            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                if (saleflow.sell_way == "B")
                {
                    lb_plusminus = false;
                }
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    (!((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                     ls_vipjf_flag == "0")))
                {
                    continue;
                }
                saleflow.temp_vip_jf = 0;
                saleflow.temp_vip_jf = saleflow.temp_vip_jf > 0 ? saleflow.temp_vip_jf : 1;


                t_rm_saleflow vt = listSaleflowTemp.Find(a => a.item_no == saleflow.item_no);
                if (vt == null)
                {
                    vt = new t_rm_saleflow();
                    vt.item_no = saleflow.item_no;
                    vt.sale_money = saleflow.sale_money;
                    vt.temp_vip_jf = saleflow.temp_vip_jf;
                    listSaleflowTemp.Add(vt);
                }
                else
                {
                    vt.sale_money += saleflow.sale_money;
                }
            }

            foreach (t_rm_saleflow saleflow in listSaleflowTemp)
            {
                // Reset per item so that one item's figure does not carry into the next. Example:
                // an item of 180 with vip_amt 50 and vip_num 4 earns 180/50×4 = 14.4.
                db_hlact = 0;
                ll_vip = GetVipSet(_vipType, "6", Math.Abs(saleflow.sale_money));
                if (ll_vip != null && ll_vip.Rows.Count > 0)
                {
                    li_vol = SISString.TryDec(ll_vip.Rows[0]["vip_amt"]);
                    li_vt = SISString.TryDec(ll_vip.Rows[0]["vip_num"]);
                    if (li_vol != 0)
                    {
                        db_hlact += (Math.Abs(saleflow.sale_money) / li_vol * li_vt);
                    }
                    _totalPoints = _totalPoints + (db_hlact * saleflow.temp_vip_jf);
                    lnVipAmt += saleflow.sale_money;
                }
            }

            // The sign is applied once to the summed points when any "B" line was seen.
            if (lb_plusminus == false)
            {
                _totalPoints = -_totalPoints;
            }

            _operDes = "单品满额积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]";
            return 1;
        }

        /// <summary>
        /// 整单阶梯积分
        /// </summary>
        private decimal ComputerVipPiont7()
        {
            // Whole-receipt tiered rule: eligible line money net of non-point payments is rated
            // once against the tier rows for rule "7", added onto _totalPoints.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal db_late;
            decimal db_hlact = 0;
            decimal li_vt;
            int i;
            bool lb_plusminus = true;
            decimal ld_vip_amount = 0;
            DataTable ll_vip;
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.jf_flag == "0")
                {
                    lnNoAmt = lnNoAmt + saleflow.convert_amt;
                }
            }
            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                if (saleflow.sell_way == "B")
                {
                    lb_plusminus = false;
                }

                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                   (!((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                     ls_vipjf_flag == "0")))
                {
                    continue;
                }
                lnVipAmt = lnVipAmt + saleflow.sale_money;
            }

            // Sizes are compared and subtracted, so a negative receipt is handled as its
            // magnitude. Example: eligible −500 and non-point 100 give 400; non-point of 500 or
            // more gives no points and 0 in the description.
            if (Math.Abs(lnVipAmt) > Math.Abs(lnNoAmt))
            {
                lnVipAmt = Math.Abs(lnVipAmt) - Math.Abs(lnNoAmt);

                ll_vip = GetVipSet(_vipType, "7", Math.Abs(lnVipAmt));
                if (ll_vip != null && ll_vip.Rows.Count > 0)
                {
                    for (i = 0; i < ll_vip.Rows.Count; i++)
                    {
                        li_vol = SISString.TryDec(ll_vip.Rows[i]["vip_amt"]);
                        li_vt = SISString.TryDec(ll_vip.Rows[i]["vip_num"]);
                        db_late = SISString.TryDec(ll_vip.Rows[i]["low_amt"]);
                        db_hlact = SISString.TryDec(ll_vip.Rows[i]["hight_amt"]);
                        if (li_vol != 0)
                        {
                            // Uses the same banding as the per-item tiered rule, applied to the
                            // net amount.
                            if (i == 0)
                            {
                                _totalPoints = _totalPoints + ((lnVipAmt - db_late) / li_vol * li_vt);
                            }
                            else
                            {
                                _totalPoints = _totalPoints + ((db_hlact - db_late) / li_vol * li_vt);
                            }
                        }
                    }

                    ld_vip_amount = lnVipAmt;

                    // The sign is restored only when rows were found; ld_vip_amount carries the
                    // signed figure into the description.
                    if (lb_plusminus == false)
                    {
                        _totalPoints = -_totalPoints;
                        ld_vip_amount = -ld_vip_amount;
                    }
                }
            }
            _operDes = "整单阶梯积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(ld_vip_amount, 2)) + "]";
            return 1;
        }

        /// <summary>
        /// 整单满额积分
        /// </summary>
        private decimal ComputerVipPiont8()
        {
            // Whole-receipt full-amount rule: net eligible money is rated by the first row for
            // rule "8", and the result replaces _totalPoints rather than adding to it. Example: a
            // net 400 with vip_amt 100 and vip_num 3 gives 12, or −12 when a "B" line is present.
            decimal lnNoAmt = 0;          // 不参与积分消费额
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol;
            decimal li_vt;
            bool lb_plusminus = true;
            decimal ld_vip_amount = 0;
            DataTable ll_vip;

            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.jf_flag == "0")
                {
                    lnNoAmt = lnNoAmt + saleflow.convert_amt;
                }
            }
            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                if (saleflow.sell_way == "B")
                {
                    lb_plusminus = false;
                }

                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    (!((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") &&
                     ls_vipjf_flag == "0")))
                {
                    continue;
                }
                lnVipAmt = lnVipAmt + saleflow.sale_money;
            }

            if (Math.Abs(lnVipAmt) > Math.Abs(lnNoAmt))
            {
                lnVipAmt = Math.Abs(lnVipAmt) - Math.Abs(lnNoAmt);
                ll_vip = GetVipSet(_vipType, "8", Math.Abs(lnVipAmt));
                if (ll_vip != null && ll_vip.Rows.Count > 0)
                {
                    li_vol = SISString.TryDec(ll_vip.Rows[0]["vip_amt"]);
                    li_vt = SISString.TryDec(ll_vip.Rows[0]["vip_num"]);
                    if (li_vol != 0)
                    {
                        _totalPoints = (lnVipAmt / li_vol) * li_vt;
                        ld_vip_amount = lnVipAmt;

                        // The sign flips only when the row's base is non-zero; the description
                        // shows the unsigned net amount.
                        if (lb_plusminus == false)
                        {
                            _totalPoints = -_totalPoints;
                            ld_vip_amount = -ld_vip_amount;
                        }
                    }
                }
            }
            _operDes = "整单满额积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]";
            return 1;
        }

        /// <summary>
        /// 按交易行的品牌积分
        /// </summary>
        private decimal ComputerVipPiont9()
        {
            // Brand rule: works like the category rule but is keyed on item_brand, with the
            // pos_ppconsume_score and pos_ppconsume_jfnum ratio as the fallback. ltemp is the
            // converted total of all payments, used for the deduction share.
            decimal lnVipAmt = 0;         // 本次积分消费额
            decimal li_vol = 0;
            decimal db_lact = 0;
            decimal li_vt = 0;
            decimal li_vt1 = 0;

            decimal li_vt3 = 0;

            decimal ltemp = 0;
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                ltemp += saleflow.convert_amt * saleflow.coin_rate;
            }

            t_zt_vip_jfset row = null;
            li_vol = SISString.TryDec(GetVipRefValue(_vipType, "pos_ppconsume_score"));
            db_lact = SISString.TryDec(GetVipRefValue(_vipType, "pos_ppconsume_jfnum"));

            foreach (t_rm_saleflow saleflow in _listSaleflow)
            {
                if (saleflow.sell_way == "C" ||
                    saleflow.temp_dram_flag == "1" ||
                    (saleflow.vip_acc_flag == "0" && IsVipitem_point == "1") ||
                    !((SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") ||
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.spec_flag).Trim())) &&
                    string.IsNullOrEmpty(SISString.TryStr(saleflow.plan_no).Trim())) &&
                    saleflow.source_price != saleflow.sale_price &&
                    ls_tjjf_flag == "0" ||
                    (SISString.TryStr(saleflow.spec_flag).ToLower().Equals("pv") && ls_vipjf_flag == "0"))
                {
                    continue;
                }

                // Brand rules are probed by prefix in the same way as categories, longest first.
                // Here each attempt queries the store separately.
                string ls_itemcls = saleflow.item_brand;
                int ij = ls_itemcls.Length;
                do
                {
                    // Each attempt returns the store's first row for rule "9" and this prefix, or
                    // null.
                    row = GetVipSet(_vipType, "9", ls_itemcls);
                    if (row != null || li_clslen < 1)
                    {
                        break;
                    }

                    ij = ij - li_clslen;
                    if (ij <= 0)
                    {
                        break;
                    }

                    ls_itemcls = saleflow.item_brand.Substring(0, ij);
                } while (ij > 0);

                saleflow.temp_vip_jf = 0;
                lnVipAmt = lnVipAmt + saleflow.sale_money;
                saleflow.temp_vip_jf = saleflow.temp_vip_jf > 0 ? saleflow.temp_vip_jf : 1;

                // A zero base adds nothing, as in the category rule.
                if (row == null)
                {
                    if (li_vol != 0)
                    {
                        this._totalPoints = this._totalPoints + (saleflow.sale_money * saleflow.temp_vip_jf) / li_vol * db_lact;
                    }
                }
                else
                {
                    li_vt3 = row.vip_amt;
                    // The matched entry's base is written to the log before it is used.
                    LogWriter.WriteLog(li_vt3.ToString());
                    li_vt = (row.vip_amt);
                    li_vt1 = SISString.TryDec(row.vip_num);
                    if (li_vt != 0)
                    {
                        this._totalPoints = this._totalPoints + (saleflow.sale_money * saleflow.temp_vip_jf) / li_vt * li_vt1;
                    }
                }
            }

            // Applies the proportional deduction of the per-item rule. Unlike the category rule,
            // there is no zeroing when every payment is excluded, and no floor at zero.
            li_vt = this._totalPoints;
            foreach (t_rm_payflow saleflow in _listPayflow)
            {
                if (saleflow.pay_way == "GIF" || saleflow.jf_flag == "0")
                {
                    li_vt1 = saleflow.pay_amount * saleflow.coin_rate;
                    if (ltemp != 0)
                    {
                        _totalPoints = _totalPoints - li_vt * li_vt1 / ltemp;
                    }
                }
            }

            _operDes = "按品牌积分:实际参与积分消费额[" + SISString.TryStr(Math.Round(lnVipAmt, 2)) + "]==[" + _totalPoints.ToString() + "]";

            // The description, which includes the result, is logged here as well as being stored
            // later in the memo.
            LogWriter.WriteLog(_operDes);
            return 1;
        }

        /// <summary>
        /// 特定品牌积分
        /// </summary>
        /// <param name="vip_type"></param>
        /// <param name="jf_type"></param>
        /// <param name="item_clsno"></param>
        /// <returns></returns>
        public t_zt_vip_jfset GetVipSet(string vip_type, string jf_type, string item_clsno)
        {
            // Looks up a single code for one rule type in the local store: the first returned row
            // becomes the entity, and an empty result gives null.
            GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
            t_zt_vip_jfset res = null;
            DataTable lTable = lBll.GetVipSet(vip_type, jf_type, item_clsno);
            if (lTable.Rows.Count <= 0)
            {
                return res;
            }
            else
            {
                return DataRowToIEntitySet(lTable.Rows[0]);
            }
        }

        #region 会员优惠日、生日积分

        private decimal ComputerVipPiontTime()
        {
            // The card-type rate scales the rule result first. Example: 20 points at rate 1.5 give
            // 30; with ls_acc_int "1", 12.7 becomes 12 and −12.7 becomes −12.
            decimal rate = GetVipTypeAccRate(_vipType);
            this._totalPoints *= rate;
            if (ls_acc_int == "1")
            {
                if (_totalPoints < 0)
                {
                    this._totalPoints = -Math.Floor(Math.Abs(_totalPoints));
                }
                else
                {
                    this._totalPoints = Math.Floor(Math.Abs(_totalPoints));
                }
            }
            decimal ld_vip_day = _totalPoints;
            decimal ldec_vip_amt = 0;
            decimal lii_vt = 0;
            decimal ln_acc_min = 0;
            decimal ln_acc_very = 0;
            decimal ln_acc_normal = 0;
            decimal ln_vip_add_num = 0;
            decimal ln_vip_add_n_m = 0;

            // pos_vip_multiple is read as flag/days/multiplier, where days is a comma list of days
            // of the month. It applies when the flag is "1", the multiplier exceeds 1 and today's
            // day is listed. Example: "1/5,15/2" doubles points on the 5th and 15th. The separator
            // must not be the first character, and three parts are needed once a slash is present.
            string ls_health = SISString.TryStr(GetVipRefValue(_vipType, "pos_vip_multiple"), "0");

            if (ls_health.IndexOf("/") > 0)
            {
                string[] arr_health = ls_health.Split('/');
                string[] arr_health_day = arr_health[1].Split(',');
                lii_vt = SISString.TryDec(arr_health[2]);
                if (ls_health.Substring(0, 1).Equals("1") && lii_vt > 1)
                {
                    int li_day = DateTime.Today.Day;
                    int li_each_day = 0;
                    foreach (string ls_day in arr_health_day)
                    {
                        if (int.TryParse(ls_day, out li_each_day) && li_each_day == li_day)
                        {
                            ln_acc_min = _totalPoints * lii_vt;
                            break;
                        }
                        else
                        {
                            ln_acc_min = 0;
                        }
                    }
                }
                else
                {
                    ln_acc_min = 0;
                }
            }
            else
            {
                ln_acc_min = 0;
            }

            // pos_vip_week is flag|day|multiplier. Day − 1 is compared with DayOfWeek, where
            // Sunday is 0, so 1 means Sunday and 2 Monday. Example: "1|7|3" triples points on
            // Saturdays when the flag is "1".
            ls_health = SISString.TryStr(GetVipRefValue(_vipType, "pos_vip_week"), "0");
            if (ls_health.IndexOf("|") > 0)
            {
                string[] ls_health_arr = ls_health.Split('|');

                string lsType = SISString.TryStr(ls_health_arr[0]);
                decimal lnday = SISString.TryDec(ls_health_arr[1]);
                lii_vt = SISString.TryDec(ls_health_arr[2]);


                if (lsType == "1")
                {
                    if ((int)(lnday - 1) == (int)DateTime.Today.DayOfWeek && lii_vt > 1)
                    {
                        ln_acc_very = _totalPoints * lii_vt;
                    }
                    else
                    {
                        ln_acc_very = 0;
                    }
                }
                else
                {
                    ln_acc_very = 0;
                }
            }
            else
            {
                ln_acc_very = 0;
            }


            // pos_vip_time is flag|start|end|multiplier, with the times as HH:mm:ss text. The
            // fixed-width digits make the text comparison follow clock order, inclusive at both
            // ends. Example: "1|18:00:00|20:00:00|2" doubles points from 18:00 to 20:00.
            ls_health = SISString.TryStr(GetVipRefValue(_vipType, "pos_vip_time"), "0");
            if (ls_health.IndexOf("|") > 0)
            {
                string[] ls_health_arr = ls_health.Split('|');

                string lsType = SISString.TryStr(ls_health_arr[0]);
                string ls_time_start = SISString.TryStr(ls_health_arr[1]);
                string ls_time_end = SISString.TryStr(ls_health_arr[2]);
                lii_vt = SISString.TryDec(ls_health_arr[3]);

                string lsnowtime = DateTime.Now.ToString("HH:mm:ss");



                if (lsType == "1" && string.Compare(lsnowtime, ls_time_start) >= 0 && string.Compare(lsnowtime, ls_time_end) <= 0 && lii_vt > 1)
                {
                    ln_acc_normal = _totalPoints * lii_vt;
                }
                else
                {
                    ln_acc_normal = 0;
                }
            }
            else
            {
                ln_acc_normal = 0;
            }

            // The three results are not combined: the largest in size wins, and it replaces the
            // points only if it is larger in size. Example: 10 points with a day multiplier of 2
            // and a time multiplier of 3 end at 30, not 60.
            if (Math.Abs(ln_acc_min) > Math.Abs(ln_acc_very))
            {
                ldec_vip_amt = ln_acc_min;
            }
            else
            {
                ldec_vip_amt = ln_acc_very;
            }
            if (Math.Abs(ldec_vip_amt) < Math.Abs(ln_acc_normal))
                ldec_vip_amt = ln_acc_normal;


            if (Math.Abs(ldec_vip_amt) > Math.Abs(this._totalPoints))
                this._totalPoints = ldec_vip_amt;


            // Member-day matching by mode. Mode 1 needs the day text to equal today's day number.
            // Mode 2 looks for today's weekday, numbered Sunday 1 to Saturday 7, inside the day
            // text. Mode 3 matches when the day text appears inside today's day number, so "1"
            // also matches 10 to 19, 21 and 31. Mode 4 looks for today's two-digit day inside the
            // day text. In modes 1 to 4, IsVipDay is only raised, never lowered.
            if (li_Vipday_Disone > 0)
            {
                if (li_Vipday_Disone == 1)
                {
                    if (ls_Vipday_Disthree == DateTime.Now.Day.ToString())
                    {
                        IsVipDay = true;
                    }
                }
                else if (li_Vipday_Disone == 2)
                {
                    if (ls_Vipday_Disthree.Contains((DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 1 : Convert.ToInt32(DateTime.Now.DayOfWeek) + 1).ToString()))
                    {
                        IsVipDay = true;
                    }
                }
                else if (li_Vipday_Disone == 3)
                {
                    if (DateTime.Now.Day.ToString().Contains(ls_Vipday_Disthree))
                    {
                        IsVipDay = true;
                    }
                }
                else if (li_Vipday_Disone == 4)
                {
                    if (ls_Vipday_Disthree.Contains(DateTime.Now.ToString("yyyy-MM-dd").Substring(8, 2)))
                    {
                        IsVipDay = true;
                    }
                }
                else
                    IsVipDay = false;
            }
            else
                IsVipDay = false;

            // The member-day product reuses ln_acc_normal and, like the other multipliers,
            // replaces the points only when it is larger in size; the multiplier is appended to
            // the description.
            if (li_Vipday_Disone > 0)
            {
                if (IsVipday_AccOne && IsVipDay)
                {
                    ln_acc_normal = _totalPoints * liVipday_Acctwo;
                    _operDes += "会员日[" + liVipday_Acctwo.ToString() + "]倍";
                }
            }

            if (Math.Abs(ln_acc_normal) > Math.Abs(this._totalPoints))
                this._totalPoints = ln_acc_normal;

            // Birthday multipliers need a calendar label, a birthday after the cutoff and the
            // matching switch set to "1". The solar branch compares month and day with today; the
            // lunar branch compares the stored month and day with today's Chinese-calendar month
            // and day from SIChineseCalendar.
            if (!string.IsNullOrEmpty(_bth_flag) && _birthday != null)
            {
                SIChineseCalendar sic = new SIChineseCalendar(DateTime.Now);
                DateTime dtm = DateTime.Now;
                if (_bth_flag == "公历" || string.IsNullOrEmpty(_bth_flag))
                {
                    if (_birthday != null && DateTime.Compare((DateTime)_birthday, Convert.ToDateTime("1900/1/1 0:00:00")) > 0 && ls_vip_birthday == "1")
                    {
                        if (((DateTime)_birthday).Month == dtm.Month && ((DateTime)_birthday).Day == dtm.Day)
                        {
                            ln_vip_add_num = _totalPoints * li_vip_birthday_num;
                            _operDes = _operDes + "会员生日[" + li_vip_birthday_num.ToString() + "]倍";
                        }
                    }
                    if (_birthday != null && DateTime.Compare((DateTime)_birthday, Convert.ToDateTime("1900/1/1 0:00:00")) > 0 && ls_vip_birthday_m == "1")
                    {
                        if (((DateTime)_birthday).Month == dtm.Month)
                        {
                            ln_vip_add_n_m = _totalPoints * li_vip_birthday_n_m;
                            _operDes = _operDes + "生日当月[" + li_vip_birthday_n_m.ToString() + "]倍";
                        }
                    }
                }
                else if (_bth_flag == "农历")
                {
                    if (_birthday != null && DateTime.Compare((DateTime)_birthday, Convert.ToDateTime("1900/1/1 0:00:00")) > 0 && ls_vip_birthday == "1")
                    {
                        if (((DateTime)_birthday).Month == sic.ChineseMonth && ((DateTime)_birthday).Day == sic.ChineseDay)
                        {
                            ln_vip_add_num = _totalPoints * li_vip_birthday_num;
                            _operDes = _operDes + "会员生日[" + li_vip_birthday_num.ToString() + "]倍";
                        }
                    }
                    if (_birthday != null && DateTime.Compare((DateTime)_birthday, Convert.ToDateTime("1900/1/1 0:00:00")) > 0 && ls_vip_birthday_m == "1")
                    {
                        if (((DateTime)_birthday).Month == sic.ChineseMonth)
                        {
                            ln_vip_add_n_m = _totalPoints * li_vip_birthday_n_m;
                            _operDes = _operDes + "生日当月[" + li_vip_birthday_n_m.ToString() + "]倍";
                        }
                    }
                }
                // The birthday-day and birthday-month results each replace the points only if
                // larger in size. Example: 10 points with a day multiplier of 3 and a month
                // multiplier of 2, on the birthday itself, end at 30.
                if (Math.Abs(ln_vip_add_num) > Math.Abs(this._totalPoints))
                    this._totalPoints = ln_vip_add_num;

                if (Math.Abs(ln_vip_add_n_m) > Math.Abs(this._totalPoints))
                    this._totalPoints = ln_vip_add_n_m;
            }
            return 1;
        }

        #endregion

        private bool ComputerVipPiontUpdate(t_zt_vip_info _vipInfo,ref t_zt_vip_acc_flow acclist)
        {
            // Builds one flow record: branch, operator and flow number come from the first sale
            // line, and the amounts from the first payment's sale_amount.
            t_zt_vip_acc_flow model = new t_zt_vip_acc_flow();
            model.vip_no = _vipInfo.vip_no;
            model.branch_no = _listSaleflow[0].branch_no;
            model.oper_id = _listSaleflow[0].oper_id;
            model.oper_date = DateTime.Now;
            model.flow_no = _listSaleflow[0].flow_no;

            // For sell_way "B" the record is type "7", acc_num is the magnitude of the points, and
            // the balance is lowered by that magnitude whatever the sign. Otherwise the record is
            // type "2" and the signed points are added. Example: a balance of 100 with −15 points
            // on a "B" receipt gives 85.
            if (_listSaleflow[0].sell_way == "B")
            {
                model.oper_type = "7";
                model.old_accnum = _vipInfo.acc_integral;
                model.acc_num = Math.Abs(_totalPoints);
                if (_totalPoints < 0)
                {
                    model.new_accnum = _vipInfo.acc_integral - Math.Abs(_totalPoints);
                }
                else
                {
                    model.new_accnum = _vipInfo.acc_integral - _totalPoints;
                }
                model.memo = _operDes + "==退货小票[" + _listPayflow[0].voucher_no.ToString() + "]金额" + _listPayflow[0].sale_amount.ToString();
            }
            else
            {
                model.oper_type = "2";
                model.acc_num = _totalPoints;
                model.old_accnum = _vipInfo.acc_integral;
                model.new_accnum = _vipInfo.acc_integral + _totalPoints;
                model.memo = _operDes + "==消费金额" + _listPayflow[0].sale_amount.ToString();
            }

            model.branchNo = spCont.Gparam.BranchNo;
            model.sale_amt = _listPayflow[0].sale_amount;
            // The caller's copy is cloned before the sign change below, so acclist keeps the
            // original sale_amt while Update receives the negated one.
            acclist = model.Clone() as t_zt_vip_acc_flow;

            if (_listSaleflow[0].sell_way == "B")
            {
                model.sale_amt = -(model.sale_amt);
            }
            // Update runs before the zero check, so the sale amount reaches the store even when no
            // points were earned; the insert and the totals refresh run only for non-zero points.
            this.Update(model.vip_no, model.branch_no, _totalPoints, model.sale_amt);
            if (_totalPoints == 0)
            {
                LogWriter.WriteLog(model.memo + "==没有积分值，直接返回！");
                return true;
            }

            // A failed insert returns false without touching the totals. On success, the totals
            // are refreshed through SetVipAccNum, and only in server mode.
            int jfresult = Insert(model);
            if (jfresult <= 0)
            {
                return false;
            }

            if (Math.Abs(_totalPoints) > 0)
            {
                if (spCont.Gparam.IsConnectServer)
                {
                    SetVipAccNum(model);
                }
            }
            return true;
        }

        /// <summary>
        /// 增加会员积分记录表
        /// </summary>
        /// <param name="modelInterface"></param>
        /// <returns></returns>
        public int Insert(t_zt_vip_acc_flow modelInterface)
        {
            //云平台
            if (spCont.Gparam.Yun_YesOrNo == "1")
            {
                // Cloud mode sends type "8" records through VipAddAccPayRet and all others through
                // VipAddAcc, mapping the boolean to 1 or 0. Otherwise the server DAL or the local
                // store returns its own count.
                if (modelInterface.oper_type == "8")
                {
                    if (yun.VipAddAccPayRet(modelInterface))
                    {
                        return 1;
                    }
                    return 0;
                }
                else
                {
                    if (yun.VipAddAcc(modelInterface))
                    {
                        return 1;
                    }
                    return 0;
                }
            }
            else
            {
                if (spCont.Gparam.IsConnectServer)
                {
                    return _gVipAccDal.Insert(modelInterface);
                }
                else
                {
                    GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                    return lBll.Insert(modelInterface);
                }
            }

        }

        /// <summary>
        /// 增加会员积分记录表2
        /// </summary>
        /// <param name="modelInterface"></param>
        /// <returns></returns>
        public int Insert2(t_zt_vip_acc_flow modelInterface)
        {
            //云平台
            if (spCont.Gparam.Yun_YesOrNo == "1")
            {
                // Routes like Insert, but through the cloud client's second pair of calls; outside
                // cloud mode it behaves the same as Insert.
                if (modelInterface.oper_type == "8")
                {
                    if (yun.VipAddAccPayRet2(modelInterface))
                    {
                        return 1;
                    }
                    return 0;
                }
                else
                {
                    if (yun.VipAddAcc2(modelInterface))
                    {
                        return 1;
                    }
                    return 0;
                }
            }
            else
            {
                if (spCont.Gparam.IsConnectServer)
                {
                    return _gVipAccDal.Insert(modelInterface);
                }
                else
                {
                    GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                    return lBll.Insert(modelInterface);
                }
            }

        }

        /// <summary>
        /// 脱机更新
        /// </summary>
        /// <param name="cardID"></param>
        /// <param name="branchNo"></param>
        /// <param name="totalPoints"></param>
        /// <param name="saleAmt"></param>
        /// <returns></returns>
        public int Update(string cardID, string branchNo, decimal totalPoints, decimal saleAmt)
        {
            // Offline, the local store receives both points and amount. Online, only zero or
            // negative points lead to a server update, and that call carries the amount alone;
            // positive points return 0 without a call.
            if (spCont.Gparam.IsConnectServer == false)
            {
                GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                return lBll.Update(cardID, branchNo, totalPoints, saleAmt);
            }
            else
            {
                if (totalPoints <= 0)
                {
                    return _gVipAccDal.Update(cardID, branchNo, saleAmt);
                }
                else { return 0; }
            }
        }

        public int SetVipAccNum(t_zt_vip_acc_flow accFlow)
        {
            //云平台
            if (spCont.Gparam.Yun_YesOrNo == "1")
            {
                // Cloud mode reports success without doing any work.
                return 1;
            }
            List<t_zt_vip_accsum> vipAccSumList = new List<t_zt_vip_accsum>();
            decimal lnAccSum = _gVipAccDal.GetVipAccIntegral(accFlow.vip_no, "acc_sum");  //当前累计积分=账户积分-过往积分
            decimal lnNewAccNum = _gVipAccDal.GetVipAccIntegral(accFlow.vip_no, "surplus_num");    //当前累计消费积分=账户剩余积分-过往剩余积分

            // Type codes "0", "1", "2" and "5" raise the cumulative total; those codes plus "8"
            // raise the remaining total, and "3", "4", "6" and "7" lower it by the magnitude of
            // acc_num. Example: a type "2" record of 20 takes totals of 100 and 80 to 120 and 100;
            // a type "7" record of 20 takes the remaining 80 to 60 and leaves the cumulative total
            // as it was.
            if ("0125".IndexOf(accFlow.oper_type) >= 0)
            {
                lnAccSum = lnAccSum + accFlow.acc_num;    // 累计消费积分
            }
            if ("01258".IndexOf(accFlow.oper_type) >= 0)
            {
                lnNewAccNum = lnNewAccNum + accFlow.acc_num;  //累计消费积分
            }
            else if ("3467".IndexOf(accFlow.oper_type) >= 0)
            {
                if (accFlow.acc_num < 0)
                {
                    lnNewAccNum = lnNewAccNum - Math.Abs(accFlow.acc_num);
                }
                else
                {
                    lnNewAccNum = lnNewAccNum - accFlow.acc_num; //累计消费积分
                }
            }

            t_zt_vip_accsum info = new t_zt_vip_accsum();
            info.vip_no = accFlow.vip_no;
            // Both totals are stored as text passed through GFunc.StrEncrypt2020, sent as a
            // one-entry list.
            info.acc_sum = SISString.TryStr(GFunc.StrEncrypt2020(lnAccSum.ToString()));
            info.surplus_num = SISString.TryStr(GFunc.StrEncrypt2020(lnNewAccNum.ToString()));
            vipAccSumList.Add(info);
            if (_gVipAccDal.SetVipAccSumInfoCrypt(vipAccSumList))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public t_zt_vip_info GetVipInfoMod(string value)
        {
            // Reads the member record from the local store whatever the connection mode.
            GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
            return lBll.GetVipInfoMod(value);
        }

        /// <summary>
        /// 生日卡使用后即销卡
        /// </summary>
        /// <param name="vipNo"></param>
        /// <returns></returns>
        public int SetSaleLimit(string vipNo)
        {
            // Routes to the local store when offline and to the server DAL otherwise.
            if (spCont.Gparam.IsConnectServer == false)
            {
                GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                return lBll.SetSaleLimit(vipNo);
            }
            else
            {
                return _gVipAccDal.SetSaleLimit(vipNo);
            }
        }

        /// <summary>
        /// 获取卡积分调整比例
        /// </summary>
        /// <returns></returns>
        private decimal GetVipTypeAccRate(string vipType)
        {
            // A missing or blank rate means 1, which leaves the points unchanged; decimal.Parse
            // throws on non-numeric text. Server mode reads through the type logic object, and
            // offline mode through the local store.
            string ls_acc_rate; decimal acc_rate;
            if (spCont.Gparam.IsConnectServer)
            {
                ls_acc_rate = _gVipTBll.GetVipTypeColumnData("acc_rate", vipType);
                if (string.IsNullOrEmpty(ls_acc_rate) || ls_acc_rate == "")
                {
                    ls_acc_rate = "1";
                }
                acc_rate = decimal.Parse(ls_acc_rate);
                return acc_rate;
            }
            else
            {
                GLocalDBBll lBll = new GLocalDBBll(spCont.sqliteHelp);
                ls_acc_rate = lBll.GetVipTypeColumnData("acc_rate", vipType);
                if (string.IsNullOrWhiteSpace(ls_acc_rate))
                {
                    ls_acc_rate = "1";
                }
                acc_rate = decimal.Parse(ls_acc_rate);
                return acc_rate;
            }
        }

        /// <summary>
        /// 会员当日消费总额
        /// </summary>
        /// <returns></returns>
        public decimal GetVipAccDayAmt(string vipNo)
        {
            // Reads from the server DAL only, with no offline or cloud branch.
            return _gVipAccDal.GetVipAccDayAmt(vipNo);
        }

        /// <summary>
        /// 增加积分消费重复校验，增加一句sql，小票号和门店号联合主键，如果已存在，说明已积分消费
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="flowNo"></param>
        /// <returns>true：没重复  false：有重复</returns>
        public bool GetVipAccPayCheck(string branchNo, string flowNo)
        {
            // Goes straight to the server DAL, with no offline or cloud branch.
            return _gVipAccDal.GetVipAccPayCheck(branchNo, flowNo);
        }

        /// <summary>
        /// These internal members hand straight to the server DAL, with no offline or cloud branch;
        /// SetVipAccNum uses the same DAL calls for the totals.
        /// </summary>
        internal bool GetVipAccCheckEncrypt()
        {
            return _gVipAccDal.GetVipAccCheckEncrypt();
        }

        internal DataTable GetVipAccSumInfo()
        {
            return _gVipAccDal.GetVipAccSumInfo();
        }

        internal bool SetVipAccSumInfoCrypt(List<t_zt_vip_accsum> accList)
        {
            return _gVipAccDal.SetVipAccSumInfoCrypt(accList);
        }

        internal decimal GetVipAccIntegral(string vipNo, string colum)
        {
            return _gVipAccDal.GetVipAccIntegral(vipNo, colum);
        }
    }
}
