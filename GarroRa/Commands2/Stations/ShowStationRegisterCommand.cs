using SyroRex.Bus;

namespace GarroRa.Commands2.Stations
{
    /// <summary>
    /// 打开授权码管理（注册）界面。
    /// </summary>
    class ShowStationRegisterCommand : Command
    {
    }
}
