using System.Drawing;
using System.Reflection;
using System.Text;

namespace PubVIP.Properties
{
    /// <summary>
    /// The module's resources, written by hand in place of a designer-made resource class. The toolbar
    /// and check-box images are blank placeholders (the art is missing); CommRdlc is the definition
    /// of the list subreport that FrmReportPrint fills with one column per printed grid column.
    /// ResourceManager.GetObject(name) answers these same resources by name, and null for any other.
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ByName()); }
        }

        private sealed class ByName : global::System.Resources.ResourceManager
        {
            public override object GetObject(string name)
            {
                PropertyInfo property = typeof(Resources).GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic);
                return property == null ? null : property.GetValue(null);
            }
        }

        private static Bitmap Blank(int size) { return new Bitmap(size, size); }

        internal static Bitmap 查询 { get { return Blank(32); } }
        internal static Bitmap 读IC卡 { get { return Blank(32); } }
        internal static Bitmap 写IC卡 { get { return Blank(32); } }
        internal static Bitmap 保存 { get { return Blank(32); } }
        internal static Bitmap 退出 { get { return Blank(32); } }
        internal static Bitmap checkbox { get { return Blank(16); } }
        internal static Bitmap discheckbox { get { return Blank(16); } }

        /// <summary>
        /// FrmReportPrint reaches into this definition by node position: Report's 12th child is
        /// DataSets (its DataSet's first child the Fields), its 14th Body, whose ReportItems hold the
        /// table; the table's 5th, 7th and 10th children are Details, Header and Footer (each
        /// TableRows/TableRow/TableCells, the footer row's second child its Visibility) and its 8th the
        /// TableColumns. The data set is "ReportDB", the name FrmReportPrint hands the rows under.
        /// </summary>
        internal static byte[] CommRdlc { get { return Encoding.UTF8.GetBytes(CommRdlcText); } }

        private const string CommRdlcText =
"<?xml version='1.0' encoding='utf-8'?>" +
"<Report xmlns='http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition' xmlns:rd='http://schemas.microsoft.com/SQLServer/reporting/reportdesigner'>" +
  "<DataSources><DataSource Name='ReportDB'><ConnectionProperties><DataProvider>System.Data.DataSet</DataProvider><ConnectString>/* Local Connection */</ConnectString></ConnectionProperties></DataSource></DataSources>" +
  "<InteractiveHeight>29.7cm</InteractiveHeight>" +
  "<InteractiveWidth>21cm</InteractiveWidth>" +
  "<rd:DrawGrid>true</rd:DrawGrid>" +
  "<rd:SnapToGrid>true</rd:SnapToGrid>" +
  "<LeftMargin>0cm</LeftMargin>" +
  "<RightMargin>0cm</RightMargin>" +
  "<TopMargin>0cm</TopMargin>" +
  "<BottomMargin>0cm</BottomMargin>" +
  "<PageWidth>21cm</PageWidth>" +
  "<PageHeight>29.7cm</PageHeight>" +
  "<DataSets><DataSet Name='ReportDB'>" +
    "<Fields><Field Name='colRow'><DataField>colRow</DataField></Field></Fields>" +
    "<Query><DataSourceName>ReportDB</DataSourceName><CommandText>/* Local Query */</CommandText></Query>" +
  "</DataSet></DataSets>" +
  "<Width>19cm</Width>" +
  "<Body>" +
    "<ColumnSpacing>1cm</ColumnSpacing>" +
    "<ReportItems><Table Name='table1'>" +
      "<DataSetName>ReportDB</DataSetName>" +
      "<Top>0cm</Top>" +
      "<Left>0cm</Left>" +
      "<Width>1.25cm</Width>" +
      "<Details><TableRows><TableRow><TableCells><TableCell><ReportItems><Textbox Name='colRow'><Value>=RowNumber(Nothing)</Value></Textbox></ReportItems></TableCell></TableCells><Height>0.6cm</Height></TableRow></TableRows></Details>" +
      "<Style />" +
      "<Header><TableRows><TableRow><TableCells><TableCell><ReportItems><Textbox Name='headrow'><Value>行号</Value></Textbox></ReportItems></TableCell></TableCells><Height>0.6cm</Height></TableRow></TableRows><RepeatOnNewPage>true</RepeatOnNewPage></Header>" +
      "<TableColumns><TableColumn><Width>1.25cm</Width></TableColumn></TableColumns>" +
      "<Height>1.8cm</Height>" +
      "<Footer><TableRows><TableRow><TableCells><TableCell><ReportItems><Textbox Name='sum合计0'><Value>合计:</Value></Textbox></ReportItems></TableCell></TableCells><Visibility><Hidden>true</Hidden></Visibility><Height>0.6cm</Height></TableRow></TableRows></Footer>" +
    "</Table></ReportItems>" +
    "<Height>1.8cm</Height>" +
  "</Body>" +
  "<Language>zh-CN</Language>" +
"</Report>";
    }
}
