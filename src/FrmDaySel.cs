/*
 * A dialog of 31 day check boxes labelled 01 to 31 that edits a comma-separated list of two-digit
 * days held in the public rtnData field. The caller puts a list such as "03,15" in rtnData before
 * the form loads, and the Load handler parses it and ticks the matching boxes through InitData.
 * The four bottom buttons tick or clear groups of boxes through InitCheckData. OK rebuilds rtnData
 * from the ticked boxes in day order, so the caller reads the result back from the same field.
 * Parsing and building share one format: two characters per day, one comma between days.
 */
using System;
using System.Windows.Forms;

namespace PubVIP
{
    public partial class FrmDaySel : FrmChild
    {
        public FrmDaySel()
        {
            // InitializeComponent creates the day boxes and buttons and wires the Load and Click
            // handlers, so it must run before the form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// Input and output of the dialog. Load reads it and consumes it to empty, and OK
        /// overwrites it. It holds two-digit days joined by single commas with no trailing comma,
        /// e.g. "01,07,30".
        /// </summary>
        public string rtnData = string.Empty;
        /// <summary>
        /// Ticks the boxes named in rtnData. Parsing moves by fixed widths: each day is read as two
        /// characters and then three are dropped (two digits plus a comma). Entries must therefore
        /// be zero-padded two-digit days separated by exactly one comma.
        /// </summary>
        private void FrmDaySel_Load(object sender, EventArgs e)
        {
            InitBorder();

            if (rtnData.Length > 0)
            {
                string lsStr = string.Empty;

                // Trace for "03,15,22": the loop reads "03", and since a comma remains the rest
                // becomes "15,22". It then reads "15" and the rest becomes "22". It reads "22",
                // finds no comma, empties the string and ends. rtnData stays empty after Load
                // until OK sets it again.
                while (rtnData.Length > 0)
                {
                    lsStr = rtnData.Substring(0, 2);

                    InitData(lsStr);

                    // IndexOf > 0 tests whether any comma is left after the current entry. When
                    // none is, the current entry was the last one.
                    if (rtnData.IndexOf(",") > 0)
                    {
                        rtnData = rtnData.Substring(3, rtnData.Length - 3);
                    }
                    else
                    {
                        rtnData = "";
                    }
                }
            }
        }

        /// <summary>
        /// Ticks all 31 boxes.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            InitCheckData("0", true);
        }

        /// <summary>
        /// Clears all 31 boxes.
        /// </summary>
        private void btnNoAll_Click(object sender, EventArgs e)
        {
            InitCheckData("0", false);
        }

        /// <summary>
        /// Ticks the odd days 01, 03 … 31 and leaves the even days as they were rather than
        /// clearing them.
        /// </summary>
        private void btnSign_Click(object sender, EventArgs e)
        {
            InitCheckData("1", true);
        }

        /// <summary>
        /// Ticks the even days 02 … 30 and leaves the odd days unchanged.
        /// </summary>
        private void btnDouble_Click(object sender, EventArgs e)
        {
            InitCheckData("2", true);
        }

