using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 删除验收包数据命令
    /// </summary>
    internal class RemoveInfoCellDataCommand : Command
    {

        /// <summary>
        /// InfoId
        /// </summary>
        public long InfoId { get; set; }
        /// <summary>
        /// 表格文件类型
        /// </summary>
        public InfoCellFileType CellFileType { get; set; }

    }
}
