// Stand-in for the vendor licence library (Ellemex.License): always refuses, no licence is found.
using Ellemex.Framework.Toolkit;

namespace Ellemex.License
{
    /// <summary>
    /// Entry point of the licence library.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Looks for the licence of an application. The stand-in never finds one and always throws.
        /// </summary>
        /// <exception cref="FrameworkException">Always: no licence is found.</exception>
        public static IApplicationLicense CheckAndInitLicense(EllemexApplicationId applicationId)
        {
            throw new FrameworkException("No licence found for application " + applicationId + ".");
        }
    }
}
