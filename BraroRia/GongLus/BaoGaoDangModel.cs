using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia.GongLus.UserDatas;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using AxCELL50LibU;
using BraroRia.Formulas;

namespace BraroRia.GongLus
{
    /// <summary>
    /// 估算表的金额设置
    /// </summary>
    public class BaoGaoDangModel
    {
        /// <summary>
        /// 约定变量
        /// </summary>
        public List<CapacityModel> Capacities { get; set; }
        /// <summary>
        /// 项目
        /// </summary>
        public List<BaoGaoDangProject> Projects { get; set; }
    }

    /// <summary>
    /// 示例： ‘木模板用量(㎡)’ MultipleRandomNumber{2000;2200;0;0;0} CenterValue{
    /// </summary>
    public class CapacityModel
    {
        /// <summary>
        /// 容量名称
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// 估算表的项目
    /// </summary>
    public class BaoGaoDangProject
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 设计值位置
        /// </summary>
        public CellPosition Position { get; set; }

        /// <summary>
        /// 特征值（编号）
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string Number
        {
            // Number is the key used for duplicate checks when saving and for per-number value
            // storage; an empty Number is skipped by both and dropped when reading with
            // filterEmptyNumber.
            get;
            set;
        }

        /// <summary>
        /// <![CDATA[
        /// ='木模板用量(㎡)' CenterMultipleRandomNumber{2000;2200;0;0;0};
        /// ='钢支撑用量(kg)' CenterMultipleRandomNumber{500;600;0;0;0};
        /// ]]>
        /// </summary>
        public string ValueDescription { get; set; }


        /// <summary>
        /// 容量与数值得设置
        /// </summary>
        public Dictionary<string, AmountSetting> CapacityAmountSettings { get; set; }


        /// <summary>
        /// 数值区域类型（在随机数赋值的时候用的）
        /// </summary>
        /// <remarks>
        /// 1：固定区域（木模板）、2：动态区域（钢筋）
        /// </remarks>
        public BaoGaoDangValueAreaType ValueAreaType { get; set; }

        /// <summary>
        /// 随机数设置信息
        /// </summary>
        public RandomSetting RandomSetting { get; set; }

        /// <summary>
        /// 数值应用的区域（在随机数赋值的时候用的）
        /// </summary>
        public CellArea RandomArea { get; set; }

        /// <summary>
        /// 设计值所在的位置（求总值的时候用的）
        /// </summary>
        public CellPosition DesignValuePosition { get; set; }

        /// <summary>
        /// 是否平均
        /// </summary>
        public bool IsAverage { get; set; }

        /// <summary>
        /// 平均值所在的位置
        /// </summary>
        public CellPosition AverageValuePosition { get; set; }

        /// <summary>
        /// 编号后缀填充位置
        /// </summary>
        public CellPosition NameSuffixPosition { get; set; }

        /// <summary>
        /// 用户随机数设置所在得位置
        /// </summary>
        public CellPosition RandomTextPosition { get; set; }

        /// <summary>
        /// 是否启用用户随机数
        /// </summary>
        public bool UserRandom { get; set; }
    }

    /// <summary>
    /// 随机数设置信息
    /// </summary>
    public class RandomSetting
    {
        /// <summary>
        /// 开始值
        /// </summary>
        public double StartValue { get; set; }

        /// <summary>
        /// 结束值
        /// </summary>
        public double EndValue { get; set; }

        /// <summary>
        /// 下限值
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// 上限值
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// 是否百分百随机数的设置
        /// </summary>
        /// <remarks>
        /// 值为true的时候表示当前随机数设置是百分比随机数的值在随机
        /// </remarks>
        public bool IsPercenty { get; set; }
    }

    /// <summary>
    /// 倍数关系的随机数模型
    /// </summary>
    [Obsolete("现在不用")]
    public class MultipleRandomSetting
    {
        /// <summary>
        /// 关联随机位置
        /// </summary>
        public CellPosition LinkPosition { get; set; }

        /// <summary>
        /// 开始值
        /// </summary>
        public double StartValue { get; set; }

        /// <summary>
        /// 结束值
        /// </summary>
        public double EndValue { get; set; }

        /// <summary>
        /// 下限值
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// 上限值
        /// </summary>
        public double MaxValue { get; set; }
    }
}
