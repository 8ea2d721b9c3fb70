/*
 * A bus command that sends a cell info id; its URL string result stays null until it is assigned.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    /// <summary>
    /// 获取标段模板Excel的URL，注：官方的标段模板
    /// </summary>
    class GetMbCellFileUrlCommand : Command
    {
        public long CellInfoId { set; get; }

        public string ReturnCellFileUrl { set; get; }
    }
}
