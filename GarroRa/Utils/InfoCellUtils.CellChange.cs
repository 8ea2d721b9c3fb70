/*
 * Handles a finished edit in an AxCell grid, acting only when the trimmed text in the editor is
 * non-empty and differs from the cell's stored text. If the sheet carries a Jian layout (unity, TF
 * or GD) and the edited cell is one of that layout's tracked positions, it sends the matching
 * cell-change or project-build command, using one snapshot of the application settings. A numeric
 * edit of the capacity cell also writes a target-unit text, with bracket markers replaced from
 * city and institution lookup lists, and resets cell b101 to its default. On BaoGaoDang sheets a
 * numeric input is saved into the first project that has a number-1 value slot, and a background
 * work item then looks up the sheet's unite node. GetJianGDPDDefaultCellData supplies template
 * cell bytes to the GD random-fill step.
 */
namespace GarroRa.Utils
{
    using AxCELL50LibU;
    using global::NortaNia;
    using global::NortaNia.Models;
    using global::SyroRex;
    using global::SyroRex.Bus;
    using global::SyroRex.Delegates;
    using global::SyroRex.Download;
    using global::SyroRex.Extensions;
    using global::SyroRex.Logging;
    using global::SyroRex.Models;
    using global::SyroRex.TableHandle.Models;
    using global::SyroRex.Utils;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using BraroRia.Commands.JianGDs;
    using BraroRia.Commands.Jians;
    using BraroRia.GongLus;
    using BraroRia.GongLus.UserDatas;
    using BraroRia.Jians;
    using BraroRia.Jians.JianGD;
    using BraroRia.Jians.JianTF;
    using BraroRia.Jians.JianUnity;
    using GarroRa.Commands.AppSettings;
    using GarroRa.Commands2.Commons;
    using GarroRa.Commands2.Mbs;
    using GarroRa.Models;
    using GarroRa.Service;
    using GarroRa.UnitProject;
    using GarroRaUsers.Models;
    using GarroRaUsers.Models.BaoGaoDang;
    using GarroRaUsers.Models.JianMbs;
    using GarroRaUsers.Models.SystemUsers;

    internal partial class InfoCellUtils
    {
        /// <summary>
        /// Table number used to find the system-table entry whose CellInfoId points at the template
        /// cell data loaded by GetJianGDPDDefaultCellData.
        /// </summary>
        private const string C_JIAN_GD_PD_DEFAULT = "jian_gd_pd_default";

        /// <summary>
        /// Makes two command round-trips: it loads the DB model, finds the system table whose
        /// TableNumber equals C_JIAN_GD_PD_DEFAULT, then asks for that entry's cell bytes. It
        /// returns null if the model, its table list, the entry or its id is missing. CellChange
        /// passes it as a lambda, so both requests run only if the random-fill command calls it.
        /// </summary>
        public static byte[] GetJianGDPDDefaultCellData(ICommandSender commandSender)
        {
            DbModel dbModel = commandSender.SendAndGetResult<DbModel, GetDbDataCommand>(new GetDbDataCommand(), (GetDbDataCommand m) => { return m.ReturnData; });

            // The null-conditional chain turns a missing model, table list or matching entry into
            // a null id instead of an exception.
            long? mbCellInfoId = dbModel?.SystemTables?.XFind(m => m.TableNumber == C_JIAN_GD_PD_DEFAULT)?.CellInfoId;
            if (!mbCellInfoId.HasValue)
            {
                return null;
            }

            // The result is whatever byte content the command reports for that CellInfoId.
            return commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
                    new GetMbCellDataCommand()
                    {
                        CellInfoId = mbCellInfoId.Value,
                    }, m => m.ReturnCellData);
        }

