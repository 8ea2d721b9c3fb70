using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 获取当前左边Tab
    /// </summary>
    internal class GetCurrentLeftTabCommand : Command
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
        /// 返回选项卡
        /// </summary>
        public TabType ReturnCurrentTab { get; set; }
    }
}
