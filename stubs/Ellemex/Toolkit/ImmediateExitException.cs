// Stand-in for the vendor framework toolkit (Ellemex.Framework.Toolkit): the error that asks the application to quit.
using System;

namespace Ellemex.Framework.Toolkit
{
    /// <summary>
    /// Signals that the application must exit at once.
    /// </summary>
    public class ImmediateExitException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public ImmediateExitException(string message)
            : base(message)
        {
        }
    }
}
