/*
 * Describes one backup target drive or partition for display: label, images, sizes in bytes,
 * sector range, disk number and layout flags, all filled in by callers. Only IsEnabled raises
 * PropertyChanged, and only when its value actually changes. Every other property is plain
 * storage, so bindings do not see later changes to them.
 */
using System;
using System.IO;
using System.ComponentModel;
using BackItUp.OnlineService;
using static BIUCore.DataManager;
using Utilities.Common;
using Utilities.Extensions;
using BIUCore.Cloud;
using BIUCore.Models;

namespace BackItUp.Infrastructure.Models
{
    public class BackupTargetDeviceInfo : INotifyPropertyChanged
    {
        public string UsedSpaceString { get; set; }

        public string TotalSpaceString { get; set; }

        public string Text { get; set; }

        public string FreeSpace { get; set; }

        public string ImagePath { get; set; }

        public string HoverImagePath { get; set; }

        public string DriveFormat { get; set; }

        public string VolumeLabel { get; set; }

        public string RootDirectory { get; set; }

        public string DiskNumber { get; set; }

        public long TotalSize { get; set; }

        public long UsedSpace { get; set; }

        public long TotalFreeSpace { get; set; }

        public long StartSector { get; set; }

        public long EndSector { get; set; }

        public DriveType Type { get; set; }

        public string OSImage { get; set; }

        /// <summary>
        /// Defaults to 512 until a caller sets the real sector size.
        /// </summary>
        private long _bytesPerSector = 512;

        public long BytesPerSector
        {
            get { return _bytesPerSector; }
            set { _bytesPerSector = value; }
        }

        public bool IsSupportFitToTarget { get; set; }

        public bool IsStoragePool { get; set; }

        public bool IsDynamic { get; set; }

        public bool IsGPT { get; set; }

        public bool IsChecked { get; set; }

        public double UsedRate
        {
            get
            {
                // Zero used space gives 0. Otherwise the ratio has a floor of 0.01: UsedSpace 1
                // and TotalSize 1000 give 0.001, which becomes 0.01. With TotalSize 0 and nonzero
                // UsedSpace, the double division yields infinity, and that is returned.
                if (UsedSpace == 0) return 0;
                var usedRate = Convert.ToDouble(UsedSpace) / Convert.ToDouble(TotalSize);
                return usedRate < 0.01 ? 0.01 : usedRate;
            }
        }

        public string DescriptionForRestore { get; set; }

        public bool IsSystemPartition
        {
            get
            {
                // Compares only the first characters, ignoring case, so "d:\" matches a system
                // directory on D. A null RootDirectory throws NullReferenceException, and an empty
                // one throws ArgumentOutOfRangeException.
                var rootDriveLetter = RootDirectory.Substring(0, 1);
                var systemDriveLetter = Environment.SystemDirectory.Substring(0, 1);
                return string.Equals(rootDriveLetter, systemDriveLetter, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    // The event is raised only if someone has subscribed.
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled"));
                    }
                }
            }
        }

        /// <summary>
        /// Lists that show the object display its Text; this returns null if Text was never set.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
