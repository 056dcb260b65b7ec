// Stand-in for Prism 4 (not served by NuGet here): MefServiceLocatorAdapter, a service locator over a MEF container.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.MefExtensions
{
    /// <summary>Resolves services from a MEF <see cref="CompositionContainer"/>.</summary>
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer container;

        /// <summary>Creates an adapter over the container.</summary>
        public MefServiceLocatorAdapter(CompositionContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            this.container = container;
        }

        /// <summary>The value of the single export of the contract (key, or the type's contract name).</summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            string contractName = key ?? AttributedModelServices.GetContractName(serviceType);
            List<Lazy<object, object>> exports = this.container.GetExports(serviceType, null, contractName).ToList();
            if (exports.Count == 0)
            {
                throw new ActivationException("No export of contract '" + contractName + "' was found.");
            }

            if (exports.Count > 1)
            {
                throw new ActivationException("More than one export of contract '" + contractName + "' was found.");
            }

            return exports[0].Value;
        }

        /// <summary>The values of all exports of the type's contract.</summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            string contractName = AttributedModelServices.GetContractName(serviceType);
            return this.container.GetExports(serviceType, null, contractName).Select(export => export.Value).ToList();
        }
    }
}
