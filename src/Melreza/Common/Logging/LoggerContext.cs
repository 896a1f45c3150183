using System;
using System.Web;

namespace Melreza.Common.Logging
{
    /// <summary>
    /// Collects the messages logged during one HTTP request and tells its listeners of each.
    /// </summary>
    public class LoggerContext
    {
        private const string K_ITEM_KEY = "Melreza.Common.Logging.LoggerContext";

        /// <summary>
        /// The logger context of the current HTTP request, made on first use.
        /// </summary>
        public static LoggerContext Current
        {
            get
            {
                LoggerContext current = HttpContext.Current.Items[K_ITEM_KEY] as LoggerContext;
                if (current == null)
                {
                    current = new LoggerContext();
                    HttpContext.Current.Items[K_ITEM_KEY] = current;
                }
                return current;
            }
        }

        /// <summary>
        /// Raised for every message added to this context.
        /// </summary>
        public event EventHandler<LogMessageAddedEventArgs> MessageAdded;

        /// <summary>
        /// Adds a message and raises MessageAdded.
        /// </summary>
        /// <param name="level">The level of the message.</param>
        /// <param name="message">The text of the message.</param>
        public void Log(LogLevel level, string message)
        {
            EventHandler<LogMessageAddedEventArgs> handler = MessageAdded;
            if (handler != null)
            {
                handler(this, new LogMessageAddedEventArgs(new LogMessage { Level = level, Message = message }));
            }
        }
    }
}
