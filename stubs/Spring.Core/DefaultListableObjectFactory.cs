// Stands in for Spring.NET's application context: the object factory behind StaticApplicationContext.ObjectFactory
// (Spring.Objects.Factory.Support.DefaultListableObjectFactory), holding singletons by name.
using System;
using System.Collections.Generic;

namespace Spring.Objects.Factory.Support
{
    /// <summary>
    /// 以名称保存的单例表
    /// </summary>
    public class DefaultListableObjectFactory
    {
        private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();
        private readonly object _lock = new object();

        /// <summary>
        /// 以 name 注册单例；同名已注册时抛出异常
        /// </summary>
        public void RegisterSingleton(string name, object singletonObject)
        {
            lock (_lock)
            {
                if (_singletons.ContainsKey(name))
                {
                    throw new InvalidOperationException(
                        "Could not register object [" + singletonObject + "] under name '" + name + "': there's already object [" + _singletons[name] + "] bound");
                }
                _singletons.Add(name, singletonObject);
            }
        }

        public bool ContainsObject(string name)
        {
            lock (_lock)
            {
                return _singletons.ContainsKey(name);
            }
        }

        /// <summary>
        /// 取出以 name 注册的对象，并检查它是 requiredType
        /// </summary>
        public object GetObject(string name, Type requiredType)
        {
            object obj;
            lock (_lock)
            {
                if (!_singletons.TryGetValue(name, out obj))
                {
                    throw new InvalidOperationException("No object named '" + name + "' is defined");
                }
            }
            if (requiredType != null && obj != null && !requiredType.IsInstanceOfType(obj))
            {
                throw new InvalidCastException("Object named '" + name + "' must be of type [" + requiredType.FullName + "], but was actually of type [" + obj.GetType().FullName + "]");
            }
            return obj;
        }
    }
}
