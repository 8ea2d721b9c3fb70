/*
 * Bus command giving a BaoYanDan entry a cloud cell file path; ReturnCellCloudFileId defaults to
 * 0.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class UpdateBaoYanDanCellCommand : Command
    {
        public long BaoYanDanId { get; set; }
        public string CellCloudFilePath { get; set; }
        public long ReturnCellCloudFileId { get; set; }
    }
}
