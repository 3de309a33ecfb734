/*
 * Describes how one grid column is set up. It holds the data column name, header text, width,
 * visibility, printing, read-only state, alignment, summing, display format and price type, plus
 * an optional bound control with a DataTable or button text, and optional status text. Every field
 * starts at its initializer (visible, printed, editable, width 100, length 20000) or its type
 * default. Each constructor overload overwrites only the subset of fields it takes, so any field
 * an overload skips keeps that starting value.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PubVIP
{
    [Serializable]
    public class DataColumnParm
    {
        
        #region 属性变量

        private string _columnName;
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        
        private string _headText;
        public string HeadText
        {
            get { return _headText; }
            set { _headText = value; }
        }

        /// <summary>
        /// Starts true, so overloads that never assign it, such as the ColumnControl and status
        /// ones, still produce visible columns.
        /// </summary>
        private bool _isVisiable = true;
        public bool IsVisiable
        {
            get { return _isVisiable; }
            set { _isVisiable = value; }
        }

        /// <summary>
        /// Stays true unless an overload takes an isPrint argument. The ColumnControl overload that
        /// also takes isreadOnly is the exception: it always sets this to false.
        /// </summary>
        private bool _isPrint = true;
        public bool IsPrint
        {
            get { return _isPrint; }
            set { _isPrint = value; }
        }

        /// <summary>
        /// Starts false, but most overloads that take no read-only argument force it to true. The
        /// width-plus-visibility, ColumnControl and status overloads leave it false instead. For
        /// example, new DataColumnParm("A", "B") is read-only, while new DataColumnParm("A", "B",
        /// 80, true) is editable.
        /// </summary>
        private bool _isReadonly;
        public bool IsReadonly
        {
            get { return _isReadonly; }
            set { _isReadonly = value; }
        }

        private int _limitLen = 20000;//最大长度默认20000，不做限制
        /// <summary>
        /// Only the overload whose last argument is an int limit replaces the starting value.
        /// </summary>
        public int LimitLen //最大长度默认20000，不做限制
        {
            get { return _limitLen; }
            set { _limitLen = value; }
        }

         /// <summary>
         /// The starting value of 100 survives only in the parameterless and name/header overloads,
         /// because every other overload takes width as its third argument.
         /// </summary>
         private int _width = 100;
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }


        /// <summary>
        /// The ColumnControl constructors never assign this, so they leave the enum's
        /// zero value here.
        /// </summary>
        private AlignmentMethod _direction;
        public AlignmentMethod Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Set only by overloads whose first bool after direction is isSum. In the shorter
        /// overloads a bool in that same position is isReadonly, so the argument order alone
        /// decides which flag a call sets.
        /// </summary>
        private bool _isSum;
        public bool IsSum
        {
            get { return _isSum; }
            set { _isSum = value; }
        }

        /// <summary>
        /// Assigned only by the three ColumnControl overloads, which pair it with either a
        /// DataTable or a button text.
        /// </summary>
        private ColumnControl _columnCtl; //用于绑定的一个对象
        public ColumnControl ColumnCtl
        {
            get { return _columnCtl; }
            set { _columnCtl = value; }
        }

        /// <summary>
        /// Only ColumnControl overloads supply it, so it is null for every other kind of column.
        /// </summary>
        private DataTable _dtData;
        public DataTable DtData
        {
            get { return _dtData; }
            set { _dtData = value; }
        }

        /// <summary>
        /// Set together with CalculateType, and only by the two longest overloads. The calculation
        /// text is stored as given and is not checked here.
        /// </summary>
        private bool _isNewColumn = false;
        public bool IsNewColumn
        {
            get { return _isNewColumn; }
            set { _isNewColumn = value; }
        }

        private string _calculateType;
        public string CalculateType
        {
            get { return _calculateType; }
            set { _calculateType = value; }
        }


        /// <summary>
        /// IsStatus and StatusText are assigned only by the status overloads.
        /// </summary>
        private bool _isStatus = false;
        public bool IsStatus
        {
            get { return _isStatus; }
            set { _isStatus = value; }
        }

        private string _statusText;
        public string StatusText
        {
            get { return _statusText; }
            set { _statusText = value; }
        }



        /// <summary>
        /// Filled only by the ColumnControl overload that takes a string in place of a DataTable.
        /// </summary>
        private string _btnText;
        public string BtnText
        {
            get { return _btnText; }
            set { _btnText = value; }
        }


        /// <summary>
        /// No constructor assigns this, so it stays 0 until it is set through the property.
        /// </summary>
        private decimal _sumDec;
        public decimal SumDec
        {
            get { return _sumDec; }
            set { _sumDec =value; }
        }

        /// <summary>
        /// Overloads without a GlobalFormatType argument leave this at the enum's zero value.
        /// PriceGrant behaves the same way when no PriceGrantType argument is given.
        /// </summary>
        private GlobalFormatType _globalFormat;
        public GlobalFormatType GlobalFormat
        {
            get { return _globalFormat; }
            set { _globalFormat = value; }
        }


        /// <summary>
        /// No constructor sets this, so it remains null unless it is assigned through the property.
        /// </summary>
        private string _globalFormatString;
        public string GlobalFormatString
        {
            get { return _globalFormatString; }
            set { _globalFormatString = value; }
        }

        private PriceGrantType _priceGrant;
        public PriceGrantType PriceGrant
        {
            get { return _priceGrant; }
            set { _priceGrant = value; }
        }
        #endregion


        #region 构造函数

        /// <summary>
        /// Leaves every field at its initializer or type default, so callers are expected to fill
        /// the properties afterwards.
        /// </summary>
        public DataColumnParm()
        {
            
        }
        /// <summary>
        /// Gives a visible, read-only, left-aligned, printed column of width 100.
        /// </summary>
        public DataColumnParm(string columnName, string headText)
        {
            _columnName = columnName;
            _headText = headText;
            _isVisiable = true;
            _isReadonly = true;
            _direction = AlignmentMethod.Left;
        }

        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName ,string headText ,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _isVisiable = true;
            _isReadonly = true;
            _isPrint = isPrint;
            _direction = AlignmentMethod.Left;
        }
        /// <summary>
        /// Unlike the two-argument forms, this does not touch read-only, so the column stays
        /// editable.
        /// </summary>
        public DataColumnParm(string columnName ,string headText,int width,bool isVisiable)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _isVisiable = isVisiable;
            _direction = AlignmentMethod.Left;
        }
        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName ,string headText,int width,bool isVisiable,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _isVisiable = isVisiable;
            _isPrint = isPrint;
            _direction = AlignmentMethod.Left;
        }
        public DataColumnParm(string columnName, string headText, int width)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _isVisiable = true;
            _isReadonly = true;
            _direction = AlignmentMethod.Left;
        }
        /// <summary>
        /// From here on, overloads share the prefix (name, header, width, direction) and differ
        /// only in the types that follow. The compiler picks one by those types and their order, so
        /// swapping two arguments can silently select a different overload.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = true;
        }
        /// <param name="priceGrantType">数字/单价类型</param>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, PriceGrantType priceGrantType)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = true;
            _priceGrant = priceGrantType;
        }
        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, PriceGrantType priceGrantType,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _isPrint = isPrint;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = true;
            _priceGrant = priceGrantType;
        }

        /// <summary>
        /// Sets both the display format and the price type, whereas the overload before it sets
        /// only the price type.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction,GlobalFormatType formatType, PriceGrantType priceGrantType)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = true;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
        }
        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, GlobalFormatType formatType, PriceGrantType priceGrantType, bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _isPrint = isPrint;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = true;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
        }
        /// <summary>
        /// The bool right after direction is isReadonly here and in the next three overloads.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction,bool isReadonly)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = isReadonly;
        }

        /// <summary>
        /// Takes isReadonly before formatType. The last overload in the class takes the same two
        /// values in reverse order, and the two build equal objects.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isReadonly, GlobalFormatType formatType)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = isReadonly;
            _globalFormat = formatType;
        }
        /// <summary>
        /// This is the only overload that replaces the length limit. A call such as (…, Left, true,
        /// 50) reaches it rather than the isPrint form, because 50 is an int.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isReadonly,int limit)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = isReadonly;
            _limitLen = limit;
        }
        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isReadonly,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isVisiable = true;
            _isReadonly = isReadonly;
            _isPrint = isPrint;
        }

        /// <summary>
        /// Here the bool after direction is isSum, and this overload still forces the column to be
        /// visible and read-only.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isSum,GlobalFormatType formatType, PriceGrantType priceGrantType)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _direction = direction;
            _isSum = isSum;
            _isVisiable = true;
            _isReadonly = true;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
        }

        /// <summary>
        /// Like the sum overload above, but the caller chooses visibility and read-only instead of
        /// having them forced to true.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isSum
                    , GlobalFormatType formatType, PriceGrantType priceGrantType,bool isVisiable, bool isreadOnly)
        {
            _columnName = columnName;
            _headText = headText;
            _isVisiable = isVisiable;
            _isReadonly = isreadOnly;
            _width = width;
            _direction = direction;
            _isSum = isSum;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
        }
        /// <param name="isPrint">是否打印</param>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isSum
                    , GlobalFormatType formatType, PriceGrantType priceGrantType, bool isVisiable, bool isreadOnly,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _isVisiable = isVisiable;
            _isReadonly = isreadOnly;
            _isPrint = isPrint;
            _width = width;
            _direction = direction;
            _isSum = isSum;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
        }

        /// <summary>
        /// Builds a calculated column. The calculated flag and the method text come from the caller
        /// and are stored unchanged.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isSum
                    , GlobalFormatType formatType, PriceGrantType priceGrantType, bool isVisiable, bool isReadonly, bool isCalculateColumn, string calculateMethod)
        {
            _columnName = columnName;
            _headText = headText;
            _isReadonly = isReadonly;
            _width = width;
            _direction = direction;
            _isNewColumn = isCalculateColumn;
            _calculateType = calculateMethod;
            _isVisiable = isVisiable;
            _isReadonly = isReadonly;
            _isSum = isSum;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
            _direction = direction;
        }

        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isSum
                    , GlobalFormatType formatType, PriceGrantType priceGrantType, bool isVisiable, bool isReadonly, bool isCalculateColumn, string calculateMethod,bool isPrint)
        {
            _columnName = columnName;
            _headText = headText;
            _isReadonly = isReadonly;
            _isPrint = isPrint;
            _width = width;
            _direction = direction;
            _isNewColumn = isCalculateColumn;
            _calculateType = calculateMethod;
            _isVisiable = isVisiable;
            _isReadonly = isReadonly;
            _isSum = isSum;
            _globalFormat = formatType;
            _priceGrant = priceGrantType;
            _direction = direction;
        }

        #region 控件作为一个列加入dgv,是7/26 加行处理的一个全新功能

        /// <summary>
        /// Direction is not assigned. The column is made editable and keeps printing on, because
        /// only the isreadOnly variant below turns printing off.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, ColumnControl columnCtl ,DataTable dtData)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _columnCtl = columnCtl;
            _dtData = dtData;
            _isReadonly = false;
        }


        /// <summary>
        /// Binds a control that shows the given text rather than data from a DataTable.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, ColumnControl columnCtl, string txt)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _columnCtl = columnCtl;
            _btnText = txt;
            _isReadonly = false;
        }

        

        /// <summary>
        /// Same as the DataTable form above, except that read-only is chosen by the caller and
        /// printing is switched off.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, ColumnControl columnCtl, DataTable dtData,bool isreadOnly)
        {
            _columnName = columnName;
            _headText = headText;
            _width = width;
            _columnCtl = columnCtl;
            _dtData = dtData;
            _isReadonly = isreadOnly;
            _isPrint = false;
        }

        #endregion


        #region 状态
        /// <summary>
        /// Neither status overload assigns visibility or read-only, so their columns are visible
        /// and editable. This one also leaves printing on.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width,AlignmentMethod direction ,bool isStatus, string statusText)
        {
            _columnName = columnName;
            _width = width;
            _direction = direction;
            _headText = headText;
            _isStatus = isStatus;
            _statusText = statusText;
        }
        //是否打印
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, bool isStatus, string statusText,bool isPrint)
        {
            _columnName = columnName;
            _width = width;
            _direction = direction;
            _headText = headText;
            _isStatus = isStatus;
            _statusText = statusText;
            _isPrint = isPrint;
        }

        #endregion



        /// <summary>
        /// Always visible and read-only with the chosen format, while PriceGrant stays at its zero
        /// value.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, GlobalFormatType formatType)
        {
            this._columnName = columnName;
            this._headText = headText;
            this._width = width;
            this._direction = direction;
            this._isVisiable = true;
            this._isReadonly = true;
            this._globalFormat = formatType;
        }

        /// <summary>
        /// Same as the previous overload, except that read-only comes from the caller instead of
        /// being forced to true.
        /// </summary>
        public DataColumnParm(string columnName, string headText, int width, AlignmentMethod direction, GlobalFormatType formatType,bool isreadOnly)
        {
            this._columnName = columnName;
            this._headText = headText;
            this._width = width;
            this._direction = direction;
            this._isVisiable = true;
            this._globalFormat = formatType;
            this._isReadonly = isreadOnly;
        }
        #endregion
    }
}
