using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 标记统计表格包节点 - 命令。
    /// </summary>
    class InitStatisticsPackageNodeFlagCommand : Command
    {
        /// <summary>
        /// 统计表格包节点ID。
        /// </summary>
        public List<long> StatisticsPackageNodeIds { get; set; }
    }
}
