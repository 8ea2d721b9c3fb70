using SyroRex.Bus;
using GarroRa.Forms.Common.PrintForm2;
using System.Collections.Generic;

namespace GarroRa.Commands.UnitProjects
{
    /// <summary>
    /// Request sent on the command bus; the handler fills ReturnNodes.
    /// </summary>
    public class GetPrintNodesCommand : Command
    {
        /// <summary>
        /// Stays null until a handler assigns it.
        /// </summary>
        public List<NodeModel> ReturnNodes { get; set; }
        public GetPrintNodesCommand() { }
    }
}
