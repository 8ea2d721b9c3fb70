using AxCELL50LibU;
using SyroRex.Bus;

namespace GarroRa.Commands.Common
{
    /// <summary>
    /// 不重算随机数统计，只把各评定区域的统计格（检查点数、合格点数、合格率）恢复为普通输入。
    /// </summary>
    class UnlockRandomStatInfoCommand : Command
    {
        public AxCell Cell { get; set; }

        public UnlockRandomStatInfoCommand(AxCell cell)
        {
            Cell = cell;
        }
    }
}
