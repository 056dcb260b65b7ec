// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
using System;
using Ellemex.Framework.Burn.BurnAPIModel;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>
    /// State shared by the burn dialogs.
    /// </summary>
    public class BurnContext
    {
        /// <summary>
        /// Creates the context on a burn back end.
        /// </summary>
        public BurnContext(IBurnModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
        }
    }
}
