/*
 * A single shared instance keeps the attached handlers as one multicast delegate under one lock.
 * Adding the first handler starts a one-minute timer, and removing the last one disposes it, so a
 * date change is noticed only while someone listens.
 */
using System;
using System.Threading;

namespace BIUCore.Event
{
    public class DateEventArgs : EventArgs
    {
        public DateEventArgs(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; private set; }
    }

    /// <summary>
    /// Raises DateEventArgs, on a timer thread, when the date changes. The date is checked once
    /// a minute while handlers are attached.
    /// </summary>
    public class DateEvent
    {
        private static readonly DateEvent sharedInstance = new DateEvent();

        private readonly object syncRoot = new object();
        private EventHandler handlers;
        private Timer timer;
        private DateTime lastDate;

        public static DateEvent SharedInstance
        {
            get { return sharedInstance; }
        }

        private DateEvent()
        {
        }

        public void addEventHandler(EventHandler handler)
        {
            lock (syncRoot)
            {
                handlers += handler;
                if (timer == null)
                {
                    // The baseline is taken when the timer starts, so days that passed while no
                    // handler was attached raise nothing.
                    lastDate = DateTime.Today;
                    timer = new Timer(CheckDate, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
                }
            }
        }

        public void removeEventHandler(EventHandler handler)
        {
            lock (syncRoot)
            {
                handlers -= handler;
                // Delegate subtraction yields null once the last handler is gone; only then is the
                // timer released, and a later add creates a new one.
                if (handlers == null && timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void CheckDate(object state)
        {
            // The handlers are copied under the lock and invoked outside it, so a handler may add
            // or remove handlers without blocking on syncRoot.
            EventHandler toCall = null;
            DateTime today = DateTime.Today;
            lock (syncRoot)
            {
                // Example: a tick at 00:00:30 after a day ending at 23:59:30 sees a new Today and
                // raises once; later ticks that day compare equal.
                if (today != lastDate)
                {
                    lastDate = today;
                    toCall = handlers;
                }
            }
            if (toCall != null)
            {
                toCall(this, new DateEventArgs(today));
            }
        }
    }
}
