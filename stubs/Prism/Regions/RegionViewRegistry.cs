// Stand-in for Prism 4 (not served by NuGet here): the view types registered per region name.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Remembers, per region name, the view types registered with RegisterViewWithRegion.</summary>
    internal sealed class RegionViewRegistry
    {
        private readonly Dictionary<string, List<Type>> viewTypes = new Dictionary<string, List<Type>>(StringComparer.Ordinal);

        /// <summary>Registers a view type for a region name (a type registered twice is kept once).</summary>
        public void Register(string regionName, Type viewType)
        {
            lock (this.viewTypes)
            {
                List<Type> types;
                if (!this.viewTypes.TryGetValue(regionName, out types))
                {
                    types = new List<Type>();
                    this.viewTypes.Add(regionName, types);
                }

                if (!types.Contains(viewType))
                {
                    types.Add(viewType);
                }
            }
        }

        /// <summary>A copy of the view types registered for a region name, in registration order.</summary>
        public Type[] GetViewTypes(string regionName)
        {
            lock (this.viewTypes)
            {
                List<Type> types;
                return this.viewTypes.TryGetValue(regionName, out types) ? types.ToArray() : new Type[0];
            }
        }
    }
}
