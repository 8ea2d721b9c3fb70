/*
 * A bus command with the same fields as AddFolderUnitPropertyCommand, including Id and the
 * nullable CheckDate, but with no nested result type.
 */
using SyroRex.Bus;
using System;

namespace GarroRa.Commands.Apis.FolderUnit
{
    /// <summary>
    /// 目录的单位工程属性
    /// </summary>
    class UpdateFolderUnitPropertyCommand : Command
    {
        /// <summary>
        /// A plain long with no default, so if it is never set it reads as 0.
        /// </summary>
        public long Id { set; get; }

        public string UnitName { get; set; }
        public string DivisionName { get; set; }
        public string SubItemName { get; set; }
        public string EngineeringPart { get; set; }
        public string Prefix { get; set; }

        /// <summary>
        /// 验收日期（用于生成文件规范的)
        /// </summary>
        public DateTime? CheckDate { set; get; }
        /// <summary>
        /// 目录ID
        /// </summary>
        public long FolderId { get; set; }
    }
}
