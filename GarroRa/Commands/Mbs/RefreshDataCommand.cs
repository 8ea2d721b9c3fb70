namespace GarroRa.Commands.Mbs
{
    // 刷新数据
    internal class RefreshDataCommand : SyroRex.Bus.Command
    {
    }
}
