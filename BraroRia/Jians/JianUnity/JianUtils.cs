/*
 * Loads a check-table model from a template in whichever stored format it carries and converts it
 * to the unified Jian model. GetJian takes the first present of "global_jian_data_v4",
 * "global_jian_data_v41", "global_jian_data_v3", "global_jian_data_v2" and the "检验批容量[]" cell
 * variable. It routes that data through TurnV4, TurnV3 or TurnV2, while v41, already unified, is
 * only deserialized. The converters only build objects, and nothing is written until SaveJian
 * stores the model under v41 and deletes every other key. So a load followed by a save upgrades a
 * template.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using NortaNia;
using NortaNia.Models;
using BraroRia.Jians.Jian;
using BraroRia.Jians.JianV3;
using BraroRia.Jians.JianV4;
using System;
using System.Collections.Generic;
using AmountParameterType = BraroRia.Jians.Jian.AmountParameterType;

namespace BraroRia.Jians.JianUnity
{
    public class JianUtils
    {
        /// <summary>
        /// 转换V4模型的样本量设置到新的样本量设置。
        /// </summary>
        /// <returns></returns>
        private static AmountSetting TurnV4AmountSetting(BraroRia.Jians.JianV4.AmountSetting amountSettingV4)
        {
            // A null setting maps to null, so a null dictionary value stays null after conversion.
            if (amountSettingV4 == null)
            {
                return null;
            }

            AmountSettingType type;

            // Only Amount, Full and Multiple are mapped; any other value, such as an out-of-range
            // integer from stored JSON, throws ArgumentOutOfRangeException and aborts the whole
            // GetJian call.
            switch (amountSettingV4.Type)
            {
                case BraroRia.Jians.JianV4.AmountSettingType.Amount:
                    type = AmountSettingType.Amount;
                    break;
                case BraroRia.Jians.JianV4.AmountSettingType.Full:
                    type = AmountSettingType.Full;
                    break;
                case BraroRia.Jians.JianV4.AmountSettingType.Multiple:
                    type = AmountSettingType.Multiple;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Type", string.Format("amountSettingV4.Type value {0} is error.", amountSettingV4.Type));
            }

            // Amount, MinAmount and Multiple are copied whatever the type, so values unused by the
            // chosen type still carry over.
            return new AmountSetting
            {
                Type = type,
                Amount = amountSettingV4.Amount,
                MinAmount = amountSettingV4.MinAmount,
                Multiple = amountSettingV4.Multiple
            };
        }

        /// <summary>
        /// 转换V4模型的随机抽样设置到新的随机抽样设置。
        /// </summary>
        /// <returns></returns>
        private static RandomSetting TurnV4RandomSetting(BraroRia.Jians.JianV4.RandomSetting randomSettingV4)
        {
            // Null in, null out; otherwise the four bounds are copied field for field.
            if(randomSettingV4 == null)
            {
                return null;
            }


            return new RandomSetting
            {
                StartValue = randomSettingV4.StartValue,
                EndValue = randomSettingV4.EndValue,
                MinValue = randomSettingV4.MinValue,
                MaxValue = randomSettingV4.MaxValue
            };
        }

        /// <summary>
        /// 转换V4模型到新的模型。
        /// </summary>
        /// <returns></returns>
        private static Jian TurnV4(JianV4Model jianV4)
        {
            if(jianV4 == null)
            {
                return null;
            }

            // Projects always starts as a new empty list, so the result has a non-null list even
            // when the V4 model has no projects.
            var newJian = new Jian
            {
               CapacityPosition = jianV4.CapacityPosition,
               PartAndUnits = jianV4.PartAndUnits,
               Projects = new List<Project>()
            };

            if(jianV4.Projects?.Count>0)
            {
                foreach (var projectV4 in jianV4.Projects)
                {
                    Project project = new Project
                    {
                        Name = projectV4.Name,
                        IsPrimary = projectV4.IsPrimary,
                        Number = projectV4.Number,
                        CheckAmountPosition = projectV4.CheckAmountPosition,
                        MinCheckAmountPosition = projectV4.MinCheckAmountPosition,
                        RecordPosition = projectV4.RecordPosition,
                        ResultPosition = projectV4.ResultPosition,
                        TotalPosition = projectV4.TotalPosition
                    };

                    // The per-part dictionaries are created only when the V4 source has entries;
                    // otherwise they stay null on the new project.
                    if(projectV4.PartCheckAmountSettings?.Count>0)
                    {
                        project.PartCheckAmountSettings = new Dictionary<string, AmountSetting>();

                        foreach (var item in projectV4.PartCheckAmountSettings)
                        {
                            // Part keys carry over unchanged, and each value goes through
                            // TurnV4AmountSetting.
                            project.PartCheckAmountSettings.Add(item.Key, TurnV4AmountSetting(item.Value));
                        }
                    }
                    if (projectV4.PartTotalSettings?.Count > 0)
                    {
                        project.PartTotalAmountSettings = new Dictionary<string, AmountSetting>();

                        foreach (var item in projectV4.PartTotalSettings)
                        {
                            project.PartTotalAmountSettings.Add(item.Key, TurnV4AmountSetting(item.Value));
                        }
                    }

                    // The unified project holds a single RandomSetting, so the per-part V4 random
                    // settings collapse into one.
                    if (projectV4.PartRandomSettings?.Count > 0)
                    {
                        foreach (var item in projectV4.PartRandomSettings)
                        {
                            if (item.Value != null)
                            {
                                // Each non-null entry overwrites the previous one, so the last
                                // non-null value in dictionary enumeration order wins; with parts
                                // "" and "A" both set, only one survives.
                                project.RandomSetting = TurnV4RandomSetting(item.Value);
                            }
                        }
                    }

                    newJian.Projects.Add(project);
                }
            }

            return newJian;
        }

        /// <summary>
        /// 转换V3模型的样本量设置到新的样本量设置。
        /// </summary>
        /// <returns></returns>
        private static AmountSetting TurnV3AmountSetting(BraroRia.Jians.JianV3.AmountSetting amountSettingV3)
        {
            // Same null rule as the V4 converter: a null setting stays null.
            if (amountSettingV3 == null)
            {
                return null;
            }

            AmountSettingType type;

            // The V3 enum is mapped by the same three names; any other value throws
            // ArgumentOutOfRangeException.
            switch (amountSettingV3.Type)
            {
                case BraroRia.Jians.JianV3.AmountSettingType.Amount:
                    type = AmountSettingType.Amount;
                    break;
                case BraroRia.Jians.JianV3.AmountSettingType.Full:
                    type = AmountSettingType.Full;
                    break;
                case BraroRia.Jians.JianV3.AmountSettingType.Multiple:
                    type = AmountSettingType.Multiple;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Type", string.Format("amountSettingV3.Type value {0} is error.", amountSettingV3.Type));
            }

            return new AmountSetting
            {
                Type = type,
                Amount = amountSettingV3.Amount,
                MinAmount = amountSettingV3.MinAmount,
                Multiple = amountSettingV3.Multiple
            };
        }

        /// <summary>
        /// 转换V3模型的随机抽样设置到新的随机抽样设置。
        /// </summary>
        /// <returns></returns>
        private static RandomSetting TurnV3RandomSetting(BraroRia.Jians.JianV3.RandomSetting randomSettingV3)
        {
            if(randomSettingV3 == null)
            {
                return null;
            }


            return new RandomSetting
            {
                StartValue = randomSettingV3.StartValue,
                EndValue = randomSettingV3.EndValue,
                MinValue = randomSettingV3.MinValue,
                MaxValue = randomSettingV3.MaxValue
            };
        }

        /// <summary>
        /// 转换V3模型到新的模型。
        /// 注意：V3放弃部件的设计，统一调整为V4及以上的策略。
        /// </summary>
        /// <returns></returns>
        private static Jian TurnV3(JianV3Model jianV3)
        {
            if(jianV3 == null)
            {
                return null;
            }

            var newJian = new Jian
            {
                CapacityPosition = jianV3.CapacityPosition,
                PartAndUnits = new Dictionary<string, string>(),
                Projects = new List<Project>()
            };
            // V3 has one common unit, stored under the empty key and added first, so a capacity
            // type named "" is later skipped rather than replacing it.
            newJian.PartAndUnits.Add(string.Empty, jianV3.CommonTargetUnit);

            if (jianV3.CapacityTypes?.Count>0)
            {
                foreach (var item in jianV3.CapacityTypes)
                {
                    // For duplicate capacity type names the first unit wins; later ones are
                    // dropped without error.
                    if(!newJian.PartAndUnits.ContainsKey(item.Name))
                    {
                        newJian.PartAndUnits.Add(item.Name, item.Unit);
                    }
                }
            }

            if (jianV3.Projects?.Count>0)
            {
                foreach (var projectV3 in jianV3.Projects)
                {
                    // The V3 project type becomes IsPrimary (Primary gives true, anything else
                    // false), and SamplePosition becomes TotalPosition.
                    var project = new Project
                    {
                        IsPrimary = projectV3.Type == JianV3.ProjectType.Primary,
                        Name = projectV3.Name,
                        Number = projectV3.Number,
                        CheckAmountPosition = projectV3.CheckAmountPosition,
                        MinCheckAmountPosition = projectV3.MinCheckAmountPosition,
                        RecordPosition = projectV3.RecordPosition,
                        ResultPosition = projectV3.ResultPosition,
                        TotalPosition = projectV3.SamplePosition,
                        RandomSetting = TurnV3RandomSetting(projectV3.RandomSetting)
                    };

                    // The single V3 check-amount setting is applied to the empty key and to each
                    // related capacity type name.
                    if (projectV3.CheckAmountSetting != null)
                    {
                        // The setting is converted once, so every key references the same
                        // AmountSetting instance; related names ["A","B"] give keys "", "A" and
                        // "B" sharing one object, and a change through one key shows through all
                        // three in memory.
                        var amountSetting = TurnV3AmountSetting(projectV3.CheckAmountSetting);
                        project.PartCheckAmountSettings = new Dictionary<string, AmountSetting>();
                        project.PartCheckAmountSettings.Add(string.Empty, amountSetting);
                        if(projectV3.RelationCapacityTypeNames?.Count>0)
                        {
                            foreach (var item in projectV3.RelationCapacityTypeNames)
                            {
                                // A related name equal to "" or repeated in the list is skipped,
                                // keeping the entry already present.
                                if(project.PartCheckAmountSettings.ContainsKey(item))
                                {
                                    continue;
                                }

                                project.PartCheckAmountSettings.Add(item, amountSetting);
                            }
                        }
                    }

                    // The sample-amount setting follows the same shape, filling
                    // PartTotalAmountSettings with one shared instance under "" and each related
                    // name.
                    if (projectV3.SampleAmountSetting != null)
                    {
                        var amountSetting = TurnV3AmountSetting(projectV3.SampleAmountSetting);
                        project.PartTotalAmountSettings = new Dictionary<string, AmountSetting>();
                        project.PartTotalAmountSettings.Add(string.Empty, amountSetting);
                        if (projectV3.RelationCapacityTypeNames?.Count > 0)
                        {
                            foreach (var item in projectV3.RelationCapacityTypeNames)
                            {
                                if (project.PartTotalAmountSettings.ContainsKey(item))
                                {
                                    continue;
                                }

                                project.PartTotalAmountSettings.Add(item, amountSetting);
                            }
                        }
                    }

                    newJian.Projects.Add(project);
                }
            }

            return newJian;
        }

        /// <summary>
        /// 转换V2模型的样本量设置到新的样本量设置。
        /// </summary>
        /// <returns></returns>
        private static AmountSetting TurnV2AmountSetting(BraroRia.Jians.Jian.AmountParameter amountSettingV2)
        {
            // A null V2 parameter maps to null.
            if (amountSettingV2 == null)
            {
                return null;
            }

            AmountSettingType type;

            // V2 uses AmountParameterType, mapped to the same three unified types; other values
            // throw.
            switch (amountSettingV2.Type)
            {
                case BraroRia.Jians.Jian.AmountParameterType.Amount:
                    type = AmountSettingType.Amount;
                    break;
                case BraroRia.Jians.Jian.AmountParameterType.Full:
                    type = AmountSettingType.Full;
                    break;
                case BraroRia.Jians.Jian.AmountParameterType.Multiple:
                    type = AmountSettingType.Multiple;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Type", string.Format("amountSettingV2.Type value {0} is error.", amountSettingV2.Type));
            }

            return new AmountSetting
            {
                Type = type,
                Amount = amountSettingV2.Amount,
                MinAmount = amountSettingV2.MinAmount,
                Multiple = amountSettingV2.Multiple
            };
        }

        /// <summary>
        /// 转换V2模型的随机抽样设置到新的随机抽样设置。
        /// </summary>
        /// <returns></returns>
        private static RandomSetting TurnV2RandomSetting(BraroRia.Jians.Jian.RandomParameter randomSettingV3)
        {
            if(randomSettingV3 == null)
            {
                return null;
            }
         
            return new RandomSetting
            {
                StartValue = randomSettingV3.StartValue,
                EndValue = randomSettingV3.EndValue,
                MinValue = randomSettingV3.MinValue,
                MaxValue = randomSettingV3.MaxValue
            };
        }

        /// <summary>
        /// 转换V2模型到新的模型。
        /// </summary>
        /// <returns></returns>
        private static Jian TurnV2(JianModel jianV2, AxCell cell)
        {
            if(jianV2 ==  null)
            {
                return null;
            }

            // V2 keeps positions in named cell variables rather than in its JSON, so the cell is
            // required; without the capacity variable the whole conversion returns null even when
            // V2 data exists.
            var capacityPosition = CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]");

            if(capacityPosition == null)
            {
                return null;
            }

            Jian jian = new Jian
            {
                CapacityPosition = capacityPosition,
                PartAndUnits = new Dictionary<string, string>(),
                Projects = new List<Project>()
            };
            // V2 has a single capacity unit, held only under the empty key.
            jian.PartAndUnits.Add(string.Empty, jianV2.CapacityUnit);

            if (jianV2.ProjectSettings?.Count>0)
            {
                foreach (var item in jianV2.ProjectSettings)
                {
                    // Projects whose own variable cannot be located are skipped, so the result can
                    // hold fewer projects than ProjectSettings.
                    var position = CellUtils.GetCellPositionByCellVar(cell, item.VarName);

                    if(position == null)
                    {
                        continue;
                    }

                    // Each position is looked up by a name built from the project name; project
                    // "X" uses "检查记录[X]" for RecordPosition, and the lookup result, which may be
                    // null, is stored as is.
                    Project project = new Project
                    {
                        IsPrimary = item.IsPrimary,
                        Name = item.Name,
                        Number = item.Number,
                        RandomSetting = TurnV2RandomSetting(item.RandomParameter),
                        CheckAmountPosition = CellUtils.GetCellPositionByCellVar(cell, "实际抽样数量[" + item.Name + "]"),
                        MinCheckAmountPosition = CellUtils.GetCellPositionByCellVar(cell, "最小抽样数量[" + item.Name + "]"),
                        RecordPosition = CellUtils.GetCellPositionByCellVar(cell, "检查记录[" + item.Name + "]"),
                        ResultPosition = CellUtils.GetCellPositionByCellVar(cell, "检查结果[" + item.Name + "]"),
                        TotalPosition = CellUtils.GetCellPositionByCellVar(cell, "样本容量[" + item.Name + "]")
                    };

                    // V2 has no per-part settings, so each amount setting goes only under the
                    // empty key.
                    if (item.CheckAmountParameter != null)
                    {
                        var amountSetting = TurnV2AmountSetting(item.CheckAmountParameter);
                        project.PartCheckAmountSettings = new Dictionary<string, AmountSetting>();
                        project.PartCheckAmountSettings.Add(string.Empty, amountSetting);
                    }

                    if (item.SamplingAmountParameter != null)
                    {
                        var amountSetting = TurnV2AmountSetting(item.SamplingAmountParameter);
                        project.PartTotalAmountSettings = new Dictionary<string, AmountSetting>();
                        project.PartTotalAmountSettings.Add(string.Empty, amountSetting);
                    }

                    jian.Projects.Add(project);
                }
            }

            return jian;
        }

        /// <summary>
        /// 指定的格是否是检验批格。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool IsJian(AxCell cell)
        {
            // Any non-empty unified or legacy variable, or a located capacity cell variable, marks
            // the template; the TF and GD keys are not consulted here.
            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v41")))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v4")))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v3")))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v2")))
            {
                return true;
            }

            if (CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]")!=null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取格内的检验批检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static Jian GetJian(AxCell cell)
        {
            // v4 is tested before v41, so if both were present the V4 data would be converted and
            // the v41 data ignored.
            if(!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v4")))
            {
                return TurnV4(JianV4Model.GetJianV4Model(cell));
            }
            else if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v41")))
            {
                // v41 is already the unified format, so it is deserialized directly; JSON "null"
                // yields a null result.
                var jian = JsonConvert.DeserializeObject<Jian>(CellUtils.GetStringVarContent(cell, "global_jian_data_v41"));

                if (jian != null)
                {
                    if (jian.Projects != null)
                    {
                        for (int i = 0; i < jian.Projects.Count; i++)
                        {
                            var project = jian.Projects[i];

                            project.Name = CopyRightCodes.Filter(project.Name);
                        }
                    }
                }
              
                return jian;
            }
            else if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v3")))
            {
                return TurnV3(JianV3Model.GetJianV3Model(cell));
            }
            else if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_data_v2")))
            {
                // The V2 conversion still needs the cell for its position lookups.
                return TurnV2(JianModel.GetJianModel(cell), cell);
            }
            else if (CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]") != null)
            {
                // The oldest templates carry only cell variables; Ver1.JianUtils.GetJianDataFromV1
                // reads them into the V2 model, which then takes the same TurnV2 path.
                return TurnV2(Ver1.JianUtils.GetJianDataFromV1(cell), cell);
            }

            // No marker found, so the template holds no check table in these formats.
            return null;
        }

        /// <summary>
        /// 将检验批检查表表模型保存到格中。
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="jian"></param>
        public static void SaveJian(AxCell cell, Jian jian)
        {
            // A null model is ignored; nothing is written or deleted.
            if(jian == null)
            {
                return;
            }

            // Saving always uses the v41 key, whichever format the model was loaded from.
            cell.DefineStringVar("global_jian_data_v41", JsonConvert.SerializeObject(jian));

            // Removing the older keys after defining v41 is what lets GetJian, which tests v4
            // first, return this saved data on the next load.
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_tf_data"));
            cell.DeleteVar(cell.GetIndex("global_jian_gd_data"));
        }

        /// <summary>
        /// 清空格中的检验批检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        public static void ClearJian(AxCell cell)
        {
            // Deletes the same keys as the TF and GD ClearJian methods.
            cell.DeleteVar(cell.GetIndex("global_jian_data_v41"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_tf_data"));
            cell.DeleteVar(cell.GetIndex("global_jian_gd_data"));
        }
    }
}
