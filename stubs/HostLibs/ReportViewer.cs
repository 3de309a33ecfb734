// Stands in for Microsoft.Reporting.WinForms (the ReportViewer control and its LocalReport), a report renderer
// that can't be had. A plain control: it holds the report definitions, parameters and data sources, and
// LocalReport.Refresh() shows the parameters and the data rows as text; PrintDialog() prints that text on the
// default printer without a dialog (nothing is printed when no printer is installed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local }
    public enum DisplayMode { PrintLayout }
    public enum ZoomMode { FullPage }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Value = value; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }
    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class RenderingCompleteEventArgs : EventArgs
    {
    }
    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class LocalReport
    {
        private readonly ReportViewer _viewer;
        internal string Definition;
        internal readonly Dictionary<string, string> Subreports = new Dictionary<string, string>();
        internal readonly List<ReportParameter> Parameters = new List<ReportParameter>();

        internal LocalReport(ReportViewer viewer) { _viewer = viewer; }

        public bool EnableHyperlinks { get; set; }
        public bool EnableExternalImages { get; set; }
        public string DisplayName { get; set; }
        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// The definition is kept as text and never parsed. Render checks only that one was loaded,
        /// so a broken definition raises no error here, unlike Microsoft's LocalReport.
        /// </summary>
        public void LoadReportDefinition(TextReader definition) { Definition = definition.ReadToEnd(); }
        public void LoadReportDefinition(Stream definition) { LoadReportDefinition(new StreamReader(definition)); }
        public void LoadSubreportDefinition(string reportName, TextReader definition) { Subreports[reportName] = definition.ReadToEnd(); }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");
            foreach (ReportParameter p in parameters)
            {
                Parameters.RemoveAll(x => x.Name == p.Name);
                Parameters.Add(p);
            }
        }

        public void Refresh() { _viewer.Render(); }

        /// <summary>The data of every subreport, asked of the SubreportProcessing handlers.</summary>
        internal List<ReportDataSource> SubreportData()
        {
            List<ReportDataSource> data = new List<ReportDataSource>();
            foreach (string name in Subreports.Keys)
            {
                SubreportProcessingEventArgs e = new SubreportProcessingEventArgs();
                // Each handler gets bare event args, once per loaded subreport. Microsoft's args
                // also carry ReportPath and Parameters, so there a handler can tell which
                // subreport it is filling, which it cannot do here.
                SubreportProcessing?.Invoke(this, e);
                data.AddRange(e.DataSources);
            }
            return data;
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly TextBox _text = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public ReportViewer()
        {
            LocalReport = new LocalReport(this);
            Controls.Add(_text);
        }

        public LocalReport LocalReport { get; private set; }
        public ProcessingMode ProcessingMode { get; set; }
        /// <summary>
        /// ZoomMode, ZoomPercent and the Show... flags are only stored. This control has no toolbar
        /// and draws plain text, so none of them changes what is shown, unlike Microsoft's viewer.
        /// </summary>
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; } = 100;
        public bool ShowExportButton { get; set; } = true;
        public bool ShowPrintButton { get; set; } = true;
        public bool ShowProgress { get; set; } = true;
        public bool ShowStopButton { get; set; } = true;
        public event CancelEventHandler RenderingBegin;
        public event RenderingCompleteEventHandler RenderingComplete;

        /// <summary>Back to the default state: a new, empty LocalReport and nothing shown.</summary>
        public void Reset()
        {
            LocalReport = new LocalReport(this);
            _text.Clear();
        }

        /// <summary>
        /// The display mode is ignored here, unlike Microsoft's viewer, where PrintLayout switches
        /// the view to the page layout.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode) { }

        internal void Render()
        {
            CancelEventArgs begin = new CancelEventArgs();
            RenderingBegin?.Invoke(this, begin);
            if (begin.Cancel) return;
            StringBuilder sb = new StringBuilder();
            if (LocalReport.Definition != null)
            {
                foreach (ReportParameter p in LocalReport.Parameters) sb.AppendLine(p.Name + ": " + p.Value);
                foreach (ReportDataSource ds in LocalReport.SubreportData()) AppendRows(sb, ds.Value);
            }
            _text.Text = sb.ToString();
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs());
        }

        private static void AppendRows(StringBuilder sb, object value)
        {
            DataTable dt = value as DataTable;
            if (dt != null)
            {
                sb.AppendLine(string.Join("\t", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow r in dt.Rows) sb.AppendLine(string.Join("\t", r.ItemArray));
                return;
            }
            IEnumerable items = value as IEnumerable ?? new[] { value };
            foreach (object item in items)
                sb.AppendLine(string.Join("\t", TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().Select(p => p.GetValue(item))));
        }

        public DialogResult PrintDialog()
        {
            string[] lines = _text.Lines;
            using (PrintDocument doc = new PrintDocument())
            {
                if (!doc.PrinterSettings.IsValid) return DialogResult.Cancel;
                doc.DocumentName = LocalReport.DisplayName;
                int next = 0;
                doc.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top, h = _text.Font.GetHeight(e.Graphics);
                    while (next < lines.Length && (y == e.MarginBounds.Top || y + h <= e.MarginBounds.Bottom))
                    {
                        e.Graphics.DrawString(lines[next++], _text.Font, Brushes.Black, e.MarginBounds.Left, y);
                        y += h;
                    }
                    e.HasMorePages = next < lines.Length;
                };
                doc.Print();
            }
            return DialogResult.OK;
        }
    }
}
