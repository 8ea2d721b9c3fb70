using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示项目配置窗口
    /// </summary>
    public class ShowProjectSettingFormCommand : Command
    {
        /// <summary>
        /// 是否是启动项目
        /// <para>true： 启动时没有打开项目</para>
        /// </summary>
        public bool IsNullProject { get; set; } = false;
    }
}
