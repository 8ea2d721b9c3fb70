using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 设置省、专业的命令。
    /// </summary>
    class SetProvinceProfessionCommand : Command
    {
        /// <summary>
        /// 省。
        /// </summary>
        public Province? Province { get; set; }

        /// <summary>
        /// 专业集合。
        /// </summary>
        public List<Profession> Professions { get; set; }
    }
}
