namespace SyroRex.Bus
{
    /// <summary>
    /// 事件处理者
    /// </summary>
    public interface IEventHandler<TEvent>
    {
        void Handle(TEvent e);
    }
}