        /// <summary>
        /// 初始化 选中状态数据
        /// </summary>
        /// <param name="data"></param>
        private void InitData(string data)
        {
            // Matches the two-character string against each box's Text ("01" to "31") and ticks
            // the first match. A value that matches no box, such as "32" or "1", is ignored. Boxes
            // are only ticked here and never cleared, so a day listed twice is harmless.
            if (cb1.Text == data)
            {
                cb1.Checked = true;
            }
            else if (cb2.Text == data)
            {
                cb2.Checked = true;
            }
            else if (cb3.Text == data)
            {
                cb3.Checked = true;
            }
            else if (cb4.Text == data)
            {
                cb4.Checked = true;
            }
            else if (cb5.Text == data)
            {
                cb5.Checked = true;
            }
            else if (cb6.Text == data)
            {
                cb6.Checked = true;
            }
            else if (cb7.Text == data)
            {
                cb7.Checked = true;
            }
            else if (cb8.Text == data)
            {
                cb8.Checked = true;
            }
            else if (cb9.Text == data)
            {
                cb9.Checked = true;
            }
            else if (cb10.Text == data)
            {
                cb10.Checked = true;
            }
            else if (cb11.Text == data)
            {
                cb11.Checked = true;
            }
            else if (cb12.Text == data)
            {
                cb12.Checked = true;
            }
            else if (cb13.Text == data)
            {
                cb13.Checked = true;
            }
            else if (cb14.Text == data)
            {
                cb14.Checked = true;
            }
            else if (cb15.Text == data)
            {
                cb15.Checked = true;
            }
            else if (cb16.Text == data)
            {
                cb16.Checked = true;
            }
            else if (cb17.Text == data)
            {
                cb17.Checked = true;
            }
            else if (cb18.Text == data)
            {
                cb18.Checked = true;
            }
            else if (cb19.Text == data)
            {
                cb19.Checked = true;
            }
            else if (cb20.Text == data)
            {
                cb20.Checked = true;
            }
            else if (cb21.Text == data)
            {
                cb21.Checked = true;
            }
            else if (cb22.Text == data)
            {
                cb22.Checked = true;
            }
            else if (cb23.Text == data)
            {
                cb23.Checked = true;
            }
            else if (cb24.Text == data)
            {
                cb24.Checked = true;
            }
            else if (cb25.Text == data)
            {
                cb25.Checked = true;
            }
            else if (cb26.Text == data)
            {
                cb26.Checked = true;
            }
            else if (cb27.Text == data)
            {
                cb27.Checked = true;
            }
            else if (cb28.Text == data)
            {
                cb28.Checked = true;
            }
            else if (cb29.Text == data)
            {
                cb29.Checked = true;
            }
            else if (cb30.Text == data)
            {
                cb30.Checked = true;
            }
            else if (cb31.Text == data)
            {
                cb31.Checked = true;
            }
        }

        /// <summary>
        /// Rebuilds rtnData from scratch by walking the boxes from day 01 to 31. The output is
        /// therefore in ascending order whatever order the input listed the days in.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Clearing first discards whatever Load left or an earlier OK produced, so only the
            // boxes ticked now are reported.
            rtnData = "";

            if (cb1.Checked)
            {
                rtnData = rtnData + cb1.Text + ",";
            }
            if (cb2.Checked)
            {
                rtnData = rtnData + cb2.Text + ",";
            }
            if (cb3.Checked)
            {
                rtnData = rtnData + cb3.Text + ",";
            }
            if (cb4.Checked)
            {
                rtnData = rtnData + cb4.Text + ",";
            }
            if (cb5.Checked)
            {
                rtnData = rtnData + cb5.Text + ",";
            }
            if (cb6.Checked)
            {
                rtnData = rtnData + cb6.Text + ",";
            }
            if (cb7.Checked)
            {
                rtnData = rtnData + cb7.Text + ",";
            }
            if (cb8.Checked)
            {
                rtnData = rtnData + cb8.Text + ",";
            }
            if (cb9.Checked)
            {
                rtnData = rtnData + cb9.Text + ",";
            }
            if (cb10.Checked)
            {
                rtnData = rtnData + cb10.Text + ",";
            }
            if (cb11.Checked)
            {
                rtnData = rtnData + cb11.Text + ",";
            }
            if (cb12.Checked)
            {
                rtnData = rtnData + cb12.Text + ",";
            }
            if (cb13.Checked)
            {
                rtnData = rtnData + cb13.Text + ",";
            }
            if (cb14.Checked)
            {
                rtnData = rtnData + cb14.Text + ",";
            }
            if (cb15.Checked)
            {
                rtnData = rtnData + cb15.Text + ",";
            }
            if (cb16.Checked)
            {
                rtnData = rtnData + cb16.Text + ",";
            }
            if (cb17.Checked)
            {
                rtnData = rtnData + cb17.Text + ",";
            }
            if (cb18.Checked)
            {
                rtnData = rtnData + cb18.Text + ",";
            }
            if (cb19.Checked)
            {
                rtnData = rtnData + cb19.Text + ",";
            }
            if (cb20.Checked)
            {
                rtnData = rtnData + cb20.Text + ",";
            }
            if (cb21.Checked)
            {
                rtnData = rtnData + cb21.Text + ",";
            }
            if (cb22.Checked)
            {
                rtnData = rtnData + cb22.Text + ",";
            }
            if (cb23.Checked)
            {
                rtnData = rtnData + cb23.Text + ",";
            }
            if (cb24.Checked)
            {
                rtnData = rtnData + cb24.Text + ",";
            }
            if (cb25.Checked)
            {
                rtnData = rtnData + cb25.Text + ",";
            }
            if (cb26.Checked)
            {
                rtnData = rtnData + cb26.Text + ",";
            }
            if (cb27.Checked)
            {
                rtnData = rtnData + cb27.Text + ",";
            }
            if (cb28.Checked)
            {
                rtnData = rtnData + cb28.Text + ",";
            }
            if (cb29.Checked)
            {
                rtnData = rtnData + cb29.Text + ",";
            }
            if (cb30.Checked)
            {
                rtnData = rtnData + cb30.Text + ",";
            }
            if (cb31.Checked)
            {
                rtnData = rtnData + cb31.Text + ",";
            }

