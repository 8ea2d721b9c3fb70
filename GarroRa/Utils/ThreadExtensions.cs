using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GarroRa.Utils
{
    /// <summary>
    /// 线程上下文数据：按线程保存的键值，线程结束后随线程回收
    /// </summary>
    static class ThreadExtensions
    {
        private static readonly ConditionalWeakTable<Thread, Dictionary<string, object>> _contextDatas = new ConditionalWeakTable<Thread, Dictionary<string, object>>();

        /// <summary>
        /// 没有设置过时返回 null
        /// </summary>
        public static object GetContextData(this Thread thread, string key)
        {
            object value;
            var datas = _contextDatas.GetOrCreateValue(thread);
            lock (datas)
            {
                return datas.TryGetValue(key, out value) ? value : null;
            }
        }

        public static void SetContextData(this Thread thread, string key, object value)
        {
            var datas = _contextDatas.GetOrCreateValue(thread);
            lock (datas)
            {
                datas[key] = value;
            }
        }
    }
}
