namespace SyroRex.Bus
{
    /// <summary>
    /// 事件发布者：把事件交给它的全部处理者
    /// </summary>
    public interface IEventPublisher
    {
        void Publish<TEvent>(TEvent e);
    }
}
