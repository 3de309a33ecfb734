/*
 * Drives the report preview and the day-of-month picker through the TestHost helpers. Run is given
 * the call that opens a form and, in most facts, an action to perform on the open form. Member
 * reads a named member of a form or of the report. The report facts share one two-row table from
 * Report and vary only the template and the columns. The checks cover the text the viewer shows,
 * the list layout's XML, the message shown for a template that does not exist, and the days the
 * picker reads and returns.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Reporting.WinForms;
using Xunit;
using static PubVIP.Tests.TestHost;

namespace PubVIP.Tests
{
    // Job 20: the public forms the host opens itself: the report preview (FrmReportPrint, over the
    // ReportViewer stand-in, with the list layout built from Properties.Resources.CommRdlc) and the
    // day-of-month picker (FrmDaySel).
    public class JobsReportTests
    {
        /// <summary>
        /// Builds three data columns but only two list columns, so each fact adds any further
        /// columns it needs to test.
        /// </summary>
        static ReportParameterEntity Report(string template)
        {
            var dt = new DataTable();
            dt.Columns.Add("vip_no");
            dt.Columns.Add("vip_name");
            dt.Columns.Add("amt", typeof(decimal));
            dt.Rows.Add("V001", "Ann", 10m);
            dt.Rows.Add("V002", "Bob", 5.5m);
            var e = new ReportParameterEntity { ReportName = "Members", TemplateName = template, DataSource = dt,
                ReportParams = new[] { new ReportParameter("title", "Member list") } };
            e.ListColumn.Add(new DataColumnParm("vip_no", "卡号", 90));
            e.ListColumn.Add(new DataColumnParm("vip_name", "名称", 90));
            return e;
        }

        [Fact]
        public void ReportPreviewShowsTheParametersAndRows()
        {
            TestHost.Init(false);
            string shown = null;
            using (var form = new FrmReportPrint(Report("CommRdlc")))
            {
                Run<FrmReportPrint>(() => form.ShowDialog(), f =>
                {
                    shown = Member<ReportViewer>(f, "RvPrint").Controls[0].Text;
                    Member<Button>(f, "btnPrint").PerformClick(); // no printer here: prints nothing
                    f.Close();
                });
                Assert.Equal("Members", form.Text);
            }
            // The viewer's text has "name: value" lines for the parameters and tab-separated rows,
            // with the decimal 10m shown as 10 and 5.5m as 5.5.
            Assert.Contains("title: Member list", shown);
            Assert.Contains("V001\tAnn\t10", shown);
            Assert.Contains("V002\tBob\t5.5", shown);
            // Checks that no file matching *CommRdlcCommRdlc.rdlc is left in the Rdlc folder
            // beside the application.
            Assert.Empty(Directory.GetFiles(Path.Combine(Application.StartupPath, "Rdlc"), "*CommRdlcCommRdlc.rdlc"));
        }

        // The list layout gets one field, cell, header, width and footer cell per printed visible
        // column (after the row number); the footer row shows only when some column is summed.
        [Fact]
        public void ListLayoutTakesOnlyPrintedColumnsAndShowsTheFooterForSums()
        {
            TestHost.Init(false);
            // The same layout is built twice, once with the amt column summed and once without, to
            // cover both footer states.
            foreach (bool sum in new[] { true, false })
            {
                ReportParameterEntity r = Report("CommRdlc");
                r.ListColumn.Add(new DataColumnParm("amt", "金额", 100) { IsSum = sum, GlobalFormat = GlobalFormatType.Money });
                // Both columns built with false are expected to be left out of every part of the
                // layout checked below.
                r.ListColumn.Add(new DataColumnParm("hidden", "H", 100, false));
                r.ListColumn.Add(new DataColumnParm("noprint", "N", false));
                var doc = new XmlDocument();
                using (var form = new FrmReportPrint(r))
                {
                    form.Show();
                    LocalReport lr = Member<ReportViewer>(form, "RvPrint").LocalReport;
                    // The generated layout XML is read from the LocalReport's Subreports
                    // dictionary, where it is stored under the template name.
                    doc.LoadXml(Member<Dictionary<string, string>>(lr, "Subreports")["CommRdlc"]);
                }
                var ns = new XmlNamespaceManager(doc.NameTable);
                // RDLC elements sit in a default namespace, so XPath needs a prefix bound to that
                // namespace to match them.
                ns.AddNamespace("r", doc.DocumentElement.NamespaceURI);
                string[] Names(string path) => doc.SelectNodes(path, ns).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
                Assert.Equal(new[] { "vip_no", "vip_name", "amt" }, Names("//r:Field/r:DataField"));
                Assert.Equal(new[] { "=RowNumber(Nothing)", "=Fields!vip_no.Value", "=Fields!vip_name.Value", "=Fields!amt.Value" }, Names("//r:Details//r:Value"));
                Assert.Equal(new[] { "行号", "卡号", "名称", "金额" }, Names("//r:Header//r:Value"));
                // The row number column comes first. The other widths fit pixels at 96 per inch:
                // 90 × 2.54 / 96 ≈ 2.38 cm and 100 × 2.54 / 96 ≈ 2.65 cm.
                Assert.Equal(new[] { "1.25cm", "2.38cm", "2.38cm", "2.65cm" }, Names("//r:TableColumn/r:Width"));
                // The footer puts its label under the row number column, leaves the other columns
                // blank and sums only the summed column.
                Assert.Equal(new[] { "合计:", "", "", sum ? "=Sum(Fields!amt.Value)" : "" }, Names("//r:Footer//r:Value"));
                Assert.Equal(sum ? "false" : "true", Names("//r:Footer//r:Hidden").Single());
            }
        }

        [Fact]
        public void UnknownTemplateIsToldAndTheFormCloses()
        {
            TestHost.Init(false);
            using (var form = new FrmReportPrint(Report("NoSuchTemplate")))
            {
                List<string> texts = Run<FrmReportPrint>(() => form.ShowDialog());
                // For a missing template, the only text shown is the message naming that template,
                // and the form ends up not visible.
                Assert.Equal(new[] { "加载的打印模板[NoSuchTemplate]不存在！" }, texts);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void DaySelTicksTheGivenDaysAndOkReadsBackTheTickedOnes()
        {
            // rtnData holds comma-separated two-digit days. The preset 05 and 12 stay ticked, the
            // test adds 20, and OK returns all three in day order.
            using (var form = new FrmDaySel { rtnData = "05,12" })
            {
                DialogResult result = DialogResult.None;
                Run<FrmDaySel>(() => result = form.ShowDialog(), f => { Member<CheckBox>(f, "cb20").Checked = true; Member<Button>(f, "btnOK").PerformClick(); });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("05,12,20", form.rtnData);
            }
        }

        [Fact]
        public void DaySelOddEvenAllAndNoneButtons()
        {
            using (var form = new FrmDaySel())
            {
                form.Show();
                // The day boxes are named cb1 to cb31, and Ticked lists the days whose box is
                // checked.
                int[] Ticked() => Enumerable.Range(1, 31).Where(d => Member<CheckBox>(form, "cb" + d).Checked).ToArray();
                void Click(string name) => Member<Button>(form, name).PerformClick();
                Click("btnSign");
                Assert.Equal(Enumerable.Range(1, 31).Where(d => d % 2 == 1), Ticked());
                Click("btnNoAll");
                Click("btnDouble");
                Assert.Equal(Enumerable.Range(1, 31).Where(d => d % 2 == 0), Ticked());
                // btnSign on top of the even days ticks all 31, so it adds the odd days without
                // clearing the ones already ticked.
                Click("btnSign");
                Assert.Equal(31, Ticked().Length);
                Click("btnNoAll");
                Assert.Empty(Ticked());
            }
        }
    }
}
