using System;

namespace Melreza.Common.Logging
{
    /// <summary>
    /// Data of the LoggerContext.MessageAdded event.
    /// </summary>
    public class LogMessageAddedEventArgs : EventArgs
    {
        public LogMessageAddedEventArgs(LogMessage message)
        {
            Message = message;
        }

        /// <summary>
        /// The message that was added.
        /// </summary>
        public LogMessage Message { get; private set; }
    }
}
