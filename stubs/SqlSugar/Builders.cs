// Stand-in for the SqlSugar ORM (not served by NuGet): query, insert, update and delete builders that turn
// the expression shapes PubVIP uses into parameterised T-SQL. Table = class name (or AS), column = property name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SqlSugar
{
    public class SugarQueryable<T> where T : class, new()
    {
        private readonly AdoProvider _ado;
        private readonly string _source;
        private readonly List<SugarParameter> _pars = new List<SugarParameter>();
        private readonly List<string> _wheres = new List<string>();
        private string _orderBy;

        internal SugarQueryable(AdoProvider ado, string source)
        {
            _ado = ado;
            _source = source;
        }

        /// <summary>
        /// Only it.col == value and list.Contains(it.col) are translated here, through Condition.
        /// SqlSugar also translates &amp;&amp;, ||, comparisons and many methods, while this stub
        /// throws NotSupportedException for them.
        /// </summary>
        public SugarQueryable<T> Where(Expression<Func<T, bool>> condition)
        {
            _wheres.Add(SugarSql.Condition(condition.Body, _pars));
            return this;
        }

        public SugarQueryable<T> AddParameters(SugarParameter[] parameters)
        {
            _pars.AddRange(parameters);
            return this;
        }

        public SugarQueryable<T> OrderBy(string orderBy)
        {
            _orderBy = orderBy;
            return this;
        }

        public List<T> ToList()
        {
            string cols = string.Join(",", SugarSql.Columns(typeof(T)).Select(p => "[" + p.Name + "]"));
            return _ado.Query<T>("SELECT " + cols + " FROM " + _source + SugarSql.Where(_wheres), _pars.ToArray());
        }

        /// <summary>Page pageIndex (from 1) of pageSize rows in the order given; total receives the count of all rows.</summary>
        public DataTable ToDataTablePage(int pageIndex, int pageSize, ref int total)
        {
            total = Convert.ToInt32(_ado.GetScalar("SELECT COUNT(1) FROM " + _source + SugarSql.Where(_wheres), _pars.ToArray()));
            List<SugarParameter> pars = new List<SugarParameter>(_pars)
            {
                new SugarParameter("@SugarRowBegin", (pageIndex - 1) * pageSize + 1),
                new SugarParameter("@SugarRowEnd", pageIndex * pageSize)
            };
            DataTable dt = _ado.GetDataTable("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY " + (_orderBy ?? "(SELECT 0)") + ") AS SugarRowIndex, * FROM "
                + _source + SugarSql.Where(_wheres) + ") SugarPageTable WHERE SugarRowIndex BETWEEN @SugarRowBegin AND @SugarRowEnd ORDER BY SugarRowIndex", pars.ToArray());
            if (dt.Columns.Contains("SugarRowIndex")) dt.Columns.Remove("SugarRowIndex");
            return dt;
        }
    }

    public class SugarInsertable<T> where T : class, new()
    {
        private readonly AdoProvider _ado;
        private readonly List<T> _entities;

        internal SugarInsertable(AdoProvider ado, List<T> entities)
        {
            _ado = ado;
            _entities = entities;
        }

        /// <summary>Inserts each entity, leaving out the table's identity columns; returns the rows inserted.</summary>
        public int ExecuteCommand()
        {
            int rows = 0;
            foreach (T entity in _entities)
            {
                HashSet<string> identity = _ado.Keys(typeof(T).Name)[1];
                List<PropertyInfo> cols = SugarSql.Columns(typeof(T)).Where(p => !identity.Contains(p.Name)).ToList();
                List<SugarParameter> pars = new List<SugarParameter>();
                string values = string.Join(",", cols.Select(p => SugarSql.Param(pars, p.GetValue(entity, null))));
                rows += _ado.ExecuteCommand("INSERT INTO [" + typeof(T).Name + "] (" + string.Join(",", cols.Select(p => "[" + p.Name + "]"))
                    + ") VALUES (" + values + ")", pars.ToArray());
            }
            return rows;
        }
    }

    public class SugarUpdateable<T> where T : class, new()
    {
        private readonly AdoProvider _ado;
        private readonly List<T> _entities;
        private readonly List<SugarParameter> _pars = new List<SugarParameter>();
        private readonly List<string> _sets = new List<string>();
        private readonly List<string> _wheres = new List<string>();
        private string _table = typeof(T).Name;
        private string[] _columns;
        private Func<T, object> _columnsOf;

        internal SugarUpdateable(AdoProvider ado, List<T> entities)
        {
            _ado = ado;
            _entities = entities;
        }

        public SugarUpdateable<T> AS(string tableName)
        {
            _table = tableName;
            return this;
        }

        /// <summary>Only these columns are written, with the entity's values.</summary>
        public SugarUpdateable<T> UpdateColumns(string[] columns)
        {
            _columns = columns;
            return this;
        }

        /// <summary>Only the members of the new { ... } are written, with the values it gives for each entity.</summary>
        public SugarUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns)
        {
            _columnsOf = columns.Compile();
            return this;
        }

        /// <summary>it => new T { col = value, ... }</summary>
        public SugarUpdateable<T> SetColumns(Expression<Func<T, T>> columns)
        {
            foreach (MemberAssignment b in ((MemberInitExpression)columns.Body).Bindings)
                _sets.Add("[" + b.Member.Name + "] = " + SugarSql.Param(_pars, SugarSql.Eval(b.Expression)));
            return this;
        }

        /// <summary>it => it.col == value</summary>
        public SugarUpdateable<T> SetColumns(Expression<Func<T, bool>> column)
        {
            BinaryExpression b = (BinaryExpression)column.Body;
            _sets.Add(SugarSql.Column(b.Left) + " = " + SugarSql.Param(_pars, SugarSql.Eval(b.Right)));
            return this;
        }

        public SugarUpdateable<T> Where(Expression<Func<T, bool>> condition)
        {
            _wheres.Add(SugarSql.Condition(condition.Body, _pars));
            return this;
        }

        /// <summary>
        /// Without entities: the SetColumns values where the Where holds. With entities: one UPDATE each, of the
        /// chosen columns (UpdateColumns), where the Where holds or else where the table's primary key equals the entity's.
        /// </summary>
        public int ExecuteCommand()
        {
            if (_entities.Count == 0)
                return _ado.ExecuteCommand("UPDATE [" + _table + "] SET " + string.Join(",", _sets) + SugarSql.Where(_wheres), _pars.ToArray());
            int rows = 0;
            foreach (T entity in _entities)
            {
                List<SugarParameter> pars = new List<SugarParameter>(_pars);
                List<string> sets = new List<string>();
                foreach (KeyValuePair<string, object> col in Values(entity))
                    sets.Add("[" + col.Key + "] = " + SugarSql.Param(pars, col.Value));
                List<string> wheres = _wheres;
                if (wheres.Count == 0)
                {
                    HashSet<string> keys = _ado.Keys(_table)[0];
                    if (keys.Count == 0) throw new InvalidOperationException("Table " + _table + " has no primary key to update by.");
                    wheres = keys.Select(k => "[" + k + "] = " + SugarSql.Param(pars, typeof(T).GetProperty(k, SugarSql.Flags).GetValue(entity, null))).ToList();
                }
                rows += _ado.ExecuteCommand("UPDATE [" + _table + "] SET " + string.Join(",", sets) + SugarSql.Where(wheres), pars.ToArray());
            }
            return rows;
        }

        private IEnumerable<KeyValuePair<string, object>> Values(T entity)
        {
            if (_columnsOf != null)
            {
                object cols = _columnsOf(entity);
                return cols.GetType().GetProperties().Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(cols, null)));
            }
            return _columns.Select(c => typeof(T).GetProperty(c, SugarSql.Flags))
                .Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(entity, null)));
        }
    }

    public class SugarDeleteable<T> where T : class, new()
    {
        private readonly AdoProvider _ado;
        private readonly List<SugarParameter> _pars = new List<SugarParameter>();
        private readonly List<string> _wheres = new List<string>();

        internal SugarDeleteable(AdoProvider ado)
        {
            _ado = ado;
        }

        public SugarDeleteable<T> Where(Expression<Func<T, bool>> condition)
        {
            _wheres.Add(SugarSql.Condition(condition.Body, _pars));
            return this;
        }

        public int ExecuteCommand()
        {
            return _ado.ExecuteCommand("DELETE FROM [" + typeof(T).Name + "]" + SugarSql.Where(_wheres), _pars.ToArray());
        }
    }

    /// <summary>Expressions to T-SQL, and rows to entities.</summary>
    internal static class SugarSql
    {
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

        /// <summary>The properties that are table columns: public, readable, not [SugarColumn(IsIgnore = true)].</summary>
        internal static List<PropertyInfo> Columns(Type type)
        {
            // Columns are always named after their properties here. SqlSugar also maps a property
            // to another name through SugarColumn(ColumnName = ...).
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Where(p => !p.GetCustomAttributes(typeof(SugarColumnAttribute), true).Cast<SugarColumnAttribute>().Any(a => a.IsIgnore))
                .ToList();
        }

        /// <summary>" WHERE a AND b ...", or "" without conditions.</summary>
        internal static string Where(List<string> wheres)
        {
            return wheres.Count == 0 ? "" : " WHERE " + string.Join(" AND ", wheres);
        }

        /// <summary>Adds the value as a new parameter and returns its name.</summary>
        internal static string Param(List<SugarParameter> pars, object value)
        {
            string name = "@SugarP" + pars.Count;
            pars.Add(new SugarParameter(name, value));
            return name;
        }

        /// <summary>The value of an expression that does not depend on the lambda's parameter (a constant or captured variable).</summary>
        internal static object Eval(Expression e)
        {
            ConstantExpression c = e as ConstantExpression;
            return c != null ? c.Value : Expression.Lambda(e).Compile().DynamicInvoke();
        }

        /// <summary>it.col</summary>
        internal static string Column(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert) e = ((UnaryExpression)e).Operand;
            MemberExpression m = e as MemberExpression;
            if (m == null || !(m.Expression is ParameterExpression)) throw new NotSupportedException("A column (it.name) is expected: " + e);
            return "[" + m.Member.Name + "]";
        }

        /// <summary>it.col == value, or list.Contains(it.col) as col IN (...).</summary>
        internal static string Condition(Expression e, List<SugarParameter> pars)
        {
            if (e.NodeType == ExpressionType.Equal)
            {
                BinaryExpression b = (BinaryExpression)e;
                // A null value becomes a parameter compared with =, which matches no row. SqlSugar
                // writes IS NULL for it.col == null.
                return SugarSql.Column(b.Left) + " = " + Param(pars, Eval(b.Right));
            }
            MethodCallExpression call = e as MethodCallExpression;
            if (call != null && call.Method.Name == "Contains")
            {
                Expression list = call.Object ?? call.Arguments[0];
                string column = Column(call.Arguments[call.Arguments.Count - 1]);
                List<string> names = ((IEnumerable)Eval(list)).Cast<object>().Select(v => Param(pars, v)).ToList();
                return names.Count == 0 ? "1 = 0" : column + " IN (" + string.Join(",", names) + ")";
            }
            throw new NotSupportedException("Condition not supported: " + e);
        }

        internal static T Map<T>(IDataRecord record) where T : new()
        {
            T item = new T();
            for (int i = 0; i < record.FieldCount; i++)
            {
                PropertyInfo p = typeof(T).GetProperty(record.GetName(i), Flags);
                if (p == null || !p.CanWrite || record.IsDBNull(i)) continue;
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                object value = record.GetValue(i);
                p.SetValue(item, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
            }
            return item;
        }
    }
}
