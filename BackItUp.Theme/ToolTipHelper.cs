using System.Windows.Controls;
using Utilities.Common;

namespace BackItUp.Theme
{
    /// <summary>
    /// The text of a tool tip, by its string table key.
    /// </summary>
    public class ToolTipData
    {
        public ToolTipData(string textKey)
        {
            TextKey = textKey;
        }

        public string TextKey { get; private set; }
    }

    public static class ToolTipHelper
    {
        public static ToolTip CreateTooltip(ToolTipData data)
        {
            return new ToolTip { Content = ResourceProvider.LoadString(data.TextKey) };
        }
    }
}
