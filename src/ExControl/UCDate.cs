/*
 * Wraps a DateTimePicker in a user control so a form can read and set a date, optionally moved to
 * the last second of its day for use as a range end. Format and CustomFormat are kept in fields
 * and copied to the picker only when Load runs. DateValue reads straight from the picker, and its
 * setter checks EndDate when the value is assigned, so EndDate should be set before the date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP.ExControl
{
    public partial class UCDate : UserControl
    {
        /// <summary>
        /// Read only by the DateValue setter, so toggling it later does not change a date already
        /// assigned.
        /// </summary>
        private bool _endDate = false;
        /// <summary>
        /// 设置是否为结束日期,即时间为23:59:59
        /// </summary>
        public bool EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        private bool _autoSize = false;
        /// <summary>
        /// 设置是否自适应大小
        /// </summary>
        public bool TitleAutoSize
        {
            get { return _autoSize; }
            set { _autoSize = value; }
        }

        /// <summary>
        /// Starts equal to the designer's picker format and is copied to the picker in UCDate_Load,
        /// so a change made after loading stays in this field only.
        /// </summary>
        private string _customFormat = "yyyy-MM-dd";
        /// <summary>
        /// 自定义显示的时间格式
        /// </summary>
        public string CustomFormat
        {
            get { return this._customFormat; }
            set { this._customFormat = value; }
        }

        private DateTimePickerFormat _format = DateTimePickerFormat.Custom;
        /// <summary>
        /// 设置时间格式
        /// </summary>
        public DateTimePickerFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }

        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// 设置文字布局
        /// </summary>
        public ContentAlignment TitleTextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        /// <summary>
        /// 时间控件值
        /// </summary>
        public DateTime DateValue
        {
            get
            {
                return this.dtpDate.Value;
            }
            set
            {
                if (_endDate)
                {
                    // Formatting to a date-only string and parsing it back drops the time of day,
                    // leaving midnight; adding 59 s, 59 min and 23 h then gives 23:59:59, so a
                    // value at 14:20 on any day becomes 23:59:59 of that same day.
                    DateTime dt = DateTime.Parse(value.ToString("yyyy-MM-dd"));
                    dt = dt.AddSeconds(59);
                    dt = dt.AddMinutes(59);
                    dt = dt.AddHours(23); ;
                    this.dtpDate.Value = dt;
                    return;
                }
                this.dtpDate.Value = value;
            }
        }

        /// <summary>
        /// 设置是否可用 
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return this.dtpDate.Enabled;
            }
            set
            {
                this.dtpDate.Enabled = value;
            }
        }

        public UCDate()
        {
            InitializeComponent();
        }
        private void UCDate_Load(object sender, EventArgs e)
        {
            this.dtpDate.Format = this.Format;
            this.dtpDate.CustomFormat = this.CustomFormat;
        }
    }
}
