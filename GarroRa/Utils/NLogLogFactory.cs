/*
 * Creates NLogLog wrappers around loggers fetched by name from NLog's LogManager. The Type and
 * generic overloads use the type's full name, so all three reach the same logger for an equal
 * name.
 */
using NLog;
using System;

namespace GarroRa.Utils
{
    class NLogLogFactory : SyroRex.Logging.ILogFactory
    {
        public NLogLogFactory()
        {

        }

        public SyroRex.Logging.ILog Create(string name)
        {
            var logger = LogManager.GetLogger(name);
            return new NLogLog(logger);
        }

        public SyroRex.Logging.ILog Create(Type type)
        {
            var logger = LogManager.GetLogger(type.FullName);
            return new NLogLog(logger);
        }

        public SyroRex.Logging.ILog Create<T>()
        {
            return Create(typeof(T));
        }
    }
}
