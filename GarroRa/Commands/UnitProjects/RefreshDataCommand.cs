namespace GarroRa.Commands.UnitProjects
{
    // 刷新数据
    internal class RefreshDataCommand : SyroRex.Bus.Command
    {
    }
}
