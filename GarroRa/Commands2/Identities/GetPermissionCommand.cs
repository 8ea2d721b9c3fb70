using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Identities
{
    /// <summary>
    /// 用户权限 - 命令。
    /// </summary>
    class GetPermissionCommand : Command
    {
        /// <summary>
        /// 返回权限。
        /// </summary>
        public PermissionModel ReturnPermission { get; set; }
    }
}
