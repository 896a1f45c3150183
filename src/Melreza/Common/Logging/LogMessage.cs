namespace Melreza.Common.Logging
{
    /// <summary>
    /// A message added to a logger context.
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// The text of the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The level of the message.
        /// </summary>
        public LogLevel Level { get; set; }
    }
}
