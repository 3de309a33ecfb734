using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 代码查询：按输入的编码过滤，选中的行由 SelectedRows 带回
    /// </summary>
    public partial class FrmSearchCode : FrmChild
    {
        private SearchCodeFlag _searchCode;
        private List<DataRow> _selectedRows = new List<DataRow>();

        /// <summary>
        /// 选中的行；确定前为空
        /// </summary>
        public List<DataRow> SelectedRows
        {
            get { return _selectedRows; }
        }

        /// <param name="searchCode">查询的代码类</param>
        /// <param name="lbText">输入框前的标题</param>
        /// <param name="multiSelect">是否可多选</param>
        public FrmSearchCode(SearchCodeFlag searchCode, string lbText, bool multiSelect)
        {
            InitializeComponent();

            _searchCode = searchCode;
            lbCode.Text = lbText;
            dgvList.MultiSelect = multiSelect;
            dgvList.ListColumn = SearchCodeHelper.GetColumnsList(searchCode);//指定要显示的列
            dgvList.SetDataGridViewColumns();
        }

        private void FrmSearchCode_Load(object sender, EventArgs e)
        {
            InitBorder();
            LoadData();
            this.ActiveControl = txtCode;
        }

        /// <summary>
        /// GetData matches the typed text as a code prefix.
        /// </summary>
        private void LoadData()
        {
            dgvList.DtSource = SearchCodeHelper.GetData(_searchCode, txtCode.Text.Trim());
            dgvList.DataBind();//绑定表格
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Down moves into the list; Enter takes the current row.
        /// </summary>
        private void txtCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                dgvList.Focus();
            }
            else if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(null, null);
            }
        }

        private void dgvList_EnterKeyDown(object sender, KeyEventArgs e)
        {
            btnOK_Click(null, null);
        }

        private void dgvList_DoubleClick(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow != null)
            {
                btnOK_Click(null, null);
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            _selectedRows.Clear();
            foreach (DataGridViewRow row in dgvList.SelectedRows)
            {
                _selectedRows.Add(((DataRowView)row.DataBoundItem).Row);
            }
            // Without a selection the current row is taken, as Enter in the filter box means.
            if (_selectedRows.Count == 0 && dgvList.CurrentRow != null)
            {
                _selectedRows.Add(((DataRowView)dgvList.CurrentRow.DataBoundItem).Row);
            }
            base.btnOK_Click(sender, e);
        }
    }
}
