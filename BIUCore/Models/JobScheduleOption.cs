using System;

namespace BIUCore.Models
{
    /// <summary>
    /// When a job runs. ScheduleType tells which of Daily, Weekly and Monthly applies.
    /// </summary>
    public class JobScheduleOption
    {
        public JobScheduleType ScheduleType { get; set; }

        public ScheduleDaily Daily { get; set; }

        public ScheduleWeekly Weekly { get; set; }

        public ScheduleMonthly Monthly { get; set; }
    }

    public class ScheduleDaily
    {
        public DateTime StartTime { get; set; }
    }

    public class ScheduleWeekly
    {
        public DateTime StartTime { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
    }

    /// <summary>
    /// A day of the month (NthDayOfMonth, -1 for the last day), or the Nth weekday of the month.
    /// </summary>
    public class ScheduleMonthly
    {
        public DateTime StartTime { get; set; }

        public MonthlyMode MonthlyMode { get; set; }

        public int NthDayOfMonth { get; set; }

        public WeekOfMonth NthWeekOfMonth { get; set; }

        public DayOfWeek DayOfWeek { get; set; }
    }
}
