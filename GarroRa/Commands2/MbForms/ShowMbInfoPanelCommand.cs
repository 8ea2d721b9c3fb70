using SyroRex.Bus;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 显示模板信息面板
    /// </summary>
    internal class ShowMbInfoPanelCommand : Command
    {
        /// <summary>
        /// 是否显示模板
        /// </summary>
        public bool ShowMb { get; set; }
        /// <summary>
        /// 模板节点ID，不是官方模板节点时为空
        /// </summary>
        public long? MbNodeId { get; set; }
    }
}