        /// <summary>
        /// Runs three stages in order: Jian handling, BaoGaoDang handling, then queuing a
        /// background work item. Each early return (empty input, unchanged input, or the GD
        /// variable check failing) also skips every later stage, including the work item.
        /// </summary>
        public static void CellChange(
            AxCell cell,
            InfoModel info,
            string sourceFolder,
            ICommandSender commandSender,
            ILog log,
            IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            // The position is the cell that currently has focus; the stored value is compared with
            // the editor text below to detect a real change.
            CellPosition position = CellUtils.GetCurrentPosition(cell);
            string cellString = CellUtils.GetCellString(cell, position);
            string inputText = StringUtils.Trim(CellUtils.GetCellStringInEditing(cell, position));
            // Input that trims to empty triggers nothing, so clearing a cell never reaches any of
            // the handlers below.
            if (string.IsNullOrEmpty(inputText))
            {
                return;
            }

            // Ordinal comparison of the trimmed input with the untrimmed stored text, so a stored
            // " 5" and a typed "5" still count as a change.
            if (inputText == cellString)
            {
                return;
            }

            // One settings snapshot is read here and used by every branch, including the callbacks
            // that run later inside the commands.
            var appSetting = commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

            // The three lookups are independent; if more than one returns a layout, the else-if
            // order below gives unity precedence over TF and TF over GD.
            Jian jianUnity = JianUtils.GetJian(cell);
            JianTF jianTF = JianTFUtils.GetJian(cell);
            JianGD jianGD = JianGDUtils.GetJian(cell);
            if (jianUnity != null || jianTF != null || jianGD != null)
            {
                // Each branch assigns both locals; the final else can't be reached because of the
                // enclosing check, and its throw satisfies C#'s definite-assignment rule.
                CellPosition jianCapacityPosition;
                Dictionary<string, string> jianPartAndUnits;
                // Positions whose edit triggers Jian handling; the capacity position always comes
                // first, followed by per-project positions. When Projects is null, ?. passes null
                // to XAddRange.
                var jianProjectPositions = new List<CellPosition>();
                if (jianUnity != null)
                {
                    jianCapacityPosition = jianUnity.CapacityPosition;
                    jianPartAndUnits = jianUnity.PartAndUnits;

                    jianProjectPositions.Add(jianUnity.CapacityPosition);
                    // Unity and TF track the same five kinds of per-project positions, with
                    // General in unity where TF uses Common.
                    jianProjectPositions.XAddRange(jianUnity.Projects?.Mapping(p => p.AssignStandardPosition));
                    jianProjectPositions.XAddRange(jianUnity.Projects?.Mapping(p => p.PrimaryAssignStandardPosition));
                    jianProjectPositions.XAddRange(jianUnity.Projects?.Mapping(p => p.GeneralAssignStandardPosition));
                    jianProjectPositions.XAddRange(jianUnity.Projects?.Mapping(p => p.PrimaryPassPercentPosition));
                    jianProjectPositions.XAddRange(jianUnity.Projects?.Mapping(p => p.GeneralPassPercentPosition));
                }
                else if (jianTF != null)
                {
                    jianCapacityPosition = jianTF.CapacityPosition;
                    jianPartAndUnits = jianTF.PartAndUnits;

                    jianProjectPositions.Add(jianTF.CapacityPosition);
                    jianProjectPositions.XAddRange(jianTF.Projects?.Mapping(p => p.AssignStandardPosition));
                    jianProjectPositions.XAddRange(jianTF.Projects?.Mapping(p => p.PrimaryAssignStandardPosition));
                    jianProjectPositions.XAddRange(jianTF.Projects?.Mapping(p => p.CommonAssignStandardPosition));
                    jianProjectPositions.XAddRange(jianTF.Projects?.Mapping(p => p.PrimaryPassPercentPosition));
                    jianProjectPositions.XAddRange(jianTF.Projects?.Mapping(p => p.CommonPassPercentPosition));
                }
                else if (jianGD != null)
                {
                    jianCapacityPosition = jianGD.CapacityPosition;
                    jianPartAndUnits = jianGD.PartAndUnits;

                    jianProjectPositions.Add(jianGD.CapacityPosition);
                    // GD instead tracks each project's name, column point, check-result text and
                    // pass positions.
                    jianProjectPositions.XAddRange(jianGD.Projects?.Mapping(p => p.NamePosition));
                    jianProjectPositions.XAddRange(jianGD.Projects?.Mapping(p => p.ColumnPointPosition));
                    jianProjectPositions.XAddRange(jianGD.Projects?.Mapping(p => p.CheckResultTextPositions));
                    jianProjectPositions.XAddRange(jianGD.Projects?.Mapping(p => p.CheckResultPassPosition));
                }
                else
                {
                    throw new InvalidOperationException();
                }

                // An edit anywhere else on a Jian sheet skips all Jian commands and the
                // capacity-unit logic and goes straight to the BaoGaoDang stage.
                if (jianProjectPositions.XAny(m => position.EqualPosition(m)))
                {
                    if (jianUnity != null)
                    {
                        // The sheet counts as a copy-source table when its "Source" variable has
                        // null or empty content.
                        bool isCopySourceTable = string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "Source"));
                        // OriginalCapacity carries the pre-edit stored text, not the new input.
                        // The pass-percent callback is fixed at 100. UnPassRandomNumberShowTag is
                        // true only for a positive RandomPassPercentStart: a start of 0 gives
                        // false, 85 gives true.
                        commandSender.Send(new JianV4CellChangeCommand()
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            CheckRecordFormatContent = null,
                            JianCheckResultFormatContent = null,
                            JianCheckRecordAllCapacityFormat = null,
                            GetPassPercentFunc = () => 100,
                            ChangePosition = position,
                            OriginalCapacity = cellString,
                            RandomPrecision = appSetting.RandomDecimalDigits,
                            RandomLess2Precision = appSetting.RandomLess2DecimalDigits,
                            UnPassRandomNumberShowTag = appSetting.RandomPassPercentStart > 0,
                            RandomFailNumberIcon = BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon),
                            IsCopySourceTable = isCopySourceTable,
                            PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                            PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                            GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                            GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,
                            PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                            PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                            GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                            GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                            PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                            GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult,
                        });
                    }
                    else if (jianTF != null)
                    {
                        // The TF command takes only the record format and random flag from
                        // settings, and both of its qualified-percent callbacks return 100.
                        commandSender.Send(new JianTFCellChangeCommand()
                        {
                            Cell = cell,
                            BuildRandom = appSetting.AutoFillRandom,
                            CheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,
                            ChangePosition = position,
                            OriginalCapacity = cellString,
                            GetPrimaryProjectQualifiedPercentFunc = () => 100,
                            GetCommonProjectQualifiedPercentFunc = () => 100,
                        });
                    }
                    else if (jianGD != null)
                    {
                        // For GD, a capacity edit rebuilds every project, while an edit at any
                        // other tracked position rebuilds only the project at ChangePosition.
                        if (position.EqualPosition(jianCapacityPosition))
                        {
                            // A false result from the variable check ends CellChange here, so the
                            // capacity-unit write, the b101 reset, the BaoGaoDang stage and the
                            // background work item are all skipped.
                            if (!EnsureJianGDVariableValues(Form.ActiveForm, commandSender, cell))
                            {
                                return;
                            }

                            // The returned model names the projects that were built; if the result
                            // is null, the random-fill step below receives null names.
                            var projectResult = commandSender.SendAndGetResult<BuildProjectsDataCommand.ResultModel, BuildProjectsDataCommand>(
                                new BuildProjectsDataCommand()
                                {
                                    Cell = cell,
                                    BuildPassPercent = appSetting.AutoFillRandom,
                                    GetPassPercentFunc = () => 100,
                                    PassDecimalPoint = appSetting.PassRateDecimalPoint,
                                    PrimaryCheckResultAllFormat = appSetting.JianPrimaryProjectCheckResultFormatAll,
                                    GeneralCheckResultAllFormat = appSetting.JianGeneralProjectCheckResultFormatAll,
                                    PrimaryCheckResultFormat = appSetting.JianPrimaryProjectCheckResultFormat,
                                    GeneralCheckResultFormat = appSetting.JianGeneralProjectCheckResultFormat,
                                    PrimaryUnCheckResult = appSetting.JianPrimaryProjectUnCheckResult,
                                    GeneralUnCheckResult = appSetting.JianGeneralProjectUnCheckResult,
                                    GeneralCheckRecordAllFormat = appSetting.JianGeneralProjectCheckRecordFormatAll,
                                    GeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                                    PrimaryCheckRecordAllFormat = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                                    PrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                                }, m => m.ReturnResult);
                            // Random values are generated only when AutoFillRandom is set, the
                            // same flag passed above as BuildPassPercent.
                            if (appSetting.AutoFillRandom)
                            {
                                commandSender.Send(new BuildProjectsRandomValueCommand()
                                {
                                    Cell = cell,
                                    ProjectNames = projectResult?.BuildedProjectNames,
                                    RandomFailNumberIcon = BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon),
                                    RandomPassPercentStart = appSetting.RandomPassPercentStart,
                                    RandomPassPercentEnd = appSetting.RandomPassPercentEnd,
                                    RandomDecimalDigits = appSetting.RandomDecimalDigits,
                                    RandomLess2DecimalDigits = appSetting.RandomLess2DecimalDigits,
                                    PassDecimalPoint = appSetting.PassRateDecimalPoint,
                                    GetJianTitleFunc = () =>
                                    {
                                        // Each call of the title callback issues a fresh node
                                        // lookup using the info's MbNodeId and OfficialMb, and
                                        // returns the node's TableName or null.
                                        var uniteMbNode = commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                                        {
                                            MbNodeId = info.MbNodeId,
                                            OfficialMb = info.OfficialMb,
                                        }, m => m.ReturnInfo);
                                        return uniteMbNode?.TableName;
                                    },
                                    GetAttachmentPageCellFunc = () => GetJianGDPDDefaultCellData(commandSender),
                                });
                            }
                        }
                        else
                        {
                            // Rebuilds only the project at the changed position, with pass-percent
                            // building tied to AutoFillRandom and the percent fixed at 100.
                            commandSender.Send(new BuildProjectDataCommand()
                            {
                                Cell = cell,
                                ChangePosition = position,
                                BuildPassPercent = appSetting.AutoFillRandom,
                                GetPassPercentFunc = () => 100,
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
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }

                    // Requires all three: the capacity cell was edited, the unit map has an
                    // empty-string key (a null map fails through == true), and the input is
                    // numeric. For example, "12.5" typed into the capacity cell with a map holding
                    // "" qualifies, while "abc" does not.
                    if (position.EqualPosition(jianCapacityPosition) &&
                        jianPartAndUnits?.ContainsKey(string.Empty) == true &&
                        (ValidationUtils.IsNumber(inputText) || ValidationUtils.IsDecimal(inputText)))
                    {
                        // The unit text stored under the empty key is the starting value, which
                        // the lambda below may rewrite before writing it.
                        string commonTargetUnit = jianPartAndUnits[string.Empty];

                        // The captured commonTargetUnit is reassigned inside the lambda, so the
                        // marker substitution and SetResult both see the rewritten text.
                        ThreadUtils.Execute(cell.Parent, log, commandSender, () =>
                        {
                            // Markers are replaced only when the text contains "[" and the cell's
                            // report locations include view code b202; otherwise the unit text is
                            // written unchanged.
                            if (commonTargetUnit.Contains("["))
                            {
                                var locations = cell.LocateForCellReport(getExactly: true);
                                if (locations.Exists(m => m.ViewCode == "b202"))
                                {
                                    // All three lists are fetched, although only the city and
                                    // institution lists feed the substitution below.
                                    var citys = commandSender.SendAndGetResult<List<GetUnitTargetUnitCityCommand.CityModel>, GetUnitTargetUnitCityCommand>(new GetUnitTargetUnitCityCommand(), m => m.ReturnCitys);
                                    var countries = commandSender.SendAndGetResult<List<GetUnitTargetUnitCountryCommand.Country>, GetUnitTargetUnitCountryCommand>(new GetUnitTargetUnitCountryCommand(), m => m.ReturnCountries);
                                    var institutions = commandSender.SendAndGetResult<List<GetUnitTargetUnitInstitutionCommand.Institution>, GetUnitTargetUnitInstitutionCommand>(new GetUnitTargetUnitInstitutionCommand(), m => m.ReturnInstitutions);

                                    string cityAddress;
                                    // The marker is chosen by check order: "C[" wins over "B[",
                                    // and any other text falls back to entry 01/A. A missed Find
                                    // leaves the address null.
                                    if (commonTargetUnit.Contains("C["))
                                    {
                                        cityAddress = citys.Find(m => m.No == "03" && m.Abbreviation == "C")?.Value;
                                    }
                                    else if (commonTargetUnit.Contains("B["))
                                    {
                                        cityAddress = citys.Find(m => m.No == "02" && m.Abbreviation == "B")?.Value;
                                    }
                                    else
                                    {
                                        cityAddress = citys.Find(m => m.No == "01" && m.Abbreviation == "A")?.Value;
                                    }

                                    string institutionAddress;
                                    // Without "[s]" the entry with No "01" and an empty
                                    // abbreviation is used.
                                    if (commonTargetUnit.Contains("[s]"))
                                    {
                                        institutionAddress = institutions.Find(m => m.No == "02" && m.Abbreviation == "s")?.Value;
                                    }
                                    else
                                    {
                                        institutionAddress = institutions.Find(m => m.No == "01" && m.Abbreviation == string.Empty)?.Value;
                                    }

                                    // Replacements apply in order [s], A[, B[, C[, and every city
                                    // marker gets the same cityAddress. A null address removes the
                                    // marker, as string.Replace does with a null replacement.
                                    // Example: "B[kg" uses city entry 02/B, the "[s]" replace has
                                    // no effect, and "B[" becomes that city's value.
                                    commonTargetUnit = commonTargetUnit.Replace("[s]", institutionAddress).Replace("A[", cityAddress).Replace("B[", cityAddress).Replace("C[", cityAddress);
                                }
                            }

                            // Writes the final unit text as the cell's result.
                            cell.SetResult(commonTargetUnit);
                        });

                        //将【b101】单元格的结果设置为默认值
                        InfoCellUtils.SetCellDefaultContent(commandSender, unitProjectSettingAccess, cell, "b101");
                    }
                }
            }

            // This stage runs for every non-empty changed edit, whatever the Jian stage did, and
            // it doesn't check which cell was edited.
            if (GongLuUtils.CheckIsBaoGaoDang(cell))
            {
                BaoGaoDangModel baoGaoDangModel = GongLuUtils.GetBaoGaoDang(cell, loadProjectPostion: true);
                if (baoGaoDangModel?.Projects?.Count > 0)
                {
                    bool allCheck = false;

                    foreach (BaoGaoDangProject project in baoGaoDangModel.Projects)
                    {
                        // A null list becomes empty, so Find returns null and the project is
                        // skipped.
                        var valueModels = GongLuUtils.GetBaoGaoDangUserValuePostionData(cell, project.Number) ?? new List<BaoGaoDangValueDataModel.ValueModel>();

                        var num1Model = valueModels.Find(m => m.Number == 1);
                        var num2Model = valueModels.Find(m => m.Number == 2);

                        if (num1Model != null)
                        {
                            // double.TryParse uses the current culture; "3.5" parses and "abc"
                            // fails. Because inputText is the same for every project, a failed
                            // parse means no project is saved.
                            if (!string.IsNullOrEmpty(inputText) && double.TryParse(inputText, out double value))
                            {
                                // Updates the model from the list in place, so the save below
                                // writes the new value.
                                num1Model.Value = value;

                                // When a number-2 slot exists, it keeps its own entry and receives
                                // the same value as number 1 before saving.
                                var num2Index = valueModels.FindIndex(m => m.Number == 2);
                                if (num2Index >= 0)
                                {
                                    valueModels[num2Index].Value = value;
                                }

                                // The whole list is saved, including entries other than numbers 1
                                // and 2, unchanged.
                                GongLuUtils.SaveBaoGaoDangUserValuePostionData(cell, valueModels);

                                allCheck = true;
                                // Only the first project with a number-1 slot and a parsable input
                                // gets the value.
                                break;
                            }
                        }
                    }
                }
            }

            // Queued without waiting, so CellChange returns before this runs. It stops early when
            // the info has no node id or the user isn't logged in.
            ThreadUtils.QueueUserWorkItem(() =>
            {
                if (string.IsNullOrEmpty(info.MbNodeId))
                {
                    return;
                }

                // Any login state other than Logined ends the work item before the node lookup.
                if (commandSender.SendAndGetResult<GetLoginUserStateCommand.State, GetLoginUserStateCommand>(new GetLoginUserStateCommand(), m => m.ReturnState) != GetLoginUserStateCommand.State.Logined)
                {
                    return;
                }

                var uniteMbNode = commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb,
                }, m => m.ReturnInfo);
            });
        }
    }
}
