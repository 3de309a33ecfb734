/*
 * Exercises two PubVIP controls in xUnit facts. The grid fact makes one paging round trip: a
 * FrmBase subclass copies the grid's page into a PagingDataModel, the test fills in the answer as
 * a query would, and then checks the grid's page count, total, column sum and row numbers. The pad
 * fact finds keys by their Tag and clicks them, then checks where the focus lands and which keys
 * reach EventKeyDown.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PubVIP;
using Xunit;

namespace PubVIP.Tests
{
    /// <summary>
    /// The control rules the jobs rest on: a grid's page travels to the query and back, row numbers
    /// go on across pages, and the number pad types into its field or hands Enter to its handler.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Hosts a paging grid so the test can call FrmBase's SetPagingDataModelBeforeExecute and
        /// SetPagingDataModelAfterExecute with that grid.
        /// </summary>
        private class ListForm : FrmBase
        {
            public readonly DataGridViewEx Grid = new DataGridViewEx { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            public ListForm() { Controls.Add(Grid); }
            public void Before(PagingDataModel m) { SetPagingDataModelBeforeExecute(m, Grid); }
            public void After(PagingDataModel m) { SetPagingDataModelAfterExecute(m, Grid); }
        }

        [Fact]
        public void GridPaging_AsksForItsPage_AndShowsThePageItGets()
        {
            using (ListForm form = new ListForm())
            {
                DataGridViewEx grid = form.Grid;
                grid.AllowPaging = true;
                grid.PageIndex = 3;
                grid.PageSize = 20;
                grid.RowNoVisible = true;
                grid.ListColumn.Add(new DataColumnParm("vip_no", "卡号", 90) { IsSum = true });
                grid.SetDataGridViewColumns();

                PagingDataModel model = new PagingDataModel();
                form.Before(model);
                Assert.False(model.GeAllData);
                Assert.Equal(3, model.PageIndex);
                Assert.Equal(20, model.PageSize);
                // Each IsSum column gets an entry in DicSum that starts at 0 before the query
                // fills it in.
                Assert.Equal(0m, model.DicSum["vip_no"]);

                // the query answers page 3 of 42 rows: 2 rows, and the column's total
                DataTable page = new DataTable();
                page.Columns.Add("vip_no");
                page.Rows.Add("V041");
                page.Rows.Add("V042");
                model.RowCount = 42;
                model.DicSum["vip_no"] = 7m;
                form.After(model);
                grid.DtSource = page;
                grid.DataBind();

                // With 42 rows at 20 a page, 42 / 20 = 2.1 is rounded up to 3 pages.
                Assert.Equal(3, grid.PageCount);
                Assert.Equal(42, grid.TotalCount);
                Assert.Equal(7m, ((DataColumnParm)grid.ListColumn[0]).SumDec);
                // Row numbers carry on from the start of the page: page 3 of 20 starts at (3 - 1)
                // * 20 + 1 = 41, so its two rows show 41 and 42.
                Assert.Equal(new[] { "41", "42" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["rownum"].FormattedValue));
                Assert.Equal("V042", grid.Rows[1].Cells["vip_no"].Value);
            }
        }

        /// <summary>
        /// Searches depth first through nested containers for a ButtonForPos whose Tag is a string
        /// equal to tag, and returns null if there is none.
        /// </summary>
        private static ButtonForPos Key(Control pad, string tag)
        {
            foreach (Control c in pad.Controls)
            {
                if (c is ButtonForPos && tag.Equals(c.Tag)) return (ButtonForPos)c;
                ButtonForPos inner = Key(c, tag);
                if (inner != null) return inner;
            }
            return null;
        }

        [Fact]
        public void NumKeyBoard_GivesItsFieldTheFocus_AndHandsOnlyEnterToTheHandler()
        {
            using (Form form = new Form())
            {
                TextBox field = new TextBox();
                Button other = new Button { Left = 120 };
                NumKeyBoard pad = new NumKeyBoard { Top = 30, ControlFocus = field };
                form.Controls.AddRange(new Control[] { field, other, pad });
                // The form is shown so that its controls get handles and can actually take focus,
                // which Focused needs.
                form.Show();
                List<Keys> handed = new List<Keys>();
                pad.EventKeyDown += (s, e) => handed.Add(e.KeyCode);

                // keys are typed (SendKeys) into the field, which gets the focus back first
                other.Focus();
                pad.IsEvent = true;
                Key(pad, "7").PerformClick();
                Assert.True(field.Focused);
                Assert.Empty(handed);

                Key(pad, "{ENTER}").PerformClick();
                Assert.Equal(Keys.Enter, Assert.Single(handed));

                // with events off, Enter is typed like the other keys
                pad.IsEvent = false;
                Key(pad, "{ENTER}").PerformClick();
                Assert.Single(handed);
            }
        }
    }
}
