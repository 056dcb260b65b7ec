// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace Ellemex.Framework.Burn.BurnAPIModel
{
    /// <summary>
    /// Burn engine listing the optical drives. The stand-in finds none.
    /// </summary>
    public class BurnEngine : IDisposable
    {
        private readonly ListCollectionView devices;

        /// <summary>
        /// Creates the engine on a burn back end.
        /// </summary>
        public BurnEngine(IBurnModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            this.devices = new ListCollectionView(new List<OpticalDevice>());
            this.devices.MoveCurrentToPosition(-1);
        }

        /// <summary>
        /// The optical drives as OpticalDevice items, positioned before the first one. Always empty here.
        /// </summary>
        public ICollectionView Devices
        {
            get
            {
                return this.devices;
            }
        }

        /// <summary>
        /// Releases the engine. The back end stays with its owner.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
