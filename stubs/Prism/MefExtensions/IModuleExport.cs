// Stand-in for Prism 4 (not served by NuGet here): IModuleExport, the metadata view of ModuleExportAttribute.
using System;
using Microsoft.Practices.Prism.Modularity;

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    /// <summary>Metadata view for <c>container.GetExports&lt;IModule, IModuleExport&gt;()</c>.</summary>
    public interface IModuleExport
    {
        /// <summary>The module's name.</summary>
        string ModuleName { get; }

        /// <summary>The module's type.</summary>
        Type ModuleType { get; }

        /// <summary>When the module is initialized.</summary>
        InitializationMode InitializationMode { get; }

        /// <summary>Names of the modules this one needs first.</summary>
        string[] DependsOnModuleNames { get; }
    }
}
