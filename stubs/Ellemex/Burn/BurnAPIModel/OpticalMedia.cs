// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
namespace Ellemex.Framework.Burn.BurnAPIModel
{
    /// <summary>
    /// A disc in an optical drive.
    /// </summary>
    public class OpticalMedia
    {
        internal OpticalMedia(MediaCapacity capacity)
        {
            this.Capacity = capacity;
        }

        /// <summary>
        /// The capacity of the disc.
        /// </summary>
        public MediaCapacity Capacity { get; private set; }
    }

    /// <summary>
    /// Capacity figures of a disc.
    /// </summary>
    public class MediaCapacity
    {
        internal MediaCapacity(DataSize totalCapacity)
        {
            this.totalCapacity = totalCapacity;
        }

        /// <summary>
        /// The total capacity of the disc.
        /// </summary>
        public DataSize totalCapacity { get; private set; }
    }

    /// <summary>
    /// An amount of data.
    /// </summary>
    public struct DataSize
    {
        internal DataSize(long bytes)
        {
            this.Bytes = bytes;
        }

        /// <summary>
        /// The amount in bytes.
        /// </summary>
        public long Bytes { get; }
    }
}
