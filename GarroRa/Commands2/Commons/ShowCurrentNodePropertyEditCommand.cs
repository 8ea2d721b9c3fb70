using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示当前节点属性编辑命令
    /// </summary>
    internal class ShowCurrentNodePropertyEditCommand : Command
    {
    }
}
