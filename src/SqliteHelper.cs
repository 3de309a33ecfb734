/*
 * Runs SQL against a SQLite database given by ConnString, opening a fresh connection per call for
 * scalar reads, non-queries and DataTable queries. The transaction overload of ExecuteSql works on
 * a connection the caller owns, such as one from BeginSQLTrans, while ExecuteNonQueryLite runs a
 * slice of a statement list in its own transaction. Before some writes, the file at LocalDbPath
 * has its attributes reset to Normal. Some paths log errors through LogWriter, and errors surface
 * either as the original exception or as a plain Exception holding only the message.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Linq;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 功能说明:SqliteHelper.cs公共的类，把重复要用到的方法封装起来，以便于调用
    /// </summary>
    public class SqliteHelper
    {
        #region    公共标准

        private string _mutexName = string.Empty;
        private string _connString = string.Empty;
        private string _localDbPath = string.Empty;

        /// <summary>
        /// This connection string is used by every method that opens its own connection and starts
        /// empty, so it must be set before use.
        /// </summary>
        public string ConnString
        {
            get { return _connString; }
            set { _connString = value; }
        }

        /// <summary>
        /// Only ExecuteSql(strSql) and the transaction overload of ExecuteSql check this path
        /// before writing; the parameterised ExecuteSql and the other methods ignore it.
        /// </summary>
        public string LocalDbPath
        {
            get
            {
                return _localDbPath;
            }

            set
            {
                _localDbPath = value;
            }
        }

        #endregion

        #region 获得单一值

        /// <summary>
        /// 获得单一值.
        /// </summary>
        /// <param name="strSql">SQL语句.</param>
        /// <returns>值.</returns>
        public object GetSingle(string strSql)
        {
            return GetSingle(strSql, null);
        }

        /// <summary>
        /// 获得单一值.
        /// </summary>
        /// <param name="strSql">SQL语句.</param>
        /// <param name="cmdParams">SQL参数.</param>
        /// <returns>值.</returns>
        public object GetSingle(string strSql, SQLiteParameter[] cmdParams)
        {
            object obj;
            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                try
                {
                    SQLiteCommand cmd = new SQLiteCommand(strSql, connection);
                    if (cmdParams != null)
                    {
                        foreach (SQLiteParameter parameter in cmdParams)
                        {
                            cmd.Parameters.Add(parameter);
                        }
                    }
                    connection.Open();
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    obj = cmd.ExecuteScalar();
                }
                catch (System.Data.SQLite.SQLiteException e)
                {
                    // Callers get a plain Exception with only the SQLite message, so they must
                    // catch Exception rather than SQLiteException.
                    throw new Exception(e.Message);
                }
            }
            return obj;
        }

        #endregion

        #region 执行的命令

        /// <summary>
        /// 执行的命令.
        /// </summary>
        /// <param name="strSql">SQL语句.</param>
        /// <returns>响应行数：失败为：-1,正确为：其它.</returns>
        public int ExecuteSql(string strSql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {
                try
                {
                    // If the database file has any attribute other than exactly Normal, including
                    // ReadOnly or Archive, all attributes are reset to Normal before the write; a
                    // missing file is skipped.
                    if (File.Exists(LocalDbPath))
                    {
                        if (File.GetAttributes(LocalDbPath) != FileAttributes.Normal)
                        {
                            File.SetAttributes(LocalDbPath, FileAttributes.Normal);
                        }
                    }
                    SQLiteCommand cmd = new SQLiteCommand(strSql, connection);
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
                catch (System.Data.SQLite.SQLiteException e)
                {
                    throw new Exception(e.Message);
                }
            }
        }

        /// <summary>
        /// 执行的命令.
        /// </summary>
        /// <param name="strSql">SQL语句.</param>
        /// <param name="cmdParams">SQL参数.</param>
        /// <returns>响应行数：失败为：-1,正确为：其它.</returns>
        public int ExecuteSql(string strSql, SQLiteParameter[] cmdParams)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(_connString))
                {
                    try
                    {
                        int rows = 0;
                        using (SQLiteCommand cmd = new SQLiteCommand(strSql, connection))
                        {
                            if (cmdParams != null)
                            {
                                foreach (SQLiteParameter parameter in cmdParams)
                                {
                                    cmd.Parameters.Add(parameter);
                                }
                            }
                            connection.Open();
                            rows = cmd.ExecuteNonQuery();
                            // Detaches the caller's parameters from this command after it runs.
                            cmd.Parameters.Clear();
                        }
                        return rows;
                    }
                    catch (System.Data.SQLite.SQLiteException e)
                    {
                        // An SQLiteException is logged here with WriteErrLog and rethrown, then
                        // caught by the outer handler and logged again with WriteLog before
                        // reaching the caller; other exceptions are logged once.
                        LogWriter.WriteErrLog(e);
                        throw e;
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteErrLog(ex);
                        throw ex;
                    }
                }

            }
            catch (SQLiteException ex)
            {
                LogWriter.WriteLog(ex.Message, false);
                throw ex;
            }
        }

        /// <summary>
        /// 执行的命令.
        /// </summary>
        /// <param name="strSql">SQL语句.</param>
        /// <param name="cmdParams">SQL参数.</param>
        /// <returns>响应行数：失败为：-1,正确为：其它.</returns>
        public int ExecuteSql(string strSql, SQLiteParameter[] cmdParams, SQLiteTransaction trans)
        {
            int rows = 0;
            // Runs on the connection of trans, which must not be null and must be open; the method
            // neither commits nor closes anything, leaving the transaction and its connection to
            // the caller.
            using (SQLiteCommand cmd = new SQLiteCommand(strSql, trans.Connection))
            {
                try
                {
                    if (File.Exists(LocalDbPath))
                    {
                        if (File.GetAttributes(LocalDbPath) != FileAttributes.Normal)
                        {
                            File.SetAttributes(LocalDbPath, FileAttributes.Normal);
                        }
                    }
                    if (cmdParams != null)
                    {
                        foreach (SQLiteParameter parameter in cmdParams)
                        {
                            cmd.Parameters.Add(parameter);
                        }
                    }
                    if (trans != null)
                    {
                        cmd.Transaction = trans;
                    }
                    rows = cmd.ExecuteNonQuery();
                }
                catch (System.Data.SQLite.SQLiteException e)
                {
                    throw e;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return rows;
        }

        /// <summary>
        /// 单进度事务
        /// </summary>
        /// <param name="listSql"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public SqlLiteTranParm ExecuteNonQueryLite(List<SqlLiteTranParm> listSql, DataTransItem item, int index, int size)
        {
            // Runs listSql[index] through listSql[index + size - 1], clamped to the list's end, as
            // one transaction on one reused command. It commits and returns the last statement
            // run; with 25 items, index 20 and size 10, it runs items 20 to 24 and returns item
            // 24. An index at or past the end runs nothing, commits and returns null. Any failure
            // rolls back the whole slice and rethrows.
            SqlLiteTranParm tran = null;
            using (SQLiteConnection connection = new SQLiteConnection(_connString))
            {

                connection.Open();
                SQLiteTransaction trans = connection.BeginTransaction();
                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {

                        cmd.Connection = connection;
                        cmd.Transaction = trans;
                        for (int i = index; i < index + size && i < listSql.Count; i++)
                        {
                            tran = listSql[i];

                            // The command text and parameters are replaced for each item, so each
                            // SqlLiteTranParm carries its own parameter list.
                            cmd.CommandText = tran.CommandText;
                            cmd.Parameters.Clear();
                            if (tran.SqlParam != null && tran.SqlParam.Count > 0)
                            {
                                cmd.Parameters.AddRange(tran.SqlParam.ToArray());
                            }
                            var r = cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return tran;
                    }
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    throw ex;
                }
                finally
                {
                    // The transaction is disposed after commit or rollback, and the connection
                    // closes when the using block ends.
                    if (trans != null)
                        trans.Dispose();
                }
            }
        }

        #endregion

        #region 公用方法
        public SQLiteTransaction BeginSQLTrans()
        {
            // The connection is opened and left open with the returned transaction; the caller
            // must commit or roll back and then dispose trans.Connection, since nothing here
            // closes it.
            SQLiteConnection Conn = new SQLiteConnection(_connString);
            Conn.Open();
            SQLiteTransaction Tran = Conn.BeginTransaction();
            return Tran;
        }

        #endregion

        #region 执行查询语句，返回 DataTable

        /// <summary>
        /// 执行查询语句，返回 DataTable.
        /// </summary>
        /// <param name="strSql">查询语句.</param>
        /// <returns>DataTable.</returns>
        public DataTable GetData(string strSql)
        {
            return GetData(strSql, null);
        }

        /// <summary>
        /// 执行查询语句，返回 DataTable.
        /// </summary>
        /// <param name="strSql">查询语句.</param>
        /// <param name="cmdParams">参数.</param>
        /// <returns>DataTable.</returns>
        public DataTable GetData(string strSql, SQLiteParameter[] cmdParams)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(_connString))
                {
                    try
                    {
                        DataTable ds = new DataTable();
                        using (SQLiteCommand cmd = new SQLiteCommand(strSql, conn))
                        {
                            if (cmdParams != null)
                            {
                                foreach (SQLiteParameter parameter in cmdParams)
                                {
                                    cmd.Parameters.Add(parameter);
                                }
                            }
                            // The adapter fills the table from the already opened connection,
                            // which the using block closes afterwards.
                            conn.Open();
                            SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                            data.Fill(ds);
                        }
                        return ds;
                    }
                    catch (System.Data.SQLite.SQLiteException e)
                    {
                        // SQL errors are logged and rethrown here, then the outer catch turns them
                        // into a plain Exception holding only the message; other errors keep their
                        // type.
                        LogWriter.WriteErrLog(e);
                        throw e;
                    }
                    catch (Exception ex)
                    {
                        LogWriter.WriteErrLog(ex);
                        throw ex;
                    }
                }
            }
            catch (System.Data.SQLite.SQLiteException e)
            {
                throw new Exception(e.Message);
            }
        }

        #endregion
    }
}
