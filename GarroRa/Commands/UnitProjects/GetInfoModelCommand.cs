using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 获取表格信息
    internal class GetInfoModelCommand : SyroRex.Bus.Command
    {
        // 表格ID
        public long InfoId { get; set; }
        // 获取到的表格信息
        public InfoModel ReturnInfo { get; set; }
    }
}
