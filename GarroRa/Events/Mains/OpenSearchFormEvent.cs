using SyroRex.Bus;

namespace GarroRa.Events.Mains
{
    internal class OpenSearchFormEvent : Event
    {
        /// <summary>
        /// 搜索主表格
        /// </summary>
        public ViewMode Mode { get; set; }

        /// <summary>
        /// The search form opens in either template mode or package mode.
        /// </summary>
        public enum ViewMode
        {
            /// <summary>
            /// 全局搜索模板,如果在唯一或者正式中,此参数不会起任何作用
            /// </summary>
            Mb,
            /// <summary>
            /// 全局包搜索,包表
            /// </summary>
            Package
        }
    }
}
