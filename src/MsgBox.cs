/*
 * Wraps MessageBox.Show so each dialog's caption is the product name read from the shared
 * SpContext parameters, with a fixed pairing of buttons and icon for each method. The context is
 * fetched again on every call rather than cached, and every method returns the DialogResult
 * unchanged. The second region repeats the first with an IWin32Window owner passed through, so the
 * dialog is shown over that window.
 */
using System.Windows.Forms;


namespace PubVIP
{
    public class MsgBox
    {
        #region ShowOK

        /// <summary>
        /// Shows the same dialog as ShowOK: one OK button with the information icon, so the result
        /// is normally DialogResult.OK.
        /// </summary>
        public static DialogResult Show(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowOK(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only DialogResult.Yes or DialogResult.No can come back, because the dialog offers no
        /// cancel choice.
        /// </summary>
        public static DialogResult ShowYesNo(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// There are three outcomes: Yes, No or Cancel. Closing the dialog with Escape or the close
        /// box also yields Cancel.
        /// </summary>
        public static DialogResult ShowYesNoCancel(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Uses the question icon, not the information icon; callers test for DialogResult.OK to go
        /// on.
        /// </summary>
        public static DialogResult ShowOKCancel(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Shows the error icon with a single OK button, for failures rather than questions.
        /// </summary>
        public static DialogResult ShowError(string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Lets the caller choose the buttons and icon while keeping the product-name caption.
        /// </summary>
        public static DialogResult Show(string message, MessageBoxButtons button, MessageBoxIcon icon)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;
            return MessageBox.Show(message, bdesc, button, icon);
        }

        #endregion

        #region ShowOK有父窗体的

        /// <summary>
        /// The owner overloads below mirror the methods above one for one; frm becomes the dialog's
        /// owner, which keeps the box above that window.
        /// </summary>
        public static DialogResult Show(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult ShowOK(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowYesNo(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowYesNoCancel(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static DialogResult ShowOKCancel(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static DialogResult ShowError(IWin32Window frm, string message)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// This is the most general owner form: any buttons and icon, with the caption still taken
        /// from the product name.
        /// </summary>
        public static DialogResult Show(IWin32Window frm, string message, MessageBoxButtons button, MessageBoxIcon icon)
        {
            SpContext sc = SpContext.GetMcContext();
            string bdesc = sc.Gparam.ProductName;

            return MessageBox.Show(frm, message, bdesc, button, icon);
        } 
        #endregion
    }
}
