// Stands in for the project's own logging assembly JalvaTec.License.Log (log4net's API under the
// project's name); every call is handed on to log4net.
using System;

namespace JalvaTec.License.Log
{
    /// <summary>
    /// The logging calls the project's code makes. Each member has a log4net.ILog member of the
    /// same name, and Log4NetLogger below hands every call on unchanged.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Lets a caller check the wrapped logger's debug level before it builds a costly message.
        /// </summary>
        bool IsDebugEnabled { get; }
        void Debug(object message);
        void DebugFormat(string format, params object[] args);
        void Info(object message);
        void InfoFormat(string format, params object[] args);
        void Warn(object message);
        void Error(object message);
        void ErrorFormat(string format, params object[] args);
    }

    public static class LogManager
    {
        /// <summary>
        /// Each call builds a new Log4NetLogger around the log4net logger of this name. That logger
        /// comes from the repository tied to the assembly holding LogManager.
        /// </summary>
        public static ILog GetLogger(string name)
        {
            return new Log4NetLogger(log4net.LogManager.GetLogger(typeof(LogManager).Assembly, name));
        }

        /// <summary>
        /// Its only state is the log4net logger it wraps. The format methods pass the args array
        /// through whole, so the formatting is done by log4net.
        /// </summary>
        private class Log4NetLogger : ILog
        {
            private readonly log4net.ILog _log;

            public Log4NetLogger(log4net.ILog log)
            {
                _log = log;
            }

            public bool IsDebugEnabled { get { return _log.IsDebugEnabled; } }
            public void Debug(object message) { _log.Debug(message); }
            public void DebugFormat(string format, params object[] args) { _log.DebugFormat(format, args); }
            public void Info(object message) { _log.Info(message); }
            public void InfoFormat(string format, params object[] args) { _log.InfoFormat(format, args); }
            public void Warn(object message) { _log.Warn(message); }
            public void Error(object message) { _log.Error(message); }
            public void ErrorFormat(string format, params object[] args) { _log.ErrorFormat(format, args); }
        }
    }
}
