namespace GarroRa.Commands.UnitProjects
{
    // 重新加载数据
    internal class ReloadDataCommand : SyroRex.Bus.Command
    {
    }
}
