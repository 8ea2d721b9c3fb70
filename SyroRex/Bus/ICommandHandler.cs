namespace SyroRex.Bus
{
    /// <summary>
    /// 命令处理者
    /// </summary>
    public interface ICommandHandler<TCommand>
    {
        void Handle(TCommand command);
    }
}
