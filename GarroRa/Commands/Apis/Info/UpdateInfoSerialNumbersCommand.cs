/*
 * The batch form of UpdateInfoSerialNumberCommand; dictionary keys keep each info id unique, so
 * each info gets one number.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    /// <summary>
    /// 更新资料的结果编号（软件自定义编号）
    /// </summary>
    class UpdateInfoSerialNumbersCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<long,int> InfoIdAndSerialNumbers { get; set; }
    }
}
