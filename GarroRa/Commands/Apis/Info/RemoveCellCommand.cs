/*
 * A bus command naming an info and the InfoCellFileType of the cell file to remove from it.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    /// <summary>
    /// 移除过程资料资料
    /// </summary>
    class RemoveCellCommand : Command
    {
        public long InfoId { get; set; }

        public InfoCellFileType CellFileType { get; set; }
    }
}
