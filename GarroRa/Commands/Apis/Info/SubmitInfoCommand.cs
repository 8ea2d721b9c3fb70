/*
 * A bus command that sends a unit project id with a list of info ids.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class SubmitInfoCommand : Command
    {
        public long UnitProjectId { get; set; }
        public List<long> InfoIds { get; set; }
    }
}
