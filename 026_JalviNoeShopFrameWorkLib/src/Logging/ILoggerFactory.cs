namespace JalviNo.eShop.FrameWorkLib.Logging
{
    /// <summary>
    /// Makes the logger of a name (the name of a logger in the log4net configuration).
    /// </summary>
    public interface ILoggerFactory
    {
        ILogger Create(string name);
    }
}
