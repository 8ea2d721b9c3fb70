/*
 * Maps inspection-table cells for the WBS form, which handles the command and event types listed
 * in its base list and resolves its services from a container on demand. BuildRowColResult pairs
 * each sheet's row groups with that sheet's column groups, using the "项次" column entries that
 * match the search title to widen or narrow each row's column range. BuildProjectValues takes the
 * same per-sheet group shape and expands each group's row and column range into single-cell
 * ProjectValueModel entries keyed "sheet_row_col", reading text through the getCellString
 * callback. Sheet 0, a searchtitle equal to searchresult, the literal "设计值" and all other titles
 * each read cells in a different way.
 */
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Ioc;
using GarroRa.Commands2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// 工点WBS操作窗体
    /// </summary>
    public partial class WbsForm : Form,
        // 工点（标段）操作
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
        #region 属性

        /// <summary>
        /// Every service property below resolves through this container on each read. It must be
        /// assigned before any of them is used, otherwise the read throws NullReferenceException.
        /// </summary>
        private IContainer _container;


        /// <summary>
        /// 命令发送器
        /// </summary>
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();

        /// <summary>
        /// 事件发布
        /// </summary>
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();

        /// <summary>
        /// 日志工厂对象
        /// </summary>
        private SyroRex.Logging.ILogFactory _logFactory => _container.GetObject<ILogFactory>();

        /// <summary>
        /// 日志对象
        /// </summary>
        private ILog _log => _container.GetObject<ILogFactory>().Create<WbsForm>();

        /// <summary>
        /// Looked up in the container on every access and never cached in a field, so each read
        /// repeats the resolution; the same holds for the properties above, and _log also creates a
        /// new logger each time.
        /// </summary>
        private SyroRex.WebViews.IWebViewFactory _webViewFactory => _container.GetObject<SyroRex.WebViews.IWebViewFactory>();

        /// <summary>
        /// 报验资料上传文件填报时提交(签名)按钮是否启用
        /// </summary>
        private bool _infoSubmitEnabled;

        /// <summary>
        /// 单元工程中是否启用CellAI问题清单显示
        /// </summary>
        private bool _cellAiAskEnabled;

        /// <summary>
        /// 单元工程中CellAI问题清单显示的菜单名称格式
        /// </summary>
        private string _cellAiAskMenuTextFormat;

        /// <summary>
        /// 是否是管理员
        /// </summary>
        private bool _isManager;

        /// <summary>
        /// 是否是监理项目
        /// </summary>
        private bool _isSupervisionProject;

        /// <summary>
        /// 工点下节点列表
        /// </summary>
        private List<WbsNodeModel>  _wbs;

        /// <summary>
        /// 用户现有项目权限
        /// </summary>
        private GetWbsProjectsUserNode _WbsUserProjectUserNodes;

        /// <summary>
        /// 模板数据集
        /// </summary>
        private WbsMbDataSetModel _mbDataSet;

        /// <summary>
        /// 报验资料文件夹列表
        /// </summary>
        private List<WbsNodeFolder> _wbsFolders;

        /// <summary>
        /// 工程分部列表
        /// </summary>
        private List<PartModel> _parts;

        /// <summary>
        /// 复制的节点列表
        /// </summary>
        private List<PartModel> _copyingParts;

        /// <summary>
        /// 复制的报验资料列表
        /// </summary>
        private List<InfoModel> _copyingInfos;

        /// <summary>
        /// 复制的报验资料文件夹
        /// </summary>
        private List<WbsNodeFolder> _copyingFolders;

        /// <summary>
        /// 设置文件对象
        /// </summary>
        private Dictionary<string, string> _defaultSettings;

        /// <summary>
        /// 工程项目ID
        /// </summary>
        private long _projectId;


        #region 性能优化相关字段
        /// <summary>
        /// 批量更新定时器
        /// </summary>
        private System.Windows.Forms.Timer _batchUpdateTimer;



        #region 搜索窗口相关字段
        /// <summary>
        /// 搜索窗口实例
        /// </summary>
        private FormWbs1.Common.SearchNodeForm _searchNodeForm;

        /// <summary>
        /// 当前登录用户的ID
        /// </summary>
        private long _loginUserId;

        #endregion
        #endregion

        /// <summary>
        /// 是否取消展开或收起
        /// </summary>
        private bool _cancelExpandOrCollapse;
        #endregion

        /// <summary>
        /// 构建行列号结果（多Sheet版本，处理多个Sheet）
        /// 有"项次"列时，按匹配搜索标题的项次修正行结果的列范围
        /// </summary>
        /// <param name="dic_rows">行记录字典，key=Sheet，value=标题字典</param>
        /// <param name="dic_cols">列记录字典，key=Sheet，value=列标题字典</param>
        /// <param name="searchtitle">搜索标题，用于匹配特征</param>
        /// <returns>仅保留在列记录中存在对应Sheet且有行值的结果</returns>


        private Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> BuildRowColResult(
            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> dic_rows,
            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> dic_cols,
            string searchtitle)
        {
            // The result is keyed by sheet index. A sheet that has no column record in dic_cols
            // never gets an entry.
            var resultbysheet = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>>();

            // 遍历每个Sheet的行记录
            foreach (var sheetRowEntry in dic_rows)
            {
                // sheet is the index used to look up both the column record and the result slot.
                int sheet = sheetRowEntry.Key;
                var rowsBySheet = sheetRowEntry.Value;

                // 获取该Sheet的列记录
                if (!dic_cols.TryGetValue(sheet, out var colsBySheet))
                {
                    // Rows of a sheet without column data are dropped entirely, not kept with
                    // their unmodified range.
                    continue;
                }

                // 该Sheet的结果字典
                var resultForSheet = new Dictionary<string, InspectionGroupingUtils.Group>(StringComparer.OrdinalIgnoreCase);

                // 遍历该Sheet的每一行
                foreach (var rowEntry in rowsBySheet)
                {
                    // rowKey is both the preferred lookup key inside the group and the key the
                    // group is stored under in the result.
                    string rowKey = rowEntry.Key;
                    var rowGroup = rowEntry.Value;

                    // 取该行的值：优先按行关键词查找，否则取第一个
                    InspectionGroupingUtils.ProjectValueModel rowValue = null;
                    // A null group or an empty Results collection leaves rowValue null, so the row
                    // is skipped a few lines below.
                    if (rowGroup?.Results != null && rowGroup.Results.Count > 0)
                    {
                        // The group prefers the result whose key equals the row key itself.
                        if (rowGroup.Results.ContainsKey(rowKey))
                        {
                            rowValue = rowGroup.Results[rowKey];
                        }
                        else
                        {
                            // With no entry under the row key, the first entry in enumeration
                            // order is taken. The Count check above ensures one exists, though its
                            // Value may still be null.
                            rowValue = rowGroup.Results.FirstOrDefault().Value;
                        }
                    }

                    // Rows with no usable value produce no output entry.
                    if (rowValue == null)
                    {
                        continue;
                    }

                    // Column ranges are adjusted only when this sheet has a non-empty "项次" column
                    // group; otherwise rowValue keeps its own startcol and endcol. rowValue is the
                    // object held inside rowGroup, so any change made here also shows in the
                    // caller's dic_rows.
                    if (colsBySheet.TryGetValue("项次", out var colResult) && colResult?.Results != null && colResult.Results.Count > 0)
                    {
                        // These are sentinels: int.MaxValue means no start column was found and 0
                        // means no end column was found.
                        int startCol = int.MaxValue;
                        int endCol = 0;

                        // 遍历"项次"类别下的所有结果，找到匹配的查询结果范围
                        foreach (var itemEntry in colResult.Results.XFindAll((m) =>
                        {
                            // A key matches when the trimmed searchtitle contains it after spaces
                            // and CRLF are removed and "检查结果" is replaced by "检验结果". searchtitle
                            // must not be null.
                            return searchtitle.Trim().Contains(m.Key.Replace(" ", "").Replace("\r\n", "").Replace("检查结果", "检验结果"));
                        }))
                        {
                            // Null entries inside the matched set are skipped, not treated as a
                            // column 0 range.
                            var projectValue = itemEntry.Value;
                            if (projectValue == null)
                            {
                                continue;
                            }

                            int queryStartCol = projectValue.startcol;
                            // An end column of 0 or less falls back to the start column. Example:
                            // matches (start 3, end 0) and (start 5, end 7) give query ranges 3..3
                            // and 5..7, so startCol becomes 3 and endCol becomes 7.
                            int queryEndCol = projectValue.endcol > 0 ? projectValue.endcol : projectValue.startcol;

                            // Non-positive columns are ignored, so the combined range is the
                            // smallest positive start and the largest positive end across all
                            // matches.
                            if (queryStartCol > 0 && queryStartCol < startCol)
                            {
                                startCol = queryStartCol;
                            }
                            if (queryEndCol > 0 && queryEndCol > endCol)
                            {
                                endCol = queryEndCol;
                            }
                        }

                        // 如果找到了有效的范围，更新 rowValue 的范围
                        if (startCol != int.MaxValue)
                        {
                            // The start column is overwritten only when at least one match
                            // supplied a positive start column.
                            rowValue.startcol = startCol;
                        }
                        if (endCol > 0)
                        {
                            // The end is updated independently, so a match set that gives only an
                            // end still changes endcol.
                            rowValue.endcol = endCol;
                        }
                    }
                    // The whole group is stored, not just rowValue. The dictionary ignores case,
                    // so two row keys that differ only by case end up as one entry, and the later
                    // one wins.
                    resultForSheet[rowKey] = rowGroup;


                }

                // The sheet is recorded even when no row survived, so callers can receive an empty
                // inner dictionary for a sheet.
                resultbysheet[sheet] = resultForSheet;
            }

            return resultbysheet;
        }

        /// <summary>
        /// 构建项目值结果（多Sheet版本，使用行列范围）
        /// </summary>
        /// <param name="dic_result">特征结果字典，key=sheet，value={行列key: 查询结果}</param>
        /// <param name="getCellString">获取单元格字符串值的方法</param>
        /// <param name="searchtitle">搜索标题，用于匹配特征</param>
        /// <param name="searchvalues">搜索值，用于匹配特征值</param>
        /// <returns>项目值结果，key=sheet，value={sheet_row_col: ProjectValueModel}</returns>
        Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>> BuildProjectValues(
            Dictionary<int, Dictionary<string, InspectionGroupingUtils.Group>> dic_result,
            Func<int, int, int, string> getCellString, string searchtitle, string[] searchvalues, string searchresult = "", AxCELL50LibU.AxCell cell = null)
        {
            // Each sheet from dic_result gets exactly one inner dictionary. Its keys have the form
            // "sheet_row_col", for example "2_5_3" for sheet 2, row 5, column 3.
            var resultsbySheet = new Dictionary<int, Dictionary<string, InspectionGroupingUtils.ProjectValueModel>>();

            foreach (var entry in dic_result)
            {
                int sheet = entry.Key;
                // Sheet 0 takes its own path, which ignores searchtitle and searchresult and reads
                // every cell in each group's range as it stands.
                if (sheet == 0)
                {
                    //设计值
                    var rows = entry.Value;
                    var rowResult = new Dictionary<string, InspectionGroupingUtils.ProjectValueModel>();

                    foreach (var item in rows)
                    {
                        // Only the first result of each group is used. Every group must have a
                        // non-null first result, or the range loops below throw.
                        var value = item.Value.Results.FirstOrDefault().Value;

                        // 使用范围获取值
                        for (int r = value.startrow; r <= value.endrow; r++)
                        {
                            // Ranges are inclusive at both ends. startcol 2 with endcol 4 reads
                            // columns 2, 3 and 4 for every row from startrow to endrow.
                            for (int c = value.startcol; c <= value.endcol; c++)
                            {
                                var newValue = new InspectionGroupingUtils.ProjectValueModel();
                                newValue.sheet = sheet;
                                newValue.number = value.number;
                                newValue.type = value.type;
                                newValue.row = r;
                                newValue.col = c;
                                newValue.startrow = value.startrow;
                                newValue.endrow = value.endrow;
                                newValue.startcol = value.startcol;
                                newValue.endcol = value.endcol;
                                newValue.deviation = value.deviation;
                                // The callback takes its arguments in the order column, row,
                                // sheet.
                                string cellValue = getCellString(c, r, sheet);
                                newValue.value = cellValue;

                                // Empty or null cells add no entry, so the output holds only
                                // filled cells.
                                if (!string.IsNullOrEmpty(cellValue))
                                {
                                    // Dictionary.Add throws ArgumentException if two groups on one
                                    // sheet cover the same cell.
                                    rowResult.Add(sheet.ToString() + "_" + r.ToString() + "_" + c.ToString(), newValue);
                                }
                            }
                        }
                    }
                    resultsbySheet.Add(sheet, rowResult);
                    continue;
                }

                // The branch that follows is taken when searchtitle equals searchresult. Because
                // searchresult defaults to "", an empty searchtitle also takes it when that
                // parameter is omitted.
                var rows1 = entry.Value;
                var rowResult1 = new Dictionary<string, InspectionGroupingUtils.ProjectValueModel>();

                // 当 searchtitle == searchresult 时，只返回行号包含 searchvalues 的行
                if (searchtitle == searchresult)
                {
                    // 遍历每个特征结果（加载查询规则的4个范围）
                    foreach (var item in rows1)
                    {
                        // In this branch a row is kept only when its row label, found to the left
                        // of the range, matches a search value.
                        var value = item.Value.Results.FirstOrDefault().Value;
                        // 加载查询规则的4个范围数据后，计算行再还原列值

                        // 第一步：加载查询规则的4个范围数据，只查询列前的第一个非空单元格
                        var cellDataByRow = new Dictionary<int, string>();
                        // This pass builds cellDataByRow, mapping each row in the range to the
                        // first non-empty label found to its left.
                        for (var r1 = value.startrow; r1 <= value.endrow; r1++)
                        {
                            // A row already filled from an earlier merged label is not searched
                            // again.
                            if (cellDataByRow.ContainsKey(r1))
                            {
                                continue;
                            }
                            // Up to six columns to the left of startcol are checked, nearest
                            // first.
                            for (int offset = 1; offset <= 6; offset++)
                            {
                                // With startcol 4, columns 3, 2, 1 and 0 are checked. Offset 5
                                // would give -1, which ends the search.
                                int checkCol = value.startcol - offset;
                                if (checkCol < 0)
                                {
                                    break;
                                }

                                // Labels are trimmed and have all spaces removed before
                                // comparison, and null becomes empty.
                                string checkValue = getCellString(checkCol, r1, sheet)?.Trim().Replace(" ", "") ?? string.Empty;
                                if (!string.IsNullOrEmpty(checkValue))
                                {
                                    // 找到第一个非空单元格，如果属于合并范围则在范围内填充，否则只填充当前单元格
                                    int actualEndRow = r1;
                                    // Without a cell object, merge information is not available,
                                    // so a label fills only its own row.
                                    if (cell != null)
                                    {
                                        int firstRow0 = 0, firstCol0 = 0, lastRow0 = 0, lastCol0 = 0;
                                        // GetMergeRange2 takes column then row. A return value of
                                        // 1 is treated as the cell having a merge range, whose
                                        // last row extends the label downward.
                                        int rangeResult = cell.GetMergeRange2(checkCol, r1, ref firstCol0, ref firstRow0, ref lastCol0, ref lastRow0, sheet);
                                        if (rangeResult == 1)
                                        {
                                            int mergeEndRow = lastRow0;
                                            if (mergeEndRow > r1)
                                            {
                                                actualEndRow = mergeEndRow;
                                            }
                                        }
                                    }

                                    // 在合并范围或当前单元格范围内填充值
                                    int maxFillRow = Math.Min(actualEndRow, value.endrow);
                                    // The fill is clamped to endrow. Example: a label at row 5
                                    // merged through row 8 with endrow 7 fills rows 5 to 7, and
                                    // rows 6 and 7 are then skipped by the check above.
                                    for (int fillRow = r1; fillRow <= maxFillRow; fillRow++)
                                    {
                                        cellDataByRow[fillRow] = checkValue;
                                    }

                                    // Only the nearest non-empty column supplies the label, so
                                    // farther columns cannot override it.
                                    break;
                                }
                            }
                        }

                        // 第二步：检查第一个搜索值是否在值列表中
                        bool foundInValues = false;
                        // When searchvalues is empty, no row can match in either mode below, and
                        // the sheet ends up with an empty dictionary.
                        if (searchvalues.Length > 0)
                        {
                            foreach (var val in cellDataByRow.Values)
                            {
                                // Comparison is exact and ordinal. Search values are not trimmed
                                // or stripped, so one that contains spaces never equals a label.
                                if (val == searchvalues[0])
                                {
                                    foundInValues = true;
                                    break;
                                }
                            }
                        }

                        // 第三步：遍历每一行
                        for (var r = value.startrow; r <= value.endrow; r++)
                        {

                            // 获取该行的值
                            cellDataByRow.TryGetValue(r, out string rowValue);

                            // 检查是否为空值
                            if (string.IsNullOrEmpty(rowValue))
                            {
                                continue;
                            }

                            // 检查该行的值是否与搜索值匹配
                            bool isMatched = false;
                            // If the first search value occurs anywhere in the labels, only rows
                            // labelled with it are kept. Example: values {"A","B"} and labels {A,
                            // B} keep only A rows, while labels {B, C} keep the B rows.
                            if (foundInValues)
                            {
                                // 如果搜索值在值列表中，直接和搜索值进行比较
                                isMatched = rowValue == searchvalues[0];
                            }
                            else
                            {
                                // 如果搜索值不在值列表中，循环所有searchvalues进行比较（任意匹配即可）
                                foreach (var searchVal in searchvalues)
                                {
                                    if (rowValue == searchVal)
                                    {
                                        isMatched = true;
                                        break;
                                    }
                                }
                            }

                            // Unmatched rows and rows with no label contribute no cells.
                            if (!isMatched)
                            {
                                continue;
                            }

                            // 第四步：已匹配的行则还原列值后获取实际单元格的值
                            for (var c = value.startcol; c <= value.endcol; c++)
                            {
                                // Each matched row is expanded across every column from startcol
                                // to endcol, with the raw cell text as the value.
                                var newValue = new InspectionGroupingUtils.ProjectValueModel();
                                newValue.sheet = sheet;
                                newValue.number = value.number;
                                newValue.type = value.type;
                                newValue.row = r;
                                newValue.col = c;
                                newValue.startrow = value.startrow;
                                newValue.endrow = value.endrow;
                                newValue.startcol = value.startcol;
                                newValue.endcol = value.endcol;
                                newValue.deviation = value.deviation;
                                string cellValue = getCellString(c, r, sheet);
                                newValue.value = cellValue;
                                // Empty cells are skipped. Add throws on a duplicate
                                // "sheet_row_col" key if group ranges overlap.
                                if (!string.IsNullOrEmpty(cellValue))
                                    rowResult1.Add(sheet.ToString() + "_" + r.ToString() + "_" + c.ToString(), newValue);
                            }
                        }
                    }
                    // The sheet is added whether or not any row matched.
                    resultsbySheet.Add(sheet, rowResult1);
                    continue;
                }
                else if (searchtitle == "设计值")
                {
                    // 遍历每个特征结果（特定位置获取）
                    foreach (var item in rows1)
                    {
                        // For the "设计值" title, the value for a row is read from the range's last
                        // column instead of from each column c.
                        var value = item.Value.Results.FirstOrDefault().Value;
                        // Declared outside the loops, so the value read in one iteration is
                        // visible until the next read overwrites it.
                        string cellValue = "";
                        // 使用范围获取值
                        for (var r = value.startrow; r <= value.endrow; r++)
                        {
                            for (int c = value.startcol; c <= value.endcol; c++)
                            {
                                var newValue = new InspectionGroupingUtils.ProjectValueModel();
                                newValue.sheet = sheet;
                                newValue.number = value.number;
                                newValue.type = value.type;
                                newValue.row = r;
                                newValue.col = c;
                                newValue.startrow = value.startrow;
                                newValue.endrow = value.endrow;
                                newValue.startcol = value.startcol;
                                newValue.endcol = value.endcol;
                                newValue.deviation = value.deviation;
                                try
                                {
                                    // Every column c of row r receives the text of column endcol,
                                    // trimmed with spaces removed, so all keys of a row carry the
                                    // same value.
                                    cellValue = getCellString(value.endcol, r, sheet)?.Trim().Replace(" ", "") ?? string.Empty;
                                    // An empty end cell leads to a search of its merge area for
                                    // the first non-empty cell.
                                    if (string.IsNullOrEmpty(cellValue))
                                    {
                                        int findStartRow = r;
                                        int findEndRow = r;
                                        int findStartCol = value.endcol;
                                        int findEndCol = value.endcol;

                                        // Without a cell object, the search area stays the single
                                        // end cell, so the value remains empty.
                                        if (cell != null)
                                        {
                                            int firstRow = 0, firstCol = 0, lastRow = 0, lastCol = 0;
                                            int rangeResult = cell.GetMergeRange2(value.endcol, r, ref firstCol, ref firstRow, ref lastCol, ref lastRow, sheet);
                                            // The merge area is used only when GetMergeRange2
                                            // returns 1 and the merge does not end above row r.
                                            if (rangeResult == 1 && (lastRow >= r))
                                            {
                                                findStartRow = firstRow;
                                                findEndRow = lastRow;
                                                findStartCol = firstCol;
                                                findEndCol = lastCol;
                                            }
                                        }

                                        // The scan goes row by row and then column by column,
                                        // stops at the first non-empty text and never goes past
                                        // endrow.
                                        for (int checkRow = findStartRow; checkRow <= Math.Min(findEndRow, value.endrow); checkRow++)
                                        {
                                            for (int checkCol = findStartCol; checkCol <= findEndCol; checkCol++)
                                            {
                                                cellValue = getCellString(checkCol, checkRow, sheet)?.Trim().Replace(" ", "") ?? string.Empty;
                                                if (!string.IsNullOrEmpty(cellValue))
                                                {
                                                    break;
                                                }
                                            }
                                            if (!string.IsNullOrEmpty(cellValue))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    newValue.value = cellValue;
                                }
                                catch
                                {
                                    // Any exception in the lookup falls back to the raw text of
                                    // cell (c, r), without trimming.
                                    cellValue = getCellString(c, r, sheet);
                                    newValue.value = cellValue;
                                }
                                // Cells that are still empty after the fallback add no entry.
                                if (!string.IsNullOrEmpty(cellValue))
                                    rowResult1.Add(sheet.ToString() + "_" + r.ToString() + "_" + c.ToString(), newValue);
                            }
                        }
                    }
                    resultsbySheet.Add(sheet, rowResult1);
                    continue;

                }
                else
                {
                    // 遍历每个特征结果（特定位置获取）
                    foreach (var item in rows1)
                    {
                        // For all other titles, each group's range is expanded cell by cell with
                        // raw values, as on sheet 0.
                        var value = item.Value.Results.FirstOrDefault().Value;
                        // 使用范围获取值
                        for (var r = value.startrow; r <= value.endrow; r++)
                        {
                            for (int c = value.startcol; c <= value.endcol; c++)
                            {
                                var newValue = new InspectionGroupingUtils.ProjectValueModel();
                                newValue.sheet = sheet;
                                newValue.number = value.number;
                                newValue.type = value.type;
                                newValue.row = r;
                                newValue.col = c;
                                newValue.startrow = value.startrow;
                                newValue.endrow = value.endrow;
                                newValue.startcol = value.startcol;
                                newValue.endcol = value.endcol;
                                newValue.deviation = value.deviation;
                                // The text is stored untrimmed, unlike the "设计值" path.
                                string cellValue = getCellString(c, r, sheet);
                                newValue.value = cellValue;
                                if (!string.IsNullOrEmpty(cellValue))
                                    rowResult1.Add(sheet.ToString() + "_" + r.ToString() + "_" + c.ToString(), newValue);
                            }
                        }
                    }
                    // Each non-zero sheet is added exactly once because the loop continues right
                    // after its Add.
                    resultsbySheet.Add(sheet, rowResult1);
                    continue;
                }

            }

            // Every sheet key from dic_result is present, and a sheet's dictionary can be empty.
            return resultsbySheet;
        }

    }
}
