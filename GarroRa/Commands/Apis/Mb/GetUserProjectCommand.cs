/*
 * Has the same inputs as UserProjectCommand (project, node and cell ids plus an API URL); its
 * UserProjectBgd result is the lower-case returnUserProject.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Mb
{
    /// <summary>
    /// 获取项目全局配置
    /// </summary>
    class GetUserProjectCommand : Command
    {
        public long ProjectId { get; set; }
        public long NodeId { get; set; }
        public long CellId { get; set; }
        public string ApiUrl { get; set; }

        public UserProjectBgd returnUserProject { set; get; }
    }
}
