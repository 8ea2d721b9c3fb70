using SyroRex.Bus;

namespace GarroRa.Commands2.Packages
{
    /// <summary>
    /// 打开表格包节点命令（选择目录树节点）。
    /// </summary>
    class ShowPackageNodeCommand : Command
    {
        /// <summary>
        /// 表格包标识。
        /// </summary>
        public long TablePackageId { get; set; }

        /// <summary>
        /// 返回状态。
        /// </summary>
        public bool ReturnState { get; set; }
    }
}
