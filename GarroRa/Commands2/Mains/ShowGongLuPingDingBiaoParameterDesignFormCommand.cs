using AxCELL50LibU;
using SyroRex.Bus;
using GarroRa.Models.Wbs;
using System;

namespace GarroRa.Commands2.Mains
{
    /// <summary>
    /// 公路评定表 参数 设计命令。
    /// </summary>
    class ShowGongLuPingDingBiaoParameterDesignFormCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 当前单元格文件。
        /// </summary>
        public AxCell Cell { get; set; }

        /// <summary>
        /// 所属分项工程WBS节点。
        /// </summary>
        public WbsModel WbsNode { get; set; }

        /// <summary>
        /// 所属 单位工程 标识
        /// </summary>
        public long UnitProjectId { get; set; }
      
        /// <summary>
        /// 填充信息动作。
        /// </summary>
        public Action<AxCell> FillInfoAction { get; set; }
    }
}
