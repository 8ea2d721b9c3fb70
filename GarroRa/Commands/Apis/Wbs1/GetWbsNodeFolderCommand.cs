/*
 * Bus command with no inputs; ReturnList holds WbsNodeFolder entries.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsNodeFolderCommand : Command
    {
        public List<WbsNodeFolder> ReturnList { get; set; }
    }
}
