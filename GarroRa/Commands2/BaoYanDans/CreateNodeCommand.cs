using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands2.BaoYanDans
{
    /// <summary>
    /// 创建节点
    /// </summary>
    internal class CreateNodeCommand : Command
    {
        /// <summary>
        /// 父节点Id
        /// </summary>
        public long? ParentNodeId { get; set; }
        /// <summary>
        /// 节点类型
        /// </summary>
        public BaoYanDanType NodeType { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 节点序号
        /// </summary>
        public int SortNo { get; set; }
        /// <summary>
        /// Cell数据
        /// </summary>
        public Byte[] CellData { get; set; }
        /// <summary>
        /// Cell数据路径
        /// </summary>
        public string CellFilePath { get; set; }
      
        /// <summary>
        /// 返回Node
        /// </summary>
        public BaoYanDanModel ReturnNode { get; set; }

    }
}
