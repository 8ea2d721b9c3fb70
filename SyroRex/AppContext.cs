using System.Collections.Generic;
using SyroRex.Ioc;

namespace SyroRex
{
    /// <summary>
    /// 应用上下文：进程内共享的容器和键值数据
    /// </summary>
    public static class AppContext
    {
        /// <summary>
        /// 对象容器，由程序启动时设置
        /// </summary>
        public static IContainer Container { get; set; }

        /// <summary>
        /// 全局键值数据（如调试标志）
        /// </summary>
        public static IDictionary<string, object> Items { get; } = new Dictionary<string, object>();
    }
}
