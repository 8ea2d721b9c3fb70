/*
 * Bus command adding one info to an existing part: node id, title, optional sort number and date,
 * and three cell file paths; ReturnInfo holds the result.
 */
using System;
using GarroRa.Models;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    /// <summary>
    /// Has no access modifier, so the class is internal like its neighbours.
    /// </summary>
    class CreatePartInfoCommand : Command
    {
        public long PartId { get; set; }

        public long MbNodeId { get; set; }

        public string Title { get; set; }

        public int? SortNo { get; set; }

        public DateTime? BaYanDate { get; set; }

        public string TableCellFilePath { get; set; }

        public string BaoYanCellFilePath { get; set; }

        public string YuanShiCellFilePath { get; set; }

        public InfoModel ReturnInfo { get; set; }
    }
}
