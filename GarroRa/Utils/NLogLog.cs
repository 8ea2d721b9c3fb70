/*
 * Adapts an NLog Logger to the SyroRex ILog interface, sending each call to the wrapped logger at
 * the same level. The logger is set once in the constructor and never replaced, so one instance
 * always writes through one NLog logger. The Format methods pass the format string and arguments
 * on unchanged, leaving formatting to NLog.
 */
using NLog;
using System;

namespace GarroRa.Utils
{
    class NLogLog : SyroRex.Logging.ILog
    {
        /// <summary>
        /// The constructor does not check this for null; with a null logger, every member throws
        /// NullReferenceException on first use.
        /// </summary>
        private NLog.Logger _logger;

        /// <summary>
        /// Reads the wrapped logger's setting on each access, so it follows NLog configuration
        /// changes made at run time.
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
               return _logger.IsDebugEnabled;
            }
        }

        public NLogLog(Logger logger)
        {
            this._logger = logger;
        }

        public void Debug(string message)
        {
            _logger.Debug(message);
        }

        public void Debug(string message, Exception exception)
        {
            _logger.DebugException(message, exception);
        }

        public void DebugFormat(string format, params object[] args)
        {
            _logger.Debug(format, args);
        }

        public void Error(string message)
        {
            _logger.Error(message);
         }

        public void Error(string message, Exception exception)
        {
            _logger.ErrorException(message, exception);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            _logger.Error(format, args);
        }

        /// <summary>
        /// Uses the exception's Message as the log text, so a null exception throws
        /// NullReferenceException before anything is logged.
        /// </summary>
        public void Error(Exception exception)
        {
            _logger.ErrorException(exception.Message, exception);
        }

        public void Fatal(string message)
        {
            _logger.Fatal(message);
        }

        public void Fatal(string message, Exception exception)
        {
            _logger.FatalException(message, exception);
        }

        public void FatalFormat(string format, params object[] args)
        {
            _logger.Fatal(format, args);
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Info(string message, Exception exception)
        {
            _logger.Info(message, exception);
        }

        public void InfoFormat(string format, params object[] args)
        {
            _logger.Info(format, args);
        }

        public void Warn(string message)
        {
            _logger.Warn(message);
        }

        public void Warn(string message, Exception exception)
        {
            _logger.Warn(message, exception);
        }

        public void WarnFormat(string format, params object[] args)
        {
            _logger.Warn(format, args);
        }
    }
}
