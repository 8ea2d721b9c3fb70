using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Identities
{
    /// <summary>
    /// 单位工程用户权限 - 命令。
    /// </summary>
    class GetUnitProjectPermissionCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 返回权限。
        /// </summary>
        public UnitProjectPermissionModel ReturnPermission { get; set; }
    }
}
