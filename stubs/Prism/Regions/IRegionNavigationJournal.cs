// Stand-in for Prism 4 (not served by NuGet here): IRegionNavigationJournal, a region's navigation history.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>The back and forward history of a region's navigation.</summary>
    public interface IRegionNavigationJournal
    {
        /// <summary>Whether there is an entry to go back to.</summary>
        bool CanGoBack { get; }

        /// <summary>Whether there is an entry to go forward to.</summary>
        bool CanGoForward { get; }

        /// <summary>Navigates the region to the previous entry.</summary>
        void GoBack();
    }
}
