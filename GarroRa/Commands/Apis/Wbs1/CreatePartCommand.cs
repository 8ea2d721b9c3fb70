/*
 * Bus command creating a part with a serial number, WBS, parent WBS and process codes and names,
 * pile data, three optional dates and a list of infos; ReturnPart holds the PartModel result.
 */
using System;
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class CreatePartCommand : Command
    {
        public int SerialNumber { get; set; }
        public string WbsCode { get; set; }
        public string WbsName { get; set; }
        public string ProcessCode { get; set; }
        public string ProcessName { get; set; }
        public string ParentWbsCode { get; set; }
        public string ParentWbsName { get; set; }
        public string Name { get; set; }
        public string Pile { get; set; }
        public string PilePart { get; set; }

        /// <summary>
        /// All three dates are nullable, so each one may be sent empty.
        /// </summary>
        public DateTime? ConstructDate { get; set; }

        public DateTime? ConstructEndDate { get; set; }

        public DateTime? CheckDate { get; set; }

        public List<CreateInfoModel> Infos { get; set; }


        public PartModel ReturnPart { get; set; }

        /// <summary>
        /// Input for each info; SortNo is nullable here and there is no OfficialMb flag, unlike
        /// CreatePackageCommand's input model.
        /// </summary>
        public class CreateInfoModel
        {
            public long MbNodeId { get; set; }

            public string Title { get; set; }

            public int? SortNo { get; set; }

            public DateTime? BaYanDate { get; set; }

            public string TableCellFilePath { get; set; }

            public string BaoYanCellFilePath { get; set; }

            public string YuanShiCellFilePath { get; set; }
        }
    }
}
