/*
 * Public bus command pairing one nullable plan date with a list of ids.
 */
using System;
using System.Collections.Generic;
using SyroRex.Bus;


namespace GarroRa.Commands.Apis.TablePackages
{
    public class SetBatchPlannedCompletionDateCommand : Command
    {
        public List<long> Ids { get; set; }

        public DateTime? PlanDate { get; set; }
    }
}
