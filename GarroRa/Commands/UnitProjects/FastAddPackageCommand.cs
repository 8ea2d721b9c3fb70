/*
 * Bus command adding a TablePackageModel as a package of type MbType.
 */
using GarroRa.Models;

namespace GarroRa.Commands.UnitProjects
{
    // 快速新建表格包（有主动事件）
    internal class FastAddPackageCommand : SyroRex.Bus.Command
    {
        // 要添加的表格包模型
        public TablePackageModel TablePackage { get; set; }

        // 添加的表格包类型
        public MbNodeType MbType { get; set; }

        public FastAddPackageCommand()
        {
            // MbType defaults to Folder unless the sender overrides it.
            MbType = MbNodeType.Folder;
        }
    }
}
