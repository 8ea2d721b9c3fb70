/*
 * Implements IContainer over a Spring.NET StaticApplicationContext. Each registered object is
 * keyed by the full name of the service type T, not the implementation type.
 */
using SyroRex.Ioc;
using Spring.Context;
using Spring.Context.Support;

namespace GarroRa.Utils
{
    class SpringContainer : IContainer
    {
        private StaticApplicationContext _context;

        public SpringContainer()
        {
            this._context = new StaticApplicationContext();
        }

        public T GetObject<T>()
        {
            var typeName = typeof(T).FullName;
            if (_context.ContainsObject(typeName))
            {
                return (T)_context.GetObject(typeName, typeof(T));
            }
            // An unregistered type gives default(T), which is null for reference types, instead of
            // throwing.
            return default;
        } 

        public void RegisterSignleton<T, TImpl>(TImpl obj) where TImpl : T
        {
            var typeName = typeof(T).FullName;
            _context.ObjectFactory.RegisterSingleton(typeName, obj);
        }
    }
}
