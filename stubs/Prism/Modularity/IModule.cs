// Stand-in for Prism 4 (not served by NuGet here): IModule, a module the start program initializes.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module of the application.</summary>
    public interface IModule
    {
        /// <summary>Registers the module's views and services.</summary>
        void Initialize();
    }
}
