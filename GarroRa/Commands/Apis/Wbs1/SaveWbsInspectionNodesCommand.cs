/*
 * Bus command carrying a list of inspection node models to save.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class SaveWbsInspectionNodesCommand : Command
    {
        public List<WbsInspectionNodeModel> Nodes { get; set; }
    }
}
