using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示归档报验数据生成窗口命令
    /// </summary>
    internal class ShowBuildBaoYanCommand : Command
    {

    }
}
