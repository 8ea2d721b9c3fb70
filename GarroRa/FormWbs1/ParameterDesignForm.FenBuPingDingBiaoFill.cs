/*
 * Fills an assessment sheet in the embedded cell-grid control with measured-project rows for the
 * table entries a user picks in a WBS tree selector. ShowFenBuPingdingSelector collects folder
 * entries from every node except the current one, opens the multi-select tree with them
 * pre-checked, and keeps the returned interactor in _interactor. On submit, SelectNodes fetches
 * the rows, orders them, finds the target columns and rows, writes summary and score cells, and
 * fills the data rows. When rows run out it adds copies of sheet 0. It then merges runs of equal
 * cells in two columns and closes the selector through the stored interactor.
 */
using AxCELL50LibU;
using BraroRia.Links;
using GarroRa.Commands;
using GarroRa.Commands.Apis.MeasuredProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using NPOIWorkbook = NPOI.HSSF.UserModel.HSSFWorkbook;

// 参数设计执行按钮直接向评定表填写数据的函数文件


#region 参数设计执行按钮直接向评定表填写数据 — 扩展点一（JS 桥接对象）

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm
    {
        public partial class FenBuPingDingBiaoWebBrowserScriptExecuter : GarroRa.Utils.CommonWebBrowserScriptObject
        {

            /// <summary>
            /// Submit callback for the selector. A missing selection only shows a notice. An empty
            /// query result throws BizException. A null Cell returns silently after the query, so
            /// nothing is written.
            /// </summary>
            private void SelectNodes(GarroRa.Models.Wbs1.WbsFolderInfoSelectResult result)
            {
                var selectedList = result.SelectedInfos;
                if (result.SelectedInfos == null || result.SelectedInfos.Count == 0)
                {
                    _commandSender.Send(new GarroRa.Commands2.Commons.ShowNotifyCommand { Content = "未选择表格" });
                    return;
                }

                // The order of Ids follows the selection order, and the sort below uses that order
                // to group output rows.
                var Ids = result.SelectedInfos.Mapping(m => m.Id);

                var model = _commandSender.SendAndGetResult<GarroRa.Models.TotalMeasuredProject, GarroRa.Commands.Apis.MeasuredProjects.GetMeasuredProjectCommand>(
                    new GarroRa.Commands.Apis.MeasuredProjects.GetMeasuredProjectCommand { Ids = Ids },
                    m => m.ReturnModel);
                if (model == null || model.list == null || model.list.Count == 0)
                {
                    throw new SyroRex.Exceptions.BizException("未查询到数据");
                }

                var data = model.list;
                // Rows are ordered by their InfoId's position in Ids, then by SortNo. Example: Ids
                // [7,3] and rows (3,SortNo 2), (7,5), (3,1) come out as (7,5), (3,1), (3,2). An
                // InfoId absent from Ids gets IndexOf -1 and sorts first.
                data.Sort((a, b) =>
                {
                    int coA = Ids.IndexOf(a.InfoId);
                    int coB = Ids.IndexOf(b.InfoId);
                    if (coA != coB) return coA.CompareTo(coB);
                    return a.SortNo.CompareTo(b.SortNo);
                });

                var axcell = Cell;
                if (axcell is null) return;

                // Named area variables are tried first. Each ?? chain tries alternative variable
                // names for the same column, and the first one found wins.
                var SeqArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "序号");
                var FenBuArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "分部工程") ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "分部[]");
                var FenXiangArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "分项工程") ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "分项[]");
                var MeasuredItemArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "实测项目") ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "检查项目[]") ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "项目名称[]");
                var PassRateArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "实测合格率%") ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "实测合格率%[]");
                var WeightArea = NortaNia.CellUtils.GetAreaVarArea(axcell, "权值")
                                ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "权  值[]")
                                ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "权 值[]")
                                ?? NortaNia.CellUtils.GetAreaVarArea(axcell, "权重[]");

                // -1 marks an absent column. Every later write and clear checks for it, so a
                // template without a column just leaves it out.
                int colSeq = SeqArea?.StartCol ?? -1;
                int colFenBu = FenBuArea?.StartCol ?? -1;
                int colFenXiang = FenXiangArea?.StartCol ?? -1;
                int colMeasuredItem = MeasuredItemArea?.StartCol ?? -1;
                int colPassRate = PassRateArea?.StartCol ?? -1;
                int colWeight = WeightArea?.StartCol ?? -1;

                // The row range and sheet come from the first area found among the sequence,
                // FenBu, FenXiang and measured-item areas. The pass-rate and weight areas give
                // only columns.
                int startRow = SeqArea?.StartRow
                            ?? FenBuArea?.StartRow
                            ?? FenXiangArea?.StartRow
                            ?? MeasuredItemArea?.StartRow
                            ?? -1;
                int endRow = SeqArea?.EndRow
                            ?? FenBuArea?.EndRow
                            ?? FenXiangArea?.EndRow
                            ?? MeasuredItemArea?.EndRow
                            ?? -1;
                int sheetIdx = SeqArea?.Sheet
                            ?? FenBuArea?.Sheet
                            ?? FenXiangArea?.Sheet
                            ?? MeasuredItemArea?.Sheet
                            ?? 0;

                // Fallback when none of those four areas exists: columns are found by searching
                // header text instead. All six column indexes are reassigned here, including any
                // found earlier from the pass-rate or weight areas.
                if (startRow == -1)
                {
                    var seqPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "序号");
                    var fenBuPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "分部工程") ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "分部");
                    var fenXiangPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "分项工程") ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "分项");
                    var measuredItemPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "实测项目")
                                       ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "检查项目")
                                       ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "项目名称");
                    var passRatePos = NortaNia.CellUtils.FindFirstCellByText(axcell, "实测合格率%") ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "实测合格率%");
                    var weightPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "权  值")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "权 值")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "权值")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "权重");

                    colSeq = seqPos?.Col ?? -1;
                    colFenBu = fenBuPos?.Col ?? -1;
                    colFenXiang = fenXiangPos?.Col ?? -1;
                    colMeasuredItem = measuredItemPos?.Col ?? -1;
                    colPassRate = passRatePos?.Col ?? -1;
                    colWeight = weightPos?.Col ?? -1;

                    // Data starts one row below the sequence header, for example header at row 4
                    // gives startRow 5. Without that header, startRow becomes 1 and sheet 0 is
                    // used.
                    startRow = (seqPos?.Row ?? 0) + 1;
                    sheetIdx = seqPos?.Sheet ?? 0;

                    var endRowPos = NortaNia.CellUtils.FindFirstCellByText(axcell, "实测得分")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "合计")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "外观质量")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "扣分")
                                 ?? NortaNia.CellUtils.FindFirstCellByText(axcell, "评定意见");
                    // The footer labels are tried in this order of priority, not by their
                    // position. The first one found sets endRow to the row above it, so a footer
                    // at row 20 gives endRow 19. With no footer, the last row of the sheet is
                    // used.
                    endRow = endRowPos != null ? endRowPos.Row - 1 : axcell.GetRows(sheetIdx) - 1;
                }

                // Guards against a start row of 0 or below from an area variable, before any cell
                // is written.
                if (startRow <= 0) return;

                // When a FenBu or FenXiang area spans several columns, merges cover its full
                // width. Otherwise they cover the single column that was found.
                int FenBuEndCol = FenBuArea?.EndCol ?? colFenBu;
                int FenXiangEndCol = FenXiangArea?.EndCol ?? colFenXiang;

                // Summary values go into cells located by variable name, and each is written once.
                // The total is shown with one decimal.
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "实测得分[]", model.total.ToString("F1"));
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "外观缺陷减分[]", result.AppearanceDefectScore);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "资料扣分[]", result.DataDeductionScore);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "外观质量[]", result.AppearanceQuality);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "评定资料[]", result.EvaluationData);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "质量等级[]", result.QualityLevel);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "评定意见[]", result.EvaluationOpinion);
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "签名[]", result.Signature);

                // A value that fails to parse leaves 0, so a blank deduction does not lower the
                // score. Example: total 95.0, defect "2", data "1.5" gives 91.5.
                decimal.TryParse(result.AppearanceDefectScore, out decimal defectScore);
                decimal.TryParse(result.DataDeductionScore, out decimal dataScore);
                var score = model.total - defectScore - dataScore;
                NortaNia.CellUtils.SetCellStringByCellVar(axcell, "评分[]", score.ToString("F1"));

                // seqNo is never reset, so numbering continues across added pages.
                int currentRow = startRow;
                int seqNo = 1;
                foreach (var row in data)
                {
                    // The current sheet is full, so a new sheet is appended at index totalSheets
                    // as a copy of sheet 0, made current and labelled with its 1-based page
                    // number. Example: with one sheet, the copy goes to index 1 and is labelled as
                    // page 2. Writing then continues at startRow on the new sheet.
                    if (currentRow > endRow)
                    {
                        var totalSheets = axcell.GetTotalSheets();
                        axcell.InsertSheet(totalSheets, 1);
                        axcell.CopySheet(totalSheets, 0);
                        axcell.SetCurSheet(totalSheets);
                        axcell.SetSheetLabel(totalSheets, $"第{totalSheets + 1}页");

                        // Copies cell variables from sheet 0 to sheet 1.
                        BraroRia.Links.LinkUtils.CopySheetVar(axcell, 0, 1);

                        sheetIdx = totalSheets;
                        currentRow = startRow;

                        // The copy brings along sheet 0's already written data rows. These rows
                        // are blanked in each known column so that earlier entries do not repeat
                        // on the new page.
                        for (int clearRow = startRow; clearRow <= endRow; clearRow++)
                        {
                            if (colSeq >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colSeq }, "");
                            if (colFenBu >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colFenBu }, "");
                            if (colFenXiang >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colFenXiang }, "");
                            if (colMeasuredItem >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colMeasuredItem }, "");
                            if (colPassRate >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colPassRate }, "");
                            if (colWeight >= 0)
                                NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = clearRow, Col = colWeight }, "");
                        }
                    }

                    // Each known column gets its value. The pass rate uses one decimal and the
                    // weight uses its default formatting.
                    if (colSeq >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colSeq }, seqNo.ToString());
                    if (colFenBu >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colFenBu }, row.FenBuProject);
                    if (colFenXiang >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colFenXiang }, row.FenXiangProject);
                    if (colMeasuredItem >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colMeasuredItem }, row.MeasuredItem);
                    if (colPassRate >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colPassRate }, row.MeasuredPassRate.ToString("F1"));
                    if (colWeight >= 0)
                        NortaNia.CellUtils.SetCellString(axcell, new NortaNia.Models.CellPosition { Sheet = sheetIdx, Row = currentRow, Col = colWeight }, row.Weight.ToString());

                    // Moves to the next row and the next sequence number after each data row.
                    currentRow++;
                    seqNo++;
                }

                // The merge pass runs over every sheet in the control with the same columns and
                // row range, after all rows are written. That way, runs on added pages merge too.
                for (int sheet = 0; sheet < axcell.GetTotalSheets(); sheet++)
                {
                    MergeAdjacentSameCells(axcell, sheet, colFenBu, FenBuEndCol, startRow, endRow);
                    MergeAdjacentSameCells(axcell, sheet, colFenXiang, FenXiangEndCol, startRow, endRow);
                }

                // Reports how many entries were selected.
                _commandSender.Send(new GarroRa.Commands2.Commons.ShowNotifyCommand { Content = selectedList == null ? "未选择表格" : $"已选择 {selectedList.Count} 条" });

                // Closes the selector using the interactor stored by ShowFenBuPingdingSelector. If
                // none was stored, nothing happens.
                _interactor?.CloseAction?.Invoke();
            }

            /// <summary>
            /// Scans column startCol from startRow to endRow and merges each run of two or more
            /// identical, non-empty strings across startCol..endCol. Example: rows 5–7 holding
            /// "A","A","B" merge rows 5–6, and row 7 stays alone. A negative startCol means the
            /// column is absent and nothing is done.
            /// </summary>
            private void MergeAdjacentSameCells(AxCELL50LibU.AxCell cell, int sheet, int startCol, int endCol, int startRow, int endRow)
            {
                if (startCol < 0) return;
                int currentRow = startRow;

                while (currentRow <= endRow)
                {
                    var cellValue = cell.GetCellString(startCol, currentRow, sheet);
                    // Empty cells are skipped and never start or join a run.
                    if (string.IsNullOrEmpty(cellValue))
                    {
                        currentRow++;
                        continue;
                    }

                    int mergeRow = currentRow;
                    // Extends the run while the following rows match exactly, and stops at the
                    // first difference.
                    for (int nextRow = currentRow + 1; nextRow <= endRow; nextRow++)
                    {
                        if (cell.GetCellString(startCol, nextRow, sheet) == cellValue)
                        {
                            mergeRow = nextRow;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (mergeRow > currentRow)
                    {
                        NortaNia.CellUtils.MergeCells(cell, new NortaNia.Models.CellArea
                        {
                            Sheet = sheet,
                            StartCol = startCol,
                            EndCol = endCol,
                            StartRow = currentRow,
                            EndRow = mergeRow
                        });
                    }

                    // Scanning resumes after the run, so no row is merged twice.
                    currentRow = mergeRow + 1;
                }
            }

            /// <summary>
            /// Opens the multi-select table picker for the current WBS node. Any exception raised
            /// while preparing or opening it is shown in a message box instead of propagating.
            /// </summary>
            public void ShowFenBuPingdingSelector()
            {
                try
                {
                    var model = WbsNode;
                    var wbsCode = model?.Code;
                    var parentCode = model?.ParentCode;
                    // At least one of the node's own code or its parent code must be present.
                    if (string.IsNullOrEmpty(wbsCode) && string.IsNullOrEmpty(parentCode))
                    {
                        throw new SyroRex.Exceptions.BizException("未指定WBS节点");
                    }

                    // MustRefresh makes the folder list load fresh rather than reuse cached data.
                    var list = _commandSender.SendAndGetResult<List<GarroRa.Models.Wbs1.WbsNodeFolder>, GarroRa.Commands2.Wbs1Datas.GetOrLoadFolderCommand>(new GarroRa.Commands2.Wbs1Datas.GetOrLoadFolderCommand
                    {
                        MustRefresh = true,
                    }, m => m.ReturnList);

                    // Leaves out folders belonging to the current node's code.
                    var tempList = list.FindAll(m => m.WbsCode != wbsCode);

                    var wbsCodes = new List<string>();
                    var infoIds = new List<long>();
                    var checkedNodeIds = new List<long>();
                    foreach (var temp in tempList)
                    {
                        // Folders with null Infos add neither their code nor any entries.
                        if (temp.Infos != null)
                        {
                            // Every collected entry is both offered and pre-checked, since the
                            // same ids go into infoIds and checkedNodeIds.
                            wbsCodes.Add(temp.WbsCode.ToString());
                            foreach (var info in temp.Infos)
                            {
                                infoIds.Add(info.Id);
                                checkedNodeIds.Add(info.Id);
                            }
                        }
                    }

                    // The interactor is kept in a field so that SelectNodes can close the selector
                    // after filling. Codes are de-duplicated before they are passed.
                    _interactor = _commandSender.SendAndGetResult<GarroRa.Commands2.Commons.ShowWbsthreeSelectorCommand.Interactor, GarroRa.Commands2.Commons.ShowWbsthreeSelectorCommand>(
                      new GarroRa.Commands2.Commons.ShowWbsthreeSelectorCommand
                      {
                          SingleMode = false,
                          FormTitle = "选择评定表数据",
                          Code = WbsNode.Code,
                          WbsIds = wbsCodes.XDistinct(),
                          InfoIds = infoIds,
                          CheckedWbsNodeIds = checkedNodeIds,
                          NodesSubmitAction = result =>
                          {
                              SelectNodes(result);
                          },
                      },
                      m => m.ReturnInteractor);
                }
                catch (Exception e)
                {
                    // The error message is shown through the owning form's Invoke.
                    BelongForm.Invoke(() =>
                    {
                        SyroRex.WinForm.Dialogs.MessageBoxDialog.Show($"{e.Message}", "提示");
                    });
                }
            }
        }
    }
}
#endregion
