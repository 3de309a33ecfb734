// Stand-in for the SqlSugar ORM (not served by NuGet): the client, its settings, parameters and the
// column attribute, with only the members PubVIP calls, doing the work over System.Data.SqlClient.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SqlSugar
{
    /// <summary>
    /// SqlSugar's DbType also lists MySql, Sqlite, Oracle, PostgreSQL and others. Only SqlServer
    /// exists here, and all SQL goes over SqlClient.
    /// </summary>
    public enum DbType { SqlServer }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        public bool IsAutoCloseConnection { get; set; }
    }

    public class AopProvider
    {
        /// <summary>Called with the SQL and its parameters before each command runs.</summary>
        public Action<string, SugarParameter[]> OnLogExecuting { get; set; }
    }

    /// <summary>Marks a property that is no table column (IsIgnore).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumnAttribute : Attribute
    {
        /// <summary>
        /// SqlSugar's attribute also has ColumnName, IsPrimaryKey, IsIdentity and more. This one
        /// has only IsIgnore, so the stub reads keys and identity columns from the database in
        /// AdoProvider.Keys.
        /// </summary>
        public bool IsIgnore { get; set; }
    }

    public class SugarParameter
    {
        private readonly string _name;
        private readonly object _value;
        private readonly System.Data.DbType? _dbType;
        private readonly ParameterDirection _direction = ParameterDirection.Input;
        private readonly int _size;

        public SugarParameter(string name, object value) { _name = name; _value = value; }
        public SugarParameter(string name, object value, System.Data.DbType type) : this(name, value) { _dbType = type; }
        public SugarParameter(string name, object value, System.Data.DbType type, ParameterDirection direction, int size)
            : this(name, value, type) { _direction = direction; _size = size; }

        internal SqlParameter ToSqlParameter()
        {
            SqlParameter p = new SqlParameter(_name, _value ?? DBNull.Value) { Direction = _direction };
            if (_dbType.HasValue) p.DbType = _dbType.Value;
            if (_size > 0) p.Size = _size;
            return p;
        }
    }

    public class SqlSugarClient
    {
        public SqlSugarClient(ConnectionConfig config)
        {
            Aop = new AopProvider();
            Ado = new AdoProvider(config, Aop);
        }

        public AdoProvider Ado { get; private set; }
        public AopProvider Aop { get; private set; }

        public SugarQueryable<T> Queryable<T>() where T : class, new()
        {
            // The table is always the class name here, while SqlSugar can also take it from a
            // [SugarTable] attribute.
            return new SugarQueryable<T>(Ado, "[" + typeof(T).Name + "]");
        }

        public SugarQueryable<T> SqlQueryable<T>(string sql) where T : class, new()
        {
            return new SugarQueryable<T>(Ado, "(" + sql + ") SugarSqlTable");
        }

        public SugarInsertable<T> Insertable<T>(List<T> entities) where T : class, new()
        {
            return new SugarInsertable<T>(Ado, entities);
        }

        public SugarUpdateable<T> Updateable<T>() where T : class, new()
        {
            return new SugarUpdateable<T>(Ado, new List<T>());
        }

        public SugarUpdateable<T> Updateable<T>(T entity) where T : class, new()
        {
            return new SugarUpdateable<T>(Ado, new List<T> { entity });
        }

        public SugarUpdateable<T> Updateable<T>(List<T> entities) where T : class, new()
        {
            return new SugarUpdateable<T>(Ado, entities);
        }

        public SugarDeleteable<T> Deleteable<T>() where T : class, new()
        {
            return new SugarDeleteable<T>(Ado);
        }
    }

    /// <summary>
    /// Runs SQL on the configured connection. With IsAutoCloseConnection the connection is closed after
    /// every command, except while a transaction begun with BeginTran is open.
    /// </summary>
    public class AdoProvider
    {
        private readonly ConnectionConfig _config;
        private readonly AopProvider _aop;
        private SqlConnection _conn;
        private SqlTransaction _tran;
        // per table: [0] primary key columns, [1] identity columns, as the database declares them
        private readonly Dictionary<string, HashSet<string>[]> _keys = new Dictionary<string, HashSet<string>[]>(StringComparer.OrdinalIgnoreCase);

        internal AdoProvider(ConnectionConfig config, AopProvider aop)
        {
            _config = config;
            _aop = aop;
        }

        public void BeginTran()
        {
            Open();
            _tran = _conn.BeginTransaction();
        }

        public void CommitTran()
        {
            _tran.Commit();
            _tran = null;
            AutoClose();
        }

        public void RollbackTran()
        {
            if (_tran != null && _tran.Connection != null) _tran.Rollback();
            _tran = null;
            AutoClose();
        }

        public DataTable GetDataTable(string sql, params SugarParameter[] parameters)
        {
            return Run(sql, parameters, cmd =>
            {
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            });
        }

        public object GetScalar(string sql, params SugarParameter[] parameters)
        {
            return Run(sql, parameters, cmd => cmd.ExecuteScalar());
        }

        internal int ExecuteCommand(string sql, SugarParameter[] parameters)
        {
            return Run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        internal List<T> Query<T>(string sql, SugarParameter[] parameters) where T : new()
        {
            return Run(sql, parameters, cmd =>
            {
                List<T> list = new List<T>();
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read()) list.Add(SugarSql.Map<T>(reader));
                return list;
            });
        }

        /// <summary>[0] the primary key columns, [1] the identity columns of a table, read once from the database.</summary>
        internal HashSet<string>[] Keys(string table)
        {
            HashSet<string>[] keys;
            if (_keys.TryGetValue(table, out keys)) return keys;
            keys = new[] { new HashSet<string>(StringComparer.OrdinalIgnoreCase), new HashSet<string>(StringComparer.OrdinalIgnoreCase) };
            DataTable dt = GetDataTable(@"SELECT c.name, CAST(CASE WHEN ic.column_id IS NULL THEN 0 ELSE 1 END AS bit) AS is_key, c.is_identity
FROM sys.columns c
LEFT JOIN sys.indexes i ON i.object_id = c.object_id AND i.is_primary_key = 1
LEFT JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id AND ic.column_id = c.column_id
WHERE c.object_id = OBJECT_ID(@table)", new SugarParameter("@table", table));
            foreach (DataRow row in dt.Rows)
            {
                if ((bool)row["is_key"]) keys[0].Add((string)row["name"]);
                if ((bool)row["is_identity"]) keys[1].Add((string)row["name"]);
            }
            return _keys[table] = keys;
        }

        private TResult Run<TResult>(string sql, SugarParameter[] parameters, Func<SqlCommand, TResult> work)
        {
            if (_aop.OnLogExecuting != null) _aop.OnLogExecuting(sql, parameters);
            Open();
            try
            {
                using (SqlCommand cmd = new SqlCommand(sql, _conn, _tran))
                {
                    foreach (SugarParameter p in parameters) cmd.Parameters.Add(p.ToSqlParameter());
                    return work(cmd);
                }
            }
            finally
            {
                if (_tran == null) AutoClose();
            }
        }

        private void Open()
        {
            if (_conn == null) _conn = new SqlConnection(_config.ConnectionString);
            if (_conn.State != ConnectionState.Open) _conn.Open();
        }

        private void AutoClose()
        {
            if (_config.IsAutoCloseConnection && _conn != null) _conn.Close();
        }
    }
}
