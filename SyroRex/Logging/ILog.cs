using System;

namespace SyroRex.Logging
{
    /// <summary>
    /// 日志接口
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }

        void Debug(string message);
        void Debug(string message, Exception exception);
        void DebugFormat(string format, params object[] args);

        void Info(string message);
        void Info(string message, Exception exception);
        void InfoFormat(string format, params object[] args);

        void Warn(string message);
        void Warn(string message, Exception exception);
        void WarnFormat(string format, params object[] args);

        void Error(string message);
        void Error(string message, Exception exception);
        void ErrorFormat(string format, params object[] args);
        void Error(Exception exception);

        void Fatal(string message);
        void Fatal(string message, Exception exception);
        void FatalFormat(string format, params object[] args);
    }
}
