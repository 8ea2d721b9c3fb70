/*
 * Lets the user edit the measured amounts of one table cell and then has the rest of the sheet
 * rebuilt, and also keeps a newline-separated list of linked project names in the unit project
 * settings. EditCheckAmount shows a modal dialog and, on OK, stores the per-part amounts in the
 * CheckAmounts list of jianData keyed by cell position. It writes either the full marker or the
 * sum of the parts into the cell, saves the cell, reads the app settings and sends one change
 * command chosen by which table object was passed. SaveYunNanProjectLinkContent stores a code and
 * adds a project name to the stored list only when that name is not already listed.
 */
using AxCELL50LibU;
using NPOI.POIFS.Crypt.Dsig;
using NPOI.Util;
using NPOI.XSSF.Streaming.Values;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using BraroRia.Commands;
using BraroRia.Commands.Common;
using BraroRia.Commands.Jians;
using BraroRia.Commands.JianGDs;
using BraroRia.Commands.Yuans;
using BraroRia.Jians;
using BraroRia.Jians.JianDatas;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using WelvoZo.Forms.Common;
using GarroRa.Commands.Apis;
using GarroRa.Commands.Apis.Axis;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Links;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Forms.Common;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    partial class InfoCellUtils
    {
        /// <summary>
        /// 编辑量测值
        /// </summary>
        /// <param name="position"></param>
        /// <param name="cell"></param>
        /// <param name="form"></param>
        /// <param name="inputedParts"></param>
        /// <param name="currentPartAmounts"></param>
        /// <param name="jianData"></param>
        /// <param name="jian"></param>
        /// <param name="jianTF"></param>
        /// <param name="jianGD"></param>
        public static void EditCheckAmount(CellPosition position, AxCell cell, Form form,
            List<string> inputedParts, CheckAmount currentPartAmounts,
            JianData jianData, ICommandSender commandSender,
            Jian jian = null, JianTF jianTF = null, JianGD jianGD = null)
        {
            // The dialog is seeded with the parts already entered, the stored part amounts for
            // this position (null when currentPartAmounts is null) and the text the cell shows
            // now.
            using (EditCheckAmountForm editCheckAmountForm = new EditCheckAmountForm(inputedParts, currentPartAmounts?.PartAmount, CellUtils.GetCellString(cell, position)))
            {
                editCheckAmountForm.StartPosition = FormStartPosition.CenterParent;
                editCheckAmountForm.ShowDialog(form);
                // Only an OK result changes anything; any other result leaves the data, the cell
                // and the sheet as they were.
                if (editCheckAmountForm.DialogResult == DialogResult.OK)
                {
                    var partsAmount = editCheckAmountForm.GetAmoutResult();
                    //保存量测统计表数据
                    if (jianData == null)
                    {
                        // Reassigning the parameter makes the new instance visible only inside
                        // this method, where SaveJianData receives it; the caller's variable still
                        // holds null.
                        jianData = new JianData();
                    }
                    if (jianData.CheckAmounts == null)
                    {
                        jianData.CheckAmounts = new List<CheckAmount>();
                    }
                    string cellValue;
                    // A full check keeps no per-part breakdown, so every stored entry for this
                    // position is dropped and the cell shows the marker instead of a number.
                    if (partsAmount.IsFull)
                    {
                        cellValue = "全";
                        //全部检查时，移除当前位置的部位量测值统计
                        jianData.CheckAmounts.RemoveAll(m => m.Position?.EqualPosition(position)??false);
                    }
                    else
                    {
                        //部位量测值汇总
                        cellValue = CollectionUtils.Sum(partsAmount.PartsAmount, p => p.Value).ToString();
                        // Entries whose Position is null never match, because of the ?? false. For
                        // example, parts A=3 and B=5 give the cell text "8", and the match, or a
                        // new entry, holds the A and B amounts.
                        var currentCheckAmountData = jianData.CheckAmounts.XFind(m => m.Position?.EqualPosition(position) ?? false);
                        if (currentCheckAmountData != null)
                        {
                            currentCheckAmountData.PartAmount = partsAmount.PartsAmount;
                        }
                        else
                        {
                            jianData.CheckAmounts.Add(new CheckAmount()
                            {
                                Position = position,
                                PartAmount = partsAmount.PartsAmount
                            });
                        }
                    }
                    // The data is written to the cell first, then the cell text is set, and
                    // SaveEdit commits both before any follow-up command runs against the cell.
                    JianDataUtils.SaveJianData(cell, jianData);
                    //保存量测值
                    CellUtils.SetCellString(cell, position, cellValue);
                    cell.SaveEdit();
                    // Settings are read once here. The three local random functions below capture
                    // this same appSetting instance when the commands call them.
                    var appSetting = commandSender.SendAndGetResult(new GetSettingsCommand(), p => p.ReturnSetting);
                    // The branches are exclusive: only the first non-null of jian, jianTF and
                    // jianGD gets a command. When all three are null, the cell is saved but no
                    // command is sent.
                    if (jian != null)
                    {
                        // The three content formats are passed as null, so this command relies
                        // only on the format strings taken from settings and on
                        // GetRandomPassPercent for pass percentages.
                        commandSender.Send(new JianV4CellChangeCommand()
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            CheckRecordFormatContent = null,
                            JianCheckResultFormatContent = null,
                            JianCheckRecordAllCapacityFormat = null,
                            GetPassPercentFunc = GetRandomPassPercent,
                            ChangePosition = position,
                            RandomPrecision = appSetting.RandomDecimalDigits,
                            RandomLess2Precision = appSetting.RandomLess2DecimalDigits,
                            PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                            GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                            GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,
                            PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                            PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                            GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                            GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                            PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                            GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult
                        });
                    }else if (jianTF != null)
                    {
                        // The TF command uses its own record format and two separate
                        // qualified-percent ranges, one for primary projects and one for common
                        // projects.
                        commandSender.Send(new JianTFCellChangeCommand()
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            CheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,
                            ChangePosition = position,
                            GetPrimaryProjectQualifiedPercentFunc = GetTFPrimaryQualifiedPercent,
                            GetCommonProjectQualifiedPercentFunc = GetTFCommonQualifiedPercent
                        });
                    }else if (jianGD != null)
                    {
                        // The inline lambda draws from the same inclusive pass-percent range as
                        // GetRandomPassPercent, and the decimal point comes from
                        // PassRateDecimalPoint.
                        commandSender.Send(new BuildProjectDataCommand()
                        {
                            Cell = cell,
                            ChangePosition = position,
                            BuildPassPercent = appSetting.AutoFillRandom,
                            GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1),
                            PassDecimalPoint = appSetting.PassRateDecimalPoint,
                            PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                            GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,
                            PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                            GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                            GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                            GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                            PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                        });
                    }

                    #region 随机值生成器
                    // Random.Next excludes its upper bound, so the +1 makes the configured end
                    // inclusive: with a start of 90 and an end of 95, results run from 90 to 95. A
                    // new Random is created from RandomUtils on every call.
                    int GetRandomPassPercent()
                    {
                        return RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1);
                    }
                    int GetTFPrimaryQualifiedPercent()
                    {
                        // This is the same inclusive-range draw, using the TF primary-project
                        // start and end settings.
                        return RandomUtils.CreateRandom().Next(appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd + 1);
                    }
                    int GetTFCommonQualifiedPercent()
                    {
                        // This is the same inclusive-range draw, using the TF common-project start
                        // and end settings.
                        return RandomUtils.CreateRandom().Next(appSetting.TFCommonProjectRandomQualifiedPercentStart, appSetting.TFCommonProjectRandomQualifiedPercentEnd + 1);
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Saves the code when one is given and adds the project name to the newline-separated list
        /// stored under _yunNanProjectLink, unless the name is already listed. Empty arguments
        /// leave the matching stored value as it is.
        /// </summary>
        public static void SaveYunNanProjectLinkContent(string yunNanCode, string yunNanProject, IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            var keyValues = unitProjectSettingAccess.GetItems();
            // The stored content may be null. The null-conditional split below then yields a null
            // list, which is handled the same way as an empty one.
            var yunNanProjectContent = keyValues[_yunNanProjectLink];
            if (!string.IsNullOrEmpty(yunNanCode))
            {
                // An empty or null code never overwrites a previously saved code.
                unitProjectSettingAccess.SaveItem(_yunNanCodeLink,yunNanCode);
            }
            // The split uses both newline characters as separators and drops empty pieces, and the
            // filter then removes whitespace-only lines. For example, "P1\r\n \r\nP2" becomes the
            // list P1, P2.
            var containProjects = yunNanProjectContent?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                            .XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (!string.IsNullOrEmpty(yunNanProject))
            {
                //新增一个项目
                if (containProjects?.Count > 0)
                {
                    // The match is exact and case-sensitive, and it is made against untrimmed
                    // lines, so " P1" and "P1" count as different names.
                    if (!containProjects.Contains(yunNanProject))
                    {
                        // The new name is appended to the raw stored text rather than to the
                        // filtered list, so blank lines already stored are kept.
                        unitProjectSettingAccess.SaveItem(_yunNanProjectLink, $"{yunNanProjectContent}{Environment.NewLine}{yunNanProject}");
                    }
                }
                else
                {
                    // When no usable line exists, the stored value is replaced by the single
                    // project name, which also discards any whitespace-only content.
                    unitProjectSettingAccess.SaveItem(_yunNanProjectLink, yunNanProject);
                }
            }
        }
    }
}
