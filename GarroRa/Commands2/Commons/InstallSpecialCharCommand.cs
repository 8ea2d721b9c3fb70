using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 安装特殊字符
    /// </summary>
    internal class InstallSpecialCharCommand : Command
    {
    }
}
