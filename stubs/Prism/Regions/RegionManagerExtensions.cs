// Stand-in for Prism 4 (not served by NuGet here): RegionManagerExtensions, view registration and navigation helpers.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Helpers on <see cref="IRegionManager"/>.</summary>
    public static class RegionManagerExtensions
    {
        /// <summary>Registers a view type that navigation in that region may create by its type name.</summary>
        public static IRegionManager RegisterViewWithRegion(this IRegionManager regionManager, string regionName, Type viewType)
        {
            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager");
            }

            if (regionName == null)
            {
                throw new ArgumentNullException("regionName");
            }

            if (viewType == null)
            {
                throw new ArgumentNullException("viewType");
            }

            RegionManager manager = regionManager as RegionManager;
            if (manager == null)
            {
                throw new ArgumentException("RegisterViewWithRegion needs a RegionManager.", "regionManager");
            }

            manager.ViewRegistry.Register(regionName, viewType);
            return regionManager;
        }

        /// <summary>Navigates the named region to the source, with no callback.</summary>
        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri source)
        {
            RequestNavigate(regionManager, regionName, source, null);
        }

        /// <summary>Navigates the named region to the source and calls the callback with the result.</summary>
        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            if (regionManager == null)
            {
                throw new ArgumentNullException("regionManager");
            }

            Action<NavigationResult> callback = navigationCallback ?? (result => { });
            regionManager.Regions[regionName].RequestNavigate(source, callback);
        }
    }
}
