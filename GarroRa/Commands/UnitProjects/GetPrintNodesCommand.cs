/*
 * Declares a parameterless command that carries one settable list of print node models.
 */
using SyroRex.Bus;
using NodeModel = GarroRa.Models.PrintNodeModel;
using System.Collections.Generic;

namespace GarroRa.Commands.UnitProjects
{
    public class GetPrintNodesCommand : Command
    {
        /// <summary>
        /// Null until assigned, because the constructor leaves it unset.
        /// </summary>
        public List<NodeModel> ReturnNodes { get; set; }
        public GetPrintNodesCommand() { }
    }
}
