using System;
using System.Diagnostics;
using System.Windows;
using BackItUp.NLogger;
using Ellemex.Framework.Burn.BurnAPIModel;
using Ellemex.Framework.Burn.UI;
using Ellemex.Framework.Burn.ViewModel;

namespace BackItUp.Infrastructure.Burn
{
    /// <summary>
    /// This class owns the burn model and builds both the engine and the context on that one model
    /// instance.
    /// </summary>
    public class BurnAPIWrapper : IDisposable
    {
        private IBurnModel burnModel;
        private BurnEngine burnEngine;
        private BurnContext burnContext;
        bool isDisposed;

        ///ctor
        public BurnAPIWrapper()
        {
            // The engine and context share this model, so both dialogs work on the same device
            // state.
            burnModel = new Ellemex.Framework.Burn.BurnAPIModel.BurnAPIBurnModel();
            burnEngine = new BurnEngine(burnModel);
            burnContext = new BurnContext(burnModel);
        }

        ///Destructor
        ~BurnAPIWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Show the erase disc dialog
        /// </summary>
        public void ShowEraseDiscDialog()
        {

            // Failures while building or showing the erase dialog are logged and swallowed.
            try
            {
                Window eraseDiscDialogWindow = new EraseDiscDialogWindow(burnEngine, burnContext);
                // Setting the owner keeps the modal dialog above the main window. ShowDialog
                // blocks until the dialog closes.
                eraseDiscDialogWindow.Owner = System.Windows.Application.Current.MainWindow;
                eraseDiscDialogWindow.ShowDialog();
            }
            catch (System.Exception ex)
            {
                LogHelper.UILogger.Error("ShowEraseDiscDialog Failed", ex);
            }

        }

        /// <summary>
        /// show the disc information dialog
        /// </summary>
        public void ShowDiscInfoDialog()
        {
            // Unlike the erase dialog, exceptions here propagate to the caller.
            Window discInfoDialogWindow = new DiscInfoDialogWindow(burnEngine, burnContext);
            discInfoDialogWindow.Owner = System.Windows.Application.Current.MainWindow;
            discInfoDialogWindow.ShowDialog();
        }

        /// <summary>
        /// Gets the total capacity of the disc in the drive with the given mount id.
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        public long GetDiscCapacity(string letter)
        {
            // The result is 0 if no device matches, the matching drive has no disc, or an error
            // occurs. The loop does not stop at a match, so the last matching device wins.
            long retv = 0;
            try
            {
                Trace.WriteLine("GetDiscCapacity   letter:" + letter);
                // The scan moves forward from the view's current position. It only covers every
                // device if the position starts before the first item.
                while (burnEngine.Devices.MoveCurrentToNext())
                {
                    OpticalDevice od = burnEngine.Devices.CurrentItem as OpticalDevice;
                    // Mount ids are compared ignoring case, using the current culture.
                    if (string.Equals(od.UniqueMountID, letter, StringComparison.CurrentCultureIgnoreCase))
                    {
                        OpticalMedia om = od.CurrentDiscInDrive;
                        if (om != null)
                        {
                            Trace.WriteLine("totalCapacity:" + om.Capacity.totalCapacity.Bytes);
                            retv = om.Capacity.totalCapacity.Bytes;
                        }
                    }
                }

                // The cursor is put back before the first item so the next call scans all devices
                // again.
                burnEngine.Devices.MoveCurrentToPosition(-1);

                return retv;
            }
            catch (Exception ex)
            {
                LogHelper.UILogger.Error("GetDiscCapacity Failed", ex);
            }
            return retv;
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            // Call the overridden Dispose() method passing in true
            // so that the resources are disposed AND the object is
            // removed from the Finalize queue
            Dispose(true);

            // Tell the GC that the Dispose() method has already been
            // called and it doesn't need to bother calling the Finalize()
            // (ie the destructor)
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="bdisposing"></param>
        protected virtual void Dispose(bool bdisposing)
        {
            //Ensure that Dispose is only called once
            // From the finalizer the engine and model may already be finalized, so they are
            // released only on the Dispose() path.
            if (!isDisposed && bdisposing)
            {
                // The engine is released before the model it was built on.
                if (burnEngine != null)
                {
                    //Release the BurnEngine singleton instance
                    burnEngine.Dispose();
                    burnEngine = null;
                }

                if (burnModel != null)
                {
                    //Release the BurnModel instance
                    burnModel.Dispose();
                    burnModel = null;
                }
            }
            //Note that this is not threadsafe.
            isDisposed = true;
        }
    }
}
