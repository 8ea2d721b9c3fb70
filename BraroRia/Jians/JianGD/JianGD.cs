using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianGD
{
    /// <summary>
    /// 合格评定批范围数据模型。
    /// </summary>
    public class JianGD
    {
        /// <summary>
        /// 合格评定批范围数量所在格
        /// </summary>
        public CellPosition CapacityPosition { get; set; }

        /// <summary>
        /// 合格评定范围分部位与对应的合格评定范围量单位。
        /// <remarks>
        /// Key（部位名称）：空字符表示公共部位
        /// Value（合格评定范围量单位）
        /// </remarks>
        /// </summary>
        public Dictionary<string, string> PartAndUnits { get; set; }

        /// <summary>
        /// 项目分项设置。
        /// </summary>
        public List<ProjectGD> Projects { get; set; }

    }
}
