using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.SelfMbs
{
    /// <summary>
    /// 创建自定义目录节点 - 命令。
    /// </summary>
    class CreateNodeCommand : Command
    {
        /// <summary>
        /// 父节点标识。
        /// </summary>
        public long? ParentNodeId { get; set; }
        /// <summary>
        /// 节点类型。
        /// </summary>
        public MbNodeType NodeType { get; set; }
        /// <summary>
        /// 目录节点标题。
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 表格名称。
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 表格编号。
        /// </summary>
        public string TableNumber { get; set; }
        /// <summary>
        /// 排序标识。
        /// </summary>
        public int SortNo { get; set; }
        /// <summary>
        /// 表格内容。
        /// </summary>
        public byte[] CellData { get; set; }
        /// <summary>
        /// 表格路径。
        /// </summary>
        public string CellFilePath { get; set; }
        /// <summary>
        /// 返回节点。
        /// </summary>
        public SelfMbNodeModel ReturnNode { get; set; }
    }
}
