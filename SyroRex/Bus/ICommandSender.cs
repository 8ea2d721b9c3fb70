namespace SyroRex.Bus
{
    /// <summary>
    /// 命令发送者：把命令交给它的处理者，同步执行
    /// </summary>
    public interface ICommandSender
    {
        void Send<TCommand>(TCommand command);
    }
}
