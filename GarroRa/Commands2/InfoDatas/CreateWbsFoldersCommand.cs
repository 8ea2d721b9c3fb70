using SyroRex.Bus;
using GarroRa.Models.Wbs;
using System.Collections.Generic;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建WBS文件夹 - 命令
    /// </summary>
    class CreateWbsFoldersCommand : Command
    {
        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 父级节点标识
        /// </summary>
        public long? ParentNodeId { get; set; }

        /// <summary>
        /// 文件夹名称集合
        /// </summary>
        public List<string> Names { get; set; }

        /// <summary>
        /// 返回的WBS节点集合
        /// </summary>
        public List<WbsModel> ReturnList { get; set; }
    }
}
