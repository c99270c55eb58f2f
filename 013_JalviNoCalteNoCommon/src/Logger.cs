/*
 * Sends application logging to three log4net loggers fetched by name (errorAppender,
 * debugAppender, infoAppender), so where each group's output goes is decided by the log4net
 * configuration. Error and Fatal go to the error logger, Debug to the debug logger, and Info and
 * Warn share the info logger. Each method passes its message, exception or format arguments on
 * unchanged.
 */
using log4net;
using System;

namespace JalviNo.CalteNo.Common
{
    public static class Logger
    {
        /// <summary>
        /// The three loggers are fetched once, when the class is first used, and every call
        /// afterwards reuses them.
        /// </summary>
        private static readonly ILog _errorAppender = LogManager.GetLogger("errorAppender");
        private static readonly ILog _debugAppender = LogManager.GetLogger("debugAppender");
        private static readonly ILog _infoAppender = LogManager.GetLogger("infoAppender");

        public static void Debug(object message)
        {
            _debugAppender.Debug(message);
        }

        public static void Debug(object message, Exception ex)
        {
            _debugAppender.Debug(message, ex);
        }

        public static void DebugFormat(string format, params object[] args)
        {
            // log4net builds the string only if Debug is enabled for that logger, so the arguments
            // are not formatted when debug output is off.
            _debugAppender.DebugFormat(format, args);
        }


        public static void Error(object message)
        {
            _errorAppender.Error(message);
        }

        public static void Error(object message, Exception ex)
        {
            _errorAppender.Error(message, ex);
        }

        public static void ErrorFormat(string format, params object[] args)
        {
            _errorAppender.ErrorFormat(format, args);
        }


        /// <summary>
        /// Fatal uses the same logger as Error; only the log level tells the two apart.
        /// </summary>
        public static void Fatal(object message)
        {
            _errorAppender.Fatal(message);
        }

        public static void Fatal(object message, Exception ex)
        {
            _errorAppender.Fatal(message, ex);
        }

        public static void FatalFormat(string format, params object[] args)
        {
            _errorAppender.FatalFormat(format, args);
        }


        public static void Info(object message)
        {
            _infoAppender.Info(message);
        }

        public static void Info(object message, Exception ex)
        {
            _infoAppender.Info(message, ex);
        }

        public static void InfoFormat(string format, params object[] args)
        {
            _infoAppender.InfoFormat(format, args);
        }


        public static void Warn(object message)
        {
            // Warnings go to the info logger at Warn level, so they appear wherever the info
            // output is configured.
            _infoAppender.Warn(message);
        }

        public static void Warn(object message, Exception ex)
        {
            _infoAppender.Warn(message, ex);
        }

        public static void WarnFormat(string format, params object[] args)
        {
            _infoAppender.WarnFormat(format, args);
        }
    }


}
