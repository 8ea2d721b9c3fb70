/*
 * Fourth-version sampling configuration, stored as JSON in the sheet variable
 * "global_jian_data_v4". It is read, written, deleted and detected the same way as the V3 data.
 * The root keeps the capacity marker cell, a part-to-unit dictionary and the projects. Each
 * Project replaces single settings with dictionaries keyed by part, so totals, capacity and random
 * ranges can differ per part. It also adds a cell for the total across all units.
 */
using AxCELL50LibU;

using Newtonsoft.Json;

using NortaNia;
using NortaNia.Models;

using System;
using System.Collections.Generic;

namespace BraroRia.Jians.JianV4
{
    internal class AmountSetting
    {
        public AmountSettingType Type { get; set; }
        public double? MinAmount { get; set; }
        public double? Multiple { get; set; }
        public double? Amount { get; set; }
    }

    internal class JianV4Model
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

        public static JianV4Model GetJianV4Model(AxCell cell)
        {
            string jsonData = null;

            if (!cell.GetStringVar("global_jian_data_v4", ref jsonData))
            {
                return null;
            }

            var model = JsonConvert.DeserializeObject<JianV4Model>(jsonData ?? string.Empty);

            if (model is null)
            {
                return null;
            }

            if (model.Projects is object)
            {
                for (int i = 0; i < model.Projects.Count; i++)
                {
                    var p = model.Projects[i];
                    p.Name = CopyRightCodes.Filter(p.Name);
                }
            }

            return model;
        }

        /// <summary>
        /// A null model is saved as an empty string, leaving the variable defined while IsV4
        /// reports false.
        /// </summary>
        public static void SaveJianV4Model(AxCell cell, JianV4Model model)
        {
            string jsonData = string.Empty;
            if (model is object)
            {
                jsonData = JsonConvert.SerializeObject(model);
            }

            cell.DefineStringVar("global_jian_data_v4", jsonData);
        }

        /// <summary>
        /// Only "global_jian_data_v4" is deleted; no other variable is touched.
        /// </summary>
        public static void RemoveJianV4Model(AxCell cell)
        {
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
        }

        /// <summary>
        /// Tests for non-empty content, so an emptied variable reads as no V4 data.
        /// </summary>
        public static bool IsV4(AxCell cell)
        {
            return !string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v4"));
        }
    }

    /// <summary>
    /// The per-part dictionaries are keyed by strings, and nothing in this file ties their keys to
    /// PartAndUnits. Any of them is null after deserialization if the JSON omits it.
    /// </summary>
    internal class Project
    {
        /// <summary>
        /// 是否为主控项目
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 填写单元格所有单位的检验批总容量
        /// </summary>
        public CellPosition TotalPosition { get; set; }
        /// <summary>
        /// Minimum check amount cell, serialized alongside the other positions.
        /// </summary>
        public CellPosition MinCheckAmountPosition { get; set; }

        /// <summary>
        /// 填写检验批容量单元格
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
        /// 每个单位的检验批容量设置
        /// </summary>
        public Dictionary<string, AmountSetting> PartTotalSettings { get; set; }

        /// <summary>
        /// 每个单位的检验批容量设置
        /// </summary>
        public Dictionary<string, AmountSetting> PartCheckAmountSettings { get; set; }

        /// <summary>
        /// 每个单位的随机设置
        /// </summary>
        public Dictionary<string, RandomSetting> PartRandomSettings { get; set; }
    }

    /// <summary>
    /// Per-part random bounds as plain doubles, with no ordering between them enforced here.
    /// </summary>
    internal class RandomSetting
    {
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
