/*
 * Appends diagnostic text to files in a log folder under appDir when it is set, or under the
 * application's startup path otherwise. WriteErrLog formats an exception and its first inner
 * exception into a dated error file. WriteLog writes a trimmed message either unconditionally or
 * only when an ini switch allows it. WriteRtnData replaces a single file with the latest returned
 * text. Each method opens its own stream, creates the folder and file on demand, writes UTF-8
 * bytes and closes the stream in a finally block, and every exception raised while logging is
 * caught and discarded so a call never fails its caller.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 写日志类
    /// </summary>
    internal static class LogWriter
    {
        /// <summary>
        /// Shared monitor object: WriteErrLog and the ini-gated branch of WriteLog take it, so
        /// their open-append-close sequences run one at a time within this process.
        /// </summary>
        static object lockFlag = new object();
        /// <summary>
        /// Root folder for all log output; an empty string selects Application.StartupPath instead.
        /// Every method reads its Length, so it has to stay non-null.
        /// </summary>
        public static string appDir = string.Empty;

        /// <summary>
        /// Does nothing for a null exception; otherwise builds one text record under the lock and
        /// appends it to PubVIPErrLog\yyyyMMdd.log, so a new file starts with each local calendar
        /// day.
        /// </summary>
        internal static void WriteErrLog(Exception ex)
        {
            if (ex != null)
            {
                lock (lockFlag)
                {
                    FileStream fs = null;
                    // Any failure from here on, such as a missing permission or a file held by
                    // another process, lands in the empty catch and the record is silently
                    // dropped.
                    try
                    {
                        string folder = string.Empty;
                        if (appDir.Length > 0)//客户端前台
                        {
                            folder = Path.Combine(appDir, "PubVIPErrLog");
                        }
                        else
                        {
                            folder = Path.Combine(Application.StartupPath, "PubVIPErrLog");
                        }
                        string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log");
                        // The folder is created first because File.Create and File.Open fail when
                        // the directory does not exist.
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }
                        if (!File.Exists(path))
                        {
                            fs = File.Create(path);
                        }
                        else
                        {
                            // Resetting attributes to Normal clears a read-only flag that would
                            // otherwise make the append open fail.
                            File.SetAttributes(path, FileAttributes.Normal);
                            // Append mode positions the stream at the end, so earlier records in
                            // the same day's file are kept.
                            fs = File.Open(path, FileMode.Append);
                        }
                        if (fs != null)
                        {
                            //写入当前时间和日期
                            StringBuilder fsString = new StringBuilder();
                            fsString.Append("出现时间：\r\n");
                            // The timestamp goes down to milliseconds (fff), so records written
                            // within the same second still carry distinct times.
                            fsString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));

                            fsString.Append("\r\n异常类型：\r\n");
                            fsString.Append(ex.GetType().ToString());
                            fsString.Append("\r\n异常信息：\r\n");
                            // Each heading is written even when its value is empty or null, so
                            // every record has the same sequence of labelled sections.
                            if (!string.IsNullOrEmpty(ex.Message))
                            {
                                fsString.Append(ex.Message);
                            }
                            fsString.Append("\r\n异常方法：\r\n");
                            if (ex.TargetSite != null && !string.IsNullOrEmpty(ex.TargetSite.Name))
                            {
                                fsString.Append(ex.TargetSite.Name);
                            }
                            fsString.Append("\r\n异常堆栈：\r\n");
                            if (!string.IsNullOrEmpty(ex.StackTrace))
                            {
                                fsString.Append(ex.StackTrace);
                            }

                            // Only the first level of InnerException is recorded; exceptions
                            // nested deeper than that are not written.
                            if (ex.InnerException != null)
                            {
                                fsString.Append("\r\n\r\nInnerException异常信息：\r\n");
                                if (!string.IsNullOrEmpty(ex.InnerException.Message))
                                {
                                    fsString.Append(ex.InnerException.Message);
                                }
                                fsString.Append("\r\nInnerException异常方法：\r\n");
                                if (ex.InnerException.TargetSite != null && !string.IsNullOrEmpty(ex.InnerException.TargetSite.Name))
                                {
                                    fsString.Append(ex.InnerException.TargetSite.Name);
                                }
                                fsString.Append("\r\nInnerException异常堆栈：\r\n");
                                if (!string.IsNullOrEmpty(ex.InnerException.StackTrace))
                                {
                                    fsString.Append(ex.InnerException.StackTrace);
                                }
                            }

                            // A dashed line and a blank line close each record so consecutive
                            // records in the file stay apart.
                            fsString.Append("\r\n--------------------------------------------------------------------\r\n");
                            fsString.Append("\r\n");

                            // Encoding.UTF8.GetBytes emits no byte-order mark, so each append adds
                            // only the record's own UTF-8 bytes.
                            byte[] buffer = Encoding.UTF8.GetBytes(fsString.ToString());
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Flush();
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Closing is wrapped in its own try so a failure while releasing the
                        // handle is also swallowed and cannot escape the finally block.
                        try
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// 写INFO日志
        /// </summary>
        /// <param name="msg"></param>
        internal static void WriteLog(string msg, bool checkDebug = false)
        {
            // Null or empty messages are ignored. A message of only spaces passes this check, is
            // trimmed to an empty string and is still written with its timestamp.
            if (!string.IsNullOrEmpty(msg))
            {
                msg = msg.Trim();
                // With checkDebug true the entry goes to PubVIPLog\yyyyMMdd.log regardless of the
                // ini switch, and the method then returns.
                if (checkDebug)//强制写
                {
                    //写日志
                    FileStream fs = null;
                    try
                    {
                        string folder = string.Empty;
                        if (appDir.Length > 0)
                        {
                            folder = Path.Combine(appDir, "PubVIPLog");
                        }
                        else
                        {
                            folder = Path.Combine(Application.StartupPath, "PubVIPLog");
                        }
                        string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log");
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }
                        if (!File.Exists(path))
                        {
                            fs = File.Create(path);
                        }
                        else
                        {
                            File.SetAttributes(path, FileAttributes.Normal);
                            fs = File.Open(path, FileMode.Append);
                        }
                        if (fs != null)
                        {
                            //写入当前时间和日期
                            StringBuilder fsString = new StringBuilder();
                            // Forced entries start with a line break, then the time label and
                            // timestamp, then the message; no separator follows, so the next
                            // entry's leading line break divides them.
                            fsString.Append("\r\n时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff") + "\r\n");
                            fsString.Append(msg.Trim());

                            byte[] buffer = Encoding.UTF8.GetBytes(fsString.ToString());
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Flush();
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        try
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                        catch (Exception) { }
                    }
                    // Returning here keeps a forced message from being written a second time by
                    // the gated branch below.
                    return;
                }
                // The gated branch runs only when the viplog value in the vip section of the ini
                // file at the context's IniFilePath is anything other than exactly "0"; this
                // lookup happens on every call, before the lock is taken.
                if (GFunc.SIIniFile.GetLocalSysParam("vip", "viplog", "0", SpContext.GetMcContext().Gparam.IniFilePath) == "0")
                {
                    return;
                }
                lock (lockFlag)
                {
                    FileStream fs = null;
                    try
                    {
                        string folder = string.Empty;
                        if (appDir.Length > 0)
                        {
                            folder = Path.Combine(appDir, "PubVIPLog");
                        }
                        else
                        {
                            folder = Path.Combine(Application.StartupPath, "PubVIPLog");
                        }
                        // Gated entries use a separate _info.log file in the same folder, so
                        // forced and gated messages for one day never share a file.
                        string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + "_info.log");
                        if (!Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }
                        if (!File.Exists(path))
                        {
                            fs = File.Create(path);
                        }
                        else
                        {
                            File.SetAttributes(path, FileAttributes.Normal);
                            fs = File.Open(path, FileMode.Append);
                        }
                        if (fs != null)
                        {
                            //写入当前时间和日期
                            StringBuilder fsString = new StringBuilder();
                            // Gated entries hold the time label, timestamp, message label and
                            // message, then the same dashed separator used by error records.
                            fsString.Append("时间：\r\n");
                            fsString.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
                            fsString.Append("日志信息：\r\n");
                            fsString.Append(msg.Trim());
                            fsString.Append("\r\n--------------------------------------------------------------------\r\n");
                            fsString.Append("\r\n");

                            byte[] buffer = Encoding.UTF8.GetBytes(fsString.ToString());
                            fs.Write(buffer, 0, buffer.Length);
                            fs.Flush();
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        try
                        {
                            if (fs != null)
                            {
                                fs.Close();
                                fs.Dispose();
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// 写平台返回数据日志
        /// </summary>
        /// <param name="strRtn"></param>
        internal static void WriteRtnData(string strRtn)
        {
            // Null, empty and whitespace-only text is skipped.
            if (strRtn != null && !string.IsNullOrEmpty(strRtn.Trim()))
            {
                //写日志
                FileStream fs = null;
                try
                {
                    string folder = string.Empty;
                    if (appDir.Length > 0)
                    {
                        folder = Path.Combine(appDir, "PubVIPLog");
                    }
                    else
                    {
                        folder = Path.Combine(Application.StartupPath, "PubVIPLog");
                    }
                    // The file name carries no date, so the folder has a single rtn.txt.
                    string path = Path.Combine(folder, "rtn.txt");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    if (!File.Exists(path))
                    {
                        fs = File.Create(path);
                    }
                    else
                    {
                        File.SetAttributes(path, FileAttributes.Normal);
                        // FileMode.Create truncates an existing file, so rtn.txt holds only the
                        // text from the most recent call rather than a history.
                        fs = File.Open(path, FileMode.Create);
                    }
                    if (fs != null)
                    {
                        StringBuilder fsString = new StringBuilder();
                        fsString.Append(strRtn.Trim());

                        byte[] buffer = Encoding.UTF8.GetBytes(fsString.ToString());
                        fs.Write(buffer, 0, buffer.Length);
                        fs.Flush();
                    }
                }
                catch (Exception) { }
                finally
                {
                    try
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs.Dispose();
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
