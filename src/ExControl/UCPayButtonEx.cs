/*
 * A selectable payment-method tile: the visible label shows the payment name and a hidden label
 * holds its id, so both properties read and write label text directly. The constructor wires click
 * handling onto the children of the background panel. Each click flips the shared _IsSelect flag,
 * recolours the background and raises EventSelectedPay. Hover handlers only change colours while
 * the tile is unselected, and IsSelect lets the owner set the state without raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP.ExControl
{
    public partial class UCPayButtonEx : UserControl
    {
        /// <summary>
        /// 改变选中事件
        /// </summary>
        public delegate void SelectedPayHandle(String payid,String payname);

        /// <summary>
        /// 选中事件
        /// </summary>
        public event SelectedPayHandle EventSelectedPay;

        public String payName
        {
            get { return lbPayName.Text; }
            set { lbPayName.Text = value; }
        }

        /// <summary>
        /// The id lives in the Text of lbPay, which the designer hides, so it is stored but never
        /// shown.
        /// </summary>
        public String payID
        {
            get { return lbPay.Text; }
            set { lbPay.Text = value; }
        }

        private bool _IsSelect = false;

        public UCPayButtonEx()
        {
            InitializeComponent();
            //对控件进行初始化事件
            InitEvent(pnlback);
        }

        /// <summary>
        /// Walks child controls recursively; pl itself gets no handlers, since only its Controls
        /// are visited. Every child gets the click handler, while hover handlers and recursion
        /// apply only to children that are Panels.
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
        /// Toggles selection. Deselecting raises the event with two nulls so a listener can tell
        /// the choice was cleared; selecting passes the current payID and payName. The flag is
        /// updated after the event fires, so a handler reading IsSelect still sees the old state.
        /// </summary>
        private void ctl_MouseClick(object sender, MouseEventArgs e)
        {
            if (_IsSelect)
            {
                pnlback.BackColor = Color.White;
                pnlback.BorderStyle = BorderStyle.None;
                if (EventSelectedPay != null)
                {
                    EventSelectedPay(null, null);
                }

                _IsSelect = false;
            }
            else
            {
                pnlback.BackColor = Color.FromArgb(0, 160, 233);
                pnlback.BorderStyle = BorderStyle.FixedSingle;
                if (EventSelectedPay != null)
                {
                    EventSelectedPay(payID,payName);
                }

                _IsSelect = true;
            }
        }

        private void ctl_MouseLeave(object sender, EventArgs e)
        {
            if (!_IsSelect)
            {
                pnlback.BackColor = Color.White;
                pnlback.BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Only acts while unselected: a white background becomes light grey with a border, and any
        /// other colour is reset to white without a border.
        /// </summary>
        private void ctl_MouseEnter(object sender, EventArgs e)
        {
            if (!_IsSelect)
            {
                if (pnlback.BackColor == Color.White)
                {
                    pnlback.BackColor = Color.FromArgb(238, 238, 238);
                    pnlback.BorderStyle = BorderStyle.FixedSingle;
                }
                else
                {
                    pnlback.BackColor = Color.White;
                    pnlback.BorderStyle = BorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Sets the flag and applies the matching look but never raises EventSelectedPay.
        /// </summary>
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
                    pnlback.BackColor = Color.FromArgb(0, 160, 233); pnlback.BorderStyle = BorderStyle.FixedSingle;
                }
                else
                {
                    pnlback.BackColor = Color.White; pnlback.BorderStyle = BorderStyle.None;
                }
            }
        }
    }
}
