// Stand-in for Prism 4 (not served by NuGet here): NavigationResult, the outcome of a navigation.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>The outcome of a navigation, handed to the navigation callback.</summary>
    public class NavigationResult
    {
        private readonly NavigationContext context;
        private readonly bool? result;

        /// <summary>Creates a result.</summary>
        public NavigationResult(NavigationContext context, bool? result)
        {
            this.context = context;
            this.result = result;
        }

        /// <summary>The navigation's context.</summary>
        public NavigationContext Context
        {
            get { return this.context; }
        }

        /// <summary>True when the navigation succeeded, false when it failed.</summary>
        public bool? Result
        {
            get { return this.result; }
        }
    }
}
