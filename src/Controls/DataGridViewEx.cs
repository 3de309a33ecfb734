using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// The module's list grid. ListColumn holds the column definitions (DataColumnParm) from which
    /// SetDataGridViewColumns (or FrmBase's, which adds the user's saved layout and price rights)
    /// builds the columns, DtSource the table that DataBind shows. The paging fields carry one page of
    /// a query between the grid and FrmBase (which fills the query's page from them and PageCount and
    /// TotalCount from its result); the row-number column counts on across pages.
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        public delegate void KeyDownCallbackHandler(object sender, KeyEventArgs e);

        /// <summary>
        /// Raised for the Enter key instead of the grid's own move to the next row.
        /// </summary>
        public event KeyDownCallbackHandler OnEnterKeyDown;

        public List<object> ListColumn { get; set; } = new List<object>();
        public DataTable DtSource { get; set; }

        public bool AllowPaging { get; set; }
        /// <summary>
        /// The page shown, counted from 1.
        /// </summary>
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public int PageCount { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// The column and direction ("asc"/"desc") of the last sort, for the next query's order.
        /// </summary>
        public string SortName { get; set; }
        public string Direction { get; set; }

        /// <summary>
        /// Shows the "rownum" column that FrmBase adds first.
        /// </summary>
        public bool RowNoVisible { get; set; }
        /// <summary>
        /// Back colour of the editable text columns.
        /// </summary>
        public Color Editcolor { get; set; } = Color.Snow;

        // Set by the designer files and screens; every grid here has its footer off, its keys as they are
        // (Enter stays the grid's own move unless OnEnterKeyDown takes it) and no handler that waits for binding.
        public bool EnterToNextCell { get; set; }
        public bool IsDataLoading { get; set; }
        public bool FooterVisible { get; set; }
        public int SummaryRowSpace { get; set; }
        public bool IsDefaultCmdKey { get; set; }
        public bool UserKeyDowns { get; set; }

        /// <summary>
        /// Replaces the columns with those of ListColumn (DataColumnParm), each bound to the data column
        /// of its name, after a "rownum" column when RowNoVisible is on. ColumnCtl picks the kind: a
        /// drop-down over DtData (codes in its first column, names in its second), a check box holding
        /// "1"/"0", a date column, or else a text column; editable text columns take Editcolor.
        /// </summary>
        public void SetDataGridViewColumns()
        {
            Columns.Clear();
            AutoGenerateColumns = false;
            if (RowNoVisible)
            {
                DataGridViewTextBoxColumn rowNo = new DataGridViewTextBoxColumn { Name = "rownum", HeaderText = "行号", Width = 40, ReadOnly = true };
                rowNo.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Columns.Add(rowNo);
            }
            foreach (DataColumnParm li in ListColumn)
            {
                DataGridViewColumn col;
                if (li.ColumnCtl == ColumnControl.CombBox)
                    col = new DataGridViewComboBoxColumn { DataSource = li.DtData, ValueMember = li.DtData.Columns[0].ColumnName, DisplayMember = li.DtData.Columns[1].ColumnName, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                else if (li.ColumnCtl == ColumnControl.CheckBox)
                    col = new DataGridViewCheckBoxColumn { ValueType = typeof(string), TrueValue = "1", FalseValue = "0" };
                else if (li.ColumnCtl == ColumnControl.Calendar)
                    col = new DataGridViewCalendarColumn();
                else
                    col = new DataGridViewTextBoxColumn();
                col.Name = col.DataPropertyName = li.ColumnName;
                col.HeaderText = li.HeadText;
                col.Width = Math.Max(li.Width, col.MinimumWidth); // a width of 0 is a column kept for its data, not shown
                col.Visible = li.IsVisiable && li.Width > 0;
                col.ReadOnly = li.IsReadonly;
                col.Tag = li;
                col.DefaultCellStyle.Alignment = li.Direction == AlignmentMethod.Right ? DataGridViewContentAlignment.MiddleRight
                    : li.Direction == AlignmentMethod.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                col.DefaultCellStyle.Format = li.GlobalFormatString;
                if (!li.IsReadonly && col is DataGridViewTextBoxColumn) col.DefaultCellStyle.BackColor = Editcolor;
                Columns.Add(col);
            }
        }

        /// <summary>
        /// Shows DtSource in the grid.
        /// </summary>
        public void DataBind()
        {
            DataSource = DtSource;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // Row numbers go on from the rows of the earlier pages: row 1 of page 3 of 20 is 41.
            if (RowNoVisible && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Name == "rownum" && !Rows[e.RowIndex].IsNewRow)
            {
                int before = AllowPaging ? (Math.Max(PageIndex, 1) - 1) * PageSize : 0;
                e.Value = (before + e.RowIndex + 1).ToString();
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter && OnEnterKeyDown != null)
            {
                OnEnterKeyDown(this, new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
