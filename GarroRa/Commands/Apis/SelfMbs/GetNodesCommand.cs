/*
 * Bus command with no inputs; ReturnNodes holds SelfMb node models.
 */
using System.Collections.Generic;
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{ 
    internal class GetNodesCommand : Command
    {
        public List<SelfMbNodeModel> ReturnNodes { get; set; }
    }
}
