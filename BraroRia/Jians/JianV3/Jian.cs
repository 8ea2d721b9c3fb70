using AxCELL50LibU;

using Newtonsoft.Json;

using NortaNia;
using NortaNia.Models;

using System;
using System.Collections.Generic;

namespace BraroRia.Jians.JianV3
{
    internal class AmountSetting
    {
        public AmountSettingType Type { get; set; }
        public double? MinAmount { get; set; }
        public double? Multiple { get; set; }
        public double? Amount { get; set; }
    }

    internal class CapacityType
    {
        public string Name { get; set; }
        public string Unit { get; set; }
    }

    internal class JianV3Model
    {
        /// <summary>
        /// 计量数量标记单元格
        /// </summary>
        public CellPosition CapacityPosition { get; set; }

        /// <summary>
        /// 计量数量类型
        /// </summary>
        public List<CapacityType> CapacityTypes { get; set; }

        /// <summary>
        /// 公共的 检验批容量 单位
        /// </summary>
        public string CommonTargetUnit { get; set; }

        /// <summary>
        /// 项目列表
        /// </summary>
        public List<Project> Projects { get; set; }

        /// <summary>
        /// Null means the variable could not be read or its JSON deserialized to null, so callers
        /// must handle a missing model as well as a missing project list.
        /// </summary>
        public static JianV3Model GetJianV3Model(AxCell cell)
        {
            string jsonData = null;

            if (!cell.GetStringVar("global_jian_data_v3", ref jsonData))
            {
                return null;
            }

            var model = JsonConvert.DeserializeObject<JianV3Model>(jsonData ?? string.Empty);

            if (model is null)
            {
                return null;
            }

            // Names are filtered in place on load only, so a load followed by a save stores the
            // filtered names.
            if (model.Projects is object)
            {
                for (int i = 0; i < model.Projects.Count; i++)
                {
                    var item = model.Projects[i];
                    item.Name = CopyRightCodes.Filter(item.Name);
                }
            }

            return model;
        }

        /// <summary>
        /// A null model writes an empty string rather than deleting the variable. IsV3 then turns
        /// false, and GetJianV3Model still finds the variable but returns null from the empty
        /// payload.
        /// </summary>
        public static void SaveJianV3Model(AxCell cell, JianV3Model model)
        {
            string jsonData = string.Empty;
            if (model is object)
            {
                jsonData = JsonConvert.SerializeObject(model);
            }

            cell.DefineStringVar("global_jian_data_v3", jsonData);
        }

        /// <summary>
        /// Only the V3 variable is removed, unlike the V2 removal, which also drops "检验批容量[]".
        /// </summary>
        public static void RemoveJianV3Model(AxCell cell)
        {
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
        }

        /// <summary>
        /// Checks content, not existence, so a defined but empty variable counts as no V3 data.
        /// </summary>
        public static bool IsV3(AxCell cell)
        {
            return !string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v3"));
        }
    }

    /// <summary>
    /// One checked item. Its positions say where the sheet shows sample size, capacity, record and
    /// result. RelationCapacityTypeNames holds capacity type names as plain strings, and nothing in
    /// this file checks them against CapacityTypes.
    /// </summary>
    internal class Project
    {
        /// <summary>
        /// 项目种类
        /// </summary>
        public ProjectType Type { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 样本量单元格
        /// </summary>
        public CellPosition SamplePosition { get; set; }

        /// <summary>
        /// Cell for the minimum check amount, serialized with the other positions.
        /// </summary>
        public CellPosition MinCheckAmountPosition { get; set; }

        /// <summary>
        /// 检验批容量单元格
        /// </summary>
        public CellPosition CheckAmountPosition { get; set; }

        /// <summary>
        /// 检验批检查情况单元格
        /// </summary>
        public CellPosition RecordPosition { get; set; }

        /// <summary>
        /// 检查结论单元格
        /// </summary>
        public CellPosition ResultPosition { get; set; }

        /// <summary>
        /// 样本量设置
        /// </summary>
        public AmountSetting SampleAmountSetting { get; set; }

        /// <summary>
        /// 检验批容量设置
        /// </summary>
        public AmountSetting CheckAmountSetting { get; set; }

        /// <summary>
        /// 随机设置
        /// </summary>
        public RandomSetting RandomSetting { get; set; }

        /// <summary>
        /// 相关的计量数量种类
        /// </summary>
        public List<string> RelationCapacityTypeNames { get; set; }
    }

    /// <summary>
    /// Four bounds kept as plain doubles; nothing here checks that StartValue is at most EndValue
    /// or that MinValue is at most MaxValue.
    /// </summary>
    internal class RandomSetting
    {
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
