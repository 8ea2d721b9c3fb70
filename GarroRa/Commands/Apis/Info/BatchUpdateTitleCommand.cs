/*
 * A bus command whose only field maps long ids to title strings, one title per key.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class BatchUpdateTitleCommand : Command
    {
        public Dictionary<long,string> Models { get; set; }

    }
}
