/*
 * Builds a WinForms base form that sets up DataGridViewEx columns, fills paging requests, applies
 * open/edit/delete grants and can add a thin draggable border. SetDataGridViewColumns clears the
 * grid and rebuilds it either from the grid's own ListColumn definitions or from per-operator
 * column settings loaded through SYSColumnsBll. Both paths create each column in ResetColumns,
 * which reads format strings and price-visibility flags from the shared SpContext. The paging pair
 * copies grid paging, sort and sum columns into a PagingDataModel, and afterwards copies its row
 * count and sums back to the grid. InitBorder wires four edge labels to mouse handlers that resize
 * the form from the drag start recorded on mouse down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    public class FrmBase : Form
    {
        #region

        /// <summary>
        /// Permission flags for the form; created in the constructor, updated by SetGrantControl,
        /// and read by ResetColumns for GrantChangePrice.
        /// </summary>
        private FuncMode _menuModel;
        /// <summary>
        /// Context from SpContext.GetMcContext(); column setup reads Gparam from it (operator id,
        /// price rights, format strings), so it must be set before any grid is configured.
        /// </summary>
        private SpContext _spCon;
        /// <summary>
        /// Screen position of the cursor when a border label was pressed; the move handlers measure
        /// the drag against it.
        /// </summary>
        private Point mousePoint = new Point();
        /// <summary>
        /// Border labels indexed 0 left, 1 top, 2 right, 3 bottom; they stay null until InitBorder
        /// fills them, and UpdateBorder depends on that.
        /// </summary>
        private Label[] labels = new Label[4];
        /// <summary>
        /// Form width and height at mouse-down, used as the fixed base for the resize arithmetic.
        /// </summary>
        private int lastWidth;
        private int lastHeight;

        private bool _existsBrandTable;

        public FuncMode MenuModel
        {
            get { return _menuModel; }
            set { _menuModel = value; }
        }

        public bool ExistsBrandTable
        {
            get { return _existsBrandTable; }
            set { _existsBrandTable = value; }
        }
        /// <summary>
        /// Adding the composited extended style makes Windows paint the form and its children with
        /// double buffering, which reduces flicker while grids redraw.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }
        #endregion

        #region

        public FrmBase()
            : base()
        {
            // MenuModel is created before InitializeComponent so it exists as soon as the form is
            // built; _spCon is fetched afterwards and is only used by later column setup.
            _menuModel = new FuncMode();
            InitializeComponent();
            _spCon = SpContext.GetMcContext();
        }

        #endregion

        /// <summary>
        /// 销售(进货)通用列表设置格式
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="frmId">单据窗体Id号</param>
        /// <param name="tableId">单证类型</param>
        public virtual void SetDataGridViewColumns(DataGridViewEx grid, string frmId, int tableId)
        {
            // In the designer nothing is built, which also avoids the database call below.
            if (this.DesignMode) return;
            // An empty definition list is rejected before the existing columns are cleared, so the
            // grid keeps its old layout in that case.
            if (grid.ListColumn.Count <= 0) throw new ArgumentNullException("还没有初始化列表！");
            grid.Columns.Clear();
            grid.AutoGenerateColumns = false;
            // The row-number column is added first, so every later column index is shifted by one;
            // ReSetColumns accounts for this through colflag.
            if (grid.RowNoVisible)
            {
                grid.Columns.Add("rownum", "行号");
                grid.Columns["rownum"].Width = 40;
                grid.Columns["rownum"].ReadOnly = true;
                grid.Columns["rownum"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            // These two forms use the definitions in ListColumn in list order and never read saved
            // settings.
            if (frmId == "FrmVipType" || frmId == "FrmVipAccSetup")
            {
                foreach (DataColumnParm lihead in grid.ListColumn)
                {
                    ResetColumns(grid, lihead);
                }
                return;
            }
            DataTable dtGridSet = new DataTable();
            // A failing settings query is swallowed and leaves the empty table, so the grid falls
            // back to its default definitions instead of failing.
            try
            {
                SYSColumnsBll gridBll = new SYSColumnsBll();
                dtGridSet = gridBll.SelectTableColumn(_spCon.Gparam.OperId, frmId, 0);
            }
            catch {  }

            int colflag = 0;
            // Only the first settings row is used (see ReSetColumns); with no row the columns are
            // built from ListColumn in list order.
            if (dtGridSet != null && dtGridSet.Rows.Count > 0)
            {
                colflag = ReSetColumns(grid, dtGridSet, colflag);
            }
            else
            {
                foreach (DataColumnParm lihead in grid.ListColumn)
                {
                    ResetColumns(grid, lihead);
                }
            }

        }

        /// <summary>
        /// Rebuilds columns from a settings row holding comma-separated lists of column id,
        /// visibility, print flag, header text and width, where position i of each list describes
        /// one column. Columns are added in the saved order, and any definition whose name is not
        /// listed is not added at all. The visibility list sets the loop length, so the other lists
        /// need at least as many entries or the indexing throws. colflag is the index of the next
        /// column to be appended and is returned as the total.
        /// </summary>
        private int ReSetColumns(DataGridViewEx grid, DataTable dtSetData, int colflag)
        {
            string prttype = dtSetData.Rows[0]["col_print"].ToString();
            string viftype = dtSetData.Rows[0]["col_visible"].ToString();
            string bxname = dtSetData.Rows[0]["col_name"].ToString();
            string sidtype = dtSetData.Rows[0]["col_id"].ToString();
            string widtype = dtSetData.Rows[0]["col_width"].ToString();
            string[] sprtstr = prttype.Split(',');
            string[] svifstr = viftype.Split(',');
            string[] sbxnstr = bxname.Split(',');
            string[] sclistr = sidtype.Split(',');
            string[] swidstr = widtype.Split(',');
            // Skips past the row-number column so colflag points at the column ResetColumns
            // appends next.
            if (grid.RowNoVisible) colflag++;
            int headcol = 0;
            for (int listno = 0; listno < svifstr.Length; listno++)
            {
                headcol = -1;
                foreach (DataColumnParm li in grid.ListColumn)
                {
                    if (li.ColumnName == sclistr[listno])
                    {
                        headcol = grid.ListColumn.IndexOf(li);
                        break;
                    }
                }
                // Unknown names are skipped without advancing colflag, which keeps colflag equal
                // to the index of the next added column.
                if (headcol < 0) continue;
                DataColumnParm liec = grid.ListColumn[headcol] as DataColumnParm;
                // Only an exact "Y" counts as true; the flags are written back into the shared
                // DataColumnParm, so a later rebuild from ListColumn sees them.
                liec.IsVisiable = (svifstr[listno] == "Y") ? true : false;
                liec.IsPrint = sprtstr[listno] == "Y";
                ResetColumns(grid, liec);
                // The saved header replaces the one ResetColumns set from HeadText, and is also
                // stored on the definition below.
                grid.Columns[colflag].HeaderText = sbxnstr[listno];
                int wed = 0;
                // Empty gives 0, four or more characters gives 1000, otherwise the text is parsed:
                // "120" gives 120 and "1500" gives 1000; non-numeric text of one to three
                // characters makes Convert.ToInt32 throw.
                if (string.IsNullOrEmpty(swidstr[listno]))
                    wed = 0;
                else if (swidstr[listno].Length >= 4)
                    wed = 1000;
                else
                    wed = Convert.ToInt32(swidstr[listno]);
                grid.Columns[colflag].Width = wed;
                liec.Width = wed;
                liec.HeadText = sbxnstr[listno];
                colflag++;
            }
            return colflag;
        }

        /// <summary>
        /// Appends one grid column for a definition, choosing the column type from ColumnCtl and
        /// keeping the definition in Tag. Only the text branch applies the edit color, price rights
        /// and format strings.
        /// </summary>
        private void ResetColumns(DataGridViewEx grid, DataColumnParm li)
        {
            if (li.ColumnCtl == ColumnControl.CombBox)
            {
                DataGridViewComboBoxColumn CmbCol = new DataGridViewComboBoxColumn();
                CmbCol.Name = li.ColumnName;
                CmbCol.DataPropertyName = li.ColumnName;
                CmbCol.HeaderText = li.HeadText;
                CmbCol.Visible = li.IsVisiable;
                CmbCol.ReadOnly = li.IsReadonly;
                CmbCol.Width = li.Width;
                CmbCol.ValueMember = li.ColumnName;
                // DtData must have at least two columns: the first column's name becomes the bound
                // property, replacing the assignment above, and the second supplies the displayed
                // text.
                CmbCol.DataPropertyName = li.DtData.Columns[0].ColumnName;
                CmbCol.DisplayMember = li.DtData.Columns[1].ColumnName;
                CmbCol.DataSource = li.DtData;
                // With DisplayStyle Nothing the cell is drawn without a drop-down button.
                CmbCol.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                CmbCol.Tag = li;
                grid.Columns.Add(CmbCol);
            }
            else if (li.ColumnCtl == ColumnControl.CheckBox)
            {
                DataGridViewCheckBoxColumn CheckCol = new DataGridViewCheckBoxColumn();
                CheckCol.Name = li.ColumnName;
                CheckCol.DataPropertyName = li.ColumnName;
                CheckCol.HeaderText = li.HeadText;
                CheckCol.Visible = li.IsVisiable;
                CheckCol.ReadOnly = li.IsReadonly;
                CheckCol.Width = li.Width;
                // Values are stored as the strings "1" and "0" rather than booleans, so bound data
                // must use those strings.
                CheckCol.ValueType = typeof(string);
                CheckCol.TrueValue = "1";
                CheckCol.FalseValue = "0";
                CheckCol.Tag = li;
                grid.Columns.Add(CheckCol);
            }
            else if (li.ColumnCtl == ColumnControl.Calendar)
            {
                DataGridViewCalendarColumn DateCol = new DataGridViewCalendarColumn();
                DateCol.Name = li.ColumnName;
                DateCol.DataPropertyName = li.ColumnName;
                DateCol.HeaderText = li.HeadText;
                DateCol.Visible = li.IsVisiable;
                DateCol.ReadOnly = li.IsReadonly;
                DateCol.Width = li.Width;
                DateCol.Tag = li;
                grid.Columns.Add(DateCol);
            }
            else
            {
                DataGridViewTextBoxColumn TextCol = new DataGridViewTextBoxColumn();
                TextCol.HeaderText = li.HeadText;
                TextCol.Name = li.ColumnName;
                TextCol.DataPropertyName = li.ColumnName;
                TextCol.ReadOnly = li.IsReadonly;
                TextCol.Width = li.Width;
                TextCol.DefaultCellStyle.Alignment = GetAlignment(li.Direction);
                TextCol.Tag = li;
                TextCol.Visible = li.IsVisiable;
                // Editable columns get the grid's edit color; this is decided before the price
                // check below, which may still turn the column read-only.
                if (!TextCol.ReadOnly)
                {
                    TextCol.DefaultCellStyle.BackColor = grid.Editcolor;
                }

                // An editable price column becomes read-only when MenuModel exists and lacks
                // GrantChangePrice; with MenuModel null the column stays editable.
                if (li.PriceGrant != PriceGrantType.None && !li.IsReadonly && (MenuModel != null && !MenuModel.GrantChangePrice))
                {
                    TextCol.ReadOnly = true;
                }
                // PriceRight is read by position: 0 covers InPrice and CostPrice, 1 SalePrice, 2
                // WsPrice, 3 VipPrice, 4 DcPrice; "1" keeps the definition's visibility and
                // anything else hides the column. With "10110", an InPrice column follows
                // IsVisiable while a SalePrice column is hidden. The string needs a character at
                // the position read, or Substring throws.
                switch (li.PriceGrant)
                {
                    case PriceGrantType.InPrice:
                        if (_spCon.Gparam.PriceRight.Substring(0, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    case PriceGrantType.CostPrice:
                        if (_spCon.Gparam.PriceRight.Substring(0, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    case PriceGrantType.SalePrice:
                        if (_spCon.Gparam.PriceRight.Substring(1, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    case PriceGrantType.WsPrice:
                        if (_spCon.Gparam.PriceRight.Substring(2, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    case PriceGrantType.VipPrice:
                        if (_spCon.Gparam.PriceRight.Substring(3, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    case PriceGrantType.DcPrice:
                        if (_spCon.Gparam.PriceRight.Substring(4, 1).Equals("1"))
                        {
                            TextCol.Visible = li.IsVisiable;
                        }
                        else
                        {
                            TextCol.Visible = false;
                        }
                        break;
                    default:
                        TextCol.Visible = li.IsVisiable;
                        break;
                }
                // The resolved format is written back into the definition; types without a case
                // keep whatever GlobalFormatString already holds.
                switch (li.GlobalFormat)
                {
                    case GlobalFormatType.Date:
                        li.GlobalFormatString = _spCon.Gparam.DateFormat;
                        break;
                    case GlobalFormatType.DateTime:
                        li.GlobalFormatString = _spCon.Gparam.DateTimeFormat;
                        break;
                    case GlobalFormatType.Quantity:
                        li.GlobalFormatString = _spCon.Gparam.NumberFormat;
                        break;
                    case GlobalFormatType.Price:
                        li.GlobalFormatString = _spCon.Gparam.PriceFormat;
                        break;
                    case GlobalFormatType.Money:
                        li.GlobalFormatString = _spCon.Gparam.AmountFormat;
                        break;
                    case GlobalFormatType.Percent:
                        // "p" is the .NET percent format, which multiplies by 100, so 0.25 shows
                        // as 25 percent with culture-dependent decimals.
                        li.GlobalFormatString = "p"; //100%
                        break;
                    case GlobalFormatType.Rate:
                        li.GlobalFormatString = _spCon.Gparam.RateFormat;
                        break;
                    default:
                        break;
                }
                TextCol.DefaultCellStyle.Format = li.GlobalFormatString;
                grid.Columns.Add(TextCol);
            }
        }

        /// <summary>
        /// Right and Center map to the middle-row alignments; every other value falls back to
        /// MiddleLeft.
        /// </summary>
        private DataGridViewContentAlignment GetAlignment(AlignmentMethod direction)
        {
            if (direction == AlignmentMethod.Right)
            {
                return DataGridViewContentAlignment.MiddleRight;
            }
            else if (direction == AlignmentMethod.Center)
            {
                return DataGridViewContentAlignment.MiddleCenter;
            }
            else
            {
                return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// 分页数据模型参数赋值
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="dataGrid"></param>
        protected void SetPagingDataModelBeforeExecute(PagingDataModel dataModel, DataGridViewEx dataGrid)
        {
            // With paging off the model requests all rows.
            dataModel.GeAllData = !dataGrid.AllowPaging;
            dataModel.PageIndex = dataGrid.PageIndex;
            dataModel.PageSize = dataGrid.PageSize;
            // Page index 0 is treated as the first page, so the model's page numbering starts at
            // 1.
            if (dataModel.PageIndex == 0) dataModel.PageIndex = 1;
            dataModel.DicSum = GetDicSum(dataGrid.ListColumn);
            // Without a sort name OrderStr is left unchanged. An empty Direction gives ascending;
            // otherwise "asc" produces descending and any other value ascending, so SortName
            // "code" with Direction "asc" gives "code desc".
            if (!string.IsNullOrEmpty(dataGrid.SortName))
            {
                if (string.IsNullOrEmpty(dataGrid.Direction))
                {
                    dataModel.OrderStr = dataGrid.SortName + " asc";
                }
                else
                {
                    dataModel.OrderStr = dataGrid.SortName + (dataGrid.Direction.Equals("asc") ? " desc" : " asc");
                }
            }
        }

        /// <summary>
        /// 分页数据模型参数赋值
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="dataGrid"></param>
        protected void SetPagingDataModelAfterExecute(PagingDataModel dataModel, DataGridViewEx dataGrid)
        {
            //保存状态
            dataGrid.PageCount = SISString.DivRem(dataModel.RowCount, dataModel.PageSize);
            // PageCount comes from SISString.DivRem over the row count and the page size set
            // before the query; TotalCount keeps the raw row count.
            dataGrid.TotalCount = dataModel.RowCount;
            // Copies the sums returned in DicSum back onto the matching column definitions.
            SetDicSum(dataGrid.ListColumn, dataModel.DicSum);
        }

        /// <summary>
        /// 分页数据合统计参数赋值
        /// </summary>
        /// <param name="dfColumns"></param>
        /// <returns></returns>
        public static Dictionary<string, decimal> GetDicSum(List<object> dfColumns)
        {
            // Every element must be a DataColumnParm, or the as-cast yields null and reading IsSum
            // throws. Two summed definitions with the same name make Add throw. Null instead of an
            // empty dictionary means no sums are requested.
            Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
            foreach (object obj in dfColumns)
            {
                DataColumnParm dcp2 = obj as DataColumnParm;
                if (dcp2.IsSum) dic.Add(dcp2.ColumnName, 0);
            }
            if (dic.Count <= 0) return null;
            return dic;
        }

        /// <summary>
        /// 重新给合计列赋值
        /// </summary>
        /// <param name="dfColumns"></param>
        public static void SetDicSum(List<object> dfColumns, Dictionary<string, decimal> dictionary)
        {
            // A null dictionary, as GetDicSum returns when nothing is summed, leaves every SumDec
            // unchanged; columns missing from the dictionary also keep their value.
            if (dictionary == null) return;
            foreach (object obj in dfColumns)
            {
                DataColumnParm dcp2 = obj as DataColumnParm;
                if (dictionary.ContainsKey(dcp2.ColumnName))
                    dcp2.SumDec = dictionary[dcp2.ColumnName];
            }
        }

        /// <summary>
        /// Empty virtual hook for derived forms; the base does nothing.
        /// </summary>
        public virtual void CustomFunction(object sender)
        {

        }

        /// <summary>
        /// Wired to Load in InitializeComponent but does nothing.
        /// </summary>
        private void FrmBase_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Scans in column order and returns the first column that is both editable and visible, or
        /// -1 when none is.
        /// </summary>
        public int GetFirstEditColIndex(DataGridViewEx dgvData)
        {
            int colIndex = -1;
            for (int iCol = 0; iCol < dgvData.Columns.Count; iCol++)
            {
                if (!dgvData.Columns[iCol].ReadOnly && dgvData.Columns[iCol].Visible)
                {
                    return iCol;
                }
            }
            return colIndex;
        }

        /// <summary>
        /// Focuses the grid only when needed, then moves the current cell only for non-negative
        /// indices, so passing the -1 from GetFirstEditColIndex just focuses the grid.
        /// </summary>
        public void dgvDataCellFocus(DataGridViewEx dgvData, int rindex, int colindex)
        {
            if (!dgvData.Focused)
            {
                dgvData.Focus();
            }
            if (rindex >= 0 && colindex >= 0)
                dgvData.CurrentCell = dgvData.Rows[rindex].Cells[colindex];
        }

        /// <summary>
        /// Must be called explicitly; adds four 2-pixel labels docked to the edges with resize
        /// cursors. Each call creates and adds a new set of labels and handlers.
        /// </summary>
        public void InitBorder()
        {
            labels[0] = new Label();
            labels[1] = new Label();
            labels[2] = new Label();
            labels[3] = new Label();
            labels[0].BackColor = labels[2].BackColor
                = labels[1].BackColor = labels[3].BackColor = Color.FromArgb(188, 182, 211);
            this.Controls.Add(labels[0]);
            this.Controls.Add(labels[1]);
            this.Controls.Add(labels[2]);
            this.Controls.Add(labels[3]);
            labels[0].Cursor = labels[2].Cursor = Cursors.SizeWE;
            labels[1].Cursor = labels[3].Cursor = Cursors.SizeNS;
            labels[0].Dock = DockStyle.Left;
            labels[2].Dock = DockStyle.Right;
            labels[1].Dock = DockStyle.Top;
            labels[3].Dock = DockStyle.Bottom;
            labels[0].MouseDown += BorderMouseDown;
            labels[1].MouseDown += BorderMouseDown;
            labels[2].MouseDown += BorderMouseDown;
            labels[3].MouseDown += BorderMouseDown;
            labels[0].MouseMove += WMouseMove;
            labels[1].MouseMove += NMouseMove;
            labels[2].MouseMove += EMouseMove;
            labels[3].MouseMove += SMouseMove;
            UpdateBorder();
        }

        /// <summary>
        /// Shared by all four labels; records size and cursor position in screen coordinates so the
        /// move handlers work from fixed starting values instead of accumulating deltas.
        /// </summary>
        private void BorderMouseDown(object sender, MouseEventArgs e)
        {
            lastWidth = this.Width;
            lastHeight = this.Height;
            mousePoint.X = Control.MousePosition.X;
            mousePoint.Y = Control.MousePosition.Y;
        }

        /// <summary>
        /// Width grows by how far the cursor moved left: from width 800 pressed at X 100, moving to
        /// X 90 gives 810. The left edge is moved to the cursor's X unless the width already equals
        /// MinimumSize.Width.
        /// </summary>
        private void WMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.Width != this.MinimumSize.Width)
                {
                    this.Left = Control.MousePosition.X;
                }
                this.Width = lastWidth - (Control.MousePosition.X - mousePoint.X);
            }
        }

        /// <summary>
        /// Starting width plus the horizontal drag, e.g. 800 plus a 30-pixel drag right gives 830.
        /// </summary>
        private void EMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Width = lastWidth + (Control.MousePosition.X - mousePoint.X);
            }
        }

        /// <summary>
        /// Vertical twin of the left edge: height grows as the cursor moves up, and Top follows the
        /// cursor unless the height equals MinimumSize.Height.
        /// </summary>
        private void NMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.Height != this.MinimumSize.Height)
                {
                    this.Top = Control.MousePosition.Y;
                }
                this.Height = lastHeight - (Control.MousePosition.Y - mousePoint.Y);
            }
        }

        /// <summary>
        /// Starting height plus the vertical drag.
        /// </summary>
        private void SMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Height = lastHeight + (Control.MousePosition.Y - mousePoint.Y);
            }
        }

        /// <summary>
        /// Sets the border thickness to 2 pixels; the labels must already exist.
        /// </summary>
        private void UpdateBorder()
        {
            labels[1].Height = labels[3].Height = 2;
            labels[0].Width = labels[2].Width = 2;
        }

        /// <summary>
        /// 根据权限字符串设置打开、编辑、删除权限
        /// </summary>
        /// <param name="strGrant"></param>
        public virtual void SetGrantControl(string strGrant)
        {
            // Positions 0, 1 and 2 control open, edit and delete, with "1" meaning granted. Blank
            // input grants all three and a short string is padded with "1", so "0" becomes "011":
            // no open, but edit and delete. Characters past the third are ignored. Any exception,
            // such as a null MenuModel, is logged rather than thrown.
            try
            {
                string strgr = strGrant;
                if (string.IsNullOrWhiteSpace(strgr))
                {
                    strgr = "111";
                }
                else if (strgr.Length < 3)
                {
                    strgr = (strgr + "111").Substring(0, 3);
                }
                MenuModel.GrantOpen = (strgr.Substring(0, 1) == "1") ? true : false;
                MenuModel.GrantEdit = (strgr.Substring(1, 1) == "1") ? true : false;
                MenuModel.GrantDelete = (strgr.Substring(2, 1) == "1") ? true : false;
            }
            catch (Exception ex)
            {
                LogWriter.WriteErrLog(ex);
            }
        }

        #region 设计器

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, then lets the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(769, 440);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.Name = "FrmBase";
            this.ShowInTaskbar = false;
            this.Text = "FrmBase";
            this.Load += new System.EventHandler(this.FrmBase_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
