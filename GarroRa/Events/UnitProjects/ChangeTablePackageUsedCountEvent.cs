using SyroRex.Bus;

namespace GarroRa.Events.UnitProjects
{
    /// <summary>
    /// 删除某工勘点下的此数据表的数量
    /// </summary>
    internal class ChangeTablePackageUsedCountEvent : Event
    {
        /// <summary>
        /// 数据表包的Id
        /// </summary>
        public long PackageId { get; set; }
    }
}
