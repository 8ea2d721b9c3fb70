using AxCELL50LibU;
using SyroRex.Bus;
using GarroRa.Models;
using System;

namespace GarroRa.Commands2.Mains
{
    /// <summary>
    /// 公路表30-05 报告单参数 设计命令。
    /// </summary>
    class ShowGongLuBaoGaoDangParameterDesignFormCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 当前单元格文件。
        /// </summary>
        public AxCell Cell { get; set; }

        /// <summary>
        /// 信息节点。
        /// </summary>
        public InfoModel Info { get; set; }

        /// <summary>
        /// 填充信息动作。
        /// </summary>
        public Action<AxCell> FillInfoAction { get; set; }
    }
}
