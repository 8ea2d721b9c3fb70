using NortaNia.Models;

using System.Collections.Generic;

namespace BraroRia.Jians.JianUnity
{
    /// <summary>
    /// Amount rule shared by all versions. Which of the nullable fields apply depends on Type.
    /// </summary>
    public class AmountSetting
    {
        /// <summary>
        /// 关系
        /// </summary>
        public AmountSettingType Type { get; set; }

        /// <summary>
        /// Amount * Multiple &lt;  MinCheckNumber
        /// </summary>
        public double? MinAmount { get; set; }

        /// <summary>
        /// Amount * Multiple &lt;  MinCheckNumber
        /// </summary>
        public double? Multiple { get; set; }

        /// <summary>
        /// 设定值
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        /// 设定值
        /// </summary>
        public double? Amount2 { get; set; }
    }

    /// <summary>
    /// Version-neutral batch model with the same shape as the version 4 top level. It has no
    /// storage methods of its own.
    /// </summary>
    public class Jian
    {
        /// <summary>
        /// 计量数量标记单元格
        /// </summary>
        public CellPosition CapacityPosition { get; set; }

        /// <summary>
        /// 所有的部分和单位字典
        /// </summary>
        public Dictionary<string, string> PartAndUnits { get; set; }

        /// <summary>
        /// 所有项目
        /// </summary>
        public List<Project> Projects { get; set; }
    }
}
