/*
 * A bus command that removes one info from a part, given both ids.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 删除分部下面的过程
    /// </summary>
    class DeletePartInfoCommand : Command
    {
        public long PartId { get; set; }
        public long InfoId { get; set; }
    }
}
