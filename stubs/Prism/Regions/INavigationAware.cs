// Stand-in for Prism 4 (not served by NuGet here): INavigationAware, for views and view models told of navigation.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Implemented by views or their DataContext to take part in navigation.</summary>
    public interface INavigationAware
    {
        /// <summary>Whether this instance can handle the navigation.</summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        /// <summary>Called after this instance became the active view.</summary>
        void OnNavigatedTo(NavigationContext navigationContext);

        /// <summary>Called before another view replaces this one.</summary>
        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
