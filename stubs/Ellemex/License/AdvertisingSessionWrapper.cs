// Stand-in for the vendor licence library (Ellemex.License): shows no advertising and activates nothing.
using System;

namespace Ellemex.License
{
    /// <summary>
    /// Session for showing licence advertising messages.
    /// </summary>
    public class AdvertisingSessionWrapper : IDisposable
    {
        /// <summary>
        /// Opens a session in the given mode.
        /// </summary>
        public AdvertisingSessionWrapper(EllemexAdverSessionMode mode)
        {
        }

        /// <summary>
        /// Shows nothing and activates nothing: always DisplayMessagesResult_None.
        /// </summary>
        public DisplayMessagesResult DisplayMessages(string message)
        {
            return DisplayMessagesResult.DisplayMessagesResult_None;
        }

        /// <summary>
        /// Closes the session; it holds no resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
