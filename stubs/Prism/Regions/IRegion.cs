// Stand-in for Prism 4 (not served by NuGet here): IRegion, a named place that shows views.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>A named place that holds views and shows the active one.</summary>
    public interface IRegion
    {
        /// <summary>The region's name.</summary>
        string Name { get; }

        /// <summary>Any object the program keeps with the region.</summary>
        object Context { get; set; }

        /// <summary>The region's navigation service.</summary>
        IRegionNavigationService NavigationService { get; }

        /// <summary>The view added under that name, or null.</summary>
        object GetView(string viewName);

        /// <summary>Adds a view under a name.</summary>
        void Add(object view, string viewName);

        /// <summary>Removes a view.</summary>
        void Remove(object view);

        /// <summary>Navigates to the view named by the target.</summary>
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }
}
