using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianUnity
{
    /// <summary>
    /// 项目（合并部位、检验项目的所有设置）。
    /// </summary>
    public class Project
    {
        #region 通用属性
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

        #region 样本量设置
        /// <summary>
        /// 项目编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 项目检验特殊性-随机抽查设置
        /// </summary>
        public RandomSetting RandomSetting { get; set; }

        /// <summary>
        /// 样本关联部位总计样本量设置。
        /// </summary>
        public Dictionary<string, AmountSetting> PartTotalAmountSettings { get; set; }

        /// <summary>
        /// 检验批合格判定数量关联的样本量设置。
        /// </summary>
        public Dictionary<string, AmountSetting> PartCheckAmountSettings { get; set; }
        #endregion

        #region 管理格
        /// <summary>
        /// 管理格：样本总量。
        /// </summary>
        public CellPosition TotalPosition { get; set; }

        /// <summary>
        /// 管理格：最小抽样数量。
        /// </summary>
        public CellPosition MinCheckAmountPosition { get; set; }

        /// <summary>
        /// 管理格：合格判定数量。
        /// </summary>
        public CellPosition CheckAmountPosition { get; set; }

        /// <summary>
        /// 管理格：检查记录。
        /// </summary>
        public CellPosition RecordPosition { get; set; }

        /// <summary>
        /// 管理格：检查结果。
        /// </summary>
        public CellPosition ResultPosition { get; set; }
        #endregion

        #endregion

        #region 部位独立随机抽样功能的字段
        /// <summary>
        /// 同部位随机抽样组部位项。
        /// </summary>
        public List<RandomItem> RandomAreas { get; set; }

        /// <summary>
        /// 分区段抽样必须显示抽样名称、值和取值
        /// true：显示
        /// false：不显示
        /// </summary>
        public bool ShowRandomAreaValueColumns { get; set; }

        /// <summary>
        /// 合格数量格
        /// </summary>
        public CellPosition PassAmountPosition { get; set; }
        #endregion

        #region 变动字段
        /// <summary>
        /// 多合格率计算。
        /// </summary>
        public List<Random2Setting> MultiRandomSettings { get; set; }
        #endregion

        #region 20250522新增
        /// <summary>
        /// 多合格率计算设置格。
        /// </summary>
        public CellPosition MultiRandomSettingPosition { get; set; }
        #endregion
    }

    /// <summary>
    /// 随机抽取部位。
    /// </summary>
    public class RandomItem
    {
        /// <summary>
        /// 配置
        /// </summary>
        public CellArea RandomArea { get; set; }

        /// <summary>
        /// 量值是否有最小值限制
        /// </summary>
        public bool LimitedMinValue { get; set; }

        /// <summary>
        /// 量值范围最小值
        /// </summary>
        public double AllowMinValue { get; set; }

        /// <summary>
        /// 量值范围最大值
        /// </summary>
        public double AllowMaxValue { get; set; }

        /// <summary>
        /// 量值是否有最大值限制
        /// </summary>
        public bool LimitedMaxValue { get; set; }

        /// <summary>
        /// 部位名称。
        /// </summary>
        public CellPosition PartPosition { get; set; }

        /// <summary>
        /// 用于指定当前组的键名样式。
        /// </summary>
        public string RandomAreaGroupKey { get; set; }

        /// <summary>
        /// 随机取样时值抽样偏移值
        /// </summary>
        public int RandomSampleOffset { get; set; }

        /// <summary>
        /// 合格数所在位置。
        /// </summary>
        public CellPosition PassNumberCellPosition { get; set; }

        /// <summary>
        /// 合格率所在位置。
        /// </summary>
        public CellPosition PassRateCellPosition { get; set; }

        /// <summary>
        /// 检查数（行）。
        /// </summary>
        public CellPosition CheckNumberCellPosition { get; set; }
    }

    /// <summary>
    /// 随机抽取的设置。
    /// <remarks>
    /// 用于多合格率计算。
    /// </remarks>
    /// </summary>
    public class Random2Setting
    {
        /// <summary>
        /// 量值格
        /// </summary>
        public CellPosition LinkPosition { get; set; }

        /// <summary>
        /// 量值范围最小值
        /// </summary>
        public double AllowMinValue { get; set; }

        /// <summary>
        /// 量值范围最大值
        /// </summary>
        public double AllowMaxValue { get; set; }

        /// <summary>
        /// 长足程度倍数
        /// </summary>
        public double OverweightMultiples { get; set; }

        /// <summary>
        /// 量值是否有最小值限制
        /// </summary>
        public bool LimitedMinValue { get; set; }

        /// <summary>
        /// 量值是否有最大值限制
        /// </summary>
        public bool LimitedMaxValue { get; set; }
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
