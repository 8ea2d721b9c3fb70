using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianTF
{
    /// <summary>
    /// 项目
    /// </summary>
    public class Project
    {
        /// <summary>
        /// 项目名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 项目分类
        /// <remarks>
        /// 主控项目：true
        /// 一般项目：false
        /// </remarks>
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 抽样类型
        /// <remarks>
        /// 全检：true
        /// 抽检：false
        /// </remarks>
        /// </summary>
        public bool IsCheckAll { get; set; }

        /// <summary>
        /// 预留项目
        /// </summary>
        public bool IsReserve { get; set; }

        /// <summary>
        /// 检查结果填写格式。
        /// </summary>
        public ResultFormat ResultFormat { get; set; }

        /// <summary>
        /// 特殊性-随机抽样设置
        /// </summary>
        public RandomSetting RandomSetting { get; set; }

        /// <summary>
        /// 样本关联部位。
        /// </summary>
        public List<string> RelationParts { get; set; }

        /// <summary>
        /// 检查记录
        /// </summary>
        public CellPosition RecordPosition { get; set; }

        /// <summary>
        /// 管理格：样本量。
        /// </summary>
        public CellPosition AmountPosition { get; set; }

        /// <summary>
        /// 管理格：检验的数值（检查数量或抽样数量）。
        /// </summary>
        public CellPosition CheckAmountPosition { get; set; }

        /// <summary>
        /// 管理格：抽样总量。
        /// </summary>
        public CellPosition AmountTotalPosition { get; set; }

        /// <summary>
        /// 管理格：检查总数量。
        /// </summary>
        public CellPosition CheckAmountTotalPosition { get; set; }

        /// <summary>
        /// 管理格：不合格总数量。
        /// </summary>
        public CellPosition UnqualifiedAmountPosition { get; set; }

        /// <summary>
        /// 管理格：检查结果。
        /// </summary>
        public CellPosition ResultPosition { get; set; }

        /// <summary>
        /// 管理格：最小抽样数量。
        /// </summary>
        public CellPosition MinCheckAmountPosition { get; set; }

    }

    /// <summary>
    /// 项目结果格式。
    /// </summary>
    public class ResultFormat
    {
        /// <summary>
        /// 合格填写格式。
        /// </summary>
        public string QualifiedContent { get; set; }

        /// <summary>
        /// 不合格填写格式。
        /// </summary>
        public string UnqualifiedContent { get; set; }

    }

    /// <summary>
    /// 随机抽样设置。
    /// </summary>
    public class RandomSetting
    {
        /// <summary>
        /// 抽样开始值
        /// </summary>
        public double StartValue { get; set; }

        /// <summary>
        /// 抽样结束值
        /// </summary>
        public double EndValue { get; set; }

        /// <summary>
        /// 允许取值起始值
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// 允许取值结束值
        /// </summary>
        public double MaxValue { get; set; }
    }
}
