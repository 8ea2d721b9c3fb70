using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建记录。
    /// </summary>
    class CreateFolderCommand : Command
    {
        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 报验模板目录节点。
        /// </summary>
        public UniteMbNodeModel MbNode { get; set; }

        /// <summary>
        /// 名称。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 排序。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 返回文件夹模型。
        /// </summary>
        public FolderModel ReturnFolder { get; set; }
    }
}
