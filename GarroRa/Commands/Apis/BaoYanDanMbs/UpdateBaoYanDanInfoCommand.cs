/*
 * Bus command carrying a new title for one BaoYanDan entry.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class UpdateBaoYanDanInfoCommand : Command
    {
        public long BaoYanDanId { get; set; }
        public string Title { get; set; }
    }
}
