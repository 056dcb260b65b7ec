// Stand-in for Prism 4 (not served by NuGet here): IRegionNavigationService, a region's navigation entry point.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Navigates one region and keeps its journal.</summary>
    public interface IRegionNavigationService
    {
        /// <summary>The region it navigates.</summary>
        IRegion Region { get; }

        /// <summary>The region's navigation history.</summary>
        IRegionNavigationJournal Journal { get; }

        /// <summary>Navigates the region to the target.</summary>
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }
}
