/*
 * Two bus commands on one info package id: the first reads its planned completion date and the
 * second carries a new one.
 */
using System;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class GetPlannedCompletionDateCommand: Command
    {
        public long InfoPackageId { get; set; }

        public DateTime? ReturnPlannedCompletionDate { get; set; }
    }

    internal class UpdatePlannedCompletionDateCommand : Command
    {
        public long InfoPackageId { get; set; }

        /// <summary>
        /// Nullable, so null is a valid value to send.
        /// </summary>
        public DateTime? PlannedCompletionDate { get; set; }

    }
}
