using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 删除分部分项包系列。
    /// </summary>
    class DeleteSetCommand : Command
    {
        /// <summary>
        /// 包系列标识。
        /// 取自“表格包_包系列_标识”。
        /// </summary>
        public long Id { get; set; }
    }
}
