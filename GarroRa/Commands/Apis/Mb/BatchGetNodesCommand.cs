/*
 * The batch form of GetNodeCommand: a list of node ids goes in and a list of MbNodeModel comes
 * out.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Mb
{
    class BatchGetNodesCommand : Command
    {
        public List<long> NodeIds { get; set; }

        public List<MbNodeModel> ReturnNodes { set; get; }
    }
}
