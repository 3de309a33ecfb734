using System.Collections.Generic;

namespace PubVIP
{
    /// <summary>
    /// 报表打印参数实体类
    /// </summary>
    public class ReportParameterEntity
    {
        #region 字段
        /// <summary>
        /// 报表名称
        /// </summary>
        private string _strname = string.Empty;
        /// <summary>
        /// 报表参数属性列表
        /// </summary>
        private List<object> _listColumn = new List<object>();
        /// <summary>
        /// 报表数据源
        /// </summary>
        private System.Data.DataTable _dtdata;
        /// <summary>
        /// 模板名称
        /// </summary>
        private string _templateName = string.Empty;
        /// <summary>
        /// 纸张名称
        /// </summary>
        private string _paperName = string.Empty;
        /// <summary>
        /// 纸张宽度
        /// </summary>
        private double _paperWidth = 21d;
        /// <summary>
        /// 纸张高度
        /// </summary>
        private double _paperHeight = 29.7d;
        /// <summary>
        /// 报表对象实体
        /// </summary>
        private object _objdata;
        /// <summary>
        /// 报表参数
        /// </summary>
        private Microsoft.Reporting.WinForms.ReportParameter[] _rptParam;
        #endregion

        #region 属性
        /// <summary>
        /// 纸张名称
        /// </summary>
        public string PaperName
        {
            set { _paperName = value; }
            get { return _paperName; }
        }

        /// <summary>
        /// 纸张宽度
        /// </summary>
        public double PaperWidth
        {
            // Defaults to 21, which with the 29.7 height gives A4 portrait in centimetres. Any
            // value is stored unchecked, including zero or negative.
            set { _paperWidth = value; }
            get { return _paperWidth; }
        }

        /// <summary>
        /// 纸张高度
        /// </summary>
        public double PaperHeight
        {
            // Defaults to 29.7, paired with the 21 width. Swapping the two values gives landscape
            // A4.
            set { _paperHeight = value; }
            get { return _paperHeight; }
        }

        /// <summary>
        /// 报表名称
        /// </summary>
        public string ReportName
        {
            // Defaults to an empty string rather than null, as do the template and paper names.
            set { _strname = value; }
            get { return _strname; }
        }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            set { _templateName = value; }
            get { return _templateName; }
        }

        /// <summary>
        /// 报表参数属性列表
        /// </summary>
        public List<object> ListColumn
        {
            // Starts as an empty list, so callers can add entries without creating one. The setter
            // can replace it with null, and readers would then get null.
            set { _listColumn = value; }
            get { return _listColumn; }
        }

        /// <summary>
        /// 报表数据源
        /// </summary>
        public System.Data.DataTable DataSource
        {
            // Null by default. Nothing here ties this table to ObjData, and either may be left
            // unset.
            set { _dtdata = value; }
            get { return _dtdata; }
        }
        /// <summary>
        /// 报表对象实体
        /// </summary>
        public object ObjData
        {
            set { _objdata = value; }
            get { return _objdata; }
        }

        /// <summary>
        /// 报表打印参数
        /// </summary>
        public Microsoft.Reporting.WinForms.ReportParameter[] ReportParams
        {
            // Stays null until assigned, so readers must handle a missing array as well as an
            // empty one.
            set { _rptParam = value; }
            get {return _rptParam; }
        }

        #endregion
    }
}
