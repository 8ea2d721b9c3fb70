/*
 * Bus command replacing an existing part's serial number, name, pile data and three dates, with
 * the part chosen by Id.
 */
using System;
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class UpdatePartCommand : Command
    {
        public long Id { get; set; }
        public int SerialNumber { get; set; }
        public string Name { get; set; }
        public string Pile { get; set; }
        public string PilePart { get; set; }

        /// <summary>
        /// The dates are nullable, so null can be sent for any of them.
        /// </summary>
        public DateTime? ConstructDate { get; set; }

        public DateTime? ConstructEndDate { get; set; }

        public DateTime? CheckDate { get; set; }
    }
}
