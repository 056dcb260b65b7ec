// Stand-in for Prism 4 (not served by NuGet here): InitializationMode, when a module is initialized.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>When a module is initialized.</summary>
    public enum InitializationMode
    {
        /// <summary>As soon as it is available.</summary>
        WhenAvailable,

        /// <summary>Only when asked for.</summary>
        OnDemand
    }
}
