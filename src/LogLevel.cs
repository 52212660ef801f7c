namespace LCARS_Terminal
{
    /// <summary>
    /// Levels of the Logger facade, each written to the log4net level of the same name.
    /// </summary>
    public enum LogLevel
    {
        Fatal,
        Error,
        Warn,
        Info,
        Debug
    }
}
