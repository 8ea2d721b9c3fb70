using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示归档集合生成窗口命令
    /// </summary>
    internal class ShowBuildCollectionCommand : Command
    {

    }
}
