// Stands in for Microsoft.Office.Interop.Excel, the COM types of Excel. Excel is a host program and there is no
// COM here, so these are only the types and members GPubClass.SetXlsData calls, as interfaces that nothing
// implements; the Excel object itself is asked of COM by the caller (Activator.CreateInstance of its CLSID).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }
    public enum XlFileFormat { xlExcel8 = 56 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        bool Saved { get; set; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local);
    }

    public interface Sheets
    {
        object this[object Index] { get; }
    }

    public interface Worksheet
    {
        Range Cells { get; }
        Range Columns { get; }
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
        object NumberFormatLocal { get; set; }
        Range EntireColumn { get; }
        object AutoFit();
    }
}
