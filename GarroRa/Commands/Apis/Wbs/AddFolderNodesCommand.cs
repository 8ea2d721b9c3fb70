/*
 * Bus command listing folder names to add under an optional parent node of a unit project;
 * ReturnNodes holds the WbsModel results.
 */
using System.Collections.Generic;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class AddFolderNodesCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long? ParentNodeId { get; set; }
        public List<string> Names { get; set; }
        public List<WbsModel> ReturnNodes { get; set; }
    }
}
