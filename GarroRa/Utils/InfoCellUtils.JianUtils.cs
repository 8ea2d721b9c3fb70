using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Models;
using System;
using System.Collections.Concurrent;

namespace GarroRa.Utils
{
    /// <summary>
    /// 表格信息（小区等）工具类。
    /// </summary>
    internal partial class InfoCellUtils
    {
    }

    /// <summary>
    /// 造价有关的工具类。
    /// </summary>
    internal class JianUtils
    {
        /// <summary>
        /// 项目级单价。
        /// </summary>
        [Obsolete("看是否要用")]
        public static string JianPcz { get; set; }
    }
}
