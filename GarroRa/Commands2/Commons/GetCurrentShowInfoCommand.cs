using SyroRex.Bus;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Models;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 获取当前显示的info
    /// </summary>
    internal class GetCurrentShowInfoCommand : Command
    {
        /// <summary>
        /// 当前显示的信息
        /// </summary>
        public class ShowInfoModel
        {
            /// <summary>
            /// 单位工程
            /// </summary>
            public UnitProjectModel UnitProject { get; set; }
            /// <summary>
            /// 目录节点Model
            /// </summary>
            public UniteMbNodeModel MbNode { get; set; }
            /// <summary>
            /// Info模型
            /// </summary>
            public InfoModel Info { get; set; }
        }

        /// <summary>
        /// 当前显示的Info
        /// </summary>
        public ShowInfoModel ReturnInfo { get; set; }
    }
}
