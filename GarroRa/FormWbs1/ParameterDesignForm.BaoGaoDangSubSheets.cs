/*
 * Writes generated measurement values into a report workbook held in this.Cell and saves the
 * user's per-project settings and values back into that workbook. Values go either straight into
 * the blank cells of a project's RandomArea, or onto overflow sub-sheets after the area is merged
 * and marked with "见附表". Sub-sheets share one layout: data rows 11 to 28, values starting at
 * column 14, and column 14 as the marker that FindSubSheetLastDataRow uses to find the next free
 * row. GetOrCreateSharedSubSheet and EnsureSubSheetCapacity choose or create the target sheet from
 * a downloaded template. AppendDataToSubSheet then writes a merged header block, the grouped
 * values and a summary row.
 */
using SyroRex.Bus;

namespace GarroRa.FormWbs1
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SyroRex.Extensions;
    using GarroRa.Models;

    public partial class ParameterDesignForm : Form
    {
        public partial class BaoGaoDangWebBrowserScriptExecuter : GarroRa.Utils.CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Merges the edited projects into the user data already stored in the cell, matching
            /// entries by Number, then writes the whole model back. Stored projects absent from
            /// model.Projects are left unchanged. When nothing is stored yet, a fresh model is
            /// created.
            /// </summary>
            private void SavePartialUserData(BgdDataModel model)
            {
                var baoGaoDangDataModel = BraroRia.GongLus.GongLuUtils.GetBaoGaoDangUserData(this.Cell) 
                                          ?? new BraroRia.GongLus.UserDatas.BaoGaoDangDataModel();

                foreach (var project in model.Projects)
                {
                    // ProjectDatas may be null on a fresh or partly stored model, so the
                    // null-conditional makes the lookup yield null and sends control to the add
                    // branch.
                    var existingUserData = baoGaoDangDataModel.ProjectDatas?.Find(p => p.Number == project.Number);

                    if (existingUserData != null)
                    {
                        // Every tracked field is overwritten, including null ones, so the stored
                        // entry mirrors the incoming project exactly. DesignValues is assigned by
                        // reference, not copied item by item.
                        existingUserData.Amount = project.Amount;
                        existingUserData.DesignValue = project.DesignValue;
                        existingUserData.IsAverage = project.IsAverage;
                        existingUserData.AverageValue = project.AverageValue;
                        existingUserData.NameSuffix = project.NameSuffix;
                        existingUserData.UserRandomSetting = project.RandomSetting;
                        existingUserData.UserRandomText = project.UserRandomText;
                        existingUserData.DesignValues = project.DesignValues;
                    }
                    else
                    {
                        // The list is created lazily only when the first new project must be
                        // added.
                        if (baoGaoDangDataModel.ProjectDatas == null)
                        {
                            baoGaoDangDataModel.ProjectDatas = new System.Collections.Generic.List<BraroRia.GongLus.UserDatas.BaoGaoDangDataModel.ProjectDataModel>();
                        }

                        baoGaoDangDataModel.ProjectDatas.Add(new BraroRia.GongLus.UserDatas.BaoGaoDangDataModel.ProjectDataModel
                        {
                            Number = project.Number,
                            Amount = project.Amount,
                            DesignValue = project.DesignValue,
                            IsAverage = project.IsAverage,
                            AverageValue = project.AverageValue,
                            NameSuffix = project.NameSuffix,
                            UserRandomSetting = project.RandomSetting,
                            UserRandomText = project.UserRandomText,
                            DesignValues = project.DesignValues
                        });
                    }
                }

                // The save happens once, after all projects are merged, so the cell is written a
                // single time per call.
                BraroRia.GongLus.GongLuUtils.SaveBaoGaoDangUserData(this.Cell, baoGaoDangDataModel);
            }

            /// <summary>
            /// Returns the bytes of the sub-sheet template file for the current project, or null
            /// when no project or cell file is linked or when any step throws. Two commands run in
            /// sequence: the first finds the user project for Info.MbNodeId, the second turns its
            /// CellId into a file URL. Callers must handle a null result.
            /// </summary>
            private byte[] GetSubPageTemplateFromCurrentProject()
            {
                try
                {
                    // The base address comes from the "apiUrl" config entry with "/api/" appended.
                    // For example, a config value ending in ".../svc" becomes ".../svc/api/".
                    var apiUrl = SyroRex.Utils.ConfigUtils.GetConfig("apiUrl") + "/api/";

                    var userProjectBgd = this._commandSender.SendAndGetResult<GarroRa.Models.UserProjectBgd, GarroRa.Commands.Apis.Mb.GetUserProjectCommand>(
                        new GarroRa.Commands.Apis.Mb.GetUserProjectCommand
                        {
                            NodeId = this.Info.MbNodeId,
                            CellId = 0,
                            ApiUrl = apiUrl
                        },
                        m => m.returnUserProject);

                    // A CellId of 0 is treated as "no template cell", the same value the request
                    // itself sends.
                    if (userProjectBgd != null && userProjectBgd.CellId != 0)
                    {
                        var cellFileUrl = this._commandSender.SendAndGetResult<string, GarroRa.Commands.Apis.Mb.GetMbCellFileUrlCommand>(
                            new GarroRa.Commands.Apis.Mb.GetMbCellFileUrlCommand
                            {
                                CellInfoId = userProjectBgd.CellId
                            },
                            m => m.ReturnCellFileUrl);

                        using (var webClient = new System.Net.WebClient())
                        {
                            // The download blocks the calling thread until the whole file is read.
                            // The WebClient is disposed on return.
                            return webClient.DownloadData(cellFileUrl);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only written to the console and the method falls through to
                    // null, so network or command errors never reach the caller as exceptions.
                    Console.WriteLine("获取附表模板失败:" + ex.Message);
                }

                return null;
            }

            /// <summary>
            /// Counts the blank slots that FillIntoEmptySlots would fill for this project, so a
            /// caller can compare it with the number of values. Example: rows 3–6 and columns 2–4
            /// in measured-plus-deviation mode scan only rows 3 and 5, so at most 6 cells are
            /// counted.
            /// </summary>
            private int CountEmptyCellsInArea(BraroRia.GongLus.BaoGaoDangProject projectSetting)
            {
                var area = projectSetting.RandomArea;
                int emptyCount = 0;
                // Blank means null, empty, or whitespace only. As in FillIntoEmptySlots, the
                // deviation rows of measured-plus-deviation mode are not counted.
                int sheet = area.Sheet;
                // The step of 2 must match the one in FillIntoEmptySlots, or the count and the
                // fill would disagree.
                int rowStep = projectSetting.ValueAreaType == BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredDeviationValue ? 2 : 1;

                for (int row = area.StartRow; row <= area.EndRow; row += rowStep)
                {
                    for (int col = area.StartCol; col <= area.EndCol; col++)
                    {
                        // GetCellString is called with column first, then row, then sheet, the
                        // same order used for every cell access in this file.
                        var text = this.Cell.GetCellString(col, row, sheet);
                        if (string.IsNullOrEmpty(text) || text.Trim() == "")
                        {
                            emptyCount++;
                        }
                    }
                }

                return emptyCount;
            }

            /// <summary>
            /// Writes values into the blank slots of the project's RandomArea in reading order,
            /// then fills the design-value and average cells. When there are fewer slots than
            /// values, the extra values are dropped. When there are fewer values than slots, the
            /// trailing slots stay blank.
            /// </summary>
            private void FillIntoEmptySlots(BraroRia.GongLus.BaoGaoDangProject projectSetting, 
                                            System.Collections.Generic.List<double?> designValues, 
                                            System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, 
                                            int decimalDigits)
            {
                var area = projectSetting.RandomArea;
                int sheet = area.Sheet;
                // Slot positions are collected before any write, so cells filled by this call are
                // not seen as blank while scanning.
                var emptySlots = new System.Collections.Generic.List<NortaNia.Models.CellPosition>();

                // Slots are collected row by row, left to right, and only blank cells are used.
                // In measured-plus-deviation mode every second row is skipped, since it holds the
                // deviations. Cells that already hold text are kept, and values are placed around them.
                int rowStep = projectSetting.ValueAreaType == BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredDeviationValue ? 2 : 1;
                for (int row = area.StartRow; row <= area.EndRow; row += rowStep)
                {
                    for (int col = area.StartCol; col <= area.EndCol; col++)
                    {
                        var text = this.Cell.GetCellString(col, row, sheet);
                        if (string.IsNullOrEmpty(text) || text.Trim() == "")
                        {
                            emptySlots.Add(new NortaNia.Models.CellPosition 
                            { 
                                Col = col, 
                                Row = row, 
                                Sheet = sheet 
                            });
                        }
                    }
                }

                // slotIndex always equals the loop position, so the loop stops at whichever runs
                // out first, slots or values.
                int slotIndex = 0;
                foreach (var slot in emptySlots)
                {
                    if (slotIndex >= values.Count)
                        break;

                    var value = values[slotIndex];

                    switch (projectSetting.ValueAreaType)
                    {
                        case BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredValue:
                            // A value without a measurement leaves its slot blank but still uses
                            // up the slot.
                            if (value.Value.HasValue)
                                this.Cell.SetCellString(slot.Col, slot.Row, sheet, value.Value.Value.ToString("F" + decimalDigits));
                            break;

                        case BraroRia.GongLus.BaoGaoDangValueAreaType.DeviationValue:
                            // The design value is subtracted only when it is positive, so a design
                            // value of 0 or below gives a deviation equal to the measured value. A
                            // missing measurement counts as 0. Example: value 10.26, design 10,
                            // two digits gives "0.26".
                            var deviation = value.Value.GetValueOrDefault() - (value.DesignValue > 0 ? value.DesignValue : 0);
                            this.Cell.SetCellString(slot.Col, slot.Row, sheet, deviation.ToString("F" + decimalDigits));
                            break;

                        // Measured values go in the slot row and their deviation goes in the row
                        // below. Example: value 10.26, design 10, decimalDigits 1 writes "10.3"
                        // and, below it, "0.3".
                        case BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredDeviationValue:
                            if (value.Value.HasValue)
                                this.Cell.SetCellString(slot.Col, slot.Row, sheet, value.Value.Value.ToString("F" + decimalDigits));
                            
                            var devValue = value.Value.GetValueOrDefault() - (value.DesignValue > 0 ? value.DesignValue : 0);
                            // The deviation is skipped when the row below lies outside the area,
                            // which happens when EndRow falls on a measured row.
                            if (slot.Row + 1 <= area.EndRow)
                                this.Cell.SetCellString(slot.Col, slot.Row + 1, sheet, devValue.ToString("F" + decimalDigits));
                            break;
                    }

                    slotIndex++;
                }

                // These run after the slot writes so that their target cells are written last. If
                // the average cell lies inside the area, its content replaces any value placed
                // there.
                this.FillDesignValue(projectSetting, designValues);
                this.FillAverageValue(projectSetting, values, decimalDigits);
            }

            /// <summary>
            /// Replaces the project's whole RandomArea with one merged cell whose top-left holds
            /// the text "见附表", marking that the values are on a sub-sheet.
            /// </summary>
            private void MergeAreaAndWriteSeeAttached(BraroRia.GongLus.BaoGaoDangProject projectSetting)
            {
                var area = projectSetting.RandomArea;
                int sheet = area.Sheet;

                NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                {
                    Sheet = sheet,
                    StartCol = area.StartCol,
                    StartRow = area.StartRow,
                    EndCol = area.EndCol,
                    EndRow = area.EndRow
                });

                this.Cell.SetCellString(area.StartCol, area.StartRow, sheet, "见附表");
            }

            /// <summary>
            /// Returns the sub-sheet to append to: the highest-indexed sheet whose label contains
            /// "附表" or "附页", as long as its last data row is below 28. Otherwise it creates a new
            /// sheet from the template. The bgdSetting argument is not read here.
            /// </summary>
            private int GetOrCreateSharedSubSheet(BraroRia.GongLus.BaoGaoDangModel bgdSetting, byte[] subPageTemplate)
            {
                int subSheet = -1;
                int sheetCount = NortaNia.CellUtils.GetSheetCount(this.Cell);
                
                // The loop does not stop at the first match, so a later matching sheet replaces an
                // earlier one and the last match wins.
                for (int i = 0; i < sheetCount; i++)
                {
                    var label = this.Cell.GetSheetLabel(i);
                    if (label.Contains("附表") || label.Contains("附页"))
                    {
                        subSheet = i;
                    }
                }

                if (subSheet >= 0)
                {
                    int lastDataRow = this.FindSubSheetLastDataRow(subSheet);
                    // Row 28 is the last data row of the layout, so a sheet whose column 14 is
                    // filled down to 28 counts as full.
                    if (lastDataRow < 28)
                    {
                        return subSheet;
                    }
                }

                return this.CreateNewSubSheet(subPageTemplate);
            }

            /// <summary>
            /// Builds a new sub-sheet by loading the template into a pooled cell, letting
            /// FillInfoAction fill its header fields, and merging its sheets onto the end of
            /// this.Cell. It then copies the template's links with shifted sheet indices, releases
            /// the pooled cell, and labels the last sheet. Any exception gives -1, so callers must
            /// treat a negative result as "no sheet".
            /// </summary>
            private int CreateNewSubSheet(byte[] subPageTemplate)
            {
                try
                {
                    var subSheetCell = NortaNia.CellUtils.GetCellFromPool(subPageTemplate);

                    // FillInfoAction may be null. In that case the template is merged as it is.
                    this.FillInfoAction?.Invoke(subSheetCell);

                    // The sheet count is read before merging because it is the offset that turns
                    // template sheet indices into workbook indices.
                    var currentSheetCount = NortaNia.CellUtils.GetSheetCount(this.Cell);
                    NortaNia.CellUtils.MergeSheet(this.Cell, subSheetCell);

                    // Template sheets are visited from last to first. On each pass all template
                    // links are read again, and only those whose Sheet equals the current index
                    // are moved. Example: with 3 sheets already in this.Cell, a link on template
                    // sheet 0 is written to sheet 3.
                    for (var i = NortaNia.CellUtils.GetSheetCount(subSheetCell) - 1; i >= 0; i--)
                    {
                        var links = BraroRia.Links.LinkUtils.GetCellLinkModels(subSheetCell);
                        foreach (var link in links)
                        {
                            if (link.Sheet == i)
                            {
                                var newLink = BraroRia.Links.LinkUtils.ChangeLinkModelSheet(link, link.Sheet + currentSheetCount);
                                BraroRia.Links.LinkUtils.SetLinkModel(this.Cell, newLink.Position, newLink);
                            }
                        }
                    }

                    // The pooled cell goes back to the pool only after the links have been read
                    // from it, since LinkUtils reads subSheetCell inside the loop.
                    NortaNia.CellUtils.ReleaseCellToPool(subSheetCell);

                    // Assumes the merged sheet is the last one. With a multi-sheet template, this
                    // is the final template sheet.
                    var newSheet = NortaNia.CellUtils.GetSheetCount(this.Cell) - 1;
                    // The count is taken after the merge, so a new sheet whose label already
                    // contains either word counts itself. Example: one existing "附表1" and an
                    // unlabelled new sheet give "附表2".
                    var subPageNumber = this.GetSubSheetCount() + 1;
                    this.Cell.SetSheetLabel(newSheet, "附表" + subPageNumber);
                    this.SetSubSheetPageInfo(newSheet);

                    return newSheet;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("创建附表页失败:" + ex.Message);
                    return -1;
                }
            }

            /// <summary>
            /// Counts the sheets whose label contains "附表" or "附页". It uses the same test as
            /// GetOrCreateSharedSubSheet, so both agree on which sheets are sub-sheets.
            /// </summary>
            private int GetSubSheetCount()
            {
                int count = 0;
                int sheetCount = NortaNia.CellUtils.GetSheetCount(this.Cell);
                for (int i = 0; i < sheetCount; i++)
                {
                    var label = this.Cell.GetSheetLabel(i);
                    if (label.Contains("附表") || label.Contains("附页"))
                    {
                        count++;
                    }
                }
                return count;
            }

            private void SetSubSheetPageInfo(int subSheet)
            {
            }

            /// <summary>
            /// Decides whether the next project's block fits on currentSubSheet and returns it, or
            /// returns a newly created sheet from CreateNewSubSheet, which may be -1. Example: last
            /// data row 10 gives 18 free rows and room for 180 values. Design groups {5: 12 values,
            /// 8: 3 values} need 2 + 1 = 3 rows, or 6 in measured-plus-deviation mode. With the
            /// summary row that makes 7 rows, which fit in 18, so the current sheet is kept.
            /// </summary>
            private int EnsureSubSheetCapacity(BraroRia.GongLus.BaoGaoDangProject projectSetting, int currentSubSheet, byte[] subPageTemplate, 
                                               System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, 
                                               System.Collections.Generic.List<double?> designValues)
            {
                // A negative index means no usable sheet was found earlier, so a new one is made
                // without checking capacity.
                if (currentSubSheet < 0)
                {
                    return this.CreateNewSubSheet(subPageTemplate);
                }

                var uniqueDesignValues = new System.Collections.Generic.List<double>();
                if (designValues != null)
                {
                    foreach (var dv in designValues)
                    {
                        // A null design value is counted as 0 here, the same as in
                        // FillSubSheetConfigRow, so the row counts of the two methods line up.
                        var dvValue = dv.GetValueOrDefault();
                        if (!uniqueDesignValues.Contains(dvValue))
                        {
                            uniqueDesignValues.Add(dvValue);
                        }
                    }
                }

                int lastDataRow = this.FindSubSheetLastDataRow(currentSubSheet);
                // Free rows are measured against row 28, the last data row of the template.
                int availableRows = 28 - lastDataRow;
                int maxDataItems = availableRows * 10;

                // Each design-value group starts on its own row, wraps after 10 values and ends one
                // row below its last full row, as the sub-sheet fillers write it. In
                // measured-plus-deviation mode every line of values takes two rows.
                var groupCounts = new System.Collections.Generic.Dictionary<double, int>();
                foreach (var v in values)
                {
                    groupCounts.TryGetValue(v.DesignValue, out var c);
                    groupCounts[v.DesignValue] = c + 1;
                }

                int neededRows = 0;
                foreach (var c in groupCounts.Values)
                {
                    // c / 10 + 1 is integer division: 9 values take 1 row, 10 take 2 and 23 take
                    // 3. A group that exactly fills a row still gets an extra row, because the
                    // fillers wrap to a new row after the 10th value and then advance once more.
                    neededRows += c / 10 + 1;
                }
                if (projectSetting.ValueAreaType == BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredDeviationValue)
                {
                    neededRows *= 2;
                }

                // A sheet filled to row 27 or 28 cannot hold a header row plus a summary row, so
                // it is replaced before the other checks.
                if (lastDataRow >= 27)
                {
                    return this.CreateNewSubSheet(subPageTemplate);
                }

                // Any one test is enough to start a new sheet: too many values for 10 per free
                // row, more design-value header rows than free rows, or group rows plus the
                // summary row exceeding the free space.
                if (values.Count > maxDataItems || uniqueDesignValues.Count > availableRows || neededRows + 1 > availableRows)
                {
                    return this.CreateNewSubSheet(subPageTemplate);
                }

                return currentSubSheet;
            }

            /// <summary>
            /// Finds the bottom-most row from 28 up to 11 whose column 14 holds non-blank text. The
            /// result is 10 for an empty sheet, so the first block starts at row 11. Only column 14
            /// is read, so rows that hold text only in other columns do not count.
            /// </summary>
            private int FindSubSheetLastDataRow(int subSheet)
            {
                for (int row = 28; row >= 11; row--)
                {
                    var text = this.Cell.GetCellString(14, row, subSheet);
                    if (!string.IsNullOrEmpty(text) && text.Trim() != "")
                    {
                        return row;
                    }
                }
                return 10;
            }

            /// <summary>
            /// Appends one project's block below the last used row of subSheet: the merged header
            /// cells, the values laid out by the project's mode, and a summary row under the last
            /// value row. Nothing is written when the sheet is already filled to row 28. No further
            /// capacity check is made, so callers are expected to run EnsureSubSheetCapacity first.
            /// </summary>
            private void AppendDataToSubSheet(BraroRia.GongLus.BaoGaoDangProject projectSetting, 
                                              System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, 
                                              int subSheet, int decimalDigits, 
                                              System.Collections.Generic.List<double?> designValues)
            {

                int lastDataRow = this.FindSubSheetLastDataRow(subSheet);
                int currentRow = lastDataRow + 1;

                if (currentRow > 28) return;

                const int maxCols = 10;
                const int dataStartCol = 14;

                // The header is written before the values, so the header merges begin at the same
                // row where the first value lands.
                int groupEndRow = this.FillSubSheetConfigRow(projectSetting, values, subSheet, currentRow, designValues);

                // For a mode not listed below, the summary row goes directly under currentRow.
                int lastGroupDataRow = currentRow;
                switch (projectSetting.ValueAreaType)
                {
                    case BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredValue:
                        lastGroupDataRow = this.FillSubSheetMeasuredValue(values, subSheet, currentRow, dataStartCol, decimalDigits, maxCols);
                        break;
                    case BraroRia.GongLus.BaoGaoDangValueAreaType.DeviationValue:
                        lastGroupDataRow = this.FillSubSheetDeviationValue(values, subSheet, currentRow, dataStartCol, decimalDigits, maxCols);
                        break;
                    case BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredDeviationValue:
                        lastGroupDataRow = this.FillSubSheetMeasuredDeviationValue(values, subSheet, currentRow, dataStartCol, decimalDigits, maxCols);
                        break;
                }

                this.FillSubSheetLastRow(projectSetting, values, subSheet, decimalDigits, lastGroupDataRow);
            }

            /// <summary>
            /// Writes the project's header on the sub-sheet: merged cells for code (column 1), name
            /// (columns 2–7) and spec (columns 8–10), plus design values in columns 11–13. It
            /// returns q, the row of the last design value clamped to 28. This can differ from the
            /// merged end row used when there is a single design group.
            /// </summary>
            private int FillSubSheetConfigRow(BraroRia.GongLus.BaoGaoDangProject projectSetting, 
                                              System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, 
                                              int subSheet, int startRow, System.Collections.Generic.List<double?> designValues)
            {

                const int CodeCol = 1;
                const int NameCol = 2;
                const int SpecCol = 8;
                const int ValuesStartCol = 11;
                const int ValuesEndCol = 14;

                var uniqueDesignValues = new System.Collections.Generic.List<double>();
                if (designValues != null)
                {
                    foreach (var dv in designValues)
                    {
                        var dvValue = dv.GetValueOrDefault();
                        if (!uniqueDesignValues.Contains(dvValue))
                        {
                            uniqueDesignValues.Add(dvValue);
                        }
                    }
                }

                // With no design values, one placeholder of 0 is used, so the header still spans
                // one row and shows "0".
                if (uniqueDesignValues.Count == 0)
                {
                    uniqueDesignValues.Add(0);
                }

                int groupDataRows = this.CalculateGroupDataRows(projectSetting, uniqueDesignValues.Count);

                // This is the number of 10-value rows the values need. Example: 23 values need 3
                // rows.
                int totalValuesLen = (int)Math.Ceiling(values.Count / 10.0);

                int groupEndRow = 0;
                int q = startRow + groupDataRows - 1;
                // The block is clamped at row 28. Design values beyond the clamp get no row,
                // because the loop below runs only up to groupDataRows.
                if (q > 28)
                {
                    q = 28;
                    groupDataRows = q - startRow + 1;
                }

                bool css = false;
                // XGroup from SyroRex.Extensions groups the values by DesignValue. A count of 1
                // selects the single-group layout, where one merged design-value cell spans all
                // value rows.
                if (values.XGroup(p => p.DesignValue).Count == 1)
                {
                    css = true;
                }
                
                // Example: startRow 11 with one design value and 23 values in one group gives
                // groupEndRow 13, so the header cells span rows 11–13. Otherwise each merge ends
                // at q.
                if (groupDataRows == 1 && css)
                {
                    groupEndRow = startRow + totalValuesLen - 1;
                }
                else
                {
                    // groupDataRows can be 1 while css is false, for example when designValues
                    // holds one value but the values carry several design values. Then the merges
                    // cover only the rows up to q.
                    groupEndRow = q;
                }

                NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                {
                    Sheet = subSheet,
                    StartCol = CodeCol,
                    StartRow = startRow,
                    EndCol = CodeCol,
                    EndRow = groupEndRow
                });

                NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                {
                    Sheet = subSheet,
                    StartCol = NameCol,
                    StartRow = startRow,
                    EndCol = SpecCol - 1,
                    EndRow = groupEndRow
                });

                NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                {
                    Sheet = subSheet,
                    StartCol = SpecCol,
                    StartRow = startRow,
                    EndCol = ValuesStartCol - 1,
                    EndRow = groupEndRow
                });

                // Texts are written to the top-left cell of each merged block.
                this.Cell.SetCellString(CodeCol, startRow, subSheet, projectSetting.No);
                
                var projectName = this.GetProjectName(projectSetting);
                this.Cell.SetCellString(NameCol, startRow, subSheet, projectName);
                
                // GetSpecValue turns a null description into "", so the IsNullOrEmpty test skips
                // the write for both null and empty descriptions.
                var specValue = this.GetSpecValue(projectSetting);
                if (!string.IsNullOrEmpty(specValue))
                    this.Cell.SetCellString(SpecCol, startRow, subSheet, specValue);

                if (css)
                {
                    NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                    {
                        Sheet = subSheet,
                        StartCol = ValuesStartCol,
                        StartRow = startRow,
                        EndCol = ValuesEndCol - 1,
                        EndRow = groupEndRow
                    });
                    
                    // The single-group layout shows the first distinct entry of designValues, not
                    // the DesignValue carried on the values.
                    this.Cell.SetCellString(ValuesStartCol, startRow, subSheet, uniqueDesignValues[0].ToString());
                }
                else
                {
                    // Each distinct design value gets its own one-row merge in columns 11–13,
                    // placed on consecutive rows from startRow.
                    for (int i = 0; i < groupDataRows; i++)
                    {
                        int dataStartRow = startRow + i;
                        int dataEndRow = dataStartRow;

                        NortaNia.CellUtils.MergeCells(this.Cell, new NortaNia.Models.CellArea
                        {
                            Sheet = subSheet,
                            StartCol = ValuesStartCol,
                            StartRow = dataStartRow,
                            EndCol = ValuesEndCol - 1,
                            EndRow = dataEndRow
                        });

                        this.Cell.SetCellString(ValuesStartCol, dataStartRow, subSheet, uniqueDesignValues[i].ToString());
                    }
                }

                return q;
            }

            /// <summary>
            /// Returns the distinct design-value count unchanged as the number of header rows.
            /// projectSetting is not used.
            /// </summary>
            private int CalculateGroupDataRows(BraroRia.GongLus.BaoGaoDangProject projectSetting, int designValueCount)
            {
                return designValueCount;
            }

            private string GetProjectName(BraroRia.GongLus.BaoGaoDangProject projectSetting)
            {
                return projectSetting.Name ?? "";
            }

            private string GetSpecValue(BraroRia.GongLus.BaoGaoDangProject projectSetting)
            {
                return projectSetting.ValueDescription ?? "";
            }

            /// <summary>
            /// Joins the distinct design values with commas. A null entry becomes an empty item,
            /// because a null double? formats as "". Example: [5, 5, null, 8] gives "5,,8".
            /// </summary>
            private string GetDesignValue(System.Collections.Generic.List<double?> designValues)
            {
                if (designValues == null || designValues.Count == 0)
                    return "";

                var uniqueDesignValues = new System.Collections.Generic.List<string>();
                foreach (var dv in designValues)
                {
                    if (!uniqueDesignValues.Contains(dv.ToString()))
                    {
                        uniqueDesignValues.Add(dv.HasValue ? dv.GetValueOrDefault().ToString() : "");
                    }
                }

                return string.Join(",", uniqueDesignValues.ToArray());
            }

            /// <summary>
            /// Adds the generated values for each project in model.Projects to the value data
            /// stored in the cell, matching projects by Number. Projects with no list, or a null
            /// list, in projectValues are skipped. The whole value model is saved back once at the
            /// end.
            /// </summary>
            private void SavePartialUserValueData(BgdDataModel model, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>> projectValues)
            {
                var baoGaoDangValueData = BraroRia.GongLus.GongLuUtils.GetBaoGaoDangUserValueData(this.Cell)
                                          ?? new BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel();

                foreach (var project in model.Projects)
                {
                    // The dictionary is keyed by the project Number, so each project's values are
                    // looked up by the same key used to match stored entries.
                    if (!projectValues.TryGetValue(project.Number, out var values) || values == null)
                        continue;

                    var existingUserValueData = baoGaoDangValueData.Projects?.Find(p => p.Number == project.Number);

                    if (existingUserValueData != null)
                    {
                        if (existingUserValueData.Values == null)
                            existingUserValueData.Values = new System.Collections.Generic.List<BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel>();

                        // New values are appended after any stored ones rather than replacing
                        // them. Calling this twice with the same values stores them twice.
                        foreach (var value in values)
                        {
                            existingUserValueData.Values.Add(new BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel
                            {
                                Value = value.Value,
                                OverProof = value.OverProof,
                                DesignValue = value.DesignValue
                            });
                        }
                    }
                    else
                    {
                        if (baoGaoDangValueData.Projects == null)
                            baoGaoDangValueData.Projects = new System.Collections.Generic.List<BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ProjectDataModel>();

                        var newProjectValueData = new BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ProjectDataModel
                        {
                            Number = project.Number,
                            Values = new System.Collections.Generic.List<BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel>()
                        };

                        foreach (var value in values)
                        {
                            newProjectValueData.Values.Add(new BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel
                            {
                                Value = value.Value,
                                OverProof = value.OverProof,
                                DesignValue = value.DesignValue
                            });
                        }

                        baoGaoDangValueData.Projects.Add(newProjectValueData);
                    }
                }

                BraroRia.GongLus.GongLuUtils.SaveBaoGaoDangUserValueData(this.Cell, baoGaoDangValueData);
            }

            /// <summary>
            /// Writes all design values, joined by commas in list order, to the project's
            /// DesignValuePosition. It does nothing when that position is not set. An empty or null
            /// list writes an empty string, which clears the cell.
            /// </summary>
            private void FillDesignValue(BraroRia.GongLus.BaoGaoDangProject projectSetting, System.Collections.Generic.List<double?> designValues)
            {
                if (projectSetting.DesignValuePosition == null)
                    return;

                var pos = projectSetting.DesignValuePosition;
                var text = string.Empty;
                if (designValues?.Count > 0)
                {
                    foreach (var designValue in designValues)
                    {
                        // A comma is added only after non-empty text, so a leading null adds
                        // nothing. Example: [null, 5] gives "5", while [5, null] gives "5,".
                        if (!string.IsNullOrEmpty(text))
                        {
                            text += ",";
                        }
                        text += designValue.ToString();
                    }
                }

                NortaNia.CellUtils.SetCellString(this.Cell, new NortaNia.Models.CellPosition
                {
                    Col = pos.Col,
                    Row = pos.Row,
                    Sheet = pos.Sheet,
                }, text);
            }

            /// <summary>
            /// Writes the mean of the values that have a measurement to AverageValuePosition.
            /// Nothing is written when averaging is off, no position is set, or no value has a
            /// measurement. Example: [10, null, 12] averages 22 / 2 = 11, written as "11.00" with 2
            /// digits.
            /// </summary>
            private void FillAverageValue(BraroRia.GongLus.BaoGaoDangProject projectSetting, System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, int decimalDigits)
            {
                if (!projectSetting.IsAverage || projectSetting.AverageValuePosition == null)
                    return;

                if (values == null || values.Count == 0)
                {
                    return;
                }

                double sum = 0;
                int count = 0;
                foreach (var value in values)
                {
                    if (value.Value.HasValue)
                    {
                        sum += value.Value.Value;
                        count++;
                    }
                }

                if (count == 0)
                {
                    return;
                }

                double average = sum / count;
                
                var pos = projectSetting.AverageValuePosition;
                string formatString = "F" + decimalDigits;
                this.Cell.SetCellString(pos.Col, pos.Row, pos.Sheet, average.ToString(formatString));
            }

            /// <summary>
            /// Writes measured values in groups by design value, 10 per row from startCol, each
            /// group starting on a new row, and returns the last row used. Example: startRow 11
            /// with one group of 12 values fills row 11 and two cells of row 12, and returns 12.
            /// </summary>
            private int FillSubSheetMeasuredValue(System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, int sheet, int startRow, int startCol, int decimalDigits, int maxCols)
            {
                var groupedByDesignValue = new System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>>();
                
                foreach (var val in values)
                {
                    var designValue = val.DesignValue;
                    if (!groupedByDesignValue.ContainsKey(designValue))
                    {
                        groupedByDesignValue[designValue] = new System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>();
                    }
                    groupedByDesignValue[designValue].Add(val);
                }

                int currentRow = startRow;

                // Groups are written in the dictionary's enumeration order, so their row order
                // comes from the dictionary, not from any sort.
                foreach (var group in groupedByDesignValue)
                {
                    var groupValues = group.Value;
                    
                    int currentCol = startCol;
                    foreach (var val in groupValues)
                    {
                        // A missing measurement leaves its cell blank but still takes up a column.
                        if (val.Value.HasValue)
                        {
                            var formattedValue = val.Value.Value.ToString("F" + decimalDigits);
                            this.Cell.SetCellString(currentCol, currentRow, sheet, formattedValue);
                        }
                        currentCol++;

                        // The wrap happens right after the 10th value, so a group of exactly 10
                        // values ends with currentRow on an empty row. The advance below then
                        // skips that row, leaving a blank row, as EnsureSubSheetCapacity counts
                        // with c / 10 + 1.
                        if (currentCol >= startCol + maxCols)
                        {
                            currentCol = startCol;
                            currentRow++;
                        }
                    }

                    currentRow++;
                    
                    // Stops starting new groups once past row 28, so later groups are dropped, and
                    // the return value becomes at most 28.
                    if (currentRow > 28)
                    {
                        break;
                    }
                }

                // currentRow is one past the block, so subtracting 1 gives the last row, under
                // which FillSubSheetLastRow writes its summary.
                return currentRow - 1;
            }

            /// <summary>
            /// Writes each value minus its design value in the same grouped, 10-per-row layout as
            /// FillSubSheetMeasuredValue. A missing measurement counts as 0, and the design value
            /// is always subtracted. Example: value 9.8 and design 10 with one digit gives "-0.2".
            /// </summary>
            private int FillSubSheetDeviationValue(System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, int sheet, int startRow, int startCol, int decimalDigits, int maxCols)
            {
                var groupedByDesignValue = new System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>>();
                
                foreach (var val in values)
                {
                    var designValue = val.DesignValue;
                    if (!groupedByDesignValue.ContainsKey(designValue))
                    {
                        groupedByDesignValue[designValue] = new System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>();
                    }
                    groupedByDesignValue[designValue].Add(val);
                }

                int currentRow = startRow;

                foreach (var group in groupedByDesignValue)
                {
                    var groupValues = group.Value;
                    
                    int currentCol = startCol;
                    foreach (var val in groupValues)
                    {
                        var value = val.Value.GetValueOrDefault();
                        var designValue = val.DesignValue;
                        var deviation = value - designValue;
                        
                        this.Cell.SetCellString(currentCol, currentRow, sheet, deviation.ToString("F" + decimalDigits));
                        currentCol++;

                        if (currentCol >= startCol + maxCols)
                        {
                            currentCol = startCol;
                            currentRow++;
                        }
                    }

                    // This loop has no row-28 limit, so the returned row can pass 28 when the
                    // values need more rows.
                    currentRow++;
                }

                return currentRow - 1;
            }

            /// <summary>
            /// Writes each measured value with its deviation in the row below, so every line of up
            /// to 10 values takes two rows and the return value is the last deviation row. Example:
            /// startRow 11 with one group of 4 values writes rows 11 and 12 and returns 12.
            /// </summary>
            private int FillSubSheetMeasuredDeviationValue(System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, int sheet, int startRow, int startCol, int decimalDigits, int maxCols)
            {
                var groupedByDesignValue = new System.Collections.Generic.Dictionary<double, System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>>();
                
                foreach (var val in values)
                {
                    var designValue = val.DesignValue;
                    if (!groupedByDesignValue.ContainsKey(designValue))
                    {
                        groupedByDesignValue[designValue] = new System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel>();
                    }
                    groupedByDesignValue[designValue].Add(val);
                }

                int currentRow = startRow;

                foreach (var group in groupedByDesignValue)
                {
                    var groupValues = group.Value;
                    
                    int currentCol = startCol;
                    foreach (var val in groupValues)
                    {
                        // When the measurement is missing, the measured cell stays blank, but a
                        // deviation of minus the design value is still written below it.
                        if (val.Value.HasValue)
                        {
                            this.Cell.SetCellString(currentCol, currentRow, sheet, val.Value.Value.ToString("F" + decimalDigits));
                        }
                        
                        var value = val.Value.GetValueOrDefault();
                        var designValue = val.DesignValue;
                        var deviation = value - designValue;
                        this.Cell.SetCellString(currentCol, currentRow + 1, sheet, deviation.ToString("F" + decimalDigits));
                        
                        currentCol++;

                        if (currentCol >= startCol + maxCols)
                        {
                            currentCol = startCol;
                            // Wrapping moves down two rows so that the next line skips the
                            // deviation row just written.
                            currentRow += 2;
                        }
                    }

                    currentRow += 2;
                }

                return currentRow - 1;
            }

            /// <summary>
            /// Writes the summary in column 0 of the row under dataEndRow: the point count, the
            /// count with OverProof false, and their percentage. Example: 20 values with 18 not
            /// over gives a rate of 90.0. When IsAverage is set, the mean of the measured values
            /// goes in column 5, or 0 when none has a measurement.
            /// </summary>
            private void FillSubSheetLastRow(BraroRia.GongLus.BaoGaoDangProject projectSetting, 
                                             System.Collections.Generic.List<BraroRia.Commands.GongLus.BuildProjectValueCommand.ValueModel> values, 
                                             int subSheet, int decimalDigits, int dataEndRow)
            {
                int lastRow = dataEndRow + 1;

                int qualifiedCount = 0;
                foreach (var val in values)
                {
                    if (!val.OverProof)
                    {
                        qualifiedCount++;
                    }
                }

                double qualifiedRate = 0;
                // The guard avoids dividing by zero, so an empty list reports a 0.0 rate.
                if (values.Count > 0)
                {
                    qualifiedRate = (qualifiedCount * 100.0) / values.Count;
                }

                string totalInfo = string.Format("共{0}点，合格{1}点，合格率{2:F1}%", 
                                                 values.Count, qualifiedCount, qualifiedRate);
                this.Cell.SetCellString(0, lastRow, subSheet, totalInfo);

                if (projectSetting.IsAverage && values.Count > 0)
                {
                    double sum = 0;
                    int validCount = 0;
                    foreach (var val in values)
                    {
                        if (val.Value.HasValue)
                        {
                            sum += val.Value.Value;
                            validCount++;
                        }
                    }

                    double average = 0;
                    if (validCount > 0)
                    {
                        average = sum / validCount;
                    }

                    string averageInfo = string.Format("平均值: {0:F" + decimalDigits + "}", average);
                    this.Cell.SetCellString(5, lastRow, subSheet, averageInfo);
                }
            }

            /// <summary>
            /// A result with a numeric Code, a Message and a Data payload of any type.
            /// </summary>
            private class ResultModel
            {
                public int Code { get; set; }
                public string Message { get; set; }
                public object Data { get; set; }
            }

            /// <summary>
            /// Pairs a Name with an optional Amount, which stays null when not given.
            /// </summary>
            private class CapacityModel
            {
                public string Name { get; set; }
                public double? Amount { get; set; }
            }

            /// <summary>
            /// One project's settings as edited by the user. SavePartialUserData copies most of
            /// them into the stored ProjectDataModel, with RandomSetting saved as
            /// UserRandomSetting.
            /// </summary>
            private class ProjectModel
            {
                public string Number { get; set; }
                public string Name { get; set; }
                public string No { get; set; }
                public string ValueDescription { get; set; }
                public int Amount { get; set; }
                public bool UserRandom { get; set; }
                public bool NameSuffixEnable { get; set; }
                public string NameSuffix { get; set; }
                public bool IsAverage { get; set; }
                public double? DesignValue { get; set; }
                public double? AverageValue { get; set; }
                public System.Collections.Generic.List<double?> DesignValues { get; set; }
                public BraroRia.GongLus.RandomSetting RandomSetting { get; set; }
                public string UserRandomText { get; set; }
            }

            /// <summary>
            /// Input to the save methods. They iterate only Projects and read neither Capacities
            /// nor IsPartial.
            /// </summary>
            private class BgdDataModel
            {
                public System.Collections.Generic.List<CapacityModel> Capacities { get; set; }
                public System.Collections.Generic.List<ProjectModel> Projects { get; set; }
                public bool IsPartial { get; set; }
            }
        }
    }
}
