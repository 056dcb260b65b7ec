// Stand-in for Prism 4 (not served by NuGet here): NavigationContext, what a navigation is about.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>The service and target of one navigation.</summary>
    public class NavigationContext
    {
        private readonly IRegionNavigationService navigationService;
        private readonly Uri uri;

        /// <summary>Creates a context.</summary>
        public NavigationContext(IRegionNavigationService navigationService, Uri uri)
        {
            this.navigationService = navigationService;
            this.uri = uri;
        }

        /// <summary>The navigation service of the region being navigated.</summary>
        public IRegionNavigationService NavigationService
        {
            get { return this.navigationService; }
        }

        /// <summary>The navigation target.</summary>
        public Uri Uri
        {
            get { return this.uri; }
        }
    }
}
