using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using BackItUp.Infrastructure;
using BackItUp.Infrastructure.EllemexAPIWrapper;
using BackItUp.NLogger;
using CommonServiceLocator;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Utilities.Common;

namespace BackItUp
{
    /// <summary>
    /// The program: checks the licence first, then builds the MEF container over the
    /// infrastructure and the modules, shows the main window and its MainRegion, initialises the
    /// modules and goes to the home screen.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Loaded by name; a missing assembly makes Assembly.Load throw and startup fails.
        /// </summary>
        private static readonly string[] moduleAssemblies = { "BackItUp.Modules.Home", "BackItUp.Modules.Backup", "BackItUp.Modules.Restore", "BackItUp.Modules.Sync" };

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Configured first, so a licence refusal is logged.
            ConfigureLog();

            if (!IsLicensed())
            {
                MessageBox.Show(ResourceProvider.LoadString("IDS_LICENSE_REFUSED"), "BackItUp", MessageBoxButton.OK, MessageBoxImage.Stop);
                // Ends with exit code 1; the return keeps the container and window from being
                // built.
                Shutdown(1);
                return;
            }

            // The infrastructure assembly, found through a type it contains.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(ViewController).Assembly));
            foreach (string moduleAssembly in moduleAssemblies)
            {
                catalog.Catalogs.Add(new AssemblyCatalog(Assembly.Load(moduleAssembly)));
            }
            var container = new CompositionContainer(catalog);
            var regionManager = new RegionManager();
            // Every import of IRegionManager gets this instance, the one MainRegion is added to
            // below.
            container.ComposeExportedValue<IRegionManager>(regionManager);
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            var serviceLocator = new MefServiceLocatorAdapter(container);
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            var mainWindow = new MainWindow();
            // Added before the modules initialise, because HomeModule registers its view in
            // MainRegion.
            regionManager.Regions.Add(new Region("MainRegion", mainWindow.MainRegion));
            MainWindow = mainWindow;
            mainWindow.Show();

            // Only modules marked WhenAvailable are initialised here.
            InitializeModules(container.GetExports<IModule, IModuleExport>().Where(m => m.Metadata.InitializationMode == InitializationMode.WhenAvailable).ToList());
            ViewController.Instance.GotoHomeView(null);
        }

        /// <summary>
        /// The licence library must grant the licence; no start may pass a refusal.
        /// </summary>
        private static bool IsLicensed()
        {
            try
            {
                // An exception from Init counts as a refusal.
                return EllemexLicenseManager.Instance.Init();
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("Licence refused", ex);
                return false;
            }
        }

        /// <summary>
        /// Initialises each module after the modules it depends on.
        /// </summary>
        private static void InitializeModules(List<Lazy<IModule, IModuleExport>> modules)
        {
            var initialized = new HashSet<string>();
            while (modules.Count > 0)
            {
                // First throws when no remaining module has all its dependencies initialised, as
                // with a dependency cycle or a dependency not in the list. With A depending on B,
                // B is initialised first.
                Lazy<IModule, IModuleExport> module = modules.First(m => m.Metadata.DependsOnModuleNames.All(initialized.Contains));
                module.Value.Initialize();
                // Recorded by module name, the key DependsOnModuleNames uses.
                initialized.Add(module.Metadata.ModuleName);
                modules.Remove(module);
            }
        }

        private static void ConfigureLog()
        {
            var layout = new PatternLayout("%date %-5level %logger - %message%newline%exception");
            // log4net needs ActivateOptions before the layout and appender are used.
            layout.ActivateOptions();
            // AppendToFile keeps the log of earlier starts.
            var appender = new FileAppender { File = Path.Combine(FolderDefine.UserDataFolder, "BackItUp.log"), AppendToFile = true, Layout = layout };
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
        }
    }
}
