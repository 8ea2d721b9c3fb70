using SyroRex.Bus;

namespace GarroRa.Events.Lis
{
    /// <summary>
    /// 加载项目模板事件
    /// </summary>
    internal class LoadLiEvent : Event
    {
        /// <summary>
        /// 加载项目模板数量
        /// </summary>
        public int LiAmount { get; set; }
    }
}
