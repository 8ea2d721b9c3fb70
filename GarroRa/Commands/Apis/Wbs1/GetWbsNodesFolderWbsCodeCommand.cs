/*
 * Bus command reading WbsNodeFolder entries for one WbsCode into ReturnList.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsNodesFolderWbsCodeCommand : Command
    {
        public string WbsCode { get; set; }
        public List<WbsNodeFolder> ReturnList { get; set; }
    }
}
