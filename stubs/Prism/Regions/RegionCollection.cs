// Stand-in for Prism 4 (not served by NuGet here): the region collection of a RegionManager.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Regions by name; hands each added Region its manager's view registry.</summary>
    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>(StringComparer.Ordinal);
        private readonly RegionViewRegistry viewRegistry;

        public RegionCollection(RegionViewRegistry viewRegistry)
        {
            this.viewRegistry = viewRegistry;
        }

        public IRegion this[string regionName]
        {
            get
            {
                if (regionName == null)
                {
                    throw new ArgumentNullException("regionName");
                }

                lock (this.regions)
                {
                    IRegion region;
                    if (!this.regions.TryGetValue(regionName, out region))
                    {
                        throw new KeyNotFoundException("No region named '" + regionName + "' was added to the region manager.");
                    }

                    return region;
                }
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            if (regionName == null)
            {
                return false;
            }

            lock (this.regions)
            {
                return this.regions.ContainsKey(regionName);
            }
        }

        public void Add(IRegion region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            if (string.IsNullOrEmpty(region.Name))
            {
                throw new ArgumentException("A region needs a name to be added to a region manager.", "region");
            }

            lock (this.regions)
            {
                if (this.regions.ContainsKey(region.Name))
                {
                    throw new ArgumentException("A region named '" + region.Name + "' was already added.", "region");
                }

                this.regions.Add(region.Name, region);
            }

            // Unlike Prism, which sets the added region's RegionManager and raises a
            // collection-changed event, this stub does neither; it only hands a concrete Region
            // its manager's view registry, and other IRegion implementations get nothing.
            Region concrete = region as Region;
            if (concrete != null)
            {
                concrete.ViewRegistry = this.viewRegistry;
            }
        }
    }
}
