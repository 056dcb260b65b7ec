// Stand-in for Prism 4 (not served by NuGet here): IRegionManager, the owner of the named regions.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Holds the regions of the shell by name.</summary>
    public interface IRegionManager
    {
        /// <summary>The regions, by name.</summary>
        IRegionCollection Regions { get; }
    }
}
