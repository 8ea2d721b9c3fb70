/*
 * Fills the evaluation table from the selected tables and sends all gathered values in one command
 * after the last table. Each table's reports, info record, settings and table cell bytes are
 * fetched in turn. When the table has a stored setting and no reports, values come from that
 * setting and the cell. Otherwise values come from the JSON design values inside its reports,
 * matched against the form's evaluation-table projects. Numeric cells and text cells build up
 * across all tables, and each table's cell is released before the next one is read. The dialog is
 * closed once the loop ends without an early return.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using BraroRia.Commands.GongLus;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using BraroRia.GongLus.UserDatas;
using BraroRia.Models;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.Sjbconfig;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using GarroRa.Utils;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : Form
    {
        public partial class PingDingBiaoWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Runs through every chosen table in order. Project values and text cells build up in
            /// lists shared across iterations. On the last iteration it builds and sends one
            /// HandlePingDingBiaoTwoCommand. A null list shows a prompt and returns. An empty list
            /// skips the loop and goes straight to closing the dialog.
            /// </summary>
            private void SelectNodes(List<InfoModel> infoIds)
            {
                if (infoIds == null)
                {
                    MessageBoxDialog.Show("请选择表格", "提示", MessageBoxButtons.OK);
                    return;
                }

                // Counts the tables handled so far. The send step runs only when this counter
                // reaches infoIds.Count, which happens on the final iteration.
                var z = 0;
                // Project values keyed by project Number, merged across all tables. A Number first
                // seen creates an entry, and later tables append to it.
                var gatheredProjects = new List<HandlePingDingBiaoCommand.ProjectValuesModel>();
                // Text results such as pass or conformity wording, gathered across all tables and
                // later sent apart from the numeric cells.
                var textCells = new List<HandlePingDingBiaoCommand.ValueCellTextModel>();
                var reportInfoIds = new List<long>();
                foreach (var item in infoIds)
                {
                    // The id list is cleared and refilled, so each report query asks for the
                    // current table only.
                    reportInfoIds.Clear();
                    reportInfoIds.Add(item.Id);
                    var infoReports = _commandSender.SendAndGetResult<List<InfoReportModel>, GetInfoReportCommand>(
                        new GetInfoReportCommand() { InfoIds = reportInfoIds }, m => m.ReturnInfoReports);

                    var info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                    new GetInfoCommand() { InfoId = item.Id }, m => m.ReturnInfo);

                    // Settings are fetched on every iteration, but only the copy from the last
                    // iteration supplies FailNumberIcon to the final command.
                    var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                    // The table cell file is loaded by the id of the freshly fetched info record.
                    // The same bytes feed both the parsed cell and the stored report setting
                    // below.
                    var data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand() { InfoId = info.Id, CellFileType = GarroRa.Models.InfoCellFileType.Table }, m => m.ReturnCellData);

                    // The parsed cell is released in the finally block, so the try starts right
                    // after it exists.
                    var cell = CellUtils.GetCell(data);
                    var infoSetting = GetBaoGaoDangInfo(data);

                    z = z + 1;
                    try
                    {
                        // The stored-setting path runs only when the table carries a setting and
                        // has no reports. A table with neither still falls into the else branch,
                        // but without reports it adds nothing there.
                        if (infoSetting.Setting != null && infoReports.Count == 0)
                        {
                            var setValues = new List<BaoGaoDangValueDataModel.ValueModel>();
                            setValues.Clear();
                            foreach (var xitem in infoSetting.Setting.Projects)
                            {
                                var setNo = xitem.Number;
                                // The parsed number is not used further on this path.
                                var xnumber = InspectionGroupingUtils.TryParseNumber(xitem.No);
                                // Stored value data for the project with the same Number. Without
                                // it the project adds nothing, even when the cell has values for
                                // it.
                                var xprojectData = infoSetting.ValueData?.Projects?.Find(m => m.Number == setNo);

                                // Reads the user values at this project's positions in the cell.
                                // The result may be null, so both uses below check for that.
                                var itemValues = GongLuUtils.GetBaoGaoDangUserValuePostionData(cell, xitem.Number);
                                if (itemValues != null)
                                {
                                    // Only entries on even rows are kept. For example, rows 2, 3
                                    // and 4 keep 2 and 4.
                                    setValues.AddRange(itemValues.FindAll(m => m.Row % 2 == 0));
                                }

                                if (xprojectData != null)
                                {
                                    // The user's own project data gives the design value, name
                                    // suffix and random text. It may be missing, so every use is
                                    // null-conditional.
                                    var cInfo = infoSetting.UserData?.ProjectDatas?.Find(m => m.Number == setNo);
                                    var valueds = gatheredProjects.Find(m => m.Number == setNo);
                                    // Defaults to the values saved in the value data. These are
                                    // replaced by the cell's even-row values whenever the cell
                                    // returned any.
                                    var vals = xprojectData.Values.Mapping(m => new HandlePingDingBiaoCommand.ValueCellModel() { Value = m.Value, DesignValue = m.DesignValue, OverProof = m.OverProof });
                                    if (itemValues != null && itemValues.Count > 0)
                                    {
                                        var fir = 2;
                                        // Same even-row filter as above. With cell rows 4, 5 and
                                        // 6, the project's cells become the values from rows 4 and
                                        // 6.
                                        vals = itemValues.FindAll(m => m.Row % fir == 0).Mapping(m => new HandlePingDingBiaoCommand.ValueCellModel() { Value = m.Value, DesignValue = m.DesignValue, OverProof = m.OverProof });
                                    }

                                    // A project Number seen for the first time gets a new entry. A
                                    // Number already gathered from an earlier table has its design
                                    // value and suffix joined with += and its cells appended.
                                    if (valueds == null)
                                    {
                                        gatheredProjects.Add(new HandlePingDingBiaoCommand.ProjectValuesModel()
                                        {
                                            Number = setNo,
                                            DesignValue = cInfo?.DesignValue,
                                            NameSuffix = cInfo?.NameSuffix,
                                            RandomText = xitem.ValueDescription + cInfo?.UserRandomText,
                                            IsPercentyRandom = xprojectData.RandomSetting?.IsPercenty ?? false,
                                            ValueCells = vals
                                        });
                                    }
                                    else
                                    {
                                        valueds.DesignValue += cInfo?.DesignValue;
                                        valueds.NameSuffix += cInfo?.NameSuffix;
                                        valueds.ValueCells.AddRange(vals);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Report path. The evaluation-table projects come from the form's Cell
                            // property, not the local cell parsed from this table.
                            var pingDingBiao = GongLuUtils.GetPingDingBiao(Cell, false);
                            var pooledValues = new List<BaoGaoDangValueDataModel.ValueModel>();
                            pooledValues.Clear();
                            // Position of a project within a run of consecutive projects with the
                            // same parsed No. For example, Nos 1, 1, 1, 2 give types 0, 1, 2, 0.
                            // Report entries are matched on both number and this type.
                            int types = 0;
                            // Zero marks that no number has been seen yet, so the first project
                            // only records its number and keeps type 0.
                            double? saNumber = 0;
                            foreach (var pm in pingDingBiao.Projects)
                            {
                                var saParameName = pm.Number;
                                var xsaNumber = InspectionGroupingUtils.TryParseNumber(pm.No);
                                if (saNumber == 0)
                                {
                                    saNumber = xsaNumber;
                                }
                                else
                                {
                                    // The same number as the previous project moves on to the next
                                    // type index. A new number restarts counting at 0.
                                    if (saNumber == xsaNumber)
                                    {
                                        types += 1;
                                    }
                                    else
                                    {
                                        if (saNumber != xsaNumber)
                                        {
                                            saNumber = xsaNumber;
                                            types = 0;
                                        }
                                    }
                                }
                                // Values found for this project across all of the table's reports.
                                // They are moved into pooledValues after the reports are scanned.
                                var inspectModels = new List<BaoGaoDangValueDataModel.ValueModel>();
                                inspectModels.Clear();
                                if (infoReports.Count > 0)
                                {
                                    foreach (var mitem in infoReports)
                                    {
                                        // The report's design-value JSON maps an integer key to a
                                        // dictionary of named design entries.
                                        var json = mitem.DesingValue;

                                        Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>> dictionary = null;

                                        // Empty or unparsable JSON leaves the dictionary null, and
                                        // the report is skipped instead of failing the whole
                                        // table.
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(json))
                                            {
                                                dictionary = JsonConvert.DeserializeObject<Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>>>(json);
                                            }
                                        }
                                        catch
                                        {
                                            dictionary = null;
                                        }

                                        if (dictionary == null)
                                        {
                                            continue;
                                        }

                                        foreach (var mKeyValuePair in dictionary)
                                        {
                                            // Entries under a positive key are treated as
                                            // main-table data: text matches become Zhubiao 1 cells
                                            // and there is no rule processing. Keys of zero or
                                            // less go to the else branch with a longer word list
                                            // and rule handling.
                                            if (mKeyValuePair.Key > 0)
                                            {
                                                // Keeps only entries whose number equals this
                                                // project's parsed No and whose type equals the
                                                // current type index.
                                                var filtered = mKeyValuePair.Value.XFindAll(x =>
                                                {
                                                    var val = x.Value;
                                                    return val.number == xsaNumber && val.type == types;
                                                });
                                                foreach (var itemthree in filtered)
                                                {
                                                    //质量检验评定数据处理
                                                    var _Words = new List<string>();
                                                    _Words.Add("超声");
                                                    _Words.Add("类");
                                                    _Words.Add("符合要求");
                                                    _Words.Add("符合设计要求");
                                                    _Words.Add("符合设计及规范要求");
                                                    _Words.Add("三维检测报告");
                                                    _Words.Add("无");
                                                    _Words.Add("检验合格");
                                                    bool isNumeric = true;
                                                    // A value containing any of these words becomes a
                                                    // text cell and is not treated as a number. One
                                                    // value can match several words, but the Contains
                                                    // check stops the same model from being added twice
                                                    // wherever the model's equality counts them as
                                                    // equal.
                                                    foreach (var word in _Words)
                                                    {
                                                        if (itemthree.Value.value.Contains(word))
                                                        {
                                                            var textCell = new HandlePingDingBiaoCommand.ValueCellTextModel() { Number = saParameName, Value = itemthree.Value.value, DesignValue = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueDesign) ?? 0, MbId = info.MbNodeId, TypeId = types, Zhubiao = 1 };
                                                            if (!textCells.Contains(textCell))
                                                            {
                                                                textCells.Add(textCell);
                                                            }
                                                            isNumeric = false;
                                                        }
                                                    }
                                                    if (isNumeric)
                                                    {
                                                        bool over = false;
                                                        // Without a deviation string the value is never
                                                        // marked over.
                                                        if (!string.IsNullOrEmpty(itemthree.Value.valueDeviation))
                                                        {
                                                            var val = InspectionGroupingUtils.TryParseDeviation(itemthree.Value.valueDeviation);
                                                            double deviation = val.GetValueOrDefault();
                                                            var big = InspectionGroupingUtils.TryParseDeviation(itemthree.Value.valueMinMaxDeviation);
                                                            double deviationLimit = big.GetValueOrDefault();
                                                            // The limit is compared only when it is present and
                                                            // has no characters in the CJK ideograph range. A
                                                            // limit written in words is skipped. For example,
                                                            // deviation 5 against limit 3 sets over; deviation 2
                                                            // does not.
                                                            if (!string.IsNullOrEmpty(itemthree.Value.valueMinMaxDeviation) && !Regex.IsMatch(itemthree.Value.valueMinMaxDeviation, @"[一-\u9fa5]"))
                                                            {
                                                                if (deviation > deviationLimit)
                                                                {
                                                                    over = true;
                                                                }
                                                            }
                                                        }

                                                        var matchedProject = new PingDingBiaoProject();
                                                        // Counts projects whose No, with triangle marks
                                                        // removed, equals the entry's number. For example,
                                                        // Nos "3" and "△3" both count toward number 3.
                                                        var number = pingDingBiao?.Projects?.FindAll(p => p.No.Replace("△", "") == itemthree.Value.number.ToString())?.Count;
                                                        if (number > 1)
                                                        {
                                                            // When several projects share the number, the code
                                                            // picks the one whose Number is unchanged after its
                                                            // last character is replaced by type+1. That means
                                                            // the last character already equals type+1. For
                                                            // example, type 1 picks a Number ending in "2".
                                                            matchedProject = pingDingBiao?.Projects?.Find(p => p.No.Replace("△", "") == itemthree.Value.number.ToString() && p.Number == p.Number.Replace(p.Number.Substring(p.Number.Length - 1), (itemthree.Value.type + 1).ToString()));
                                                        }
                                                        else
                                                        {
                                                            matchedProject = pingDingBiao?.Projects?.Find(p => p.No.Replace("△", "") == itemthree.Value.number.ToString());
                                                        }

                                                        double? value = null;
                                                        // Measured-value projects take the parsed measured
                                                        // text, but only when it is not empty. Everything
                                                        // else, or a blank measured text, falls back to the
                                                        // preferred deviation value.
                                                        if (matchedProject != null && matchedProject.FrameType == PingDingBiaoFrameType.MeasuredValue && !string.IsNullOrEmpty(itemthree.Value.valueMeasured))
                                                        {
                                                            value = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueMeasured);
                                                        }
                                                        else
                                                        {
                                                            value = GetPreferredDeviationValue(itemthree.Value, null);
                                                        }

                                                        // Each numeric result keeps its sheet, row and
                                                        // column, and is tagged with the project Number so
                                                        // it can later be grouped with pooledValues.FindAll.
                                                        var valueModel = new BaoGaoDangValueDataModel.ValueModel()
                                                        {
                                                            Number = saParameName,
                                                            Sheet = itemthree.Value.sheet,
                                                            Row = itemthree.Value.row,
                                                            Col = itemthree.Value.col,
                                                            Value = value,
                                                            DesignValue = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueDesign) ?? 0,
                                                            OverProof = over
                                                        };
                                                        inspectModels.Add(valueModel);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Same number-and-type filter as the positive-key
                                                // branch.
                                                var filtered = mKeyValuePair.Value.XFindAll(x =>
                                                {
                                                    var val = x.Value;
                                                    return val.number == xsaNumber && val.type == types;
                                                });
                                                foreach (var itemthree in filtered)
                                                {
                                                    //质量检验评定数据处理
                                                    var _Words = new List<string>();
                                                    _Words.Add("超声");
                                                    _Words.Add("类");
                                                    _Words.Add("密实");
                                                    _Words.Add("符合要求");
                                                    _Words.Add("符合设计要求");
                                                    _Words.Add("符合设计及规范要求");
                                                    _Words.Add("满足设计要求");
                                                    _Words.Add("三维检测报告");
                                                    _Words.Add("无");
                                                    _Words.Add("检验合格");

                                                    // The last word is contained in several earlier
                                                    // words, so a value that already matched one of them
                                                    // is kept from matching again by the _WordsNot check
                                                    // below.
                                                    _Words.Add("合格");

                                                    // Stays true only while no text word or rule has
                                                    // claimed the value. A true flag after these steps
                                                    // adds the value as a numeric cell.
                                                    bool beJudge = true;
                                                    var _WordsNot = new List<string>();
                                                    foreach (var item_filter in _Words)
                                                    {
                                                        // Both branches add the same Zhubiao 0 text cell.
                                                        // Either way, recording the value in _WordsNot stops
                                                        // later words that it contains from adding it again
                                                        // for this entry.
                                                        if (itemthree.Value.value.Contains(item_filter) && _WordsNot.FindAll(x => x.Contains(item_filter)).Count == 0 && itemthree.Value.value == item_filter)
                                                        {
                                                            var textCell = new HandlePingDingBiaoCommand.ValueCellTextModel() { Number = saParameName, Value = itemthree.Value.value, DesignValue = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueDesign) ?? 0, MbId = info.MbNodeId, TypeId = types, Zhubiao = 0 };
                                                            if (!textCells.Contains(textCell))
                                                            {
                                                                textCells.Add(textCell);
                                                            }
                                                            _WordsNot.Add(itemthree.Value.value);
                                                            beJudge = false;
                                                        }
                                                        else
                                                        {
                                                            if (itemthree.Value.value.Contains(item_filter) && _WordsNot.FindAll(x => x.Contains(item_filter)).Count == 0)
                                                            {
                                                                var textCell = new HandlePingDingBiaoCommand.ValueCellTextModel() { Number = saParameName, Value = itemthree.Value.value, DesignValue = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueDesign) ?? 0, MbId = info.MbNodeId, TypeId = types, Zhubiao = 0 };
                                                                if (!textCells.Contains(textCell))
                                                                {
                                                                    textCells.Add(textCell);
                                                                }
                                                                _WordsNot.Add(itemthree.Value.value);
                                                                beJudge = false;
                                                            }
                                                        }
                                                    }
                                                    // The exclusion list is reset so the next entry
                                                    // starts without exclusions.
                                                    _WordsNot.Clear();

                                                    // 获取MbModel
                                                    var xmodel = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(new GetMbNodeCommand() { NodeId = mitem.MbId }, m => m.ReturnNode);
                                                    // The split-rule config is fetched for every value,
                                                    // as is the template node just above. If it is
                                                    // missing, a prompt is shown and the whole method
                                                    // returns. The finally block still releases the
                                                    // cell, but the dialog is not closed.
                                                    var Sjbconfig = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);

                                                    if (Sjbconfig == null)
                                                    {
                                                        MessageBoxDialog.Show("没有配置分割规则，请联系管理员配置", "提示", MessageBoxButtons.OK);
                                                        return;
                                                    }

                                                    // The rule is chosen by the template node's title. A
                                                    // match hands the value to ProcessValueByRule
                                                    // together with the shared lists, and that method
                                                    // may clear beJudge through the ref argument.
                                                    var matchedRule = FindRuleByTitle(xmodel.Title, Sjbconfig.SjbValue);
                                                    if (matchedRule != null )
                                                    {
                                                        ProcessValueByRule(matchedRule, xmodel.Title, saParameName, itemthree.Value, info, types,
                                                            inspectModels, textCells, pm, ref beJudge, infoSetting);
                                                    }

                                                    if (beJudge)
                                                    {
                                                        var over = false;
                                                        var val = InspectionGroupingUtils.TryParseDeviation(itemthree.Value.valueDeviation);
                                                        double Value = val.GetValueOrDefault();
                                                        // Here "over" means outside the project's random
                                                        // range, not above a deviation limit. With MinValue
                                                        // -5 and MaxValue 5, a deviation of 7 is over.
                                                        // Without a random setting nothing is marked over.
                                                        if (pm.RandomSetting != null)
                                                        {
                                                            if (Value < pm.RandomSetting.MinValue || Value > pm.RandomSetting.MaxValue)
                                                            {
                                                                over = true;
                                                            }
                                                        }

                                                        var matchedProject = new PingDingBiaoProject();
                                                        var number = pingDingBiao?.Projects?.FindAll(p => p.No.Replace("△", "") == itemthree.Value.number.ToString())?.Count;
                                                        if (number > 1)
                                                        {
                                                            matchedProject = pingDingBiao?.Projects?.Find(p => p.No.Replace("△", "") == itemthree.Value.number.ToString() && p.Number == p.Number.Replace(p.Number.Substring(p.Number.Length - 1), (itemthree.Value.type + 1).ToString()));
                                                        }
                                                        else
                                                        {
                                                            matchedProject = pingDingBiao?.Projects?.Find(p => p.No.Replace("△", "") == itemthree.Value.number.ToString());
                                                        }

                                                        double? value = null;
                                                        // Unlike the main-table branch, the measured text is
                                                        // parsed here even when it is empty.
                                                        if (matchedProject != null && matchedProject.FrameType == PingDingBiaoFrameType.MeasuredValue)
                                                        {
                                                            value = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueMeasured);
                                                        }
                                                        else
                                                        {
                                                            value = GetPreferredDeviationValue(itemthree.Value, null);
                                                        }

                                                        var valueModel = new BaoGaoDangValueDataModel.ValueModel()
                                                        {
                                                            Number = saParameName,
                                                            Sheet = itemthree.Value.sheet,
                                                            Row = itemthree.Value.row,
                                                            Col = itemthree.Value.col,
                                                            Value = value,
                                                            DesignValue = InspectionGroupingUtils.TryParseDesign(itemthree.Value.valueDesign) ?? 0,
                                                            OverProof = over
                                                        };
                                                        inspectModels.Add(valueModel);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // This project's values from every report of the table join
                                    // the pool used to build project entries below.
                                    pooledValues.AddRange(inspectModels);
                                }
                            }

                            // An empty pool adds no project entries, even when text cells were
                            // gathered.
                            if (pooledValues.Count > 0)
                            {
                                // Every evaluation-table project gets an entry, even one with no
                                // cells of its own.
                                foreach (var opg in pingDingBiao.Projects)
                                {
                                    var optNo = opg.Number;
                                    var existingProject = gatheredProjects.Find(m => m.Number == optNo);
                                    var projectCells = pooledValues.FindAll(m => m.Number == optNo).Mapping(m => new HandlePingDingBiaoCommand.ValueCellModel() { Value = m.Value, DesignValue = m.DesignValue, OverProof = m.OverProof });

                                    // The design value comes from the project's first cell, or
                                    // else from the first pooled value. For example, a project
                                    // with no cells takes the design value of whichever value was
                                    // pooled first.
                                    var designValue = projectCells.Count > 0 ? projectCells.FirstOrDefault().DesignValue : pooledValues.FirstOrDefault().DesignValue;
                                    if (existingProject == null)
                                    {
                                        gatheredProjects.Add(new HandlePingDingBiaoCommand.ProjectValuesModel()
                                        {
                                            Number = optNo,
                                            DesignValue = designValue,
                                            NameSuffix = "",
                                            RandomText = "",
                                            IsPercentyRandom = false,
                                            ValueCells = projectCells
                                        });
                                    }
                                    else
                                    {
                                        // A Number already gathered from an earlier table has its
                                        // design value combined with += and its cells appended.
                                        // The null suffix is then replaced by an empty string.
                                        existingProject.DesignValue += designValue;
                                        existingProject.NameSuffix = (existingProject.NameSuffix) ?? "";
                                        existingProject.ValueCells.AddRange(projectCells);
                                    }
                                }
                            }
                        }

                        // Runs only after the last table and only if anything was gathered. The
                        // gathered lists are copied into the second command's model types.
                        if (z == infoIds.Count && (gatheredProjects.Count > 0 || textCells.Count > 0))
                        {
                            var ProjectValues = new List<HandlePingDingBiaoTwoCommand.ProjectValuesModel>();
                            foreach (var setValues in gatheredProjects)
                            {
                                var projectValue = new HandlePingDingBiaoTwoCommand.ProjectValuesModel();
                                projectValue.Number = setValues.Number;
                                projectValue.DesignValue = setValues.DesignValue;
                                projectValue.NameSuffix = setValues.NameSuffix;
                                projectValue.RandomText = setValues.RandomText;
                                projectValue.IsPercentyRandom = setValues.IsPercentyRandom;
                                var itemValues = new List<HandlePingDingBiaoTwoCommand.ValueCellModel>();
                                foreach (var valueCell in setValues.ValueCells)
                                {
                                    var Values = new HandlePingDingBiaoTwoCommand.ValueCellModel();
                                    // Cells whose value could not be parsed stay null and are
                                    // dropped here, so a project can end up with fewer cells than
                                    // were gathered.
                                    if (valueCell.Value == null)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        Values.Value = valueCell.Value;
                                        Values.DesignValue = valueCell.DesignValue;
                                        Values.OverProof = valueCell.OverProof;
                                        itemValues.Add(Values);
                                    }
                                }
                                projectValue.ValueCells = itemValues;
                                ProjectValues.Add(projectValue);
                            }
                            var valueCellModels = new List<HandlePingDingBiaoTwoCommand.ValueCellTextModel>();
                            foreach (var valSettings in textCells)
                            {
                                // Text cells whose value is exactly "/" are left out of the
                                // command.
                                if (string.Equals(valSettings.Value, "/"))
                                {
                                    continue;
                                }
                                else
                                {
                                    var values = new HandlePingDingBiaoTwoCommand.ValueCellTextModel();
                                    values.Number = valSettings.Number;
                                    values.Value = valSettings.Value;
                                    values.DesignValue = valSettings.DesignValue;
                                    values.MbId = valSettings.MbId;
                                    values.TypeId = valSettings.TypeId;
                                    values.Zhubiao = valSettings.Zhubiao;
                                    valueCellModels.Add(values);
                                }
                            }
                            byte[] BaoGaoCellData = null;
                            // The sub-page template comes from a fixed node id. A missing node
                            // shows a prompt and returns without sending, and the dialog is not
                            // closed.
                            var subPageNode = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(new GetMbNodeCommand() { NodeId = 1984207635561582592 }, m => m.ReturnNode);
                            if (subPageNode != null)
                            {
                                // A missing or zero CellInfoId skips the download. The command is
                                // then sent with a null template, as it is when no URL comes back.
                                var cellInfoId = subPageNode.CellInfoId ?? 0;
                                if (cellInfoId > 0)
                                {
                                    var BaoGaoCellUrl = _commandSender.SendAndGetResult<string, GetMbCellFileUrlCommand>(new GetMbCellFileUrlCommand() { CellInfoId = cellInfoId }, m => m.ReturnCellFileUrl);
                                    if (BaoGaoCellUrl != null)
                                    {
                                        using (var webClient = new WebClient())
                                        {
                                            // The template bytes are downloaded synchronously, so
                                            // the form waits until the transfer completes.
                                            BaoGaoCellData = webClient.DownloadData(BaoGaoCellUrl);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MessageBoxDialog.Show("未配置评定表附表模板", "提示", MessageBoxButtons.OK);
                                return;
                            }

                            // Text cells are passed through MergeDetectTypeTextModels before
                            // sending. The command receives only the merged list.
                            var newValueCellTextModels = MergeDetectTypeTextModels(valueCellModels);
                            
                            // The form's Cell is filled through this command, using the icon style
                            // from the settings fetched last and the optional sub-page template.
                            _commandSender.Send(new HandlePingDingBiaoTwoCommand()
                            {
                                Cell = Cell,
                                FailNumberIconType = (FailNumberIconType)setting.FailNumberIcon,
                                ProjectValues = ProjectValues,
                                ValueCellTextModels = newValueCellTextModels,
                                FillInfoAction = FillInfoAction,
                                SubPageCellTemplate= BaoGaoCellData,
                                tableName=TableName,
                                tableNumber=TableNumber
                            });

                            _commandSender.Send(new ShowNotifyCommand());
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception stops the remaining tables and skips closing the dialog.
                        // The finally block still releases this table's cell.
                        MessageBoxDialog.Show(e.Message, "提示", MessageBoxButtons.OK);
                        return;
                    }
                    finally
                    {
                        //释放单元格
                        if (cell != null)
                        {
                            // The cell is released on success, on an error and on an early
                            // return. It is then set to null so it cannot be released twice.
                            CellUtils.Release(cell); cell = null;
                        }
                    }
                }
                // Closes the dialog once all tables have been handled. An error or the early
                // returns above skip this step.
                _interactor.CloseAction();
            }
        }
    }
}