            // Drops the trailing comma left by the last appended day, so "03,15," becomes "03,15".
            // With nothing ticked the string stays empty, and this check keeps Substring from
            // getting a negative length.
            if (rtnData.Length > 0)
            {
                rtnData = rtnData.Substring(0, rtnData.Length - 1);
            }
        }

        /// <summary>
        /// 选中数据
        /// </summary>
        /// <param name="type">值=“0 全部”；“1 单日”；“2 双日”</param>
        /// <param name="lbC"></param>
        private void InitCheckData(string type, bool lbC)
        {
            // type selects which boxes receive lbC. "1" skips the even-numbered boxes through the
            // type != "1" test, and "2" skips the odd ones through type != "2". "0", or any other
            // value, passes both tests and sets every box. Skipped boxes keep their current state,
            // so box 31 is set for "1" and box 30 for "2".
            if (type != "2") cb1.Checked = lbC;
            if (type != "1") cb2.Checked = lbC;
            if (type != "2") cb3.Checked = lbC;
            if (type != "1") cb4.Checked = lbC;
            if (type != "2") cb5.Checked = lbC;
            if (type != "1") cb6.Checked = lbC;
            if (type != "2") cb7.Checked = lbC;
            if (type != "1") cb8.Checked = lbC;
            if (type != "2") cb9.Checked = lbC;
            if (type != "1") cb10.Checked = lbC;
            if (type != "2") cb11.Checked = lbC;
            if (type != "1") cb12.Checked = lbC;
            if (type != "2") cb13.Checked = lbC;
            if (type != "1") cb14.Checked = lbC;
            if (type != "2") cb15.Checked = lbC;
            if (type != "1") cb16.Checked = lbC;
            if (type != "2") cb17.Checked = lbC;
            if (type != "1") cb18.Checked = lbC;
            if (type != "2") cb19.Checked = lbC;
            if (type != "1") cb20.Checked = lbC;
            if (type != "2") cb21.Checked = lbC;
            if (type != "1") cb22.Checked = lbC;
            if (type != "2") cb23.Checked = lbC;
            if (type != "1") cb24.Checked = lbC;
            if (type != "2") cb25.Checked = lbC;
            if (type != "1") cb26.Checked = lbC;
            if (type != "2") cb27.Checked = lbC;
            if (type != "1") cb28.Checked = lbC;
            if (type != "2") cb29.Checked = lbC;
            if (type != "1") cb30.Checked = lbC;
            if (type != "2") cb31.Checked = lbC;
        }
    }
}
