/*
 * Stores and reads report-sheet (报告单) and evaluation-table (评定表) settings and user data as JSON
 * strings in named variables of the AxCell control. The two settings Save methods validate their
 * input, serialize it with Json.NET and define a string variable. Those, and every other Save
 * method except the per-number one, delete the variable when given null. Each Get method reads a
 * variable through CellUtils.GetStringVarContent and returns null when it is empty. Whether
 * "global_gl_bgd" or "global_gl_pdb" is non-empty is also how the sheet type is detected, so
 * saving null clears that detection too. Position data goes into variables whose names are a fixed
 * prefix plus a sheet index or project number.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using BraroRia.GongLus.UserDatas;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using AxCELL50LibU;

namespace BraroRia.GongLus
{
    /// <summary>
    /// 报告单与评定表的设置存取
    /// </summary>
    public static class GongLuUtils
    {
        /// <summary>
        /// 判断是否为报告单
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool CheckIsBaoGaoDang(AxCell cell)
        {
            // Only non-emptiness is checked; the JSON content is not parsed here.
            return !string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_gl_bgd"));
        }

        /// <summary>
        /// 判断是否为评定表
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool CheckIsPingDingBiao(AxCell cell)
        {
            // Same test as CheckIsBaoGaoDang, but on the evaluation-table variable.
            return !string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_gl_pdb"));
        }

        /// <summary>
        /// 判断是否为分部评定表
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool CheckIsFenBuPingDingBiao(AxCell cell)
        {
            CellArea area = CellUtils.GetAreaVarArea(cell, "实测得分[]");
            // A missing area, or one whose StartRow is 0 or less, both count as "not a sub-section
            // table".
            return area != null && area.StartRow > 0;
        }

        /// <summary>
        /// 获取报告单设置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="filterEmptyNumber">是否过滤编号为空的项目</param>
        /// <returns></returns>
        public static BaoGaoDangModel GetBaoGaoDang(this AxCell cell, bool filterEmptyNumber = false)
        {
            string json = CellUtils.GetStringVarContent(cell, "global_gl_bgd");
            if (string.IsNullOrEmpty(json))
                return null;
            // Malformed JSON throws from Json.NET rather than returning null. The literal JSON
            // "null" yields a null model, which the `?.` checks below allow for.
            var model = JsonConvert.DeserializeObject<BaoGaoDangModel>(json);
            // FindAll builds a new list. For example, projects numbered "A", "" and null leave
            // only "A".
            if (filterEmptyNumber && model?.Projects?.Count > 0)
                model.Projects = model.Projects.FindAll(m => !string.IsNullOrEmpty(m.Number));
            return model;
        }

        /// <summary>
        /// 获取评定表设置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="filterEmptyNumber">是否过滤编号为空的项目</param>
        /// <returns></returns>
        public static PingDingBiaoModel GetPingDingBiao(this AxCell cell, bool filterEmptyNumber = false)
        {
            // Mirrors GetBaoGaoDang, using the evaluation-table variable.
            string json = CellUtils.GetStringVarContent(cell, "global_gl_pdb");
            if (string.IsNullOrEmpty(json))
                return null;
            var model = JsonConvert.DeserializeObject<PingDingBiaoModel>(json);
            if (filterEmptyNumber && model?.Projects?.Count > 0)
                model.Projects = model.Projects.FindAll(m => !string.IsNullOrEmpty(m.Number));
            return model;
        }

        /// <summary>
        /// 保存报告单设置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="data"></param>
        public static void SaveBaoGaoDang(AxCell cell, BaoGaoDangModel data)
        {
            // A null model removes the stored settings instead of validating them.
            if (data == null)
            {
                cell.DeleteVar(cell.GetIndex("global_gl_bgd"));
                return;
            }
            // `!(x?.Count > 0)` is true for both a null list and an empty one, because a lifted
            // comparison with null is false.
            if (!(data.Capacities?.Count > 0))
                throw new BizException("容量不能为空");
            if (data.Capacities.XAny(m => string.IsNullOrEmpty(m.Name)))
                throw new BizException("容量名称不能为空");
            if (!(data.Projects?.Count > 0))
                throw new BizException("项目不能为空");

            // Projects are checked in order; the first bad one throws, and nothing is written.
            foreach (var project in data.Projects)
            {
                if (project.Position == null)
                    throw new BizException("项目位置不能为空");
                // The name may be empty only if a name-suffix position is given.
                if (string.IsNullOrEmpty(project.Name) && project.NameSuffixPosition == null)
                    throw new BizException("项目名称和名称位置不能同时为空");
                // Amount settings are optional; a null or empty dictionary skips all checks on
                // them.
                if (project.CapacityAmountSettings?.Count > 0)
                {
                    foreach (var pair in project.CapacityAmountSettings)
                    {
                        string capacityName = pair.Key;
                        AmountSetting setting = pair.Value;
                        if (string.IsNullOrEmpty(capacityName))
                            throw new BizException("容量名称不能为空");
                        // An undefined numeric enum value gets a BizException here. A defined
                        // value that the switch does not list falls to default, which throws
                        // ArgumentOutOfRangeException instead.
                        if (!EnumUtils.IsDefine<AmountSettingType>(setting.Type))
                            throw new BizException("容量" + capacityName + "类型不正确");
                        switch (setting.Type)
                        {
                            // Example: Multiple 1.5 with no MinAmount passes; Multiple 0, or a
                            // MinAmount of -1, fails.
                            case AmountSettingType.Multiple:
                                if (!setting.Multiple.HasValue)
                                    throw new BizException("容量" + capacityName + "倍数设置不能为空");
                                if (setting.Multiple.Value <= 0d)
                                    throw new BizException("容量" + capacityName + "倍数设置不能小于等于0");
                                if (setting.MinAmount.HasValue && setting.MinAmount.Value < 0d)
                                    throw new BizException("容量" + capacityName + "最小值设置不能小于0");
                                break;
                            case AmountSettingType.Amount:
                                if (!setting.Amount.HasValue)
                                    throw new BizException("容量" + capacityName + "数值设置不能为空");
                                if (setting.Amount.Value <= 0d)
                                    throw new BizException("容量" + capacityName + "数值设置不能小于等于0");
                                break;
                            // Tally needs no value at all.
                            case AmountSettingType.Tally:
                                break;
                            // Between is validated exactly like Amount: the value must be present
                            // and above zero.
                            case AmountSettingType.Between:
                                if (!setting.Amount.HasValue)
                                    throw new BizException("容量" + capacityName + "数值设置不能为空");
                                if (setting.Amount.Value <= 0d)
                                    throw new BizException("容量" + capacityName + "数值设置不能小于等于0");
                                break;
                            case AmountSettingType.Expression:
                                if (string.IsNullOrEmpty(setting.Expression))
                                    throw new BizException("计算表达式不能为空");
                                // Only the space character is rejected. For example, "a + b" fails
                                // while "a+b" passes.
                                if (setting.Expression.Contains(" "))
                                    throw new BizException("计算表达式不能包括空格");
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("Type");
                        }
                    }
                }
                if (!EnumUtils.IsDefine<BaoGaoDangValueAreaType>(project.ValueAreaType))
                    throw new BizException("项目" + project.Name + "数值区域类型不正确");
                // RandomSetting is required only when the user random setting is off.
                if (!project.UserRandom && project.RandomSetting == null)
                    throw new BizException("项目" + project.Name + "随机数设置不能为空");
                if (project.RandomArea == null)
                    throw new BizException("项目" + project.Name + "数值区域不能为空");
            }

            // Only non-empty Numbers are grouped, so empty numbers never count as duplicates.
            // Example: "1", "2", "1", "" gives one duplicate group, with key "1".
            List<XGrouping<string, BaoGaoDangProject>> repeated = data.Projects
                .FindAll(m => !string.IsNullOrEmpty(m.Number))
                .XGroup<string, BaoGaoDangProject>(m => m.Number)
                .XFindAll(m => m.List.Count > 1);
            if (repeated.Count > 0)
                throw new BizException("编号(" + string.Join(",", repeated.Mapping<XGrouping<string, BaoGaoDangProject>, string>(m => m.Key).ToArray()) + ")重复了");

            // Writing happens only after every check has passed.
            cell.DefineStringVar("global_gl_bgd", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 保存评定表设置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="data"></param>
        public static void SavePingDingBiao(AxCell cell, PingDingBiaoModel data)
        {
            if (data == null)
            {
                cell.DeleteVar(cell.GetIndex("global_gl_pdb"));
                return;
            }
            // The evaluation table gets only the presence check and the duplicate-number check.
            if (!(data.Projects?.Count > 0))
                throw new BizException("项目不能为空");

            List<XGrouping<string, PingDingBiaoProject>> repeated = data.Projects
                .FindAll(m => !string.IsNullOrEmpty(m.Number))
                .XGroup<string, PingDingBiaoProject>(m => m.Number)
                .XFindAll(m => m.List.Count > 1);
            if (repeated.Count > 0)
                throw new BizException("编号(" + string.Join(",", repeated.Mapping<XGrouping<string, PingDingBiaoProject>, string>(m => m.Key).ToArray()) + ")重复了");

            cell.DefineStringVar("global_gl_pdb", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 清除报告单设置及用户数据
        /// </summary>
        /// <param name="cell"></param>
        public static void ClearBaoGaoDang(AxCell cell)
        {
            // Removes the settings, user data and user value data. The per-sheet and per-number
            // position variables are left in place.
            cell.DeleteVar(cell.GetIndex("global_gl_bgd"));
            cell.DeleteVar(cell.GetIndex("global_gl_ud_bgd"));
            cell.DeleteVar(cell.GetIndex("global_gl_ud_bgd_value"));
        }

        /// <summary>
        /// 清除评定表设置
        /// </summary>
        /// <param name="cell"></param>
        public static void ClearPingDingBiao(AxCell cell)
        {
            // Only the settings variable exists for the evaluation table here.
            cell.DeleteVar(cell.GetIndex("global_gl_pdb"));
        }

        /// <summary>
        /// 保存报告单用户数据
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="userData"></param>
        public static void SaveBaoGaoDangUserData(AxCell cell, BaoGaoDangDataModel userData)
        {
            // Null removes the user data variable; otherwise the model is stored as JSON.
            if (userData == null)
                cell.DeleteVar(cell.GetIndex("global_gl_ud_bgd"));
            else
                cell.DefineStringVar("global_gl_ud_bgd", JsonConvert.SerializeObject(userData));
        }

        /// <summary>
        /// 获取报告单用户数据
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static BaoGaoDangDataModel GetBaoGaoDangUserData(AxCell cell)
        {
            string json = CellUtils.GetStringVarContent(cell, "global_gl_ud_bgd");
            if (string.IsNullOrEmpty(json))
                return null;
            // Like the settings getters, this returns null for an absent or empty variable.
            return JsonConvert.DeserializeObject<BaoGaoDangDataModel>(json);
        }

        /// <summary>
        /// 保存报告单用户数值
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="userData"></param>
        public static void SaveBaoGaoDangUserValueData(AxCell cell, BaoGaoDangValueDataModel userData)
        {
            // Null removes the value data variable; otherwise the model is stored as JSON.
            if (userData == null)
                cell.DeleteVar(cell.GetIndex("global_gl_ud_bgd_value"));
            else
                cell.DefineStringVar("global_gl_ud_bgd_value", JsonConvert.SerializeObject(userData));
        }

        /// <summary>
        /// 保存工作表的全部数值位置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="json"></param>
        /// <param name="sheet"></param>
        public static void SaveBaoGaoDangUserValuePostionAllData(AxCell cell, string json, int sheet)
        {
            // The json is stored as given, already serialized by the caller. Example: sheet 2 uses
            // "global_gl_ud_bgd_value_positionall_2".
            if (json == null)
                cell.DeleteVar(cell.GetIndex("global_gl_ud_bgd_value_positionall_" + sheet.ToString()));
            else
                cell.DefineStringVar("global_gl_ud_bgd_value_positionall_" + sheet.ToString(), json);
        }

        /// <summary>
        /// 按编号分组保存数值位置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="userValueData"></param>
        public static void SaveBaoGaoDangUserValuePostionData(AxCell cell, List<BaoGaoDangValueDataModel.ValueModel> userValueData)
        {
            // A null list returns without deleting anything, unlike the other Save methods.
            if (userValueData == null)
                return;
            try
            {
                // Each group keeps its values in input order.
                var groups = new Dictionary<string, List<BaoGaoDangValueDataModel.ValueModel>>();
                foreach (var value in userValueData)
                {
                    // A null Number makes ContainsKey throw before any variable is written. The
                    // empty catch below swallows that exception, so nothing is saved.
                    if (!groups.ContainsKey(value.Number))
                    {
                        groups.Add(value.Number, new List<BaoGaoDangValueDataModel.ValueModel>());
                        groups[value.Number].Add(value);
                    }
                    else
                    {
                        groups[value.Number].Add(value);
                    }
                }
                foreach (var pair in groups)
                {
                    // groups[pair.Key] is the same list as pair.Value.
                    string json = JsonConvert.SerializeObject(groups[pair.Key]);
                    // The Number is appended with no separator. Example: "A1" is stored as
                    // "global_gl_ud_bgd_value_positionA1".
                    cell.DefineStringVar("global_gl_ud_bgd_value_position" + pair.Key, json);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取报告单用户数值
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static BaoGaoDangValueDataModel GetBaoGaoDangUserValueData(AxCell cell)
        {
            string json = CellUtils.GetStringVarContent(cell, "global_gl_ud_bgd_value");
            if (string.IsNullOrEmpty(json))
                return null;
            // Returns null when the variable is absent or empty.
            return JsonConvert.DeserializeObject<BaoGaoDangValueDataModel>(json);
        }

        /// <summary>
        /// 获取编号对应的数值位置
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="Numbers"></param>
        /// <returns></returns>
        public static List<BaoGaoDangValueDataModel.ValueModel> GetBaoGaoDangUserValuePostionData(AxCell cell, string Numbers)
        {
            // The Numbers argument must match the Number used as the key in
            // SaveBaoGaoDangUserValuePostionData. It returns null when no variable exists for it.
            string json = CellUtils.GetStringVarContent(cell, "global_gl_ud_bgd_value_position" + Numbers);
            if (string.IsNullOrEmpty(json))
                return null;
            return JsonConvert.DeserializeObject<List<BaoGaoDangValueDataModel.ValueModel>>(json);
        }
    }
}
