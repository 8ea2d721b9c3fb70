using AxCELL50LibU;
using SyroRex.Bus;
using GarroRa.Models.Wbs1;
using System;

namespace GarroRa.Commands2.Mains
{
    /// <summary>
    /// 公路二级评定表参数 设计命令。
    /// </summary>
    class ShowGongLuTwoPingDingBiaoParameterDesignFormCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 当前单元格文件。
        /// </summary>
        public AxCell Cell { get; set; }

        /// <summary>
        /// 所属分项工程WBS节点。
        /// </summary>
        public WbsNodeModel WbsNode { get; set; }

        /// <summary>
        /// 所属 单位工程 标识
        /// </summary>
        public long ProjectId { get; set; }

        /// <summary>
        /// 表格编号。
        /// </summary>
        public string TableNumber { get; set; }
        /// <summary>
        /// 表格名称。
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 填充信息动作。
        /// </summary>
        public Action<AxCell> FillInfoAction { get; set; }
    }
}
