// Stand-in for Prism 4 (not served by NuGet here): RegionManager, with its regions and registered view types.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Holds the regions and the view types registered for each region name.</summary>
    public class RegionManager : IRegionManager
    {
        private readonly RegionViewRegistry viewRegistry;
        private readonly RegionCollection regions;

        /// <summary>Creates a manager with no regions.</summary>
        public RegionManager()
        {
            this.viewRegistry = new RegionViewRegistry();
            this.regions = new RegionCollection(this.viewRegistry);
        }

        /// <summary>The regions, by name.</summary>
        public IRegionCollection Regions
        {
            get { return this.regions; }
        }

        internal RegionViewRegistry ViewRegistry
        {
            get { return this.viewRegistry; }
        }
    }
}
