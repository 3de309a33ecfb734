/*
 * Describes one table to copy and builds SQL text for it. It builds a row-count query and a paged
 * select, both in SQL Server form (TOP, WITH(NOLOCK)), and a parameterized insert in SQLite's
 * INSERT OR IGNORE form. The Columns list drives every statement: each ItemField's Value,
 * TypeName, TopSelect, FKey, OrderBy and InsertIgnore settings decide which filters, paging
 * clauses, ordering and inserted columns appear. Index, Size and Keys shape which page of rows the
 * select returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace PubVIP
{
    /// <summary>
    /// 数据传输表信息
    /// </summary>
    public class DataTransItem
    {
        public int RowCount { get; set; }

        /// <summary>
        /// Page size, used as the TOP n limit and as the width of the Keys window in GetSelectSql;
        /// it defaults to 2000, and zero or less drops TOP.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Start position: above zero with a TopSelect column, the select adds a
        /// greater-than-parameter filter, and it is also the first Keys entry placed in the IN
        /// list.
        /// </summary>
        public int Index { get; set; }

        public List<ItemField> Columns { get; set; }

        public string TableName { get; set; }

        public string DisplayName { get; set; }

        public bool TimeStampExist { get; set; }

        /// <summary>
        /// Key values for an IN filter on the FKey column; when non-empty, TOP is dropped and Size
        /// bounds how many entries are taken from Index on.
        /// </summary>
        public List<ItemKeyValue> Keys { get; set; }

        /// <summary>
        /// Raw SQL fragment appended after AND in the count and select queries, copied into the
        /// query text as is.
        /// </summary>
        public string Condition { get; set; }

        public DataTransItem()
        {
            Columns = new List<ItemField>();
            Size = 2000;
        }

        public DataTransItem(string tableName, string displayName)
            : this()
        {
            this.TableName = tableName;
            this.DisplayName = displayName;
        }

        /// <summary>
        /// Appends one ItemField per name in the given order, which becomes the column order of the
        /// generated select and insert; existing columns are kept.
        /// </summary>
        public void AddColumns(params string[] names)
        {
            ItemField item;
            foreach (string name in names)
            {
                item = new ItemField(name);
                this.Columns.Add(item);
            }
        }

        /// <summary>
        /// Finds a column by exact name; it returns null if there is none, and SingleOrDefault
        /// throws if two columns share the name.
        /// </summary>
        public ItemField this[string name]
        {
            get { return this.Columns.SingleOrDefault(c => c.Name == name); }
        }

        /// <summary>
        /// Defaults to the INSERT OR IGNORE form.
        /// </summary>
        public string GetInsertSql()
        {
            return GetInsertSql(true);
        }

        public string GetInsertSql(bool ignore)
        {
            StringBuilder sb = new StringBuilder();
            if (ignore)
            {
                sb.AppendFormat("INSERT OR IGNORE INTO {0} (", this.TableName);
            }
            else
            {
                sb.AppendFormat("INSERT INTO {0} (", this.TableName);
            }
            // first decides whether a comma is needed, since skipped columns make the loop index
            // unusable for that.
            bool first = true;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (!this.Columns[i].InsertIgnore)
                {
                    if (first)
                    {
                        sb.Append(this.Columns[i].Name);
                        first = false;
                    }
                    else
                    {
                        sb.AppendFormat(",{0}", this.Columns[i].Name);
                    }
                }
            }
            sb.Append(") VALUES (");
            first = true;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (!this.Columns[i].InsertIgnore)
                {
                    if (first)
                    {
                        sb.AppendFormat("@{0}", this.Columns[i].Name);
                        first = false;
                    }
                    else
                    {
                        sb.AppendFormat(",@{0}", this.Columns[i].Name);
                    }
                }
            }
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Counts rows under the same filters the select uses, without its paging and key clauses,
        /// so it gives the total before paging.
        /// </summary>
        public string GetRowCountSql()
        {
            StringBuilder sb = new StringBuilder();
            // WHERE 1 = 1 lets every later filter start with AND, whichever filters are present.
            sb.AppendFormat("SELECT COUNT(1) FROM {0} WITH(NOLOCK) WHERE 1 = 1 ", this.TableName);
            if (!string.IsNullOrEmpty(this.Condition))
            {
                sb.AppendFormat("AND {0} ", this.Condition);
            }
            foreach (ItemField item in this.Columns)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    // A valued timestamp column acts as a change cursor compared unquoted with
                    // greater-than; any other valued column gets a quoted, escaped equality match.
                    if (item.TypeName == "timestamp")
                    {
                        sb.AppendFormat("AND {0} > {1} ", item.Name, item.Value);
                    }
                    else
                    {
                        sb.AppendFormat("AND {0} = '{1}' ", item.Name, EscapeValue(item.Value));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Example: Size 2000, no Keys, columns Id and Name with Id marked OrderBy give SELECT TOP
        /// 2000 Id ,Name FROM T WITH(NOLOCK) WHERE 1 = 1 ORDER BY Id.
        /// </summary>
        public string GetSelectSql()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            if (this.Size > 0)
            {
                // TOP is left out when Keys drive the query, because the IN list already limits
                // the page to at most Size keys.
                if (this.Keys == null || this.Keys.Count == 0)
                {
                    sb.AppendFormat("TOP {0} ", this.Size);
                }
            }
            if (this.Columns.Count > 0)
            {
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (i == 0)
                    {
                        sb.AppendFormat("{0} ", this.Columns[i].Name);
                    }
                    else
                    {
                        sb.AppendFormat(",{0} ", this.Columns[i].Name);
                    }
                }
            }
            else
            {
                // With no columns defined the query selects every column.
                sb.Append("* ");
            }
            sb.AppendFormat("FROM {0} WITH(NOLOCK) WHERE 1 = 1 ", this.TableName);
            if (!string.IsNullOrEmpty(this.Condition))
            {
                sb.AppendFormat("AND {0} ", this.Condition);
            }
            foreach (ItemField item in this.Columns)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    if (item.TypeName == "timestamp")
                    {
                        sb.AppendFormat("AND {0} > {1} ", item.Name, item.Value);
                    }
                    else
                    {
                        sb.AppendFormat("AND {0} = '{1}' ", item.Name, EscapeValue(item.Value));
                    }
                }
            }
            // Only the first TopSelect column is used, and its @name parameter must be bound by
            // whoever runs the query when Index is above zero.
            ItemField field = this.Columns.Find(c => c.TopSelect);
            if (this.Index > 0 && field != null)
            {
                sb.AppendFormat("AND {0} > @{0} ", field.Name);
            }
            if (this.Keys != null && this.Keys.Count > 0)
            {
                // Keys filter on the first column flagged FKey; the code expects such a column to
                // exist.
                field = this.Columns.Find(c => c.FKey);
                sb.AppendFormat("AND {0} IN (", field.Name);
                bool first = true;
                // Reads the window Keys[Index] to Keys[Index+Size-1], clipped at the list end,
                // skipping IsDelete entries. Example: Index 2000, Size 2000 and 2500 keys read
                // entries 2000 to 2499.
                for (int i = this.Index; i < this.Index + this.Size && i < this.Keys.Count; i++)
                {
                    if (!this.Keys[i].IsDelete)
                    {
                        if (first)
                        {
                            sb.AppendFormat("'{0}'", EscapeValue(this.Keys[i].Value));
                            first = false;
                        }
                        else
                        {
                            sb.AppendFormat(",'{0}'", EscapeValue(this.Keys[i].Value));
                        }
                    }
                }
                // If the window was empty or every key in it was deleted, IN (NULL) keeps the SQL
                // valid and matches no rows.
                if (first)
                {
                    sb.Append("NULL");
                }
                sb.Append(") ");
            }
            // Only the first OrderBy column is used, and ORDER BY comes last.
            field = this.Columns.Find(c => c.OrderBy);
            if (field != null)
            {
                sb.AppendFormat("ORDER BY {0}", field.Name);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. it's becomes
        /// it''s; null stays null.
        /// </summary>
        private static string EscapeValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }

    /// <summary>
    /// One key for the IN filter; entries with IsDelete set are left out of the list.
    /// </summary>
    public class ItemKeyValue
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsDelete { get; set; }
    }
}
