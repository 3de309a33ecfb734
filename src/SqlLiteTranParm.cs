/*
 * Bundles one SQLite command's text and parameter list with a Value string and an Index that
 * starts at -1.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace PubVIP
{
    public class SqlLiteTranParm
    {

        private string _commandText = string.Empty;

        public string CommandText
        {
            get { return this._commandText; }
            set { this._commandText = value; }
        }

        public int Index { get; set; }

        public string Value { get; set; }

        public IList<SQLiteParameter> SqlParam { get; set; }

        public SqlLiteTranParm()
        {
            this.Index = -1;
        }
    }
}
