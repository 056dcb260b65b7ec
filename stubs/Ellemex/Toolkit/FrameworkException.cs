// Stand-in for the vendor framework toolkit (Ellemex.Framework.Toolkit): the general error type it throws.
using System;

namespace Ellemex.Framework.Toolkit
{
    /// <summary>
    /// General failure reported by the vendor framework.
    /// </summary>
    public class FrameworkException : Exception
    {
        /// <summary>
        /// Creates the exception with a message.
        /// </summary>
        public FrameworkException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with a message and the exception that caused it.
        /// </summary>
        public FrameworkException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
