using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 打开项目并指定数据
    /// </summary>
    internal class OpenProjectWithDataCommand : Command
    {
        /// <summary>
        /// 参数
        /// </summary>
        public OpenProjectModel Data { get; set; }

        /// <summary>
        /// 任务, 主要用于从工作台打开的项目，根据任务，打开不用的右侧窗口
        /// </summary>
        public string OpenTask { get; set; }
    }
}
