/*
 * Implements the batch edit of extraction results for the WBS tree. The click handler takes a
 * table name, sheet index, row range, field name and replacement value from a dialog, then
 * collects the table nodes under the selected node whose name contains that table name. Their
 * reports are fetched with one command. Each report's DesingValue and Content JSON is parsed by
 * DeserializeProjectDesignValue, changed on the chosen sheet through
 * BaoGaoDanViewForm.ReplaceFieldInDict, re-serialized and sent back in batches of ten. Counts
 * gathered during the work reach the completion callback through the task form's Tag and are shown
 * in a summary message.
 */
using Newtonsoft.Json;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Utils;
using static GarroRa.Utils.InspectionGroupingUtils;
using NPOI.Util.Collections;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using Spring.Context;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form,
        ICommandHandler<RefreshCommand>,
        ICommandHandler<SearchCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbstwoSelectorCommand>,
        ICommandHandler<ShowWbsthreeSelectorCommand>,

        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<UpdateInfoStateEvent>

    {
        /// <summary>
        /// 一键修改提取结果
        /// </summary>
        private void BatchUpdateResult_Click(object sender, EventArgs e)
        {
            // The selected node is the root of both searches below, so nothing runs without one.
            TreeNode nowNode = WbsTreeView.CurrentNode;
            if (nowNode == null)
                throw new BizException("请先选择一个节点");

            using (var f = new BatchUpdateExtractResultForm())
            {
                f.StartPosition = FormStartPosition.CenterParent;
                // Cancelling the dialog returns before anything is saved, loaded or sent.
                if (f.ShowDialog(this) != DialogResult.OK) return;

                // 先保存当前打开的表格
                _commandSender.Send(new SaveCellIfOpenCommand());

                // 1. 收集选中节点下所有分部分项节点
                var wbsNodes = new List<TreeNode>();
                FindWbsNodes(nowNode, wbsNodes);
                // Loading parts and folders is skipped when the search under nowNode found no WBS
                // nodes.
                if (wbsNodes.Count > 0)
                {
                    LoadNodesPart(wbsNodes);
                    LoadNodesFolder(wbsNodes);
                }

                // 2. 收集所有匹配全表替换详情条件的表格节点
                var infoNodes = new List<TreeNode>();
                var addedIds = new NPOI.Util.Collections.HashSet<long>();
                FindReplaceInfoNodes(nowNode, infoNodes, addedIds);

                var matchedInfoNodes = new List<TreeNode>();
                var matchedInfoIds = new List<long>();

                foreach (var node in infoNodes)
                {
                    var info = node.Tag as InfoModel;
                    if (info == null)
                        continue;

                    // Matching is a case-insensitive substring test on the node text, falling back
                    // to info.Title only when Text is null. An empty TableName matches every node
                    // because IndexOf then returns 0. Example: TableName "beam" matches a node
                    // titled "Steel Beam Inspection".
                    string tableNameTemp = node.Text ?? info.Title ?? string.Empty;
                    if (tableNameTemp.IndexOf(f.TableName, StringComparison.OrdinalIgnoreCase) < 0)
                        continue;

                    matchedInfoNodes.Add(node);
                    matchedInfoIds.Add(info.Id);
                }

                // At least one table must match, otherwise the progress task is never started.
                if (matchedInfoNodes.Count == 0)
                    throw new BizException("当前节点下未找到匹配表名称的表格节点");

                // 捕获表单值
                string startRowNum = f.StartRowNum;
                // The dialog values are copied into locals so the task callback works with plain
                // copies rather than reading the dialog's properties.
                string endRowNum = f.EndRowNum;
                string fieldName = f.FieldName;
                string replaceValue = f.ReplaceValue;
                int sheetIndex = f.SheetIndex;

                ProgressTaskForm.Start("批量修改提取结果", true,
                    (progressReport, checkCancel, taskForm) =>
                    {
                        // 3. 调用接口获取表格内容
                        var allReports = _commandSender.SendAndGetResult(new GetInfoReportCommand
                        {
                            InfoIds = matchedInfoIds
                        }, m => m.ReturnInfoReports) ?? new List<InfoReportModel>();

                        // 构建 InfoId -> InfoReport 映射
                        var infoIdToReport = new Dictionary<long, InfoReportModel>();
                        // Only the first report per InfoId is kept when the command returns
                        // duplicates. A null command result becomes an empty list, so every table
                        // then counts as not found.
                        foreach (var r in allReports)
                        {
                            if (!infoIdToReport.ContainsKey(r.InfoId))
                                infoIdToReport[r.InfoId] = r;
                        }

                        var toUpdate = new List<InfoReportModel>();
                        int updatedCount = 0;
                        int totalModified = 0;
                        int notFoundCount = 0;   // 未找到表格对应的设计值/提取结果
                        int noPageCount = 0;     // 设计值和提取结果中均不存在指定 sheetIndex
                        int processedInfos = 0;
                        int totalInfos = matchedInfoNodes.Count;

                        foreach (var node in matchedInfoNodes)
                        {
                            // processedInfos is advanced before the cancel check, so the reported
                            // fraction includes the table about to be handled. A cancel in this
                            // loop returns before anything is sent to the server, because saving
                            // only starts after the loop.
                            processedInfos++;
                            progressReport(NumberUtils.GetPercentage(processedInfos, totalInfos),
                                processedInfos + "/" + totalInfos + " 处理中");

                            if (checkCancel()) return;

                            var info = node.Tag as InfoModel;
                            if (info == null) continue;

                            // 获取该 info 对应的 report
                            InfoReportModel report;
                            // A table with no report, or a null one, is counted in notFoundCount
                            // and skipped.
                            if (!infoIdToReport.TryGetValue(info.Id, out report) || report == null)
                            {
                                notFoundCount++;   // 未找到表格对应的设计值/提取结果
                                continue;
                            }

                            // 反序列化 DesingValue 和 Content
                            var designValue = DeserializeProjectDesignValue(report.DesingValue);
                            var content = DeserializeProjectDesignValue(report.Content);

                            int switchCount = 0;        // DesingValue 实际替换次数
                            int positionReplaceCount = 0; // Content 实际替换次数

                            // 处理 DesingValue
                            if (designValue != null && designValue.TryGetValue(sheetIndex, out var valuesForReplace) && valuesForReplace != null)
                            {
                                switchCount += BaoGaoDanViewForm.ReplaceFieldInDict(valuesForReplace, startRowNum, endRowNum, fieldName, replaceValue);
                            }

                            // 处理 Content
                            if (content != null && content.TryGetValue(sheetIndex, out var valuesForContent) && valuesForContent != null)
                            {
                                positionReplaceCount += BaoGaoDanViewForm.ReplaceFieldInDict(valuesForContent, startRowNum, endRowNum, fieldName, replaceValue);
                            }

                            // 检查是否找到目标页
                            bool foundInDesign = designValue != null && designValue.ContainsKey(sheetIndex);
                            bool foundInContent = content != null && content.ContainsKey(sheetIndex);
                            // A sheet that is present but holds a null value counts as found yet
                            // changes nothing. It therefore falls through to the total check
                            // instead of noPageCount.
                            if (!foundInDesign && !foundInContent)
                            {
                                noPageCount++;
                                continue;
                            }

                            int total = switchCount + positionReplaceCount;
                            // Tables with no changes are not saved. Example: 2 changes in
                            // DesingValue and 3 in Content give a total of 5, so the report is
                            // queued and totalModified grows by 5.
                            if (total <= 0) continue;
                            // 重新序列化
                            report.DesingValue = designValue != null || string.IsNullOrEmpty(report.DesingValue)
                                ? JsonConvert.SerializeObject(designValue ?? new Dictionary<int, Dictionary<string, ProjectDesignValueModel>>())
                                : report.DesingValue; // 解析失败时保留原值
                            report.Content = content != null
                                ? JsonConvert.SerializeObject(content)
                                : report.Content; // Content 为 null 时保留原值

                            toUpdate.Add(report);
                            updatedCount++;
                            totalModified += total;

                            progressReport(NumberUtils.GetPercentage(processedInfos, totalInfos),
                                processedInfos + "/" + totalInfos + " 已改 " + totalModified + " 条");
                        }

                        // 4. 分批保存到服务器
                        for (int i = 0; i < toUpdate.Count; i += 10)
                        {
                            if (checkCancel()) return;
                            var batch = toUpdate.GetRange(i, Math.Min(10, toUpdate.Count - i));
                            _commandSender.Send(new UpdateBranchInfoReportCommand
                            {
                                InfoReportList = batch
                            });
                        }

                        // The counts travel to the completion callback through taskForm.Tag in a
                        // fixed order, and the callback reads them back by index.
                        taskForm.Tag = new[] { updatedCount, totalModified, notFoundCount, noPageCount, matchedInfoNodes.Count };
                        progressReport(100, "完成");
                    },
                    _ =>
                    {
                        // If Tag is not an int array, result is null and each count falls back to
                        // 0. A shorter array defaults only its missing positions.
                        int[] result = _.Tag as int[];
                        int updatedCount = result != null && result.Length > 0 ? result[0] : 0;
                        int totalModified = result != null && result.Length > 1 ? result[1] : 0;
                        int notFoundCount = result != null && result.Length > 2 ? result[2] : 0;
                        int noPageCount = result != null && result.Length > 3 ? result[3] : 0;
                        int matchedCount = result != null && result.Length > 4 ? result[4] : 0;
                        MessageBoxDialog.Show(_, "批量修改完成。匹配表格 " + matchedCount + " 个，更新表格 " + updatedCount + " 个，更新记录 " + totalModified + " 条，未提取结果 " + notFoundCount + " 个，缺少指定页码 " + noPageCount + " 个。",
                            "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    },
                    (ProgressTaskForm.ErrorHandler)null, (ProgressTaskForm.CancelHandler)null, _log, 500);
            }
        }

        /// <summary>
        /// 安全反序列化 ProjectDesignValue JSON
        /// </summary>
        private Dictionary<int, Dictionary<string, ProjectDesignValueModel>> DeserializeProjectDesignValue(string json)
        {
            // Null or empty text and any JSON that fails to parse all give null, so callers treat
            // missing and broken data alike and must check for null.
            if (string.IsNullOrEmpty(json))
                return null;

            try
            {
                return JsonConvert.DeserializeObject<Dictionary<int, Dictionary<string, ProjectDesignValueModel>>>(json);
            }
            catch
            {
                return null;
            }
        }
    }
}
