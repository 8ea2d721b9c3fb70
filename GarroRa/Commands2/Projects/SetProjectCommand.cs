using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 设置项目命令。
    /// </summary>
    class SetProjectCommand : Command
    {
        /// <summary>
        /// 项目标识。
        /// </summary>
        public long ProjectId { get; set; }
        /// <summary>
        /// 项目名称。
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// 单位工程集合。
        /// </summary>
        public List<UnitProjectModel> UnitProjects { get; set; }
        /// <summary>
        /// 省份。
        /// </summary>
        public Province? Province { get; set; }
        /// <summary>
        /// 专业。
        /// </summary>
        public List<Profession> Professions { get; set; }
    }
}
