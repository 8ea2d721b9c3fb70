/*
 * A public bus command with the same inputs as GetUserProjectCommand; its result is a
 * UserProjectBgd held in ReturnSuccess, not a flag.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    /// <summary>
    /// 新增或者修改UserProject命令,用于还原编辑的时候提取数据和回填数据
    /// </summary>
    public class UserProjectCommand : Command
    {
        public long ProjectId { get; set; }
        public long NodeId { get; set; }
        public long CellId { get; set; }
        public string ApiUrl { get; set; }

        public UserProjectBgd ReturnSuccess { set; get; }
    }
}
