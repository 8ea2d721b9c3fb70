/*
 * Bus command with no inputs and one list of unit-project models as its only property.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 获取单位工程集合的命令。
    /// </summary>
    class GetUnitProjectsCommand : Command
    {
        public List<UnitProjectModel> ReturnUnitProjects { get; set; }
    }
}
