/*
 * Numeric touch keypad control that turns button clicks into keystrokes for whichever control
 * holds focus, and clips itself to a rounded outline. Each button's Tag holds a SendKeys string.
 * The shared click handler first gives focus back to ControlFocus. It then sends the Tag, unless
 * IsEvent is on and EventKeyDown has a subscriber, in which case an "{ENTER}" tag raises that
 * event instead. Paint and resize rebuild the control's Region from Roundstyle and the radius
 * property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Drawing.Imaging;
namespace PubVIP
{
    /// <summary>
    /// 描述：数字键盘红绿颜色控制键盘
    /// </summary>
    public partial class NumKeyBoard : UserControl
    {
        /// <summary>
        /// 当前Control的焦点
        /// </summary>
        public Control ControlFocus = null;

        #region 声明相关回调函数的类型和相关的事件

        /// <summary>
        /// 1、声明回调函数的类型
        /// </summary>
        public delegate void EventKeyDownHandler(object sender, KeyEventArgs e);

        /// <summary>
        /// 2、声明与前面回调函数声明的相关方法关联的事件
        /// </summary>
        public event EventKeyDownHandler EventKeyDown;
	    


        #endregion

        #region 属性

        /// <summary>
        /// Set only through IsEvent; while false, the default, every click goes to SendKeys even if
        /// EventKeyDown has handlers.
        /// </summary>
        private bool _isEvent;

        /// <summary>
        /// 确定按扭颜色
        /// </summary>
        private Color _OkBtnBaseColor = Color.FromArgb(50, 177, 108);
        /// <summary>
        /// 确定按扭颜色
        /// </summary>
        [Browsable(true)]
        [Description("确定按扭颜色")]
        public Color OkBtnBaseColor
        {
            get { return _OkBtnBaseColor; }
            set 
            {
                _OkBtnBaseColor = value;
                // Writes straight through to the OK button, so the color shows without a repaint
                // of this control.
                buttonForPos15.BaseColor = value;
            }
        }

        string enterTag = "{ENTER}";
        /// <summary>
        /// 确定按扭回车代码
        /// </summary>
        public string EnterTag
        {
            get { return enterTag; }
            set 
            { 
               enterTag=value;
               // The click handler reads the button's Tag, not this field, so this assignment is
               // what changes the keystroke. The event branch matches only the literal "{ENTER}",
               // so any other value is sent through SendKeys even in event mode.
               buttonForPos15.Tag = value;
            }
        }

        public bool IsEvent
        {
            set
            {
                _isEvent = value;
            }
        }

        #endregion

        public NumKeyBoard()
        {
            InitializeComponent();
            // Must follow InitializeComponent: buttonForPos15 is created there with its own
            // designer color, which this replaces with the field's default.
            this.buttonForPos15.BaseColor = this.OkBtnBaseColor;
        }

        #region  背景色调整

        /// <summary>
        /// 控件单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NumKeyBoard_Click(object sender, EventArgs e)
        {
            // SendKeys delivers to the control that has focus, so focus is moved back to the
            // target before anything is sent.
            if(this.ControlFocus != null)
                this.ControlFocus.Focus();

            ButtonForPos Btn = sender as ButtonForPos;
            // Senders that are not ButtonForPos, or that have an empty Tag, are ignored.
            if (Btn != null && Btn.Tag.ToString() != "")
            {
                if (!_isEvent)
                {
                    // The Tag is a SendKeys string: "7" types a digit, "{BACKSPACE}" and "{ESC}"
                    // press those keys.
                    SendKeys.Send(Btn.Tag.ToString());
                    return;
                }

                //没有注解事件也要发送
                if (this.EventKeyDown == null)
                {
                    SendKeys.Send(Btn.Tag.ToString());
                    return;
                }
                else
                {
                    #region 数字按扭
                    // Only "{ENTER}" is diverted to EventKeyDown, with this control as sender and
                    // Keys.Enter; digits, "{BACKSPACE}" and "{ESC}" still go through SendKeys.
                    switch (Btn.Tag.ToString())
                    {
                        case "{ENTER}":
                            this.EventKeyDown(this, new KeyEventArgs(Keys.Enter));
                            break;
                        default:
                            SendKeys.Send(Btn.Tag.ToString());
                            break;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 重绘时按圆角调整控件外形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumKeyBoard_Paint(object sender, PaintEventArgs e)
        {
            // Round ignores its argument and assigns this.Region itself from the current Width and
            // Height.
            Round(Region);
        }

        #region 参数设置
        private RoundStyle _roundstyle = RoundStyle.All;
        [DefaultValue(RoundStyle.All)]
        public RoundStyle Roundstyle
        {
            get { return _roundstyle; }
            set
            {
                _roundstyle = value;
                // Invalidate leads to a Paint, which rebuilds the outline in the new style.
                this.Invalidate();
            }
        }

        private int _Radius = 8;
        [Browsable(true)]
        [Description("圆角弧度(0为不要圆角)")]
        public int _setRoundRadius
        {
            get { return _Radius; }
            set
            { 
                // Negative input is clamped to 0. With 0, Round assigns no Region, so any earlier
                // outline is kept.
                if (value < 0) _Radius = 0; else _Radius = value;
                this.Refresh();
            }
        }
        #endregion

        #region 控件外形调整代码
        /// <summary>
        ///  按不同的方式提供圆角设置
        /// </summary>
        /// <param name="region"></param>  
        /// 
        public void Round(Region region)
        {
            using (GraphicsPath roundPath = new GraphicsPath())
            {
                // radius is the width and height of each arc's bounding box, so the visible curve
                // radius is half of it: the default 8 gives a 4-pixel curve.
                int left = 0, top = 0, right = this.Width, bottom = this.Height, radius = _Radius;
                if (radius > 0)
                {
                    // Returns before any Region is assigned, so an earlier rounded outline stays
                    // in place.
                    if (Roundstyle == RoundStyle.None) return;
                    else if (Roundstyle == RoundStyle.All)
                    {
                        // Corners are added clockwise from top-left. GraphicsPath joins
                        // consecutive arcs with straight edges, and CloseAllFigures adds the final
                        // edge back to the start.
                        roundPath.AddArc(left, top, radius, radius, 180, 90);
                        roundPath.AddArc(right - radius, top, radius, radius, 270, 90);
                        roundPath.AddArc(right - radius, bottom - radius, radius, radius, 0, 90);
                        roundPath.AddArc(left, bottom - radius, radius, radius, 90, 90);
                    }
                    else if (Roundstyle == RoundStyle.Top)
                    {
                        roundPath.AddArc(left, top, radius, radius, 180, 90);
                        roundPath.AddArc(right - radius, top, radius, radius, 270, 90);
                        roundPath.AddLine(new Point(right, bottom + radius), new Point(right, bottom));
                        roundPath.AddLine(new Point(right, bottom), new Point(left, bottom));
                    }
                    else if (Roundstyle == RoundStyle.Bottom)
                    {
                        roundPath.AddLine(new Point(left, top), new Point(right, top));
                        roundPath.AddLine(new Point(right, top), new Point(right, bottom - radius));
                        roundPath.AddArc(right - radius, bottom - radius, radius, radius, 0, 90);
                        roundPath.AddArc(left, bottom - radius, radius, radius, 90, 90);
                    }
                    else if (Roundstyle == RoundStyle.Left)
                    {
                        roundPath.AddArc(left, top, radius, radius, 180, 90);

                        roundPath.AddLine(new Point(left + radius, top), new Point(right, top));
                        roundPath.AddLine(new Point(right, top), new Point(right, bottom));
                        roundPath.AddArc(left, bottom - radius, radius, radius, 90, 90);
                    }
                    else if (Roundstyle == RoundStyle.Right)
                    {
                        roundPath.AddLine(new Point(left, top), new Point(right - radius, top));


                        // -90 is the same start angle as the 270 used for the top-right corner in
                        // the All case.
                        roundPath.AddArc(right - radius, top, radius, radius, -90, 90);
                        roundPath.AddArc(right - radius, bottom - radius, radius, radius, 0, 90);

                        roundPath.AddLine(new Point(right - radius, bottom), new Point(left, bottom));
                    }
                    //闭合曲线
                    roundPath.CloseAllFigures();
                    // A new Region replaces the old one on every paint.
                    this.Region = new Region(roundPath);
                }
            }
         }
        #endregion
        #endregion
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Refresh repaints at once, so the Region is rebuilt for the new size.
            this.Refresh();
        }
    }
}
