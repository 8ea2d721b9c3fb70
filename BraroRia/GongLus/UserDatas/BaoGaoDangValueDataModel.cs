using SyroRex.Exceptions;
using System.Collections.Generic;

namespace BraroRia.GongLus.UserDatas
{
    /// <summary>
    /// 报告单的数值
    /// </summary>
    public class BaoGaoDangValueDataModel
    {
        /// <summary>
        /// 项目数值
        /// </summary>
        public List<ProjectDataModel> Projects { get; set; }

        /// <summary>
        /// 存储放大了的项目数值的位置
        /// </summary>
        /// 每次点击了放大后的存一个集合
        public List<ValueModel> ProjectValuePositions { get; set; }

        /// <summary>
        /// 项目数据模型
        /// </summary>
        public class ProjectDataModel
        {
            /// <summary>
            /// 编号
            /// </summary>
            public string Number { get; set; }

            /// <summary>
            /// 随机数的值
            /// </summary>
            public RandomSetting RandomSetting { get; set; }

            /// <summary>
            /// 数值（多个单元格值）
            /// </summary>
            public List<ValueModel> Values { get; set; }

            /// <summary>
            /// 数值区域类型（在随机数赋值的时候用的）
            /// </summary>
            /// <remarks>
            /// 1：固定区域（木模板）、2：动态区域（钢筋）
            /// </remarks>
            public BaoGaoDangValueAreaType ValueAreaType { get; set; }

            /// <summary>
            /// 数值应用的区域（在随机数赋值的时候用的）
            /// </summary>
            public NortaNia.Models.CellArea RandomArea { get; set; }
        }

        /// <summary>
        /// 数值模型
        /// </summary>
        public class ValueModel
        {
            /// <summary>
            /// 编号
            /// </summary>
            public string Number { get; set; }

            /// <summary>
            /// 工作表下标
            /// </summary>
            public int? Sheet { get; set; }

            /// <summary>
            /// 行号
            /// </summary>
            public int? Row { get; set; }

            /// <summary>
            /// 列号
            /// </summary>
            public int? Col { get; set; }

            /// <summary>
            /// 数值
            /// </summary>
            public double? Value { get; set; }

            /// <summary>
            /// 是否为超标数据
            /// </summary>
            public bool OverProof { get; set; }

            /// <summary>
            /// 目标设计值
            /// </summary>
            public double DesignValue { get; set; }
        }

    }
}
