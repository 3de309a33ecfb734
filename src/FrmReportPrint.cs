/*
 * Shows a report in a print-preview form. It builds a table subreport from the column list in a
 * ReportParameterEntity and pairs it with a main RDLC template, then feeds both the same data
 * source. At load, CreatesubRdlc edits the embedded CommRdlc template in memory. It adds one
 * field, detail cell, header cell, width and sum cell per printable column, then saves the result
 * to a timestamped file under the Rdlc folder. For templates whose name contains "frmsheet",
 * LoadPageSize writes a copy of the main template with the paper size replaced. The load handler
 * reads these files into the ReportViewer, falling back to embedded resources, then deletes them.
 * The SubreportProcessing handler supplies the "ReportDB" data set, and the footer buttons print
 * or close.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace PubVIP
{
    /// <summary>
    /// Print-preview form: the constructor stores the report request, and the Load handler (wired
    /// in InitializeComponent) builds and loads the report definitions. The XML-building helpers
    /// are shared by CreatesubRdlc for every printed column.
    /// </summary>
    public class FrmReportPrint : FrmBase
    {
        /// <summary>
        /// Report request passed to the constructor. It supplies the template name, column list,
        /// paper size, parameters and the data that the subreport handler hands to the viewer.
        /// </summary>
        private ReportParameterEntity _printModel;
        /// <summary>
        /// Context obtained once in the constructor. Its Gparam supplies the operator id used in
        /// temp file names, the price-right flags and the number and date format strings.
        /// </summary>
        private SpContext _SpCon;
        private System.ComponentModel.IContainer components;
        private Microsoft.Reporting.WinForms.ReportViewer RvPrint;
        private TableLayoutPanelEx tblLayout;
        private PanelFrameEx pnlFooter;
        private ButtonEx btnExit;
        private ButtonEx btnPrint;
        /// <summary>
        /// Overlay shown while the viewer renders and hidden when rendering completes.
        /// </summary>
        private OpaqueCommand cmd = new OpaqueCommand();
        /// <summary>
        /// Set in CreatesubRdlc to the operator id plus a millisecond timestamp. The load handler
        /// reuses it to open and then delete the same subreport file, so it must be set before
        /// those paths are built.
        /// </summary>
        private string _prefixReportFileName = string.Empty;
        /// <summary>
        /// Suffix inserted into every template and temp file name, both for resource lookups and
        /// for paths under Rdlc and CustRdlc.
        /// </summary>
        private string rdlcLastFixName = "";
        public FrmReportPrint(ReportParameterEntity report)
        {
            // Fetched before InitializeComponent so the context is ready when the Load handler and
            // XML helpers read Gparam.
            _SpCon = SpContext.GetMcContext();
            // Must run before the next lines, because RvPrint and the other controls are null
            // until the designer code creates them.
            InitializeComponent();
            _printModel = report;
            this.Text = report.ReportName;
            // Export starts enabled here; the Load handler turns it off again when
            // MenuModel.GrantExcel is false.
            RvPrint.ShowExportButton = true;
        }

        /// <summary>
        /// 加载RDLC模板文件，设置报表标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void FrmReportPrint_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs before any path that includes rdlcLastFixName is built; its body is empty.
                ReSetFixName();
                // CreatesubRdlc returns true on every path that completes; if it throws, the
                // exception leaves through the catch below and nothing is loaded.
                if (CreatesubRdlc())
                {
                    // Clears any earlier definitions from the viewer. Local mode makes it render
                    // with LocalReport and the data sources supplied here, not with a report
                    // server.
                    RvPrint.Reset();
                    RvPrint.ProcessingMode = ProcessingMode.Local;
                    // Reads back the file CreatesubRdlc has just saved. The path pieces must match
                    // that Save call exactly, including the timestamped prefix.
                    StreamReader sr = new StreamReader(Application.StartupPath + "/Rdlc/" + _prefixReportFileName + _printModel.TemplateName + rdlcLastFixName + "CommRdlc.rdlc");
                    // The name "CommRdlc" is the subreport name the main template must refer to;
                    // otherwise this definition is never used.
                    RvPrint.LocalReport.LoadSubreportDefinition("CommRdlc", sr);
                    sr.Close();
                    //加载报表纸张大小
                    LoadPageSize();

                    StreamReader srd = null;
                    //将要加载的rdlc文件设置到report当中
                    if (_printModel.TemplateName.ToLower().IndexOf("frmsheet") >= 0)
                    {
                        try
                        {
                            // If the file is missing or cannot be opened, the exception is
                            // swallowed and srd stays null, so the code falls back to the embedded
                            // resource.
                            srd = new StreamReader(Application.StartupPath + "/Rdlc/" + _SpCon.Gparam.OperId + _printModel.TemplateName + rdlcLastFixName + ".rdlc");
                        }
                        catch (Exception)
                        {

                        }
                    }
                    RvPrint.LocalReport.EnableHyperlinks = true;
                    RvPrint.LocalReport.EnableExternalImages = true;

                    if (srd != null)
                    {
                        RvPrint.LocalReport.LoadReportDefinition(srd);
                        srd.Close();
                    }
                    else
                    {
                        // Looks up the embedded resource named TemplateName plus the suffix first,
                        // then the bare TemplateName. If both are missing, it shows a message and
                        // closes the form without loading anything.
                        object res = PubVIP.Properties.Resources.ResourceManager.GetObject(_printModel.TemplateName + rdlcLastFixName);
                        if (res == null)
                        {
                            res = PubVIP.Properties.Resources.ResourceManager.GetObject(_printModel.TemplateName);
                            if (res == null)
                            {
                                MsgBox.Show("加载的打印模板[" + _printModel.TemplateName + "]不存在！");
                                Close();
                                return;
                            }
                        }

                        // The resource is cast to a byte array, so a template resource must be
                        // stored as binary data.
                        MemoryStream res_template = new MemoryStream((byte[])res);
                        RvPrint.LocalReport.LoadReportDefinition(res_template);
                        res_template.Close();
                    }

                    //绑定Report的子报表显示事件，用于获取子报表的数据源
                    RvPrint.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);
                    //绑定打印参数
                    ReportParameter[] rparams = _printModel.ReportParams;
                    // Each parameter name passed in must be defined in the main template that was
                    // just loaded.
                    RvPrint.LocalReport.SetParameters(rparams);
                    RvPrint.LocalReport.Refresh();
                    // Sets the default export and print file name: the report name, an underscore,
                    // then the current year, month and day as eight digits with no separators.
                    RvPrint.LocalReport.DisplayName = _printModel.ReportName + "_" + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "");
                    RvPrint.SetDisplayMode(DisplayMode.PrintLayout);
                    // Both temp files are deleted once the viewer has read them. File.Delete does
                    // not raise when the file is absent, which happens for non-"frmsheet"
                    // templates because the second file is never written.
                    File.Delete(Application.StartupPath + "/Rdlc/" + _prefixReportFileName + _printModel.TemplateName + rdlcLastFixName + "CommRdlc.rdlc");
                    File.Delete(Application.StartupPath + "/Rdlc/" + _SpCon.Gparam.OperId + _printModel.TemplateName + rdlcLastFixName + ".rdlc");
                    RvPrint.ZoomMode = ZoomMode.FullPage;
                    RvPrint.ZoomPercent = 100;

                    // Hides the export button when the menu grant is off, undoing the setting made
                    // in the constructor.
                    if (!MenuModel.GrantExcel)
                    {
                        RvPrint.ShowExportButton = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Called at the start of loading; the body is empty, so rdlcLastFixName keeps whatever
        /// value it was initialised with.
        /// </summary>
        private void ReSetFixName()
        {
        }

        /// <summary>
        /// Rebuilds the embedded CommRdlc table template for the current column list and saves it
        /// under the Rdlc folder. Each printed column adds exactly one entry to each of five lists:
        /// field, detail cell, header cell, width and sum cell. This keeps the table's columns
        /// aligned; skipping any one of them breaks the match.
        /// </summary>
        private bool CreatesubRdlc()
        {
            XmlDocument templateFile = new XmlDocument();

            // The template bytes come from the resource each time, so edits made on a previous
            // open never carry over.
            MemoryStream CommRdlc = new MemoryStream(Properties.Resources.CommRdlc);
            templateFile.Load(CommRdlc);
            CommRdlc.Close();
            // Fixed child-index path into the template. RemoveAll drops the node's children and
            // attributes so CreateDBFNode can append one Field per printed column. Reordering the
            // template's elements would point these indexes at the wrong nodes.
            XmlNode commtablenode = templateFile.ChildNodes[1].ChildNodes[11].ChildNodes[0].ChildNodes[0];
            commtablenode.RemoveAll();

            //行号
            XmlNode listcell = templateFile.ChildNodes[1].ChildNodes[13].ChildNodes[1].ChildNodes[0].ChildNodes[4].ChildNodes[0].ChildNodes[0].ChildNodes[0];
            listcell.RemoveAll();
            CreatecolNode(listcell, templateFile, "colRow", GlobalFormatType.Text);

            // Header cell list; the first header, named "headrow", shows 行号 above the row-number
            // column.
            XmlNode headlistcell = templateFile.ChildNodes[1].ChildNodes[13].ChildNodes[1].ChildNodes[0].ChildNodes[6].ChildNodes[0].ChildNodes[0].ChildNodes[0];
            headlistcell.RemoveAll();
            CreateheadNode(headlistcell, templateFile, "headrow", "行号");

            // Column width list; the first entry gives the row-number column a fixed 1.25cm.
            XmlNode listtablecol = templateFile.ChildNodes[1].ChildNodes[13].ChildNodes[1].ChildNodes[0].ChildNodes[7];
            listtablecol.RemoveAll();
            CreatewideNode(listtablecol, templateFile, "1.25cm");

            //合计行数据格式化
            XmlNode listsumcell = templateFile.ChildNodes[1].ChildNodes[13].ChildNodes[1].ChildNodes[0].ChildNodes[9].ChildNodes[0].ChildNodes[0].ChildNodes[0];
            listsumcell.RemoveAll();
            CreatesumcolNode(listsumcell, templateFile, "合计", "0", GlobalFormatType.Text);

            //按sum合计
            bool sumflag = false;
            // Stops at the first column whose IsSum is true. Entries that are not DataColumnParm
            // are skipped.
            foreach (object obj in _printModel.ListColumn)
            {
                DataColumnParm item = obj as DataColumnParm;
                if (item != null && item.IsSum)
                {
                    sumflag = true;
                    break;
                }
            }
            // The node at this position is set to "false" when at least one column is summed and
            // to "true" when none is.
            XmlNode listsumcolumn = templateFile.ChildNodes[1].ChildNodes[13].ChildNodes[1].ChildNodes[0].ChildNodes[9].ChildNodes[0].ChildNodes[0].ChildNodes[1].ChildNodes[0];
            if (sumflag)
            {
                listsumcolumn.InnerText = "false";
            }
            else
            {
                listsumcolumn.InnerText = "true";
            }

            // Count of printed columns so far. It is appended to every sum textbox name so the
            // names stay distinct, even for the several unsummed cells that share an empty column
            // name.
            int sunno = 0;
            foreach (object obj in _printModel.ListColumn)
            {
                DataColumnParm col = obj as DataColumnParm;
                // A column is considered only if it is a DataColumnParm with a non-empty name and
                // IsVisiable set. Hidden columns add nothing to any list.
                if (col != null && !string.IsNullOrEmpty(col.ColumnName) && col.IsVisiable)
                {
                    // 判断输入输出,不允许打印输出单价,成本单价
                    switch (col.PriceGrant)
                    {
                        case PriceGrantType.InPrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(0, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                        case PriceGrantType.CostPrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(0, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                        case PriceGrantType.SalePrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(1, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                        case PriceGrantType.WsPrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(2, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                        case PriceGrantType.VipPrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(3, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                        case PriceGrantType.DcPrice:
                            if (!_SpCon.Gparam.PriceRight.Substring(4, 1).Equals("1"))
                            {
                                col.IsPrint = false; ;
                            }
                            break;
                    }

                    if (col.IsPrint)
                    {
                        // The field is declared for every printed column, whichever cell builder
                        // renders it.
                        CreateDBFNode(commtablenode, templateFile, col.ColumnName, col.GlobalFormat);
                        if (col.ColumnCtl == ColumnControl.CheckBox)
                        {
                            CreatecolNodeForCheckbox(listcell, templateFile, col.ColumnName, col.GlobalFormat);
                        }
                        else if (col.ColumnCtl == ColumnControl.CombBox)
                        {
                            // The lookup table is found from the column name, and its rows become
                            // the Switch expression that maps stored values to display names.
                            CreatecolNodeForCombBox(listcell, templateFile, col.ColumnName, col.GlobalFormat, GPubClass.GetComboTableData(GPubClass.GetTabelName(col.ColumnName), col.ColumnName));
                        }
                        else
                        {
                            CreatecolNode(listcell, templateFile, col.ColumnName, col.GlobalFormat);
                        }

                        CreateheadNode(headlistcell, templateFile, col.ColumnName, col.HeadText);
                        // Converts the column width to centimetres at two decimals. For example,
                        // 100 becomes 2.6455 and rounds to 2.65, giving "2.65cm". A value of 400
                        // becomes 10.58, which the four-character cut below turns into "10.5cm".
                        string colWidth = Math.Round(col.Width / 37.8, 2).ToString();
                        CreatewideNode(listtablecol, templateFile, (colWidth.Length >= 4 ? colWidth.Substring(0, 4) : colWidth) + "cm");
                        // Summed columns get a Sum expression. The others still get an empty cell
                        // so the sum row keeps the same column count; its name is "sum" plus the
                        // counter, for example "sum3".
                        if (col.IsSum)
                        {
                            CreatesumcolNode(listsumcell, templateFile, col.ColumnName, sunno.ToString(), col.GlobalFormat);
                        }
                        else
                        {
                            CreatesumcolNode(listsumcell, templateFile, string.Empty, sunno.ToString(), col.GlobalFormat);
                        }
                        sunno++;
                    }
                }
            }
            // The millisecond timestamp makes each open write its own subreport file, so two
            // previews by the same operator do not overwrite each other's file.
            _prefixReportFileName = _SpCon.Gparam.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // Creates the Rdlc folder on first use; the load handler and the checkbox bitmaps also
            // expect files there.
            if (!System.IO.Directory.Exists(Application.StartupPath + "/Rdlc/"))
            { System.IO.Directory.CreateDirectory(Application.StartupPath + "/Rdlc/"); }
            templateFile.Save(Application.StartupPath + "/Rdlc/" + _prefixReportFileName + _printModel.TemplateName + rdlcLastFixName + "CommRdlc.rdlc");

            return true;
        }

        /// <summary>
        /// 根据纸张宽度重设纸张大小（加载rdlc文件后执行）
        /// </summary>
        protected bool LoadPageSize()
        {
            // Only templates whose name contains "frmsheet" get a resized copy; others return true
            // at once. An exception from this check is swallowed, and processing goes on to the
            // resize.
            try
            {
                if (_printModel.TemplateName.ToLower().IndexOf("frmsheet") < 0)
                {
                    return true;
                }
            }
            catch (Exception)
            {

            }

            // Paper size comes from the request. Each value is written with "#0.00" plus "cm", so
            // 21 becomes "21.00cm" and 9.5 becomes "9.50cm".
            double pageWidth = _printModel.PaperWidth;
            double pageHeight = _printModel.PaperHeight;

            XmlDocument templateXml = new XmlDocument();
            // With no resolver, references to external DTDs or entities in the template are not
            // fetched while loading.
            templateXml.XmlResolver = null;
            // A file in the CustRdlc folder takes precedence over the embedded resource of the
            // same name. If neither exists, false is returned and no copy is written, so the load
            // handler falls back to the resource lookup.
            if (File.Exists(Application.StartupPath + "/CustRdlc/" + _printModel.TemplateName + rdlcLastFixName + ".rdlc"))
            {
                templateXml.Load(Application.StartupPath + "/CustRdlc/" + _printModel.TemplateName + rdlcLastFixName + ".rdlc");
            }
            else
            {
                object res = PubVIP.Properties.Resources.ResourceManager.GetObject(_printModel.TemplateName + rdlcLastFixName);
                if (res != null)
                {
                    MemoryStream res_template = new MemoryStream((byte[])res);
                    templateXml.Load(res_template);
                    res_template.Close();
                }
                else
                {
                    return false;
                }
            }
            bool isModify = false;

            // First pass: looks for PageHeight and PageWidth directly under the root report
            // element, comparing names case-insensitively. Only a PageHeight match sets isModify.
            XmlNodeList nodelist = templateXml.ChildNodes;
            foreach (XmlNode node in nodelist)
            {
                if (node.Name.ToLower() == "report")
                {
                    XmlNodeList nodelist2 = node.ChildNodes;
                    foreach (XmlNode node2 in nodelist2)
                    {
                        if (node2.Name.ToLower() == "pageheight")
                        {
                            isModify = true;
                            node2.InnerText = pageHeight.ToString("#0.00") + "cm";
                        }
                        else if (node2.Name.ToLower() == "pagewidth")
                        {
                            node2.InnerText = pageWidth.ToString("#0.00") + "cm";
                        }
                    }
                    break;
                }
            }
            // Second pass, run only when the first found no PageHeight. It sets both sizes inside
            // the report's first Page child and then stops.
            if (!isModify)
            {
                foreach (XmlNode node in nodelist)
                {
                    if (node.Name.ToLower() == "report")
                    {
                        XmlNodeList nodelist2 = node.ChildNodes;
                        foreach (XmlNode node1 in nodelist2)
                        {
                            if (node1.Name.ToLower() == "page")
                            {
                                XmlNodeList nodelist3 = node1.ChildNodes;
                                foreach (XmlNode node2 in nodelist3)
                                {
                                    if (node2.Name.ToLower() == "pageheight")
                                    {
                                        node2.InnerText = pageHeight.ToString("#0.00") + "cm";
                                    }
                                    else if (node2.Name.ToLower() == "pagewidth")
                                    {
                                        node2.InnerText = pageWidth.ToString("#0.00") + "cm";
                                    }
                                }
                                isModify = true;
                                break;
                            }
                        }
                        if (isModify)
                        {
                            break;
                        }
                    }

                }
            }
            if (!System.IO.Directory.Exists(Application.StartupPath + "/Rdlc/"))
            { System.IO.Directory.CreateDirectory(Application.StartupPath + "/Rdlc/"); }
            // Saved as operator id plus template name and suffix, with no timestamp. The load
            // handler opens this exact path and deletes it after loading.
            templateXml.Save(Application.StartupPath + "/Rdlc/" + _SpCon.Gparam.OperId + _printModel.TemplateName + rdlcLastFixName + ".rdlc");
            return true;
        }

        /// <summary>
        /// 创建rdlc数据字段
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colName">数据列名</param>
        /// <param name="colType">列类型</param>
        protected void CreateDBFNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
        {
            XmlAttribute xmlAtt = null;
            //创建td元素（列）<Field Name="map_name">
            XmlNode fieldNode = parentNode.AppendChild(xmlDoc.CreateElement("Field", xmlDoc.DocumentElement.NamespaceURI));
            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            xmlAtt.Value = colName; // 为Name属性赋值
            fieldNode.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<Field>元素中
            //添加列名
            XmlNode nFieldNode = xmlDoc.CreateElement("DataField", xmlDoc.DocumentElement.NamespaceURI);
            nFieldNode.InnerText = colName;
            fieldNode.AppendChild(nFieldNode);
            XmlNode typeFieldNode = xmlDoc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            //添加列类型
            if (colType == GlobalFormatType.Money || colType == GlobalFormatType.Price || colType == GlobalFormatType.Quantity || colType == GlobalFormatType.Percent || colType == GlobalFormatType.Rate)
            {
                typeFieldNode.InnerText = "System.Int32";
            }
            else if (colType == GlobalFormatType.Date || colType == GlobalFormatType.DateTime)
            {
                typeFieldNode.InnerText = "System.DateTime";
            }
            else
            {
                typeFieldNode.InnerText = "System.String";
            }
            fieldNode.AppendChild(typeFieldNode);
        }

        /// <summary>
        /// 创建td元素宽度
        /// </summary>
        /// <param name="parentnode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colwidth"></param>
        protected void CreatewideNode(XmlNode parentnode, XmlDocument xmlDoc, string colwidth)
        {
            ////创建td元素宽度<ColumnWidth>80px</ColumnWidth>
            XmlNode wideNode = parentnode.AppendChild(xmlDoc.CreateElement("TableColumn", xmlDoc.DocumentElement.NamespaceURI));
            XmlNode tdwidthNode = xmlDoc.CreateElement("Width", xmlDoc.DocumentElement.NamespaceURI);
            tdwidthNode.InnerText = colwidth;
            wideNode.AppendChild(tdwidthNode);
        }

        /// <summary>
        /// 创建td元素隐藏
        /// </summary>
        /// <param name="parentnode"></param>
        /// <param name="xmlDoc"></param>
        protected void CreatehidNode(XmlNode parentnode, XmlDocument xmlDoc)
        {
            ////创建td元素是否隐藏<Visibility>
            XmlNode hidNode = parentnode.AppendChild(xmlDoc.CreateElement("Visibility", xmlDoc.DocumentElement.NamespaceURI));
            XmlNode tdhidenNode = xmlDoc.CreateElement("Hidden", xmlDoc.DocumentElement.NamespaceURI);
            tdhidenNode.InnerText = "true";
            hidNode.AppendChild(tdhidenNode);
        }

        /// <summary>
        /// 创建表头
        /// </summary>
        /// <param name="parentnode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colname"></param>
        /// <param name="colvalue"></param>
        protected void CreateheadNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string colvalue)
        {
            XmlAttribute xmlAtt = null;
            //创建td元素（列）<td>
            XmlNode headlistNode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
            //创建测试数据元素<CanGrow>
            XmlNode reportitemlistNode = headlistNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
            //创建text-box元素
            XmlNode texbox1Node = reportitemlistNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            xmlAtt.Value = "head" + colname; // 为Name属性赋值
            texbox1Node.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<color>元素中
            XmlNode headlistcnameNode = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            headlistcnameNode.InnerText = "head" + colname;
            texbox1Node.AppendChild(headlistcnameNode);

            XmlNode xlistvalueNode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

            XmlNode headBackGroundColorNode = xmlDoc.CreateElement("BackgroundColor", xmlDoc.DocumentElement.NamespaceURI);
            headBackGroundColorNode.InnerText = "White";
            xlistvalueNode.AppendChild(headBackGroundColorNode);

            XmlNode headBorderStyleNode = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode headListBorderNode = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
            headListBorderNode.InnerText = "Solid";
            headBorderStyleNode.AppendChild(headListBorderNode);
            xlistvalueNode.AppendChild(headBorderStyleNode);

            XmlNode headFontSizeNode = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
            // Each cell builder here writes 宋体 as the font family.
            headFontSizeNode.InnerText = "宋体";
            xlistvalueNode.AppendChild(headFontSizeNode);

            XmlNode headFontWeightNode = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
            headFontWeightNode.InnerText = "700";
            xlistvalueNode.AppendChild(headFontWeightNode);

            XmlNode headTextAlignNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            headTextAlignNode.InnerText = "Center";
            xlistvalueNode.AppendChild(headTextAlignNode);

            XmlNode headVerticalAlignNode = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            headVerticalAlignNode.InnerText = "Bottom";
            xlistvalueNode.AppendChild(headVerticalAlignNode);

            XmlNode headPaddingLeftNode = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingLeftNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingLeftNode);

            XmlNode headPaddingRightNode = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingRightNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingRightNode);

            XmlNode headPaddingTopNode = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingTopNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingTopNode);

            XmlNode headPaddingBottomNode = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingBottomNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingBottomNode);

            texbox1Node.AppendChild(xlistvalueNode);

            XmlNode xlistcolorNode = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode.InnerText = "true";
            texbox1Node.AppendChild(xlistcolorNode);
            XmlNode xlistcolorNode1 = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode1.InnerText = colvalue;//表头.列名
            texbox1Node.AppendChild(xlistcolorNode1);
        }

        /// <summary>
        /// 创建td单元
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colName"></param>
        /// <param name="colType"></param>
        protected void CreatecolNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
        {
            XmlAttribute xmlAtt = null;
            //创建td元素（列）<td>
            XmlNode tdNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
            //创建数据元素<CanGrow>
            XmlNode datalistNode = tdNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
            //创建text-box元素
            XmlNode textboxNode = datalistNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            xmlAtt.Value = colName; // 为Name属性赋值
            textboxNode.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<color>元素中
            XmlNode listcnameNode = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            listcnameNode.InnerText = colName;
            textboxNode.AppendChild(listcnameNode);

            XmlNode xlistvalueNode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

            XmlNode xlistBorderStyleNode = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode xlistBorderNode = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
            xlistBorderNode.InnerText = "Solid";
            xlistBorderStyleNode.AppendChild(xlistBorderNode);
            xlistvalueNode.AppendChild(xlistBorderStyleNode);

            XmlNode xlistFontSizeNode = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
            xlistFontSizeNode.InnerText = "宋体";
            xlistvalueNode.AppendChild(xlistFontSizeNode);
            // The row-number cell is always centred, and below it gets no Format even when a
            // format type is passed.
            if (colName.Trim() == "colRow")
            {
                XmlNode xlistvalueNode1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
                xlistvalueNode1.InnerText = "Center";
                xlistvalueNode.AppendChild(xlistvalueNode1);
            }
            //根据不同的数据列创建不同的样式 colType
            XmlNode columnTypeNode = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode columnTypeEditNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            // Date types are centred and numeric types right-aligned, each with its format string
            // from Gparam; Percent uses the literal "0.00%". Text and any other type produce an
            // empty Format.
            switch (colType)
            {
                case GlobalFormatType.Date:
                    columnTypeNode.InnerText = _SpCon.Gparam.DateFormat;
                    columnTypeEditNode.InnerText = "Center";
                    break;
                case GlobalFormatType.DateTime:
                    columnTypeNode.InnerText = _SpCon.Gparam.DateTimeFormat;
                    columnTypeEditNode.InnerText = "Center";
                    break;
                case GlobalFormatType.Money:
                    columnTypeNode.InnerText = _SpCon.Gparam.AmountFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Percent:
                    columnTypeNode.InnerText = "0.00%";
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Rate:
                    columnTypeNode.InnerText = _SpCon.Gparam.RateFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    columnTypeNode.InnerText = _SpCon.Gparam.PriceFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Quantity:
                    columnTypeNode.InnerText = _SpCon.Gparam.NumberFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Text:
                    columnTypeNode.InnerText = string.Empty;
                    columnTypeEditNode.InnerText = "Left";
                    break;
                default:
                    columnTypeNode.InnerText = string.Empty;
                    columnTypeEditNode.InnerText = "General";
                    break;
            }
            // Format and alignment are added only together and only when the format text is
            // non-empty. So Text columns, or a Gparam format that is empty, get neither node, and
            // the "Left" or "General" alignment is dropped.
            if (columnTypeNode.InnerText != string.Empty && colName.Trim() != "colRow")
            {
                xlistvalueNode.AppendChild(columnTypeNode);
                xlistvalueNode.AppendChild(columnTypeEditNode);
            }
            XmlNode VerticalAlignNode = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            VerticalAlignNode.InnerText = "Middle";
            xlistvalueNode.AppendChild(VerticalAlignNode);

            XmlNode xlistPaddingLeftNode = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingLeftNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingLeftNode);

            XmlNode xlistPaddingRightNode = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingRightNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingRightNode);

            XmlNode xlistPaddingTopNode = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingTopNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingTopNode);

            XmlNode xlistPaddingBottomNode = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingBottomNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingBottomNode);

            textboxNode.AppendChild(xlistvalueNode);

            XmlNode xlistcolorNode = xmlDoc.CreateElement("CanShrink", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode.InnerText = "true";
            textboxNode.AppendChild(xlistcolorNode);
            XmlNode xlistcolorNode1 = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
            // Value is "=RowNumber(Nothing)" for colRow and "=Fields!<name>.Value" for other
            // columns. item_stock is the exception: a Switch shows 是 for "0" and 否 for "1", and
            // any other value matches no branch.
            if (colName.Trim() != "colRow")
            {
                if (colName.Trim() == "item_stock")
                {
                    xlistcolorNode1.InnerText = "=Switch(Fields!item_stock.Value = \"0\",\"是\",Fields!item_stock.Value = \"1\",\"否\")";
                }
                else
                {
                    xlistcolorNode1.InnerText = "=Fields!" + colName + ".Value";
                }
            }
            else
            {
                xlistcolorNode1.InnerText = "=RowNumber(Nothing)";
            }

            textboxNode.AppendChild(xlistcolorNode1);
        }

        /// <summary>
        /// 创建td单元
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colName"></param>
        /// <param name="colType"></param>
        protected void CreatecolNodeForCheckbox(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
        {
            XmlAttribute xmlAtt = null;
            //创建td元素（列）<td>
            XmlNode tdNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
            //创建数据元素<CanGrow>
            XmlNode datalistNode = tdNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
            //创建text-box元素
            XmlNode textboxNode = datalistNode.AppendChild(xmlDoc.CreateElement("Image", xmlDoc.DocumentElement.NamespaceURI));

            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            xmlAtt.Value = colName; // 为Name属性赋值
            textboxNode.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<color>元素中
            XmlNode DefaultNameNode = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            DefaultNameNode.InnerText = colName;
            textboxNode.AppendChild(DefaultNameNode);

            XmlNode sourceNode = xmlDoc.CreateElement("Source", xmlDoc.DocumentElement.NamespaceURI);//必须有。用来指示使用图片。
            sourceNode.InnerText = "External";
            textboxNode.AppendChild(sourceNode);

            XmlNode xlistvalueNode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

            XmlNode xlistBorderStyleNode = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode xlistBorderNode = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
            xlistBorderNode.InnerText = "Solid";
            xlistBorderStyleNode.AppendChild(xlistBorderNode);
            xlistvalueNode.AppendChild(xlistBorderStyleNode);

            XmlNode xlistFontSizeNode = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
            xlistFontSizeNode.InnerText = "宋体";
            xlistvalueNode.AppendChild(xlistFontSizeNode);
            if (colName.Trim() == "colRow")
            {
                XmlNode xlistvalueNode1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
                xlistvalueNode1.InnerText = "Center";
                xlistvalueNode.AppendChild(xlistvalueNode1);
            }
            //根据不同的数据列创建不同的样式 colType
            XmlNode columnTypeNode = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode columnTypeEditNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            // columnTypeNode gets no text in this method, so this condition fails and neither
            // Format nor TextAlign is added.
            if (columnTypeNode.InnerText != string.Empty && colName.Trim() != "colRow")
            {
                xlistvalueNode.AppendChild(columnTypeNode);
                xlistvalueNode.AppendChild(columnTypeEditNode);
            }

            XmlNode xlistPaddingLeftNode = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingLeftNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingLeftNode);

            XmlNode xlistPaddingTopNode = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingTopNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingTopNode);

            XmlNode xlistPaddingBottomNode = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingBottomNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingBottomNode);

            textboxNode.AppendChild(xlistvalueNode);

            //选中的check不选中的check
            try
            {
                // Writes both checkbox bitmaps from resources into the Rdlc folder on each call,
                // ignoring failures. CreatesubRdlc creates that folder only after the column loop.
                Properties.Resources.discheckbox.Save(Application.StartupPath + "\\Rdlc\\discheckbox.bmp");
                Properties.Resources.checkbox.Save(Application.StartupPath + "\\Rdlc\\checkbox.bmp");
            }
            catch
            {
            }


            XmlNode xlistcolorNode1 = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode1.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"file:///" + Application.StartupPath + "\\Rdlc\\checkbox.bmp\",\"file:///" + Application.StartupPath + "\\Rdlc\\discheckbox.bmp\")";

            textboxNode.AppendChild(xlistcolorNode1);
        }

        /// <summary>
        /// Same detail cell as CreatecolNode, but the value shows a display name looked up from
        /// combBoxData through a Switch expression. If the table yields no expression, the raw
        /// field value is shown.
        /// </summary>
        protected void CreatecolNodeForCombBox(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType, DataTable combBoxData)
        {
            XmlAttribute xmlAtt = null;
            //创建td元素（列）<td>
            XmlNode tdNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
            //创建数据元素<CanGrow>
            XmlNode datalistNode = tdNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
            //创建text-box元素
            XmlNode textboxNode = datalistNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            xmlAtt.Value = colName; // 为Name属性赋值
            textboxNode.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<color>元素中
            XmlNode DefaultNameNode = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            DefaultNameNode.InnerText = colName;
            textboxNode.AppendChild(DefaultNameNode);

            XmlNode xlistvalueNode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

            XmlNode xlistBorderStyleNode = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode xlistBorderNode = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
            xlistBorderNode.InnerText = "Solid";
            xlistBorderStyleNode.AppendChild(xlistBorderNode);
            xlistvalueNode.AppendChild(xlistBorderStyleNode);

            XmlNode xlistFontSizeNode = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
            xlistFontSizeNode.InnerText = "宋体";
            xlistvalueNode.AppendChild(xlistFontSizeNode);
            if (colName.Trim() == "colRow")
            {
                XmlNode xlistvalueNode1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
                xlistvalueNode1.InnerText = "Center";
                xlistvalueNode.AppendChild(xlistvalueNode1);
            }
            //根据不同的数据列创建不同的样式 colType
            XmlNode columnTypeNode = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode columnTypeEditNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            switch (colType)
            {
                case GlobalFormatType.Date:
                    columnTypeNode.InnerText = _SpCon.Gparam.DateFormat;
                    columnTypeEditNode.InnerText = "Center";
                    break;
                case GlobalFormatType.DateTime:
                    columnTypeNode.InnerText = _SpCon.Gparam.DateTimeFormat;
                    columnTypeEditNode.InnerText = "Center";
                    break;
                case GlobalFormatType.Money:
                    columnTypeNode.InnerText = _SpCon.Gparam.AmountFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Percent:
                    columnTypeNode.InnerText = "0.00%";
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Rate:
                    columnTypeNode.InnerText = _SpCon.Gparam.RateFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    columnTypeNode.InnerText = _SpCon.Gparam.PriceFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Quantity:
                    columnTypeNode.InnerText = _SpCon.Gparam.NumberFormat;
                    columnTypeEditNode.InnerText = "Right";
                    break;
                case GlobalFormatType.Text:
                    columnTypeNode.InnerText = string.Empty;
                    columnTypeEditNode.InnerText = "Left";
                    break;
                default:
                    columnTypeNode.InnerText = string.Empty;
                    columnTypeEditNode.InnerText = "General";
                    break;
            }
            if (columnTypeNode.InnerText != string.Empty && colName.Trim() != "colRow")
            {
                xlistvalueNode.AppendChild(columnTypeNode);
                xlistvalueNode.AppendChild(columnTypeEditNode);
            }
            XmlNode VerticalAlignNode = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            VerticalAlignNode.InnerText = "Middle";
            xlistvalueNode.AppendChild(VerticalAlignNode);

            XmlNode xlistPaddingLeftNode = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingLeftNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingLeftNode);

            XmlNode xlistPaddingRightNode = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingRightNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingRightNode);

            XmlNode xlistPaddingTopNode = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingTopNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingTopNode);

            XmlNode xlistPaddingBottomNode = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
            xlistPaddingBottomNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(xlistPaddingBottomNode);

            textboxNode.AppendChild(xlistvalueNode);

            XmlNode xlistcolorNode = xmlDoc.CreateElement("CanShrink", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode.InnerText = "true";
            textboxNode.AppendChild(xlistcolorNode);
            XmlNode xlistcolorNode1 = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
            if (colName.Trim() != "colRow")
            {
                // getCombBoxField returns "" for a table with no rows, which sends the code to the
                // plain field expression.
                string exp = getCombBoxField(colName, combBoxData);
                if (exp.Trim() != "")
                {
                    xlistcolorNode1.InnerText = exp;
                }
                else
                {
                    xlistcolorNode1.InnerText = "=Fields!" + colName + ".Value";
                }
            }
            else
            {
                xlistcolorNode1.InnerText = "=RowNumber(Nothing)";
            }

            textboxNode.AppendChild(xlistcolorNode1);
        }

        /// <summary>
        /// 创建单元汇总行
        /// </summary>
        /// <param name="parentnode"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="colname"></param>
        /// <param name="autono">序号</param>
        protected void CreatesumcolNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
        {
            XmlAttribute xmlAtt = null;
            XmlNode sumcellNode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
            XmlNode sumitemNode = sumcellNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
            XmlNode sumtextNode = sumitemNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
            xmlAtt = xmlDoc.CreateAttribute("Name"); // 创建一个属性"Name"
            // The name joins "sum", the column name and the sequence; for example, a summed column
            // qty at position 2 gives "sumqty2".
            xmlAtt.Value = "sum" + colname + autono; // 为Name属性赋值
            sumtextNode.Attributes.Append(xmlAtt); // 将刚刚创建的属性"Name"添加到<color>元素中
            XmlNode sumcnameNode = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            sumcnameNode.InnerText = "sum" + colname + autono;
            sumtextNode.AppendChild(sumcnameNode);

            XmlNode xlistvalueNode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

            XmlNode headBorderStyleNode = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode headListBorderNode = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
            headListBorderNode.InnerText = "Solid";
            headBorderStyleNode.AppendChild(headListBorderNode);
            xlistvalueNode.AppendChild(headBorderStyleNode);

            XmlNode headFontSizeNode = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
            headFontSizeNode.InnerText = "宋体";
            xlistvalueNode.AppendChild(headFontSizeNode);

            XmlNode headFontWeightNode = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
            headFontWeightNode.InnerText = "700";
            xlistvalueNode.AppendChild(headFontWeightNode);
            if (colname == "合计")
            {
                XmlNode headTextAlignNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
                headTextAlignNode.InnerText = "Center";
                xlistvalueNode.AppendChild(headTextAlignNode);
            }

            //根据不同的数据列创建不同的样式 colType
            if (colname != "" && colname != "合计")
            {
                XmlNode columnTypeNode = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
                XmlNode columnTypeEditNode = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
                switch (colType)
                {
                    case GlobalFormatType.Date:
                        columnTypeNode.InnerText = _SpCon.Gparam.DateFormat;
                        columnTypeEditNode.InnerText = "Center";
                        break;
                    case GlobalFormatType.DateTime:
                        columnTypeNode.InnerText = _SpCon.Gparam.DateTimeFormat;
                        columnTypeEditNode.InnerText = "Center";
                        break;
                    case GlobalFormatType.Money:
                        columnTypeNode.InnerText = _SpCon.Gparam.AmountFormat;
                        columnTypeEditNode.InnerText = "Right";
                        break;
                    case GlobalFormatType.Percent:
                        columnTypeNode.InnerText = "0.00%";
                        columnTypeEditNode.InnerText = "Right";
                        break;
                    case GlobalFormatType.Rate:
                        columnTypeNode.InnerText = _SpCon.Gparam.RateFormat;
                        columnTypeEditNode.InnerText = "Right";
                        break;
                    case GlobalFormatType.Price:
                        columnTypeNode.InnerText = _SpCon.Gparam.PriceFormat;
                        columnTypeEditNode.InnerText = "Right";
                        break;
                    case GlobalFormatType.Quantity:
                        columnTypeNode.InnerText = _SpCon.Gparam.NumberFormat;
                        columnTypeEditNode.InnerText = "Right";
                        break;
                    case GlobalFormatType.Text:
                    default:
                        columnTypeNode.InnerText = string.Empty;
                        columnTypeEditNode.InnerText = "Left";
                        break;
                }
                if (columnTypeNode.InnerText != string.Empty)
                {
                    xlistvalueNode.AppendChild(columnTypeNode);
                    xlistvalueNode.AppendChild(columnTypeEditNode);
                }
            }
            XmlNode headVerticalAlignNode = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            headVerticalAlignNode.InnerText = "Middle";
            xlistvalueNode.AppendChild(headVerticalAlignNode);

            XmlNode headPaddingLeftNode = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingLeftNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingLeftNode);

            XmlNode headPaddingRightNode = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingRightNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingRightNode);

            XmlNode headPaddingTopNode = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingTopNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingTopNode);

            XmlNode headPaddingBottomNode = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
            headPaddingBottomNode.InnerText = "2pt";
            xlistvalueNode.AppendChild(headPaddingBottomNode);

            sumtextNode.AppendChild(xlistvalueNode);

            XmlNode xlistcolorNode = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
            xlistcolorNode.InnerText = "true";
            sumtextNode.AppendChild(xlistcolorNode);
            XmlNode xlistcolorNode1 = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
            if (colname != "")
            {
                if (colname != "合计")
                {
                    xlistcolorNode1.InnerText = "=Sum(Fields!" + colname + ".Value)";
                }
                else
                {
                    xlistcolorNode1.InnerText = colname + ":";
                }
            }

            sumtextNode.AppendChild(xlistcolorNode1);
        }

        /// <summary>
        /// 为子报表提供数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            //将报表参数或绑定的数据源以DataTable传入，在此处获取该参数并进行绑定
            DataTable store = _printModel.DataSource;
            object store1 = _printModel.ObjData;
            //从传入的模板类中获取数据源参数
            if (store != null)
            {
                //以Datatable形式传入数据源
                ReportDataSource rpds = new ReportDataSource("ReportDB", store);//ReportDB为对应rdlc数据集的名称
                e.DataSources.Add(rpds);//子报表数据源添加该数据集
            }
            else if (store1 != null)
            {
                //以对象形式传入数据源
                ReportDataSource rpds = new ReportDataSource("ReportDB", store1);//ReportDB为对应rdlc数据集的名称
                e.DataSources.Add(rpds);//子报表数据源添加该数据集
            }
        }
        /// <summary>
        /// 退出打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Also reached through Esc, because this button is the form's CancelButton.
            this.Close();
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Opens the viewer's print dialog; the viewer's own print button is hidden in
            // InitializeComponent, so printing goes through this footer button.
            RvPrint.PrintDialog();
        }

        /// <summary>
        /// Builds a Switch expression from the lookup rows. The value column is named colName, and
        /// the display column is colName plus "_name". For colName status with rows (0, Open) and
        /// (1, Closed), the result is =Switch(Fields!status.Value = "0","Open",Fields!status.Value
        /// = "1","Closed").
        /// </summary>
        private string getCombBoxField(string colName, DataTable combBoxData)
        {
            string valueMember = colName ;
            string switchExp = "";
            // combBoxData must not be null. Both columns must exist in it, or the DataRow indexer
            // throws. With no rows, the empty string is returned.
            if (combBoxData.Rows.Count > 0)
            {
                switchExp = "=Switch(";

                foreach (DataRow tmp in combBoxData.Rows)
                {
                    switchExp += "Fields!" + colName + ".Value = \"" + tmp[valueMember] + "\"" + ",\"" + tmp[valueMember + "_name"] + "\",";
                }
                // Drops the comma left after the last value/name pair before closing the
                // parenthesis.
                switchExp = switchExp.Substring(0, switchExp.Length - 1);

                switchExp += ")";
            }

            return switchExp;
        }

        private void RvPrint_RenderingBegin(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Covers the form while the viewer renders. RenderingComplete removes it, so the two
            // handlers must stay paired.
            cmd.ShowOpaqueLayer(this, 125, true);
        }

        private void RvPrint_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            cmd.HideOpaqueLayer();
        }

        /// <summary>
        /// Disposes the designer container, which owns the custom layout, panel and button controls
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the viewer fills the 100-percent first row of a one-column table, and
        /// the footer with the two buttons sits in a fixed 58-pixel second row. This method also
        /// wires the rendering events and the Load handler that builds the report.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RvPrint = new Microsoft.Reporting.WinForms.ReportViewer();
            this.tblLayout = new PubVIP.TableLayoutPanelEx(this.components);
            this.pnlFooter = new PubVIP.PanelFrameEx(this.components);
            this.btnExit = new PubVIP.ButtonEx(this.components);
            this.btnPrint = new PubVIP.ButtonEx(this.components);
            this.tblLayout.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // RvPrint
            // 
            this.RvPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RvPrint.LocalReport.EnableExternalImages = true;
            this.RvPrint.LocalReport.EnableHyperlinks = true;
            this.RvPrint.Location = new System.Drawing.Point(0, 0);
            this.RvPrint.Margin = new System.Windows.Forms.Padding(0);
            this.RvPrint.Name = "RvPrint";
            this.RvPrint.Padding = new System.Windows.Forms.Padding(2);
            this.RvPrint.ShowPrintButton = false;
            this.RvPrint.ShowProgress = false;
            this.RvPrint.ShowStopButton = false;
            this.RvPrint.Size = new System.Drawing.Size(1028, 567);
            this.RvPrint.TabIndex = 0;
            this.RvPrint.RenderingComplete += new Microsoft.Reporting.WinForms.RenderingCompleteEventHandler(this.RvPrint_RenderingComplete);
            this.RvPrint.RenderingBegin += new System.ComponentModel.CancelEventHandler(this.RvPrint_RenderingBegin);
            // 
            // tblLayout
            // 
            this.tblLayout.ColumnCount = 1;
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout.Controls.Add(this.RvPrint, 0, 0);
            this.tblLayout.Controls.Add(this.pnlFooter, 0, 1);
            this.tblLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout.Location = new System.Drawing.Point(0, 0);
            this.tblLayout.Name = "tblLayout";
            this.tblLayout.RowCount = 2;
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tblLayout.Size = new System.Drawing.Size(1028, 625);
            this.tblLayout.TabIndex = 1;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(237)))), ((int)(((byte)(241)))));
            this.pnlFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(172)))), ((int)(((byte)(181)))));
            this.pnlFooter.BorderColorAss = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.pnlFooter.Controls.Add(this.btnExit);
            this.pnlFooter.Controls.Add(this.btnPrint);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 567);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Padding = new System.Windows.Forms.Padding(1);
            this.pnlFooter.ShowBorder = true;
            this.pnlFooter.Size = new System.Drawing.Size(1028, 58);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.ForeColor = System.Drawing.Color.Transparent;
            this.btnExit.Location = new System.Drawing.Point(921, 15);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 29);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "退出(&X)";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.ForeColor = System.Drawing.Color.Transparent;
            this.btnPrint.Location = new System.Drawing.Point(819, 15);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 29);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "打印(&P)";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // FrmReportPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(1028, 625);
            this.Controls.Add(this.tblLayout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "FrmReportPrint";
            this.Text = "打印";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmReportPrint_Load);
            this.tblLayout.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
