using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Utilities.Common;

namespace BackItUp.Infrastructure.DND
{
    /// <summary>
    /// Specifies how items are scrolled with a DragDropManager.
    /// </summary>
    [Flags]
    public enum DragDropOrientations
    {
        /// <summary>
        /// Scroll bits are 1 and 2, and insert bits are 4 and 8, so they combine freely. For
        /// example, WrapVertical is 2|4 = 6, which gives vertical scrolling with a horizontal
        /// insert bar.
        /// </summary>
        None = 0,

        /// <summary>
        /// Allow scrolling horizontally
        /// </summary>
        HorizontalScroll = 1,

        /// <summary>
        /// Allow scrolling vertically
        /// </summary>
        VerticalScroll = 2,

        /// <summary>
        /// Allow horizontal insert bar
        /// </summary>
        HorizontalInsert = 4,

        /// <summary>
        /// Allow vertical insert bar
        /// </summary>
        VerticalInsert = 8,

        /// <summary>
        /// Allow scrolling horizontally and inserting horizontally
        /// and positioning horizontally
        /// </summary>
        BothHorizontal = HorizontalScroll | HorizontalInsert,

        /// <summary>
        /// Allow scrolling vertically and inserting vertically
        /// and positioning vertically
        /// </summary>
        BothVertical = VerticalScroll | VerticalInsert,

        /// <summary>
        /// Used when items are oriented horizontally but are wrapped
        /// so that they move from top to bottom and left to right
        /// </summary>
        WrapVertical = VerticalScroll | HorizontalInsert,
    }
}
