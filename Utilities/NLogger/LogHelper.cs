using log4net;

namespace BackItUp.NLogger
{
    /// <summary>
    /// The program's loggers. The start configures log4net; until then the logger writes nothing.
    /// </summary>
    public static class LogHelper
    {
        private static readonly ILog uiLogger = LogManager.GetLogger("UILogger");

        public static ILog UILogger
        {
            get { return uiLogger; }
        }
    }
}
