/*
 * A bus command carrying a project id, which defaults to 0, and a directory URL string.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Common
{
    class GetDirctoryCommand : Command
    {
        public long ProjectId { get; set; } = 0;
        public string GetDirectoryUrl { get; set; }
    }
}
