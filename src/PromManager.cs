/*
 * Exposes a membership library to a point-of-sale host through public methods that mostly take and
 * return JSON strings, wrapping results in ResultClass or ResultResponse with ErrorCode "1" for
 * success, "0" for failure and "101" for an unknown card. Init must run first: it stores a GParm
 * and a SQLite helper in the shared object from SpContext.GetMcContext, which later calls read and
 * most entry points require. Most work then branches three ways: cloud membership when Yun_YesOrNo
 * is "1", the SQL server when IsConnectServer is true, else the local SQLite store. Private checks
 * return ReVipItfcResult, where returnCode 1 means passed.
 */
using Newtonsoft.Json;
using SISS.GUID;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using YunVip.Entity;

namespace PubVIP
{
    /// <summary>
    /// Apart from the event delegate and the form references, an instance holds no state of its
    /// own; configuration and connections are read from the shared context on each call, so several
    /// instances see the same settings after one Init.
    /// </summary>
    public class PromManager
    {
        /// <summary>
        /// Callback signature for a JSON payload raised by the recharge form;
        /// FVipSav_EventActionDown passes the text on to the host unchanged.
        /// </summary>
        public delegate void EventActionHandler(String dataJson);
        /// <summary>
        /// Backing delegate for EventActionDown. The add and remove accessors replace it as a whole
        /// with a compare-and-swap, and FVipSav_EventActionDown reads it without a lock when the
        /// recharge form raises its event.
        /// </summary>
        private EventActionHandler actionDownHandler;

        /// <summary>
        /// Each form is kept in a field so an entry point can tell whether its window already
        /// exists: a null or disposed field leads to a new form shown modally, otherwise the
        /// existing one is activated. Every entry point disposes its form afterwards, so the next
        /// call normally builds a fresh instance.
        /// </summary>
        private FrmVipSavingAdd fVipSav = null;
        private FrmPOSVipSetting fmPOSVipSetting = null;
        private FrmVipCard fmVipCard = null;
        private FrmVipQuery fmVipQuery = null;
        private FrmVipAccMod fmVipAcc = null;
        private FrmPOSVIPSavPay VipSavPay = null;
        private FrmVipAccToSavAmt VipAccToSav = null;
        private FrmPOSVIPAccPay VipAccPay = null;
        private FrmPOSPlusPurchase plusGM = null;

        /// <summary>
        /// 本地储值程序初始化参数
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string Init(string json)
        {
            // Init parses the settings JSON, builds a new GParm, derives the local file paths and
            // the server connection string, stores the parameters and a SQLite helper in the
            // shared context, and then runs schema setup, the cloud settings, InitSys and
            // InitICard in that order. Each later step reads what the earlier ones stored, so the
            // order matters.
            InitParamClass initparm = new InitParamClass();
            ResultClass result = new ResultClass();
            string dlogPass = string.Empty;

            try
            {
                // The parsed object is used only to fill gparam; a JSON text of null yields a null
                // object, and the first property read then throws into the catch, which reports
                // ErrorCode "0".
                initparm = JsonConvert.DeserializeObject<InitParamClass>(json);

                GParm gparam = new GParm();
                // AppId comes from GFunc rather than from the caller, and it is also passed into
                // the server connection string built below.
                gparam.AppId = GFunc.AppId;
                // Str2Str is applied to most string fields; OperId and AppDir are copied as given,
                // and AppDir's Length is read right after, so the JSON must contain AppDir.
                gparam.ProductId = SISString.Str2Str(initparm.ProductId);
                gparam.ProductName = SISString.Str2Str(initparm.ProductName);
                gparam.OperId = initparm.OperId;
                gparam.zbBranchNo = SISString.Str2Str(initparm.zbBranchNo);
                gparam.BranchNo = SISString.Str2Str(initparm.BranchNo);
                gparam.StockNo = SISString.Str2Str(initparm.StockNo);
                gparam.AppDir = initparm.AppDir;
                gparam.Yun_YesOrNo = SISString.Str2Str(initparm.Yun_YesOrNo);
                gparam.VipCardType = SISString.Str2Str(initparm.VipCardType);
                gparam.BranchName = SISString.Str2Str(initparm.BranchName);
                gparam.CashierName = SISString.Str2Str(initparm.CashierName);
                gparam.PosId = SISString.Str2Str(initparm.PosId);
                gparam.SerisNo = SISString.Str2Str(initparm.SerisNo);
                // The incoming branchTradeType value is stored under the name branchModel.
                gparam.branchModel = SISString.Str2Str(initparm.branchTradeType);
                gparam.KeyID = SISString.Str2Str(initparm.KeyID);

                // With a non-empty application directory the log writer is pointed at it before
                // anything else is logged, so all later log lines land there.
                if (gparam.AppDir.Length > 0)
                {
                    LogWriter.appDir = gparam.AppDir;
                }

                // The caller's Yun_YesOrNo is overwritten with "0"; cloud mode is switched on
                // further down only when the server system value use_pub_yunvip reads "1".
                gparam.Yun_YesOrNo = "0";

                // Display formats are fixed here rather than taken from the JSON: "N2" for rates,
                // prices and amounts, and whole numbers for quantities.
                gparam.RateFormat = "N2";
                gparam.DateFormat = "yyyy-MM-dd";
                gparam.DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
                // Only the exact string "1" turns on server mode; any other value, including a
                // missing one, leaves the library working on the local SQLite file for the lookups
                // that support it.
                gparam.IsConnectServer = initparm.IsConnectServer == "1";
                gparam.NumberFormat = "0";
                gparam.PriceFormat = "N2";
                gparam.AmountFormat = "N2";
                gparam.RateFormat = "N2";

                // The SQLite file and the INI file live in AppDir when one is given, otherwise in
                // the process's current directory, so without AppDir both paths depend on where
                // the host was started.
                if (gparam.AppDir.Length > 0)
                {
                    gparam.LocalDbFile = Path.Combine(gparam.AppDir, "PubVIPData.db");
                    gparam.IniFilePath = Path.Combine(gparam.AppDir, "PubVip.INI");
                }
                else
                {
                    gparam.LocalDbFile = Path.Combine(Environment.CurrentDirectory, "PubVIPData.db");
                    gparam.IniFilePath = Path.Combine(Environment.CurrentDirectory, "PubVip.INI");
                }
                // The SQLite connection string is built around the database path with the Emulator
                // and Encoding options as written; SqliteHelper receives both this string and the
                // raw path.
                gparam.LocalConnStr = string.Format("Data Source={0};Emulator=True;Encoding=UTF8;", gparam.LocalDbFile);

                // The password arrives encrypted and is decrypted before use; a null or empty
                // value is passed on unchanged, so the connection string then gets an empty
                // password.
                if (!string.IsNullOrEmpty(initparm.LogPass))
                {
                    dlogPass = GFunc.StrDecrypt(initparm.LogPass);
                }
                else
                {
                    dlogPass = initparm.LogPass;
                }

                // The granted branch list is brought into a parenthesised form: for example
                // 0001,0002 becomes (0001,0002), and (0001,0002 gets only the closing bracket. An
                // empty list stays empty.
                gparam.Oper_GrantBranch = SISString.Str2Str(initparm.Oper_GrantBranch);

                if (gparam.Oper_GrantBranch.Length > 0)
                {
                    if (gparam.Oper_GrantBranch.Substring(0, 1) != "(")
                    {
                        gparam.Oper_GrantBranch = "(" + gparam.Oper_GrantBranch;
                    }

                    if (SISString.Right(gparam.Oper_GrantBranch, 1) != ")")
                    {
                        gparam.Oper_GrantBranch = gparam.Oper_GrantBranch + ")";
                    }
                }


                // The server connection string is stored both on gparam and, a few lines down, in
                // the static DBHelper.ConnString that every server call uses.
                gparam.ServerConnStr = DBHelper.GetConnString(initparm.ServerName, "", initparm.Database, initparm.LogId, dlogPass, gparam.AppId);
                gparam.dbServer = initparm.ServerName;
                gparam.dbName = initparm.Database;

                // The helper and the parameters must be in the shared context before schema setup
                // and the setting reads below, because those methods fetch them from SpContext
                // rather than taking arguments.
                SqliteHelper dbHelper = new SqliteHelper();
                dbHelper.ConnString = gparam.LocalConnStr;
                dbHelper.LocalDbPath = gparam.LocalDbFile;
                DBHelper.ConnString = gparam.ServerConnStr;

                SpContext spCont = SpContext.GetMcContext();
                spCont.Gparam = gparam;
                spCont.sqliteHelp = dbHelper;

                // Only when the caller passes NeedLocalDb "1" is the local SQLite store created;
                // CreatePubDb receives the INI path as well.
                if (initparm.NeedLocalDb == "1")
                {
                    SqliteDal szDb = new SqliteDal(spCont.sqliteHelp);
                    szDb.CreatePubDb(gparam.IniFilePath);
                }


                // Schema setup needs the server and is skipped for offline starts; the step name
                // is logged either way.
                if (gparam.IsConnectServer)
                {
                    InitDbSql();
                }
                LogWriter.WriteLog("InitDbSql", false);

                // Cloud mode is decided by the server-side value use_pub_yunvip; this lookup runs
                // whether or not IsConnectServer is true.
                bool blnYun = ProPOSGetSystem(GFunc.SysType, "use_pub_yunvip") == "1";

                // The optional salesperson list is a JSON string nested inside the settings JSON
                // and is parsed separately into a list.
                if (!string.IsNullOrEmpty(initparm.saleManList))
                {
                    spCont.Gparam.saleMan = JsonConvert.DeserializeObject<List<POSLocSaleMan>>(initparm.saleManList);
                }


                // In cloud mode the endpoint, merchant id, merchant key and secret offset are read
                // from server settings and decrypted. A merchant id that is missing, non-numeric
                // or not above zero leaves YunMerchantId at its earlier value.
                if (blnYun)
                {
                    spCont.Gparam.Yun_YesOrNo = "1";
                    spCont.Gparam.YunVipUrl = SISString.Str2Str(GFunc.StrDecrypt(ProPOSGetSystem(GFunc.SysType, "VipUrl")));
                    int dYunMerchantId = 0;
                    int.TryParse(ProPOSGetSystem(GFunc.SysType, "merchantId"), out dYunMerchantId);
                    if (dYunMerchantId > 0)
                    {
                        spCont.Gparam.YunMerchantId = dYunMerchantId;
                    }
                    spCont.Gparam.YunMerchantKey = GFunc.StrDecrypt(ProPOSGetSystem(GFunc.SysType, "merchantKey"));
                    spCont.Gparam.YunSecretOffset = GFunc.StrDecrypt(ProPOSGetSystem(GFunc.SysType, "privateSecretOffset"));
                    // GetMerchantDomain may store a new VipUrl on the server, so the URL is read
                    // and decrypted a second time to pick up a changed domain.
                    GetMerchantDomain();
                    spCont.Gparam.YunVipUrl = SISString.Str2Str(GFunc.StrDecrypt(ProPOSGetSystem(GFunc.SysType, "VipUrl")));
                }

                // InitSys runs after the cloud flags are set and before InitICard; a false from
                // InitICard stops Init with ErrorCode "0" and a logged message, while an exception
                // from it lands in the catch below.
                InitSys();
                LogWriter.WriteLog("InitSys", false);

                if (InitICard() == false)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "初始化读卡器设置参数异常！";
                    LogWriter.WriteLog(result.ErrorMessage, true);
                    return JsonConvert.SerializeObject(result);
                }

                LogWriter.WriteLog("InitICard", false);


                // Success is recorded before the final log lines, so an exception while logging or
                // reading the file version still replaces it with "0" in the catch.
                result.ErrorCode = "1";
                result.ErrorMessage = "";

                LogWriter.WriteLog("apppath:" + Environment.CurrentDirectory, false);
                LogWriter.WriteLog("初始化参数: ProductId:" + gparam.ProductId + " ProductName:" + gparam.ProductName + " zbBranchNo:" + gparam.zbBranchNo + " BranchNo:" + gparam.BranchNo + " StockNo:" + gparam.StockNo + " AppDir:" + gparam.AppDir + " IsConnectServer:" + initparm.IsConnectServer, false);

                // The file version of the executing assembly is read from its location on disk and
                // written to the log.
                Assembly assem = Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assem.Location);
                LogWriter.WriteLog("[程序:" + fvi.FileVersion + "]", false);

            }
            catch (Exception ex)
            {
                // Any exception anywhere in Init produces ErrorCode "0" with the raw exception
                // message; values already stored in the shared context stay there.
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Brings the server schema up to date from the SQL held in InitSql. Work happens only when
        /// InitSql.NeedReExec is set and the saved pub_lastExecTime is missing, unreadable or older
        /// than this assembly's last write time; then missing tables are created, and alter, update
        /// and procedure scripts run when the saved pubvip_lastExecTime is older than
        /// InitSql.altDate. It returns true or, after logging, rethrows so that Init reports
        /// failure.
        /// </summary>
        private bool InitDbSql()
        {

            try
            {
                // Nothing is done, not even opening a connection, when there is no init script, no
                // procedure script and no update script.
                if (InitSql.promInitSql.Length > 0 || InitSql.PromProcSql.Count > 0 || InitSql.promUpdateSql.Length > 0)
                {
                    // SetSqlConn opens the shared connection used by the TabExists and ExecuteSql
                    // calls that follow; CloseSqlConn at the end of the block closes it.
                    DBHelper.SetSqlConn();

                    string lastExec = "";
                    bool needExec = false;
                    string lastExecTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    DateTime oldExecTime = DateTime.Now;

                    //检查表结构是否已更新
                    lastExecTime = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "pubvip_lastExecTime"));
                    // pubvip_lastExecTime records which altDate was last applied. An empty value
                    // is replaced by a fixed early date so every altDate counts as newer; an
                    // unparsable value leaves oldExecTime at DateTime.MinValue, because TryParse
                    // writes the default on failure.
                    if (string.IsNullOrEmpty(lastExecTime))
                    {
                        DateTime.TryParse("2020-01-01 00:00:01", out oldExecTime);

                    }
                    else
                    {
                        DateTime.TryParse(lastExecTime, out oldExecTime);
                    }



                    //如果文件时间大于保存的时间，则必须被执行
                    InitSql.builDate = File.GetLastWriteTime(this.GetType().Assembly.Location).ToString("yyyy-MM-dd HH:mm:ss");
                    // From here lastExecTime holds the assembly's write time, which the table
                    // creation, alter and update steps store as pub_lastExecTime.
                    lastExecTime = InitSql.builDate;
                    // needExec stays false unless NeedReExec is set. It then becomes true when the
                    // system table is missing, when the saved time is empty or unparsable, or when
                    // it is earlier than the build time; a saved time one day before the build
                    // time therefore triggers a rerun, and a saved time equal to it does not.
                    if (InitSql.NeedReExec)   //强制重新运行，检查保存的上次运行时间，如果比代码修改时间小，则按照强制进行重新
                    {
                        // The system parameter table is probed first because reading
                        // pub_lastExecTime from a missing table would fail; a missing table leaves
                        // lastExec empty, which forces a rerun.
                        if (DBHelper.TabExists("t_zt_vip_system"))
                        {
                            lastExec = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "pub_lastExecTime"));
                        }
                        if (lastExec.Length > 0)
                        {
                            // builDate was formatted a few lines above in a parseable layout, so
                            // the conversion to DateTime succeeds.
                            DateTime blldDate = Convert.ToDateTime(InitSql.builDate);
                            if (DateTime.TryParse(lastExec, out DateTime lastDate))
                            {
                                if (lastDate < blldDate)
                                {
                                    needExec = true;
                                }
                            }
                            else
                            {
                                needExec = true;
                            }
                        }
                        else
                        {
                            needExec = true;
                        }

                    }

                    //不存在表的时候创建表
                    if (needExec && !DBHelper.TabExists("t_zt_vip_info"))
                    {
                        // Creation scripts run only while their key table is absent, so an
                        // existing database is never recreated; each successful step stamps
                        // pub_lastExecTime with the build time.
                        DBHelper.ExecuteSql(InitSql.promInitSql);
                        GCommonBll.SetSysParm(GFunc.SysType, "pub_lastExecTime", "表结构升级时间", lastExecTime);
                    }
                    // The PLUS tables are checked on their own, so a database that already has the
                    // member tables still gets the PLUS tables added.
                    if (needExec && !DBHelper.TabExists("t_zt_vip_plusplan"))
                    {
                        DBHelper.ExecuteSql(InitSql.promPlusVipSql);
                        GCommonBll.SetSysParm(GFunc.SysType, "pub_lastExecTime", "表结构升级时间", lastExecTime);
                    }
                    //如果表存在，需要执行字段的修改
                    if (needExec && oldExecTime < InitSql.altDate && InitSql.promAlterSql.Length > 0)
                    {
                        // Alter and update scripts need both needExec and a saved
                        // pubvip_lastExecTime earlier than InitSql.altDate; once that value has
                        // been stamped with altDate they are not run again on later starts.
                        DBHelper.ExecuteSql(InitSql.promAlterSql);
                        GCommonBll.SetSysParm(GFunc.SysType, "pub_lastExecTime", "表结构升级时间", lastExecTime);

                    }
                    //如果需要执行更新语句，则执行
                    if (needExec && oldExecTime < InitSql.altDate && InitSql.promUpdateSql.Length > 0)
                    {
                        // CheckYunUrl is called immediately before the update script is executed,
                        // so its effect on InitSql is in place when promUpdateSql runs.
                        InitSql.CheckYunUrl();
                        DBHelper.ExecuteSql(InitSql.promUpdateSql);
                        GCommonBll.SetSysParm(GFunc.SysType, "pub_lastExecTime", "表结构升级时间", lastExecTime);
                    }
                    if (needExec && oldExecTime < InitSql.altDate && InitSql.PromProcSql.Count > 0)
                    {
                        // Each entry maps an object name to its creation SQL. Names starting with
                        // TR, PR or V_, in any letter case, are first dropped if they exist as a
                        // trigger, procedure or view, so the script can create them anew; any
                        // other name runs its SQL without a drop.
                        foreach (KeyValuePair<string, string> kvp1 in InitSql.PromProcSql)
                        {
                            string objName = kvp1.Key;
                            string objSql = kvp1.Value;
                            string dropSql = string.Empty;

                            // Object names must be at least two characters long, since their first
                            // two characters are compared.
                            if (!string.IsNullOrEmpty(objName) && objName.Substring(0, 2).ToUpper() == "TR")
                            {
                                dropSql = "drop trigger " + objName;
                                if (DBHelper.DbObjectExists(objName, "TR"))
                                {
                                    DBHelper.ExecuteSql(dropSql);
                                }
                            }
                            else if (!string.IsNullOrEmpty(objName) && objName.Substring(0, 2).ToUpper() == "PR")
                            {
                                dropSql = "drop procedure " + objName;
                                if (DBHelper.DbObjectExists(objName, "P"))
                                {
                                    DBHelper.ExecuteSql(dropSql);
                                }
                            }
                            else if (!string.IsNullOrEmpty(objName) && objName.Substring(0, 2).ToUpper() == "V_")
                            {
                                dropSql = "drop view " + objName;
                                if (DBHelper.DbObjectExists(objName, "V"))
                                {
                                    DBHelper.ExecuteSql(dropSql);
                                }
                            }
                            // The creation SQL runs for every entry, whether or not a drop
                            // happened; the order of the dictionary decides the order in which
                            // objects are created.
                            DBHelper.ExecuteSql(objSql);
                        }
                        // After all procedure scripts have run, pubvip_lastExecTime is set to
                        // altDate itself rather than to the build time; this is what keeps the
                        // alter, update and procedure steps from running on the next start.
                        string exetime = InitSql.altDate.ToString("yyyy-MM-dd HH:mm:ss");
                        GCommonBll.SetSysParm(GFunc.SysType, "pubvip_lastExecTime", "表结构升级时间", exetime);

                    }

