/*
 * Shows a read-only grid of member cards taken from a caller-supplied DataTable and lets the user
 * pick one. The constructor fixes the displayed columns and keeps the table. When IsInputVip is
 * set, the Load handler drops every row whose status is not "0" and then binds the table. OK,
 * Enter or a double-click records the current grid row and turns the matching table row into a
 * t_zt_vip_info, which the caller reads through SelectRow and CheckedVipInfo after the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PubVIP
{
    public partial class FrmVipList : FrmChild
    {
        /// <summary>
        /// Set together with _vipInfo by the OK and double-click handlers. Both stay null if the
        /// form closes with no current row, and the caller treats a null SelectRow as no choice.
        /// </summary>
        DataGridViewRow _selectRow;
        t_zt_vip_info _vipInfo;
        /// <summary>
        /// Holds the same table object the caller passed in, so the rows Load removes are also gone
        /// from the caller's table.
        /// </summary>
        DataTable _dtTmp;
        bool _IsInputVip;

        public DataGridViewRow SelectRow
        {
            get { return _selectRow; }
        }
        public t_zt_vip_info CheckedVipInfo
        {
            get { return _vipInfo; }
        }
        public DataTable dtTmp
        {
            get { return _dtTmp; }
        }
        /// <summary>
        /// Must be set before the form loads, because Load reads it once to decide whether to
        /// filter rows by status.
        /// </summary>
        public bool IsInputVip
        {
            get { return _IsInputVip; }
            set { _IsInputVip = value; }
        }
        private string _frmTitle = string.Empty;
        /// <summary>
        /// Copied into the title label during Load, so a change made after Load is not shown.
        /// </summary>
        public string FrmTitleTxt
        {
            get { return _frmTitle; }
            set { _frmTitle = value; }
        }

        public FrmVipList(DataTable dataTable)
        {
            InitializeComponent();

            // The column list has to be in place before SetDataGridViewColumns builds the grid
            // columns from it.
            dgvList.ListColumn = GetColums();//指定要显示的列
            dgvList.SetDataGridViewColumns();

            _dtTmp = dataTable;
        }

        /// <summary>
        /// Each entry pairs a source column name with a header caption and a width. GetVipInfo also
        /// reads columns that are not listed here (status, email, dates, password, balance), so the
        /// table must contain them as well.
        /// </summary>
        public List<Object> GetColums()
        {
            List<Object> list = new List<Object>();

            list.Add(new DataColumnParm("vip_no", "卡号", 90));

            list.Add(new DataColumnParm("card_flowno", "卡面卡号", 100));

            list.Add(new DataColumnParm("vip_name", "名称", 90));

            list.Add(new DataColumnParm("type_no", "类型", 60));

            list.Add(new DataColumnParm("vip_tel", "电话", 80));

            list.Add(new DataColumnParm("vip_mobile", "手机", 80));

            return list;
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow != null)
            {
                _selectRow = dgvList.CurrentRow;
                // The grid row index is reused as the index into _dtTmp, so this relies on the
                // grid listing the table's rows in table order.
                _vipInfo = GetVipInfo(dgvList.CurrentRow.Index);
            }
            // Closes even when there is no current row, which leaves the selection null.
            Close();
        }

        private void dgvList_DoubleClick(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow != null)
            {
                _selectRow = dgvList.CurrentRow;
                _vipInfo = GetVipInfo(dgvList.CurrentRow.Index);
                Close();
            }
        }

        /// <summary>
        /// Copies one table row into a new t_zt_vip_info. A missing column or an out-of-range index
        /// throws, and the catch turns any such failure into a null result. vip_name is the only
        /// string that is not trimmed.
        /// </summary>
        private t_zt_vip_info GetVipInfo(int rowId)
        {
            #region

            try
            {
                DataRow dr = _dtTmp.Rows[rowId];

                t_zt_vip_info v = new t_zt_vip_info();
                v.vip_no = SISString.TryStr(dr["vip_no"]).Trim();
                v.type_no = SISString.TryStr(dr["type_no"]).Trim();
                v.card_flowno = SISString.TryStr(dr["card_flowno"]).Trim();
                v.mobile = SISString.TryStr(dr["vip_mobile"]).Trim();
                v.vip_tel = SISString.TryStr(dr["vip_tel"]).Trim();
                v.vip_name = SISString.TryStr(dr["vip_name"]);
                v.status = SISString.TryStr(dr["status"]).Trim();
                // A status that is empty after trimming is stored as "0".
                if (v.status == string.Empty)
                {
                    v.status = "0";
                }
                v.vip_email = SISString.TryStr(dr["vip_email"]).Trim();
                v.birthday = SISString.TryDateTime(dr["birthday"]);
                v.start_date = SISString.TryDateTime(dr["start_date"]);
                v.end_date = SISString.TryDateTime(dr["end_date"]);
                v.vip_pwd = SISString.TryStr(dr["vip_pwd"]).Trim();
                v.residual_amt = SISString.TryDec(dr["residual_amt"]);

                return v;
            }
            catch (Exception)
            {
                return null;
            }
            #endregion
        }
        private void dgvList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter reuses the OK handler, so it also closes the form when there is no current
                // row.
                btnOK_Click(null, null);
            }
        }

        private void FrmVipList_Load(object sender, EventArgs e)
        {
            InitBorder();
            lbTitle.Text = _frmTitle;

            // Filtering runs only in input mode. For example, rows with statuses "0", "2" and "0"
            // leave two rows.
            if (IsInputVip && _dtTmp != null && _dtTmp.Rows.Count > 0)
            {
                // The loop runs backwards so that RemoveAt does not shift the indices of rows it
                // has not visited yet.
                for (int i = _dtTmp.Rows.Count - 1; i >= 0; i--)
                {
                    string status = _dtTmp.Rows[i]["status"].ToString();
                    if (status != "0")
                    {
                        _dtTmp.Rows.RemoveAt(i);
                    }
                }
                dtTmp.AcceptChanges();
            }


            dgvList.DtSource = dtTmp;
            dgvList.DataBind();//绑定表格
            // Full-row selection is applied after binding and again on every click of the grid.
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private void dgvList_Click(object sender, EventArgs e)
        {
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }
    }
}
