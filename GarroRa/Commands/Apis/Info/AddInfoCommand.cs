/*
 * A bus command describing one info to add: template ids, unit project, an optional folder, a
 * title, sort and serial numbers, up to three local cell file paths, and an optional package
 * placement. The nested ResultModel pairs with the three path inputs by name: a required table
 * cell file id, nullable ids for the other two files, and a nullable package item id.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    class AddInfoCommand : Command
    {
        public bool OfficialMb { set; get; }
        public long MbId { get; set; }
        public long UnitProjectId { get; set; }
        public long? FolderId { get; set; }
        public string Title { get; set; }
        public int SortNo { get; set; }
        public int SerialNumber { get; set; }

        #region 待存储的的资料数据
        /// <summary>
        /// 表格数据XML
        /// </summary>
        public string TableCellFilePath { get; set; }
        /// <summary>
        /// 报验申请表
        /// </summary>
        public string BaoYanCellFilePath { get; set; }
        /// <summary>
        /// 原始记录表
        /// </summary>
        public string YuanShiCellFilePath { get; set; }

        #endregion

        #region 所属统计包

        /// <summary>
        /// Both package fields are nullable and nothing here requires them to be set together.
        /// </summary>
        public long? InfoPackageId { get; set; }
        public int? InfoPackageSortNo { get; set; }

        #endregion

        #region 命令执行结果

        public class ResultModel
        {
            public long Id { get; set; }
            public long TableCellFileId { get; set; }
            public long? BaoYanCellFileId { get; set; }
            public long? YuanShiCellFileId { get; set; }
            public long? InfoPackageItemId { get; set; }
        }

        /// <summary>
        /// Stays null until something outside this class assigns it.
        /// </summary>
        public ResultModel ReturnResult { get; set; }

        #endregion
    }
}
