/*
 * Turns JSON posted from the report page into a filled report sheet. Each method parses the data,
 * caches it in _cacheBgdData and checks every project, stopping at the first bad one. It reads the
 * settings from GetSettingsCommand and has BuildProjectValueCommand generate simulated values for
 * each project. BuildTable downloads an attached-page template through the API and passes
 * everything to HandleBaoGaoDangCommand. BuildTabletwo writes into the Cell itself and moves
 * overflowing values onto shared attached sheets. Both return a JSON result string and turn
 * exceptions from their try blocks into error results.
 */
using AxCELL50LibU;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using NLog;
using NPOI.HSSF.Record.PivotTable;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia;
using BraroRia.Commands;
using BraroRia.Commands.GongLus;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using BraroRia.GongLus.UserDatas;
using BraroRia.Models;
using BraroRia.Utils;
using GarroRa;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands2.Commons;
using GarroRa.FormWbs1;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Web;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : System.Windows.Forms.Form
    {
        public partial class BaoGaoDangWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Checks run first and return the error for the first project that fails. Only then
            /// are values generated, the template fetched, and the sheet built and saved on the
            /// Cell. An exception thrown while parsing or checking, before the try block, reaches
            /// the caller instead of becoming an error result.
            /// </summary>
            public string BuildTable(string dataString)
            {
                var bgdSetting = BraroRia.GongLus.GongLuUtils.GetBaoGaoDang(Cell);
                var data = JsonConvert.DeserializeObject<BgdDataModel>(dataString, _jsonSettings);
                // The parsed data is cached before the checks, so input that is later rejected is
                // still kept.
                _cacheBgdData = data;
                //基本检查
                foreach (var project in data.Projects)
                {
                    if (project.Amount < 0)
                    {
                        return CreateErrorResult("“" + project.Name + "”的检测点数不能小于0");
                    }
                    // Per-point design values take priority over the single DesignValue; only one
                    // of the two has to be present.
                    if (project.DesignValues?.Count > 0)
                    {
                        if (project.DesignValues.XAny(m => m == null))
                        {
                            return CreateErrorResult("“" + project.Name + "”的设计值不能为空");
                        }
                        // The null check above must run first, because m.Value would throw on a
                        // null entry.
                        if (project.DesignValues.XAny(m => m.Value <= 0))
                        {
                            return CreateErrorResult("“" + project.Name + "”的设计值不能小于等于0");
                        }
                        // One design value per point is required, which keeps the DesignValues[n]
                        // indexing below in range.
                        if (project.DesignValues.Count != project.Amount)
                        {
                            return CreateErrorResult("“" + project.Name + "”的设计值个数和应测点数不一致");
                        }
                    }
                    else
                    {
                        if (project.DesignValue == null)
                        {
                            return CreateErrorResult("“" + project.Name + "”的设计值不能为空");
                        }
                    }

                    if (project.RandomSetting == null)
                    {
                        return CreateErrorResult("“" + project.Name + "”的偏差设置不能为空");
                    }
                }

                //处理数据
                try
                {
                    // This model is the input snapshot saved with the Cell. Capacities whose
                    // Amount is null are left out.
                    var userData = new BaoGaoDangDataModel()
                    {
                        Capacities = data.Capacities.FindAll(m => m.Amount != null).Mapping(m => new BaoGaoDangDataModel.CapacityDataModel() { Name = m.Name, Value = m.Amount.Value }),
                        ProjectDatas = data.Projects.Mapping(m => new BaoGaoDangDataModel.ProjectDataModel()
                        {
                            Number = m.Number,
                            Amount = m.Amount,
                            DesignValue = m.DesignValue,
                            IsAverage = m.IsAverage,
                            AverageValue = m.AverageValue,
                            NameSuffix = m.NameSuffix,
                            UserRandomSetting = m.RandomSetting,
                            UserRandomText = m.UserRandomText,
                            DesignValues = m.DesignValues,
                        })
                    };
                    // This is keyed by project Number and reused both for the value command and
                    // for the saved value data.
                    var projectRandomSettings = data.Projects.MappingDictionary(m => m.Number, m => m.RandomSetting);

                    var settings = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);//配置信息
                    // Precision, pass-rate range and auto-fill flags come from the app settings.
                    // The command returns generated values keyed by project Number.
                    var builProjectValueCommand = new BuildProjectValueCommand()
                    {
                        Config = new BuildProjectValueCommand.ConfigModel()
                        {
                            Less2RandomDecimalDigits = settings.RandomLess2DecimalDigits,
                            RandomDecimalDigits = settings.RandomDecimalDigits,
                            RandomPassPercentStart = settings.RandomPassPercentStart,
                            RandomPassPercentEnd = settings.RandomPassPercentEnd,
                            FillRandom = settings.AutoFillRandom
                        },
                        ProjectInfos = data.Projects.MappingDictionary(m => m.Number, m =>
                        {
                            var designValues = new List<double>();
                            // Builds one design value per point. For example, Amount 3 with
                            // DesignValue 20 and no DesignValues gives [20, 20, 20].
                            for (int n = 0; n < m.Amount; n++)
                            {
                                designValues.Add(m.DesignValues?.Count > 0 ? m.DesignValues[n].Value : m.DesignValue.Value);
                            }
                            return new BuildProjectValueCommand.ProjectInfoModel()
                            {
                                Point = m.Amount,
                                RandomSetting = projectRandomSettings.GetValueOrDefault2(m.Number),
                                DesignValues = designValues
                            };
                        }),
                    };
                    // Each entry holds the generated Value, its OverProof flag and the DesignValue
                    // it was drawn against.
                    var projectValues = _commandSender.SendAndGetResult(builProjectValueCommand, m => m.ReturnProjectValues);//拟测值数据

                    var apiAddress = ConfigUtils.GetConfig("apiUrl") + "/api/";
                    // NodeId and CellId of 0 are sent to ask for the user's stored project
                    // binding; the reply's CellId says whether a template is set up.
                    var mbUserData = _commandSender.SendAndGetResult(new GetUserProjectCommand() { NodeId = 0, CellId = 0, ApiUrl = apiAddress }, m => m.returnUserProject);

                    byte[] cellTemplate = null;
                    // A missing binding or a CellId of 0 ends the method with the
                    // template-not-configured error, and nothing is written.
                    if (mbUserData != null && mbUserData.CellId != 0)
                    {
                        var node = _commandSender.SendAndGetResult(new GetNodeCommand() { Id = mbUserData.NodeId }, m => m.ReturnNode);
                        // The node's current template id takes priority over the stored one. If
                        // the node is missing, the stored CellId is used.
                        long cellId = node?.CellInfoId ?? mbUserData.CellId;
                        // When the node's template has changed, the stored binding is updated to
                        // match before the file is downloaded.
                        if (node != null && node.CellInfoId != mbUserData.CellId)
                        {
                            _commandSender.SendAndGetResult(new UserProjectCommand()
                            {
                                NodeId = node.Id,
                                CellId = cellId,
                                ApiUrl = apiAddress
                            }, m => m.ReturnSuccess);
                        }
                        var cellFileUrl = _commandSender.SendAndGetResult(new GetMbCellFileUrlCommand() { CellInfoId = cellId }, m => m.ReturnCellFileUrl);
                        // The download runs synchronously. A network failure throws and is
                        // reported through the catch below.
                        using (var wc = new WebClient())
                        {
                            cellTemplate = wc.DownloadData(cellFileUrl);
                        }
                    }
                    else
                    {
                        return CreateErrorResult("请先配置模版");
                    }

                    // Filling the sheet is handed off to this command. The callbacks let it fill
                    // attached pages and look up the table name and number only when needed.
                    var commandInfo = new HandleBaoGaoDangCommand()
                    {
                        Cell = Cell,
                        UserData = userData,
                        SubPageFillInfoAction = (subPageCell) =>
                        {
                            // An attached page gets no info filled in when FillInfoAction is not
                            // set.
                            FillInfoAction?.Invoke(subPageCell);
                        },
                        GetTableNameFunc = () => { return _commandSender.SendAndGetResult(new GarroRa.Commands2.Mbs.GetUniteMbNodeCommand { MbNodeId = Info.MbNodeId, OfficialMb = Info.OfficialMb }, m => m.ReturnInfo)?.TableName; },
                        GetTableNumberFunc = () => { return _commandSender.SendAndGetResult(new GarroRa.Commands2.Mbs.GetUniteMbNodeCommand { MbNodeId = Info.MbNodeId, OfficialMb = Info.OfficialMb }, m => m.ReturnInfo)?.TableNumber; },
                        SubPageCellTemplate = cellTemplate,//非标性能参数附表模板
                        ProjectDatas = data.Projects.Mapping(m => new HandleBaoGaoDangCommand.ProjectDataModel()
                        {
                            Number = m.Number,
                            DesignValue = m.DesignValue,
                            ValueCells = projectValues.GetValueOrDefault2(m.Number).Mapping(n => new HandleBaoGaoDangCommand.ValueCellModel() { Value = n.Value, OverProof = n.OverProof, DesignValue = n.DesignValue })
                        }),
                        FailNumberIconType = (FailNumberIconType)settings.FailNumberIcon,
                        GetMbCellFunc = () =>
                        {
                            // This returns null, so the handler gets no template cell through this
                            // path.
                            return null;
                        },
                        AverageDecimalDigits = settings.AverageDecimalDigits
                    };
                    _commandSender.Send(commandInfo);
                    // Saves the input and the generated values with the Cell after the sheet is
                    // filled, so the later reads of _cacheBgdData or GongLuUtils data match what
                    // was drawn.
                    BraroRia.GongLus.GongLuUtils.SaveBaoGaoDangUserData(Cell, userData);
                    BraroRia.GongLus.GongLuUtils.SaveBaoGaoDangUserValueData(Cell, new BaoGaoDangValueDataModel()
                    {
                        Projects = projectValues.Mapping(m => new BaoGaoDangValueDataModel.ProjectDataModel()
                        {
                            Number = m.Key,
                            Values = m.Value.Mapping(n => new BaoGaoDangValueDataModel.ValueModel()
                            {
                                DesignValue = n.DesignValue,
                                Value = n.Value,
                                OverProof = n.OverProof
                            }),
                            RandomSetting = projectRandomSettings.GetValueOrDefault2(m.Key),
                        })
                    });//生成报告单保存的值数据
                    _commandSender.Send(new ShowNotifyCommand());
                }
                catch (Exception ex)
                {
                    // Any failure in generation, download or filling is returned as the exception
                    // message. Steps that already finished, such as a binding update, are not
                    // undone.
                    return CreateErrorResult(ex.Message);
                }
                return CreateSuccessResult();
            }

            /// <summary>
            /// Writes the sheet directly instead of through HandleBaoGaoDangCommand. Values that do
            /// not fit in a project's empty cells go to shared attached sheets. All steps,
            /// including parsing, are inside the try block.
            /// </summary>
            public string BuildTabletwo(string dataString)
            {
                try
                {
                    var data = JsonConvert.DeserializeObject<BgdDataModel>(dataString, _jsonSettings);
                    _cacheBgdData = data;
                    //基本检查
                    foreach (var project in data.Projects)
                    {
                        // A project with only DesignValues gets its first entry copied into
                        // DesignValue, so the null check below passes.
                        if (project.DesignValue == null && project.DesignValues?.Count > 0)
                        {
                            project.DesignValue = project.DesignValues[0];
                        }
                        if (project.Amount < 0)
                        {
                            return CreateErrorResult("“" + project.Name + "”的检测点数不能小于0");
                        }

                        // Unlike BuildTable, a missing RandomSetting or a DesignValues count that
                        // differs from Amount is not rejected. If DesignValues is shorter than
                        // Amount, the indexer below throws and the catch reports it.
                        if (project.DesignValue == null)
                        {
                            return CreateErrorResult("“" + project.Name + "”的设计值不能为空");
                        }
                    }

                    var settings = _commandSender.SendAndGetResult(
                         new GetSettingsCommand(), m => m.ReturnSetting
                     );//配置信息

                    // This is the report layout stored on the Cell; projects are matched to it by
                    // Number.
                    var bgdModel = GongLuUtils.GetBaoGaoDang(Cell);
                    var projectRandomSettings = data.Projects.MappingDictionary(
                            m => m.Number, m => m.RandomSetting
                        );
                    //处理数据
                    var builProjectValueCommand = new BuildProjectValueCommand()
                    {
                        Config = new BuildProjectValueCommand.ConfigModel()
                        {
                            Less2RandomDecimalDigits = settings.RandomLess2DecimalDigits,
                            RandomDecimalDigits = settings.RandomDecimalDigits,
                            RandomPassPercentStart = settings.RandomPassPercentStart,
                            RandomPassPercentEnd = settings.RandomPassPercentEnd,
                            FillRandom = settings.AutoFillRandom
                        },
                        ProjectInfos = data.Projects.MappingDictionary(m => m.Number, m =>
                        {
                            // A project with no entry gets a null random setting.
                            projectRandomSettings.TryGetValue(m.Number, out var randomSetting);
                            var designValues = new List<double>();
                            for (int i = 0; i < m.Amount; i++)
                            {
                                double designValue = m.DesignValues?.Count > 0 ? m.DesignValues[i].Value : m.DesignValue.Value;
                                designValues.Add(designValue);
                            }
                            return new BuildProjectValueCommand.ProjectInfoModel()
                            {
                                Point = m.Amount,
                                RandomSetting = randomSetting,
                                DesignValues = designValues
                            };
                        }),
                    };
                    var projectValues = _commandSender.SendAndGetResult(
                            builProjectValueCommand, m => m.ReturnProjectValues
                        );//拟测值数据

                    // 获取模板
                    var cellTemplate = this.GetSubPageTemplateFromCurrentProject();
                    // The template is checked after the values are generated but before anything
                    // is written to the sheet.
                    if (cellTemplate == null)
                    {
                        return CreateErrorResult("请先配置模版");
                    }
                    // 是否需要附页
                    var needSubPage = false;
                    // This pre-pass uses the same overflow test as the main loop, so the shared
                    // attached sheet exists before the first project that needs it.
                    foreach (var project in data.Projects)
                    {
                        var bgdProject = bgdModel.Projects.Find(p => p.Number == project.Number);
                        // A project with no matching layout entry or no RandomArea cannot
                        // overflow, and it is skipped again in the main loop.
                        if (bgdProject == null || bgdProject.RandomArea == null)
                            continue;
                        var emptyCount = this.CountEmptyCellsInArea(bgdProject);
                        if (project.Amount > emptyCount)
                        {
                            needSubPage = true;
                            break;
                        }
                    }
                    // This stays -1 when no project overflows. In that case every project either
                    // fits or is skipped, so the index is never used.
                    int sharedSubIndex = -1;
                    if (needSubPage)
                    {
                        sharedSubIndex = GetOrCreateSharedSubSheet(bgdModel, cellTemplate);
                        if (sharedSubIndex < 0)
                            return CreateErrorResult("创建附表页失败");
                    }

                    foreach (var project in data.Projects)
                    {
                        // A project for which no values were generated writes nothing.
                        projectValues.TryGetValue(project.Number, out var vals);
                        if (vals == null)
                            continue;

                        // 设计值列表
                        var designLines = project.DesignValues;
                        // Without per-point design values, the single DesignValue becomes a
                        // one-line list.
                        if (designLines == null)
                        {
                            designLines = new List<double?> { project.DesignValue };
                        }

                        var myPr = bgdModel.Projects.Find(p => p.Number == project.Number);
                        if (myPr == null || myPr.RandomArea == null)
                            continue;

                        var emptyCount = this.CountEmptyCellsInArea(myPr);//计算空单元格数量
                        // For example, Amount 12 with 8 empty cells goes to attached pages, while
                        // Amount 8 with 8 empty cells fills the cells in place.
                        bool isSubPage = project.Amount > emptyCount;
                        if (!isSubPage)
                        {
                            this.FillIntoEmptySlots(myPr, designLines, vals, settings.RandomDecimalDigits);
                            continue;
                        }
                        // When a project overflows, its area on the main sheet shows the design
                        // value and the average. Its individual values go to attached pages.
                        this.MergeAreaAndWriteSeeAttached(myPr);
                        this.FillDesignValue(myPr, designLines);
                        this.FillAverageValue(myPr, vals, settings.AverageDecimalDigits);
                        // sharedSubIndex carries over between projects, so each overflowing
                        // project continues after the rows already used on the latest attached
                        // sheet.
                        int subSheetRow = this.FindSubSheetLastDataRow(sharedSubIndex);
                        // Free rows are counted up to row 28, and each row is taken to hold 10
                        // values. For example, a last data row of 20 gives remaining 8 and maxWrim
                        // 80.
                        int remaining = 28 - subSheetRow;
                        int maxWrim = remaining * 10;

                        // All values fit on the current attached sheet only when both the value
                        // capacity and the free rows for the distinct design values are enough.
                        if (maxWrim >= vals.Count && remaining >= designLines.XDistinct().Count)
                        {
                            this.AppendDataToSubSheet(
                            myPr, vals, sharedSubIndex, settings.RandomDecimalDigits, designLines);
                            continue;
                        }

                        // This is the negation of the check above, so it always runs when reached.
                        if (maxWrim < vals.Count || remaining < designLines.XDistinct().Count)
                        {
                            // When the values or the design values do not fit, only as many
                            // distinct design values as there are free rows are written here. The
                            // values are limited to those design values and capped at maxWrim.
                            var partialDesignValues = designLines.XDistinct();
                            if (remaining < designLines.XDistinct().Count)
                            {
                                partialDesignValues = designLines.XDistinct().Take(remaining);
                            }
                            // Values are kept in their order; only those whose design value is
                            // among the ones written on this sheet are taken.
                            var partialVals = vals.FindAll(m => partialDesignValues.Contains(m.DesignValue)).Take(maxWrim);
                            // The values written here are removed and maxWrim is reset so the
                            // Skip below starts at the first value not yet placed. Fewer than
                            // maxWrim are written when the design-value filter leaves fewer values.
                            vals = vals.FindAll(m => !partialVals.Contains(m));
                            maxWrim = 0;
                            // 写入当前附页
                            this.AppendDataToSubSheet(
                                myPr, partialVals, sharedSubIndex, settings.RandomDecimalDigits, partialDesignValues);

                        }
                        //写不同的附页
                        var restVals = vals.Skip(maxWrim);
                        // Design values already written are skipped. For example, with distinct
                        // [20, 25, 30] and remaining 2, only [30] goes on.
                        var restDesignValues = designLines.XDistinct().Skip(remaining);
                        // When all design values fit but the values did not, the last distinct
                        // design value labels the overflow pages. For example, [20, 25] with
                        // remaining 8 gives [25].
                        if (restDesignValues.Count <= 0)
                        {
                            var value = designLines.XDistinct().LastOrDefault();
                            restDesignValues = new List<double?>() { value };
                        }
                        // Each pass fills one attached page and moves both lists past what was
                        // written. For example, 400 remaining values take passes of 180, 180 and
                        // 40.
                        while (restVals.Count > 0)
                        {
                            //写入附表数据
                            sharedSubIndex = EnsureSubSheetCapacity(myPr, sharedSubIndex, cellTemplate, restVals, restDesignValues);
                            // A negative index means no sheet was available. The method stops
                            // there, and pages already written stay in the Cell.
                            if (sharedSubIndex < 0)
                                return CreateErrorResult("创建附表页失败");
                            var pageValues = restVals.Take(180);
                            // 18 design values per page with 10 values per row matches the
                            // 180-value page size.
                            var pageDesignValues = restDesignValues.Take(18);
                            this.AppendDataToSubSheet(
                              myPr, pageValues, sharedSubIndex, settings.RandomDecimalDigits, pageDesignValues);
                            restVals = restVals.Skip(pageValues.Count);
                            restDesignValues = restDesignValues.Skip(pageDesignValues.Count);
                        }
                    }

                    // 保存主数据
                    SavePartialUserData(data);
                    // Input and values are saved only after every project is written. An early
                    // return above leaves the sheet changed but these saves not made.
                    SavePartialUserValueData(data, projectValues);

                    _commandSender.Send(new ShowNotifyCommand());

                    return CreateSuccessResult();
                }
                catch (Exception ex)
                {
                    // Every failure, including bad JSON or a design-value list that is too short,
                    // comes back as the exception message instead of being thrown.
                    return CreateErrorResult(ex.Message);
                }
            }
        }
    }
}
