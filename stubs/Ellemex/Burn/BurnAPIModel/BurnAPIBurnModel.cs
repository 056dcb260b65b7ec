// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
namespace Ellemex.Framework.Burn.BurnAPIModel
{
    /// <summary>
    /// Burn back end. The stand-in talks to no drive and holds no resources.
    /// </summary>
    public class BurnAPIBurnModel : IBurnModel
    {
        /// <summary>
        /// Creates the back end.
        /// </summary>
        public BurnAPIBurnModel()
        {
        }

        /// <summary>
        /// Releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
