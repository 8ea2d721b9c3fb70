using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示报验单模板管理窗口
    /// </summary>
    internal class ShowBaoYanDanMbManagerFormCommand : Command
    {
    }
}
