namespace SyroRex.Ioc
{
    /// <summary>
    /// 对象容器：按服务类型注册单例并取回
    /// </summary>
    public interface IContainer
    {
        /// <summary>
        /// 取出注册在服务类型 T 下的对象
        /// </summary>
        T GetObject<T>();

        /// <summary>
        /// 把 obj 作为服务类型 T 的单例注册
        /// </summary>
        void RegisterSignleton<T, TImpl>(TImpl obj) where TImpl : T;
    }
}
