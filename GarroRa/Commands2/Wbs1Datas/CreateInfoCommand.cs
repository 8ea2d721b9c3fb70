/*
 * Defines the command for creating an info under a part, together with CreateInfoModel, the
 * parameter set also used by CreatePartCommand and CreateFolderInfoCommand. Unlike AddInfoCommand,
 * the model carries its three cell files as raw byte arrays, not local paths.
 */
using SyroRex.Bus;
using SyroRex.Utils;
using GarroRa.Models;
using GarroRa.Utils;
using System;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 创建过程
    /// </summary>
    class CreateInfoCommand : Command
    {
        public long PartId { get; set; }
        public CreateInfoModel Info { get; set; }
        public InfoModel ReturnInfo { get; set; }
    }

    /// <summary>
    /// 创建过程时，过程信息的参数列表
    /// </summary>
    class CreateInfoModel
    {
        public long MbNodeId { get; set; }
        public string Title { get; set; }
        public DateTime? BaYanDate { get; set; }
        public byte[] TableCellData { get; set; }
        public byte[] BaoYanCellData { get; set; }
        public byte[] YuanShiCellData { get; set; }
        /// <summary>
        /// Nullable, so the sort position can be left out.
        /// </summary>
        public int? SortNo { get; set; }
    }

   

   

}
