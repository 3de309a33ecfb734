/*
 * Wraps ADO.NET access to one SQL Server database through a single static SqlConnection that every
 * caller shares. A caller builds a connection string with GetConnString, assigns it to ConnString,
 * then calls SetSqlConn to create and open the connection. The scalar, table and non-query helpers
 * then run on that connection and reopen it whenever they find it closed. The overloads taking an
 * IDbTransaction instead run on the transaction's own connection, such as one returned by
 * BeginSQLTrans. Most helpers leave the connection open; the isStore GetData overload always
 * closes it, and the paged GetData closes it only when it opened it.
 */
namespace PubVIP
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net;

    /// <summary>
    /// Every member is static, so one connection string and one connection serve the whole process.
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// Starts empty. SetSqlConn reads it only when it builds a new connection, so a value
        /// assigned while a connection is open takes effect only after that connection is closed or
        /// lost.
        /// </summary>
        private static string _connString = "";
        /// <summary>
        /// The connection used by every helper that has no transaction argument. It is null until
        /// SetSqlConn creates it. If Open fails inside SetSqlConn, the new closed object still
        /// stays here, and later helpers try to open it again.
        /// </summary>
        private static SqlConnection _conn = null;


        /// <summary>
        /// 封装连接字符串属性
        /// </summary>
        public static string ConnString
        {
            get
            {
                return _connString;
            }
            set
            {
                _connString = value;
            }
        }

        /// <summary>
        /// 获取指向指定的连接字符串
        /// </summary>
        /// <param name="ServerName">服务器IP</param>
        /// <param name="ServerPort">服务器端口</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="DbUser">数据库账户</param>
        /// <param name="DbPass">数据库密码</param>
        /// <param name="AppId">AppId</param>
        /// <returns>符合使用SqlConnection类的ConnectionString属性指定的连接字符串</returns>
        public static string GetConnString(string ServerName, string ServerPort, string DbName, string DbUser, string DbPass, string AppId)
        {
            string sRes = string.Empty;

            // Port 1433 is left out of Data Source and any other port is appended after a comma,
            // so ServerName "dbhost" with ServerPort "1500" gives Data Source=dbhost,1500. Only
            // ServerPort is checked for null: a null ServerName, DbName, DbUser or DbPass throws
            // NullReferenceException from Trim, and AppId is used untrimmed.
            if (string.IsNullOrEmpty(ServerPort) || ServerPort.Trim().Equals("1433"))
            {
                // MultipleActiveResultSets lets several readers and commands be active at once on
                // the single shared connection. Workstation ID carries the local host name from
                // Dns.GetHostName.
                sRes = "Data Source=" + ServerName.Trim() +
                        ";Initial Catalog=" + DbName.Trim() +
                        ";User ID=" + DbUser.Trim() +
                        ";Password=" + DbPass.Trim() +
                        ";Connect Timeout=30" +
                        ";Workstation ID= " + Dns.GetHostName().Trim() +
                        ";MultipleActiveResultSets=True;Application Name=" + AppId;
            }
            else
            {
                sRes = "Data Source=" + ServerName.Trim() + "," + ServerPort.Trim() +
                        ";Initial Catalog=" + DbName.Trim() +
                        ";User ID=" + DbUser.Trim() +
                        ";Password=" + DbPass.Trim() +
                        ";Connect Timeout=30" +
                        ";Workstation ID= " + Dns.GetHostName().Trim() +
                        ";MultipleActiveResultSets=True;Application Name=" + AppId;
            }
            return sRes;
        }

        /// <summary>
        /// 获取数据库连接状态
        /// </summary>
        /// <returns>布尔值（true 已连接，false 未连接）</returns>
        public static bool SetSqlConn()
        {
            try
            {
                // Only a null string is rejected here. The field's initial empty value still
                // reaches SqlConnection, and anything it or Open throws is caught below, logged
                // and turned into false.
                string conn = _connString;

                if (conn == null)
                {
                    throw new System.Exception("未指定数据库连接参数！");
                }

                // An already open connection is reused as it is, without comparing its connection
                // string to the current ConnString.
                if (_conn != null)
                {
                    if (_conn.State == System.Data.ConnectionState.Open)
                    {
                        return true;
                    }
                }

                // A connection that exists but is not open, for example one that is Broken, is
                // closed before it is replaced. An exception that CloseSqlConn rethrows is caught
                // below like any other.
                CloseSqlConn();

                //实作一个SqlConnection object 传入连线字串
                _conn = new SqlConnection(conn);

                //Open DB (被加在try{}unit内)
                _conn.Open();

                // Open 之後检查的状态

                if (_conn.State == System.Data.ConnectionState.Open)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (InvalidOperationException ioe)
            {
                // Both handlers log and return false, so callers learn of a failure only from the
                // return value.
                LogWriter.WriteErrLog(ioe);
                return false;
            }
            catch (Exception e)
            {
                LogWriter.WriteErrLog(e);
                return false;
            }
        }

        /// <summary>
        /// 检测数据库链接
        /// </summary>
        /// <returns>布尔值（true 已链接，false　未连接）</returns>
        public static bool TestConnect()
        {
            // Unlike SetSqlConn, this never creates a connection and catches nothing. False only
            // means SetSqlConn has not created one yet, and a failing Open passes its exception to
            // the caller.
            if (_conn != null)
            {
                if (_conn.State != System.Data.ConnectionState.Open)
                {
                    _conn.Open();
                    if (_conn.State == System.Data.ConnectionState.Open)
                        return true;
                    else
                        return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭数据库联接
        /// </summary>
        /// <returns>布尔值(true 已关闭,false 未关闭)</returns>
        public static bool CloseSqlConn()
        {
            // With no connection there is nothing to close, so this case counts as closed.
            if (_conn == null)
                return true;
            try
            {
                // Any state other than Closed, including Broken, is closed. Exceptions go back to
                // the caller; when SetSqlConn is the caller, they end up logged there.
                if (_conn.State != System.Data.ConnectionState.Closed)
                    _conn.Close();
            } //try
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception e)
            {
                throw e;
            }
            // Reports the state after the attempt instead of assuming that Close succeeded.
            if (_conn.State == System.Data.ConnectionState.Closed)
                return true;
            else
                return false;
        }


        /// <summary>
        /// 获得数据集某个值
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            try
            {
                // Passing null as the params array means the overload below adds no parameters.
                return GetSingle(SQLString, null);
            }
            catch (Exception ex)
            {
                // The inner overload logs before it rethrows, so on this path the same exception
                // is logged a second time.
                LogWriter.WriteErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 根据条件获取单个结果
        /// </summary>
        /// <param name="SQLString">sql查询条件</param>
        /// <param name="parms">参数</param>
        /// <returns>单个结果集</returns>
        public static object GetSingle(string SQLString, params SqlParameter[] parms)
        {
            object obj = null;
            try
            {
                // Requires SetSqlConn to have created _conn first. Otherwise reading _conn.State
                // below throws NullReferenceException, which the last catch logs and rethrows.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (parms != null)
                {
                    cmd.Parameters.AddRange(parms);
                }
                // The connection is opened on demand and stays open after the call.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // ExecuteScalar returns the first column of the first row and ignores any further
                // rows and columns.
                obj = cmd.ExecuteScalar();

            }
            catch (InvalidOperationException ioe)
            {
                LogWriter.WriteErrLog(ioe);
                throw ioe;
            }
            catch (SqlException oe)
            {
                LogWriter.WriteErrLog(oe);
                throw oe;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }

            // An empty result (null) and a SQL NULL in the first cell (DBNull.Value) both come
            // back as null, so callers cannot tell them apart.
            if (Equals(obj, null) || Equals(obj, DBNull.Value))
            {
                return null;
            }
            else
            {
                return obj;
            }
        }

        /// <summary>
        /// 判断数据库对象是否存在。
        /// </summary>
        /// <param name="objName">对象名,也可为表名等。</param>
        /// <param name="objType">对象类型,具体如下： C = 检查约束 D = 默认值或 DEFAULT 约束 F = FOREIGN KEY 约束 L = 日志 FN = 标量函数 IF = 内嵌表函数 P = 存储过程 PK = </param>
        public static bool DbObjectExists(string objName, string objType)
        {
            // count(1) with no GROUP BY always returns one row, so the result is the match count.
            // object_id resolves the name and type narrows the match, for example objType "P" for
            // a stored procedure.
            string tsql = "select count(1) from sysobjects where [id]=object_id(@objName) and type =@objType";
            // A null name or type is sent as DBNull.Value, so the parameter carries SQL NULL
            // instead of being left unset.
            object obj = GetSingle(tsql,
                new SqlParameter("@objName", (object)objName ?? DBNull.Value),
                new SqlParameter("@objType", (object)objType ?? DBNull.Value));

            // GetSingle returns null only for a missing or NULL value, which is treated as not
            // found.
            if (obj == null)
            {
                return false;
            }
            return (Convert.ToInt32(obj) > 0);
        }

        /// <summary>
        /// 判断某个用户表是否存在
        /// </summary>
        /// <param name="TableName">表名,自定义用户表。</param>
        public static bool TabExists(string TableName)
        {
            // The name is wrapped in brackets inside object_id, so TableName "Orders" is looked up
            // as [Orders]. A schema prefix such as "dbo." becomes part of that single identifier,
            // so pass a bare table name. OBJECTPROPERTY IsUserTable leaves out views, procedures
            // and system tables of the same name.
            string sql = "select count(1) from sysobjects where id = object_id(N'[' + @TableName + N']') and OBJECTPROPERTY(id, N'IsUserTable') = 1";
            object obj = GetSingle(sql, new SqlParameter("@TableName", (object)TableName ?? DBNull.Value));
            int cmdresult;
            // No value counts as zero. Otherwise the count is parsed from its string form, and any
            // nonzero count means the table exists.
            if ((Equals(obj, null)) || (Equals(obj, System.DBNull.Value)))
            {
                cmdresult = 0;
            }
            else
            {
                cmdresult = int.Parse(obj.ToString());
            }
            if (cmdresult == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 按查询语句,执行存储过程,返回数据集。主要用于执行存储过程并获取数据集。
        /// </summary>
        public static DataTable GetProcData(string strSql, params SqlParameter[] cmdParms)
        {
            // Any exception, including a null _conn, is swallowed without logging and returns
            // null. An empty result still returns a table, so callers can tell the two cases
            // apart.
            try
            {
                System.Data.IDbTransaction tx = null;
                // CommandType stays Text, so strSql is sent as a batch. A procedure that needs
                // parameters must be written as a call, such as "exec name @p".
                SqlCommand cd = new SqlCommand(strSql, _conn);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                if (cmdParms != null)
                {
                    cd.Parameters.AddRange(cmdParms);
                }
                // tx is always null, so the command runs without a transaction. While a
                // BeginSQLTrans transaction is pending on _conn, SqlClient rejects such a command,
                // and this method then returns null.
                cd.Transaction = tx as SqlTransaction;
                SqlDataReader read = null;
                DataTable tab = new DataTable();
                read = cd.ExecuteReader();
                // When there are no rows, Load is skipped, so the returned table also has no
                // columns.
                if (read.HasRows)
                {
                    tab.Load(read);
                }
                // Only the reader is closed; the connection stays open.
                read.Close();

                return tab;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        public static DataTable GetData(string SQLString)
        {
            try
            {
                // PageIndex 0 and PageNum -1 select the unpaged path of the four-argument
                // overload, which reads every row.
                return GetData(0, -1, SQLString, null);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// GetData方法
        /// </summary>
        /// <param name="SQLString">sql查询语句</param>
        /// <param name="cmdParms">参数</param>
        /// <returns>数据集</returns>
        public static DataTable GetData(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {

                // Gives the same full read as above. The caller's parameters go through
                // PrepareCommand, which drops any parameter whose Value is null.
                return  GetData(0, -1, SQLString, cmdParms);


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs SQLString as a stored procedure when isStore is true and as text otherwise, with a
        /// 600-second timeout.
        /// </summary>
        public static DataTable GetData(string SQLString, SqlParameter[] cmdParms,bool isStore)
        {
            try
            {
                DataTable ds = new DataTable();
                SqlCommand cmds = new SqlCommand();
                cmds.Connection = _conn;
                cmds.CommandText = SQLString;
                cmds.CommandTimeout = 600;
                if (isStore == true)
                {
   
                    cmds.CommandType = CommandType.StoredProcedure;
                }
                else
                {
                    cmds.CommandType = CommandType.Text;
                }
                if (cmdParms != null)
                {
                    foreach (SqlParameter parameter in cmdParms)
                    {

                        // Parameters are added as given, without the null-Value filter that
                        // PrepareCommand applies.
                        cmds.Parameters.Add(parameter);
                    }
                }
                // The procedure path loads through a reader, so an empty result gives a table with
                // no columns. The text path uses the adapter's Fill instead.
                if (isStore == true)
                {
                    if (_conn.State != ConnectionState.Open)
                    {
                        _conn.Open();
                    }
                    SqlDataReader read = null;
                    read = cmds.ExecuteReader();
                    if (read.HasRows)
                    {
                        ds.Load(read);
                    }
                    read.Close();
                }
                else
                {
                    SqlDataAdapter cmd = new SqlDataAdapter();
                    cmd.SelectCommand = cmds;
                    if (_conn.State != ConnectionState.Open)
                    {
                        _conn.Open();
                    }
                    cmd.Fill(ds);
                }
                return ds;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after every call, success or failure, even when the connection was open
                // before the call. Closing it ends any transaction begun on _conn with
                // BeginSQLTrans, and that transaction is rolled back.
                if (_conn.State != ConnectionState.Closed)
                {
                    _conn.Close();
                }

            }
        }


        /// <summary>
        /// 获取指定范围的数据集。
        /// </summary>
        /// <param name="PageIndex">开始记录的索引,以0开始的偏移量。主用于查询分页。
        /// </param>
        /// <param name="PageNum">读取的最大行数,小于等于0时读取全部。主用于查询分页。
        /// </param>
        /// <param name="SQLString">SQL语句。
        /// </param>
        /// <returns>返回数据集</returns>
        public static DataTable GetData(int PageIndex, int PageNum, string SQLString, params SqlParameter[] cmdParms)
        {



            // Captured before anything is opened, so that finally can tell whether this call
            // opened the connection.
            bool wasOpen = _conn != null && _conn.State == ConnectionState.Open;
            try
            {
                DataTable ds = new DataTable();
                SqlCommand cmds = new SqlCommand(SQLString, _conn);
                // PrepareCommand sets the text again, a 300-second timeout and only the parameters
                // whose Value is not null; no transaction is set.
                PrepareCommand(cmds, _conn, null, SQLString, cmdParms);
                SqlDataAdapter cmd = new SqlDataAdapter(cmds);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // PageIndex is a zero-based row offset, not a page number: PageIndex 20 with
                // PageNum 10 fills rows 21 to 30, the third page of ten. A PageNum of zero or less
                // reads all rows and ignores PageIndex.
                if (PageNum > 0)
                    cmd.Fill(PageIndex, PageNum, ds);
                else
                    cmd.Fill(ds);

                // Disposing the adapter and the command does not close the connection; finally
                // decides that.
                cmd.Dispose();
                cmds.Dispose();
                return ds;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The shared connection is closed only when this call opened it. A connection that
                // was already open, for example one holding a transaction begun with
                // BeginSQLTrans, is left open.
                if (_conn != null && !wasOpen)
                {
                    _conn.Close();
                }

            }
        }


      

        /// <summary>
        /// Runs SQLString as a stored procedure with a 600-second timeout. It returns the
        /// ExecuteNonQuery count boxed as an object, not a scalar value, and sends output parameter
        /// values back through outValue.
        /// </summary>
        public static object GetProSingle(string SQLString, ref string outValue, params SqlParameter[] parms)
        {
            object obj = null;
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                cmd.CommandTimeout = 600;
                cmd.CommandType = CommandType.StoredProcedure;
                if (parms != null)
                {
                    cmd.Parameters.AddRange(parms);
                }
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // ExecuteNonQuery gives the number of affected rows, or -1 when none are reported,
                // for example under SET NOCOUNT ON.
                obj = cmd.ExecuteNonQuery();
                // outValue is reset even if the caller passed a value. It stays empty when parms
                // is null or when no parameter is Output.
                outValue = "";
                if (parms != null)
                {
                    foreach (SqlParameter p in parms)
                    {
                        // Only parameters marked Output are collected, not InputOutput or
                        // ReturnValue. Each value is read back from the command by name and
                        // followed by "|", so two outputs give two "|"-terminated values in parms
                        // order.
                        if (p.Direction == ParameterDirection.Output)
                        {
                            outValue += SISString.TryStr(cmd.Parameters[p.ParameterName].Value) + "|";
                        }
                    }
                }

            }
            catch (InvalidOperationException ioe)
            {
                LogWriter.WriteErrLog(ioe);
                throw ioe;
            }
            catch (SqlException oe)
            {
                LogWriter.WriteErrLog(oe);
                throw oe;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }

            if (Equals(obj, null) || Equals(obj, DBNull.Value))
            {
                return null;
            }
            else
            {
                return obj;
            }
        }


        /// <summary>
        /// 适用于ntext类型插入
        /// </summary>
        public static object GetDataSqlGet(string SQLString, string content)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                // The content is bound to @content as NText, so SQLString must use exactly that
                // parameter name.
                System.Data.SqlClient.SqlParameter parameterContent = new System.Data.SqlClient.SqlParameter("@content", System.Data.SqlDbType.NText);
                parameterContent.Value = content;
                cmd.Parameters.Add(parameterContent);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // Returns the first cell, with null and DBNull both mapped to null as in
                // GetSingle. The connection stays open and nothing is logged.
                object obj = cmd.ExecuteScalar();
                if ((Equals(obj, null)) || (Equals(obj, System.DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return obj;
                }
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException oe)
            {
                throw oe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {

            try
            {
                // The statement is sent unparameterized, exactly as given. The connection is
                // opened if needed and left open.
                SqlCommand cmd = new SqlCommand(SQLString, _conn);
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                // For INSERT, UPDATE and DELETE this is the affected row count; other statements
                // give -1.
                int rows = cmd.ExecuteNonQuery();
                return rows;
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException oe)
            {
                throw oe;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Parameterized form: PrepareCommand binds parms, skipping null Values, with a 300-second
        /// timeout. Failures are logged before being rethrown.
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] parms)
        {

            try
            {


                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, _conn, null, SQLString, parms);

                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                cmd.CommandTimeout = 300;
                int rows = cmd.ExecuteNonQuery();
                // Clearing detaches the SqlParameter objects. A parameter can belong to only one
                // command's collection at a time, so this lets callers reuse the same array on
                // another command.
                cmd.Parameters.Clear();
                return rows;
            }

            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
                throw ex;
            }


        }


        /// <summary>
        /// 在事务中执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="iTrans">IDbTransaction</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString, IDbTransaction iTrans)
        {
            // The connection comes from the transaction and is not opened here. iTrans must be a
            // SqlTransaction whose connection is still open, or the casts or the execution throw.
            using (SqlCommand cmd = new SqlCommand(SQLString, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans))
            {
                try
                {

                    int rows = cmd.ExecuteNonQuery();
                    return rows;
                }
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException oe)
                {
                    throw oe;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 在事务中执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="iTrans">IDbTransaction</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString, SqlParameter[] cmdParms, IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                try
                {
                    // PrepareCommand binds the parameters and also attaches the transaction to the
                    // command.
                    PrepareCommand(cmd, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans, SQLString, cmdParms);

                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
                catch (InvalidOperationException ioe)
                {
                    throw ioe;
                }
                catch (SqlException oe)
                {
                    throw oe;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 在事务中按带参数的查询语句返回数据集
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <param name="iTrans">IDbTransaction</param>
        /// <returns>返回数据集</returns>
        public static DataTable GetData(string SQLString, SqlParameter[] cmdParms, IDbTransaction iTrans)
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                // There is no try block, so exceptions from Fill pass straight to the caller. The
                // transaction's connection is left open.
                PrepareCommand(cmd, (SqlConnection)iTrans.Connection, (SqlTransaction)iTrans, SQLString, cmdParms);
                DataTable ds = new DataTable();
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
                cmd.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// 设置命令的连接、事务、语句和参数。
        /// </summary>
        public static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            // A null trans leaves any transaction already on cmd unchanged; it does not clear it.
            if (trans != null)
            {
                cmd.Transaction = trans;
            }
            // Always forces CommandType.Text and a 300-second timeout, overwriting whatever the
            // caller set on cmd earlier.
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = 300;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    // A parameter whose Value is C# null is left out entirely, so the statement
                    // sees it as undeclared. To pass SQL NULL, callers set DBNull.Value, as
                    // DbObjectExists and TabExists do.
                    if (parameter.Value != null)
                    {
                        cmd.Parameters.Add(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// 开始一个Sql事务
        /// </summary>
        public static SqlTransaction BeginSQLTrans()
        {

            try
            {
                // Opens the shared connection if needed and starts a local transaction on it. The
                // caller owns the returned transaction: it must pass it to the IDbTransaction
                // overloads and must commit or roll it back.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                return _conn.BeginTransaction();
            }
            catch (InvalidOperationException ioe)
            {
                throw ioe;
            }
            catch (SqlException oe)
            {
                throw oe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
