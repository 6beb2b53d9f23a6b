/*
 * Wraps log4net behind one enum and a few static LogMessage overloads. The static constructor gets
 * a logger named after this class and configures log4net from config.xml under the startup
 * folder's config directory before any message is written. The overloads without a Type write
 * through that class logger. The Type overloads fetch the logger for the caller's type on each
 * call and keep it in a shared field. Both paths map the five base levels to the matching log4net
 * methods.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Config; 



namespace Valnoria.Utils.MessageLogger
{
    /// <summary>
    /// Summary description for Logger.
    /// </summary>
    public class Logger
    {
        public Logger()
        {
        }

        static Logger()
        {
            log = LogManager.GetLogger(typeof(Valnoria.Utils.MessageLogger.Logger));
            string strPath = Application.StartupPath + "\\config\\config.xml";
            // Configuration runs once per process, when the type first loads, so edits to
            // config.xml take effect only on the next start.
            XmlConfigurator.Configure(new System.IO.FileInfo(strPath));
         

        }

        /// <summary>
        /// Defines Kinds of Logging Levels
        /// </summary>
        public enum Level
        {
            /// <summary>
            /// Debug through Fatal take the values 0 to 4. Every alias below reuses one of these
            /// values, so the five switch cases cover every name. Example: Level.WARNING equals
            /// Warn (2), so it goes to log.Warn.
            /// </summary>
            Debug, Info, Warn, Error, Fatal,

            // The other names the parts use for the same levels.
            DEBUG = Debug, TRACE = Debug, DETAIL = Debug, Minimal = Debug, LOW = Debug,
            INFO = Info, INFORM = Info, INFORMATIONAL = Info, NORMAL = Info, ALWAYS = Info,
            WARN = Warn, WARNING = Warn, MINOR = Warn, NOTIMP = Warn,
            ERROR = Error, ERR = Error, ERRORS = Error, EXCEPTION = Error, Exception = Error,
            CATCH = Error, RUNTIME = Error, PROD = Error, PROD_ERROR = Error, SYSTEM = Error,
            Kernel = Error, ALERTRAISE = Error, Major = Error, High = Error, HIGH = Error,
            FATAL = Fatal, FATALERROR = Fatal, Critical = Fatal, CRITICAL = Fatal,
            CRITICALCATASTROPHIC = Fatal
        };


        /// <summary>
        /// The class-wide logger used by the overloads that take no Type.
        /// </summary>
        private static readonly log4net.ILog log;
        // Generic logger


        private static log4net.ILog log2;
        /// <summary>
        /// Only the five base values are routed. An integer cast to Level outside 0 to 4 reaches
        /// default and is dropped without logging.
        /// </summary>
        public static void LogMessage(string message, Logger.Level levelOfMsg)
        {
            switch (levelOfMsg)
            {
                case Logger.Level.Debug:
                    log.Debug(message);
                    break;
                case Logger.Level.Info:
                    log.Info(message);
                    break;
                case Logger.Level.Warn:
                    log.Warn(message);
                    break;
                case Logger.Level.Error:
                    log.Error(message);
                    break;
                case Logger.Level.Fatal:
                    log.Fatal(message);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Logs at Info level through the logger named after this class.
        /// </summary>
        public static void LogMessage(string message)
        {
            LogMessage(message, Logger.Level.Info);
        }

        /// <summary>
        /// Logs an error through the logger named after the caller's type (the callers pass
        /// the message of an exception they caught).
        /// </summary>
        public static void LogMessage(Type type, string message)
        {
            // Without an explicit level, messages for a named logger are written at Error.
            LogMessage(type, message, Logger.Level.Error);
        }

        // Named Logger

        public static void LogMessage(Type type , string message, Logger.Level levelOfMsg)
        {
            // The logger is looked up on every call and kept in a shared static field, which each
            // call overwrites. GetLogger(type) names the logger after the type's full name, so
            // log4net configuration can filter by namespace.
            log2 = log4net.LogManager.GetLogger(type);

            switch (levelOfMsg)
            {
                case Logger.Level.Debug:
                    log2.Debug(message);
                    break;
                case Logger.Level.Info:
                    log2.Info(message);
                    break;
                case Logger.Level.Warn:
                    log2.Warn(message);
                    break;
                case Logger.Level.Error:
                    log2.Error(message);
                    break;
                case Logger.Level.Fatal:
                    log2.Fatal(message);
                    break;
                default:
                    break;
            }
        }
    }
}
