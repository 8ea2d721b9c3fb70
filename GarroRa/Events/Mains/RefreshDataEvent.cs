/*
 * Bus event carrying a ViewMode, Mb or Package, for a main-grid refresh.
 */
using SyroRex.Bus;

namespace GarroRa.Events.Mains
{
    /// <summary>
    /// 刷新主表格数据
    /// </summary>
    internal class RefreshDataEvent : Event
    {
        public ViewMode Mode { get; set; }

        public enum ViewMode
        {
            Mb,
            Package
        }
    }
}
