using System;
using Microsoft.Practices.Prism.Regions;

namespace BackItUp.Infrastructure.Navigation
{
    /// <summary>
    /// Navigation with NavigationParameters: they are put into the region's Context before it
    /// navigates, and the target screen reads them back from there.
    /// </summary>
    public static class NavigationExtensions
    {
        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri target, NavigationParameters parameters)
        {
            // Calls the IRegion overload below, which puts the parameters into the region's
            // Context.
            regionManager.Regions[regionName].RequestNavigate(target, parameters);
        }

        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters parameters)
        {
            IRegion region = regionManager.Regions[regionName];
            // Set before navigating, because the target screen reads it while navigating in.
            region.Context = parameters;
            region.RequestNavigate(target, navigationCallback);
        }

        public static void RequestNavigate(this IRegion region, Uri target, NavigationParameters parameters)
        {
            region.Context = parameters;
            // The navigation result is ignored.
            region.RequestNavigate(target, result => { });
        }

        public static NavigationParameters GetNavigationParameters(this NavigationContext navigationContext)
        {
            // Null when the region's Context holds something other than NavigationParameters. Each
            // navigation overwrites the Context.
            return navigationContext.NavigationService.Region.Context as NavigationParameters;
        }
    }
}
