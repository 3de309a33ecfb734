using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PubVIP.Tests
{
    // Does the host's part for the job tests: the SQL Server stand-in, a fresh AppDir, the LockFunc
    // delegates, Init, and a driver for the modal dialogs the jobs open.
    internal static class TestHost
    {
        private static SqlServerStandIn.Server server;

        public static int ServerPort
        {
            get { return (server ?? (server = SqlServerStandIn.Server.Start(0))).Port; }
        }

        // The host's encryption of phones and amounts: any reversible text form.
        public static void HandInLockFunc()
        {
            LockFunc.delegateEncryptPhone = s => "P" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            LockFunc.delegateDecryptPhone = s => Encoding.UTF8.GetString(Convert.FromBase64String(s.Substring(1)));
            LockFunc.delegateEncrypt2020 = s => "A" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            LockFunc.delegateDecrypt2020 = s => Encoding.UTF8.GetString(Convert.FromBase64String(s.Substring(1)));
            LockFunc.delegateDataEncrypt = (flow, date, amt) => flow + "|" + date + "|" + amt.ToString("F2");
        }

        // Init as the host calls it; server = IsConnectServer "1" against the stand-in, else till mode.
        public static PromManager Init(bool onServer, out string appDir)
        {
            appDir = Path.Combine(Path.GetTempPath(), "pubvip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(appDir);
            HandInLockFunc();
            var parm = new InitParamClass
            {
                ProductId = "POS", ProductName = "PubVIP", ServerName = "127.0.0.1," + ServerPort, Database = "hq",
                LogId = "sa", LogPass = "", OperId = "1001", zbBranchNo = "00", BranchNo = "0001", StockNo = "0001",
                AppDir = appDir, NeedLocalDb = "1", IsConnectServer = onServer ? "1" : "0", VipCardType = "0",
                BranchName = "Shop", PosId = "01", CashierNo = "1001", CashierName = "Cashier"
            };
            var mgr = new PromManager();
            ResultClass result = JsonConvert.DeserializeObject<ResultClass>(mgr.Init(JsonConvert.SerializeObject(parm)));
            if (result.ErrorCode != "1") throw new InvalidOperationException("Init: " + result.ErrorMessage);
            return mgr;
        }

        public static PromManager Init(bool onServer)
        {
            string appDir;
            return Init(onServer, out appDir);
        }

        public static ResultClass Result(string json)
        {
            return JsonConvert.DeserializeObject<ResultClass>(json);
        }

        // Texts of the message boxes closed by CloseMessages.
        public static readonly List<string> Messages = new List<string>();

        // Runs act on the first visible T once it shows (inside the modal loop of the job), and
        // closes any message box that shows meanwhile, recording its text. After 15 s every open
        // form is closed, so a test fails instead of hanging.
        private static Timer current;

        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Messages.Clear();
            if (current != null) current.Dispose();   // a driver whose dialog never showed stops here
            var timer = current = new Timer { Interval = 100 };
            int ticks = 0;
            bool done = false;
            timer.Tick += (s, e) =>
            {
                ticks++;
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // Mono draws the text itself and keeps it in a private field
                    Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (!done && form != null)
                {
                    done = true;
                    act(form);
                }
                if (ticks > 150 || (done && !Application.OpenForms.OfType<T>().Any()))
                {
                    timer.Stop();
                    timer.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                }
            };
            timer.Start();
        }
    }
}
