using SyroRex.Exceptions;
using System.Collections.Generic;

namespace BraroRia.GongLus.UserDatas
{
    /// <summary>
    /// 报告单的数值
    /// </summary>
    public class BaoGaoDangDataModel
    {
        /// <summary>
        /// 容量数据
        /// </summary>
        public List<CapacityDataModel> Capacities { get; set; }

        /// <summary>
        /// 项目数值
        /// </summary>
        public List<ProjectDataModel> ProjectDatas { get; set; }

        /// <summary>
        /// 容量的数据模型
        /// </summary>
        public class CapacityDataModel
        {
            /// <summary>
            /// 名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 数值
            /// </summary>
            public double Value { get; set; }
        }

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
            /// 编号后缀
            /// </summary>
            public string NameSuffix { get; set; }

            /// <summary>
            /// 标签设计值
            /// </summary>
            public double? DesignValue { get; set; }

            /// <summary>
            /// 是否使用平均值
            /// </summary>
            public bool IsAverage
            {
                // Copied from the project setting; when true, AverageValue is the value to use.
                get;
                set;
            }

            /// <summary>
            /// 平均值
            /// </summary>
            public double? AverageValue { get; set; }

            /// <summary>
            /// 可以填充的设计值得集合（科学计算的时候用的）
            /// </summary>
            /// <remarks>
            /// 如果用户没有设置单个的数值，那么会分组将当前单元格文字值有关的项目加入到同一个集合中。
            /// </remarks>
            public List<double?> DesignValues { get; set; }

            /// <summary>
            /// 当前项目单元格数量
            /// </summary>
            public int Amount { get; set; }

            /// <summary>
            /// 用户随机数设置
            /// </summary>
            public RandomSetting UserRandomSetting { get; set; }

            /// <summary>
            /// 用户随机数设置的文本（如果是多个设计值或者多倍数，那么用户随机数跟随设计值或多倍数）
            /// </summary>
            public string UserRandomText { get; set; }
        }
    }
}
