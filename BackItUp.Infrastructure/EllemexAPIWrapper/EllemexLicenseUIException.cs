using System;

namespace BackItUp.Infrastructure.EllemexAPIWrapper
{
    /// <summary>
    /// A licence state that the screens cannot show.
    /// </summary>
    public class EllemexLicenseUIException : Exception
    {
        public EllemexLicenseUIException(string message, EllemexLicenseUIExceptionType type) : base(message)
        {
            Type = type;
        }

        public EllemexLicenseUIExceptionType Type { get; private set; }
    }
}
