/*
 * Public bus command; ReBuildRandom selects rebuilding of random values, and FinishAction carries
 * an XAction callback.
 */
using SyroRex.Delegates;

namespace GarroRa.Commands.UnitProjects
{
    public class RefreshAllTableCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 是否重建随机值
        /// </summary>
        public bool ReBuildRandom { get; set; }

        public XAction FinishAction { get; set; }
    }
}
