namespace SyroRex.Bus
{
    /// <summary>
    /// 命令基类。命令的结果由处理者写回命令自身的 Return* 属性
    /// </summary>
    public abstract class Command
    {
    }
}
