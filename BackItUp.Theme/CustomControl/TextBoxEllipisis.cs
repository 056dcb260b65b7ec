using System.Windows.Controls;

namespace BackItUp.Theme.CustomControl
{
    /// <summary>
    /// The text box of a folder path; it shows the whole path as a tool tip.
    /// </summary>
    public class TextBoxEllipisis : TextBox
    {
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            ToolTip = string.IsNullOrEmpty(Text) ? null : Text;
        }
    }
}
