/*
 * A bus command describing a part to create: its WBS and process codes and names, its parent WBS,
 * pile fields, three optional dates and the infos to create inside it. ReturnPart holds the
 * resulting PartModel.
 */
using SyroRex.Bus;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 创建分部
    /// </summary>
    class CreatePartCommand : Command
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
        public DateTime? ConstructDate { get; set; }
        public DateTime? ConstructEndDate { get; set; }
        public DateTime? CheckDate { get; set; }
        /// <summary>
        /// Each entry is a CreateInfoModel, declared next to the Wbs1Datas CreateInfoCommand.
        /// </summary>
        public List<CreateInfoModel> Infos { get; set; }


        public PartModel ReturnPart { get; set; }
    }

}
