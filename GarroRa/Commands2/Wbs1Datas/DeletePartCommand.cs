/*
 * A bus command carrying only the Id of the part to delete.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 删除分部
    /// </summary>
    class DeletePartCommand : Command
    {
        public long Id { get; set; }
    }
}
