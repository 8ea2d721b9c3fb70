using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Models;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 只读打开一个模板表格（中间区域只显示这一张）
    /// </summary>
    internal class OpenOnlyOnceTableCommand : Command
    {
        /// <summary>
        /// 模板节点
        /// </summary>
        public UniteMbNodeModel UniteMbNode { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 在只读表格上编辑时执行
        /// </summary>
        public XAction ReadonlyAction { get; set; }
    }
}
