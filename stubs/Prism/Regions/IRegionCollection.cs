// Stand-in for Prism 4 (not served by NuGet here): IRegionCollection, the regions of a manager by name.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>The regions of a region manager, by name.</summary>
    public interface IRegionCollection
    {
        /// <summary>The region of that name; throws KeyNotFoundException for an unknown name.</summary>
        IRegion this[string regionName] { get; }

        /// <summary>Whether a region of that name was added.</summary>
        bool ContainsRegionWithName(string regionName);

        /// <summary>Adds a region under its name.</summary>
        void Add(IRegion region);
    }
}
