using Microsoft.Practices.Prism.Modularity;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace BackItUp.Modules.Sync
{
    /// <summary>
    /// Loads after HomeModule, which this module depends on.
    /// </summary>
    [ModuleExport(typeof(SyncModule), InitializationMode = InitializationMode.WhenAvailable, DependsOnModuleNames = new[] { "HomeModule" })]
    public class SyncModule : IModule
    {
        [Import]
        public IRegionManager regionManager;
        public void Initialize()
        {
            // Registers SyncView in MainRegion; the wizard's views are added to that region later,
            // through navigation.
            regionManager.RegisterViewWithRegion("MainRegion", typeof(SyncView));
        }
    }
}