                    DBHelper.CloseSqlConn();

                }

                return true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                // Errors are logged here and rethrown so that Init's catch reports them as an
                // initialisation failure.
                throw ex;
            }

        }

        /// <summary>
        /// Chooses and initialises the card reader driver held in GVip.CardReadWirter. It returns
        /// true straight away when neither membership cards nor stored-value cards are set to use a
        /// reader, or when the INI names no reader; otherwise the reader model from the INI, the
        /// port string and the chip type from server settings select one driver class with its own
        /// baud rate and key string. Exceptions are logged and rethrown.
        /// </summary>
        private bool InitICard()
        {
            SpContext spCont = SpContext.GetMcContext();

            string midStr = string.Empty;

            try
            {
                // The card type settings are read from server system values and replace whatever
                // Init copied from the caller's JSON.
                spCont.Gparam.VipCardType = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_vip_card_type"));
                spCont.Gparam.VipSavCardType = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_sav_card_type"));

                // A value of "1" in either setting means a reader is in use; any other combination
                // needs no reader and counts as success.
                if (spCont.Gparam.VipCardType != "1" && spCont.Gparam.VipSavCardType != "1") //不使用读卡器的情况
                {
                    return true;
                }

                // The reader model comes from the vip section of the local INI file, with NONE as
                // the default when the key is absent.
                string vipType = GFunc.SIIniFile.GetLocalSysParam("vip", "vip_viptype", "NONE", spCont.Gparam.IniFilePath);
                if (vipType == "NONE" || string.IsNullOrEmpty(vipType)) //没有选择读卡器，可以读取外设
                {
                    return true;
                }

                // The port name is upper-cased so that com3 or usb match the COM and USB prefixes
                // below; the baud rate defaults to 9600 when the INI key is missing.
                string comStr = GFunc.SIIniFile.GetLocalSysParam("vip", "vip_com", "NONE", spCont.Gparam.IniFilePath);
                comStr = comStr.ToUpper();
                int comBaud = SISString.TryInt(GFunc.SIIniFile.GetLocalSysParam("vip", "vip_baud", "9600", spCont.Gparam.IniFilePath));

                // The chip type decides which drivers apply; for most models only the M1 chip type
                // is handled, and another chip type leaves no driver chosen.
                GVip.VipIcCardType = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_sav_ictype"));
                // The M1 key string is read once here and handed to every M1 driver below.
                string m1Str = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "M1"));

                // The driver reference is cleared first, so a model or chip type that matches no
                // branch leaves CardReadWirter null while the method still returns true.
                GVip.CardReadWirter = null;
                // Serial readers: the configured port name is passed to Init, and several drivers
                // first call SerialPortFixer.Execute on that port. Baud rates are fixed per model,
                // so the INI baud value is used only by the first branch.
                if (comStr.StartsWith("COM"))
                {
                    // This model accepts two INI spellings and is the one branch that uses the
                    // baud rate from the INI file.
                    if ((vipType.Equals("明华RF-35LT") || vipType.Equals("明华RF-35LT(明泰MRF35)")) && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new RW_X86_MW_RF35LT_M1();
                        SerialPortFixer.Execute(comStr);
                        GVip.CardReadWirter.Init(comStr, comBaud, midStr);
                    }
                    else if (vipType.Equals("明华澳汉X3-U110LM") && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new X3_U110LM_M1();
                        GVip.CardReadWirter.Init(comStr, 38400, midStr);
                    }
                    else if (vipType.Equals("明华澳汉"))
                    {
                        if (GVip.VipIcCardType.Equals("SLE4442"))
                        {
                            midStr = GFunc.GetSysValue(GFunc.SysType, "SLE4442");
                            if (string.IsNullOrEmpty(midStr))
                            {
                                midStr = "";
                            }
                            GVip.CardReadWirter = new RW_X86_MW_VALNEREN_SLE4442();
                            SerialPortFixer.Execute(comStr);
                            GVip.CardReadWirter.Init(comStr, 9600, midStr);
                        }
                        else if (GVip.VipIcCardType.Equals("SLE4428"))
                        {
                            GVip.CardReadWirter = new RW_X86_MW_VALNEREN_SLE4428();
                            SerialPortFixer.Execute(comStr);
                            GVip.CardReadWirter.Init(comStr, 9600, string.Empty);
                        }
                    }
                    else if (vipType.Equals("明华澳汉(SRD-U100)") && GVip.VipIcCardType.Equals("SLE4442"))
                    {
                        midStr = GFunc.GetSysValue(GFunc.SysType, "SLE4442");
                        GVip.CardReadWirter = new RW_SRD_U100_SLE4442();
                        GVip.CardReadWirter.Init(comStr, 9600, midStr);
                    }
                    else if (vipType.Equals("诚希"))
                    {
                        // This driver is created without an Init call, both here and in the USB
                        // branch.
                        GVip.CardReadWirter = new RW_SURE_32WC();
                    }
                    else if (vipType.Equals("明华澳汉(RF-EYE-U010-WH)") && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;

                        string vip_m1_pass = GFunc.GetSysValue(GFunc.SysType, "vip_m1_pass");

                        if (string.IsNullOrEmpty(vip_m1_pass))
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH();
                        }
                        else if (vip_m1_pass.Trim() == "1")
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH_M1_Pass();
                        }
                        else
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH();
                        }

                        GVip.CardReadWirter.Init(comStr, 9600, midStr);
                    }
                    else if (vipType.Equals("桑达(KB63RFID)"))
                    {
                        GVip.CardReadWirter = new KB63RFID_M1();
                        GVip.CardReadWirter.Init(comStr, 19200, "");
                    }
                    else if (vipType.Equals("德卡D3"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new D3_M1();
                        GVip.CardReadWirter.Init(comStr.ToUpper().Replace("COM", ""), 115200, midStr);
                    }
                    else if (vipType.Equals("龙飞(RF-01)"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new RW_X86_LF_M1();
                        GVip.CardReadWirter.Init(comStr, 115200, midStr);
                    }
                }
                else if (comStr.StartsWith("USB"))
                {
                    if ((vipType.Equals("明华RF-35LT") || vipType.Equals("明华RF-35LT(明泰MRF35)")) && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new RW_X86_MW_RF35LT_M1_USB();
                        GVip.CardReadWirter.Init("COM1", 9600, midStr);
                    }
                    else if (vipType.Equals("明泰(URF-35H-MEM)") && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new URF_35H_MEM_MT_M1();
                        SerialPortFixer.Execute(comStr);
                        GVip.CardReadWirter.Init(comStr, 9600, midStr);
                    }
                    else if (vipType.Equals("明华澳汉X3-U110LM") && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new X3_U110LM_M1();
                        GVip.CardReadWirter.Init(comStr, 38400, midStr);
                    }
                    else if (vipType.Equals("明华澳汉(SRD-U100)") && GVip.VipIcCardType.Equals("SLE4442"))
                    {
                        midStr = GFunc.GetSysValue(GFunc.SysType, "SLE4442");
                        GVip.CardReadWirter = new RW_SRD_U100_SLE4442();
                        GVip.CardReadWirter.Init(comStr, 9600, midStr);
                    }
                    else if (vipType.Equals("诚希"))
                    {
                        GVip.CardReadWirter = new RW_SURE_32WC();
                    }
                    else if (vipType.Equals("明华澳汉(RF-EYE-U010-WH)") && GVip.VipIcCardType.Equals("M1"))
                    {
                        midStr = m1Str;

                        string vip_m1_pass = GFunc.GetSysValue(GFunc.SysType, "vip_m1_pass");

                        if (string.IsNullOrEmpty(vip_m1_pass))
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH();
                        }
                        else if (vip_m1_pass.Trim() == "1")
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH_M1_Pass();
                        }
                        else
                        {
                            GVip.CardReadWirter = new RF_EYE_U010_WH();
                        }

                        GVip.CardReadWirter.Init("COM1", 9600, midStr);
                    }
                    else if (vipType.Equals("桑达(KB63RFID)"))
                    {
                        GVip.CardReadWirter = new KB63RFID_M1();
                        GVip.CardReadWirter.Init("COM1", 19200, "");
                    }
                    else if (vipType.Equals("天宝TBOX") || vipType.Equals("TBOX"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new TBOX();
                        GVip.CardReadWirter.Init("COM1", 9600, midStr);
                    }
                    else if (vipType.Equals("德卡D3"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new D3_M1();
                        // The USB variant of this model is initialised with the fixed string 100
                        // instead of a port name, at 115200 baud.
                        GVip.CardReadWirter.Init("100", 115200, midStr);
                    }
                    else if (vipType.Equals("龙飞(RF-01)"))
                    {
                        midStr = m1Str;
                        GVip.CardReadWirter = new RW_X86_LF_M1();
                        GVip.CardReadWirter.Init("COM1", 115200, midStr);
                    }
                }
                // ICInitBool is set whenever the selection runs to the end, including the case
                // where no driver matched.
                spCont.Gparam.ICInitBool = true;
                return true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Copies server and branch-level settings into the shared parameters: the stored-value
        /// usage range, whether card numbers may be typed for membership and stored-value cards,
        /// the payment shop number and API address, the tab count and the proxy. Empty values fall
        /// back to empty strings, false, or a tab count of 6. Exceptions are logged and rethrown to
        /// Init.
        /// </summary>
        private void InitSys()
        {
            SpContext spCont = SpContext.GetMcContext();
            string strValue = "";
            string retStr;

            try
            {
                #region 获取会员卡使用范围
                // VipSavRange is compared with "1" later in the payment checks, where "1" limits a
                // card to the branch that issued it.
                strValue = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_sav_amttype"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                spCont.Gparam.VipSavRange = strValue;
                #endregion
                #region 获取会员卡是否使用键盘输入
                strValue = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_key_input"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                // Only the string "1" enables keyboard entry; an empty or any other value means
                // false.
                spCont.Gparam.VipNOInput = (strValue == "1" ? true : false);
                #endregion
                #region  获取储值卡卡号是否使用键盘输入
                strValue = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "pos_key_input_sav"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                spCont.Gparam.VipSavNOInput = (strValue == "1" ? true : false);
                #endregion
                #region 获取收钱吧系统设置商户号
                // The shop number comes from branch-local settings, and a branch-specific key
                // overrides it when non-empty; for branch 0001 the override key is spayid_0001.
                strValue = SISString.Str2Str(GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "sisspay_shopno"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                retStr = SISString.Str2Str(GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "spayid_" + spCont.Gparam.BranchNo));
                if (!string.IsNullOrEmpty(retStr))
                {
                    strValue = retStr;
                }
                spCont.Gparam.SPay_shopno = strValue;
                #endregion
                #region 获取收钱吧系统设置api
                strValue = SISString.Str2Str(GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "sisspay_sisspayapi"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                // The payment API address is stored as read, or as an empty string when the
                // setting is empty.
                spCont.Gparam.SPay_sisspayapi = strValue;
                #endregion

                strValue = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "vip_tabcount"));
                if (string.IsNullOrEmpty(strValue))
                {
                    // A missing tab count defaults to 6 before the conversion to an integer.
                    strValue = "6";
                }

                spCont.Gparam.tabCount = SISString.TryInt(strValue);


                //读取服务器代理设置，并设置代理
                strValue = SISString.Str2Str(GFunc.GetSysValue(GFunc.SysType, "use_proxy"));
                // The proxy setting is one string of three fields separated by |, for example
                // 1|host|8080: a first field of "1" turns the proxy on, followed by host and port.
                // Any other field count leaves the proxy fields as they were.
                if (!string.IsNullOrEmpty(strValue))
                {
                    string[] proxyParam = strValue.Trim().Split('|');
                    if (proxyParam.Length == 3)
                    {
                        spCont.Gparam.UseProxy = proxyParam[0] == "1";
                        spCont.Gparam.ProxyIP = proxyParam[1];
                        spCont.Gparam.ProxyPort = proxyParam[2];
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lets the host subscribe to JSON notifications raised by the stored-value recharge form.
        /// Both accessors use a compare-and-swap loop: they build a combined or reduced delegate
        /// from the current one and retry if another thread replaced the field meanwhile, so
        /// concurrent subscriptions and removals are not lost.
        /// </summary>
        public event EventActionHandler EventActionDown
        {
            add
            {
                EventActionHandler handler2;
                EventActionHandler current = this.actionDownHandler;
                do
                {
                    handler2 = current;
                    EventActionHandler handler3 = (EventActionHandler)Delegate.Combine(handler2, value);
                    // CompareExchange stores handler3 only if the field still holds handler2 and
                    // returns what it found; any other result means another thread changed the
                    // field, and the loop retries with that newer value.
                    current = Interlocked.CompareExchange(ref this.actionDownHandler, handler3, handler2);
                }
                while (current != handler2);
            }
            remove
            {
                EventActionHandler handler2;
                EventActionHandler current = this.actionDownHandler;
                do
                {
                    handler2 = current;
                    // Delegate.Remove returns null when the last subscriber goes, which leaves the
                    // field null and makes FVipSav_EventActionDown skip the call.
                    EventActionHandler handler3 = (EventActionHandler)Delegate.Remove(handler2, value);
                    current = Interlocked.CompareExchange(ref this.actionDownHandler, handler3, handler2);
                }
                while (current != handler2);
            }
        }

        /// <summary>
        /// Shared gate for the form-based entry points: it parses the JSON into parm with a
        /// normalised grantString, then requires that Init has run and that the server is
        /// connected. On success it sets ErrorCode "1" and returns true; otherwise result holds "0"
        /// with a message and it returns false, which also covers JSON that cannot be parsed.
        /// </summary>
        private bool frmOpen(string json, ref ResultClass result, ref PromSetClass parm, ref SpContext spCont)
        {
            try
            {
                parm = JsonConvert.DeserializeObject<PromSetClass>(json);
                parm.grantString = SISString.Str2Str(parm.grantString);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "1";
                    result.ErrorMessage = "";
                    return true;
                }

            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return false;
        }

        //不检测状态
        private bool frmPOSOpen(string json, ref ResultClass result, ref PromSetClass parm, ref SpContext spCont)
        {
            // Same as frmOpen except that no server connection is required, so the forms behind it
            // also open offline; only a missing Init is rejected.
            try
            {
                parm = JsonConvert.DeserializeObject<PromSetClass>(json);
                parm.grantString = SISString.Str2Str(parm.grantString);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else
                {
                    result.ErrorCode = "1";
                    result.ErrorMessage = "";
                    return true;
                }

            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return false;
        }

        /// <summary>
        /// 储值卡充值
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string VipSavingAdd(string json)
        {
            // Opens the stored-value recharge form once frmOpen passes. The same JSON is parsed a
            // second time into PromVipSavingClass for the form's data, and events the form raises
            // are forwarded to the host's EventActionDown subscribers.
            PromSetClass parm = new PromSetClass();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            if (frmOpen(json, ref result, ref parm, ref spCont))
            {
                if (fVipSav == null || fVipSav.IsDisposed)
                {
                    PromVipSavingClass dtClass = JsonConvert.DeserializeObject<PromVipSavingClass>(json);
                    fVipSav = new FrmVipSavingAdd(parm.grantString, dtClass);
                    // The handler is attached before ShowDialog because the form can raise the
                    // event while it is open; ShowDialog blocks until the dialog closes.
                    fVipSav.EventActionDown += new FrmVipSavingAdd.EventActionHandler(FVipSav_EventActionDown);
                    fVipSav.Text = spCont.Gparam.ProductName;
                    fVipSav.ShowDialog();
                }
                else
                {
                    fVipSav.Activate();
                }
                // The form is disposed after every call; the result keeps the "1" set by frmOpen
                // whatever the user did in the dialog.
                fVipSav.Dispose();
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Forwards the form's JSON to this object's subscribers; with none registered the
        /// notification is dropped.
        /// </summary>
        private void FVipSav_EventActionDown(string dataJson)
        {
            if (actionDownHandler != null)
            {
                actionDownHandler(dataJson);
            }
        }

        /// <summary>
        /// POS参数设置
        /// </summary>
        /// <returns></returns>
        public string POSVIPSetting()
        {
            // Shows the POS settings form; only Init is required, not a server connection. Closing
            // the dialog with anything but OK returns "0" with a cancel message, and OK returns
            // "1".
            ResultClass result = new ResultClass();

            SpContext spCont = SpContext.GetMcContext();

            if (spCont.Gparam == null)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = "请先调用类库函数Init初始化！";
            }
            else
            {
                if (fmPOSVipSetting == null || fmPOSVipSetting.IsDisposed)
                {
                    fmPOSVipSetting = new FrmPOSVipSetting();
                    fmPOSVipSetting.Text = spCont.Gparam.ProductName;
                    if (fmPOSVipSetting.ShowDialog() != DialogResult.OK)
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "取消设置！";
                        // The form is disposed on the cancel path as well, before the early
                        // return.
                        fmPOSVipSetting.Dispose();
                        return JsonConvert.SerializeObject(result);
                    }
                }
                else
                {
                    fmPOSVipSetting.Activate();
                }
                fmPOSVipSetting.Dispose();

                result.ErrorCode = "1";
                result.ErrorMessage = "";
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 会员卡读写台
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string POSVipCard(string json, string YesOrNoQuery)
        {
            // Opens the card read/write form with the grant string and the YesOrNoQuery flag
            // passed straight to the form. The result is what frmOpen decided; the dialog's
            // outcome is not reported.
            PromSetClass parm = new PromSetClass();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            if (frmOpen(json, ref result, ref parm, ref spCont))
            {
                if (fmVipCard == null || fmVipCard.IsDisposed)
                {
                    fmVipCard = new FrmVipCard(parm.grantString, YesOrNoQuery);
                    fmVipCard.Text = spCont.Gparam.ProductName;
                    fmVipCard.ShowDialog();
                }
                else
                {
                    fmVipCard.Activate();
                }

                fmVipCard.Dispose();
            }

            return JsonConvert.SerializeObject(result);
        }

        public string PromDownVipInfo(string json)
        {
            // Downloads membership data from the server into the local SQLite store. grantString
            // is read as a row of 0/1 flags, one per data set: position 0 member types, 1 member
            // profiles, 2 the points rule system table, 3 the points rule settings, 4 points
            // totals.
            PromSetClass parm = JsonConvert.DeserializeObject<PromSetClass>(json);
            parm.grantString = SISString.Str2Str(parm.grantString);
            ResultClass result = new ResultClass();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    // A flag string shorter than five characters is padded with zeros, for example
                    // 11 becomes 11000, so missing positions mean no download; longer strings keep
                    // their length and only the first five positions are read.
                    if (parm.grantString.Length < 5)
                    {
                        parm.grantString = (parm.grantString + "00000").Substring(0, 5);
                    }

                    LogWriter.WriteLog("会员信息下载(PromDownVipInfo)开始", false);
                    SqliteDal szDal = new SqliteDal(spCont.sqliteHelp);
                    // One server connection is opened for all downloads and closed after the PLUS
                    // steps; each SqliteDal download reads from the server and writes into the
                    // SQLite store held in the context.
                    DBHelper.SetSqlConn();

                    // Cloud mode downloads only the rule tables (flags 2 and 3). Types, profiles,
                    // points balances and deletions come from the server path only. PLUS data is
                    // downloaded in both modes.
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        if (parm.grantString.Substring(2, 1) == "1")
                        {
                            LogWriter.WriteLog("会员积分规则系统表下载开始", false);
                            szDal.DownLoadVipSys(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员积分规则系统表下载结束", false);
                        }

                        if (parm.grantString.Substring(3, 1) == "1")
                        {
                            LogWriter.WriteLog("会员积分规则set下载开始", false);
                            szDal.DownLoadVipjfSet(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员积分规则set下载结束", false);
                        }
                    }
                    else
                    {

                        LogWriter.WriteLog("删除数据下载开始", false);
                        // Deleted-record data is fetched first and unconditionally, before the
                        // flag-controlled sets.
                        szDal.DownLoadVipDel();
                        LogWriter.WriteLog("删除数据下载结束", false);

                        if (parm.grantString.Substring(0, 1) == "1")
                        {
                            LogWriter.WriteLog("会员类别信息下载开始", false);
                            szDal.DownLoadVipType(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员类别信息下载结束", false);
                        }

                        if (parm.grantString.Substring(1, 1) == "1")
                        {
                            LogWriter.WriteLog("会员档案下载开始", false);
                            szDal.DownLoadVipInfo(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员档案下载结束", false);
                        }

                        if (parm.grantString.Substring(2, 1) == "1")
                        {
                            LogWriter.WriteLog("会员积分规则系统表下载开始", false);
                            szDal.DownLoadVipSys(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员积分规则系统表下载结束", false);
                        }

                        if (parm.grantString.Substring(3, 1) == "1")
                        {
                            LogWriter.WriteLog("会员积分规则set下载开始", false);
                            szDal.DownLoadVipjfSet(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员积分规则set下载结束", false);
                        }

                        if (parm.grantString.Substring(4, 1) == "1")
                        {
                            LogWriter.WriteLog("会员积分汇总下载开始", false);
                            szDal.DownLoadVipAccSum(spCont.Gparam.BranchNo);
                            LogWriter.WriteLog("会员积分汇总下载结束", false);
                        }


                    }

                    // The six PLUS downloads run in a fixed order and ignore grantString entirely.
                    LogWriter.WriteLog("PLUS会员信息下载开始", false);
                    szDal.DownLoadPlusVipInfo();
                    LogWriter.WriteLog("PLUS会员信息下载结束", false);

                    LogWriter.WriteLog("PLUS会员方案下载开始", false);
                    szDal.DownLoadPlusVipPlan();
                    LogWriter.WriteLog("PLUS会员方案下载结束", false);

                    LogWriter.WriteLog("PLUS会员返利下载开始", false);
                    szDal.DownLoadPlusVipRebateitem();
                    LogWriter.WriteLog("PLUS会员返利下载结束", false);

                    LogWriter.WriteLog("PLUS会员优惠商品下载开始", false);
                    szDal.DownLoadVipDisItem(spCont.Gparam.BranchNo);
                    LogWriter.WriteLog("PLUS会员优惠商品下载结束", false);

                    LogWriter.WriteLog("PLUS会员消费汇总下载开始", false);
                    szDal.DownLoadPlusVipSaleSum();
                    LogWriter.WriteLog("PLUS会员消费汇总下载结束", false);

                    LogWriter.WriteLog("PLUS会员购买下载开始", false);
                    szDal.DownLoadPlusVipPlusFlow();
                    LogWriter.WriteLog("PLUS会员购买下载结束", false);


                    // Success is reported only after every step has run; an exception in any
                    // download ends in the catch with "0", and the remaining steps are not run.
                    DBHelper.CloseSqlConn();
                    LogWriter.WriteLog("会员信息下载结束", false);
                    result.ErrorCode = "1";
                    result.ErrorMessage = "";
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }


            return JsonConvert.SerializeObject(result);
        }

        public string PromUpVipInfo(string json)
        {
            // Uploads locally recorded points, PLUS rebates and PLUS sales totals to the server.
            // grantString position 0 controls only the points detail upload; the rebate and sales
            // total uploads always run.
            PromSetClass parm = JsonConvert.DeserializeObject<PromSetClass>(json);
            parm.grantString = SISString.Str2Str(parm.grantString);
            ResultClass result = new ResultClass();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    // Cloud mode reports success at once without uploading anything.
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        result.ErrorCode = "1";
                        result.ErrorMessage = "";
                        return JsonConvert.SerializeObject(result);
                    }
                    // Short flag strings are padded with zeros to two characters, for example 1
                    // becomes 10; only position 0 is read afterwards.
                    if (parm.grantString.Length < 2)
                    {
                        parm.grantString = (parm.grantString + "00").Substring(0, 2);
                    }

                    // These log calls pass true as their second argument, unlike the download
                    // method, which passes false for its progress lines.
                    LogWriter.WriteLog("会员积分上传(PromUpVipInfo)开始", true);
                    SqliteDal szDal = new SqliteDal(spCont.sqliteHelp);
                    DBHelper.SetSqlConn();

                    if (parm.grantString.Substring(0, 1) == "1")
                    {
                        LogWriter.WriteLog("会员积分明细上传开始", true);
                        szDal.UpLoadVipjf();
                        LogWriter.WriteLog("会员积分明细上传结束", true);
                    }
                    LogWriter.WriteLog("会员返利明细上传开始", true);
                    szDal.UpLoadPlusVipRebate();
                    LogWriter.WriteLog("会员返利明细上传结束", true);

                    LogWriter.WriteLog("会员消费汇总上传开始", true);
                    szDal.UpLoadPlusVipSaleSum();
                    LogWriter.WriteLog("会员消费汇总上传结束", true);

                    DBHelper.CloseSqlConn();
                    result.ErrorCode = "1";
                    result.ErrorMessage = "";
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// 获取折扣
        /// </summary>
        /// <param name="vipNo">会员号</param>
        /// <returns>json（POSVipDisPrice：整单折扣，商品折扣类别和折扣比例几个参数）</returns>
        public string PromPOSVipPrice(string vipNo)
        {
            // Returns a member's discount settings as a POSVipDisPrice object serialized into
            // ErrorMessage with ErrorCode "1". An unknown card in any source gives "0" with a
            // not-found message.
            ResultClass result = new ResultClass();
            try
            {
                SpContext spCont = SpContext.GetMcContext();

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (string.IsNullOrEmpty(vipNo))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须要输入会员卡号！";
                }
                else
                {
                    POSVipDisPrice dis = new POSVipDisPrice();
                    // Cloud mode is checked before the connection flag, so with Yun_YesOrNo "1"
                    // the cloud service is used even when IsConnectServer is false.
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        // VipInfoCheck takes the card number by reference, so the cloud service
                        // may replace it with a resolved number before the discount lookup uses
                        // it.
                        if (!yun.VipInfoCheck(ref vipNo))
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "请输入正确的会员卡号，卡号不存在！";
                        }
                        else
                        {
                            dis = yun.GetVipDiscount(vipNo);
                            result.ErrorCode = "1";
                            result.ErrorMessage = JsonConvert.SerializeObject(dis);
                        }
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GPOSVipPayBll bll = new GPOSVipPayBll();
                        if (!bll.VipCheckData(vipNo))
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "请输入正确的会员卡号，卡号不存在！";
                        }
                        else
                        {
                            dis = bll.GetPOSVipPrice(vipNo);
                            result.ErrorCode = "1";
                            result.ErrorMessage = JsonConvert.SerializeObject(dis);
                        }
                    }
                    else
                    {
                        // Offline, both the card check and the discount come from the SQLite
                        // helper stored in the context.
                        GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                        if (!ldb.VipCheckData(vipNo))
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "请输入正确的会员卡号，卡号不存在！";
                        }
                        else
                        {
                            dis = ldb.GetPOSVipPrice(vipNo);
                            result.ErrorCode = "1";
                            result.ErrorMessage = JsonConvert.SerializeObject(dis);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取会员基本信息
        /// </summary>
        /// <param name="value">会员号或手机号</param>
        /// <returns>json(t_zt_vip_info几个基本参数)</returns>
        public string PromPOSGetVipInfo(string value)
        {
            // Looks up a member by card number or mobile number and returns the record serialized
            // into ErrorMessage. In cloud mode the card lookup runs first and the mobile lookup
            // only when it returns null; the server and local paths do the combined lookup in one
            // call.
            ResultClass result = new ResultClass();
            try
            {
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (string.IsNullOrWhiteSpace(value))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须要输入会员卡号！";
                }
                else
                {
                    t_zt_vip_info vipInfo = new t_zt_vip_info();
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        vipInfo = yun.GetVipInfoMod(value);
                        if (vipInfo == null) { vipInfo = yun.GetVipInfoModByMobile(value); }
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();
                        vipInfo = bll.GetVipInfoModByVipNoMobile(value);
                    }
                    else
                    {
                        GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                        vipInfo = ldb.GetVipInfoMod(value);
                    }


                    // A null record or one without a card number counts as not found and returns
                    // "101" rather than "0".
                    if (vipInfo == null || (vipInfo != null && string.IsNullOrEmpty(vipInfo.vip_no)))
                    {
                        result.ErrorCode = "101";
                        result.ErrorMessage = "请输入正确的会员卡号，卡号不存在！";
                        return JsonConvert.SerializeObject(result);
                    }
                    else
                    {
                        // PLUS status is read from the server when connected and from SQLite
                        // otherwise, also in cloud mode, because these calls depend only on
                        // IsConnectServer. For a PLUS member the limit_consume column is converted
                        // to a decimal and stored in plusLimit_consume.
                        GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                        GPlusVipBll bll = new GPlusVipBll();
                        vipInfo.plusFlag = spCont.Gparam.IsConnectServer ? bll.GetPlusVipCheckData(vipInfo.vip_no) : ldb.GetPlusVipCheckData(vipInfo.vip_no);
                        if (vipInfo.plusFlag)
                        {
                            if (spCont.Gparam.IsConnectServer)
                            {
                                vipInfo.plusLimit_consume = SISString.TryDec(bll.GetPlusVipColumnsData(vipInfo.vip_no, "limit_consume"));
                            }
                            else
                            {
                                vipInfo.plusLimit_consume = SISString.TryDec(ldb.GetPlusVipColumnsData(vipInfo.vip_no, "limit_consume"));
                            }
                        }
                    }



                    result.ErrorCode = "1";
                    result.ErrorMessage = JsonConvert.SerializeObject(vipInfo);
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }

        public decimal PromPOSGetVipDayDis(string vipNo)
        {
            // Returns the member-day discount of the card's type, or 0 when Init has not run, the
            // card number is empty, or any lookup or parse fails. The card's type number is read
            // first and then that type's vipdate_discount column; cloud mode has no separate path
            // here.
            decimal decRetDiscount = 0;

            try
            {
                SpContext spCont = SpContext.GetMcContext();

                if (spCont.Gparam == null)
                    return decRetDiscount;
                if (string.IsNullOrEmpty(vipNo))
                    return decRetDiscount;
                if (spCont.Gparam.IsConnectServer)
                {
                    GVipInfoBll bll = new GVipInfoBll();
                    string typeNo = bll.GetVipState(vipNo, "type_no");

                    GVipTypeBll typeBll = new GVipTypeBll();
                    // decimal.Parse throws on an empty or non-numeric column value, which the
                    // catch turns into a 0 discount after logging.
                    decRetDiscount = decimal.Parse(typeBll.GetVipTypeColumnData("vipdate_discount", typeNo));
                }
                else
                {
                    GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                    string typeNo = ldb.GetVipInfoColumnData("type_no", vipNo);
                    decRetDiscount = decimal.Parse(ldb.GetVipTypeColumnData("vipdate_discount", typeNo));
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }

            return decRetDiscount;
        }

        /// <summary>
        /// 通过人脸识别码获取会员信息
        /// </summary>
        /// <param name="strFaceid"></param>
        /// <returns></returns>
        public string PromPOSGetVipInfoByFaceid(string strFaceid)
        {
            // Finds a member by face recognition code and returns the record in data with
            // ErrorCode "1" and a found message.
            ResultResponse<t_zt_vip_info> result = new ResultResponse<t_zt_vip_info>();
            try
            {
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (string.IsNullOrEmpty(strFaceid))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须要输入人脸识别码！";
                }
                else
                {
                    t_zt_vip_info vipInfo = null;
                    // Offline neither branch runs, so vipInfo stays null and the result is "101".
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        vipInfo = yun.GetVipInfoByFaceid(strFaceid);
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();

                        vipInfo = bll.GetVipInfoModByFaceid(strFaceid);
                    }

                    if (vipInfo == null || (vipInfo != null && string.IsNullOrEmpty(vipInfo.vip_no)))
                    {
                        result.ErrorCode = "101";//101没有找到数据；一般属于正常返回不作库存处理；除101外错误信息都返回库存；
                        result.ErrorMessage = "请输入正确的人脸识别码！";
                        return JsonConvert.SerializeObject(result);
                    }

                    result.ErrorCode = "1";
                    result.data = vipInfo;
                    result.ErrorMessage = "查询到数据";
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 会员绑定人脸识别码:可用于已有会员绑定人脸信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSVipBindingFaceid(string json)
        {
            // Binds a face recognition code to an existing member. The request is logged and
            // parsed, and a missing operator id defaults to 1001 before validation runs.
            BindingFaceidRequest parm = new BindingFaceidRequest();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                LogWriter.WriteLog("PromPOSVipBindingFaceid:" + json, true);
                // The raw request is logged before parsing, so even a request that fails to parse
                // appears in the log.
                parm = JsonConvert.DeserializeObject<BindingFaceidRequest>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    // ErrorCode starts at "0", so every early return in this branch reports
                    // failure unless a later step sets "1".
                    result.ErrorCode = "0";

                    if (string.IsNullOrWhiteSpace(parm.operId))
                    {
                        parm.operId = "1001";

                    }
                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        // Validation errors are returned as a JSON list serialized into
                        // ErrorMessage.
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        var yunresult = yun.UpdateVipBindingFaceid(new t_zt_vip_info()
                        {
                            vip_no = parm.vipNo,
                            oper_id = parm.operId,
                            face_id = parm.faceId
                        }, parm.faceType);
                        // The cloud service signals success with returnCode 1000; any other code
                        // maps to "0", and its message is passed on.
                        result.ErrorCode = yunresult.returnCode == 1000 ? "1" : "0";
                        result.ErrorMessage = yunresult.message;
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();

                        // On the server the card must exist ("101" otherwise), and the face id
                        // must not already belong to a different member; only then is the binding
                        // written.
                        bool blnCheck = bll.GetVipNoCheck(parm.vipNo);
                        if (!blnCheck)
                        {
                            result.ErrorCode = "101";
                            result.ErrorMessage = "会员卡号不存在";
                        }
                        else if (bll.GetVipInfoModByExistsFaceid(parm.faceType, parm.faceId, parm.vipNo))
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "人脸数据已绑定过其他会员，更新失败!";
                        }
                        else
                        {
                            var isok = bll.UpdateVipBindingFaceid(parm.faceType, parm.faceId, parm.vipNo);
                            result.ErrorCode = isok ? "1" : "0";
                            result.ErrorMessage = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// 注册会员:创建会员+人脸绑定信息/创建会员后人脸绑定信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSRegisterVipInfo(string json)
        {
            // Registers a new member from a phone number or a face id and returns the stored
            // record. It validates the request, builds a record with fixed defaults and a
            // generated card number, lets CheckBindingRegister set the member type and detect
            // duplicates, saves through the cloud or the server, and reads the record back on
            // success.
            BindingRegisterRequest parm = new BindingRegisterRequest();
            ResultResponse<t_zt_vip_info> result = new ResultResponse<t_zt_vip_info>();
            SpContext spCont = SpContext.GetMcContext();
            string strVipNo = "";
            try
            {
                LogWriter.WriteLog("PromPOSRegisterVipInfo:" + json, true);

                parm = JsonConvert.DeserializeObject<BindingRegisterRequest>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();
                    // For face registration the camera type must be ali or wx; any other value
                    // adds a faceType validation error.
                    if (parm.registType == RegistType.FaceReco)
                    {
                        string[] types = new string[] { "ali", "wx" };
                        if (!types.Contains(parm.faceType))
                        {
                            validResult.IsValidateSuccess = false;
                            validResult.ValidateMessage.Add(new FieidEntity()
                            {
                                FieidType = "faceType",
                                ErrorMessage = "摄像头类型不符合要求"
                            });
                        }

                    }
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }
                    // isyun is passed to CheckBindingRegister, which refuses registration in cloud
                    // mode.
                    bool isyun = spCont.Gparam.Yun_YesOrNo == "1";

                    // The server clock, not the local one, supplies the timestamps and the basis
                    // of the card number.
                    DateTime defaultValue = GCommonBll.GetServerDateTime();

                    //生成会员编码
                    strVipNo = CreateVipNo(parm.branchNo, defaultValue);

                    t_zt_vip_info vipInfo = new t_zt_vip_info();

                    // The key value goes into the face id column that matches the camera type; for
                    // phone registration it becomes the mobile number further down.
                    if (parm.registType == RegistType.FaceReco)
                    {
                        if (parm.faceType == "ali")
                        {
                            vipInfo.ali_face_id = parm.keyValue;
                        }
                        if (parm.faceType == "wx")
                        {
                            vipInfo.face_id = parm.keyValue;
                        }
                    }

                    // The generated number also serves as card flow number and display name until
                    // the member's details are changed.
                    vipInfo.vip_no = strVipNo;
                    vipInfo.oper_id = parm.operId;
                    vipInfo.memo = "自助接口创建注册会员";
                    vipInfo.card_flowno = strVipNo;
                    vipInfo.vip_name = strVipNo;
                    vipInfo.status = "0";
                    vipInfo.vip_sex = "男";
                    vipInfo.oper_id = parm.operId;
                    vipInfo.oper_date = defaultValue;
                    vipInfo.birthday = defaultValue;
                    vipInfo.member_date = defaultValue;
                    vipInfo.branch_no = parm.branchNo;
                    vipInfo.vip_tax = 0;
                    vipInfo.father_card = "";
                    vipInfo.recommend_card = "";
                    // New members get a limit of 999999 uses and a validity of two years from the
                    // server time, so a registration on the first of a month ends on the same day
                    // two years later.
                    vipInfo.limit_qty = 999999;
                    vipInfo.start_date = defaultValue;
                    vipInfo.end_date = defaultValue.AddYears(2);
                    vipInfo.bth_flag = "0";
                    vipInfo.mobile = parm.registType == RegistType.Phone ? parm.keyValue : "";
                    vipInfo.social_id = "";
                    vipInfo.marriage = "0";
                    vipInfo.wx_id = "";
                    vipInfo.nation = "";
                    vipInfo.vip_tel = "";
                    vipInfo.vip_email = "";
                    vipInfo.blood_type = "";
                    vipInfo.vip_zip = "";
                    vipInfo.homeplace = "";
                    vipInfo.vip_add = "";
                    vipInfo.company = "";
                    vipInfo.reg_place = "";
                    vipInfo.live_place = "";
                    vipInfo.duty = "";
                    vipInfo.salary_level = "";
                    vipInfo.degree = "";
                    vipInfo.send_flag = "1";

                    // CheckBindingRegister sets returnCode 1 only when it produced no message. On
                    // 0, a found duplicate is returned in data with ErrorCode "1" and the
                    // duplicate message; a missing member type or cloud mode leaves data null and
                    // gives "0".
                    var checkresult = CheckBindingRegister(isyun, vipInfo, parm);

                    if (checkresult.returnCode == 0)
                    {
                        result.ErrorCode = checkresult.data != null ? "1" : "0";
                        result.ErrorMessage = checkresult.message;
                        result.data = checkresult.data;
                        return JsonConvert.SerializeObject(result);
                    }

                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        var yunresult = yun.CreateVipBrushPayAddMember(vipInfo, parm.faceType);
                        result.ErrorCode = yunresult.returnCode == 1000 ? "1" : "0";
                        result.ErrorMessage = yunresult.message;
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();

                        // SaveVipInfo2 writes the prepared record; its boolean picks between the
                        // success and failure messages.
                        var isok = bll.SaveVipInfo2(vipInfo);
                        result.ErrorCode = isok ? "1" : "0";
                        result.ErrorMessage = isok ? "会员注册成功" : "会员注册失败";
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            // The read-back runs only when the save set "1"; it looks the new member up by the
            // generated card number and puts whatever it finds, possibly null, into data.
            if (result.ErrorCode == "1")
            {
                t_zt_vip_info vipInfo = null;
                if (spCont.Gparam.Yun_YesOrNo == "1")
                {
                    YunVipBll yun = new YunVipBll();
                    vipInfo = yun.GetVipInfoMod(strVipNo);
                }
                else if (spCont.Gparam.IsConnectServer)
                {
                    GVipInfoBll bll = new GVipInfoBll();
                    vipInfo = bll.GetVipInfoMod(strVipNo, true);
                }
                result.data = vipInfo;
            }


            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Prepares and checks a registration. The first row of the member type table, from the
        /// cloud or the server, gives the new member's type_no, and an empty table sets an error
        /// message. On the server it then looks for an existing member with the same face id or the
        /// same encrypted mobile and returns that member in data; cloud mode always ends with an
        /// error message.
        /// </summary>
        private ReVipItfcResult<t_zt_vip_info> CheckBindingRegister(bool blnYun, t_zt_vip_info vipInfo, BindingRegisterRequest parm)
        {
            ReVipItfcResult<t_zt_vip_info> result = new ReVipItfcResult<t_zt_vip_info>();
            t_zt_vip_info vipInfoExist = null;

            System.Data.DataTable dtVipTpye =null;
            YunVipBll yunBll = new YunVipBll();
            GVipTypeBll vipTypeBll = new GVipTypeBll();
            if (blnYun)
            {
                dtVipTpye = yunBll.GetYunVipType();
            }
            else
            {
                dtVipTpye = vipTypeBll.GetVipType();
            }
            
            if (dtVipTpye != null && dtVipTpye.Rows.Count > 0)
            {
                // Only the first row is used, so the type a new member gets depends on the order
                // in which the type table is returned.
                string type_no = dtVipTpye.Rows[0]["type_no"].ToString();
                vipInfo.type_no = type_no;
            }
            else 
            {
                result.message = "会员类别编码类型系统中不存在";
            }





            if (string.IsNullOrWhiteSpace(result.message))
            {
                if (!blnYun)
                {
                    GVipInfoBll bll = new GVipInfoBll();


                    if (parm.registType == RegistType.FaceReco)
                    {
                        vipInfoExist = bll.GetVipInfoModByFaceid(parm.faceType, parm.keyValue);
                        if (vipInfoExist != null)
                        {
                            result.message = "已存在相同手机号码";
                            result.data = vipInfoExist;
                        }
                    }
                    if (parm.registType == RegistType.Phone)
                    {
                        // Mobile numbers are stored encrypted, so the number is encrypted first
                        // and the lookup compares encrypted values.
                        var encrypt = GFunc.StrEncryptPhone(vipInfo.mobile);
                        vipInfoExist = bll.GetVipInfoModByVipMobile(encrypt);
                        if (vipInfoExist != null)
                        {
                            result.message = "已存在相同手机号码";
                            result.data = vipInfoExist;
                        }
                    }
                }
                else 
                {
                    result.returnCode = 0;
                    result.message = "该接口不支持云会员";
                }

            }
            // A blank message at this point means every check passed.
            if (string.IsNullOrWhiteSpace(result.message))
            {
                result.returnCode = 1;
            }


            return result;

        }

        public string PromPOSVipRechargeInfo(string json)
        {
            // Tops up a member's stored value from a self-service request. After the Init,
            // connection and validation checks and a branch check, it builds a recharge flow in
            // which the paid amount equals the credited amount with no bonus, and saves it through
            // the cloud or, on the server, together with a payment flow record.
            RechargeVipRequest parm = new RechargeVipRequest();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                LogWriter.WriteLog("PromPOSVipRechargeInfo:" + json, true);
                parm = JsonConvert.DeserializeObject<RechargeVipRequest>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";

                    if (string.IsNullOrWhiteSpace(parm.operId))
                    {
                        parm.operId = "1001";

                    }

                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }

                    // CheckBranchNo needs an exact type_no match in the branch list; an empty
                    // branch list also fails.
                    if (!CheckBranchNo(parm.branchNo))
                    {
                        result.ErrorMessage = "门店编码系统中不存在";
                        return JsonConvert.SerializeObject(result);
                    }


                    DateTime defaultValue = GCommonBll.GetServerDateTime();


                    t_zt_vip_recharge_flow vipRechargeFlow = new t_zt_vip_recharge_flow();
                    vipRechargeFlow.vip_no = parm.vipNo;
                    vipRechargeFlow.branch_no = parm.branchNo;
                    vipRechargeFlow.oper_type = "1";
                    vipRechargeFlow.pay_way = parm.payWay;
                    // A coin rate of 1.00 and zero bonus amount and points make the credited
                    // amount equal to what was paid.
                    vipRechargeFlow.coin_rate = 1.00m;
                    vipRechargeFlow.add_amt = parm.addAmt;
                    vipRechargeFlow.pay_amt = parm.addAmt;
                    vipRechargeFlow.giv_amt = 0;
                    vipRechargeFlow.giv_acc = 0;
                    vipRechargeFlow.limit_type = "0";
                    vipRechargeFlow.oper_id = parm.operId;
                    vipRechargeFlow.oper_date = defaultValue;
                    vipRechargeFlow.memo = "自助接口充值";
                    // The flow number joins branch number, card number and a timestamp, for
                    // example branch 0001, card 8001 and timestamp T give 00018001T; the payment
                    // record reuses it.
                    vipRechargeFlow.flow_no = parm.branchNo + parm.vipNo + YunMember.GetTimeStamp();

                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        var yunresult = yun.SaveVipSavingAdd2(vipRechargeFlow);
                        result.ErrorCode = yunresult.returnCode == 1000 ? "1" : "0";
                        result.ErrorMessage = yunresult.message;
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();
                        GVipSundryBll vipSav = new GVipSundryBll();

                        // The server path checks that the card exists before writing, returning
                        // "101" otherwise; the cloud path above leaves that to the service.
                        bool blnCheck = bll.GetVipNoCheck(parm.vipNo);
                        if (!blnCheck)
                        {
                            result.ErrorCode = "101";
                            result.ErrorMessage = "会员卡号不存在";
                        }
                        else
                        {
                            // The payment record gets a fresh GUID as pos_no, the recharge flow
                            // number as both flow_no and flowno_rand, and a check value computed
                            // from the flow number, the time as yyyyMMddHHmmss and the pay amount.
                            t_rm_payflow posSalPay = new t_rm_payflow();
                            posSalPay = new t_rm_payflow();
                            posSalPay.pos_no = GenerateGUID.Do();
                            posSalPay.flow_no = vipRechargeFlow.flow_no;
                            posSalPay.sale_amount = vipRechargeFlow.add_amt;
                            posSalPay.pay_amount = vipRechargeFlow.pay_amt;
                            posSalPay.storeNo = parm.stockNo;
                            posSalPay.pay_way = vipRechargeFlow.pay_way;
                            posSalPay.oper_id = vipRechargeFlow.oper_id;
                            posSalPay.memo = "自助中台充值:" + vipRechargeFlow.vip_no;
                            posSalPay.shift_no = "";
                            posSalPay.flowno_rand = vipRechargeFlow.flow_no;
                            posSalPay.oper_date = vipRechargeFlow.oper_date.Value;
                            posSalPay.checkdata = GFunc.StrDataDeccrypt(posSalPay.flow_no, posSalPay.oper_date.ToString("yyyyMMddHHmmss"), SISString.TryDec(posSalPay.pay_amount));
                            // SaveVipSavingAddEx receives the recharge and payment records
                            // together, and its boolean decides the result message.
                            var isok = vipSav.SaveVipSavingAddEx(vipRechargeFlow, posSalPay);
                            result.ErrorCode = isok ? "1" : "0";
                            result.ErrorMessage = isok ? "会员充值成功" : "会员充值失败";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }


        public string CreateVipNo(string branchNo, DateTime? dateTime = null)
        {
            if (dateTime == null || !dateTime.HasValue)
            {
                dateTime = GCommonBll.GetServerDateTime();
            }
            var timestamp10 = YunMember.GetTimeStamp10(dateTime);
            Random random = new Random(Guid.NewGuid().GetHashCode());
            int randow = random.Next(1, 100);
            string message = string.Format("{0}{1}", branchNo
                , timestamp10) + randow.ToString("00");
            return message;
        }

        private bool CheckBranchNo(string branchNo)
        {
            var dt = GCommonBll.GetItemClsOrBrand("%", "branchall");
            if (dt != null && dt.Rows.Count > 0)
            {
                var drs = dt.Select(string.Format("type_no='{0}'", branchNo));
                if (drs.Count() == 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 储值充值支付
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSVIPRechargePay(string json)
        {
            // Pays from or refunds to a member's stored value for a self-service sale. After
            // validation, CheckRechargePay confirms the card and its limits, and the cloud or
            // server path makes a payment or a refund depending on parm.states.
            POSVipSalePay parm = JsonConvert.DeserializeObject<POSVipSalePay>(json);
            ResultClass result = new ResultClass();

            try
            {
                LogWriter.WriteLog("PromPOSVIPRechargePay:" + json, true);

                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }

                    bool blnYun = spCont.Gparam.Yun_YesOrNo == "1";
                    // A failed check returns its own returnCode as ErrorCode, for example "101"
                    // for an unknown card and "0" for other rejections.
                    var blnCheck = CheckRechargePay(blnYun, parm);
                    if (blnCheck.returnCode != 1)
                    {
                        result.ErrorCode = blnCheck.returnCode.ToString();
                        result.ErrorMessage = blnCheck.message;
                        return JsonConvert.SerializeObject(result);
                    }

                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        // A return request is refunded against the original receipt; every other request pays.
                        if (parm.states == SavPayState.BackAmt)
                        {
                            // The refund is sent with the new flow number and the pay amount,
                            // while the original receipt number is passed separately as retFlowNo.
                            bool bRet = yun.SaveVipSavingRet(new t_zt_vip_recharge_flow { vip_no = parm.vipNo, branch_no = parm.branchNo, flow_no = parm.flowNo, add_amt = parm.payAmt }, parm.retFlowNo);
                            result.ErrorCode = bRet ? "1" : "0";
                            result.ErrorMessage = bRet ? "" : "自助接口储值退款失败";
                        }
                        else
                        {
                            // The cloud payment reports success with returnCode 1000, like the
                            // other cloud calls.
                            var yunresult = yun.SavVipPOSPay2(parm.vipNo, parm.branchNo, parm.flowNo, parm.saleAmt, parm.payAmt, parm.operId, "自助储值支付.");
                            result.ErrorCode = yunresult.returnCode == 1000 ? "1" : "0";
                            result.ErrorMessage = yunresult.message;
                        }
                    }
                    else
                    {
                        GPOSVipPayBll bll = new GPOSVipPayBll();
                        bool bSuccess = false;
                        string strMessage = "";
                        // On the server a state that is neither PayAmt nor BackAmt leaves bSuccess
                        // false and returns "0" with an empty message.
                        if (parm.states == SavPayState.PayAmt)
                        {
                            bSuccess = bll.POSVipSalePay2(parm.vipNo, parm.branchNo, parm.flowNo, parm.saleAmt, parm.payAmt, parm.operId, "自助接口储值支付");
                            if (!bSuccess)
                            {
                                strMessage = "自助接口储值支付失败";
                            }
                        }
                        if (parm.states == SavPayState.BackAmt)
                        {
                            // The refund memo records the original receipt number and the sale
                            // amount with two decimals, for example receipt R1 and 12.5 give a
                            // memo ending in [R1]12.50.
                            string memo = "自助POS消费退货[" + parm.retFlowNo + "]" + parm.saleAmt.ToString("0.00");
                            // strMessage is passed by reference so the server's failure reason
                            // becomes the error message.
                            bSuccess = bll.POSVipSaleBackPay2(parm.vipNo, parm.branchNo, parm.flowNo, parm.retFlowNo, parm.saleAmt, parm.payAmt, parm.operId, memo, ref strMessage);
                        }

                        result.ErrorCode = bSuccess ? "1" : "0";
                        result.ErrorMessage = bSuccess ? "支付成功" : strMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Checks a stored-value request in stages: a refund needs the original receipt number, the
        /// card must exist ("101" otherwise), and VipDataCheck must pass. Other failures come back
        /// as returnCode 0 with VipDataCheck's message.
        /// </summary>
        private ReVipItfcResult<string> CheckRechargePay(bool blnYun, POSVipSalePay parm)
        {
            ReVipItfcResult<string> result = new ReVipItfcResult<string>();

            result.returnCode = 1;

            if (parm.states == SavPayState.BackAmt && string.IsNullOrWhiteSpace(parm.retFlowNo))
            {
                result.returnCode = 0;
                result.message = "退货小票号不能为空";
                return result;
            }


            YunVipBll yunBll = new YunVipBll();
            GVipInfoBll vipBll = new GVipInfoBll();
            t_zt_vip_info vipInfo = null;
            if (blnYun)
            {
                vipInfo = yunBll.GetVipInfoMod(parm.vipNo);
            }
            else
            {
                vipInfo = vipBll.GetVipInfoMod(parm.vipNo, true);
            }

            if (vipInfo == null)
            {
                result.returnCode = 101;
                result.message = "请输入正确的会员卡号，卡号不存在！";
                return result;
            }


            var vipCheck = VipDataCheck(blnYun, vipInfo, parm);
            if (vipCheck.returnCode != 1)
            {
                result.returnCode = 0;
                result.message = vipCheck.message;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Applies the card rules for stored-value use; returnCode becomes 1 only when all pass,
        /// otherwise it stays 0 with the first failing reason. In order it requires a stored-value
        /// card type, a positive remaining use count, status "0", the current time within the
        /// card's dates, the issuing branch when the range is "1", enough balance, a balance not
        /// above 9999999, the reserve amount, and the daily and monthly limits.
        /// </summary>
        private ReVipItfcResult<string> VipDataCheck(bool blnYun, t_zt_vip_info vipInfo, POSVipSalePay parm)
        {
            ReVipItfcResult<string> result = new ReVipItfcResult<string>();
            result.returnCode = 0;
            SavPayState spayState = parm.states;

            YunVipBll yunBll = new YunVipBll();
            GVipInfoBll vipBll = new GVipInfoBll();
            GVipTypeBll vipTypeBll = new GVipTypeBll();
            GPOSVipPayBll bll = new GPOSVipPayBll();
            string vipNo = vipInfo.vip_no.Trim();

            //验证会员类型是否为储值卡

            bool blnsaving = false;
            if (blnYun)
            {
                blnsaving = yunBll.GetYunVipTypeCheck(vipInfo.type_no, "saving_flag");
            }
            else
            {
                // The server checks the saving flag by card number, while the cloud path checks it
                // by the member's type number.
                blnsaving = vipTypeBll.GetVipAccOrSavCheck("saving_flag", vipNo);
            }
            if (!blnsaving)
            {
                result.message = "查询卡号[" + vipNo.Trim() + "]为非储值卡！";
                return result;
            }

            //验证累计消费次数
            if (vipInfo.limit_qty<=0)
            {
                result.message = "查询卡号[" + vipNo.Trim() + "]已达到限制的消费次数！";
                return result;
            }

            //卡有效性检查

            if (!(vipInfo.status.Equals("0")))
            {
                // Status codes other than 1 to 4 keep the default invalid wording in the message.
                string strName = "无效";
                switch (vipInfo.status)
                {
                    case "1":
                        strName = "无效";
                        break;
                    case "2":
                        strName = "挂失";
                        break;
                    case "3":
                        strName = "作废";
                        break;
                    case "4":
                        strName = "黑名单";
                        break;
                }
                string strMess = "当前充值卡处于{0}状态，不能使用!";
                strMess = string.Format(strMess, strName);
                result.message = "查询卡号[" + vipNo.Trim() + "]" + strMess + "！";
                return result;
            }

            // 卡有效期检查
            if ((vipInfo.start_date != null && vipInfo.start_date.Value > DateTime.Now) ||
                (vipInfo.end_date != null && vipInfo.end_date.Value < DateTime.Now))
            {
                result.message = "查询会员卡号[" + vipNo.Trim() + "]已超过有效期！";
                return result;
            }

            SpContext spCont = SpContext.GetMcContext();
            // With range "1" a card works only in the branch that issued it; any other value
            // allows every branch.
            if (vipInfo.branch_no != spCont.Gparam.BranchNo && spCont.Gparam.VipSavRange == "1")
            {
                result.message = "当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用！";
                return result;
            }

            //卡余额检查
            if (spayState == SavPayState.PayAmt && parm.payAmt > 0)
            {
                // The balance check applies only to positive payments: a payment of 10 against a
                // balance of 8 is refused, and so is any payment when the balance is zero or
                // negative.
                if (parm.payAmt > vipInfo.residual_amt || vipInfo.residual_amt <= 0)
                {
                    result.message = "当前卡余额为[" + vipInfo.residual_amt.ToString("0.00") + "]不足，不可支付！";
                    return result;
                }
            }

            // This upper bound on the balance applies to refunds as well as payments.
            if (vipInfo.residual_amt > 9999999)
            {
                result.message = "卡余额过大，超过限制，不可支付！";
                return result;
            }

            // An empty reserve setting means 0 and disables the reserve check; a non-numeric value
            // makes decimal.Parse throw, which the calling entry point reports as "0".
            string strValue = GFunc.GetSysValue(GFunc.SysType, "pos_sav_min");
            if (string.IsNullOrEmpty(strValue))
            {
                strValue = "0";
            }
            decimal szPosSavMin = decimal.Parse(strValue);

            // With a positive reserve, the balance must stay strictly above it, and the balance
            // left after this payment may not fall below it.
            if (szPosSavMin > 0 && spayState == SavPayState.PayAmt && (vipInfo.residual_amt - szPosSavMin <= 0 || vipInfo.residual_amt - parm.payAmt < szPosSavMin))
            {
                // For example, with a reserve of 5 and a balance of 20, a payment of 16 would
                // leave 4 and is refused, while a payment of 15 leaves exactly 5 and passes.
                result.message = "此卡可用余额[" + vipInfo.residual_amt.ToString("0.00") + "]低于留底金额[" + szPosSavMin.ToString("0.00") + "]，不可支付！";
                return result;
            }

            if (spayState == SavPayState.PayAmt)
            {
                decimal payToday = 0;
                // The daily limit setting starts with a flag character, and the amount is read
                // from the third character onwards; it applies only when the flag is "1", the text
                // is longer than two characters, and the library is not in cloud mode.
                strValue = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_peramount"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                if (strValue.Length > 2 && strValue.Substring(0, 1).Equals("1") && spCont.Gparam.Yun_YesOrNo != "1")
                {
                    decimal dmax = decimal.Parse(strValue.Substring(2));
                    if (dmax > 0)
                    {
                        payToday = bll.SavCardTodayPayAmt(spCont.Gparam.BranchNo, vipNo);
                    }
                    // The payment is refused once the amount already paid today has reached the
                    // limit, for example 500 paid against a limit of 500.
                    if (dmax <= payToday)
                    {
                        string strMes = string.Format("当前充值卡每日消费限额{0}元,今日已消费{1}元!", dmax.ToString("0.00"), payToday.ToString("0.00"));
                        result.message = strMes;
                        return result;
                    }
                }

                strValue = SISString.TryStr(GFunc.GetSysValue(GFunc.SysType, "pos_sav_month_amt"));
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = "";
                }
                // The monthly limit uses the same layout and rule, with the month's total in place
                // of today's.
                if (strValue.Length > 2 && strValue.Substring(0, 1).Equals("1") && spCont.Gparam.Yun_YesOrNo != "1")
                {
                    payToday = 0;
                    decimal dmax = decimal.Parse(strValue.Substring(2));
                    if (dmax > 0)
                    {
                        payToday = bll.SavCardMonthPayAmt(spCont.Gparam.BranchNo, vipNo);
                    }
                    if (dmax <= payToday)
                    {
                        string strMes = string.Format("当前充值卡每月消费限额{0}元,本月已消费{1}元!", dmax.ToString("0.00"), payToday.ToString("0.00"));
                        result.message = strMes;
                        return result;
                    }
                }
            }

            result.returnCode = 1;
            return result;
        }

        /// <summary>
        /// 获取会员积分数据：建议使用私有类
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSQueryVipAccData(string json)
        {
            // Looks up a self-service receipt's points data by flow number and branch on the
            // server; cloud mode is refused. Only the first returned row is used.
            SelfPosQueryVipAccRequest parm = new SelfPosQueryVipAccRequest();

            ResultResponse<SelfPosQueryVipAccResponse> result = new ResultResponse<SelfPosQueryVipAccResponse>();
            SpContext spCont = SpContext.GetMcContext();
            try
            {

                LogWriter.WriteLog("PromPOSQueryVipAccData:" + json, true);
                parm = JsonConvert.DeserializeObject<SelfPosQueryVipAccRequest>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }

                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "暂不支持云会员";
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();
                        var dtSelfInfo = bll.GetSelfPosVipAccData(parm.flowNo, parm.branchNo);
                        if (dtSelfInfo != null && dtSelfInfo.Rows.Count > 0)
                        {
                            // vip_point is stored encrypted and is decrypted before conversion to
                            // decimal, while vip_acc is read as a plain number.
                            decimal vob = SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(dtSelfInfo.Rows[0]["vip_point"])));
                            SelfPosQueryVipAccResponse res = new SelfPosQueryVipAccResponse();
                            res.flow_no = dtSelfInfo.Rows[0]["flow_no"].ToString();
                            res.card_id = dtSelfInfo.Rows[0]["card_id"].ToString();
                            res.vip_acc = SISString.TryDec(dtSelfInfo.Rows[0]["vip_acc"]);
                            res.vip_point = vob;
                            result.data = res;
                            result.ErrorCode = "1";
                            result.ErrorMessage = "查询到数据";
                        }
                        else
                        {
                            result.data = null;
                            result.ErrorCode = "0";
                            result.ErrorMessage = "查询不到数据";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取会员相关金额数据：建议使用私有类
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSQueryVipAmountData(string json)
        {
            // Returns every stored-value row of a self-service receipt, one response per row;
            // cloud mode is refused and an empty result gives "0".
            SelfPosQueryVipAmountRequest parm = new SelfPosQueryVipAmountRequest();

            ResultResponse<List<SelfPosQueryVipAmountResponse>> result = new ResultResponse<List<SelfPosQueryVipAmountResponse>>();
            SpContext spCont = SpContext.GetMcContext();
            try
            {

                LogWriter.WriteLog("PromPOSQueryVipAmountData:" + json, true);
                parm = JsonConvert.DeserializeObject<SelfPosQueryVipAmountRequest>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }

                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "暂不支持云会员";
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {
                        GVipInfoBll bll = new GVipInfoBll();
                        var dtSelfInfo = bll.GetSelfPosVipAmountData(parm.flowNo, parm.branchNo);
                        if (dtSelfInfo != null && dtSelfInfo.Rows.Count > 0)
                        {
                            List<SelfPosQueryVipAmountResponse> listRes = new List<SelfPosQueryVipAmountResponse>();
                            foreach (System.Data.DataRow dr1 in dtSelfInfo.Rows)
                            {
                                // amount_remain is stored encrypted and is decrypted before
                                // conversion, while amount_pay is read as a plain number.
                                decimal vob = SISString.TryDec(GFunc.StrDeccrypt2020(SISString.TryStr(dr1["amount_remain"])));
                                SelfPosQueryVipAmountResponse res = new SelfPosQueryVipAmountResponse();
                                res.flow_no = dr1["flow_no"].ToString();
                                res.card_id = dr1["card_id"].ToString();
                                res.amount_pay = SISString.TryDec(dr1["amount_pay"]);
                                res.amount_remain = vob;
                                listRes.Add(res);
                            }
                            result.data = listRes;
                            result.ErrorCode = "1";
                            result.ErrorMessage = "查询到数据";
                        }
                        else
                        {
                            result.data = null;
                            result.ErrorCode = "0";
                            result.ErrorMessage = "查询不到数据";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        public string PromPOSUpdateVIPInfo(string json)
        {
            // Updates a member's profile from a self-service request. StringTrim trims the
            // request's strings before validation, and a face id needs a camera type of ali or wx.
            // The temp record is checked and completed by CheckVipInfo, then saved on the server
            // with an encrypted mobile number; cloud mode is refused after the check.
            SelfPosUpdateVipInfoRequest parm = JsonConvert.DeserializeObject<SelfPosUpdateVipInfoRequest>(json);
            ResultResponse<t_zt_vip_info> result = new ResultResponse<t_zt_vip_info>();

            try
            {
                SISString.StringTrim(parm);

                LogWriter.WriteLog("PromPOSUpdateVIPInfo:" + json, true);
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();

                    if (!string.IsNullOrWhiteSpace(parm.faceId))
                    {
                        string[] types = new string[] { "ali", "wx" };
                        if (!types.Contains(parm.faceType))
                        {
                            validResult.IsValidateSuccess = false;
                            validResult.ValidateMessage.Add(new FieidEntity()
                            {
                                FieidType = "faceType",
                                ErrorMessage = "摄像头类型不符合要求"
                            });
                        }

                    }
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }
                    bool blnYun = spCont.Gparam.Yun_YesOrNo == "1";
                    //组装需要的数据                                    
                    t_zt_vip_info_temp tempInfo = new t_zt_vip_info_temp();
                    tempInfo.vip_no = parm.vip_no;
                    tempInfo.vip_add = parm.vip_add;
                    tempInfo.vip_sex = parm.vip_sex;
                    tempInfo.type_no = parm.type_no;
                    tempInfo.vip_mobile = parm.mobile;
                    // A face id goes into the column of its camera type; without one, both face id
                    // fields stay empty here and are filled from the stored member during the
                    // check.
                    if (!string.IsNullOrWhiteSpace(parm.faceId))
                    {
                        if (parm.faceType == "ali")
                        {
                            tempInfo.ali_face_id = parm.faceId;
                        }
                        if (parm.faceType == "wx")
                        {
                            tempInfo.face_id = parm.faceId;
                        }
                    }
                    tempInfo.birthday = parm.birthday;
                    tempInfo.memo = parm.memo;
                    tempInfo.vip_pwd = parm.vip_pwd;
                    tempInfo.vip_name = parm.vip_name;

                    // DateTime.Parse throws on an unreadable end date, which ends in the catch as
                    // "0".
                    if (!string.IsNullOrWhiteSpace(parm.end_date))
                    {
                        tempInfo.end_date = DateTime.Parse(parm.end_date);
                    }

                    // CheckVipInfo also completes tempInfo, copying missing face ids and end date
                    // from the stored member before the save.
                    ReVipItfcResult<string> checkResult = CheckVipInfo(blnYun, tempInfo);

                    //会员资料基本检查
                    if (checkResult.returnCode != 1)
                    {
                        result.ErrorCode = checkResult.returnCode.ToString();
                        result.ErrorMessage = checkResult.message;
                        return JsonConvert.SerializeObject(result);
                    }

                    if (blnYun)
                    {
                        YunVipBll yun = new YunVipBll();
                        result.ErrorCode = "0";
                        result.ErrorMessage = "暂不支持云会员";
                    }
                    else
                    {
                        GVipInfoBll bll = new GVipInfoBll();
                        bool bln = false;
                        string strMessage = "修改会员信息失败";

                        // The mobile number is encrypted only now; CheckVipInfo received the plain
                        // number and encrypts its own copy for the duplicate search.
                        tempInfo.vip_mobile = GFunc.StrEncryptPhone(tempInfo.vip_mobile);
                        bln = bll.PosSaveVipInfo(tempInfo);

                        if (bln)
                        {
                            // On success the stored record is read back so the caller gets the
                            // saved values, not the request's.
                            t_zt_vip_info vipInfo = bll.GetVipInfoMod(parm.vip_no, true);
                            result.data = vipInfo;
                        }
                        result.ErrorCode = bln ? "1" : "0";
                        result.ErrorMessage = bln ? "修改会员信息成功" : strMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }


        /// <summary>
        /// Validates a profile update and completes it from the stored member: the card must exist
        /// ("101"), in cloud mode its type must be within its dates, the type must exist in the
        /// type list, a duplicate mobile is refused only when vipmobile_noreport is "1", and a face
        /// id bound to another member is refused. Empty face ids and a missing end date are then
        /// copied from the stored member so the save keeps them.
        /// </summary>
        private ReVipItfcResult<string> CheckVipInfo(bool blnYun, t_zt_vip_info_temp vipInfo)
        {
            ReVipItfcResult<string> result = new ReVipItfcResult<string>();

            result.returnCode = 1;

            YunVipBll yunBll = new YunVipBll();
            GVipInfoBll vipBll = new GVipInfoBll();
            t_zt_vip_info _vipInfo = null;
            if (blnYun)
            {
                _vipInfo = yunBll.GetVipInfoMod(vipInfo.vip_no);
            }
            else
            {
                _vipInfo = vipBll.GetVipInfoMod(vipInfo.vip_no, true);
            }
            if (_vipInfo == null)
            {
                result.returnCode = 101;
                result.message = "请输入正确的会员卡号，卡号不存在！";
                return result;
            }

            //基本资料检查



            YunVipBll yun = new YunVipBll();
            GVipInfoBll vip = new GVipInfoBll();

            if (blnYun)
            {
                var type_info = yun.GetVipTypeMod(vipInfo.type_no);
                if(type_info!=null)
                {
                    // Dates are compared with today at midnight, so a type whose end date is today
                    // is still accepted.
                    if((type_info.start_date!=null && type_info.start_date > DateTime.Now.Date) || (type_info.end_date !=null && type_info.end_date<DateTime.Now.Date))
                    {
                        result.returnCode = 0;
                        result.message = string.Format("会员类别[{0}]已过有效期，此类别不可用，请重试！",vipInfo.type_no);
                        return result;
                    }
                }
            }
 
            //类别检查
            GVipTypeDal vipTypeDal = new GVipTypeDal();
            // The type list is read through GVipTypeDal in both modes, including cloud mode.
            List<t_zt_vip_type> listType = vipTypeDal.GetVipTypeInfo();
            t_zt_vip_type vipType = listType.Find(delegate (t_zt_vip_type t)
            {
                return t.type_no == vipInfo.type_no;
            });
            if (vipType == null)
            {
                result.returnCode = 0;
                result.message = "会员类别[" + vipInfo.type_no + "]不存在！";
                return result;
            }

            //手机号重复检查
            if (!string.IsNullOrWhiteSpace(vipInfo.vip_mobile))
            {
                bool _vipMobileExists = false;
                string _mobile = string.Empty;
                if (blnYun)
                {
                    _vipMobileExists = yun.GetVipMobileCheck2(vipInfo.vip_mobile.Trim(), vipInfo.vip_no).returnCode == 1;
                }
                else
                {
                    _mobile = GFunc.StrEncryptPhone(vipInfo.vip_mobile);
                    // The server encrypts the mobile number and looks for another member with the
                    // same value; the member's own card number is passed so that its own record
                    // does not count.
                    _vipMobileExists = vipBll.GetRepeatColumn("vip_mobile", _mobile, vipInfo.vip_no);
                }
                if (_vipMobileExists)
                {
                    // A duplicate mobile number blocks the update only when vipmobile_noreport is
                    // "1"; otherwise it is accepted.
                    bool mobilenoreport = SISString.Str2Str(GCommonBll.GetSysParm(GFunc.SysType, "vipmobile_noreport")) == "1";

                    if (mobilenoreport)
                    {
                        result.returnCode = 0;
                        result.message = "已启用会员手机号不可重复，当前会员手机号码已存在，请重新输入！";
                        return result;
                    }
                }
            }

            //人脸识别重复检查
            string faceId = string.IsNullOrWhiteSpace(vipInfo.face_id) ? vipInfo.ali_face_id : vipInfo.face_id;
            // The wx face id takes precedence, and the ali id is checked only when no wx id is
            // given; the server search uses the column of whichever id was chosen.
            if (!string.IsNullOrWhiteSpace(faceId))
            {
                bool repeat = false;
                if (blnYun)
                {
                    repeat = yun.GetVipFaceidCheck(faceId);
                }
                else
                {
                    string columnname = string.IsNullOrWhiteSpace(vipInfo.face_id) ? "ali_face_id" : "face_id";
                    repeat = vipBll.GetRepeatColumn(columnname, faceId, vipInfo.vip_no);
                }

                if (repeat)
                {
                    result.returnCode = 0;
                    result.message = "人脸识别ID已与其他会员绑定！";
                    return result;
                }

            }

            if (string.IsNullOrWhiteSpace(vipInfo.face_id))
            {
                vipInfo.face_id = _vipInfo.face_id;
            }

            if (string.IsNullOrWhiteSpace(vipInfo.ali_face_id))
            {
                vipInfo.ali_face_id = _vipInfo.ali_face_id;
            }
            if (!vipInfo.end_date.HasValue)
            {
                vipInfo.end_date = _vipInfo.end_date;
            }

            // Reaching the end means every check passed and the record has been completed from the
            // stored member.
            result.returnCode = 1;
            return result;
        }

        /// <summary>
        /// 积分增加调整
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSUpOrDownAcc(string json)
        {
            // Adds or subtracts points for a member from a self-service request. After validation,
            // CheckUpOrDownAcc confirms the card and the balance rules and returns the stored
            // member; on the server a points flow row is inserted and the balance is then updated
            // from that row. Cloud mode is refused after the check.
            SelfPosAccUpOrDownRequest parm = JsonConvert.DeserializeObject<SelfPosAccUpOrDownRequest>(json);
            ResultClass result = new ResultClass();

            try
            {
                SISString.StringTrim(parm);
                LogWriter.WriteLog("PromPOSUpOrDownAcc:" + json, true);
                SpContext spCont = SpContext.GetMcContext();

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";

                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }
                    bool blnYun = spCont.Gparam.Yun_YesOrNo == "1";
                    //先获取卡号信息，获取当前积分信息
                    ReVipItfcResult<t_zt_vip_info> checkResult = CheckUpOrDownAcc(blnYun, parm);

                    //会员资料基本检查
                    if (checkResult.returnCode != 1)
                    {
                        result.ErrorCode = checkResult.returnCode.ToString();
                        result.ErrorMessage = checkResult.message;
                        return JsonConvert.SerializeObject(result);
                    }

                    if (blnYun)
                    {
                        YunVipBll yun = new YunVipBll();
                        result.ErrorCode = "0";
                        result.ErrorMessage = "暂不支持云会员";
                    }
                    else
                    {
                        t_zt_vip_acc_flow _item = new t_zt_vip_acc_flow();

                        //卡号
                        _item.vip_no = parm.vipNo;
                        _item.branch_no = parm.branchNo;
                        _item.oper_id = parm.operId;
                        _item.oper_date = DateTime.Now;
                        _item.flow_no = parm.branchNo + parm.vipNo + YunMember.GetTimeStamp();
                        //积分数
                        _item.acc_num = parm.dclAcc;
                        // Old and new balances are worked out here from the points read during the
                        // check; for example 120 points and a request of 30 give 150 when adding
                        // and 90 when subtracting.
                        _item.old_accnum = SISString.TryDec(checkResult.data.acc_integral);
                        if (parm.addOrDec)
                        {
                            _item.new_accnum = SISString.TryDec(checkResult.data.acc_integral + parm.dclAcc);
                        }
                        else
                        {
                            _item.new_accnum = SISString.TryDec(checkResult.data.acc_integral - parm.dclAcc);
                        }
                        _item.after_num = 0.00m;
                        _item.memo = parm.memo;
                        // Operation type 7 is used for a deduction and 5 for an addition.
                        if (!parm.addOrDec)
                        {
                            _item.oper_type = "7";
                        }
                        else
                        {
                            _item.oper_type = "5";
                        }

                        _item.branchNo = parm.branchNo;
                        _item.sale_amt = 0.00m;

                        GVipAccBll bll = new GVipAccBll();
                        bool bln = false;
                        // The flow row is inserted first and the balance update uses the same
                        // item; either step reporting no affected rows ends with "0" and its own
                        // message.
                        bln = bll.Insert2(_item) > 0;
                        if (!bln)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "插入积分流水失败";
                            return JsonConvert.SerializeObject(result);
                        }
                        bln = bll.SetVipAccNum(_item) > 0;

                        if (!bln)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "更新积分余额失败";
                            return JsonConvert.SerializeObject(result);
                        }

                        result.ErrorCode = "1";
                        result.ErrorMessage = "积分处理成功";
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Reads the member from the cloud or the server and returns it in data when the points
        /// change is allowed. A deduction above the current points is refused; on the server a
        /// deduction must also leave at least the type's acc_pay_dec reserve when that reserve is
        /// positive. Additions have no limit.
        /// </summary>
        private ReVipItfcResult<t_zt_vip_info> CheckUpOrDownAcc(bool blnYun, SelfPosAccUpOrDownRequest info)
        {
            ReVipItfcResult<t_zt_vip_info> result = new ReVipItfcResult<t_zt_vip_info>();

            result.returnCode = 1;

            YunVipBll yunBll = new YunVipBll();
            GVipInfoBll vipBll = new GVipInfoBll();
            t_zt_vip_info vipInfo = null;
            if (blnYun)
            {
                vipInfo = yunBll.GetVipInfoMod(info.vipNo);
            }
            else
            {
                vipInfo = vipBll.GetVipInfoMod(info.vipNo, true);
            }
            if (vipInfo == null)
            {
                result.returnCode = 101;
                result.message = "请输入正确的会员卡号，卡号不存在！";
                return result;
            }

            decimal upAcc = info.dclAcc;
            decimal acc = vipInfo.acc_integral;

            //数据检查
            if ((!info.addOrDec) && (upAcc > acc))
            {
                result.returnCode = 0;
                result.message = "扣减积分时，使用积分不能大于当前可用积分！";
                return result;
            }

            if (!blnYun && !info.addOrDec)
            {
                GVipTypeBll vipTypeBll = new GVipTypeBll();
                string jfLimit = vipTypeBll.GetVipTypeColumnData("acc_pay_dec", vipInfo.type_no); //获取会员类别的会员卡留底积分
                if (string.IsNullOrWhiteSpace(jfLimit))
                {
                    jfLimit = "0";
                }

                decimal accpaydec = decimal.Parse(jfLimit);
                // For example, with 100 points, a reserve of 30 and a deduction of 80, only 20
                // would remain, so the deduction is refused; a deduction of 70 leaves exactly 30
                // and passes.
                if (accpaydec > 0 && acc - upAcc < accpaydec)
                {
                    result.returnCode = 0;
                    result.message = "扣减积分时，扣减后积分低于留底积分[" + SISString.TryStr(accpaydec) + "]";
                    return result;
                }
            }

            result.message = "";
            result.data = vipInfo;
            return result;
        }

        /// <summary>
        /// Checks a points payment and converts the points into money. returnCode starts at 0, so
        /// each early return is a failure with a message, except "101" for an unknown card. On
        /// success it returns 1 with the current points and the converted amount.
        /// </summary>
        private ReVipItfcResult<SelfPosAccPayCheck> CheckAccPay(bool blnYun,SelfPosAccPayRequest info) 
        {
            ReVipItfcResult<SelfPosAccPayCheck> result = new ReVipItfcResult<SelfPosAccPayCheck>();

            result.returnCode = 0;

            //确定一个会员类型的获取，是否参与积分支付
            SpContext spCont = SpContext.GetMcContext();
            YunVipBll yunBll = new YunVipBll();
            GVipInfoBll vipBll = new GVipInfoBll();
            t_zt_vip_info vipInfo = null;
            if (blnYun)
            {
                vipInfo = yunBll.GetVipInfoMod(info.vipNo);
            }
            else
            {
                vipInfo = vipBll.GetVipInfoMod(info.vipNo, true);
            }
            if (vipInfo == null)
            {
                result.returnCode = 101;
                result.message = "请输入正确的会员卡号，卡号不存在！";
                return result;
            }
            GVipTypeBll vipTypeBll = new GVipTypeBll();

            string vipNo = info.vipNo;
            bool blnAcc = false;
            // Cloud types must have points payment switched on and be points cards; server cards
            // are checked for the points flag by card number.
            if (blnYun)
            {
                //是否允许积分支付
                if (!yunBll.GetYunVipTypeCheck(vipInfo.type_no, "scoredPay"))
                {
                    result.message = "此积分卡未开启积分支付功能";
                    return result;
                }
                //是否积分卡
                blnAcc = yunBll.GetYunVipTypeCheck(vipInfo.type_no, "acc_flag");
            }
            else
            {
                blnAcc = vipTypeBll.GetVipAccOrSavCheck("acc_flag", vipNo);
            }

            if (!blnAcc)
            {
                result.message = "此卡为非积分卡，请插入积分卡";
                return result;
            }

            // A card with no remaining uses cannot pay with points, as for stored-value payments.
            if (vipInfo.limit_qty <= 0)
            {
                result.message = "此卡已达到限制的消费次数,不能再消费";
                return result;
            }

            // 卡有效性检查
            if (!(vipInfo.status.Equals("0")))
            {
                string strName = "无效";
                switch (vipInfo.status)
                {
                    case "1":
                        strName = "无效";
                        break;
                    case "2":
                        strName = "挂失";
                        break;
                    case "3":
                        strName = "作废";
                        break;
                    case "4":
                        strName = "黑名单";
                        break;
                }
                string strMess = "当前会员卡处于{0}状态，不能使用";
                strMess = string.Format(strMess, strName);
                result.message = "查询卡号[" + vipNo.Trim() + "]" + strMess + "！";
                return result;
            }

            // 卡有效期检查
            if ((vipInfo.start_date != null && vipInfo.start_date.Value > DateTime.Now) ||
                (vipInfo.end_date != null && vipInfo.end_date.Value < DateTime.Now))
            {
                result.message = "当前充值卡已超过有效期，不能使用";
                return result;
            }

            // The issuing-branch rule is the same as for stored-value payments.
            if (vipInfo.branch_no != spCont.Gparam.BranchNo && spCont.Gparam.VipSavRange == "1")
            {
                result.message = "当前设置会员使用范围为仅发卡门店使用，卡[" + vipInfo.vip_no.Trim() + "]不能在本门店使用";
                return result;
            }

            //会员类型是否支持积分支付：积分类型对应支付比例，订单折后最低金额

            decimal szVipMin = 0;
            // Server-only type rules follow: points payment enabled, a positive points ratio, a
            // minimum points balance, a minimum order amount and a points reserve. These columns
            // are parsed with decimal.Parse, so an empty or non-numeric value other than
            // acc_pay_dec throws and becomes "0" in the caller.
            if (!blnYun)
            {
                if (!vipTypeBll.GetVipTypeColumnData("acc_pay", vipInfo.type_no).Equals("1"))
                {
                    result.message = "该卡所属类型不能使用积分支付";
                    return result;
                }

                if (decimal.Parse(vipTypeBll.GetVipTypeColumnData("acc_pay_amt", vipInfo.type_no)) <= 0)
                {
                    result.message = "该卡所属类型未设置对应的积分支付比例";
                    return result;
                }

                string szLimit = vipTypeBll.GetVipTypeColumnData("jf_pay_limit", vipInfo.type_no);
                if (decimal.Parse(szLimit) > 0 && vipInfo.acc_integral < decimal.Parse(szLimit))
                {
                    result.message = "此卡积分未满足积分支付最低积分值[" + szLimit + "]，不可支付";
                    return result;
                }

                szLimit = vipTypeBll.GetVipTypeColumnData("min_jf_amt", vipInfo.type_no);
                if (info.payAmt < decimal.Parse(szLimit) && decimal.Parse(szLimit) > 0)
                {
                    result.message = "此类卡已设置满金额[" + szLimit + "]才能使用积分支付，不可支付";
                    return result;
                }

                szLimit = vipTypeBll.GetVipTypeColumnData("acc_pay_dec", vipInfo.type_no);
                if (string.IsNullOrEmpty(szLimit))
                {
                    szLimit = "0";
                }
                szVipMin = decimal.Parse(szLimit);

                // A card whose points are at or below the reserve cannot pay at all, for example
                // 50 points against a reserve of 50.
                if (szVipMin > 0 && vipInfo.acc_integral - szVipMin <= 0)
                {
                    result.message = "此卡当前积分[" + vipInfo.acc_integral.ToString("0.00") + "],低于或等于留底积分[" + szVipMin.ToString("0.00") + "]，不可支付";
                    return result;
                }
            }

            decimal reqPayacc = info.dclAcc;
            // The requested points and the amount due must both be positive before any conversion.
            if (reqPayacc <= 0)
            {
                result.message = "支付积分不能为零";
                return result;
            }

            if (info.payAmt <= 0)
            {
                result.message = "支付金额不能为零";
                return result;
            }

            decimal odldAcc = vipInfo.acc_integral;
            // The points left after payment must not be negative and, with a positive reserve, not
            // below it.
            decimal nowAcc = odldAcc - reqPayacc;
            if (nowAcc < 0)
            {
                result.message = "当前支付积分超过可使用积分！";
                return result;
            }
            if (szVipMin > 0 && nowAcc < szVipMin)
            {
                result.message = "当前使用后的积分低于留底积分[" + szVipMin.ToString("0.00") + "]，不能支付";
                return result;
            }

            decimal ruleAmt = 0;
            decimal rulePoint = 0;
            decimal ruleScale = 1.00m;
            // The cloud service supplies the points-per-unit ratio and a scale; on the server the
            // ratio comes from acc_pay_amt and the scale stays 1.
            if (blnYun)
            {
                var convertResult = yunBll.ReVipTypeDeductionRule2(vipInfo.type_no, vipInfo.acc_integral, info.payAmt, ref rulePoint, ref ruleScale);
                if (convertResult.returnCode != 1000)
                {
                    result.message = convertResult.message;
                    return result;
                }
            }
            else
            {
                rulePoint = decimal.Parse(vipTypeBll.GetVipTypeColumnData("acc_pay_amt", vipInfo.type_no));
            }



            //获取积分使用金额数
            if (rulePoint == 0)
            {
                ruleAmt = 0;
            }
            else
            {
                // For example 200 points at 100 points per unit with scale 1 give 2.00; a ratio of
                // 0 gives 0, which is refused just below.
                ruleAmt = reqPayacc / rulePoint * ruleScale;
            }

            if (ruleAmt <= 0)
            {
                result.message = "兑换金额不能为零";
                return result;
            }

            // The converted amount may not exceed the amount due, so 3.00 against 2.50 payable is
            // refused.
            if (info.payAmt < ruleAmt)
            {
                result.message = "可兑换金额不能大于应付金额";
                return result;
            }

            // max_jf_amt is read through the server type table in both modes; a positive value
            // caps the amount per payment.
            decimal maxAmt = decimal.Parse(vipTypeBll.GetVipTypeColumnData("max_jf_amt", vipInfo.type_no));
            if (maxAmt > 0 && maxAmt < ruleAmt)
            {
                result.message = "当前卡限制单笔最大兑换金额为[" + maxAmt.ToString("0.00") + "]元！请重新输入兑换积分";
                return result;
            }

            if (!blnYun)
            {
                //每日使用积分检查

                GVipAccBll vipAccBLL = new GVipAccBll();

                // The daily cap compares today's converted total plus this payment with
                // daymax_jf_amt, and the message shows what is left, never below 0; a cap of 10
                // with 8 used today refuses a payment worth 3 and reports 2 remaining.
                decimal daymax = decimal.Parse(vipTypeBll.GetVipTypeColumnData("daymax_jf_amt", vipInfo.type_no));
                decimal todayAmt = vipAccBLL.GetVipAccDayAmt(vipInfo.vip_no);

                if (daymax > 0 && daymax < todayAmt + ruleAmt)
                {
                    decimal restNum = 0;
                    if (daymax - todayAmt < 0)
                    {
                        restNum = 0;
                    }
                    else
                    {
                        restNum = daymax - todayAmt;
                    }
                    result.message = "当前卡限制每天最大兑换金额为[" + daymax.ToString("0.00") + "]元！" + "\r\n" + "当日还可使用积分支付金额[" + restNum.ToString("0.00") + "]元！请重新输入兑换积分金额";
                    return result;
                }
            }

            //通过所有检查
            result.returnCode = 1;
            result.message = "";

            // The caller uses acc_integral as the old balance and ruleAmt as the converted amount
            // in the flow row.
            SelfPosAccPayCheck rnev = new SelfPosAccPayCheck();
            rnev.acc_integral = odldAcc;
            rnev.ruleAmt = ruleAmt;
            result.data = rnev;

            return result;
        }

        /// <summary>
        /// 积分支付
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSAccPay(string json)
        {
            // Pays with points for a self-service sale. CheckAccPay validates and converts; the
            // flow row, operation type 6, holds the points used, old and new balances, the
            // converted amount in after_num and the sale amount. Only the server path writes it;
            // cloud mode is refused after the check.
            SelfPosAccPayRequest parm = JsonConvert.DeserializeObject<SelfPosAccPayRequest>(json);
            ResultClass result = new ResultClass();

            try
            {
                SISString.StringTrim(parm);
                LogWriter.WriteLog("PromPOSAccPay:" + json, true);
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    result.ErrorCode = "0";
                    var validResult = parm.Validate();
                    if (!validResult.IsValidateSuccess)
                    {
                        result.ErrorMessage = JsonConvert.SerializeObject(validResult.ValidateMessage);
                        return JsonConvert.SerializeObject(result);
                    }


                    bool blnYun = spCont.Gparam.Yun_YesOrNo == "1";
                    //会员资料基本检查积分支付检查
                    var accCheck = CheckAccPay(blnYun, parm);
                    if (accCheck.returnCode != 1)
                    {
                        result.ErrorCode = accCheck.returnCode.ToString();
                        result.ErrorMessage = accCheck.message;
                        return JsonConvert.SerializeObject(result);
                    }



                    t_zt_vip_acc_flow _item = new t_zt_vip_acc_flow();
                    _item.vip_no = parm.vipNo;
                    _item.branch_no = parm.branchNo;
                    _item.oper_type = "6";
                    _item.oper_id = parm.operId;
                    _item.oper_date = DateTime.Now;
                    _item.flow_no = parm.branchNo + parm.vipNo + YunMember.GetTimeStamp();
                    _item.acc_num = parm.dclAcc;
                    _item.old_accnum = accCheck.data.acc_integral;
                    // For example 300 points with 200 used give a new balance of 100.
                    _item.new_accnum = accCheck.data.acc_integral - parm.dclAcc;
                    _item.after_num = accCheck.data.ruleAmt;
                    _item.memo = "自助会员[" + parm.vipNo + "]==积分支付积分[" + parm.dclAcc + "]==兑换金额[" +accCheck.data.ruleAmt.ToString("0.00")  + "]";
                    _item.branchNo = parm.branchNo;
                    _item.sale_amt = parm.payAmt;

                    if (blnYun)
                    {
                        YunVipBll yun = new YunVipBll();
                        result.ErrorCode = "0";
                        result.ErrorMessage = "暂不支持云会员";
                    }
                    else
                    {
                        GVipAccBll bll = new GVipAccBll();
                        bool bln = false;

                        // As for other points changes, the flow row is inserted before the balance
                        // update, and either step reporting no affected rows returns "0".
                        bln = bll.Insert2(_item) > 0;

                        if (!bln)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "插入积分流水失败";
                            return JsonConvert.SerializeObject(result);
                        }
                        bln = bll.SetVipAccNum(_item) > 0;

                        if (!bln)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "更新积分余额失败";
                            return JsonConvert.SerializeObject(result);
                        }
                        result.ErrorCode = "1";
                        result.ErrorMessage = "积分处理成功";
                    }



                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 微信分销员提现
        /// </summary>
        /// <param name="vipNo">分销员卡号</param>
        /// <param name="amountAmt">提现金额</param>
        /// <returns></returns>
        public string PromWxsfDistributionCash(string vipNo, decimal amountAmt)
        {
            // Pays a distributor's outstanding commission into their stored value. The caller's
            // amount must equal the commission currently available; the commission rows are then
            // marked with a new PT sheet number inside a transaction, a recharge flow is written,
            // and the transaction is committed only when the recharge succeeds.
            ResultClass result = new ResultClass();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                GVipInfoBll bll = new GVipInfoBll();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                    return JsonConvert.SerializeObject(result);
                }

                int days = 0;
                decimal deductAmt = 0;

                if (string.IsNullOrWhiteSpace(vipNo))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "分销员卡号不能为空！";
                    return JsonConvert.SerializeObject(result);

                }
                if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                    return JsonConvert.SerializeObject(result);
                }

                // Sheet numbers and the recharge flow use branch 0000 rather than the POS branch,
                // while the flow number starts with the POS branch number.
                string szBranchNo = "0000";




                // FXConsumeAfterDay gives a day count passed to the commission queries; an empty
                // value leaves it 0.
                string strValue = GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "FXConsumeAfterDay");
                if (!string.IsNullOrEmpty(strValue) && strValue != "")
                {
                    days = SISString.TryInt(strValue);
                }

                t_zt_vip_info vip = new t_zt_vip_info();
                if (spCont.Gparam.Yun_YesOrNo == "1")
                {
                    var yun = new YunVipBll();
                    vip = yun.GetVipInfoMod(vipNo);
                    if (vip == null) 
                    {
                        vip = yun.GetVipInfoModByMobile(vipNo);
                    
                    }
                } 
                else
                {
                    vip = bll.GetVipInfoModByVipNoMobile(vipNo);
                }


                // The member may be found by card or mobile number, but the commission queries
                // below use the caller's vipNo text as given.
                if ((vip == null )||(vip != null && string.IsNullOrEmpty(vip.vip_no)))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请输入正确的分销员卡号，卡号不存在！";
                    return JsonConvert.SerializeObject(result);
                }


                deductAmt = bll.getDeductAmt(vipNo, days);
                if (deductAmt == 0)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "无提现金额！";
                    return JsonConvert.SerializeObject(result);

                }
                // An exact match is required: an available 12.30 against a request of 12.00 is
                // refused, so the caller has to read the amount first.
                if (deductAmt != amountAmt)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "传入金额与真实可提现金额不符，无法提现！";
                    return JsonConvert.SerializeObject(result);
                }

                DateTime confirmTime = DateTime.Now;
                // getSheetNo returns text separated by |, and only the part before the first | is
                // used as the sheet number.
                string sheetNo = bll.getSheetNo("PT", szBranchNo).Split('|')[0];
                if (string.IsNullOrEmpty(sheetNo) || sheetNo.Length == 0)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "单号获取失败！";
                    return JsonConvert.SerializeObject(result);
                }

                // The transaction is shared by SetDeductFlow and the server recharge so both are
                // committed or rolled back together; in cloud mode the recharge goes to the cloud
                // service and is not part of it.
                IDbTransaction trans = DBHelper.BeginSQLTrans();
                try
                {
                    string mess = string.Empty;
                    if (!bll.SetDeductFlow(vipNo, confirmTime.ToString("yyyy-MM-dd HH:mm:ss"), sheetNo, days, trans, ref mess))
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "更新提成状态失败：" + mess;
                        return JsonConvert.SerializeObject(result);

                    }
                    // The commission rows are committed as paid only after the stored-value credit
                    // is written.


                    var flow = new t_zt_vip_recharge_flow();
                    flow.vip_no = vipNo;
                    flow.add_amt = amountAmt;
                    flow.oper_id = "1001";
                    flow.oper_date = DateTime.Now;
                    flow.branch_no = szBranchNo;
                    flow.memo = "线上分销员提现" + sheetNo;
                    flow.pay_amt = amountAmt;
                    flow.oper_type = "1";
                    flow.pay_way = "RMB";
                    flow.coin_rate = 1;
                    flow.giv_acc = 0;
                    flow.giv_amt = 0;
                    flow.limit_amt = 0;
                    flow.limit_type = "0";
                    flow.flow_no = spCont.Gparam.BranchNo + flow.vip_no + YunMember.GetTimeStamp();

                    bool blnIn = false;
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        var yun = new YunVipBll();
                        blnIn = yun.SaveVipSavingAdd(flow);
                    }
                    else
                    {
                        // mess is passed by reference, so the failure reason from either step
                        // reaches the result.
                        blnIn = bll.WxsfSaveVipSavingAdd(flow, ref mess, trans);
                    }
                    if (!blnIn)
                    {
                        trans.Rollback();
                        result.ErrorCode = "0";
                        result.ErrorMessage = "提现失败：" + mess;

                    }
                    else
                    {
                        trans.Commit();
                        result.ErrorCode = "1";
                        result.ErrorMessage = "提现完成！";
                    }
                }
                catch (Exception ex)
                {

                    trans.Rollback();
                    LogWriter.WriteErrLog(ex);
                    result.ErrorCode = "0";
                    result.ErrorMessage = ex.Message;
                    return JsonConvert.SerializeObject(result);
                }
                finally
                {
                    // The connection behind the transaction is closed on every exit from the inner
                    // try, including the early returns.
                    if (trans.Connection != null && ConnectionState.Closed != trans.Connection.State)
                    {
                        trans.Connection.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 微信分销员提现到微信账
        /// </summary>
        /// <param name="vipNo">分销员卡号</param>
        /// <param name="amountAmt">提现金额</param>
        /// <returns></returns>
        public string PromWxsfDistributionCashToWx(string vipNo, decimal amountAmt, string orderNo, ref decimal realAmt)
        {
            // Settles a distributor's commission rows against an external payout order. Rows from
            // getDeductAmtWx are taken in order while they still fit into the requested amount,
            // their flow ids are marked with the order number in one transaction, and realAmt
            // returns the total actually settled.
            ResultClass result = new ResultClass();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                GVipInfoBll bll = new GVipInfoBll();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                    return JsonConvert.SerializeObject(result);
                }

                int days = 0;
                decimal deductAmt = 0;
                decimal surplunsAmt = 0;
                List<int> flowIds = new List<int>();


                if (string.IsNullOrWhiteSpace(vipNo))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "分销员卡号不能为空！";
                    return JsonConvert.SerializeObject(result);

                }
                if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                    return JsonConvert.SerializeObject(result);
                }


                string strValue = GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "FXConsumeAfterDay");
                if (!string.IsNullOrEmpty(strValue) && strValue != "")
                {
                    days = SISString.TryInt(strValue);
                }


                t_zt_vip_info vip = new t_zt_vip_info();
                if (spCont.Gparam.Yun_YesOrNo == "1")
                {
                    var yun = new YunVipBll();
                    vip = yun.GetVipInfoMod(vipNo);
                    if (vip == null)
                    {
                        vip = yun.GetVipInfoModByMobile(vipNo);
                    }
                }
                else
                {
                    vip = bll.GetVipInfoModByVipNoMobile(vipNo);
                }

                if ((vip == null )|| (vip != null && string.IsNullOrEmpty(vip.vip_no)))
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请输入正确的分销员卡号，卡号不存在！";
                    return JsonConvert.SerializeObject(result);
                }
                
                DataTable dt = bll.getDeductAmtWx(vipNo, days);
                if (dt == null || dt.Rows.Count <= 0)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "无提现金额！";
                    return JsonConvert.SerializeObject(result);

                }

                DateTime confirmTime = DateTime.Now;


                IDbTransaction trans = DBHelper.BeginSQLTrans();
                try
                {
                    surplunsAmt = amountAmt;
                    // realAmt is reset here, so on the earlier failures it keeps the caller's
                    // value.
                    realAmt = 0;
                    // The loop stops at the first row that does not fit, so later smaller rows are
                    // not considered; a request of 100 with rows of 40, 50 and 30 settles 40 and
                    // 50, giving realAmt 90 and leaving 10 unused.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        deductAmt = SISString.TryDec(dt.Rows[i]["deduct_amt"]);
                        if (surplunsAmt >= deductAmt)
                        {
                            realAmt += deductAmt;
                            surplunsAmt = surplunsAmt - deductAmt;
                            flowIds.Add(SISString.TryInt(dt.Rows[i]["flow_id"]));
                        }
                        else 
                        {
                            break;
                        }
                    }
                    string mess = string.Empty;
                    // Only the collected flow ids are marked, and the payout order number takes
                    // the place of a sheet number.
                    if (!bll.SetDeductFlowWx(vipNo, confirmTime.ToString("yyyy-MM-dd HH:mm:ss"), orderNo, days, flowIds, trans, ref mess))
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "更新提成状态失败：" + mess;
                        return JsonConvert.SerializeObject(result);

                    }
                    trans.Commit();

                    result.ErrorCode = "1";
                    result.ErrorMessage = "提现成功！";


                }
                catch (Exception ex)
                {

                    trans.Rollback();
                    LogWriter.WriteErrLog(ex);
                    result.ErrorCode = "0";
                    result.ErrorMessage = ex.Message;
                    return JsonConvert.SerializeObject(result);
                }
                finally
                {
                    if (trans.Connection != null && ConnectionState.Closed != trans.Connection.State)
                    {
                        trans.Connection.Close();
                    }

                }


            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 微信分销员，获取佣金、提现完成、可提现采集单
        /// </summary>
        /// <param name="vipNo">分销员卡号</param>
        /// <returns></returns>
        public string PromWxsfDistributionIncome(string vipNo)
        {
            // Returns a distributor's commission and income totals. commission and settlement both
            // receive the commission available for the configured day count, and income comes from
            // getIncomeAmt; the member may be given by card or mobile number.
            ResultResponse<VipFxInfo> result = new ResultResponse<VipFxInfo>();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                GVipInfoBll bll = new GVipInfoBll();
                if (spCont.Gparam == null)
                {
                    result.data = null;
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                    return JsonConvert.SerializeObject(result);
                }

                int days = 0;


                if (string.IsNullOrWhiteSpace(vipNo))
                {
                    result.data = null;
                    result.ErrorCode = "0";
                    result.ErrorMessage = "分销员卡号不能为空！";
                    return JsonConvert.SerializeObject(result);

                }
                if (!spCont.Gparam.IsConnectServer)
                {
                    result.data = null;
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                    return JsonConvert.SerializeObject(result);
                }

                string strValue = GFunc.GetLocalSysValue(spCont.Gparam.BranchNo, "FXConsumeAfterDay");
                if (!string.IsNullOrEmpty(strValue) && strValue != "")
                {
                    days = SISString.TryInt(strValue);
                }

                t_zt_vip_info vip = new t_zt_vip_info();
                if (spCont.Gparam.Yun_YesOrNo == "1")
                {
                    var yun = new YunVipBll();
                    vip = yun.GetVipInfoMod(vipNo);
                    if (vip == null)
                    {
                        vip = yun.GetVipInfoModByMobile(vipNo);
                    }
                }
                else
                {
                    vip = bll.GetVipInfoModByVipNoMobile(vipNo);
                }

                if ((vip == null )||(vip != null && string.IsNullOrEmpty(vip.vip_no)))
                {
                    result.data = null;
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请输入正确的分销员卡号，卡号不存在！";
                    return JsonConvert.SerializeObject(result);
                }

                VipFxInfo iteam = new VipFxInfo();
                iteam.commission = bll.getCommissionAmt(vipNo, days);
                iteam.settlement = iteam.commission;
                iteam.income = bll.getIncomeAmt(vipNo);
                result.data = iteam;
                result.ErrorCode = "1";
                result.ErrorMessage = "";
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                result.data = null;
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                return JsonConvert.SerializeObject(result);
            }

            return JsonConvert.SerializeObject(result);
        }

        public string PromPOSCountVipAcc(List<t_rm_saleflow> listSaleflow, List<t_rm_payflow> listPayflow, string vipNo)
        {
            // Computes the points a sale earns without saving them. It needs a member number and
            // at least one payment line belonging to that member, then loads the member from the
            // cloud, the server or the sale data, and ComputerVipPiont fills a points flow that is
            // returned serialized in ErrorMessage.
            SpContext spCont = SpContext.GetMcContext();
            ResultClass result = new ResultClass();
            if (spCont.Gparam == null)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = "请先调用类库函数Init初始化！";
                return JsonConvert.SerializeObject(result);
            }

            // ErrorCode "2" marks a sale that earns no points, separate from the "0" failure code.
            if (string.IsNullOrWhiteSpace(vipNo) || vipNo.Length == 0)
            {
                result.ErrorCode = "2";
                result.ErrorMessage = "此单没有会员！不积分！";
                return JsonConvert.SerializeObject(result);
            }

            // A payment line belongs to the member when its vip_no matches, or when vip_no is
            // blank and its card_no matches.
            List<t_rm_payflow> tempPays = listPayflow.FindAll(delegate (t_rm_payflow a)
            {
                return a.vip_no == vipNo || (string.IsNullOrWhiteSpace(a.vip_no) && a.card_no == vipNo);
            });

            if (tempPays == null || tempPays.Count == 0)
            {
                result.ErrorCode = "2";
                result.ErrorMessage = "此单输入的卡号与单内卡号不相符！不积分！";
                return JsonConvert.SerializeObject(result);
            }

            t_zt_vip_info vipInfo = new t_zt_vip_info();
            t_zt_vip_acc_flow accFlow = new t_zt_vip_acc_flow();
            // The calculator is built from the sale and payment lists, and offline the member is
            // also read through it.
            GVipAccBll _vipaccBLL = new GVipAccBll(listSaleflow, listPayflow);

            if (spCont.Gparam.Yun_YesOrNo == "1")
            {
                YunVipBll yun = new YunVipBll();
                vipInfo = yun.GetVipInfoMod(vipNo);

            }
            else if (spCont.Gparam.IsConnectServer)
            {
                GVipInfoBll bll = new GVipInfoBll();
                vipInfo = bll.GetVipInfoMod(vipNo, true);
            }
            else
            {
                vipInfo = _vipaccBLL.GetVipInfoMod(vipNo);
            }

            _vipaccBLL.ComputerVipPiont(vipInfo, ref accFlow);

            result.ErrorCode = "1";
            result.ErrorMessage = JsonConvert.SerializeObject(accFlow);
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 会员货品查询
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string POSVipQuery(string json)
        {
            // Shows the member lookup form, also offline. OK returns "1" with the chosen member
            // serialized in ErrorMessage; any other dialog result returns "0".
            PromSetClass parm = new PromSetClass();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            if (frmPOSOpen(json, ref result, ref parm, ref spCont))
            {
                if (fmVipQuery == null || fmVipQuery.IsDisposed)
                {
                    fmVipQuery = new FrmVipQuery(parm.grantString);
                    fmVipQuery.Text = spCont.Gparam.ProductName;
                }
                else
                {
                    fmVipQuery.Activate();
                }

                // ShowDialog runs in both branches, so an existing form is also shown modally
                // after being activated.
                if (fmVipQuery.ShowDialog() != DialogResult.OK)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "取消录入会员！";
                }
                else
                {
                    result.ErrorCode = "1";
                    string kz = JsonConvert.SerializeObject(fmVipQuery.RetVipInfo);
                    result.ErrorMessage = kz;
                }
                fmVipQuery.Dispose();
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 会员积分
        /// </summary>
        /// <param name="json"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public string POSVipAccMod(string json, string title)
        {
            // Opens the points form with the grant string and a caller-supplied title; the result
            // reflects only the frmOpen check.
            PromSetClass parm = new PromSetClass();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            if (frmOpen(json, ref result, ref parm, ref spCont))
            {
                if (fmVipAcc == null || fmVipAcc.IsDisposed)
                {
                    fmVipAcc = new FrmVipAccMod(parm.grantString, title);
                    fmVipAcc.ShowDialog();
                }
                else
                {
                    fmVipAcc.Activate();
                }

                fmVipAcc.Dispose();
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 会员卡消费
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSVIPPay(string json, List<t_rm_saleflow> saleFlow)
        {
            // Opens the stored-value payment form for a POS sale with the sale lines and the
            // request fields. OK returns "1" with the form's rtnList serialized in ErrorMessage;
            // cancel returns "0". Parsing and the Init and connection checks happen inside this
            // method's own try.
            POSVipSalePay parm = new POSVipSalePay();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                parm = JsonConvert.DeserializeObject<POSVipSalePay>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    if (VipSavPay == null || VipSavPay.IsDisposed)
                    {
                        VipSavPay = new FrmPOSVIPSavPay(parm.states, parm.saleAmt, parm.payAmt, parm.vipNo, parm.branchNo, parm.flowNo, parm.retFlowNo, parm.operId, saleFlow);
                        if (VipSavPay.ShowDialog() != DialogResult.OK)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "取消储值卡支付！";
                        }
                        else
                        {

                            result.ErrorCode = "1";
                            string kz = JsonConvert.SerializeObject(VipSavPay.rtnList);
                            result.ErrorMessage = kz;
                        }
                    }
                    else
                    {
                        VipSavPay.Activate();
                    }
                    VipSavPay.Dispose();
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 更新会员消费数据
        /// </summary>
        /// <param name="vipNo"></param>
        public void SetVipLimit(string vipNo)
        {
            // Passes the card number to SetSaleLimit without checking Init or the card number.
            GVipAccBll bll = new GVipAccBll();
            bll.SetSaleLimit(vipNo);
        }

        /// <summary>
        /// 积分转储值金额
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string VipAccToSavAmt(string json)
        {

            // Opens the points-to-stored-value form once frmOpen passes; the result reflects only
            // that check.
            PromSetClass parm = new PromSetClass();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            if (frmOpen(json, ref result, ref parm, ref spCont))
            {
                if (VipAccToSav == null || VipAccToSav.IsDisposed)
                {
                    VipAccToSav = new FrmVipAccToSavAmt(parm.grantString);
                    VipAccToSav.Text = spCont.Gparam.ProductName;
                    VipAccToSav.ShowDialog();
                }
                else
                {
                    VipAccToSav.Activate();
                }
                VipAccToSav.Dispose();
            }

            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// 积分支付
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSVIPAccPay(string json)
        {
            // Opens the points payment form. OK returns "1" with the card number, the paid amount
            // and a memo taken from the form, serialized in ErrorMessage; cancel returns "0".
            POSVIPAccPay parm = new POSVIPAccPay();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                parm = JsonConvert.DeserializeObject<POSVIPAccPay>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    if (VipAccPay == null || VipAccPay.IsDisposed)
                    {
                        VipAccPay = new FrmPOSVIPAccPay(parm.vipNo, parm.payAmt, parm.branchNo, parm.flowNo, parm.operId);
                        if (VipAccPay.ShowDialog() != DialogResult.OK)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "取消会员卡积分支付！";
                        }
                        else
                        {

                            result.ErrorCode = "1";

                            POSVIPAccPayRtn objPays = new POSVIPAccPayRtn();
                            objPays.vipNo = VipAccPay.AccVipNo;
                            objPays.accPayAmt = VipAccPay.AccVipAmt;
                            objPays.retMemo = VipAccPay.AccVipMemo;
                            string kz = JsonConvert.SerializeObject(objPays);
                            result.ErrorMessage = kz;
                        }
                    }
                    else
                    {
                        VipAccPay.Activate();
                    }
                    VipAccPay.Dispose();
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 还原会员卡积分支付积分
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string PromPOSVIPCancelAccPay(string json)
        {
            // Gives back points used in a points payment. The current points come from the cloud
            // or the server, a flow row of type 8 adds parm.accNum to them and records the paid
            // amount, and the balance is then updated from that row. Both writes use the server
            // business object even in cloud mode.
            POSVIPAccPay parm = new POSVIPAccPay();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                parm = JsonConvert.DeserializeObject<POSVIPAccPay>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    GVipAccBll bll = new GVipAccBll();
                    YunVipBll yun = new YunVipBll();
                    GVipInfoBll vipBll = new GVipInfoBll();
                    decimal decVipAcc = 0;
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        decVipAcc = yun.GetVipAcc(parm.vipNo);
                    }
                    else
                    {
                        decVipAcc = vipBll.GetVipAccNum(parm.vipNo);
                    }

                    t_zt_vip_acc_flow _item = new t_zt_vip_acc_flow();
                    _item.vip_no = parm.vipNo;
                    _item.branch_no = parm.branchNo;
                    _item.oper_type = "8";
                    _item.oper_id = parm.operId;
                    _item.oper_date = DateTime.Now;
                    _item.flow_no = parm.flowNo;
                    _item.acc_num = parm.accNum;
                    _item.old_accnum = decVipAcc;
                    // For example 40 current points and 25 returned give a new balance of 65.
                    _item.new_accnum = decVipAcc + parm.accNum;
                    _item.after_num = parm.payAmt;
                    _item.memo = "会员[" + parm.vipNo + "]==积分支付积分[" + parm.accNum.ToString("0.00") + "]==取消支付";
                    _item.branchNo = parm.branchNo;
                    _item.sale_amt = 0;
                    if (bll.Insert(_item) <= 0)
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "取消会员卡积分支付失败！";
                    }
                    else
                    {

                        if (bll.SetVipAccNum(_item) <= 0)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "取消会员卡积分支付失败！更新积分信息失败！";
                        }
                        else
                        {
                            result.ErrorCode = "1";
                            result.ErrorMessage = "取消会员卡积分支付成功！";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }


            return JsonConvert.SerializeObject(result);
        }
        public string PromPOSPlusVIPPurchase(string json)
        {
            // Opens the PLUS purchase form for the member described in the request, together with
            // the salesperson and shift number.
            POSPlusVIPGM parm = new POSPlusVIPGM();
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();

            try
            {
                parm = JsonConvert.DeserializeObject<POSPlusVIPGM>(json);

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else if (!spCont.Gparam.IsConnectServer)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "必须在联网状态下才可使用该功能！";
                }
                else
                {
                    if (plusGM == null || plusGM.IsDisposed)
                    {
                        // The form receives a member record built only from the request fields,
                        // not one read from storage.
                        t_zt_vip_info vipInfo = new t_zt_vip_info();
                        vipInfo.vip_no = parm.vipNo;
                        vipInfo.vip_name = parm.vipName;
                        vipInfo.social_id = parm.socialId;
                        vipInfo.mobile = parm.mobile;
                        vipInfo.type_no = parm.vipType;
                        plusGM = new FrmPOSPlusPurchase(vipInfo, parm.saleMan, parm.shiftNo);
                        // The result is "0" (cancelled) unless the dialog returns OK.
                        if (plusGM.ShowDialog() != DialogResult.OK)
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "取消购买PLUS会员！";
                        }
                        else
                        {
                            result.ErrorCode = "1";
                            result.ErrorMessage = "";
                        }
                    }
                    else
                    {
                        plusGM.Activate();
                    }
                    plusGM.Dispose();

                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }


            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// POS机保存小票共通方式
        /// </summary>
        /// <param name="listSaleflow"></param>
        /// <param name="vipNo"></param>
        /// <param name="retFlowNo"></param>
        public string PromPOSPlusVipSaleSum(List<t_rm_saleflow> listSaleflow, string vipNo, string retFlowNo)
        {
            // Records a PLUS member's sale: it totals the lines sold at PLUS prices per item,
            // computes a rebate from the plan active today, saves the totals, and writes the
            // rebate as a special stored-value credit or, for a return, reverses the original
            // receipt's rebate. When a rebate is written, ErrorMessage holds its amount with two
            // decimals. IsConnectServer chooses between server and SQLite.
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();
            try
            {

                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                    return JsonConvert.SerializeObject(result);
                }
                else
                {
                    GPlusVipBll bll = new GPlusVipBll();
                    GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);

                    if (string.IsNullOrEmpty(vipNo))
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "未录入会员！";
                        return JsonConvert.SerializeObject(result);
                    }

                    bool blnCheck = false;
                    if (spCont.Gparam.IsConnectServer)
                    {
                        blnCheck = bll.GetPlusVipCheckData(vipNo);
                    }
                    else
                    {
                        blnCheck = ldb.GetPlusVipCheckData(vipNo);
                    }
                    // Non-PLUS members are rejected before any totals or rebates are computed.
                    if (!blnCheck)
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "该会员未购买PLUS会员！";
                        return JsonConvert.SerializeObject(result);
                    }

                    //检查当前消费方案

                    string planNo = string.Empty;
                    if (spCont.Gparam.IsConnectServer)
                    {
                        planNo = bll.GetPlusVipTodayTakePlan(vipNo);
                    }
                    else
                    {
                        planNo = ldb.GetPlusVipTodayTakePlan(vipNo);
                    }

                    DataTable dtRebate = null;
                    t_zt_vip_plusplan plan = null;
                    decimal rebateAmt = 0.00m;
                    // Without a plan for today, or when the plan cannot be loaded, no rebate is
                    // computed; rebate items are loaded only for plan rebate_flag values other
                    // than 0 and 9.
                    if (!string.IsNullOrEmpty(planNo))
                    {
                        if (spCont.Gparam.IsConnectServer)
                        {
                            plan = bll.GetPlusVipPlan(planNo);
                        }
                        else
                        {
                            plan = ldb.GetPlusVipPlan(planNo);
                        }
                        if (plan == null || string.IsNullOrEmpty(plan.plus_planno))
                        {
                            LogWriter.WriteLog("当前生效方案信息未查询到，已过期或已终止！", false);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(plan.rebate_flag) && plan.rebate_flag != "0" && plan.rebate_flag != "9")
                            {
                                if (spCont.Gparam.IsConnectServer)
                                {
                                    dtRebate = bll.GetPlusVipPlanItems(plan.plus_planno);
                                }
                                else
                                {
                                    dtRebate = ldb.GetPlusVipPlanItems(plan.plus_planno);
                                }
                            }
                        }
                    }

                    List<t_zt_vip_plus_iteminfo> plusPrice = null;
                    if (spCont.Gparam.IsConnectServer)
                    {
                        plusPrice = bll.GetPlusVipDisPrice(spCont.Gparam.BranchNo);
                    }
                    else
                    {
                        plusPrice = ldb.GetPlusVipDisPrice(spCont.Gparam.BranchNo);
                    }

                    List<POSPlusVipSale> sales = new List<POSPlusVipSale>();

                    foreach (t_rm_saleflow saleflow in listSaleflow)
                    {

                        if (plusPrice != null)
                        {
                            // A line counts towards the PLUS totals only when its item is in the
                            // PLUS price list at a price equal to the line's sale price; lines of
                            // the same item are merged into one total.
                            if (plusPrice.FindAll(p => p.item_no == saleflow.item_no && p.plus_price == saleflow.sale_price).Count > 0)
                            {
                                List<POSPlusVipSale> _sales = sales.FindAll(a => a.itemNo == saleflow.item_no);
                                if (sales.Count > 0 && _sales.Count > 0)
                                {
                                    _sales[0].saleQty += saleflow.sale_qnty;
                                    _sales[0].saleAmt += saleflow.sale_money;
                                }
                                else
                                {
                                    POSPlusVipSale sale = new POSPlusVipSale();
                                    sale.itemNo = saleflow.item_no;
                                    sale.vipNo = vipNo;
                                    sale.saleQty = saleflow.sale_qnty;
                                    sale.saleAmt = saleflow.sale_money;
                                    sales.Add(sale);
                                }
                            }
                        }


                        decimal rebaseRate = 0.00m;

                        // A rate applies when rebate items were loaded, or when the plan uses one
                        // flat rate, flag 0, that is not zero.
                        if ((dtRebate != null && dtRebate.Rows.Count > 0) || (plan != null && plan.rebate_flag == "0" && plan.rebate_rate != 0))
                        {

                            DataRow[] drs = null;
                            switch (plan.rebate_flag)
                            {
                                // Flag 0 applies the plan's own rate to every line.
                                case "0": rebaseRate = plan.rebate_rate; break;
                                // Flag 1 matches by item class; when the full class number has no
                                // row, it retries with the number shortened by two characters at a
                                // time, so class 010203 tries 010203, then 0102, then 01.
                                case "1":
                                    drs = dtRebate.Select("rebate_flag='1' and type_no='" + saleflow.item_clsno.Trim() + "'");
                                    if (drs.Length <= 0)
                                    {
                                        int _len = saleflow.item_clsno.Length / 2;
                                        string tNo = saleflow.item_clsno;
                                        for (int i = 1; i < _len; i++)
                                        {
                                            string _tNo = tNo.Substring(0, tNo.Length - i * 2);
                                            drs = dtRebate.Select("rebate_flag='1' and type_no='" + _tNo.Trim() + "'");
                                            if (drs.Length > 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (drs.Length <= 0)
                                    {
                                        // continue skips to the next sale line, so a line without
                                        // a matching rebate row adds nothing to the rebate.
                                        continue;
                                    }
                                    rebaseRate = SISString.TryDec(drs[0]["rebate_rate"]);
                                    break;
                                // Flags 2, 3 and 4 match exactly, by brand, item number and main
                                // supplier respectively.
                                case "2":
                                    drs = dtRebate.Select("rebate_flag='2' and type_no='" + saleflow.item_brand.Trim() + "'");
                                    if (drs.Length <= 0)
                                    {
                                        continue;
                                    }
                                    rebaseRate = SISString.TryDec(drs[0]["rebate_rate"]);
                                    break;
                                case "3":
                                    drs = dtRebate.Select("rebate_flag='3' and type_no='" + saleflow.item_no.Trim() + "'");
                                    if (drs.Length <= 0)
                                    {
                                        continue;
                                    }
                                    rebaseRate = SISString.TryDec(drs[0]["rebate_rate"]);
                                    break;
                                case "4":
                                    drs = dtRebate.Select("rebate_flag='4' and type_no='" + saleflow.main_supcust.Trim() + "'");
                                    if (drs.Length <= 0)
                                    {
                                        continue;
                                    }
                                    rebaseRate = SISString.TryDec(drs[0]["rebate_rate"]);
                                    break;
                                default: rebaseRate = 0.00m; break;

                            }

                            // The rebate sums sale money times rate; lines of 100 at 0.05 and 40
                            // at 0.1 give 9.
                            rebateAmt = rebateAmt + saleflow.sale_money * rebaseRate;
                        }

                    }

                    bool blnBack = false;
                    List<t_zt_vip_savgiv_flow> listFlow = null;
                    // A credit flow is created only when the total rebate is positive.
                    if (rebateAmt > 0)
                    {
                        listFlow = new List<t_zt_vip_savgiv_flow>();
                        t_zt_vip_savgiv_flow flow = new t_zt_vip_savgiv_flow();
                        flow.vip_no = vipNo;
                        flow.branch_no = spCont.Gparam.BranchNo;
                        flow.givamt_type = "0";
                        flow.flow_id = 1;
                        if (plan.spec_flag == "1" && plan.check_flag == "0")
                        {
                            flow.limit_type = "C";
                        }
                        else if (plan.spec_flag == "1" && plan.check_flag == "1")
                        {
                            flow.limit_type = "P";
                        }
                        else if (plan.spec_flag == "1" && plan.check_flag == "2")
                        {
                            flow.limit_type = "I";
                        }
                        else
                        {
                            flow.limit_type = "";
                        }

                        if (!string.IsNullOrEmpty(flow.limit_type))
                        {
                            flow.check_cls = plan.check_items;
                        }
                        else
                        {
                            flow.check_cls = "";
                        }

                        flow.pay_rate = 100;
                        // The first sale line decides the direction: sell_way B makes the credit
                        // negative and switches to the return path.
                        if (listSaleflow[0].sell_way == "B")
                        {
                            flow.giv_amt = Math.Abs(rebateAmt) * -1;
                            blnBack = true;
                        }
                        else
                        {
                            flow.giv_amt = Math.Abs(rebateAmt);
                        }

                        // The credit runs from the start of today to the end of the day valid_days
                        // from now, so valid_days 30 lasts through the 30th day after today.
                        flow.begin_date = SISString.TryDateTime(DateTime.Now.Date.ToString("yyyy-MM-dd") + " 00:00:00");
                        flow.end_date = SISString.TryDateTime(DateTime.Now.AddDays(plan.valid_days).Date.ToString("yyyy-MM-dd") + " 23:59:59");
                        flow.oper_id = spCont.Gparam.OperId;
                        flow.oper_date = System.DateTime.Now;
                        flow.plan_no = plan.plus_planno;
                        flow.memo = "PLUS会员购物返利";
                        flow.add_flowno = listSaleflow[0].flow_no;
                        listFlow.Add(flow);
                    }

                    // Sales totals are saved before the rebate, and a failure there returns at
                    // once without writing the rebate.
                    if (sales != null && sales.Count > 0)
                    {
                        bool blnSale = false;
                        if (spCont.Gparam.IsConnectServer)
                        {
                            blnSale = bll.POSSavePlusVipSale(sales);
                        }
                        else
                        {
                            blnSale = ldb.POSSavePlusVipSale(sales);
                        }
                        if (blnSale)
                        {
                            result.ErrorCode = "1";
                            result.ErrorMessage = "";
                        }
                        else
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "汇总数据写入失败！请查看错误日志信息！";
                            return JsonConvert.SerializeObject(result);
                        }
                    }

                    if (listFlow != null && listFlow.Count > 0)
                    {
                        bool blnIn = false;
                        if (spCont.Gparam.IsConnectServer)
                        {
                            GVipSundryBll vipfx = new GVipSundryBll();
                            if (blnBack)
                            {
                                // For a return, the amount already spent from the original rebate
                                // is looked up first; when positive, the cashier is told and the
                                // negative credit shrinks by it, so a rebate of 9 with 4 used
                                // becomes -5.
                                var convert_amount = vipfx.PlusVipSavingZXReturnCheck(listFlow[0].vip_no, listFlow[0].branch_no, retFlowNo);
                                if (convert_amount > 0)
                                {
                                    MsgBox.Show("退款单原返利数据已使用，支付金额[" + convert_amount.ToString("0.00") + "]，请于客户协商退款金额！");
                                    listFlow[0].giv_amt = Math.Abs(rebateAmt - convert_amount) * -1;
                                }
                                blnIn = vipfx.SaveVipSavingZXReturn(listFlow[0].vip_no, listFlow[0].branch_no, listFlow[0].add_flowno, retFlowNo);
                            }
                            else
                            {
                                blnIn = vipfx.SaveVipSavingZXAdd(listFlow);
                            }
                        }
                        else
                        {
                            if (blnBack)
                            {
                                var convert_amount = ldb.PlusVipSavingZXReturnCheck(listFlow[0].vip_no, listFlow[0].branch_no, retFlowNo);
                                if (convert_amount > 0)
                                {
                                    MsgBox.Show("退款单原返利数据已使用，支付金额[" + convert_amount.ToString("0.00") + "]，请于客户协商退款金额！");
                                    listFlow[0].giv_amt = Math.Abs(rebateAmt - convert_amount) * -1;
                                }
                                blnIn = ldb.SaveVipSavingZXReturn(listFlow[0].vip_no, listFlow[0].branch_no, listFlow[0].add_flowno, retFlowNo);
                            }
                            else
                            {
                                blnIn = ldb.SaveVipSavingZXAdd(listFlow);
                            }
                        }
                        if (blnIn)
                        {
                            if (blnBack)
                            {
                                // For a return the reported amount is the possibly reduced
                                // negative credit, otherwise the positive rebate.
                                rebateAmt = listFlow[0].giv_amt;
                            }
                            result.ErrorCode = "1";
                            result.ErrorMessage = rebateAmt.ToString("F2");
                        }
                        else
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "写返利专项充值记录失败！请查看错误日志信息！";
                            return JsonConvert.SerializeObject(result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取PLUS会员自然月消费金额
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum"></param>
        /// <returns></returns>
        public string PromPOSGetPlusVipMonthSale(string vipNo, string colum, string itemNo = "")
        {
            // Returns a PLUS member's calendar-month total for the given column, optionally for
            // one item, as a two-decimal string in ErrorMessage; IsConnectServer chooses between
            // server and SQLite.
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();
            try
            {
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else
                {
                    GPlusVipBll bll = new GPlusVipBll();
                    GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                    decimal amt = 0.00m;
                    if (spCont.Gparam.IsConnectServer)
                    {
                        amt = bll.GetPlusVipMonthSale(vipNo, colum, itemNo);
                    }
                    else
                    {
                        amt = ldb.GetPlusVipMonthSale(vipNo, colum, itemNo);
                    }
                    result.ErrorCode = "1";
                    result.ErrorMessage = amt.ToString("F2");
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }
        /// <summary>
        /// 获取PLUS会员自然年消费金额
        /// </summary>
        /// <param name="vipNo"></param>
        /// <param name="colum"></param>
        /// <returns></returns>
        public string PromPOSGetPlusVipYearSale(string vipNo, string colum, string itemNo = "")
        {
            // Same as the monthly query but for the calendar year.
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();
            try
            {
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else
                {
                    GPlusVipBll bll = new GPlusVipBll();
                    GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);
                    decimal amt = 0.00m;
                    if (spCont.Gparam.IsConnectServer)
                    {
                        amt = bll.GetPlusVipYearSale(vipNo, colum, itemNo);
                    }
                    else
                    {
                        amt = ldb.GetPlusVipYearSale(vipNo, colum, itemNo);
                    }
                    result.ErrorCode = "1";
                    result.ErrorMessage = amt.ToString("F2");
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 据按总店设置，获取本门店会员购物车内PLUS会员有优惠的商品不参与其他促销及平台优惠
        /// </summary>        
        /// <returns></returns>
        public string PromPOSGetPlusVipSaleDis()
        {
            // Returns the PLUS price list of the POS branch serialized into ErrorMessage, which is
            // the JSON text null when no list comes back.
            ResultClass result = new ResultClass();
            SpContext spCont = SpContext.GetMcContext();
            try
            {
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else
                {
                    GPlusVipBll bll = new GPlusVipBll();
                    GLocalDBBll ldb = new GLocalDBBll(spCont.sqliteHelp);

                    List<t_zt_vip_plus_iteminfo> plusPrice = null;

                    if (spCont.Gparam.IsConnectServer)
                    {
                        plusPrice = bll.GetPlusVipDisPrice(spCont.Gparam.BranchNo);
                    }
                    else
                    {
                        plusPrice = ldb.GetPlusVipDisPrice(spCont.Gparam.BranchNo);
                    }

                    result.ErrorCode = "1";
                    result.ErrorMessage = JsonConvert.SerializeObject(plusPrice);
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);

        }

        /// <summary>
        /// 获取POS机系统设置值
        /// </summary>
        /// <param name="asSysId"></param>
        /// <returns></returns>
        public string ProPOSGetSystem(string asType, string asSysId)
        {
            // Init reads the cloud settings through this wrapper over GFunc.GetSysValue.
            return GFunc.GetSysValue(asType, asSysId);
        }

        /// <summary>
        /// Returns true for an 11-digit number that starts with 1 followed by a digit from 3 to 9,
        /// such as 13800000000; shorter input is refused before the pattern is tried.
        /// </summary>
        private bool IsMobileCheck(string value)
        {
            if (value.Length < 11)
            {
                return false;
            }

            string RegexStr = "^1[3456789]\\d{9}$";
            Regex newRegex = new Regex(RegexStr);
            if (newRegex.IsMatch(value))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Outside cloud mode, encrypts stored values on the server: when GetVipAccCheckEncrypt
        /// returns true, each row's sale and surplus totals are encrypted, and when
        /// GetVipInfoMobileEncrypt returns true, each member's mobile number is encrypted; each
        /// list is written back in a single call. Any exception, including a missing Init, is
        /// logged and returns false.
        /// </summary>
        public bool InitVipPhoneAndAccSum()
        {

            SpContext spCont;
            try
            {
                spCont = SpContext.GetMcContext();
                if (spCont.Gparam.Yun_YesOrNo != "1")
                {
                    GVipAccBll bll = new GVipAccBll();
                    if (bll.GetVipAccCheckEncrypt())//检测是否已经加密
                    {
                        System.Data.DataTable gyszDt = bll.GetVipAccSumInfo();
                        if (gyszDt != null && gyszDt.Rows.Count > 0)
                        {
                            List<t_zt_vip_accsum> VipAccSumllt = new List<t_zt_vip_accsum>();
                            foreach (System.Data.DataRow dr1 in gyszDt.Rows)
                            {
                                t_zt_vip_accsum iteam = new t_zt_vip_accsum();
                                iteam.vip_no = SISString.TryStr(dr1["vip_no"]);
                                String Acc_SalenumStr = SISString.TryStr(dr1["sum_salenum"]);
                                iteam.acc_sum = GFunc.StrEncrypt2020(Acc_SalenumStr);
                                String spmAcc_SurplusStr = SISString.TryStr(dr1["sum_surplusnum"]);
                                iteam.surplus_num = GFunc.StrEncrypt2020(spmAcc_SurplusStr);
                                VipAccSumllt.Add(iteam);
                            }
                            bll.SetVipAccSumInfoCrypt(VipAccSumllt);
                        }
                    }
                    GVipInfoBll bllinfo = new GVipInfoBll();
                    if (bllinfo.GetVipInfoMobileEncrypt())//检测是否已经加密
                    {
                        System.Data.DataTable gyszDt = bllinfo.GetVipMobileInfo();
                        if (gyszDt != null && gyszDt.Rows.Count > 0)
                        {
                            List<t_zt_vipmobile> Vipmobilelltinfo = new List<t_zt_vipmobile>();
                            foreach (System.Data.DataRow dr1 in gyszDt.Rows)
                            {
                                t_zt_vipmobile iteam = new t_zt_vipmobile();
                                iteam.vip_no = SISString.TryStr(dr1["vip_no"]);
                                String Acc_SalenumStr = SISString.TryStr(dr1["mobile"]);
                                iteam.vip_mobile = GFunc.StrEncryptPhone(Acc_SalenumStr);
                                Vipmobilelltinfo.Add(iteam);
                            }
                            bllinfo.SetVipMobileCrypt(Vipmobilelltinfo);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                return false;
            }


            return true;
        }

        /// <summary>
        /// 获取会员类型
        /// </summary>
        /// <returns></returns>
        public string PromPOSGetVipType()
        {
            // Reads the member types from the cloud or the server and stores the type number and
            // name pairs through InsertVipType; rows without a type number are skipped. Offline,
            // dt stays null, so the offline message is replaced by the no-types message.
            ResultClass result = new ResultClass();

            try
            {
                SpContext spCont = SpContext.GetMcContext();
                if (spCont.Gparam == null)
                {
                    result.ErrorCode = "0";
                    result.ErrorMessage = "请先调用类库函数Init初始化！";
                }
                else
                {
                    DataTable dt = null;
                    GVipTypeBll bll = new GVipTypeBll();
                    if (spCont.Gparam.Yun_YesOrNo == "1")
                    {
                        YunVipBll yun = new YunVipBll();
                        dt = yun.GetYunVipType();
                    }
                    else if (spCont.Gparam.IsConnectServer)
                    {

                        dt = bll.GetVipType();
                    }
                    else
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "断网状态下不支持！";
                    }


                    if (dt == null || (dt != null && dt.Rows.Count <= 0))
                    {
                        result.ErrorCode = "0";
                        result.ErrorMessage = "没有会员类别信息！";
                    }
                    else
                    {
                        List<ztVipTypeRtn> typeList = new List<ztVipTypeRtn>();
                        foreach (System.Data.DataRow dr1 in dt.Rows)
                        {
                            string strTypeNo = SISString.TryStr(dr1["type_no"]);
                            string strTypeName = SISString.TryStr(dr1["type_name"]);
                            if (!string.IsNullOrEmpty(strTypeNo))
                            {
                                ztVipTypeRtn iteam = new ztVipTypeRtn();
                                iteam.type_no = strTypeNo;
                                iteam.type_name = strTypeName;
                                typeList.Add(iteam);
                            }
                        }

                        if (bll.InsertVipType(typeList))
                        {
                            result.ErrorCode = "1";
                            result.ErrorMessage = "";
                        }
                        else
                        {
                            result.ErrorCode = "0";
                            result.ErrorMessage = "写入类别出错！";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorCode = "0";
                result.ErrorMessage = ex.Message;
                LogWriter.WriteErrLog(ex);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// 获取接口域名
        /// </summary>
        public void GetMerchantDomain()
        {
            // Asks the cloud service for the merchant's API domain. When returnCode is 1000 and a
            // domain is given, https plus the domain is stored encrypted as VipUrl if it differs
            // from the current value, and today's date is saved as CheckUriDomainDate. Errors are
            // only logged, so Init goes on with the earlier URL.
            global::YunVip.Entity.ReVipUriDomainDTO retinfo = null;
            try
            {
                SpContext spCont = SpContext.GetMcContext();
                YunVipBll bll = new YunVipBll();
                retinfo = bll.GetMerchantDomain();
                if (retinfo.returnCode == 1000 && retinfo.dataInfo != null && !string.IsNullOrEmpty(retinfo.dataInfo.uriDomain))
                {
                    string strUrl = string.Empty;
                    strUrl = "https://" + retinfo.dataInfo.uriDomain;

                    // The INI key yunvip_test set to 1 switches the scheme to http.
                    if (GFunc.SIIniFile.GetLocalSysParam("vip", "yunvip_test", "0", spCont.Gparam.IniFilePath) == "1")
                    {
                        strUrl = "http://" + retinfo.dataInfo.uriDomain;
                    }
                    if (SISString.Str2Str(GFunc.StrDecrypt(GFunc.GetSysValue(GFunc.SysType, "VipUrl"))) != strUrl)
                    {
                        GCommonBll.SetSysParm(GFunc.SysType, "VipUrl", "", GFunc.StrEncrypt(strUrl));
                    }
                    GCommonBll.SetSysParm(GFunc.SysType, "CheckUriDomainDate", "", DateTime.Now.ToString("yyyy-MM-dd"));
                }

            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
        }
    }
}
