using SyroRex.Bus;

namespace GarroRa.Commands2.Mains
{
    /// <summary>
    /// 记录操作历史。
    /// </summary>
    class RecordWorkHistoryCommand : Command
    {
        /// <summary>
        /// 操作类型。
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// 按表格包快速新建表格
            /// </summary>
            FastAddInfoByPackage
        }

        public ActionType Type { get; set; }

        /// <summary>
        /// 操作参数（记录时序列化）。
        /// </summary>
        public object Params { get; set; }
    }
}
