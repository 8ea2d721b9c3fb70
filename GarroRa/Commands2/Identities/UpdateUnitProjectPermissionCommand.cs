using SyroRex.Bus;

namespace GarroRa.Commands2.Identities
{
    /// <summary>
    /// 单位工程用户权限。
    /// </summary>
    class UpdateUnitProjectPermissionCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        public bool? AllowEdit { get; set; }

        /// <summary>
        /// 是否允许设计。
        /// </summary>
        public bool? AllowDesign { get; set; }
    }
}
