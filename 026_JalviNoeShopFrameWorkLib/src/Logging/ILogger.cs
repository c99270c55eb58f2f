using System;

namespace JalviNo.eShop.FrameWorkLib.Logging
{
    /// <summary>
    /// A named logger.
    /// </summary>
    public interface ILogger
    {
        void Error(object message, Exception exception);
    }
}
