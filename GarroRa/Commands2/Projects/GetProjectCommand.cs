/*
 * Bus command holding a single project model property and no inputs.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 获取项目命令。
    /// </summary>
    class GetProjectCommand : Command
    {
        public ProjectModel ReturnProject { get; set; }
    }
}
