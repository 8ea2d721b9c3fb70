/*
 * Bus command listing the space self examples for one MbNodeId; ReturnExamples is null until
 * something assigns it.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.SpaceSelfExample
{
    internal class GetSpaceSelfExampleListCommand : Command
    {
        public long MbNodeId { get; set; }

        public List<SpaceSelfExampleModel> ReturnExamples { get; set; }
    }
}
