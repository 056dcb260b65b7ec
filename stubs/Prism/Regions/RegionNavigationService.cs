// Stand-in for Prism 4 (not served by NuGet here): the navigation service of a Region.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>One per region; forwards navigation to the region and holds its journal.</summary>
    internal sealed class RegionNavigationService : IRegionNavigationService
    {
        private readonly IRegion region;
        private readonly RegionNavigationJournal journal;

        public RegionNavigationService(IRegion region, RegionNavigationJournal journal)
        {
            this.region = region;
            this.journal = journal;
        }

        public IRegion Region
        {
            get { return this.region; }
        }

        public IRegionNavigationJournal Journal
        {
            get { return this.journal; }
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            this.region.RequestNavigate(target, navigationCallback);
        }
    }
}
