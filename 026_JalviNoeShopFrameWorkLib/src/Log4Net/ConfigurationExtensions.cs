/*
 * Hooks log4net into the start-up Configuration. The XML file is loaded and watched when it
 * exists. The container then hands out one Log4NetLoggerFactory, whose loggers pass errors on to
 * log4net.
 */
using System;
using System.IO;
using Autofac;
using JalviNo.eShop.FrameWorkLib.Configurations;
using JalviNo.eShop.FrameWorkLib.Logging;
using log4net;
using log4net.Config;

namespace JalviNo.eShop.FrameWorkLib.Log4Net
{
    /// <summary>
    /// The log4net step of the start-up chain: reads the configuration file and makes the
    /// loggers the container hands out log4net loggers.
    /// </summary>
    public static class ConfigurationExtensions
    {
        public static Configuration UseLog4Net(this Configuration configuration, string configFilePath)
        {
            // A missing file is skipped without error, and nothing configures log4net here; the
            // factory is still registered either way.
            if (File.Exists(configFilePath))
            {
                // ConfigureAndWatch also reloads the settings whenever the file changes.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));
            }
            configuration.Builder.RegisterInstance(new Log4NetLoggerFactory()).As<ILoggerFactory>().SingleInstance();
            return configuration;
        }
    }

    public class Log4NetLoggerFactory : ILoggerFactory
    {
        public ILogger Create(string name)
        {
            // log4net hands back the same logger for the same name, so wrappers made with one name
            // share it.
            return new Log4NetLogger(LogManager.GetLogger(name));
        }
    }

    public class Log4NetLogger : ILogger
    {
        private readonly ILog _log;

        public Log4NetLogger(ILog log)
        {
            _log = log;
        }

        public void Error(object message, Exception exception)
        {
            _log.Error(message, exception);
        }
    }
}
