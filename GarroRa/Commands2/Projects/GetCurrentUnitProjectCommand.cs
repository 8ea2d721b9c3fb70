/*
 * Bus command with no input fields and one unit-project model property.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 获取当前单位工程（登录成功后）。
    /// </summary>
    class GetCurrentUnitProjectCommand : Command
    {
        public UnitProjectModel ReturnUnitProject { get; set; }
    }
}
