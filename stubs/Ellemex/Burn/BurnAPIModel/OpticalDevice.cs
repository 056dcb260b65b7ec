// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
namespace Ellemex.Framework.Burn.BurnAPIModel
{
    /// <summary>
    /// An optical drive.
    /// </summary>
    public class OpticalDevice
    {
        internal OpticalDevice(string uniqueMountId, OpticalMedia currentDiscInDrive)
        {
            this.UniqueMountID = uniqueMountId;
            this.CurrentDiscInDrive = currentDiscInDrive;
        }

        /// <summary>
        /// The mount id of the drive, such as its drive letter.
        /// </summary>
        public string UniqueMountID { get; private set; }

        /// <summary>
        /// The disc in the drive, or null when the drive is empty.
        /// </summary>
        public OpticalMedia CurrentDiscInDrive { get; private set; }
    }
}
