using SyroRex.Bus;
using GarroRa.Models.Wbs;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建WBS文件夹 - 命令
    /// </summary>
    class CreateWbsFolderCommand : Command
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
        /// 文件夹名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 返回的WBS节点
        /// </summary>
        public WbsModel ReturnNode { get; set; }
    }
}
