/*
 * Extends the base device description with a writeability flag.
 */
namespace BackItUp.Infrastructure.Models
{
    using IO = System.IO;

    using static BIUCore.DataManager;

    public class BackupTargetSCSIDeviceInfo : BackupTargetDeviceInfo
    {
        public bool IsWriteable { get; set; }
    }
}
