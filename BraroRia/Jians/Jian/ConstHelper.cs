using AxCELL50LibU;

using Newtonsoft.Json;

using NortaNia;

using System;
using System.Collections.Generic;

namespace BraroRia.Jians.Jian
{
    /// <summary>
    /// How a quantity is set. The V1 import fills Amount for the Amount type and Multiple and
    /// MinAmount for the Multiple type. For Full it leaves all three null.
    /// </summary>
    internal class AmountParameter
    {
        public AmountParameterType Type { get; set; }
        public double? MinAmount { get; set; }
        public double? Multiple { get; set; }
        public double? Amount { get; set; }
    }

    internal class CheckTextParameter
    {
        public List<string> PassTexts { get; set; }
        public List<string> NoPassTexts { get; set; }
    }

    internal class JianModel
    {
        public List<ProjectSettingModel> ProjectSettings { get; set; }

        /// <summary>
        /// 整体的单位,用于计算检验批总容量
        /// </summary>
        public string CapacityUnit { get; set; }

        /// <summary>
        /// Returns null when the variable cannot be read or its JSON yields null. A null payload is
        /// replaced by an empty string, which Json.NET also turns into null.
        /// </summary>
        public static JianModel GetJianModel(AxCell cell)
        {
            string jsonData = null;

            if (!cell.GetStringVar("global_jian_data_v2", ref jsonData))
            {
                return null;
            }

            var model = JsonConvert.DeserializeObject<JianModel>(jsonData ?? string.Empty);

            if (model is null)
            {
                return null;
            }

            // Names are filtered in place only on load; a later save stores whatever Name then
            // holds.
            if (model.ProjectSettings is object)
            {
                for (int i = 0; i < model.ProjectSettings.Count; i++)
                {
                    var item = model.ProjectSettings[i];
                    item.Name = CopyRightCodes.Filter(item.Name);
                }
            }

            return model;
        }

        /// <summary>
        /// A null model is stored as an empty string, which IsV2 reads as no data while the
        /// variable itself stays defined.
        /// </summary>
        public static void SaveJianModel(AxCell cell, JianModel model)
        {
            string jsonData = string.Empty;
            if (model is object)
            {
                jsonData = JsonConvert.SerializeObject(model);
            }

            cell.DefineStringVar("global_jian_data_v2", jsonData);
        }

        /// <summary>
        /// Also deletes the "检验批容量[]" cell variable, which JianUtils.IsJian checks, so afterwards
        /// the sheet no longer reads as a V1 table either.
        /// </summary>
        public static void RemoveJianModel(AxCell cell)
        {
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
        }

        public static bool IsV2(AxCell cell)
        {
            return !string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v2"));
        }
    }

    internal class ProjectSettingModel
    {
        public string VarName { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否为主控项目
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// 指标编号
        /// </summary>
        public string Number { get; set; }

        public CheckTextParameter CheckTextParameter { get; set; }

        public RandomParameter RandomParameter { get; set; }

        public AmountParameter CheckAmountParameter { get; set; }

        public AmountParameter SamplingAmountParameter { get; set; }
    }

    internal class RandomParameter
    {
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
