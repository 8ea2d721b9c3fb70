using SyroRex.Bus;
using GarroRa.Commands2.Projects;
using GarroRa.Models;

namespace GarroRa.Utils
{
    /// <summary>
    /// 项目配置工具类
    /// </summary>
    internal static class ProjectExtendUtils
    {
        /// <summary>
        /// 打开信息项时用到的项目配置：取自当前打开的项目；其它项目（或未打开项目）的配置为空
        /// </summary>
        public static UniteProjectConfigModel GetUniteProjectConfigForLoadInfo(ICommandSender commandSender, long projectId)
        {
            var project = commandSender.SendAndGetResult<ProjectModel, GetProjectCommand>(new GetProjectCommand(), m => m.ReturnProject);
            return new UniteProjectConfigModel()
            {
                PiFaiTableId = project != null && project.Id == projectId ? project.PiFaiTableId : null
            };
        }
    }
}
