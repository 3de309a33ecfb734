using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PubVIP
{
    // The module's own kinds of the standard controls. The designer files create them with the form's
    // container, which disposes them with the form.

    public class LabelEx : Label
    {
        public LabelEx(IContainer container) { container.Add(this); }

        /// <summary>
        /// A free text the caller keeps with the label.
        /// </summary>
        public string UserProperty { get; set; }
    }

    public class TextBoxEx : TextBox
    {
        public TextBoxEx(IContainer container) { container.Add(this); }
    }

    public class CheckBoxEx : CheckBox
    {
        public CheckBoxEx(IContainer container) { container.Add(this); }
    }

    public class RadioButtonEx : RadioButton
    {
        public RadioButtonEx(IContainer container) { container.Add(this); }
    }

    public class NumericUpDownEx : NumericUpDown
    {
        public NumericUpDownEx(IContainer container) { container.Add(this); }
    }

    public class GroupBoxEx : GroupBox
    {
        public GroupBoxEx(IContainer container) { container.Add(this); }
    }

    public class ToolStripEx : ToolStrip
    {
        public ToolStripEx(IContainer container) { container.Add(this); }
    }

    /// <summary>
    /// A skinned button: the forms give it a transparent ForeColor, and then it draws its caption
    /// itself, in the control text colour; a disabled one keeps the grey caption the base draws.
    /// </summary>
    public class ButtonEx : Button
    {
        public ButtonEx(IContainer container) { container.Add(this); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ForeColor.A == 0 && Enabled)
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
