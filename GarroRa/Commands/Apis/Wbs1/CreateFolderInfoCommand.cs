/*
 * Bus command creating an info under a WBS node from an MbNodeId, a title, an optional date and
 * three cell file paths; ReturnInfo holds the result.
 */
using System;
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class CreateFolderInfoCommand : Command
    {
        public long WbsNodeId { get; set; }

        public long MbNodeId { get; set; }

        public string Title { get; set; }

        public DateTime? BaYanDate { get; set; }

        public string TableCellFilePath { get; set; }

        public string BaoYanCellFilePath { get; set; }

        public string YuanShiCellFilePath { get; set; }

        public InfoModel ReturnInfo { get; set; }
    }
}
