using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace BackItUp.Infrastructure.DND
{
    /// <summary>
    /// The source only exposes its list. Changes to the list are made by the target while it
    /// handles the drop.
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// Gets the reference to the owning list.
        /// 
        /// The list should be unmodified. Any modifications to the list
        /// should be done in response to target drop events.
        /// </summary>
        IList Items { get; }
    }
}
