using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace BackItUp.Modules.Home
{
    /// <summary>
    /// Registers the home screen in MainRegion.
    /// </summary>
    [ModuleExport(typeof(HomeModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class HomeModule : IModule
    {
        /// <summary>
        /// MEF sets this field before Initialize is called.
        /// </summary>
        [Import]
        public IRegionManager regionManager;

        public void Initialize()
        {
            // App adds MainRegion before it initialises the modules, so the region exists at this
            // point.
            regionManager.RegisterViewWithRegion("MainRegion", typeof(HomeView));
        }
    }
}
