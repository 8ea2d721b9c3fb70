using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示左边选项卡
    /// </summary>
    internal class ShowLeftTabCommand : Command
    {
        /// <summary>
        /// 选项卡类型( 规范界面/全部功能界面 )
        /// </summary>
        public enum TabType
        {
            /// <summary>
            /// 规范界面
            /// </summary>
            Mb = 0,
            /// <summary>
            /// 全部功能界面
            /// </summary>
            Package = 1,
        }

        /// <summary>
        /// 指定选项卡
        /// </summary>
        public TabType Tab { get; set; }

    }
}
