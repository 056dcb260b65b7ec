/*
 * Plain settings holder with no change notifications: each property only reads and writes its
 * field. Defaults are condition OK, creator Backup, no schedule, no compression, encryption off
 * and event name "Upgrade", while Target keeps its enum's default value.
 */
using BIUCore.Extension;
using BIUCore.Models;

namespace BackItUp.Infrastructure.Models
{
    public class UpgradeSettingInfo
    {
        /// <summary>
        /// Only two conditions exist: OK and SpaceNotSufficient.
        /// </summary>
        public enum Conditions { OK, SpaceNotSufficient };
        private Conditions condition = Conditions.OK;
        public Conditions Condition
        {
            set { condition = value; }
            get { return condition; }
        }

        public enum JobCreator { Menu, Backup, Sync };
        /// <summary>
        /// Defaults to Backup, not to Menu, the first enum value.
        /// </summary>
        private JobCreator creator = JobCreator.Backup;
        public JobCreator Creator
        {
            set { creator = value; }
            get { return creator; }
        }

        private JobScheduleType scheduleType = JobScheduleType.NONE;
        public JobScheduleType ScheduleType
        {
            set { scheduleType = value; }
            get { return scheduleType; }
        }

        private JobTarget target;
        public JobTarget Target
        {
            set { target = value; }
            get { return target; }
        }

        private CompressLevel compressionType = CompressLevel.NONE;
        public CompressLevel CompressionType
        {
            set { compressionType = value; }
            get { return compressionType; }
        }

        private bool isEncryption;
        public bool IsEncryption
        {
            set { isEncryption = value; }
            get { return isEncryption; }
        }

        /// <summary>
        /// The only string property; it starts as "Upgrade", not empty.
        /// </summary>
        private string eventName = "Upgrade";
        public string EventName
        {
            set { eventName = value; }
            get { return eventName; }
        }
    }
}
