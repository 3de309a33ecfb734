// PosHost: the example host of PubVIP; it does the host's part and no more. It hands in the LockFunc
// delegates (the host's encryption of phones and amounts; here a plain reversible text form), calls
// PromManager.Init with an InitParamClass as JSON, then starts the jobs: one button per job, or one job
// named on the command line, whose answer is printed.
//   mono PosHost.exe [--port N | --server HOST,PORT] [--till] [--appdir DIR] [JOB]
//   --port N: the SQL Server stand-in on 127.0.0.1,N (server mode, IsConnectServer "1"); --till: till mode
//   ("0", the local SQLite file); --appdir DIR: AppDir, where PubVIPData.db and PubVip.INI live (default: beside
//   PosHost.exe); JOB: a job's number (1-20) or its first call's name.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using PubVIP;

namespace PosHost
{
    /// <summary>
    /// Builds the init parameters from fixed values and the command line, installs the LockFunc
    /// delegates and calls PromManager.Init once. It then either runs one job and exits, or shows a
    /// window with a button per job. Every job reuses the same PromManager and the sample values
    /// below.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Sample card, branch, operator and sale flow number shared by every job's request, so all
        /// jobs act on the same member and the same sale.
        /// </summary>
        const string Vip = "V0001", Branch = "0001", Oper = "1001", Flow = "000100000001";

        /// <summary>
        /// Every request object reaches PromManager as a JSON string built here with Newtonsoft's
        /// default settings.
        /// </summary>
        static string J(object o) { return JsonConvert.SerializeObject(o); }

