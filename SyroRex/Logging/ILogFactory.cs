using System;

namespace SyroRex.Logging
{
    /// <summary>
    /// 日志工厂：按名称或类型取日志
    /// </summary>
    public interface ILogFactory
    {
        ILog Create<T>();

        ILog Create(string name);

        ILog Create(Type type);
    }
}
