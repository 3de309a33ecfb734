using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PubVIP.Tests
{
    // Does the host's part for the job tests: the SQL Server stand-in, a fresh AppDir, the LockFunc
    // delegates, Init, a reader of private members and a driver for the modal dialogs the jobs open.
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
            return InitAt(appDir, onServer);
        }

        public static PromManager Init(bool onServer)
        {
            string appDir;
            return Init(onServer, out appDir);
        }

        // Init on an AppDir that an earlier Init made, as the host does on its next start.
        public static PromManager InitAt(string appDir, bool onServer)
        {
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

        // Cloud mode (Yun_YesOrNo "1") against a member service on 127.0.0.1 that answers each path from replies
        // ({"returnCode":1000} when unlisted) and records the paths called (and the bodies, when asked), until disposed.
        public static IDisposable Cloud(Dictionary<string, string> replies, List<string> paths, List<string> bodies = null)
        {
            string baseUri;
            HttpListener listener = Listen(out baseUri);
            Task.Run(() =>
            {
                HttpListenerContext ctx;
                while ((ctx = Next(listener)) != null)
                {
                    string reply;
                    lock (paths) paths.Add(ctx.Request.Url.AbsolutePath);
                    if (bodies != null) lock (bodies) bodies.Add(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                    byte[] b = Encoding.UTF8.GetBytes(replies.TryGetValue(ctx.Request.Url.AbsolutePath, out reply) ? reply : "{\"returnCode\":1000}");
                    ctx.Response.KeepAlive = false;
                    ctx.Response.ContentLength64 = b.Length;
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                    ctx.Response.Close();
                }
            });
            GParm g = SpContext.GetMcContext().Gparam;
            g.Yun_YesOrNo = "1";
            g.YunVipUrl = baseUri;
            g.YunMerchantId = 5;
            g.YunMerchantKey = "Key";
            return listener;
        }

        // An HTTP listener, started, on a free port of 127.0.0.1 (baseUri without the trailing slash).
        public static HttpListener Listen(out string baseUri)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUri = "http://127.0.0.1:" + port;
            var listener = new HttpListener();
            listener.Prefixes.Add(baseUri + "/");
            listener.Start();
            return listener;
        }

        private static HttpListenerContext Next(HttpListener listener)
        {
            try { return listener.GetContext(); }
            catch (Exception) { return null; }
        }

        public static ResultClass Result(string json)
        {
            return JsonConvert.DeserializeObject<ResultClass>(json);
        }

        // A private member of a screen (or any object): a field's value, or a method called with args; the
        // nearest declaration counts, base types included.
        public static object Member(object o, string name, params object[] args)
        {
            const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Own);
                if (f != null) return f.GetValue(o);
                MethodInfo m = t.GetMethod(name, Own);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static T Member<T>(object o, string name, params object[] args)
        {
            return (T)Member(o, name, args);
        }

        private static readonly Type BoxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);

        // Runs job (a job that opens a modal dialog, or steps that open message boxes) and drives what it opens, with one
        // timer: act (if given) is posted to the loop of the first visible T (a timer tick is not re-entered while its
        // handler runs, so the boxes act opens are handled by later ticks), and a T still open after it is ended with Esc,
        // as the operator does; nested is posted likewise to the first other of the module's dialogs that shows. Each
        // message box is answered with answer(text) (closed when that is None or no answer is given) and its text (Mono
        // keeps it in msgbox_text) returned. After 15 s every form is closed, so a test fails instead of hanging; the
        // timer stops when job returns.
        public static List<string> Run<T>(Action job, Action<T> act = null, Func<string, DialogResult> answer = null,
            Action<Form> nested = null) where T : Form
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            int ticks = 0;
            bool posted = false, nestedPosted = false;
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == BoxType).ToList())
                {
                    string text = Member<string>(box, "msgbox_text");
                    texts.Add(text);
                    box.DialogResult = answer == null ? DialogResult.None : answer(text);
                    box.Close();
                }
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (act != null && !posted && form != null)
                {
                    posted = true;
                    form.BeginInvoke((Action)(() =>
                    {
                        act(form);
                        if (!form.Visible || form.DialogResult != DialogResult.None) return;
                        Member(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                        if (!form.IsDisposed) form.Close();
                    }));
                }
                Form other = Application.OpenForms.OfType<FrmBase>().FirstOrDefault(f => f.Visible && !(f is T));
                if (nested != null && !nestedPosted && other != null)
                {
                    nestedPosted = true;
                    other.BeginInvoke((Action)(() => nested(other)));
                }
                if (++ticks > 300) foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            };
            timer.Start();
            try { job(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }
    }
}