        [STAThread]
        static int Main(string[] args)
        {
            var init = new InitParamClass
            {
                ProductId = "POS", ProductName = "PosHost", ServerName = "127.0.0.1,1433", Database = "hq", LogId = "sa", LogPass = "",
                OperId = Oper, zbBranchNo = "00", BranchNo = Branch, StockNo = Branch, NeedLocalDb = "1", IsConnectServer = "1",
                VipCardType = "0", BranchName = "Shop", PosId = "01", CashierNo = Oper, CashierName = "Cashier",
                AppDir = AppDomain.CurrentDomain.BaseDirectory
            };
            string job = null;
            // Arguments are read left to right, so a later --port or --server replaces an earlier
            // one. Any argument that is not a known switch is taken as the job, and the last such
            // argument wins.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": init.ServerName = "127.0.0.1," + args[++i]; break;
                    case "--server": init.ServerName = args[++i]; break;
                    // --till changes only IsConnectServer; ServerName keeps whatever --port or
                    // --server set and is still passed to Init.
                    case "--till": init.IsConnectServer = "0"; break;
                    // The folder is made absolute and created before Init runs, so a relative or
                    // not yet existing path works as AppDir.
                    case "--appdir": init.AppDir = Path.GetFullPath(args[++i]); Directory.CreateDirectory(init.AppDir); break;
                    default: job = args[i]; break;
                }
            }

            // the host's encryption of phones and amounts
            LockFunc.delegateEncryptPhone = s => "P" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            // Each decrypt lambda drops the one-letter prefix its encrypt partner adds ("P" for
            // phones, "A" for amounts) and undoes the Base64, so a value round-trips unchanged.
            LockFunc.delegateDecryptPhone = s => Encoding.UTF8.GetString(Convert.FromBase64String(s.Substring(1)));
            LockFunc.delegateEncrypt2020 = s => "A" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            LockFunc.delegateDecrypt2020 = s => Encoding.UTF8.GetString(Convert.FromBase64String(s.Substring(1)));
            // The data signature joins flow, date and amount with "|". The amount always has two
            // decimals, so 20 becomes "20.00"; "F2" follows the current culture, so a
            // comma-decimal culture writes "20,00".
            LockFunc.delegateDataEncrypt = (flow, date, amt) => flow + "|" + date + "|" + amt.ToString("F2");

            var mgr = new PromManager();
            // The handler is attached before Init, so any EventActionDown raised during Init is
            // printed too.
            mgr.EventActionDown += data => Console.WriteLine("EventActionDown: " + data);
            string initJson = J(init);
            // The init answer is printed in both modes and also starts the window's text box.
            string initAnswer = "Init: " + mgr.Init(initJson);
            Console.WriteLine(initAnswer);
            // The job list is built after Init; its first entry calls Init again with the same
            // JSON.
            List<KeyValuePair<string, Func<string>>> jobs = Jobs(mgr, initJson);

            if (job != null)
            {
                int n;
                // A number picks by position, so 1 is the first job. Anything else is matched
                // against the job names, ignoring case. "0" or "21" is out of range, falls through
                // to the name search and finds nothing.
                var found = int.TryParse(job, out n) && n >= 1 && n <= jobs.Count ? jobs[n - 1]
                    : jobs.FirstOrDefault(j => j.Key.Equals(job, StringComparison.OrdinalIgnoreCase));
                // FirstOrDefault over KeyValuePair items returns a pair with a null Value when no
                // name matches, which marks an unknown job. Exit code 2 means unknown, 0 means the
                // job ran.
                if (found.Value == null) { Console.Error.WriteLine("unknown job: " + job); return 2; }
                // Unlike the buttons, this path does not catch an exception thrown by the job.
                Console.WriteLine(found.Value());
                return 0;
            }

            // The title reflects the mode after the switches have been applied.
            var form = new Form { Text = "PosHost - PubVIP (" + (init.IsConnectServer == "1" ? "server " + init.ServerName : "till") + ")", Size = new System.Drawing.Size(900, 620) };
            var output = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = initAnswer + "\r\n\r\n" };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 250, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            for (int i = 0; i < jobs.Count; i++)
            {
                var j = jobs[i];
                var b = new Button { Text = (i + 1) + " " + j.Key, Width = 225, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                // j is declared inside the loop, so each handler captures its own job. An
                // exception is written into the output as text instead of ending the program.
                b.Click += (s, e) =>
                {
                    string answer;
                    try { answer = j.Value(); } catch (Exception ex) { answer = ex.ToString(); }
                    output.AppendText(j.Key + ":\r\n" + answer + "\r\n\r\n");
                };
                buttons.Controls.Add(b);
            }
            // The fill text box is added before the left-docked panel. WinForms docks later-added
            // controls first, so the panel takes its 250 pixels and the text box fills the rest.
            form.Controls.Add(output);
            form.Controls.Add(buttons);
            // Blocks until the window closes; Main then returns 0.
            Application.Run(form);
            return 0;
        }

        // Several calls of one job: one line per call.
        static string Lines(params string[] lines) { return string.Join(Environment.NewLine, lines); }

        /// <summary>
        /// Returns a fresh one-line sale on each call: two items at 10 for 20, stamped with the
        /// current time and the shared flow number.
        /// </summary>
        static List<t_rm_saleflow> Sale()
        {
            return new List<t_rm_saleflow> { new t_rm_saleflow { flow_no = Flow, flow_id = 1, branch_no = Branch, item_no = "6901234567890", item_clsno = "01",
                sale_price = 10, source_price = 10, sale_qnty = 2, sale_money = 20, sell_way = "A", oper_id = Oper, oper_date = DateTime.Now, posid = "01" } };
        }

        // The jobs of the job list in their order (1-20), each with a small sample request; the screens open their dialog.
        static List<KeyValuePair<string, Func<string>>> Jobs(PromManager m, string initJson)
        {
            // "111" is the grant string passed to the screen calls; PromDownVipInfo gets "11111"
            // instead.
            string grant = J(new PromSetClass { grantString = "111" });
            // One JSON string serves both the pay and its cancel, so the cancel names the same
            // card, flow and amounts.
            var accPay = J(new POSVIPAccPay { vipNo = Vip, payAmt = 5, branchNo = Branch, flowNo = Flow, operId = Oper, accNum = 50 });
            var list = new List<KeyValuePair<string, Func<string>>>();
            // Jobs keep their insertion order, which fixes the numbers used on the command line
            // and on the buttons.
            Action<string, Func<string>> add = (name, call) => list.Add(new KeyValuePair<string, Func<string>>(name, call));

            add("Init", () => m.Init(initJson));
            add("POSVIPSetting", () => m.POSVIPSetting());
            add("POSVipCard", () => m.POSVipCard(grant, "QueryVIP"));
            add("VipSavingAdd", () => m.VipSavingAdd(J(new PromVipSavingClass { grantString = "111", flowNo = Flow, shift_no = "1" })));
            add("POSVipQuery", () => m.POSVipQuery(grant));
            add("POSVipAccMod", () => m.POSVipAccMod(grant, "会员积分调整"));
            add("VipAccToSavAmt", () => m.VipAccToSavAmt(grant));
            add("PromPOSVIPPay", () => m.PromPOSVIPPay(J(new POSVipSalePay { vipNo = Vip, branchNo = Branch, flowNo = Flow, saleAmt = 20,
                payAmt = 20, operId = Oper, states = SavPayState.PayAmt }), Sale()));
            // C# evaluates arguments left to right, so the pay runs before its cancel, and Lines
            // joins both answers.
            add("PromPOSVIPAccPay", () => Lines("PromPOSVIPAccPay: " + m.PromPOSVIPAccPay(accPay),
                "PromPOSVIPCancelAccPay: " + m.PromPOSVIPCancelAccPay(accPay)));
            add("PromPOSPlusVIPPurchase", () => m.PromPOSPlusVIPPurchase(J(new POSPlusVIPGM { vipNo = Vip, vipName = "Ann", mobile = "13800138000",
                vipType = "01", saleMan = Oper, shiftNo = "1", flownoRand = Flow })));
            add("PromDownVipInfo", () => Lines("PromDownVipInfo: " + m.PromDownVipInfo(J(new PromSetClass { grantString = "11111" })),
                "PromUpVipInfo: " + m.PromUpVipInfo(grant)));
            add("PromPOSGetVipInfo", () => Lines("PromPOSGetVipInfo: " + m.PromPOSGetVipInfo(Vip), "PromPOSVipPrice: " + m.PromPOSVipPrice(Vip),
                "PromPOSGetVipDayDis: " + m.PromPOSGetVipDayDis(Vip), "PromPOSGetVipType: " + m.PromPOSGetVipType(),
                "ProPOSGetSystem: " + m.ProPOSGetSystem("VIPTYPE", "use_pub_yunvip")));
            add("PromPOSCountVipAcc", () => m.PromPOSCountVipAcc(Sale(), new List<t_rm_payflow> { new t_rm_payflow { flow_no = Flow, flow_id = 1,
                branch_no = Branch, pay_way = "RMB", sell_way = "A", sale_amount = 20, pay_amount = 20, vip_no = Vip, oper_id = Oper, oper_date = DateTime.Now } }, Vip));
            add("PromPOSPlusVipSaleSum", () => Lines("PromPOSPlusVipSaleSum: " + m.PromPOSPlusVipSaleSum(Sale(), Vip, ""),
                "PromPOSGetPlusVipMonthSale: " + m.PromPOSGetPlusVipMonthSale(Vip, "sale_amt"),
                "PromPOSGetPlusVipYearSale: " + m.PromPOSGetPlusVipYearSale(Vip, "sale_amt"),
                "PromPOSGetPlusVipSaleDis: " + m.PromPOSGetPlusVipSaleDis()));
            add("PromPOSRegisterVipInfo", () => Lines(
                "PromPOSRegisterVipInfo: " + m.PromPOSRegisterVipInfo(J(new BindingRegisterRequest { branchNo = Branch, operId = Oper, keyValue = "13800138000", registType = RegistType.Phone })),
                "PromPOSVipBindingFaceid: " + m.PromPOSVipBindingFaceid(J(new BindingFaceidRequest { vipNo = Vip, branchNo = Branch, operId = Oper, faceId = "F1", faceType = "wx" })),
                "PromPOSGetVipInfoByFaceid: " + m.PromPOSGetVipInfoByFaceid("F1"),
                "PromPOSUpdateVIPInfo: " + m.PromPOSUpdateVIPInfo(J(new SelfPosUpdateVipInfoRequest { vip_no = Vip, type_no = "01", vip_name = "Ann", vip_sex = "男" })),
                "CreateVipNo: " + m.CreateVipNo(Branch)));
            add("PromPOSVipRechargeInfo", () => Lines(
                "PromPOSVipRechargeInfo: " + m.PromPOSVipRechargeInfo(J(new RechargeVipRequest { branchNo = Branch, operId = Oper, payWay = "RMB", addAmt = 10, vipNo = Vip, stockNo = Branch })),
                "PromPOSVIPRechargePay: " + m.PromPOSVIPRechargePay(J(new POSVipSalePay { vipNo = Vip, branchNo = Branch, flowNo = Flow, saleAmt = 10, payAmt = 10, operId = Oper })),
                "PromPOSQueryVipAmountData: " + m.PromPOSQueryVipAmountData(J(new SelfPosQueryVipAmountRequest { flowNo = Flow, branchNo = Branch }))));
            add("PromPOSUpOrDownAcc", () =>
            {
                // SetVipLimit runs for the shared card before the three account calls. It returns
                // nothing to print, so the last line only reports that it ran.
                m.SetVipLimit(Vip);
                return Lines(
                    "PromPOSUpOrDownAcc: " + m.PromPOSUpOrDownAcc(J(new SelfPosAccUpOrDownRequest { vipNo = Vip, branchNo = Branch, operId = Oper, addOrDec = true, dclAcc = 5 })),
                    "PromPOSAccPay: " + m.PromPOSAccPay(J(new SelfPosAccPayRequest { vipNo = Vip, branchNo = Branch, operId = Oper, dclAcc = 5, payAmt = 1 })),
                    "PromPOSQueryVipAccData: " + m.PromPOSQueryVipAccData(J(new SelfPosQueryVipAccRequest { flowNo = Flow, branchNo = Branch })),
                    "SetVipLimit: done");
            });
            add("PromWxsfDistributionCash", () =>
            {
                // real starts at 0 and is passed by ref. The concatenation reads it after the call
                // in the same expression, so "realAmt=" shows the value
                // PromWxsfDistributionCashToWx left in it.
                decimal real = 0;
                return Lines("PromWxsfDistributionCash: " + m.PromWxsfDistributionCash(Vip, 10),
                    "PromWxsfDistributionCashToWx: " + m.PromWxsfDistributionCashToWx(Vip, 10, Flow, ref real) + " realAmt=" + real,
                    "PromWxsfDistributionIncome: " + m.PromWxsfDistributionIncome(Vip));
            });
            add("InitVipPhoneAndAccSum", () =>
            {
                // InitVipPhoneAndAccSum runs before GetMerchantDomain; only the first returns a
                // result to print.
                bool done = m.InitVipPhoneAndAccSum();
                m.GetMerchantDomain();
                return Lines("InitVipPhoneAndAccSum: " + done, "GetMerchantDomain: done");
            });
            add("FrmReportPrint", () =>
            {
                // The column names match each DataColumnParm's ColumnName below, which binds the
                // report columns to the data. amt is typed decimal so it can carry IsSum and the
                // money format.
                var dt = new DataTable();
                dt.Columns.Add("vip_no");
                dt.Columns.Add("vip_name");
                dt.Columns.Add("amt", typeof(decimal));
                dt.Rows.Add(Vip, "Ann", 10m);
                dt.Rows.Add("V0002", "Bob", 5.5m);
                var report = new ReportParameterEntity { ReportName = "会员列表", TemplateName = "CommRdlc", DataSource = dt, ReportParams = new ReportParameter[0] };
                report.ListColumn.Add(new DataColumnParm("vip_no", "卡号", 90));
                report.ListColumn.Add(new DataColumnParm("vip_name", "名称", 90));
                report.ListColumn.Add(new DataColumnParm("amt", "金额", 90) { IsSum = true, GlobalFormat = GlobalFormatType.Money });
                // The preview is modal, so FrmDaySel opens only after it closes. FrmDaySel is
                // preset with rtnData "01,15", and the job returns the dialog result with rtnData
                // as it stands afterward.
                using (var preview = new FrmReportPrint(report)) preview.ShowDialog();
                using (var days = new FrmDaySel { rtnData = "01,15" })
                    return "FrmDaySel: " + days.ShowDialog() + " " + days.rtnData;
            });
            return list;
        }
    }
}
