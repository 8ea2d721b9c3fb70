/*
 * Bus command passing WbsModel nodes through a public field.
 */
using System.Collections.Generic;
using GarroRa.Models.Wbs;

namespace GarroRa.Commands.Wbs
{
    internal class ImportDataCommand : SyroRex.Bus.Command
    {
        public List<WbsModel> WbsNodes;
    }
}
