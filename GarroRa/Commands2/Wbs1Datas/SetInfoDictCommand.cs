/*
 * Bus command with two lists of info models, one given as input and one returned.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 设置固定词典的值
    /// </summary>
    class SetInfoDictCommand : Command
    {
        public List<InfoModel> infos { get; set; }

        public List<InfoModel> returnInfos { get; set; }
    }
}
