/*
 * Defines a Prism event whose arguments carry the chosen job target kind and the device info of
 * the selected backup destination.
 */
using Microsoft.Practices.Prism.Events;
using BackItUp.Infrastructure.Models;
using BIUCore.Models;
using System;

namespace BackItUp.Infrastructure.Events
{
    public class BackupTargetSelectedEventArgs : EventArgs
    {
        public JobTarget JobTarget { get; set; }
        public BackupTargetDeviceInfo BackupTargetDeviceInfo { get; set; }
    }

    public class BackupTargetSelectedEvent : CompositePresentationEvent<BackupTargetSelectedEventArgs>
    {
    }
}
