/*
 * Holds filter conditions and turns them into query text. ListParams collects Parms entries, each
 * holding a column, comparison operator, data type, value, logical joiner and bracket marker, and
 * renders them three ways. GetFilterSentence writes the values inline into a DataTable.Select
 * expression. GetWhereSentence builds a parameterized WHERE clause and fills SqlParms as a side
 * effect. GetProcSentence writes an @name=value argument list, and ListItem is a separate id/name
 * pair.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace PubVIP
{
    /// <summary>
    /// Pairs an ID with a display name; ToString returns the name, so list controls that show items
    /// through ToString display the name while the ID stays reachable.
    /// </summary>
    public class ListItem
    {
        private string _id = string.Empty;
        private string _name = string.Empty;

        public ListItem(string sid, string sname)
        {
            this._id = sid;
            this._name = sname;

        }

        public override string ToString()
        {
            return this._name;
        }

        //ID
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }

        //Name
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
    }
    
    /// <summary>
    /// One filter condition; until set, the enum fields hold their default values and Value is
    /// null.
    /// </summary>
    public class Parms
    {
        private string _ColumnName = string.Empty;
        private ParamDataType _DataType;
        private System.Object _value;
        private ComparOperators _comparOper;
        private LogicalOperator _logicalOper;
        private BracketPart _bracket;

        /// <summary>
        /// 栏位名称
        /// </summary>
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
        /// <summary>
        /// 数据类型
        /// </summary>
        public ParamDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }
        /// <summary>
        /// 数据
        /// </summary>
        public System.Object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// 比较操作符
        /// </summary>
        public ComparOperators ComparOper
        {
            get { return _comparOper; }
            set { _comparOper = value; }
        }
        /// <summary>
        /// 逻辑操作符
        /// </summary>
        public LogicalOperator LogicalOper
        {
            get { return _logicalOper; }
            set { _logicalOper = value; }
        }
        /// <summary>
        /// 括号
        /// </summary>
        public BracketPart Bracket
        {
            get { return _bracket; }
            set { _bracket = value; }
        }
    }
    public class ListParams
    {
        private List<Parms> _listParms = new List<Parms>();
        /// <summary>
        /// Stays null until GetWhereSentence runs, which replaces it with a new array on every
        /// call; Clear does not reset it.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] _sqlParms;

        /// <summary>
        /// 过滤参数栏位列表
        /// </summary>
        public List<Parms> ListParms
        {
            get { return _listParms; }
        }

        /// <summary>
        /// sqlcommand的参数列表
        /// </summary>
        public System.Data.SqlClient.SqlParameter[] SqlParms
        {
            get { return _sqlParms; }
            set { _sqlParms = value; }
        }
        /// <summary>
        /// 清除栏位列表
        /// </summary>
        public void Clear()
        {
            // Removes only the conditions; SqlParms keeps the array from the last GetWhereSentence
            // call.
            _listParms.Clear();
        }

        /// <summary>
        /// 检查是否存在此栏位
        /// </summary>
        /// <param name="ColumnName">栏位名称</param>
        public bool Contains(string ColumnName)
        {
            // Compares with string.Equals, so the match is exact and case-sensitive; an empty list
            // returns false, and duplicate columns are still allowed by Add.
            bool islikecolumn = false;
            if (_listParms.Count > 0)
            {
                foreach (Parms p in _listParms)
                {
                    if (p.ColumnName.Equals(ColumnName))
                        return true;
                }
            }
            return islikecolumn;
        }

        /// <summary>
        /// The shorter overloads leave LogicalOper and Bracket at their enum default values.
        /// </summary>
        public void Add(string columnName, ComparOperators operType, ParamDataType dataType, System.Object value)
        {
            _listParms.Add(new Parms { ColumnName = columnName, ComparOper = operType, DataType = dataType, Value = value });
        }

        public void Add(string columnName, ComparOperators operType, ParamDataType dataType, System.Object value, LogicalOperator logicOper)
        {
            _listParms.Add(new Parms { ColumnName = columnName, ComparOper = operType, DataType = dataType, Value = value, LogicalOper = logicOper });
        }

        public void Add(string columnName, ComparOperators operType, ParamDataType dataType, System.Object value, LogicalOperator logicOper, BracketPart bracket)
        {
            _listParms.Add(new Parms { ColumnName = columnName, ComparOper = operType, DataType = dataType, Value = value, LogicalOper = logicOper, Bracket = bracket });
        }

        /// <summary>
        /// 把过滤参数的内容转成过滤字符串，该过滤字符串可以直接DataTable.Select()方法内使用
        /// </summary>
        public string GetFilterSentence()
        {
            // Operators carry their own spaces, so a column, operator and value concatenate
            // directly, e.g. Age, Greater, Integer, 30 gives "Age > 30".
            string str_oper = "=";
            string sentence = "";
            string one_sentence = "";
            foreach (Parms p in _listParms)
            {
                switch (p.ComparOper)
                {
                    case ComparOperators.Greater:
                        str_oper = " > "; break;
                    case ComparOperators.GreaterAndEqual:
                        str_oper = " >= "; break;
                    case ComparOperators.Less:
                        str_oper = " < "; break;
                    case ComparOperators.LessAndEqual:
                        str_oper = " <= "; break;
                    case ComparOperators.Like:
                        str_oper = " like "; break;
                    case ComparOperators.In:
                        str_oper = " in "; break;
                    case ComparOperators.NotIn:
                        str_oper = " not in "; break;
                    case ComparOperators.NotEqual:
                        str_oper = " <> "; break;
                    case ComparOperators.Is:
                        str_oper = " is "; break;
                    default:
                        str_oper = " = "; break;
                }

                // The first condition's LogicalOper is never read, and any value other than And
                // joins with Or. For example, Age > 30 followed by Name Like "A%" set to Or gives
                // "Age > 30 Or Name like 'A%'".
                if(sentence.Length > 0)
                {
                    if(p.LogicalOper == LogicalOperator.And)
                    {
                        sentence += " And ";
                    }
                    else
                    {
                        sentence += " Or ";                       
                    }
                }
                // Value must be non-null unless DataType is DBNull, because ToString is called on
                // it. Numbers go in unquoted; every other type is trimmed and wrapped in single
                // quotes as it stands.
                switch (p.DataType)
                {
                    case ParamDataType.DBNull:
                        one_sentence = p.ColumnName + str_oper + " null ";break;
                    case ParamDataType.Integer:
                    case ParamDataType.Decimal:
                        one_sentence = p.ColumnName + str_oper + p.Value.ToString().Trim(); break;
                    default:
                        one_sentence = p.ColumnName + str_oper + "'"+ p.Value.ToString().Trim()+"'"; break;
                }
                // Begin and End only add a parenthesis to this one condition; nothing checks that
                // they pair up across the list.
                switch (p.Bracket)
                {
                    case BracketPart.Begin:
                        one_sentence = " (" + one_sentence;break;
                    case BracketPart.End:
                        one_sentence = one_sentence + ") "; break;
                    case BracketPart.None:
                        break;
                }
                sentence = sentence + one_sentence;
                one_sentence = "";
            }
            return sentence;
        }

        /// <summary>
        /// 把过滤参数的内容转为select的条件和sqlParameter数组
        /// </summary>
        public string GetWhereSentence()
        {
            string sentence = "";
            // One slot per condition to start with; In and NotIn conditions grow the array below,
            // and every slot gets filled by the end.
            this._sqlParms = new System.Data.SqlClient.SqlParameter[_listParms.Count];
            int liArrayCount = 0;

            string str_oper = "=";
            string one_sentence = "";
            // Chosen per condition but passed to the SqlParameter constructor only; the SqlDbType
            // and Value set later decide the final parameter.
            System.Data.DbType type = System.Data.DbType.String;
            foreach (Parms p in _listParms)
            {
                switch (p.ComparOper)
                {
                    case ComparOperators.Greater:
                        str_oper = " > "; break;
                    case ComparOperators.GreaterAndEqual:
                        str_oper = " >= "; break;
                    case ComparOperators.Less:
                        str_oper = " < "; break;
                    case ComparOperators.LessAndEqual:
                        str_oper = " <= "; break;
                    case ComparOperators.Like:
                        str_oper = " like "; break;
                    case ComparOperators.In:
                        str_oper = " in "; break;
                    case ComparOperators.NotIn:
                        str_oper = " not in "; break;
                    case ComparOperators.NotEqual:
                        str_oper = " <> "; break;
                    case ComparOperators.Is:
                        str_oper = " is "; break;
                    default:
                        str_oper = " = "; break;
                }

                if (sentence.Length > 0)
                {
                    if (p.LogicalOper == LogicalOperator.And)
                    {
                        sentence += " And ";
                    }
                    else
                    {
                        sentence += " Or ";
                    }
                }
                switch (p.DataType)
                {
                    case ParamDataType.Integer:
                        type = System.Data.DbType.Int32; break;
                    case ParamDataType.Decimal:
                        type = System.Data.DbType.Decimal; break;
                    case ParamDataType.DateTime:
                        type = System.Data.DbType.DateTime; break;
                    case ParamDataType.DBNull:
                        type = System.Data.DbType.Object; break;
                    default:
                        type = System.Data.DbType.String; break;
                }

                // Takes the column name, or a suffixed form if "@" plus that name is already used
                // by an earlier parameter, so a repeated column Age becomes Age1 on its second
                // use.
                string strParmName = CheckIsParmExist(p.ColumnName);
                // Value must be non-null here, since Equals is called on it; only the Is operator
                // with DBNull writes a literal "is null".
                if (p.ComparOper == ComparOperators.Is
                    &&p.Value.Equals(System.DBNull.Value))
                {
                    one_sentence = p.ColumnName + str_oper + "null ";
                }
                else if (p.ComparOper == ComparOperators.NotIn
                    || p.ComparOper == ComparOperators.In)
                {
                    // Each item of the comma-separated list ("'A','B'" or "1,2") becomes a parameter of its own.
                    string[] items = p.Value.ToString().Split(',');
                    // Example: with two conditions where the second is In with value "'A','B'",
                    // the array grows from 2 to 4. Slot 0 holds the first condition, slots 1 and 2
                    // hold @Col_0 = A and @Col_1 = B, and slot 3 holds @Col. Each item is trimmed
                    // of spaces and of single quotes.
                    Array.Resize(ref this._sqlParms, this._sqlParms.Length + items.Length);
                    for (int i = 0; i < items.Length; i++)
                    {
                        this._sqlParms[liArrayCount++] = new System.Data.SqlClient.SqlParameter("@" + strParmName + "_" + i, items[i].Trim().Trim('\''));
                        items[i] = "@" + strParmName + "_" + i;
                    }
                    // Gives e.g. "Col in ( @Col_0,@Col_1 )".
                    one_sentence = p.ColumnName + str_oper + "( " + string.Join(",", items) + " )";
                }
                else
                {
                    one_sentence = p.ColumnName + str_oper + "@" + strParmName;
                }

                switch (p.Bracket)
                {
                    case BracketPart.Begin:
                        one_sentence = " (" + one_sentence; break;
                    case BracketPart.End:
                        one_sentence = one_sentence + ") "; break;
                    case BracketPart.None:
                        break;
                }
                sentence = sentence + one_sentence;
                one_sentence = "";

                // Every condition, including the In, NotIn and is-null cases, ends with one
                // parameter named "@" plus its name that holds the whole Value as VarChar of size
                // 1024. This is why the array starts with one slot per condition.
                this._sqlParms[liArrayCount] = new System.Data.SqlClient.SqlParameter("@"+strParmName, type);
                this._sqlParms[liArrayCount].SqlDbType = System.Data.SqlDbType.VarChar;
                this._sqlParms[liArrayCount].Value = p.Value;
                this._sqlParms[liArrayCount].Size = 1024;
                liArrayCount++;
            }

            // An empty list returns an empty string and leaves SqlParms as a zero-length array, so
            // callers can append the result unconditionally.
            if (sentence.Length > 0)
            {
                sentence = " WHERE ( " + sentence + " ) ";
            }

            return sentence;
        }

        public string GetProcSentence()
        {
            string sentence = "";
            string one_sentence = "";
            System.DateTime dt;

            foreach (Parms p in _listParms)
            {
                if (sentence.Length > 0)
                {
                    sentence = sentence + ",@" + p.ColumnName + "=";
                }
                else
                {
                    sentence = "@" + p.ColumnName + "=";
                }

                switch (p.DataType)
                {
                    case ParamDataType.Integer:
                        one_sentence = p.Value.ToString();
                        break;
                    case ParamDataType.Decimal:
                        one_sentence = p.Value.ToString();
                        break;
                    case ParamDataType.DateTime:
                        // If the value does not parse, dt keeps its default value and "'0001-01-01
                        // 00:00:00'" is written.
                        System.DateTime.TryParse(p.Value.ToString(), out dt);
                        one_sentence = "'" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                        break;
                    default:
                        // Single quotes inside the value are doubled, so a'b becomes 'a''b'.
                        one_sentence = "'" + p.Value.ToString().Replace("'", "''") + "'";
                        break;
                }
                sentence = sentence + one_sentence;
            }

            return sentence;
        }

        private string CheckIsParmExist(string strValue)
        {
            foreach (System.Data.SqlClient.SqlParameter sp in this._sqlParms)
            {
                // Slots after the current position are still null because the array is filled as
                // conditions are processed.
                if (sp == null) continue;
                if (sp.ParameterName == "@" + strValue)
                {
                    strValue += "1";
                    strValue = CheckIsParmExist(strValue);
                    break;
                }
            }
            return strValue;
        }
    }
}
