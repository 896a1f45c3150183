namespace Melreza.Common.Logging
{
    /// <summary>
    /// Importance of a log message.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
