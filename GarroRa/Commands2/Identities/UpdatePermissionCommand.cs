using SyroRex.Bus;

namespace GarroRa.Commands2.Identities
{
    /// <summary>
    /// 用户权限 - 更新命令。
    /// </summary>
    class UpdatePermissionCommand : Command
    {
        /// <summary>
        /// 是否项目管理员。
        /// </summary>
        public bool? IsManager { get; set; }
    }
}
