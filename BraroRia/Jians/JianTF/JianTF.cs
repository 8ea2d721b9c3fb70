using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianTF
{
    /// <summary>
    /// 检验批检查表表模型。
    /// </summary>
    public class JianTF
    {
        /// <summary>
        /// 检验批容量数量所在格
        /// </summary>
        public CellPosition CapacityPosition { get; set; }

        /// <summary>
        /// 检验批分部位与对应的检验批容量单位。
        /// <remarks>
        /// Key（部位名称）：空字符表示公共部位
        /// Value（检验批容量单位）
        /// </remarks>
        /// </summary>
        public  Dictionary<string, string> PartAndUnits { get; set; }

        /// <summary>
        /// 项目分项设置。
        /// </summary>
        public List<Project> Projects { get; set; }

    }
}
