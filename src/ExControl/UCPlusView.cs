/*
 * A selectable tile for one plus plan: VipPlus stores the plan and copies its valid days, sale
 * price and source price into the labels. Clicks on the wired child controls toggle the _IsSelect
 * flag, recolour pnlBack and raise EventSelectedPlus with the stored plan, or with null on
 * deselect. Hover handlers change the background only while unselected, and IsSelect sets the
 * state without raising the event. The handlers follow the same pattern as the payment button but
 * change only the back colour, never the border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP.ExControl
{
    public partial class UCPlusView : UserControl
    {
        /// <summary>
        /// 改变选中事件
        /// </summary>
        public delegate void SelectedPlusHandle(t_zt_vip_plusplan plus);

        /// <summary>
        /// 选中事件
        /// </summary>
        public event SelectedPlusHandle EventSelectedPlus;

        private bool _IsSelect = false;
        /// <summary>
        /// The plan passed to listeners on selection; it stays null until VipPlus is set, so a
        /// click before that raises the event with null.
        /// </summary>
        private t_zt_vip_plusplan _VipPlus;

        public UCPlusView()
        {
            InitializeComponent();
            //对控件进行初始化事件
            InitEvent(pnlBack);
        }

        /// <summary>
        /// Every child reached gets the click handler; only Panel-typed children also get hover
        /// handlers and are recursed into, so labels inside a child that is not a Panel are not
        /// wired.
        /// </summary>
        private void InitEvent(Control pl)
        {
            foreach (Control c in pl.Controls)
            {
                c.MouseClick += new MouseEventHandler(ctl_MouseClick);
                if (c is Panel)
                {
                    c.MouseEnter += new EventHandler(ctl_MouseEnter);
                    c.MouseLeave += new EventHandler(ctl_MouseLeave);
                    InitEvent(c);
                }
            }
        }

        /// <summary>
        /// Deselect sends null and select sends _VipPlus; the flag changes only after listeners
        /// have run.
        /// </summary>
        private void ctl_MouseClick(object sender, MouseEventArgs e)
        {
            if (_IsSelect)
            {
                pnlBack.BackColor = Color.White;
                if (EventSelectedPlus != null)
                {
                    EventSelectedPlus(null);
                }

                _IsSelect = false;
            }
            else
            {
                pnlBack.BackColor = Color.FromArgb(0, 160, 233);
                if (EventSelectedPlus != null)
                {
                    EventSelectedPlus(_VipPlus);
                }

                _IsSelect = true;
            }
        }

        private void ctl_MouseLeave(object sender, EventArgs e)
        {
            if (!_IsSelect)
            {
                pnlBack.BackColor = Color.White;
            }
        }

        private void ctl_MouseEnter(object sender, EventArgs e)
        {
            if (!_IsSelect)
            {
                if (pnlBack.BackColor == Color.White)
                {
                    pnlBack.BackColor = Color.FromArgb(238, 238, 238);
                }
                else
                {
                    pnlBack.BackColor = Color.White;
                }
            }
        }

        public bool IsSelect
        {
            get
            {
                return _IsSelect;
            }
            set
            {
                _IsSelect = value;
                if (_IsSelect)
                {
                    pnlBack.BackColor = Color.FromArgb(0, 160, 233);
                }
                else
                {
                    pnlBack.BackColor = Color.White;
                }
            }
        }

        public t_zt_vip_plusplan VipPlus
        {
            get
            {
                return _VipPlus;
            }
            // value must not be null because its fields are read at once. Prices use F2, so a
            // sale_price of 100 shows as 100.00 and a source_price of 800 as ￥800.00.
            set
            {
                _VipPlus = value;
                lbDate.Text = _VipPlus.valid_days.ToString();
                lbPrice.Text = _VipPlus.sale_price.ToString("F2");
                lbRealPrice.Text = string.Format("￥{0}", _VipPlus.source_price.ToString("F2"));
            }
        }
        /// <summary>
        /// Right-aligns the price labels inside pnlPrice. With the designer sizes (panel 154 wide,
        /// lbPrice 129, lbRealPrice 42, lbYJ 35), lbPrice lands at X 25, lbRMB at 0, lbRealPrice at
        /// 100 and lbYJ at 65. This leaves a 12-pixel right margin on the lower row.
        /// </summary>
        private void UCPlusView_Load(object sender, EventArgs e)
        {
            lbPrice.Location = new Point(pnlPrice.Width - lbPrice.Width, lbPrice.Location.Y);
            lbRMB.Location = new Point(pnlPrice.Width - lbPrice.Width-25, lbRMB.Location.Y);
            lbRealPrice.Location = new Point(pnlPrice.Width - lbRealPrice.Width-12, lbRealPrice.Location.Y);
            lbYJ.Location = new Point(pnlPrice.Width - lbRealPrice.Width - lbYJ.Width-12, lbYJ.Location.Y);
        }
    }
}
