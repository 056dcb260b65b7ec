using System.Windows;

namespace BackItUp.Infrastructure.DND
{
    /// <summary>
    /// CanDrop runs repeatedly as the mouse moves and picks the effect to show, while Drop runs
    /// once at the end. An insertionIndex of -1 means no position applies, so handle it before
    /// indexing.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Called during a drag/drop operation when the mouse moves over
        /// the target, giving the target a chance to specify which drag/drop
        /// operation effect to show (i.e. move, copy or no drop).
        /// </summary>
        /// <param name="e">
        /// Provides state regarding the drag/drop operation, such
        /// as keyboard modifiers and mouse buttons, as well as provides the
        /// common interface for setting the drag/drop effects appropriate
        /// to the target.
        /// </param>
        /// <param name="insertionIndex">The position to insert the new item
        /// or -1 if not applicable.</param>
        bool CanDrop(DragEventArgs e, int insertionIndex);

        /// <summary>
        /// Handles the final drop event, inserting the dragged into items into
        /// the target collection.
        /// </summary>
        /// <param name="e">
        /// Provides state regarding the drag/drop operation, such
        /// as keyboard modifiers and mouse buttons, as well as provides the
        /// dragged data.
        /// </param>
        /// <param name="insertionIndex">The position to insert the new item
        /// or -1 if not applicable.</param>
        void Drop(DragEventArgs e, int insertionIndex);
    }

}
