// Stands in for Spring.NET's application context: Spring.Context.Support.StaticApplicationContext, with only the
// members GarroRa.Utils.SpringContainer calls (ContainsObject, GetObject by name and type, ObjectFactory).
using System;
using Spring.Objects.Factory.Support;

namespace Spring.Context.Support
{
    /// <summary>
    /// 以名称保存单例对象的上下文
    /// </summary>
    public class StaticApplicationContext
    {
        private readonly DefaultListableObjectFactory _objectFactory = new DefaultListableObjectFactory();

        /// <summary>
        /// 注册单例所用的对象工厂
        /// </summary>
        public DefaultListableObjectFactory ObjectFactory
        {
            get { return _objectFactory; }
        }

        /// <summary>
        /// 是否有以 name 注册的对象
        /// </summary>
        public bool ContainsObject(string name)
        {
            return _objectFactory.ContainsObject(name);
        }

        /// <summary>
        /// 取出以 name 注册的对象；没有时或类型不符时抛出异常
        /// </summary>
        public object GetObject(string name, Type requiredType)
        {
            return _objectFactory.GetObject(name, requiredType);
        }
    }
}
