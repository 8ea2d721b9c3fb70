/*
 * Bus command addressing one file inside another project by ProjectId and FileId, with
 * ReturnFileInfo as the result slot.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.OtherProjects
{
    internal class GetOtherProjectFileInfoCommand : Command
    {
        public long ProjectId { get; set; }
        public long FileId { get; set; }

        public CloudFileInfoModel ReturnFileInfo { get; set; }
    }
}
