/*
 * Extracts inspection results in bulk from the table documents directly under the selected tree
 * node and uploads them as info reports. The click handler gathers the child InfoModels and keeps
 * those whose template node title contains either of two marker strings. Inside a progress task it
 * then loads each table, groups every sheet by columns and rows, and derives measured, design and
 * allowed-deviation values. Sheet 0 and the other sheets are paired into ProjectDesignValueModel
 * rows by separate rule sets, and these rows are serialized next to the raw measured values. The
 * reports are queued for add or update, sent in batches of ten, and the success and failure counts
 * are shown in a notification.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using Newtonsoft.Json;
using NortaNia;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using GarroRa.Commands;
using GarroRa.Commands.Apis;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using SyroRex.WinForm.Forms.ToastNotifications;
using NLog;
using SyroRex;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form
        , ICommandHandler<RefreshCommand>
        , ICommandHandler<SearchCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<ShowWbstwoSelectorCommand>
        , ICommandHandler<ShowWbsthreeSelectorCommand>
        , ICommandHandler<ExportSummaryCommand>
        , ICommandHandler<ExportCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>

        , IEventHandler<UpdateInfoStateEvent>
    {


        //表格中操作批量删除 批量提取检验结果
        private void ToolBatchGetResult_Click(object sender, EventArgs e)
        {
            //当前节点
            var current_node = WbsTreeView.CurrentNode;
            // CurrentNode is null when nothing is selected. The handler then returns without a
            // progress window or a notice.
            if (current_node==null)
            {
                return; 
            } 
            //当前节点所以直属子节点
            IEnumerable<TreeNode> node_childs = TreeNodeUtils.GetChildNodes(current_node);

            //所有表格类型资料
            List<InfoModel> infoModels = node_childs.XFindAll(n => n.Tag is InfoModel && !(n.Parent.Tag is WbsNodeFolder)).
                                        Mapping(n => (InfoModel)n.Tag); //批量获取时，只判断当前节点直接下属的子节点是否是表格类型资料

            // A child qualifies only when its Tag is an InfoModel and its parent's Tag is not a
            // WbsNodeFolder, so items under a folder node are left out. With no qualifying item
            // the handler returns before any progress window or notice appears.
            if (infoModels.Count == 0)
            {
                return;
            }

            // Composite format for the final notice. Placeholder 0 takes success_id.Count and
            // placeholder 1 takes error_id.Count, both read after ProgressTaskForm.Start returns.
            string msg = "成功获取{0}条，失败{1}条";

            // An info ID is added here as soon as its report is queued for add or update, before
            // anything is sent. The error delegate of the progress task takes back the IDs whose
            // reports were never sent.
            List<long> success_id = new List<long>(); //成功ID
            // Failed info IDs are kept as strings so they can be joined straight into the log
            // message. The list is filled both by per-info extraction failures and by the error
            // delegate.
            List<string> error_id = new List<string>(); //失败ID
            // Reports for infos that had no existing report. They are sent later through
            // AddBranchInfoReportCommand in batches of ten.
            List<InfoReportModel> list_report_add = new List<InfoReportModel>();
            // Existing reports whose Content and DesingValue were overwritten. They are sent after
            // every add batch, through UpdateBranchInfoReportCommand.
            List<InfoReportModel> list_report_update = new List<InfoReportModel>();
            // A batch is appended here only after its Send call returns, so the list holds exactly
            // the reports already handed over. The error delegate subtracts it from the two queues
            // to find the unsent reports.
            List<InfoReportModel> sent_reports = new List<InfoReportModel>(); //已发送报告

            // 顺序执行任务，进度从 0 到 N
            ProgressTaskForm.Start("批量提取检验结果", false,
                (report, checkCancel, f) =>
                {
                    // Work delegate of ProgressTaskForm.Start, whose report callback takes a
                    // percentage and a status text. These two doubles serve only as out targets
                    // for the parses in the sheet-0 branch and are overwritten on each use.
                    double measured_double = 0, design_double = 0;
                    // Counts infos whose report was queued and drives the first phase of the
                    // progress bar. Infos that yield no measured values do not advance it.
                    int success_num = 0;
                    // Replaced below by the number of infos left after the title filter, which
                    // becomes the denominator of the progress percentage.
                    int total_num = infoModels.Count;
                    // The filter sends one GetMbNodeCommand per info before any table is opened,
                    // so the extraction loop only ever sees infos whose template node passed.
                    List<InfoModel> filter_infos = new List<InfoModel>();
                    //二次循环过滤
                    foreach (var info in infoModels)
                    {
                        //获取节点
                        var node = _commandSender.SendAndGetResult(new GetMbNodeCommand
                        {
                            NodeId = info.MbNodeId
                        }, m => m.ReturnNode);

                        // Only infos whose template node title contains one of the two marker
                        // strings go on. The rest count neither as success nor as failure and are
                        // absent from the notice totals.
                        if (node.Title.Contains("施检表") || node.Title.Contains("抽检表"))
                        {
                            filter_infos.Add(info);
                        }
                  
                    }
             

                    // When no info passes, total_num is 0, but the loop below does not run, so the
                    // progress division is never reached.
                    total_num = filter_infos.Count;

                    foreach (var info in filter_infos)
                    {
                        // Any exception from loading, configuration, grouping, computing or the
                        // report lookup lands in the catch below and marks only this info as
                        // failed. The loop then moves on to the next info.
                        try
                        {
                            //加载表格文件
                            var cell_data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.Table
                            }, m => m.ReturnCellData);
                            // Every cell-reading lambda below reads from this object, and the pool
                            // release at the end of the try block comes after all of them.
                            var fch_cell = cell_data.GetCell();

                            //获取表格检测项目
                            var fch_cols = new List<string>(); //表格列结果列明
                            // The column list holds one header name, the item-number column, and
                            // is passed to GroupByCols together with the result-column name.
                            fch_cols.Add("项次");
                            // Each sheet is grouped separately, and every dictionary below is
                            // keyed first by this zero-based sheet index.
                            var fch_cell_count = fch_cell.GetTotalSheets();
                            // fch_value_index_only holds row groupings, and only for sheets where
                            // column grouping found something. fch_value_index_all holds the
                            // column grouping of every sheet, even an empty one.
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> fch_value_index_only = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> fch_value_index_all = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> fch_value_result = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> fch_value_param_model = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> fch_value_design_result = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();
                            //遍历表格并构建检测项目
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>> fch_value = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>>();
                            // Measured, design and allowed-deviation values per sheet. The lookups
                            // below find entries by key prefixes of the form sheet_row_, so a row
                            // can be searched without knowing the column.
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>> fch_value_design = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>>();
                            Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>> fch_value_design_max_min = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>>();
                            // The configuration is looked up in two places under
                            // Application.StartupPath. The copy under data/Html/gonglu wins when
                            // it exists; otherwise the one under Html/gonglu is used.
                            var pdJsonPath = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.Combine("Html","gonglu","pdconfig.json"));
                            var configPathWithData = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.Combine("data", System.IO.Path.Combine("Html", System.IO.Path.Combine("gonglu", "pdconfig.json"))));
                            var configPath = System.IO.File.Exists(configPathWithData) ? configPathWithData : pdJsonPath;
                            var pdTextJson = string.Empty;
                            // A missing file leaves pdTextJson empty, so pdJson becomes null and
                            // every setting below falls back to its built-in default.
                            if (System.IO.File.Exists(configPath))
                            {
                                // The reader uses UTF-8 with byte-order-mark detection, so a file
                                // that starts with a BOM for another Unicode encoding is still
                                // decoded correctly.
                                using (StreamReader reader = new StreamReader(configPath, System.Text.Encoding.UTF8, true))
                                {
                                    pdTextJson = reader.ReadToEnd();
                                }

                                // A U+FFFD replacement character means some bytes were not valid
                                // UTF-8, so the file is read again as GB18030. A file that really
                                // contains U+FFFD would be re-read as well.
                                if (pdTextJson.IndexOf('�') >= 0)
                                {
                                    pdTextJson = File.ReadAllText(configPath, System.Text.Encoding.GetEncoding("GB18030"));
                                }
                            }
                            // The configuration is read and parsed again for every info, inside
                            // the per-info try. Malformed JSON therefore throws and marks the
                            // current info as failed.
                            var pdJson = string.IsNullOrEmpty(pdTextJson) ? null : (PdConfigModel)JsonConvert.DeserializeObject(pdTextJson, typeof(PdConfigModel));
                            // Header text of the result column. A null at any step of
                            // PdSetting.ResultName falls back to the built-in name.
                            var itemresult = pdJson?.PdSetting?.ResultName ?? "检验结果";
                            
                            //基于列names拆分表格
                            for (int i = 0; i < fch_cell_count; i++)
                            {
                                Dictionary<string, InspectionGroupingUtils.Group> result = InspectionGroupingUtils.GroupByCols(fch_cell, i, fch_cols, itemresult);
                                fch_value_index_all.Add(i, result);
                                // Example: with three sheets where only sheet 1 finds no groups,
                                // fch_value_index_all gets keys 0, 1 and 2, and
                                // fch_value_index_only gets 0 and 2.
                                if (result.XAny())
                                {
                                    // Row grouping starts at the startrow of the first result of
                                    // the first column group. If that group has no results,
                                    // FirstOrDefault yields null, the access throws, and the info
                                    // ends in the catch as failed.
                                    Dictionary<string, InspectionGroupingUtils.Group> res = InspectionGroupingUtils.GroupByRows(fch_cell, i, result.FirstOrDefault().Value.Results.FirstOrDefault().Value.startrow);
                                    fch_value_index_only.Add(i, res);
                                }
                            }
                            // Row labels that mark measured rows come from
                            // PdSetting.ValueOne.List, with two built-in labels as default. They
                            // are handed to BuildProjectValues as an array.
                            var projectInfo = pdJson?.PdSetting?.ValueOne?.List ?? new List<string>
                            {
                                "偏差值",
                                "实测值"
                            };
                            var rowCell = projectInfo.ToArray();

                            //产出检验结果
                            fch_value_result = BuildRowColResult(fch_value_index_only, fch_value_index_all, itemresult);
                            // The three BuildRowColResult and BuildProjectValues passes share the
                            // same groupings and differ only in header name, row labels and
                            // trailing arguments. The measured pass passes itemresult and the
                            // cell, the design pass an empty string and the cell, and the
                            // allowed-deviation pass an empty string and null.
                            fch_value = BuildProjectValues(
                                fch_value_result,
                                (col, row, sheet) => fch_cell.GetCellString(col, row, sheet),
                                itemresult,
                                rowCell,
                                itemresult,
                                fch_cell
                            );
                            //产出设计值
                            var designName = pdJson?.PdSetting?.ValueTwo?.Name ?? "设计值";
                            // The design header and row labels come from PdSetting.ValueTwo, with
                            // one built-in label as default.
                            var projectDesginInfo = pdJson?.PdSetting?.ValueTwo?.List ?? new List<string>
                            {
                                 "设计值"
                            };
                            var rowDesginCell = projectDesginInfo.ToArray();
                            fch_value_design_result = BuildRowColResult(fch_value_index_only, fch_value_index_all, designName);
                            fch_value_design = BuildProjectValues(
                                fch_value_design_result,
                                (col, row, sheet) => fch_cell.GetCellString(col, row, sheet),
                                designName,
                                rowDesginCell,
                                "",
                                fch_cell
                            );
                            //产出设计值允许偏差

                            var maxAndMinstr = pdJson?.PdSetting?.ValueThree?.Name ?? "规定值或允许偏差";
                            // The allowed-deviation header and labels come from
                            // PdSetting.ValueThree, and both default to the same built-in text.
                            var projectHyInfo = pdJson?.PdSetting?.ValueThree?.List ?? new List<string>
                            {
                                 "规定值或允许偏差"
                            };

                            var rowMaxAndMincell = projectHyInfo.ToArray();
                            fch_value_param_model = BuildRowColResult(fch_value_index_only, fch_value_index_all, maxAndMinstr);
                            fch_value_design_max_min = BuildProjectValues(
                                fch_value_param_model,
                                (col, row, sheet) => fch_cell.GetCellString(col, row, sheet),
                                maxAndMinstr,
                                rowMaxAndMincell,
                                "",
                                null
                            );
                            //拼接 设计 检验信息
                            if (fch_value.Count > 0)
                            {
                                // Reached only when the measured pass produced values; otherwise
                                // the info is neither queued nor failed. data1 maps each sheet to
                                // its paired rows under the same keys as fch_value and is
                                // serialized as the report's design payload.
                                Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>> data1 = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>>();

                                // Maps item number to allowed-deviation texts. It is filled only
                                // from sheet 0 and read through key 0 by every sheet, so a later
                                // sheet sees it only if sheet 0 comes first when fch_value is
                                // enumerated.
                                Dictionary<int, Dictionary<int, List<string>>> deviation_all = new Dictionary<int, Dictionary<int, List<string>>>();

                                //先获取报告单数据 用于特殊表格处理
                                var fch_baoguodang_model = GongLuUtils.CheckIsBaoGaoDang(fch_cell) ? GongLuUtils.GetBaoGaoDang(fch_cell, true) : null;

                                // Sheet 0 first merges its deviation lists and then goes through
                                // the else branch below. Every sheet with a positive index uses
                                // the if branch.
                                foreach (var item in fch_value)
                                {
                                    var sheet_value = item.Key; //当前表格
                                    //当前表格总数
                                    fch_value_index_only.TryGetValue(sheet_value, out var value_sheet_all);

                                    // This is the row grouping of the current sheet, which is null
                                    // when column grouping found nothing there. Only sheet 0 feeds
                                    // deviation_all.
                                    if (value_sheet_all != null && sheet_value == 0)
                                    {
                                        foreach (var value_all in value_sheet_all)
                                        {
                                            if (value_all.Value.ListResults.Count > 0)
                                            {
                                                // 按项次汇总允许偏差
                                                var listResults = value_all.Value.ListResults;
                                                // Reuses the dictionary already stored for this
                                                // sheet, so several row groups append into one
                                                // merged map instead of replacing each other.
                                                if (!deviation_all.TryGetValue(sheet_value, out var mergedResults))
                                                {
                                                    mergedResults = new Dictionary<int, List<string>>();
                                                }
                                                
                                                foreach (var kvp in listResults)
                                                {
                                                    foreach (var model in kvp.Value)
                                                    {
                                                        // The first model seen for an item number creates
                                                        // its list even when its Deviation is empty, so a
                                                        // key can exist with an empty list. Later models
                                                        // append only non-empty texts. Example: item 3 with
                                                        // deviations "", "±5", "±5" ends as ["±5", "±5"];
                                                        // duplicates are kept, which the equal-neighbour
                                                        // check on sheet 0 depends on.
                                                        if (!mergedResults.ContainsKey(kvp.Key))
                                                        {
                                                            var deviationList = new List<string>();
                                                            if (!string.IsNullOrEmpty(model.Deviation))
                                                            {
                                                                deviationList.Add(model.Deviation);
                                                            }
                                                            mergedResults.Add(kvp.Key, deviationList);
                                                        }
                                                        else
                                                        {
                                                            if (!string.IsNullOrEmpty(model.Deviation))
                                                            {
                                                                mergedResults[kvp.Key].Add(model.Deviation);
                                                            }
                                                        }
                                                    }
                                                }
                                                // Every group with ListResults adds to
                                                // deviation_all[sheet_value].
                                                deviation_all[sheet_value] = mergedResults;
                                            }
                                        }
                                    }

                                    // Sheets other than sheet 0 give each measured entry a design
                                    // value, an allowed deviation and a type index, using simpler
                                    // rules than sheet 0.
                                    if (sheet_value > 0)
                                    {
                                        //当前表格不是第一个表格
                                        fch_value_design.TryGetValue(sheet_value, out var value_design);
                                        // Either lookup can leave its variable null when the
                                        // design or allowed-deviation pass found nothing for this
                                        // sheet. Each later use checks for null.
                                        fch_value_design_max_min.TryGetValue(sheet_value, out var value_design_max_min);

                                        // Keys are compared ignoring case, and each row is stored
                                        // under the same key it has in fch_value.
                                        Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> data = new Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                                        InspectionGroupingUtils.ProjectValueModel prevModel = null;
                                        // rowStep stays 1 in this branch, so the modulo filter
                                        // below lets every row through. headerRow is still fixed
                                        // to the startrow of the first kept row.
                                        var rowStep = 1;
                                        var headerRow = 0;
                                        // deviationTextType and the three last* values persist
                                        // across iterations. A row whose lookup finds no match
                                        // keeps the previous row's type, and a row without its own
                                        // deviation can inherit the previous text of the same item
                                        // number.
                                        var deviationTextType = 0;
                                        var lastDeviationNumber = -1;
                                        var lastDeviationType = 0;
                                        var lastDeviationText = string.Empty;

                                        foreach (var prefix in item.Value)
                                        {
                                            var measured = prefix.Value;
                                      
                                            // A lone slash marks an empty measurement. The row is
                                            // dropped without touching any carried state.
                                            if (string.Equals(measured.value, "/"))//忽略无用数据
                                            {
                                                continue;
                                            }
                                            
                                            if (headerRow == 0) headerRow = measured.startrow;
                                            if (rowStep > 1)
                                            {
                                                if ((measured.row - headerRow) % rowStep != 0)
                                                {
                                                    continue;
                                                }
                                            }

                                            // Design keys are matched by prefix. startKey finds
                                            // the first design entry on the item's start row, and
                                            // startKeytwo finds entries on the measured row.
                                            // Example: sheet 2, startrow 8 and row 10 give "2_8_"
                                            // and "2_10_".
                                            var startKey = item.Key.ToString() + "_" + measured.startrow.ToString() + "_";
                                            var startKeytwo = item.Key.ToString() + "_" + measured.row.ToString() + "_";
                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? designEntry = value_design?.XFind(kv => kv.Key.StartsWith(startKey));
                                            // result2 first targets the design cell just right of
                                            // the measured value's last column on the same row.
                                            // Example: endcol 5 looks for a key starting with
                                            // "2_10_6".
                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? result2 = value_design?.XFind(kv => kv.Key != null && kv.Key.StartsWith(startKeytwo + (measured.endcol + 1).ToString()));
                                            // When the start-row design entry does not reach past
                                            // the measured value, result2 is redirected to the
                                            // measured row at that entry's column. If designEntry
                                            // carries no model, reading endcol throws, and the
                                            // empty catch keeps the earlier result2.
                                            try
                                            {

                                                if (designEntry.HasValue && designEntry.Value.Value.endcol <= measured.endcol)
                                                {
                                                    result2 = value_design?.XFind(kv => kv.Key != null && kv.Key.StartsWith(startKeytwo + designEntry.Value.Value.col.ToString()));
                                                }

                                            }
                                            catch
                                            {

                                            }

                                            // A match on the measured row, when found, wins over
                                            // the start-row entry.
                                            if (result2?.Key != null)
                                            {

                                                designEntry = result2;
                                                
                                            }
                                            
                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? configDesignEntry = null;
                                            if (value_design_max_min != null)
                                            {
                                                // Scans upward from the measured row to the item's
                                                // start row and takes the nearest allowed-deviation
                                                // entry. Example: row 12 with startrow 10 tries
                                                // "s_12_", then "s_11_", then "s_10_".
                                                for (int rowScan = measured.row; rowScan >= measured.startrow; rowScan--)
                                                {
                                                    var rowPrefix = item.Key.ToString() + "_" + rowScan.ToString() + "_";
                                                    var candidate = value_design_max_min.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                                    if (candidate.Key != null)
                                                    {
                                                        configDesignEntry = candidate;
                                                        break;
                                                    }
                                                }
                                            }

                                            // Empty when no design entry was found. Both parses
                                            // below then fail, and the computed deviation and
                                            // measured fields stay empty.
                                            var designValue = designEntry?.Value?.value ?? string.Empty;
                                            //允许偏差值获取
                                            string deviationText = string.Empty;
                                            //允许偏差
                                            if (deviation_all!=null&&deviation_all.TryGetValue(0, out var deviation_all_values))
                                            {
                                                // Applies only when sheet 0 produced a deviation
                                                // list for this item number. deviationValue is that
                                                // list in merge order.
                                                if (deviation_all_values != null &&   deviation_all_values.TryGetValue(measured.number, out var deviationValue))
                                                {
                                                    // A deviation carried by the measured entry itself
                                                    // takes precedence over the configured entry and
                                                    // over text carried from earlier rows.
                                                    if (!string.IsNullOrEmpty(measured.deviation))
                                                    {
                                                        //需要获取当前资料实际是几类允许偏差 type值为 2表示是Ⅱ类
                                                        if (measured.deviation.Contains("|"))
                                                        {
                                                            // Several alternatives can be separated by |. The
                                                            // one used is chosen by deviationIndex, which stays
                                                            // 0 unless this item's RowInfo places the measured
                                                            // row past a boundary row.
                                                            var devList = measured.deviation.Split(new[] { '|' });
                                                            int deviationIndex = 0;
                                                            if (value_sheet_all != null)
                                                            {
                                                                foreach (var kvs in value_sheet_all)
                                                                {
                                                                    if (kvs.Value.RowInfo.Count > 0)
                                                                    {
                                                                        foreach (var kv in kvs.Value.RowInfo)
                                                                        {
                                                                            if (kv.Key == measured.number)
                                                                            {
                                                                                // RowInfo values are read as ;-separated pairs
                                                                                // "a,b". Only pairs with exactly two parts count,
                                                                                // and the measured row is compared with b. Example:
                                                                                // "3,12;3,20" with row 14 and type 1 sets
                                                                                // deviationIndex to 1, because 14 > 12. A second
                                                                                // part that is not an integer makes Convert.ToInt32
                                                                                // throw, which fails the whole info.
                                                                                var sts = kv.Value.Split(new[] { ';' },
                                                                   StringSplitOptions.RemoveEmptyEntries);
                                                                                foreach (var st in sts)
                                                                                {
                                                                                    var values = st.Split(new[] { ',' });
                                                                                    if (values.Length == 2)
                                                                                    {
                                                                                        if (measured.row > Convert.ToInt32(values[1]))
                                                                                        {
                                                                                            deviationIndex =measured.type;
                                                                                        }
                                                                                    }
                                                                                }



                                                                            }

                                                                        }

                                                                    }
                                                                }
                                                            }

                                                            // Takes alternative number deviationIndex from
                                                            // devList; for example, "±5|±10" with index 1 gives
                                                            // "±10". If the index is past the end, deviationText
                                                            // stays empty, and the configured entry further down
                                                            // may fill it.
                                                            var splitTextIndex = 0;

                                                            foreach (var deviationTextone in devList)
                                                            {
                                                                if (splitTextIndex == deviationIndex) //等于测项类型
                                                                {
                                                                    deviationText = deviationTextone;
                                                                    // The type is the position of the chosen text in
                                                                    // sheet 0's list for this item. With no match, the
                                                                    // type carried from earlier rows stays.
                                                                    var match = deviationValue.FindIndex(x => x == deviationTextone);
                                                                    if (match >= 0)
                                                                    {
                                                                        deviationTextType = match;
                                                                    }
                                                                    break;
                                                                }

                                                                splitTextIndex++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            deviationText = measured.deviation;
                                                            var match = deviationValue.FindIndex(x => x == deviationText);
                                                            if (match >= 0)
                                                            {
                                                                deviationTextType = match;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without its own deviation, the row first uses the
                                                        // nearest allowed-deviation entry at or above it.
                                                        if (configDesignEntry != null)
                                                        {
                                                            deviationText = configDesignEntry.Value.Value.value;
                                                            var match = deviationValue.FindIndex(x => x == deviationText);
                                                            if (match >= 0)
                                                            {
                                                                deviationTextType = match;
                                                            }


                                                        }
                                                        else
                                                        {
                                                            // Without a configured entry, consecutive rows of
                                                            // the same item reuse the last text and type.
                                                            // Otherwise the list entry at measured.type is used,
                                                            // falling back to the first entry. Example: list
                                                            // ["±5", "±10"] with type 1 gives "±10"; type 3
                                                            // gives "±5" with type 0.
                                                            if (measured.number == lastDeviationNumber && !string.IsNullOrEmpty(lastDeviationText))
                                                            {
                                                                deviationTextType = lastDeviationType;
                                                                deviationText = lastDeviationText;
                                                            }
                                                            else if (deviationValue.Count > measured.type)
                                                            {
                                                                deviationTextType = measured.type;
                                                                deviationText = deviationValue[measured.type];

                                                            }
                                                            else if (deviationValue.Count > 0)
                                                            {
                                                                deviationTextType = 0;
                                                                deviationText = deviationValue[0];

                                                            }

                                                        }

                                                    }


                                                }

                                            }
                                            // Fallback when sheet 0 gave nothing usable. The
                                            // configured text is taken, and its type is derived
                                            // from the current sheet's row groups.
                                            if (string.IsNullOrEmpty(deviationText) && configDesignEntry != null)
                                            {
                                                deviationText = configDesignEntry.Value.Value.value;
                                                if (value_sheet_all != null)
                                                {
                                                    foreach (var groups in value_sheet_all.Values)
                                                    {
                                                        if (groups.ListResults != null && groups.ListResults.TryGetValue(measured.number, out var resultsForNumber))
                                                        {
                                                            // i counts only candidates that contain a comparison
                                                            // sign (±, ≤, ≥ or full-width < and >), while idx
                                                            // counts every entry. Example: ["", "±5", "≤10"]
                                                            // with text "≤10" skips the empty entry, passes "±5"
                                                            // as i = 0 and matches at i = 1. Only the first
                                                            // group that holds this item number is searched,
                                                            // because of the break after it.
                                                            for (int i = 0, idx = 0; idx < resultsForNumber.Count; idx++)
                                                            {
                                                                var deviationCandidate = resultsForNumber[idx].Deviation;
                                                                if (string.IsNullOrEmpty(deviationCandidate) || (!deviationCandidate.Contains("±") && !deviationCandidate.Contains("≤") && !deviationCandidate.Contains("≥") && !deviationCandidate.Contains("＜") && !deviationCandidate.Contains("＞")))
                                                                {
                                                                    continue;
                                                                }

                                                                if (deviationCandidate == deviationText)
                                                                {
                                                                    deviationTextType = i;
                                                                    break;
                                                                }
                                                                i++;
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            // Only a non-empty text is remembered, so a row that
                                            // found nothing does not wipe what the next row of the
                                            // same item can inherit.
                                            if (!string.IsNullOrEmpty(deviationText))
                                            {
                                                lastDeviationNumber = measured.number;
                                                lastDeviationType = deviationTextType;
                                                lastDeviationText = deviationText;
                                            }
                                            // prevModel advances when the row is exactly one step
                                            // below it, when the row lies past its endrow, or on
                                            // the first kept row. Otherwise it stays where it is.
                                            if (prevModel != null && measured.row == prevModel.row + rowStep)
                                            {
                                                prevModel = measured;
                                            }
                                            else if (prevModel != null && measured.row > prevModel.endrow)
                                            {
                                                prevModel = measured; //当资料值为多行时，以测项结束的最后一行为当前
                                            }
                                            else if (prevModel == null)
                                            {
                                                prevModel = measured;

                                            }
                                            // The 宽 and 长 labels are stripped from both the
                                            // measured and the design text. type carries the index
                                            // chosen above.
                                            var rowData = new InspectionGroupingUtils.ProjectDesignValueModel
                                            {
                                                sheet = measured.sheet,
                                                number = measured.number,
                                                type = deviationTextType, //对应允许偏差类型 1 2 3
                                                row = measured.row,
                                                col = measured.col,
                                                value = measured.value.Replace("宽", "").Replace("长", ""),
                                                valueMinMaxDeviation = deviationText,//允许偏差
                                                valueDesign = designValue.Replace("宽", "").Replace("长", ""), //设计值
                                                valueDeviation = string.Empty, //偏差值 X-X:n/X-X
                                                valueMeasured = string.Empty //实测值 X-X:n/X-X
                                            };
                                            // Both values must parse, or valueDeviation and
                                            // valueMeasured stay empty. The parse reads the raw
                                            // measured.value with any labels still in it, so a
                                            // labelled reading does not parse.
                                            double measured_value_double, design_value_double;
                                            //偏差值 = 实测值-设计值的绝对值
                                            if (double.TryParse(measured.value, out measured_value_double) && double.TryParse(designValue, out design_value_double))
                                            {
                                                //资料值大于设计值 偏差值等于实测值-设计值
                                                if (measured_value_double >= design_value_double)
                                                {
                                                    // Example: reading 103 with design 100 gives
                                                    // deviation "3". Because "3" differs from "103",
                                                    // valueMeasured stays "103".
                                                    rowData.valueDeviation = (measured_value_double - design_value_double).ToString();
                                                }
                                                //资料值小于设计值
                                                else
                                                {
                                                    // Below the design, the reading itself counts as the
                                                    // deviation when its distance from the design is at
                                                    // least the design's magnitude, or when that
                                                    // distance exceeds the reading. Example: design 100
                                                    // and reading 3 give distance 97, which is below 100
                                                    // but above 3, so the deviation is "3" and
                                                    // valueMeasured is 103. Reading 98 fails both tests
                                                    // and gives deviation "-2" and measured "98".
                                                    double fch_value_design_double_two = (measured_value_double - design_value_double) * (measured_value_double - design_value_double);
                                                    if (fch_value_design_double_two >= design_value_double * design_value_double)
                                                    {
                                                        rowData.valueDeviation = measured.value;
                                                    }
                                                    else if (design_value_double - measured_value_double > measured_value_double)
                                                    {
                                                        rowData.valueDeviation = measured.value;
                                                    }
                                                    else
                                                    {
                                                        //偏差值 X=实测值-设计值
                                                        rowData.valueDeviation = (measured_value_double - design_value_double).ToString();
                                                    }
                                                }
                                                //如果偏差值等于实测值，则实测值=设计值+偏差值
                                                if (rowData.valueDeviation == measured.value)
                                                {
                                                    // The check compares strings. When the deviation was
                                                    // copied from the reading, the measured value is
                                                    // rebuilt as design plus reading.
                                                    rowData.valueMeasured = (measured_value_double + design_value_double).ToString();
                                                }
                                                else
                                                {
                                                    rowData.valueMeasured = measured.value;
                                                }
                                            }
                                            // A later entry with the same key overwrites the
                                            // earlier one.
                                            data[prefix.Key] = rowData;
                                        }

                                        data1[sheet_value] = data;
                                    }
                                    else
                                    {
                                        // Sheet 0, and any non-positive key, runs the full rule
                                        // set. Besides the design and deviation lookup, it detects
                                        // paired rows through rowStep, keeps a running type index
                                        // in headerStreak and remembers readings per item and
                                        // column.
                                        fch_value_design.TryGetValue(sheet_value, out var value_design);
                                        fch_value_design_max_min.TryGetValue(sheet_value, out var value_design_max_min);
                                        //只适用于第一个表格
                                        Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel> data = new Dictionary<string, InspectionGroupingUtils.ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
                                        InspectionGroupingUtils.ProjectValueModel prevModel = null;
                                        // rowStep starts at 1 and is raised to 2 or 3 by the
                                        // pairing checks below. It never drops back for the rest
                                        // of the sheet, so later rows off the step are skipped.
                                        var rowStep = 1;
                                        var headerRow = 0;
                                        // headerStreak is the type index written into each row. It
                                        // is adjusted by the run tracking below and finally
                                        // overwritten when the text matches sheet 0's list.
                                        var headerStreak = 0;
                                        var deviationList = new List<string>();
                                        // pendingDeviationType holds the text of the first row of
                                        // the current block. previousRowDeviation and
                                        // previousDeviation both hold the text of the last row
                                        // written.
                                        var pendingDeviationType = string.Empty;
                                        var previousRowDeviation = string.Empty;
                                        string previousDeviation = string.Empty;

                                        // 跟踪oneYes类型项目
                                        var oneYesTypeNumbers = new List<int>();

                                        // Holds the last raw reading per "number_col", updated
                                        // only for rows that get written. ResolveInspectionRowKind
                                        // receives it as the previous reading of the same item and
                                        // column.
                                        Dictionary<string, string> previousMeasuredValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                                        foreach (var prefix in item.Value)
                                        {
                                            var measured = prefix.Value;
                                            // This tracking runs before the placeholder check, so
                                            // skipped rows still count. The first row of an item
                                            // number is added to the list, each further row of it
                                            // raises headerStreak, and a different number clears
                                            // the list and resets the streak without adding
                                            // itself. Example: numbers 1,1,1,2,2 give streaks
                                            // 0,1,2,0,0 and lists [1],[1],[1],[],[2].
                                            if (oneYesTypeNumbers.Contains(measured.number))
                                            {
                                                headerStreak++;
                                            }
                                            else if (oneYesTypeNumbers.Count > 0 && !oneYesTypeNumbers.Contains(measured.number))
                                            {
                                                oneYesTypeNumbers.Clear();
                                                headerStreak = 0;
                                            }
                                            else
                                            {
                                                oneYesTypeNumbers.Add(measured.number);
                                            }

                                            // Placeholder texts are dropped: a slash, or a
                                            // reference to another table.
                                            if (string.Equals(measured.value, "/") || string.Equals(measured.value, "见附表") || string.Equals(measured.value, "见测表11"))
                                            {
                                                continue;
                                            }


                                            if (headerRow == 0) headerRow = measured.startrow;
                                            // Once rowStep exceeds 1, rows that are not a whole
                                            // number of steps below headerRow are skipped. The
                                            // exception is an item that the report sheet lists
                                            // with value area MeasuredDeviationValue or
                                            // DesignMeasuredDeviationValue. Example: with
                                            // headerRow 10 and rowStep 2, row 12 is kept, while
                                            // row 13 needs that exception.
                                            if (rowStep > 1)
                                            {
                                                if ((measured.row - headerRow) % rowStep != 0)
                                                {
                                                    bool skip = false;
                                                    // Report-sheet projects are matched by No, with the
                                                    // △ mark removed, against the item number.
                                                    // fch_baoguodang_model is null unless
                                                    // CheckIsBaoGaoDang accepted the cell, and in that
                                                    // case no row is kept by this rule.
                                                    var proj = fch_baoguodang_model?.Projects?.Find(p => p.No.Replace("△", "") == measured.number.ToString());//报告单项目
                                                    if (proj != null)
                                                    {
                                                        var valueAreaType = proj.ValueAreaType;
                                                        if (valueAreaType == BaoGaoDangValueAreaType.MeasuredDeviationValue ||
                   valueAreaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue)
                                                        {
                                                            skip = true; //清水模板及装饰工程-现浇混凝土梁，报告单中同一项目下的两行说明对应两行数据，工作单的处理方法需要将两行数据都录入
                                                        }
                                                    }
                                                    if (!skip)
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }

                                            var startKey = item.Key.ToString() + "_" + measured.startrow.ToString() + "_";
                                            var startKeytwo = item.Key.ToString() + "_" + measured.row.ToString() + "_";
                                            // Unlike the other sheets, any design entry on the
                                            // measured row replaces the start-row entry, whatever
                                            // its column.
                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? designEntry = value_design?.XFind(kv => kv.Key.StartsWith(startKey));
                                            var result2 = value_design?.XFind(kv => kv.Key.StartsWith(startKeytwo));
                                            if (result2 != null && result2.Value.Value != null)
                                            {
                                                designEntry = result2;
                                            }

                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? designStartValue = null;
                                            KeyValuePair<string, InspectionGroupingUtils.ProjectValueModel>? designEndValue = null;
                                            // The scan stops at the nearest row at or above the
                                            // measured row that has an allowed-deviation entry.
                                            // Afterwards designStartValue and designEndValue both
                                            // refer to that same entry. The startKey fallback
                                            // applies only when the scan found nothing.
                                            if (value_design_max_min != null)
                                            {
                                                for (int rowScan = measured.row; rowScan >= measured.startrow; rowScan--)
                                                {
                                                    var rowPrefix = item.Key.ToString() + "_" + rowScan.ToString() + "_";
                                                    var candidate = value_design_max_min.XFind(kv => kv.Key.StartsWith(rowPrefix));
                                                    if (candidate.Key != null)
                                                    {
                                                        if (rowScan == measured.row)
                                                        {
                                                            designEndValue = candidate; // 结束行
                                                        }
                                                        if (rowScan == measured.startrow)
                                                        {
                                                            designStartValue = candidate; // 起始行
                                                        }
                                                        if (!designEndValue.HasValue)
                                                        {
                                                            designEndValue = candidate;
                                                        }
                                                        if (!designStartValue.HasValue)
                                                        {
                                                            designStartValue = candidate;
                                                        }
                                                        break;
                                                    }
                                                }
                                                if (!designStartValue.HasValue)
                                                {
                                                    var fallbackStart = value_design_max_min.XFind(kv => kv.Key.StartsWith(startKey));
                                                    if (fallbackStart.Key != null) designStartValue = fallbackStart;
                                                }
                                            }

                                            var dd = designEntry?.Value?.value ?? string.Empty;
                                            // Full-width commas and line breaks become commas so
                                            // that a multi-value design cell can be split. The
                                            // part is chosen by the reading's column offset from
                                            // startcol, clamped to the last part. Example:
                                            // "100，120" plus a line break and "150", with startcol
                                            // 4: col 6 gives "150", col 9 also gives "150", and
                                            // col 3 has offset 0 and gives "100".
                                            dd = dd.Replace("，", ",").Replace("\r\n", ",").Replace("\r", ",").Replace("\n", ",");
                                            if (!string.IsNullOrEmpty(dd) && dd.Contains(","))
                                            {
                                                string[] parts = dd.Split(new[] { ',' });
                                                int offset = Math.Max(measured.col - measured.startcol, 0);
                                                int index = Math.Min(offset, parts.Length - 1);
                                                dd = parts[index].Trim();
                                            }

                                            //允许偏差值获取
                                            string deviationText = designStartValue?.Value?.value ?? string.Empty;//允许偏差类型实际值
                                            // deviationText starts from the start-row entry and
                                            // deviationValue from the end-row entry. When the two
                                            // differ, the block below switches to the end-row text
                                            // and records it in deviationList.
                                            var deviationValue = designEndValue?.Value?.value ?? string.Empty;
                                            // variantIndex comes from ResolveSheet0RowVariantIndex
                                            // with this sheet's row groups. It is used further
                                            // down as the type when the row is a deviation row and
                                            // its text matches nothing.
                                            var variantIndex = ResolveSheet0RowVariantIndex(measured, value_sheet_all); //当前拥有类型

                                            var comboKey = measured.number.ToString() + "_" + measured.col.ToString();

                                            previousMeasuredValues.TryGetValue(comboKey, out var previousMeasuredValue);


                                            // rowKind decides how the value fields are filled at
                                            // the end. Deviation rows copy the normalized reading
                                            // as the deviation, and Unknown rows get no computed
                                            // deviation.
                                            var rowKind = ResolveInspectionRowKind(fch_cell, measured, dd, previousMeasuredValue);

                                            if (!string.IsNullOrEmpty(deviationValue) && deviationValue != deviationText)
                                            {
                                                deviationText = deviationValue;
                                                if (!deviationList.Contains(deviationText))
                                                {
                                                    deviationList.Add(deviationText);
                                                }
                                                headerStreak = deviationList.Count;
                                            }
                                            // Pairing check for the row directly below the
                                            // previous kept row, in the same column and inside its
                                            // span. If that row holds a number whose sum or
                                            // difference with the previous reading equals the
                                            // design value, the row is dropped and rowStep becomes
                                            // 2. Example: previous 98, this row 2, design 100, so
                                            // 98 + 2 = 100. The test uses exact floating equality
                                            // and leaves prevModel and previousMeasuredValues
                                            // unchanged.
                                            if (prevModel != null && measured.row == prevModel.row + 1 && measured.row <= prevModel.endrow)
                                            {
                                                if (double.TryParse(prevModel.value, out var previousvalue) && double.TryParse(measured.value, out var designBound) &&
                                                    double.TryParse(dd, out var measureValue) && measured.col == prevModel.col)
                                                {
                                                    if (previousvalue + Math.Abs(designBound) == measureValue || previousvalue - Math.Abs(designBound) == measureValue)
                                                    {
                                                        //参数值为正负偏差时，下一行为对应实测值，跳过并按两行一组处理
                                                        rowStep = 2; //下一行 偏移一行
                                                        continue;
                                                    }
                                                }
                                            }
                                            // Two rows below the previous kept row, a reading
                                            // equal to the design value drops the row and sets
                                            // rowStep to 3. Example: the previous row is 10, and
                                            // row 12 reads 100 with design 100.
                                            if (prevModel != null && measured.row == prevModel.row + 2 && measured.row <= prevModel.endrow)
                                            {
                                                if (double.TryParse(measured.value, out var measure) && double.TryParse(dd, out var designValue4))
                                                {
                                                    if (measure == designValue4)
                                                    {
                                                        rowStep = 3;
                                                        continue;
                                                    }
                                                }
                                            }
                                            // A row exactly one step below the previous one
                                            // continues the item. A new allowed-deviation text
                                            // within the same item raises headerStreak; for items
                                            // tracked in oneYesTypeNumbers this is undone, and an
                                            // empty text inherits the block's first text. A new
                                            // item number resets the streak.
                                            if (prevModel != null && measured.row == prevModel.row + rowStep)
                                            {
                                                if (measured.sheet == 0 && prevModel.number == measured.number && deviationText != pendingDeviationType)
                                                {
                                                    headerStreak++;
                                                    if (oneYesTypeNumbers.Count > 0 && oneYesTypeNumbers.Contains(measured.number))
                                                    {
                                                        headerStreak--;

                                                        if (string.IsNullOrEmpty(deviationText))
                                                        {
                                                            deviationText = pendingDeviationType;
                                                        }
                                                    }
                                                }
                                                else if (prevModel.number != measured.number)
                                                {
                                                    headerStreak = 0;
                                                }
                                                else if (oneYesTypeNumbers.Count > 0 && oneYesTypeNumbers.Contains(measured.number))
                                                {
                                                    // For a tracked item with a running streak, a design
                                                    // value equal to the previous row's deviation text
                                                    // lowers the streak by one.
                                                    if (headerStreak > 0)
                                                    {
                                                        if (previousDeviation == dd)
                                                        {
                                                            headerStreak--;
                                                        }
                                                    }
                                                }

                                                prevModel = measured;

                                            }
                                            else if (prevModel != null && measured.row > prevModel.endrow)
                                            {
                                                // Past the previous row's span a new block begins,
                                                // and its first text becomes pendingDeviationType.
                                                // The streak and deviationList are reset only when
                                                // no item is being tracked.
                                                prevModel = measured;
                                                pendingDeviationType = deviationText; //本次资料的起始行

                                                // 清空队列，因为换行了
                                                if (oneYesTypeNumbers.Count == 0)
                                                {
                                                    headerStreak = 0;
                                                    deviationList.Clear();
                                                }
                                            }
                                            else if (prevModel == null)
                                            {
                                                // The first kept row starts the first block.
                                                prevModel = measured;
                                                pendingDeviationType = deviationText;
                                            }
                                            else if (oneYesTypeNumbers.Count > 0 && oneYesTypeNumbers.Contains(measured.number) && headerStreak > 0)
                                            {
                                                // This covers rows inside the previous span that are
                                                // not one step below it, such as another column on
                                                // the same row. For tracked items the streak steps
                                                // back by one and is restored when the text changed
                                                // from the last row; a same-row reading with no text
                                                // inherits the block's first text. When the text
                                                // repeats and deviationList has entries, the streak
                                                // becomes the list size, and the list is cleared at
                                                // the span's last row.
                                                headerStreak--;
                                                if (!string.IsNullOrEmpty(pendingDeviationType) && previousRowDeviation != deviationText && prevModel.number == measured.number)
                                                {
                                                    headerStreak++;

                                                    if (measured.row == prevModel.row)
                                                    {
                                                        //只有第一行才填充第二类类型
                                                        if (string.IsNullOrEmpty(deviationText))
                                                        {
                                                            deviationText = pendingDeviationType;
                                                        }

                                                    }
                                                }
                                                else if (deviationList.Count > 0 && previousRowDeviation == deviationText && prevModel.number == measured.number)
                                                {
                                                    headerStreak = deviationList.Count;
                                                    if (measured.row == prevModel.endrow)
                                                    {
                                                        deviationList.Clear();
                                                    }
                                                }
                                            }

                                            // The final type is the position of deviationText in
                                            // sheet 0's merged list for this item. prevModel is
                                            // never null here, because the chain above sets it on
                                            // the first kept row.
                                            if (deviation_all.TryGetValue(0, out var deviation_sheet) && deviation_sheet != null)
                                            {
                                                if (deviation_sheet.TryGetValue(measured.number, out var deviation_items))
                                                {
                                                    var matchIndex = deviation_items.FindIndex(x => x == deviationText);
                                                    var sameDeviation = false;
                                                    //允许偏差中出现相同的行 根据设计值来确定 哪行
                                                    if (matchIndex < deviation_items.Count - 1 && matchIndex >= 0)
                                                    {
                                                        // Two equal neighbouring entries make the match
                                                        // ambiguous, so the type from the earlier logic is
                                                        // kept. Example: for list ["±5", "±5", "±10"] the
                                                        // text "±5" matches 0, and headerStreak is left
                                                        // unchanged when the design value differs from the
                                                        // last row's text, or equals it on the same row.
                                                        if (deviation_items[matchIndex] == deviation_items[matchIndex + 1] && dd != previousDeviation)
                                                        {
                                                            sameDeviation = true;
                                                        }
                                                        else if (deviation_items[matchIndex] == deviation_items[matchIndex + 1] && dd == previousDeviation && measured.row == prevModel.row)
                                                        {
                                                            sameDeviation = true;
                                                        }

                                                    }

                                                    // Example: list ["±5", "±10"] with text "±10" sets
                                                    // headerStreak to 1. With no match, a deviation row
                                                    // falls back to variantIndex when that is a valid
                                                    // position; otherwise the streak stays.
                                                    if (matchIndex >= 0 && !sameDeviation)
                                                    {
                                                        headerStreak = matchIndex;
                                                    }
                                                    else if (rowKind == InspectionResultRowKind.Deviation && variantIndex < deviation_items.Count && !sameDeviation)
                                                    {
                                                        headerStreak = variantIndex;
                                                    }
                                                }
                                            }

                                            // Builds the display form of the reading. The 宽 and 长
                                            // labels are removed, each with its colon first, and
                                            // tabs are dropped. A value listing items with 、 is
                                            // joined onto one line by 、, one containing " /" loses
                                            // its slashes and line breaks, one with CRLF keeps its
                                            // line breaks, and any other loses them.
                                            string other = string.Empty;
                                            if (measured.value.Contains("、"))
                                            {
                                                other = measured.value.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                            }
                                            else if (measured.value.Contains(" /"))
                                            {
                                                other = measured.value.Replace("/", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");

                                            }
                                            else if (measured.value.Contains("\r\n"))
                                            {
                                                other = measured.value.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                            }
                                            else
                                            {
                                                other = measured.value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");

                                            }

                                            // The design text is cleaned the same way, except that
                                            // " /" turns slashes into spaces. Line breaks in dd
                                            // were already turned into commas above, so in these
                                            // branches only tabs and labels change.
                                            string other1 = string.Empty;

                                            if (dd.Contains("、"))
                                            {
                                                other1 = dd.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                            }
                                            else if (dd.Contains(" /"))
                                            {
                                                other1 = dd.Replace("/", " ").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");

                                            }
                                            else if (measured.value.Contains("\r\n"))
                                            {
                                                other1 = dd.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                            }
                                            else
                                            {
                                                other1 = dd.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");

                                            }
                                            // previousDeviation is set before the row is built and
                                            // previousRowDeviation after, both to the final text,
                                            // so the next row compares against this row's choice.
                                            previousDeviation = deviationText;
                                            var rowData = new InspectionGroupingUtils.ProjectDesignValueModel
                                            {
                                                sheet = measured.sheet,
                                                number = measured.number,
                                                type = headerStreak, //对应允许偏差类型 1 2 3
                                                row = measured.row,
                                                col = measured.col,
                                                value = other,
                                                valueMinMaxDeviation = deviationText, //允许偏差
                                                valueDesign = other1, //设计值
                                                valueDeviation = string.Empty //偏差值 X-X:n/X-X
                                            };
                                            previousRowDeviation = deviationText;

                                            //偏差值 = 实测值-设计值的绝对值
                                            if (rowKind == InspectionResultRowKind.Deviation)
                                            {
                                                // NormalizeInspectionText turns the raw reading into
                                                // the deviation text. valueMeasured can still be
                                                // filled by the last branch when both values parse.
                                                rowData.valueDeviation = NormalizeInspectionText(measured.value);
                                            }
                                            // Rows that are neither deviation nor unknown compute
                                            // the deviation as other sheets do, but without the
                                            // test against the reading's size. Example: design 100
                                            // with reading 3 gives "-97", and reading -5 gives
                                            // "-5" because its distance 105 is at least 100.
                                            // valueMeasured is the raw reading here.
                                            if (rowKind != InspectionResultRowKind.Deviation
                                                && rowKind != InspectionResultRowKind.Unknown
                                                && double.TryParse(measured.value, out measured_double)
                                                && double.TryParse(dd, out design_double))
                                            {
                                                //资料值大于设计值 偏差值等于实测值-设计值
                                                if (measured_double >= design_double)
                                                {
                                                    rowData.valueDeviation = (measured_double - design_double).ToString();
                                                }
                                                //资料值小于设计值
                                                else
                                                {
                                                    double fch_value_design_double_two = (measured_double - design_double) * (measured_double - design_double);
                                                    if (fch_value_design_double_two >= design_double * design_double)
                                                    {
                                                        rowData.valueDeviation = measured.value;
                                                    }
                                                    else
                                                    {
                                                        //偏差值 X=实测值-设计值
                                                        rowData.valueDeviation = (measured_double - design_double).ToString();
                                                    }
                                                }
                                                rowData.valueMeasured = measured.value;
                                            }
                                            else if (double.TryParse(measured.value, out measured_double)
                                              && double.TryParse(dd, out design_double))
                                            {
                                                //资料值大于设计值 实测值取资料值
                                                if (measured_double >= design_double)
                                                {
                                                    // For deviation and unknown rows whose two values
                                                    // parse, a reading below the design is treated as an
                                                    // offset and added to it. Example: reading 2 with
                                                    // design 100 gives valueMeasured "102", while
                                                    // reading 105 stays "105".
                                                    rowData.valueMeasured = measured.value;
                                                }
                                                //资料值小于设计值 实测值=设计值+资料值
                                                else
                                                {
                                                    rowData.valueMeasured = (measured_double + design_double).ToString();

                                                }
                                            }
                                            // Remembers the reading for this item and column. Rows
                                            // dropped earlier by continue do not update it.
                                            previousMeasuredValues[comboKey] = measured.value;
                                            data[prefix.Key] = rowData;
                                        }

                                        data1[sheet_value] = data;
                                    }
                                }
                                //上传结果 

                                var dyValue = Newtonsoft.Json.JsonConvert.SerializeObject(fch_value);
                                // The report stores two JSON payloads: Content holds the measured
                                // values of every sheet, and DesingValue holds the paired rows
                                // from data1.
                                var designJson = Newtonsoft.Json.JsonConvert.SerializeObject(data1);
                                InfoReportModel report_model;
                                // Existing reports are looked up one info at a time. When several
                                // come back, only the first is updated.
                                var list = _commandSender.SendAndGetResult(new GetInfoReportCommand
                                {
                                    InfoIds = new List<long> { info.Id }
                                }, m => m.ReturnInfoReports);
                                // In both branches the info ID counts as a success at once, before
                                // anything is sent.
                                if (list.Count > 0)
                                {
                                    report_model = list[0];
                                    report_model.Content = dyValue;
                                    report_model.DesingValue = designJson;
                                    list_report_update.Add(report_model);
                                    success_id.Add(info.Id);
                                }
                                else
                                {
                                    // A new report gets the info ID, its template node ID and both
                                    // payloads.
                                    report_model = new InfoReportModel();
                                    report_model.InfoId = info.Id;
                                    report_model.MbId = info.MbNodeId;
                                    report_model.Content = dyValue;
                                    report_model.DesingValue = designJson;
                                    list_report_add.Add(report_model);
                                    success_id.Add(info.Id);
                                }

                                // 进度汇报
                                success_num++;
                                // Extraction fills 0 to 80% of the bar, and integer division
                                // rounds down. Example: 3 of 4 infos gives 3 * 80 / 4 = 60.
                                int percent = (success_num * 80) / total_num;
                                report(percent, $"提取中 {success_num}/{total_num}");

                            }
                            // Returns the cell to the pool after every read from it has finished.
                            CellUtils.ReleaseCellToPool(fch_cell);
                        }
                        catch (Exception)
                        {
                            // Failures are recorded per info, so the remaining infos are still
                            // extracted and sent.
                            error_id.Add(info.Id.ToString());
                        }
                    }

                    // Ceiling division by 10. Example: 23 added reports need (23 + 9) / 10 = 3
                    // batches and 5 updates need 1, so 4 calls in all.
                    int total_batches_added = (list_report_add.Count + 9) / 10; // 每批10条，向上取整
                    int total_batches_updated = (list_report_update.Count + 9) / 10;
                    int total_api_calls = total_batches_added + total_batches_updated; // 总批次数

                    // Counts finished calls across both phases, so the percentage keeps rising
                    // from the add batches into the update batches.
                    int current_api_call = 0;

                    // 分批发送新增数据
                    if (list_report_add.Count > 0)
                    {
                        for (int batchStart = 0; batchStart < list_report_add.Count; batchStart += 10)
                        {
                            // GetRange takes 10 items or whatever remains. With 23 items the
                            // batches start at 0, 10 and 20, and the last holds 3.
                            var batch = list_report_add.GetRange(batchStart, Math.Min(10, list_report_add.Count - batchStart)); // 取最多10条

                            // 发送当前批次数据
                            _commandSender.Send(new AddBranchInfoReportCommand
                            {
                                InfoReportList = batch
                            });
                            // A batch is recorded only after Send returns. If Send throws, this
                            // batch and all later ones stay out of sent_reports, and the error
                            // delegate treats them as unsent.
                            sent_reports.AddRange(batch);

                            // 更新进度条
                            current_api_call++;
                            // Sending fills 80 to 100%, and Math.Max keeps the divisor at least 1.
                            // Example: the second of 4 calls gives 80 + 2 * 20 / 4 = 90.
                            int percent = 80 + (current_api_call * 20) / Math.Max(1, total_api_calls); // 80% + (已完成请求数 / 总请求数) * 20%
                            report(percent, $"新增发送中 {current_api_call}/{total_api_calls}");
                        }
                    }

                    // 分批发送更新数据
                    if (list_report_update.Count > 0)
                    {
                        // Update batches go out only after every add batch, sliced the same way
                        // and counted on the same counter.
                        for (int batchStart = 0; batchStart < list_report_update.Count; batchStart += 10)
                        {
                            var batch = list_report_update.GetRange(batchStart, Math.Min(10, list_report_update.Count - batchStart)); // 取最多10条

                            // 发送当前批次数据
                            _commandSender.Send(new UpdateBranchInfoReportCommand
                            {
                                InfoReportList = batch
                            });
                            sent_reports.AddRange(batch);

                            // 更新进度条
                            current_api_call++;
                            int percent = 80 + (current_api_call * 20) / Math.Max(1, total_api_calls); // 80% + (已完成请求数 / 总请求数) * 20%
                                                                                                       // 示例：80%~100%是第二阶段进度
                            report(percent, $"更新发送中 {current_api_call}/{total_api_calls}");
                        }
                    }


                    // The final tick to 100% comes once both phases are done.
                    report(100, "完成");
                },
                f =>
                {
                },
                (ex, f) =>
                {
                    // Only the exception text is logged, and the lists shared with the work
                    // delegate are then corrected.
                    _log.Error(ex.ToString());
                    // 未发送的报告计入失败
                    var unsent = new List<InfoReportModel>(list_report_add);
                    // Unsent reports are those queued for add or update but missing from
                    // sent_reports. For each one, its InfoId moves from success_id to error_id,
                    // matched by string form.
                    unsent.AddRange(list_report_update);
                    unsent.RemoveAll(r => sent_reports.Contains(r));
                    foreach (var r in unsent)
                    {
                        success_id.RemoveAll(id => id.ToString() == r.InfoId.ToString());
                        error_id.Add(r.InfoId.ToString());
                    }
                },
                null,
                _log,
                500
            );
            // With no failures, the text 无 (none) is logged. The message is written at error level
            // either way.
            var errorIdStr = error_id.XAny() ? string.Join(",", error_id.ToArray()) : "无";
            _log.Error($"提取失败的资料ID：{errorIdStr}");
            // The notice always uses the success icon. success_id counts infos whose reports were
            // sent, or all queued ones when no batch send fails.
            _commandSender.Send(new ShowNotifyCommand()
            {
                Content = string.Format(msg, success_id.Count.ToString(), error_id.Count.ToString()),
                IconType = IconType.Success,
                DurationSecond = 3
            });
        }
    }
}
