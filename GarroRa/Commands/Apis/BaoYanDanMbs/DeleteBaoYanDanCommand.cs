/*
 * Bus command naming one BaoYanDan entry by id for deletion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class DeleteBaoYanDanCommand : Command
    {
        public long BaoYanDanId { get; set; }
    }
}
