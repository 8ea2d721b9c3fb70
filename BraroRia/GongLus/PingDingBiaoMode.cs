using NortaNia.Models;
using BraroRia.Formulas;
using BraroRia.GongLus.UserDatas;
using System.Collections.Generic;

namespace BraroRia.GongLus
{
    /// <summary>
    /// 评定表设置信息
    /// </summary>
    public class PingDingBiaoModel
    {
        /// <summary>
        /// 项目
        /// </summary>
        public List<PingDingBiaoProject> Projects { get; set; }
    }

    /// <summary>
    /// 评定表项目
    /// </summary>
    public class PingDingBiaoProject
    {
        /// <summary>
        /// 位置
        /// </summary>
        public CellPosition Position { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 特征值（编号）
        /// </summary>
        public string Number
        {
            // Used as the duplicate key when saving; empty values are excluded from that check and
            // from the filtered read.
            get;
            set;
        }

        /// <summary>
        /// 实测得分位置
        /// </summary>
        public CellPosition RecordPosition { get; set; }

        /// <summary>
        /// 合格率位置
        /// </summary>
        public CellPosition PassRatePosition { get; set; }

        /// <summary>
        /// 合格判定位置
        /// </summary>
        public CellPosition PassDescriptionPosition { get; set; }

        /// <summary>
        /// 平均值位置
        /// </summary>
        public CellPosition AverageValuePosition { get; set; }

        /// <summary>
        /// 随机数所在区域
        /// </summary>
        public CellArea RandomArea { get; set; }

        /// <summary>
        /// 随机数设置信息
        /// </summary>
        public RandomSetting RandomSetting { get; set; }

        /// <summary>
        /// 编号后缀填充位置
        /// </summary>
        public CellPosition NameSuffixPosition { get; set; }

        /// <summary>
        /// 用户随机数设置所在得位置
        /// </summary>
        public CellPosition RandomTextPosition { get; set; }

        /// <summary>
        /// 分部编号后缀填充位置
        /// </summary>
        public CellPosition SubPageNameSuffixPosition { get; set; }

        /// <summary>
        /// 分部用户随机数设置所在得位置
        /// </summary>
        public CellPosition SubPageRandomTextPosition { get; set; }

        /// <summary>
        /// 框的类型
        /// </summary>
        public PingDingBiaoFrameType FrameType { get; set; }
    }
}
