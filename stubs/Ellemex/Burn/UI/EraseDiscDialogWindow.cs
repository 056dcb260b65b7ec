// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
using System.Windows;
using Ellemex.Framework.Burn.BurnAPIModel;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Dialog for erasing a rewritable disc. The stand-in only reports the drives found.
    /// </summary>
    public class EraseDiscDialogWindow : Window
    {
        /// <summary>
        /// Builds the dialog for an engine and context.
        /// </summary>
        public EraseDiscDialogWindow(BurnEngine engine, BurnContext context)
        {
            BurnDialogContent.CheckArguments(engine, context);
            BurnDialogContent.Build(this, "Erase Disc", engine);
        }
    }
}
