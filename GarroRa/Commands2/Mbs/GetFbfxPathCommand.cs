using SyroRex.Bus;

namespace GarroRa.Commands2.Mbs
{
    /// <summary>
    /// 获取分部分项路径命令。
    /// </summary>
    class GetFbfxPathCommand : Command
    {
        /// <summary>
        /// 是否官方模板目录。
        /// </summary>
        public bool OfficialMb { get; set; }

        /// <summary>
        /// 报验模板目录节点标识或自定义节点标识。
        /// </summary>
        public long MbNodeId { get; set; }

        /// <summary>
        /// 返回名称数组。
        /// </summary>
        public string[] ReturnName { get; set; }
    }
}
