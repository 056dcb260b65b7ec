// Stand-in for Prism 4 (not served by NuGet here): ModuleExportAttribute, the MEF export of a module with its metadata.
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Modularity;

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    /// <summary>Exports a class as <see cref="IModule"/> with the metadata of <see cref="IModuleExport"/>.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        private readonly Type moduleType;
        private string[] dependsOnModuleNames = new string[0];

        /// <summary>Exports the module type.</summary>
        public ModuleExportAttribute(Type moduleType)
            : base(typeof(IModule))
        {
            if (moduleType == null)
            {
                throw new ArgumentNullException("moduleType");
            }

            this.moduleType = moduleType;
        }

        /// <summary>The module's type.</summary>
        public Type ModuleType
        {
            get { return this.moduleType; }
        }

        /// <summary>The module's name: its type name.</summary>
        public string ModuleName
        {
            get { return this.moduleType.Name; }
        }

        /// <summary>When the module is initialized.</summary>
        public InitializationMode InitializationMode { get; set; }

        /// <summary>Names of the modules this one needs first; never null.</summary>
        public string[] DependsOnModuleNames
        {
            get { return this.dependsOnModuleNames; }
            set { this.dependsOnModuleNames = value ?? new string[0]; }
        }
    }
}
