using SyroRex.Bus;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 响应右边选项卡页面Js命令
    /// </summary>
    internal class InvokeRightTabPageJsCommand : Command
    {
        /// <summary>
        /// TabKey
        /// </summary>
        public string TabKey { get; set; }
        /// <summary>
        /// 命令类型
        /// </summary>
        public string JsCommandType { get; set; }
        /// <summary>
        /// 命令数据
        /// </summary>
        public string JsCommandData { get; set; }

    }
}
