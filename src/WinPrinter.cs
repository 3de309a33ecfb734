/*
 * Prints receipt lines through the Windows print system, drawing each line as text from the
 * top-left margin with fonts taken from GWinFont. PrintOut stores the lines in a field, sets up a
 * PrintDocument for the named printer and starts printing. The PrintPage handler then reads that
 * field and passes it to PrintOrShowContent, which accepts any Graphics and origin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PubVIP
{
    /// <summary>
    /// 小票机
    /// </summary>
    public class WinPrinter
    {
        /// <summary>
        /// Set by PrintOut before Print is called, because the page handler reaches the lines only
        /// through this field.
        /// </summary>
        private List<t_pos_printer_out> _listPrint;

        /// <summary>
        /// Draws everything on a single page; HasMorePages is never set, so only one page is
        /// produced.
        /// </summary>
        private void PrintPageEventHandler(object obj, PrintPageEventArgs e)
        {
            PrintOrShowContent(e.Graphics, e.MarginBounds.X, e.MarginBounds.Y, _listPrint);
        }


        /// <summary>
        ///  打印或者是显示小票内容
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="listPrint"></param>
        public void PrintOrShowContent(Graphics gr, float x, float y, List<t_pos_printer_out> listPrint)
        {

            float tempY = y;

            // Once a line containing 厨房打印 appears, isCheckDinner stays true, so that line and
            // every later one use KitchenPrintFontSize instead of FontSize.
            bool isCheckDinner = false;
            foreach (var print in listPrint)
            {
                //正常输出小票的字体大小属性
                double sumSize = GWinFont.FontSize * (print.BigFont ? 1.25 : 1);

                //是打印厨房的单子
                if (print.Text.Contains("厨房打印"))
                    isCheckDinner = true;
                if (isCheckDinner)
                {
                    sumSize = GWinFont.KitchenPrintFontSize * (print.BigFont ? 1.25 : 1);

                }

                // Lines containing 牌号 get KitchenRankingPrintFontSize only inside the kitchen
                // section; elsewhere they keep the size chosen above.
                if (print.Text.Contains("牌号"))
                {
                    if (isCheckDinner)
                    {
                        sumSize = GWinFont.KitchenRankingPrintFontSize * (print.BigFont ? 1.25 : 1);
                    }

                }

                // Every size is multiplied by 1.25 for BigFont lines; for example, FontSize 10
                // gives 12.5.
                var size = (Single)sumSize;


                Font font = new Font(GWinFont.FontName, size, FontStyle.Regular);
                try
                {
                    gr.DrawString(print.Text, font, Brushes.Black, x, tempY);
                    // Each line moves down by its own font height, so lines of mixed sizes stack
                    // without overlap.
                    tempY += font.GetHeight();
                }
                finally
                {
                    font.Dispose();
                }

            }
        }
        /// <summary>
        /// 发往打印机打印
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <param name="listPrint">数据内容</param>
        public void PrintOut(string printerName, List<t_pos_printer_out> listPrint)
        {

            // Nothing is printed for a null or empty list or an empty printer name.
            if (listPrint == null) return;

            if (listPrint.Count == 0) return;

            if (string.IsNullOrEmpty(printerName)) return;

            _listPrint = listPrint;
            try
            {
                PrintDialog printDialog = new PrintDialog();
                PrintDocument pd = new PrintDocument();
                pd.DocumentName = "POS小票";
                pd.PrinterSettings.PrinterName = printerName;
                pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                // StandardPrintController prints without the progress dialog that the default
                // controller shows.
                pd.PrintController = new StandardPrintController();

                pd.PrintPage += PrintPageEventHandler;

                // The paper size is replaced by a custom one with the width and height of the
                // printer's default paper.
                var width = pd.DefaultPageSettings.PaperSize.Width;
                var height = pd.DefaultPageSettings.PaperSize.Height;
                pd.DefaultPageSettings.PaperSize = new PaperSize("custom", width, height);

                printDialog.Document = pd;
                pd.Print();
            }
            catch (InvalidPrinterException ex)
            {
                // Printer errors, like any other exception below, are shown through MsgBox.Show
                // instead of being rethrown.
                MsgBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
            }
        }
    }
}
