using GarroRa.Models;

namespace GarroRa.Commands.TablePackage
{
    // 获取当前选中的表格包模型
    internal class GetCurrentTablePackageCommand : SyroRex.Bus.Command
    {
        // 返回获取到的表格包模型
        public TablePackageModel ReturnValue { get; set; }
    }
}
