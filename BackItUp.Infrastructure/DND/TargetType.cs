namespace BackItUp.Infrastructure.DND
{
    /// <summary>
    /// Specifies how a target insertion point is determined during a drag/drop
    /// operation.
    /// </summary>
    public enum TargetType
    {
        /// <summary>
        /// None is 0, so an unset field means no target behaviour. Simple never scrolls.
        /// ShowPosition and ShowContent ignore the mouse and take the drop point from a fixed
        /// position given per target through Orientation, with ShowContent also checking which
        /// existing items overlap it. Explicit shows the position without scrolling. External marks
        /// a drag that comes from outside this application.
        /// </summary>
        None = 0,

        /// <summary>
        /// No scrolling. Target will always display the insert bar as
        /// close as possible to the mouse. (This is the old behavior).
        /// </summary>
        Simple = 1,

        /// <summary>
        /// Supports scrolling. Target will always display the insert bar as
        /// close as possible to the mouse and shows scroll arrows
        /// for scrollable items based on Orientation.
        /// </summary>
        Scrollable = 2,

        /// <summary>
        /// Supports scrolling. Target essentially ignores the mouse in
        /// determining the drop position. Instead, the position is determined by
        /// what is currently within a static position on the target.
        /// This is useful for Items Explorer type lists where the View does
        /// not follow the mouse. The position in Orientation must be specified
        /// for each target. The drop position is determined by what is currently
        /// in the content in that position or where space is available if nothing
        /// is currently in that position. 
        /// </summary>
        ShowPosition = 3,

        /// <summary>
        /// Supports scrolling. Unlike, ShowPosition, ShowContent does not simply
        /// display the insert bar in the middle of the specified Orientation. 
        /// Instead, any existing content that overlaps the specified Orientation
        /// is determined. It is assumed that items in wrapped lists (those that
        /// wrap on the line like text in a text editor) support Insert bars naturally
        /// so this mode is for lists that support word wrap. For example, items
        /// in an explorer Wrap definition should be set to ShowContent to allow
        /// full support for dropping vertically or horizontally.
        /// </summary>
        ShowContent = 4,

        /// <summary>
        /// Indicates that the target shows the insert position but requires no scrolling.
        /// </summary>
        Explicit = 5,

        /// <summary>
        /// Indicates than an external drag and drop operation is active. The unmanaged
        /// drag result has the operations that are supported by the unmanaged source.
        /// </summary>
        External = 6,
    }
}
