/*
 * Builds paged 原始记录 sheets from a check-batch form, and clears their result areas again. For a
 * build, Handle cleans the part-axis values, packs the command into an InitModel and picks a
 * layout handler by the exact record name. The handler's base constructor loads the info table
 * into the shared AxCell and parses the Jian or JianTF form into ProjectModels with generated
 * sample records. The subclass constructor then reloads the template into the same cell and
 * collects area-variable positions. BuildYuan turns projects into printed rows, copies sheet 0
 * once per extra page, writes rows and header fields, and returns the cell content.
 */
using System;
using System.Collections.Generic;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using BraroRia.Commands.Yuans;
using BraroRia.Jians.JianDatas;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using BraroRia.Links;
using BraroRia.Models;
using BraroRia.Utils;
using Project = BraroRia.Jians.JianUnity.Project;
using RandomSetting = BraroRia.Jians.JianUnity.RandomSetting;
using JianUtils = BraroRia.Jians.JianUnity.JianUtils;

namespace BraroRia.Handlers
{
    /// <summary>
    /// Bus handler for the two record commands. The class keeps only constants and static helpers.
    /// All per-build state lives in the nested handler instance that Handle creates for each
    /// BuildYuanCommand, so nothing is carried from one build to the next. The AxCell itself comes
    /// from the command and is written in place.
    /// </summary>
    public class YuanHandlers :
        SyroRex.Bus.ICommandHandler<BuildYuanCommand>,
        SyroRex.Bus.ICommandHandler<ClearYuanCheckSituationCommand>
    {
        #region const

        /// <summary>
        /// Tested as a substring in the switch's default branch, not as an exact name. Any unlisted
        /// record name that contains it therefore selects the Xinjiang handler, while every other
        /// unlisted name gets the common layout.
        /// </summary>
        private const string YUAN_KEY_XINJIANG = "新疆";
        /// <summary>
        /// 验收规范 原始记录(国标)
        /// </summary>
        private const string YUAN_NAME_GUOBIAO = "国标原始记录GB50300-2013";
        /// <summary>
        /// 验收规范 宁波市工程建设质量统一验收记录用表
        /// </summary>
        private const string YUAN_NAME_NINGBO = "宁波原始记录";
        /// <summary>
        /// 验收规范 广西壮族自治区建筑工程原始记录
        /// </summary>
        private const string YUAN_NAME_GUANGXI = "广西原始记录";
        /// <summary>
        /// 原始记录 山西
        /// </summary>
        private const string YUAN_NAME_SHANXI = "山西原始记录";
        /// <summary>
        /// 原始记录 湖北
        /// </summary>
        private const string YUAN_NAME_HUBEI = "湖北原始记录";
        /// <summary>
        /// 原始记录 山东
        /// </summary>
        private const string YUAN_NAME_SHANDONG = "山东原始记录";
        /// <summary>
        /// 原始记录 广东
        /// </summary>
        private const string YUAN_NAME_GUANGDONG = "广东原始记录";
        /// <summary>
        /// 原始记录 广东市政
        /// </summary>
        private const string YUAN_NAME_GUANGDONG_SHIZHENG = "广东市政原始记录";
        /// <summary>
        /// 原始记录 福建
        /// </summary>
        private const string YUAN_NAME_FUJIAN = "福建原始记录";
        /// <summary>
        /// 原始记录 福建
        /// </summary>
        private const string YUAN_NAME_FUJIAN2 = "福建市政原始记录(一行多列)";
        /// <summary>
        /// 原始记录 内蒙古
        /// </summary>
        private const string YUAN_NAME_NEIMENGGU = "内蒙古原始记录";
        /// <summary>
        /// 原始记录 甘肃
        /// </summary>
        private const string YUAN_NAME_GANSU = "甘肃原始记录";
        /// <summary>
        ///  原始记录 市政国标城市污水厂2017
        /// </summary>
        private const string YUAN_NAME_GUOBIAO_SHIZHENG_WUSHUICHANG_2017 = "市政国标城市污水厂2017原始记录";
        /// <summary>
        ///  原始记录 重庆 检验批及检验批申报表、工序检查记录)
        /// </summary>
        private const string YUAN_NAME_CHONGQING = "重庆原始记录";
        /// <summary>
        ///  房建 原始记录 检验批质量验收记录表 
        /// </summary>
        private const string YUAN_NAME_HEILONGJIAN_FANGJIAN = "黑龙江房建原始记录";
        /// <summary>
        ///  房建 原始记录 中华人民共和国检验批质量验收记录
        /// </summary>
        private const string YUAN_NAME_HEILONGJIAN_FANGJIAN_2020 = "黑龙江房建原始记录2020";
        /// <summary>
        ///  市政 原始记录 中华人民共和国检验批质量验收记录
        /// </summary>
        private const string YUAN_NAME_HEILONGJIAN_SHIZHENG = "黑龙江市政原始记录";
        /// <summary>
        /// Matched exactly, like the other names. The year suffix must be in the incoming record
        /// name, or the name falls through to the default branch and gets the common layout.
        /// </summary>
        private const string YUAN_NAME_ZHEJIANG = "浙江原始记录2025";

        /// <summary>
        /// Printed as the part text of a full-check project by both the common and the Ningbo
        /// layouts. Such a project has no sampled records, so this single entry stands in for them.
        /// </summary>
        private const string QUANSHU = "全数";
        /// <summary>
        /// 符合要求
        /// </summary>
        private const string FHYQ = "符合要求";
        /// <summary>
        /// 合格
        /// </summary>
        private const string HG = "合格";
        /// <summary>
        /// Verdict text for unqualified general-item rows. Unlike the two pass texts, it has no
        /// configurable override in InitModel, so it is printed as is wherever a general row is
        /// marked unqualified and has no random range.
        /// </summary>
        private const string BHG = "不合格";
        /// <summary>
        /// 同上
        /// </summary>
        private const string TS = "同上";

        #endregion

        #region attach function

        /// <summary>
        /// Collects the cell-variable position, when named and found, followed by every position
        /// linked by the code. Never returns null; the list may be empty or hold the same cell
        /// twice.
        /// </summary>
        private static List<CellPosition> GetLinkPositions(AxCell cell, string linkCode,string cellVarName)
        {
            // A new list is made on each call, so callers can keep and index the result without
            // sharing it with other lookups.
            List<CellPosition> list=new List<CellPosition>();

            // A null or empty variable name skips the named-cell lookup. Some callers pass null on
            // purpose to get link-code positions only.
            if (!string.IsNullOrEmpty(cellVarName))
            {
                var position=CellUtils.GetCellPositionByCellVar(cell,cellVarName);
                if (position != null)
                {
                    list.Add(position);
                }
            }

            // Linked positions are appended after the named one, so when both exist the named cell
            // comes first and is written first by the header writers.
            var linkPositions=LinkUtils.GetLinkPositions(cell,linkCode);
            // The null-conditional count makes a null result from the link lookup behave like an
            // empty one, so the method returns whatever the variable lookup found.
            if (linkPositions?.Count > 0)
            {
                list.AddRange(linkPositions);
            }

            return list;
        }


        /// <summary>
        /// Joins from the top of the merged block above down to the end of this cell's own merged
        /// range, so repeated continuation rows grow one block.
        /// </summary>
        private static void MergeUpCell(AxCell cell, CellPosition position)
        {
            // The step up starts from this cell. The merged range containing the cell above is
            // then resolved to its top-left corner, so the new merge reaches back to the start of
            // any run that is already merged.
            var upCellPosition = CellUtils.GetNextPosition(cell, position, CellUtils.NextPositionDirection.Top);
            var upAreaPosition =
                CellUtils.GetMergeRangePosition(cell, upCellPosition, CellUtils.MergeRangePositionDirection.TopLeft);
            // Taking this cell's own bottom-right keeps a cell that is itself merged across
            // several columns or rows whole inside the new, larger merge.
            var mergeAreaPosition =
                CellUtils.GetMergeRangePosition(cell, position, CellUtils.MergeRangePositionDirection.BottomRight);
            // For example, if rows 4 and 5 were already merged for one project and row 6 continues
            // it, the result is one block spanning rows 4 to 6. Called once per continuation row,
            // so the block grows row by row.
            CellUtils.MergeCells(cell, upAreaPosition, mergeAreaPosition);
        }

        #endregion

        #region implements

        /// <summary>
        /// Part names are space-cleaned in place inside the command's dictionary before being
        /// handed on.
        /// </summary>
        public void Handle(BuildYuanCommand command)
        {
            // The same dictionary object is later handed to InitModel.PartAxises, so the cleaning
            // done here is what the extraction code sees when it copies axes per project.
            var capacityAndPartes = command.CapacityAndPartes;
            if (capacityAndPartes?.Count > 0)
            {
                // Only the array entries are rewritten. The dictionary keys stay as given and must
                // already match the part names parsed from the capacity text, because extraction
                // looks axes up by those keys.
                foreach (var item in capacityAndPartes)
                {
                    // Null or empty arrays are skipped here. ExtractYuanProject also ignores such
                    // entries when it builds its per-project axis lists.
                    if (item.Value?.Length > 0)
                    {
                        for (int i = 0; i < item.Value.Length; i++)
                        {
                            var val = item.Value[i];
                            if (!string.IsNullOrEmpty(val))
                            {
                                // The array element is replaced in place, so the arrays held by
                                // the command change as well, not only the copy passed on.
                                item.Value[i] = StringUtils.ClearSpaceAndMore(val);
                            }
                        }
                    }
                }
            }

            // The exact record name drives the handler switch below and is also stored in the init
            // model as YuanCode.
            var yuanName = command.YuanName;
            // Every setting the handler needs is packed here. The four info delegates are invoked
            // once at this point, and a delegate that is null leaves its field null.
            var initData = new YuanHandlerBase.InitModel()
            {
                Cell = command.Cell,
                AutoFillRandom = command.AutoFillRandom,

                PrimaryCheckRecordFormat = command.JianPrimaryCheckRecordFormat,
                GeneralCheckRecordFormat = command.JianGeneralCheckRecordFormat,
                PrimaryCheckRecordFormatAll = command.JianPrimaryCheckRecordFormatAll,
                GeneralCheckRecordFormatAll = command.JianGeneralCheckRecordFormatAll,
                TFCheckRecordFormatContent = command.JianTFCheckRecordFormatContent,

                PrimaryProjectCheckSituation = command.PrimaryProjectCheckSituation,
                GeneralProjectCheckSituation = command.GeneralProjectCheckSituation,

                InfoSerialNumber = command.ProjectInfoSerialNumber,

                PartAxises = capacityAndPartes,
                YuanCode = command.YuanName,
                RandomLess2Precision = command.Less2RandomDecimalDigits,
                RandomPrecision = command.RandomDecimalDigits,
                InfoName = command.ProjectInfoName,
                InfoCellContent = command.ProjectInfoCellContent,

                InfoBuZiName = command.GetProjectInfoFbfxBuZiName?.Invoke(),
                InfoJianName = command.GetProjectInfoFbfxName?.Invoke(),
                InfoJianNumber = command.GetProjectInfoFbfxNumber?.Invoke(),
                InfoFbfxPath = command.GetProjectInfoFbfxPath?.Invoke(),

                YuanCellContent = command.YuanCellContent,
                SplitCell = command.SplitCell,

                SameProjectOutputMode = command.SameProjectOutputMode,
                AutoFillTableNumber = command.AutoFillTableNumber
            };

            // Chosen by record name below. Construction does all parsing and position scanning;
            // BuildYuan then lays out and writes the pages.
            YuanHandlerBase yuanHandler = null;

            // The name must match exactly. The two Guangdong names share one handler, and so do
            // the two Heilongjiang building names.
            switch (yuanName)
            {
                case YUAN_NAME_GUOBIAO:
                    // Every handler's constructor runs the base constructor first. That loads the
                    // info table into the shared cell and parses projects before the handler loads
                    // its template over it.
                    yuanHandler = new GuoBiaoYuanHandler(initData);
                    break;
                case YUAN_NAME_FUJIAN:
                    yuanHandler = new FuJianYuanHandler(initData);
                    break;
                case YUAN_NAME_FUJIAN2:
                    yuanHandler = new FunJian2YuanHandler(initData);
                    break;
                case YUAN_NAME_HUBEI:
                    yuanHandler = new HuBeiYuanHandler(initData);
                    break;
                case YUAN_NAME_NEIMENGGU:
                    yuanHandler = new NeiMengGuYuanHandler(initData);
                    break;
                case YUAN_NAME_GANSU:
                    yuanHandler = new GanSuYuanHandler(initData);
                    break;
                case YUAN_NAME_GUANGXI:
                    yuanHandler = new GuangXiYuanHandler(initData);
                    break;
                case YUAN_NAME_SHANXI:
                    yuanHandler = new ShanXiYuanHandler(initData);
                    break;
                case YUAN_NAME_NINGBO:
                    // Ningbo uses its own layout class, with fixed per-row record columns and a
                    // separate page count for primary and general blocks.
                    yuanHandler = new NiBoYuanHandler(initData);
                    break;
                case YUAN_NAME_SHANDONG:
                    yuanHandler = new ShanDongYuanHandler(initData);
                    break;
                case YUAN_NAME_GUANGDONG:
                case YUAN_NAME_GUANGDONG_SHIZHENG:
                    // Both Guangdong names map to the same handler. Any difference between them
                    // comes from the template content passed in, not from this code.
                    yuanHandler = new GuangDongYuanHandler(initData);
                    break;
                case YUAN_NAME_GUOBIAO_SHIZHENG_WUSHUICHANG_2017:
                    yuanHandler = new GuoBiaoShiZhengWuShuiChangYuanHandler(initData);
                    break;
                case YUAN_NAME_CHONGQING:
                    yuanHandler = new ChongQingYuanHandler(initData);
                    break;
                case YUAN_NAME_HEILONGJIAN_FANGJIAN:
                case YUAN_NAME_HEILONGJIAN_FANGJIAN_2020:
                    // Both building names, with and without the year, map to one handler. It adds
                    // a sequence-number column and an H-prefixed table number.
                    yuanHandler = new HeiRongJianFangJianYuanHandler(initData);
                    break;
                case YUAN_NAME_HEILONGJIAN_SHIZHENG:
                    yuanHandler = new HeiRongJianShiZhengYuanHandler(initData);
                    break;
                case YUAN_NAME_ZHEJIANG:
                    yuanHandler = new ZheJiangYuanHandler(initData);
                    break;
                default:
                    // Any other name containing 新疆 uses the Xinjiang numbering. Everything else
                    // falls back to the common layout.
                    if (yuanName.Contains(YUAN_KEY_XINJIANG))
                    {
                        // Only the generated table number format differs from the common layout.
                        yuanHandler = new XinJiangYuanHandler(initData);
                    }
                    else
                    {
                        // The common layout reads everything from the template's area variables,
                        // so an unlisted name still builds if its template defines a 编号[] or
                        // 验收项目[] column.
                        yuanHandler = new CommonYuanHandler(initData);
                    }
                    break;
            }

            // The built content is returned through the command, not written back by the caller's
            // cell.
            command.ReturnCellContent = yuanHandler.BuildYuan();
        }

        /// <summary>
        /// Blanks the result and part areas on every sheet, using the row and column range of the
        /// area variable.
        /// </summary>
        public void Handle(ClearYuanCheckSituationCommand command)
        {
            // Works directly on the command's cell. Nothing is returned, and the cleared content
            // stays in that cell.
            var cell = command.Cell;
            // Variables are enumerated by index up to this count. The loop changes cell text and
            // images only, not variable definitions, so the count stays valid throughout.
            var varCount = cell.GetVarCount();
            for (int i = 0; i < varCount; i++)
            {
                // EnumVar fills the name and type for index i through the ref parameters. A false
                // return skips the index.
                string varName = "";
                int varType = 0;
                // The area-variable kind is checked here. Only names holding 验收情况记录 or
                // 验收部位, or exactly 检查部位及验收情况[], are cleared.
                if (cell.EnumVar(i, ref varName, ref varType) && varType == (int)VarType.AreaVar &&
                    (varName.IndexOf("验收情况记录") != -1 || varName == "检查部位及验收情况[]" ||
                     varName.IndexOf("验收部位") != -1))
                {
                    // These receive the area bounds through ref. The area's own sheet value is
                    // read as well but is not used below.
                    int startCol = 0;
                    int startRow = 0;
                    int endCol = 0;
                    int endRow = 0;
                    int areaSheet = 0;
                    cell.GetAreaVar(varName, ref startCol, ref startRow, ref endCol, ref endRow, ref areaSheet);
                    // A zero coordinate means the area was not resolved, so the variable is
                    // skipped.
                    if (startCol != 0 && startRow != 0 && endCol != 0 && endRow != 0)
                    {
                        // The same range is cleared on every sheet, not only on the area's own
                        // sheet. This matches BuildYuan, where all pages are copies of sheet 0 and
                        // share one layout.
                        var totalSheets = cell.GetTotalSheets();
                        for (int sheet = 0; sheet < totalSheets; sheet++)
                        {
                            // Both bounds are inclusive. For example, rows 5 to 7 with columns 2
                            // to 3 clear six cells on each sheet.
                            for (int row = startRow; row <= endRow; row++)
                            {
                                for (int col = startCol; col <= endCol; col++)
                                {
                                    // The cell API takes the column before the row, then the
                                    // sheet.
                                    cell.SetCellString(col, row, sheet, "");
                                    // The cell image is reset together with the text so over-limit
                                    // marks do not remain.
                                    cell.SetCellImage(col, row, sheet, -1, 2, 2, 2);
                                }
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #region base class

        /// <summary>
        /// 原始记录处理器基类
        /// </summary>
        abstract class YuanHandlerBase
        {
            #region fields

            /// <summary>
            /// Info-table values copied from InitModel. Subclasses reach them only through the
            /// virtual properties below, and some of them override those properties.
            /// </summary>
            private string _infoName;
            private int _infoSerialNumber;
            private string _infoJianName;
            private string _infoJianNumber;
            private string _infoPartName;
            private string _infoBuZiName;
            /// <summary>
            /// An ordered list of names read by index: BuName takes entry 0, ZiName entry 1 and
            /// XiangName entry 2.
            /// </summary>
            private string[] _fbfxPath;

            /// <summary>
            /// 原始记录 验收项目
            /// </summary>
            private List<ProjectModel> _yuanProjects;

            /// <summary>
            /// Called once after construction. It lays the prepared project data into the template
            /// and returns the cell's content as bytes.
            /// </summary>
            public abstract byte[] BuildYuan();

            #endregion

            #region protected

            /// <summary>
            /// One cell is shared by every step. The base constructor loads the info table into it,
            /// subclass constructors reload the template, and BuildYuan writes pages into it. The
            /// content seen at any time depends on how far construction has gone.
            /// </summary>
            private AxCell _cell;
            private string _yuanCode;
            private bool _autoFillRandom;
            private int _randomLess2Precision;
            private int _randomPrecision;
            private string _primaryProjectCheckSituation;
            private string _generalProjectCheckSituation;
            /// <summary>
            /// Read from the info table at the end of the constructor. GuangDong splits it into a
            /// name and a number.
            /// </summary>
            private string _ysyjContent;
            private byte[] _yuanCellContent;
            private bool _splitCell;
            /// <summary>
            /// The constructor sets at most one of _jian and _jianTF, and ExtractYuanProject
            /// branches on which one is set.
            /// </summary>
            private Jian _jian;
            private JianTF _jianTF;
            /// <summary>
            /// Per-part check amounts, loaded for either form type. They supply explicit part
            /// counts, which are tried before the axis-based split.
            /// </summary>
            private JianData _jianData;
            /// <summary>
            /// When set, the header number cells get JianTableNumber instead of the bare
            /// JianNumber.
            /// </summary>
            private bool _autoFillTableNumber;

            /// <summary>
            /// 解析项目的验收数量和合格数量
            /// </summary>
            private void GetProjectCheckAndPassAmountInJian(
                string checkRecordFormatContent,
                AxCell cell,
                CellPosition checkRecordPosition,
                CellPosition checkAmountPosition, 
                string projectName,
                out double? checkAmount,
                out double? passAmount)
            {
                // Both outputs start as null, so each early return reports "unknown".
                checkAmount = null;
                passAmount = null;

                // Without a record cell, the record is taken to sit just right of the merged
                // amount cell's last column.
                if (checkRecordPosition == null)
                {
                    // When neither cell is known, the record position stays null and the method
                    // returns below with both outputs null.
                    if (checkAmountPosition != null)
                    {
                        // For example, an amount cell merged over columns 3 to 4 ends at column 4,
                        // so the record is looked for at column 5 on the merge's last row.
                        var amountMergeEndPosition =
                            CellUtils.GetMergeRangeEndPosition(cell, checkAmountPosition.Sheet,
                                checkAmountPosition.Col, checkAmountPosition.Row);
                        checkRecordPosition =
                            CellUtils.GetMergeRangePostion(cell,
                                new CellPosition()
                                {
                                    Row = amountMergeEndPosition.Row,
                                    Col = amountMergeEndPosition.Col + 1,
                                    Sheet = amountMergeEndPosition.Sheet
                                });
                    }
                }

                // Still null here when no amount cell was given either, so nothing can be read.
                if (checkRecordPosition == null)
                {
                    return;
                }

                // The record text is parsed against the format it was written with, so format and
                // text must belong to the same item kind.
                var recordContent = CellUtils.GetCellString(cell, checkRecordPosition);

                double? amount;
                double? amountPass;
                double? capacity;
                int? executeType;
                // Capacity and execute type are parsed as well, but this method does not use them.
                JianCheckResultUtils.GetNumberFromContent(checkRecordFormatContent, recordContent,
                    out amount, out amountPass, out capacity, out executeType);

                checkAmount = amount;
                passAmount = amountPass;

                // When the record text gives no amount, the numeric amount cell is parsed instead.
                // Pass stays null and is defaulted by the caller.
                if (!checkAmount.HasValue)
                {
                    if (checkAmountPosition != null)
                    {
                        // The amount cell is trimmed first, so spaces around the number do not
                        // stop the parse.
                        checkAmount = ConvertUtils.NullableDoubleParse(
                            StringUtils.Trim(CellUtils.GetCellString(cell, checkAmountPosition)));
                    }
                }
            }

            /// <summary>
            /// 解析检验批能力和需要填写的部位
            /// </summary>
            private List<string> AnayleJianCapacityFilledParts(string capacityText)
            {
                // Returns the distinct part keys in first-seen order, skipping null keys, or null
                // when nothing parses.
                var partsAndCapacities = CommonUtils.AnayleCapacityAmountAndUnit(capacityText);
                // A capacity that does not parse returns null. The caller then turns that into a
                // single blank part.
                if (partsAndCapacities != null)
                {
                    var list = new List<string>();
                    foreach (var item in partsAndCapacities)
                    {
                        // Entries with a null key, such as an amount given without a part, are
                        // left out of the part list.
                        if (item.Key != null)
                        {
                            // A repeated key keeps the position of its first occurrence. For
                            // example, keys A, B, A give A, B.
                            if (!list.Contains(item.Key))
                            {
                                list.Add(item.Key);
                            }
                        }
                    }
                    return list;
                }
                return null;
            }

            /// <summary>
            /// Returns the cell three steps right of the first 验收依据 or 施工及验收依据 label, or null when
            /// no label exists.
            /// </summary>
            private string GetYsyjContent(AxCell cell)
            {
                // Positions are scanned in the order returned, so the first matching label in that
                // order wins.
                var contentCellPos = CellUtils.GetCellPositions(cell, (int?)null);
                foreach (var cellPosition in contentCellPos)
                {
                    // Spaces are removed before the comparison, so a label typed with spacing
                    // still matches.
                    var cellContent = StringUtils.ClearSpaceAndMore(CellUtils.GetCellString(cell,cellPosition));
                    if (cellContent == "验收依据" || cellContent == "施工及验收依据")
                    {
                        // The value is returned as written in the cell, without space cleaning.
                        // The constructor calls this while the info table is still loaded, so the
                        // label is looked for there, not in the template.
                        return CellUtils.GetCellString(cell,
                            CellUtils.GetNextPosition(cell, cellPosition, CellUtils.NextPositionDirection.Right, 3));
                    }
                }

                // With no label in the whole content, the result is null. GuangDong then leaves
                // both its basis name and number unset.
                return null;
            }

            /// <summary>
            /// Builds one ProjectModel per check item of the loaded form. Each sampled item gets
            /// one record per checked sample, with a part, an axis and a random or default result,
            /// and check−pass of them unqualified. It reads the Jian, JianTF and JianData
            /// properties, so the constructor must set those first.
            /// </summary>
            private List<ProjectModel> ExtractYuanProject(AxCell cell,
                string primaryCheckRecordFormat,
                string generalCheckRecordFormat,
                string primaryCheckRecordFormatAll,
                string generalCheckRecordFormatAll,
                Dictionary<string, string[]> inputPartAxises,
                int randomLess2Precision,
                int randomPrecision,
                bool autoFillRandom)
            {
                // Returned empty, not null, when no form type was recognised.
                var outputProjects = new List<ProjectModel>();

                // 解析检验批部位
                List<string> aboutParts;
                // Neither form type means no projects are produced at all.
                if (Jian != null || JianTF != null)
                {
                    if (Jian != null)
                    {
                        // The capacity cell lists parts with their amounts. Only the distinct part
                        // names are kept here.
                        aboutParts =
                            AnayleJianCapacityFilledParts(CellUtils.GetCellString(cell, Jian.CapacityPosition))
                                ;
                    }
                    else if (JianTF != null)
                    {
                        aboutParts =
                            AnayleJianCapacityFilledParts(CellUtils.GetCellString(cell, JianTF.CapacityPosition))
                                ;
                    }
                    else
                    {
                        // Not reachable under the enclosing test. C# still requires aboutParts to
                        // be assigned on every path.
                        throw new InvalidOperationException();
                    }
                    // With no parts a single empty part stands in. With several parts the empty
                    // one is dropped so it takes no share of samples.
                    if (aboutParts == null || aboutParts.Count == 0)
                    {
                        // For example, a capacity with no parts gives [""], so projects still get
                        // rows with a blank part.
                        aboutParts = new List<string>()
                        {
                            string.Empty
                        };
                    }
                    else if (aboutParts.Count > 1)
                    {
                        // For example, parts ["", A, B] become [A, B]. A single [""] is left as it
                        // is.
                        if (aboutParts.Contains(string.Empty))
                        {
                            aboutParts.Remove(string.Empty);
                        }
                    }

                    if (Jian != null)
                    {
                        // A local reference to the property, so every access below reads the same
                        // instance.
                        var jian = Jian;
                        // Items are walked by sheet, then row, so output order follows the form
                        // layout rather than definition order.
                        var checkItems = jian.Projects.OrderBy(m => m.CheckAmountPosition?.Sheet ?? m.MinCheckAmountPosition?.Sheet ?? 0, true, m => m.CheckAmountPosition?.Row ?? m.MinCheckAmountPosition?.Row ?? 0, true);
                        // Each item produces exactly one ProjectModel, whether it is sampled or
                        // not.
                        foreach (var item in checkItems)
                        {
                            var v4Project = item;
                            // Stays empty unless a live multi-range is found. In that case no 【】
                            // suffix is added to the printed name.
                            var checkItemRandomRange = string.Empty;

                            // This is the item's own setting object, not a copy. The multi-range
                            // branch below overwrites its values in place.
                            var randomSetting = v4Project.RandomSetting;

                            // Only the multi-range setting linked to the currently selected cell
                            // applies. Its text is kept to print beside the name.
                            if (v4Project.MultiRandomSettingPosition != null && v4Project.MultiRandomSettings?.Count > 0)
                            {
                                // The first setting whose link position equals the selected
                                // position, by sheet, row and column, is taken.
                                var liveSetting = v4Project.MultiRandomSettings.Find(m =>
                                    m.LinkPosition.Sheet == v4Project.MultiRandomSettingPosition.Sheet
                                    && m.LinkPosition.Row == v4Project.MultiRandomSettingPosition.Row
                                    && m.LinkPosition.Col == v4Project.MultiRandomSettingPosition.Col
                                );
                                if (liveSetting != null)
                                {
                                    // The selected cell's text is kept only for display. The
                                    // numbers below come from the setting object.
                                    checkItemRandomRange =
                                        CellUtils.GetCellString(cell, v4Project.MultiRandomSettingPosition);

                                    if (randomSetting == null)
                                    {
                                        // A project without a range gets one here, so a live
                                        // multi-range alone is enough to switch it to random
                                        // values.
                                        randomSetting = new RandomSetting();
                                    }

                                    // The bounds are normalised, so a reversed pair works. For
                                    // example, allow 5 and -3 with multiples 1.5 give start -3 and
                                    // end 5. Max becomes 5 + 5×0.5 = 7.5 and min becomes -3 -
                                    // 3×0.5 = -4.5 unless the limit flags pin them.
                                    var allowMax = Math.Max(liveSetting.AllowMaxValue, liveSetting.AllowMinValue);
                                    // An overweight multiple of 1 leaves the widened bounds equal
                                    // to the allowed ones, because (1 − 1) adds nothing.
                                    var allowMin = Math.Min(liveSetting.AllowMaxValue, liveSetting.AllowMinValue);
                                    // LimitedMaxValue pins the upper bound to the allowed maximum,
                                    // so the widened range does not reach above it.
                                    var maxValue = liveSetting.LimitedMaxValue
                                        ? allowMax
                                        : allowMax + Math.Abs(allowMax) * (liveSetting.OverweightMultiples - 1d);
                                    var minValue = liveSetting.LimitedMinValue
                                        ? allowMin
                                        : allowMin - Math.Abs(allowMin) * (liveSetting.OverweightMultiples - 1d);

                                    // Start and end hold the allowed range, while min and max hold
                                    // the widened bounds that the random generator is given.
                                    randomSetting.StartValue = allowMin;
                                    randomSetting.EndValue = allowMax;
                                    randomSetting.MinValue = minValue;
                                    randomSetting.MaxValue = maxValue;
                                }
                            }

                            // Primary and general items each have their own record format.
                            var primary = v4Project.IsPrimary;
                            var recordFormat = primary
                                ? primaryCheckRecordFormat
                                : generalCheckRecordFormat;
                            // A 全 in the minimum-amount cell switches to the full-check record
                            // formats.
                            var isAllFormat = v4Project.MinCheckAmountPosition != null &&
                                              (CellUtils.GetCellString(cell, v4Project.MinCheckAmountPosition)
                                                  ?.Trim()?.Contains("全") ?? false);
                            // Only the Jian form has a minimum-amount cell, so only this branch
                            // can switch to the full-check record formats.
                            if (isAllFormat)
                            {
                                recordFormat = primary
                                    ? primaryCheckRecordFormatAll
                                    : generalCheckRecordFormatAll;
                            }
                            // A 全 in the amount cell marks a full check. Such items get no sampled
                            // records.
                            var isFullCheck = v4Project.CheckAmountPosition != null &&
                                              (CellUtils.GetCellString(cell, v4Project.CheckAmountPosition)
                                                   ?.Trim()?.Contains("全") ?? false);

                            // Filled from the record text, or from the amount cell when the text
                            // gives no amount.
                            double? checkAmount;
                            double? passAmount;
                            GetProjectCheckAndPassAmountInJian(recordFormat, cell, v4Project.RecordPosition,
                                v4Project.CheckAmountPosition, v4Project.Name, out checkAmount, out passAmount);

                            // The design requirement is two cells right of the total cell, or else
                            // of the minimum-amount cell. It is null when neither exists.
                            var designRolePosition = v4Project.TotalPosition != null
                                ? CellUtils.GetNextPosition(cell, v4Project.TotalPosition,
                                    CellUtils.NextPositionDirection.Right, 2)
                                : (v4Project.MinCheckAmountPosition != null
                                    ? CellUtils.GetNextPosition(cell, v4Project.MinCheckAmountPosition,
                                        CellUtils.NextPositionDirection.Right, 2)
                                    : null);
                            var designRoleContent = designRolePosition != null
                                ? CellUtils.GetCellString(cell, designRolePosition)
                                : null;
                            // Kept verbatim as CheckRecordContent. Nothing in it is parsed again
                            // here.
                            string recordContent = v4Project.RecordPosition != null ? CellUtils.GetCellString(cell,  v4Project.RecordPosition)
                                : string.Empty;

                            // Only sampled items with at least one check get records. The others
                            // are emitted with Records null.
                            if ((!isFullCheck) && checkAmount.HasValue && checkAmount >= 1)
                            {
                                // Records starts empty and gets one entry per row in jiaNeedParts.
                                // Every branch below pads or trims that list to exactly
                                // checkAmountInt rows.
                                var projectModel = new ProjectModel()
                                {
                                    IsPrimary = v4Project.IsPrimary,
                                    Name = CopyRightCodes.Filter(v4Project.Name),
                                    Number = v4Project.Number,
                                    CheckRecordContent = recordContent,
                                    DesignRoleContent = designRoleContent,
                                    CheckAmount = checkAmount,
                                    IsFullCheck = isFullCheck,
                                    RandomSetting = randomSetting == null
                                        ? null
                                        : new ProjectModel.RandomSettingModel()
                                        {
                                            StartValue = randomSetting.StartValue,
                                            EndValue = randomSetting.EndValue,
                                            MaxValue = randomSetting.MaxValue,
                                            MinValue = randomSetting.MinValue
                                        },
                                    Records = new List<ProjectModel.YuanProjectRecord>(),

                                    MultiRandomAllowOffsetContent = checkItemRandomRange
                                };

                                // Amounts are floored, and pass is clamped to 0..check. For
                                // example, check 5.7 gives 5, and pass 7 gives 5. A missing pass
                                // means all passed.
                                var checkAmountInt = Convert.ToInt32(Math.Floor(checkAmount.Value));
                                var passAmountInt =
                                    NumberUtils.IfLtBecome((NumberUtils.IfGtBecome((int) Convert.ToInt32(Math.Floor(
                                        passAmount ??
                                        checkAmountInt)), checkAmountInt, checkAmountInt)), 0, 0);

                                // 复制部位
                                var useablePartAxises = new Dictionary<string, List<string>>();
                                // Each project gets its own shuffled copy of the axes, because
                                // injection below consumes them with RemoveAt.
                                foreach (var kvp in inputPartAxises)
                                {
                                    // Null or empty arrays are skipped, so a part without axes has
                                    // no dictionary entry and its rows keep a null axis.
                                    var value = kvp.Value;
                                    if (value?.Length > 0)
                                    {
                                        var key = kvp.Key;
                                        // The array is copied into a new list before shuffling, so
                                        // RemoveAt below never touches the input arrays, and each
                                        // project gets its own shuffle.
                                        var axises = CollectionUtils.Intermingle(new List<string>(kvp.Value));
                                        useablePartAxises.Add(key, axises);
                                    }
                                }

                                // One entry per sampled row. Its length is brought to
                                // checkAmountInt by padding and trimming below.
                                var jiaNeedParts = new List<JianProjectPartItem>();

                                // Only parts that have a non-null amount setting on this project
                                // count.
                                var projectParts = aboutParts.XFindAll(m =>
                                    v4Project.PartCheckAmountSettings?.XFindAll(m2 => m2.Value != null)
                                        ?.XAny(m2 => m2.Key == m) == true);

                                // Per-part counts are found through this item's check-amount cell
                                // and narrowed to the parts in projectParts.
                                var partAmounts = JianData?.CheckAmounts?.XFind(m => m.Position.EqualPosition(v4Project.CheckAmountPosition))
                                    ?.PartAmount.XFindAll(m => projectParts.XAny(m2 => m2 == m.Key));

                                // Explicit per-part counts are expanded one row per sample, padded
                                // with blank-part rows, and cut to exactly checkAmountInt.
                                if (partAmounts?.Count > 0)
                                {
                                    // 按数量添加
                                    foreach (var pair in partAmounts)
                                    {
                                        // Each count adds that many rows for its part. For
                                        // example, A:2 and B:1 give A, A, B.
                                        var part = pair.Key;
                                        var amount = pair.Value;
                                        for (int i = 0; i < amount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem()
                                            {
                                                Part = part
                                            });
                                        }
                                    }
                                    // 不足数量的进行补空
                                    if (jiaNeedParts.Count < checkAmountInt)
                                    {
                                        // For example, three part rows against a check amount of 5
                                        // add two rows with a null part.
                                        var partAmount = checkAmountInt - jiaNeedParts.Count;
                                        for (int i = 0; i < partAmount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem());
                                        }
                                    }
                                    if (jiaNeedParts.Count > checkAmountInt)
                                    {
                                        // Trimming keeps the first rows, so parts listed later in
                                        // the counts lose rows first.
                                        jiaNeedParts = jiaNeedParts.Take(checkAmountInt);
                                    }
                                }
                                else if (projectParts?.Count > 0)
                                {
                                    // 统一部位计算
                                    // 按数量添加
                                    var partUseList = new List<XKeyValuePair<string, int>>();
                                    // Each related part offers as many rows as it has axes, so at
                                    // this stage no part gets more rows than it has axes.
                                    foreach (var part in projectParts)
                                    {
                                        var axises = CollectionUtils.GetDictionaryValue(useablePartAxises, part);
                                        if (axises?.Count > 0)
                                        {
                                            // Parts without axes are left out here and appear only
                                            // through blank padding rows.
                                            partUseList.Add(new XKeyValuePair<string, int>(part, axises.Count));
                                        }
                                    }
                                    // Parts are trimmed from the largest down until the total
                                    // fits, never below the per-part floor. For example, A has 6
                                    // axes, B has 2 and check is 5, so the floor is 5/2 = 2. A
                                    // drops to 3, giving 3 + 2. Leftover excess is cut by Take.
                                    if (CollectionUtils.Sum(partUseList, m => m.Value) > 0)
                                    {
                                        // 平均数量
                                        if (CollectionUtils.Sum(partUseList, m => m.Value) > checkAmountInt)
                                        {
                                            // 计算平均所需数量
                                            var perPartAmount = NumberUtils.IfLtBecome(checkAmountInt / partUseList.Count, 1, 1);
                                            // 执行
                                            while (CollectionUtils.Sum(partUseList, m => m.Value) > checkAmountInt)
                                            {
                                                // The part with the most rows that is still above
                                                // the floor loses one row on each pass.
                                                var needModity = partUseList.OrderByDesc(m => m.Value).XFind(m => m.Value > perPartAmount);
                                                if (needModity != null)
                                                {
                                                    needModity.Value -= 1;
                                                }
                                                else
                                                {
                                                    // Every part is at the floor, so the loop stops even
                                                    // though the total may still be above the check
                                                    // amount.
                                                    break;
                                                }
                                            }
                                        }
                                        // Rows are laid out part by part in projectParts order,
                                        // for example A, A, A, B, B.
                                        foreach (var part in partUseList)
                                        {
                                            for (int i = 0; i < part.Value; i++)
                                            {
                                                jiaNeedParts.Add(new JianProjectPartItem()
                                                {
                                                    Part = part.Key
                                                });
                                            }
                                        }
                                    }
                                    // 不足数量的进行补空
                                    if (jiaNeedParts.Count < checkAmountInt)
                                    {
                                        // A part total below the check amount is made up with
                                        // blank-part rows.
                                        var partAmount = checkAmountInt - jiaNeedParts.Count;
                                        for (int i = 0; i < partAmount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem());
                                        }
                                    }
                                    if (jiaNeedParts.Count > checkAmountInt)
                                    {
                                        jiaNeedParts = jiaNeedParts.Take(checkAmountInt);
                                    }
                                }
                                else // 无任何部位则添加空部位
                                {
                                    // For example, a check amount of 3 with no related parts gives
                                    // three rows with a null part and axis.
                                    for (int i = 0; i < checkAmountInt; i++)
                                    {
                                        jiaNeedParts.Add(new JianProjectPartItem());
                                    }
                                }

                                // 设置每个项目的随机数索引
                                for (int i = 0; i < jiaNeedParts.Count; i++)
                                {
                                    // The original position is recorded so that the random pick
                                    // below can be undone.
                                    jiaNeedParts[i].OrderIndex = i;
                                }

                                // The list is shuffled and the first check−pass items are marked
                                // unqualified, then the original order is restored. The failures
                                // land on random rows.
                                if (passAmountInt < checkAmountInt)
                                {
                                    jiaNeedParts = CollectionUtils.Intermingle(jiaNeedParts);
                                    // For example, a check amount of 5 with pass 3 marks the first
                                    // two rows of the shuffled list as unqualified.
                                    for (int i = 0; i < checkAmountInt - passAmountInt; i++)
                                    {
                                        jiaNeedParts[i].Unqualified = true;
                                    }

                                    // Sorting by the saved index puts the rows back in part order,
                                    // and the unqualified flags stay on their rows.
                                    jiaNeedParts = jiaNeedParts.OrderByAsc(m => m.OrderIndex);
                                }

                                // 部位注入
                                for (int i = 0; i < jiaNeedParts.Count; i++)
                                {
                                    // Axes are handed out in shuffled order per part. Once a
                                    // part's axes run out, later rows keep Axis null.
                                    var axises = CollectionUtils.GetDictionaryValue(useablePartAxises, jiaNeedParts[i].Part);
                                    // A row whose part has no dictionary entry finds no list, and
                                    // its axis stays null.
                                    if (axises?.Count > 0)
                                    {
                                        // The head of this project's shuffled list is taken and
                                        // removed, so no axis entry is used twice within one
                                        // project.
                                        jiaNeedParts[i].Axis = axises[0];
                                        axises.RemoveAt(0);
                                    }
                                }

                                // 创建数据
                                foreach (var item2 in jiaNeedParts)
                                {
                                    // This is the item's range after any multi-range adjustment
                                    // above.
                                    var projectTfRandomRange = randomSetting;
                                    if(projectTfRandomRange!=null)
                                    {
                                        // With auto fill off, rows are still added so the part and
                                        // axis show, but the result is blank and no over-limit
                                        // mark is set.
                                        if(autoFillRandom)
                                        {
                                            // A range of exactly 0 to 2 uses its own precision
                                            // setting. Every other range uses the general one.
                                            var randomDecimalDigits =
                                                (projectTfRandomRange.StartValue == 0 && projectTfRandomRange.EndValue == 2)
                                                    ? randomLess2Precision
                                                    : randomPrecision;
                                            // An unqualified row asks for an out-of-range value
                                            // and is flagged for the over-limit mark.
                                            var result = CommonUtils.CreateRandomNumber(!item2.Unqualified, randomDecimalDigits,
                                                projectTfRandomRange.StartValue, projectTfRandomRange.EndValue, projectTfRandomRange.MinValue, projectTfRandomRange.MaxValue);
                                            // In the record, Part holds the assigned axis and
                                            // PartName holds the part name.
                                            projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                            {
                                                PartName = item2.Part,
                                                Part = item2.Axis,
                                                Result = result.ToString(),
                                                ShowOverProof = item2.Unqualified
                                            });
                                        }
                                        else
                                        {
                                            projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                            {
                                                PartName = item2.Part,
                                                Part = item2.Axis,
                                                Result = string.Empty,
                                                ShowOverProof = false
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Items without a range get verdict text. Primary items
                                        // always get the pass text, even when marked unqualified.
                                        string defaultContent;
                                        // With auto fill off, the verdict text is left blank as
                                        // well.
                                        if(autoFillRandom)
                                        {
                                            if (v4Project.IsPrimary)
                                            {
                                                // The configured primary pass text, or 符合要求 when
                                                // none is configured.
                                                defaultContent = PrimaryProjectResultDefaultContent;
                                            }
                                            else
                                            {
                                                defaultContent = item2.Unqualified
                                                    ? CommonProjectResultDefaultUnqualifiedContent
                                                    : CommonProjectResultDefaultContent;
                                            }
                                        }
                                        else
                                        {
                                            defaultContent = string.Empty;
                                        }
                                        projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                        {
                                            PartName = item2.Part,
                                            Part = item2.Axis,
                                            Result = defaultContent,
                                            ShowOverProof = false
                                        });
                                    }
                                }

                                // Added in form order, after all of its records are built.
                                outputProjects.Add(projectModel);
                            }
                            else
                            {
                                // Full-check and zero-amount items are still output, without
                                // Records and without the multi-range text. The layout handlers
                                // print the full-check ones and skip the others.
                                outputProjects.Add(new ProjectModel()
                                {
                                    IsPrimary = v4Project.IsPrimary,
                                    Name = CopyRightCodes.Filter(v4Project.Name),
                                    Number = v4Project.Number,
                                    CheckRecordContent = recordContent,
                                    DesignRoleContent = designRoleContent,
                                    CheckAmount = checkAmount,
                                    IsFullCheck = isFullCheck,
                                    RandomSetting = randomSetting == null
                                        ? null
                                        : new ProjectModel.RandomSettingModel()
                                        {
                                            StartValue = randomSetting.StartValue,
                                            EndValue = randomSetting.EndValue,
                                            MaxValue = randomSetting.MaxValue,
                                            MinValue = randomSetting.MinValue
                                        }
                                });
                            }
                        }
                    }
                    else if (JianTF != null)
                    {
                        // The TF form follows the same steps. It uses RelationParts for parts, all
                        // PartAmount entries, and an explicit unqualified-count cell.
                        var jian = JianTF;
                        // TF items sort by the amount cell, falling back to the check-amount cell,
                        // again by sheet and then by row.
                        var checkItems = jian.Projects.OrderBy(m => m.AmountPosition?.Sheet ?? m.CheckAmountPosition?.Sheet ?? 0, true, m => m.AmountPosition?.Row ?? m.CheckAmountPosition?.Row ?? 0, true);
                        foreach (var item in checkItems)
                        {
                            var tfProject = item;

                            // This form has no multi-range step, so the item's range is used
                            // unchanged.
                            var randomSetting = tfProject.RandomSetting;

                            // On this form both formats are the single TF format set by the
                            // constructor.
                            var primary = tfProject.IsPrimary;
                            var recordFormat = primary
                                ? primaryCheckRecordFormat
                                : generalCheckRecordFormat;

                            // There is no minimum-amount cell here, so the full-check record
                            // format is never chosen on this form.
                            var isFullCheck = tfProject.CheckAmountPosition != null &&
                                              (CellUtils.GetCellString(cell, tfProject.CheckAmountPosition)
                                                  ?.Trim()?.Contains("全") ?? false);

                            double? checkAmount;
                            double? passAmount;
                            GetProjectCheckAndPassAmountInJian(recordFormat, cell, tfProject.RecordPosition,
                                tfProject.CheckAmountPosition, tfProject.Name, out checkAmount, out passAmount);

                            // A missing amount counts as 0, and then no records are produced.
                            var checkAmountInt = checkAmount == null
                                ? 0
                                : Convert.ToInt32(Math.Floor(checkAmount.Value));

                            // The unqualified count is read from its own cell, separate from the
                            // record text.
                            var unqualifiedCellStr =
                                CellUtils.GetCellString(cell, tfProject.UnqualifiedAmountPosition);
                            int unqualifiedCellAmount;

                            int passAmountInt;

                            // An integer in the unqualified cell sets pass = check − unqualified.
                            // Otherwise the parsed pass amount is used, else all pass.
                            if (!string.IsNullOrEmpty(unqualifiedCellStr))
                            {
                                // Only whole integers parse. Text such as 1.5 falls back to the
                                // parsed pass amount.
                                if (int.TryParse(unqualifiedCellStr, out unqualifiedCellAmount))
                                {
                                    // For example, a check amount of 10 with 3 unqualified gives
                                    // pass 7. An unqualified count above the check amount gives a
                                    // negative pass, which is raised to 0 below.
                                    passAmountInt = (checkAmountInt - unqualifiedCellAmount);
                                }
                                else
                                {
                                    if (passAmount.HasValue)
                                    {
                                        // The parsed pass amount is floored, as the check amount
                                        // was.
                                        passAmountInt = Convert.ToInt32(Math.Floor(passAmount.Value));
                                    }
                                    else
                                    {
                                        // Neither source gives a pass amount, so every row passes.
                                        passAmountInt = checkAmountInt;
                                    }
                                }
                            }
                            else
                            {
                                if (passAmount.HasValue)
                                {
                                    passAmountInt = Convert.ToInt32(Math.Floor(passAmount.Value));
                                }
                                else
                                {
                                    passAmountInt = checkAmountInt;
                                }
                            }

                            // Check is floored at 0, and pass is capped at check and floored
                            // at 0.
                            if (checkAmountInt < 0)
                            {
                                // A negative parsed amount becomes 0, and then no records are
                                // generated.
                                checkAmountInt = 0;
                            }

                            // For example, a check amount of 4 with a parsed pass of 6 gives pass
                            // 4.
                            if (passAmountInt > checkAmountInt)
                            {
                                passAmountInt = checkAmountInt;
                            }

                            if (passAmountInt < 0)
                            {
                                passAmountInt = 0;
                            }

                            // On this form the design requirement is two cells right of the record
                            // cell.
                            var designRolePosition = tfProject.RecordPosition != null
                                ? CellUtils.GetNextPosition(cell, tfProject.RecordPosition,
                                    CellUtils.NextPositionDirection.Right, 2)
                                : null;
                            // Empty rather than null when the record cell is missing, unlike the
                            // Jian branch.
                            var designRoleContent = designRolePosition != null
                                ? CellUtils.GetCellString(cell, designRolePosition)
                                : string.Empty;
                            var recordContent = tfProject.RecordPosition != null
                                ? CellUtils.GetCellString(cell, tfProject.RecordPosition)
                                : string.Empty;

                            // The floored integer is tested here, so an amount of 1.9 yields one
                            // record.
                            if ((!isFullCheck) && checkAmountInt >= 1)
                            {
                                // CheckAmount stores the floored integer here, while the Jian
                                // branch stores the parsed value.
                                var projectModel = new ProjectModel()
                                {
                                    IsPrimary = tfProject.IsPrimary,
                                    Name = CopyRightCodes.Filter(tfProject.Name),
                                    Number = tfProject.Number,
                                    CheckRecordContent = recordContent,
                                    DesignRoleContent = designRoleContent,
                                    CheckAmount = checkAmountInt,
                                    IsFullCheck = isFullCheck,
                                    RandomSetting = randomSetting == null
                                        ? null
                                        : new ProjectModel.RandomSettingModel()
                                        {
                                            StartValue = randomSetting.StartValue,
                                            EndValue = randomSetting.EndValue,
                                            MaxValue = randomSetting.MaxValue,
                                            MinValue = randomSetting.MinValue
                                        },
                                    Records = new List<ProjectModel.YuanProjectRecord>()
                                };

                                // 复制部位
                                var useablePartAxises = new Dictionary<string, List<string>>();
                                // The same per-project axis copy as in the Jian branch, so each
                                // item consumes its own shuffled axes.
                                foreach (var kvp in inputPartAxises)
                                {
                                    var value = kvp.Value;
                                    if (value?.Length > 0)
                                    {
                                        var key = kvp.Key;
                                        var axises = CollectionUtils.Intermingle(new List<string>(kvp.Value));
                                        useablePartAxises.Add(key, axises);
                                    }
                                }

                                var jiaNeedParts = new List<JianProjectPartItem>();

                                // Unlike the Jian branch, per-part amounts here are not filtered
                                // by the related parts.
                                var checkAmountData = JianData?.CheckAmounts?.XFind(m => m.Position.EqualPosition(tfProject.CheckAmountPosition));
                                var projectParts = aboutParts.XFindAll(m => tfProject.RelationParts?.XAny(m2 => m2 == m) == true);

                                // All PartAmount entries are used, including parts outside
                                // RelationParts. For example, A:4 against a check amount of 3
                                // gives A, A, A after trimming.
                                if (checkAmountData?.PartAmount?.Count > 0)
                                {
                                    // 按数量添加
                                    foreach (var pair in checkAmountData.PartAmount)
                                    {
                                        var part = pair.Key;
                                        var amount = pair.Value;
                                        // Each count adds that many rows for its part.
                                        for (int i = 0; i < amount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem()
                                            {
                                                Part = part
                                            });
                                        }
                                    }
                                    // 不足数量的进行补空
                                    if (jiaNeedParts.Count < checkAmountInt)
                                    {
                                        var partAmount = checkAmountInt - jiaNeedParts.Count;
                                        for (int i = 0; i < partAmount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem());
                                        }
                                    }
                                    if (jiaNeedParts.Count > checkAmountInt)
                                    {
                                        // Rows past the check amount are cut from the end.
                                        jiaNeedParts = jiaNeedParts.Take(checkAmountInt);
                                    }
                                }
                                else if (projectParts?.Count > 0)
                                {
                                    // 统一部位计算
                                    // 按数量添加
                                    var partUseList = new List<XKeyValuePair<string, int>>();
                                    // Related parts that have axes each offer one row per axis.
                                    foreach (var part in projectParts)
                                    {
                                        var axises = CollectionUtils.GetDictionaryValue(useablePartAxises, part);
                                        if (axises?.Count > 0)
                                        {
                                            partUseList.Add(new XKeyValuePair<string, int>(part, axises.Count));
                                        }
                                    }

                                    // When no related part has axes, only blank padding rows are
                                    // made.
                                    if (CollectionUtils.Sum(partUseList, m => m.Value) > 0)
                                    {
                                        // 平均数量
                                        if (CollectionUtils.Sum(partUseList, m => m.Value) > checkAmountInt)
                                        {
                                            // 计算平均所需数量
                                            var perPartAmount = NumberUtils.IfLtBecome(checkAmountInt / partUseList.Count, 1, 1);
                                            // 执行
                                            while (CollectionUtils.Sum(partUseList, m => m.Value) > checkAmountInt)
                                            {
                                                // The same trimming as in the Jian branch: the
                                                // largest part above the floor loses one row on each
                                                // pass.
                                                var needModity = partUseList.OrderByDesc(m => m.Value).XFind(m => m.Value > perPartAmount);
                                                if (needModity != null)
                                                {
                                                    needModity.Value -= 1;
                                                }
                                                else
                                                {
                                                    // Stops once every part is at the floor. The trim
                                                    // below then removes any remaining excess.
                                                    break;
                                                }
                                            }
                                        }
                                        foreach (var part in partUseList)
                                        {
                                            for (int i = 0; i < part.Value; i++)
                                            {
                                                jiaNeedParts.Add(new JianProjectPartItem()
                                                {
                                                    Part = part.Key
                                                });
                                            }
                                        }
                                    }

                                    // 不足数量的进行补空
                                    if (jiaNeedParts.Count < checkAmountInt)
                                    {
                                        var partAmount = checkAmountInt - jiaNeedParts.Count;
                                        for (int i = 0; i < partAmount; i++)
                                        {
                                            jiaNeedParts.Add(new JianProjectPartItem());
                                        }
                                    }
                                    if (jiaNeedParts.Count > checkAmountInt)
                                    {
                                        jiaNeedParts = jiaNeedParts.Take(checkAmountInt);
                                    }
                                }
                                else // 无任何部位则添加空部位
                                {
                                    // With no parts at all, every row has a null part and a null
                                    // axis.
                                    for (int i = 0; i < checkAmountInt; i++)
                                    {
                                        jiaNeedParts.Add(new JianProjectPartItem());
                                    }
                                }

                                // 设置每个项目的随机数索引
                                for (int i = 0; i < jiaNeedParts.Count; i++)
                                {
                                    // The index saved before the shuffle lets the order be
                                    // restored afterwards.
                                    jiaNeedParts[i].OrderIndex = i;
                                }

                                if (passAmountInt < checkAmountInt)
                                {
                                    jiaNeedParts = CollectionUtils.Intermingle(jiaNeedParts);
                                    // The first check−pass rows of the shuffled list are marked
                                    // unqualified.
                                    for (int i = 0; i < checkAmountInt - passAmountInt; i++)
                                    {
                                        jiaNeedParts[i].Unqualified = true;
                                    }

                                    // Restoring the order keeps the parts grouped as they were
                                    // laid out above.
                                    jiaNeedParts = jiaNeedParts.OrderByAsc(m => m.OrderIndex);
                                }

                                // 部位注入
                                for (int i = 0; i < jiaNeedParts.Count; i++)
                                {
                                    var axises = CollectionUtils.GetDictionaryValue(useablePartAxises, jiaNeedParts[i].Part);
                                    if (axises?.Count > 0)
                                    {
                                        // Axes are taken from the front of this project's own
                                        // shuffled list.
                                        jiaNeedParts[i].Axis = axises[0];
                                        axises.RemoveAt(0);
                                    }
                                }

                                // 创建数据
                                foreach (var item2 in jiaNeedParts)
                                {
                                    // The range comes straight from the project setting. No
                                    // multi-range override exists on this form.
                                    var projectTfRandomRange = tfProject.RandomSetting;
                                    if (projectTfRandomRange != null)
                                    {
                                        // With auto fill on, a random value is generated for each
                                        // row.
                                        if (autoFillRandom)
                                        {
                                            // For example, a range of 0 to 2 uses the separate
                                            // precision, while 0 to 3 uses the general one.
                                            var randomDecimalDigits =
                                                (projectTfRandomRange.StartValue == 0 && projectTfRandomRange.EndValue == 2)
                                                    ? randomLess2Precision
                                                    : randomPrecision;
                                            var result = CommonUtils.CreateRandomNumber(!item2.Unqualified,
                                                randomDecimalDigits,
                                                projectTfRandomRange.StartValue, projectTfRandomRange.EndValue,
                                                projectTfRandomRange.MinValue, projectTfRandomRange.MaxValue);
                                            projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                            {
                                                PartName = item2.Part,
                                                Part = item2.Axis,
                                                Result = result.ToString(),
                                                ShowOverProof = item2.Unqualified
                                            });
                                        }
                                        else
                                        {
                                            // With auto fill off, the row keeps its part and axis
                                            // with a blank result.
                                            projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                            {
                                                PartName = item2.Part,
                                                Part = item2.Axis,
                                                Result = string.Empty,
                                                ShowOverProof = false
                                            });
                                        }
                                    }
                                    else
                                    {
                                        string defaultContent;
                                        if (autoFillRandom)
                                        {
                                            if (tfProject.IsPrimary)
                                            {
                                                // Primary TF items get the pass text even on rows
                                                // marked unqualified.
                                                defaultContent = PrimaryProjectResultDefaultContent;
                                            }
                                            else
                                            {
                                                defaultContent = item2.Unqualified
                                                    ? CommonProjectResultDefaultUnqualifiedContent
                                                    : CommonProjectResultDefaultContent;
                                            }
                                        }
                                        else
                                        {
                                            defaultContent = string.Empty;
                                        }
                                        projectModel.Records.Add(new ProjectModel.YuanProjectRecord()
                                        {
                                            PartName = item2.Part,
                                            Part = item2.Axis,
                                            Result = defaultContent,
                                            ShowOverProof = false
                                        });
                                    }
                                }

                                // Added after all of its records are built.
                                outputProjects.Add(projectModel);
                            }
                            else
                            {
                                // Full-check and zero-amount TF items are output without Records.
                                outputProjects.Add(new ProjectModel()
                                {
                                    IsPrimary = tfProject.IsPrimary,
                                    Name = CopyRightCodes.Filter(tfProject.Name),
                                    Number = tfProject.Number,
                                    CheckRecordContent = recordContent,
                                    DesignRoleContent = designRoleContent,
                                    CheckAmount = checkAmountInt,
                                    IsFullCheck = isFullCheck,
                                    RandomSetting = randomSetting == null
                                        ? null
                                        : new ProjectModel.RandomSettingModel()
                                        {
                                            StartValue = randomSetting.StartValue,
                                            EndValue = randomSetting.EndValue,
                                            MaxValue = randomSetting.MaxValue,
                                            MinValue = randomSetting.MinValue
                                        }
                                });
                            }
                        }
                    }
                }

                // Never null. It is empty when no form type was loaded.
                return outputProjects;
            }


            /// <summary>
            /// 修饰后的验收依据内容
            /// </summary>
            protected virtual string YsyjContent
            {
                // The raw text read from the info table. No trimming is applied here.
                get { return _ysyjContent; }
            }

            /// <summary>
            /// 是否自动填写随机数
            /// </summary>
            protected virtual bool AutoFillRandom
            {
                // Also decides whether full-check rows and default-verdict rows get text or stay
                // blank.
                get { return _autoFillRandom; }
            }

            /// <summary>
            /// 单元格
            /// </summary>
            protected virtual AxCell Cell
            {
                // The shared cell. Which content it holds depends on how far construction has
                // gone.
                get { return _cell; }
            }

            /// <summary>
            /// 原始记录编号
            /// </summary>
            protected virtual string YuanCode
            {
                // Holds the record name that the handler was chosen by.
                get { return _yuanCode; }
            }

            /// <summary>
            /// 拆分单元格
            /// </summary>
            protected virtual bool SplitCell
            {
                // With SplitCell on, the common layout puts several records into the sub-cells of
                // one result cell.
                get { return _splitCell; }
            }

            /// <summary>
            /// 分项工程名称
            /// </summary>
            protected virtual string JianName
            {
                get { return _infoJianName; }
            }

            /// <summary>
            /// 分项工程编号
            /// </summary>
            protected virtual string JianNumber
            {
                get { return _infoJianNumber; }
            }

            /// <summary>
            /// 原始记录表编号
            /// </summary>
            protected virtual string JianTableNumber
            {
                // For example, number "0102" with serial 7 gives "0102007". The serial is always
                // padded to three digits.
                get { return _infoJianNumber + _infoSerialNumber.ToString("D3"); }
            }

            /// <summary>
            /// 分项工程编号前2
            /// </summary>
            protected virtual string JianNumberPrefix2
            {
                // Left-most characters. A shorter number is returned as is by the helper.
                get { return StringUtils.Left(_infoJianNumber, 2); }
            }

            /// <summary>
            /// 分项工程编号前4
            /// </summary>
            protected virtual string JianNumberPrefix4
            {
                get { return StringUtils.Left(_infoJianNumber, 4); }
            }

            /// <summary>
            /// 序号
            /// </summary>
            protected virtual int InfoSerialNumber
            {
                // The serial printed in table numbers, zero-padded to three digits.
                get { return _infoSerialNumber; }
            }

            /// <summary>
            /// 部位
            /// </summary>
            protected virtual string InfoName
            {
                // Written to the part header cell by the common layout. ZheJiang also prefers it
                // for descriptions when it is set.
                get { return _infoName; }
            }

            /// <summary>
            /// The text of the 检验批部位[] cell in the info table, or empty when that variable is
            /// missing.
            /// </summary>
            protected virtual string InfoPartName
            {
                get { return _infoPartName; }
            }

            /// <summary>
            /// 部位(子分部)工程名称
            /// </summary>
            protected virtual string BuZiName
            {
                // Written to the 分部(子分部) header cell. ChongQing also reads it to decide how the
                // path levels shift.
                get { return _infoBuZiName; }
            }

            /// <summary>
            /// 部工程名称
            /// </summary>
            protected virtual string BuName
            {
                // Path order is part, sub-part, item. A missing level yields null.
                get { return _fbfxPath?.FirstOrDefault(); }
            }

            /// <summary>
            /// 子工程名称
            /// </summary>
            protected virtual string ZiName
            {
                // For example, a path of two entries gives its second entry here, and XiangName is
                // null.
                get { return _fbfxPath?.Length >= 2 ? _fbfxPath[1] : null; }
            }

            /// <summary>
            /// 项工程名称
            /// </summary>
            protected virtual string XiangName
            {
                // The third path entry, or null for a shorter or missing path.
                get { return _fbfxPath?.Length >= 3 ? _fbfxPath[2] : null; }
            }

            /// <summary>
            /// 原始记录 验收项目
            /// </summary>
            protected virtual List<ProjectModel> YuanProjects
            {
                // The field is set once from ExtractYuanProject, which returns a list in every
                // case, so it is not null after construction but may be empty.
                get { return _yuanProjects; }
            }

            /// <summary>
            /// 相同项目的输出方式
            /// </summary>
            protected YuanSameProjectOutputMode SameAsAboveMethod
            {
                // Chooses what a continuation row writes in the number and name cells: the value
                // again, 同上, or a merge with the cell above.
                get { return _sameAsAboveMethod; }
            }

            /// <summary>
            /// 主控项目默认判定
            /// </summary>
            protected virtual string PrimaryProjectResultDefaultContent
            {
                // An empty configured text falls back to 符合要求 for primary items and 合格 for general
                // items.
                get
                {
                    // The configured text is used whenever it is not empty.
                    if (!string.IsNullOrEmpty(_primaryProjectCheckSituation))
                    {
                        return _primaryProjectCheckSituation;
                    }
                    return FHYQ;
                }
            }

            /// <summary>
            /// 一般项目默认判定
            /// </summary>
            protected virtual string CommonProjectResultDefaultContent
            {
                get
                {
                    if (!string.IsNullOrEmpty(_generalProjectCheckSituation))
                    {
                        // The configured general-item pass text, used unless it is empty.
                        return _generalProjectCheckSituation;
                    }
                    return HG;
                }
            }

            /// <summary>
            /// 一般项目不合格判定
            /// </summary>
            protected virtual string CommonProjectResultDefaultUnqualifiedContent
            {
                // Fixed text. InitModel offers no override for it.
                get { return BHG; }
            }

            /// <summary>
            /// 原始记录单元格内容
            /// </summary>
            protected byte[] YuanCellContent
            {
                // The template bytes. Each layout constructor and BuildYuan load them into Cell,
                // replacing whatever content is there.
                get { return _yuanCellContent; }
            }

            protected virtual Jian Jian
            {
                // Set only when the info table parsed as a Jian form.
                get { return _jian; }
            }

            protected virtual JianTF JianTF
            {
                // Set only when the info table parsed as a TF form and not as a Jian form.
                get { return _jianTF; }
            }

            protected virtual JianData JianData
            {
                // May be set for either form. ExtractYuanProject reads its per-part amounts
                // through null checks.
                get { return _jianData; }
            }

            protected virtual bool AutoFillTableNumber
            {
                // Read by the header writers to choose between the table number and the bare
                // number.
                get { return _autoFillTableNumber; }
            }

            #endregion

            #region inside

            /// <summary>
            /// The initializer runs before the constructor body, which then overwrites it from
            /// InitModel.
            /// </summary>
            private YuanSameProjectOutputMode _sameAsAboveMethod = YuanSameProjectOutputMode.WriteOriginal;

            /// <summary>
            /// The info table is loaded and parsed first, so projects and parts come from it.
            /// Subclasses then load their own template into the same cell.
            /// </summary>
            public YuanHandlerBase(InitModel initData)
            {
                // 备份数据
                _yuanCode = initData.YuanCode;
                // Plain settings are copied first. The parsed form fields are filled further
                // below.
                _cell = initData.Cell;
                _infoName = initData.InfoName;
                _infoSerialNumber = initData.InfoSerialNumber;
                _infoJianName = initData.InfoJianName;
                _infoJianNumber = initData.InfoJianNumber;
                _infoBuZiName = initData.InfoBuZiName;
                _fbfxPath = initData.InfoFbfxPath;
                _splitCell = initData.SplitCell;
                _randomLess2Precision = initData.RandomLess2Precision;
                _randomPrecision = initData.RandomPrecision;
                _autoFillRandom = initData.AutoFillRandom;
                _yuanCellContent = initData.YuanCellContent;
                _primaryProjectCheckSituation = initData.PrimaryProjectCheckSituation;
                _generalProjectCheckSituation = initData.GeneralProjectCheckSituation;
                // Overwrites the field's default with the caller's choice.
                _sameAsAboveMethod = initData.SameProjectOutputMode;
                _autoFillTableNumber = initData.AutoFillTableNumber;

                // Loading the info table replaces the cell's content, so this load must come
                // before every read below.
                var cell = initData.Cell;

                // 载入信息表内容
                CellUtils.SetContent(cell, initData.InfoCellContent);

                // 解析
                var infoPartPosition = CellUtils.GetCellPositionByCellVar(cell, "检验批部位[]");
                // A missing variable gives an empty part name rather than null.
                _infoPartName = infoPartPosition != null ? CellUtils.GetCellString(cell, infoPartPosition) : string.Empty;

                string primaryRecordFormat;
                string generalRecordFormat;
                string primaryCheckRecordFormatAll;
                string generalCheckRecordFormatAll;

                // The Jian form is checked before TF. TF uses one record format for primary and
                // general items and has no full-check variants.
                if (JianUtils.IsJian(cell))
                {
                    // IsJian is tested before the TF check, so content that matches both is read
                    // as Jian.
                    _jian = JianUtils.GetJian(cell);
                    // JianData is loaded from the same info table for both form types.
                    _jianData = JianDataUtils.GetJianData(cell);

                    primaryRecordFormat = initData.PrimaryCheckRecordFormat;
                    generalRecordFormat = initData.GeneralCheckRecordFormat;
                    primaryCheckRecordFormatAll = initData.PrimaryCheckRecordFormatAll;
                    generalCheckRecordFormatAll = initData.GeneralCheckRecordFormatAll;
                }
                else if (JianTFUtils.IsJian(cell))
                {
                    _jianTF = JianTFUtils.GetJian(cell);
                    _jianData = JianDataUtils.GetJianData(cell);

                    // TF forms have one record format, used for primary and general items alike.
                    primaryRecordFormat = initData.TFCheckRecordFormatContent;
                    generalRecordFormat = initData.TFCheckRecordFormatContent;
                    primaryCheckRecordFormatAll = null;
                    generalCheckRecordFormatAll = null;
                }
                else
                {
                    // Without a recognised form all formats are null, and extraction returns an
                    // empty list.
                    primaryRecordFormat = null;
                    generalRecordFormat = null;
                    primaryCheckRecordFormatAll = null;
                    generalCheckRecordFormatAll = null;
                }

                // Extraction must come after the form fields above, because it reads them through
                // the Jian, JianTF and JianData properties.
                _yuanProjects = ExtractYuanProject(cell,
                    primaryRecordFormat,
                    generalRecordFormat,
                    primaryCheckRecordFormatAll,
                    generalCheckRecordFormatAll,
                    initData.PartAxises,
                    initData.RandomLess2Precision,
                    initData.RandomPrecision,
                    initData.AutoFillRandom);
                // Read last, still from the info table, before any template replaces it.
                _ysyjContent = GetYsyjContent(cell);
            }

            /// <summary>
            /// A per-row working item inside ExtractYuanProject. It holds the part, the assigned
            /// axis, the unqualified flag and the row's position before shuffling.
            /// </summary>
            private class JianProjectPartItem
            {
                /// <summary>
                /// Set before shuffling and used to restore the original order.
                /// </summary>
                public int OrderIndex { get; set; }

                public string Part { get; set; }

                public string Axis { get; set; }

                public string Result { get; set; }

                /// <summary>
                /// Set on the check−pass rows chosen at random. It drives the over-limit mark or
                /// the unqualified verdict.
                /// </summary>
                public bool Unqualified { get; set; }
            }

            /// <summary>
            /// One check item after extraction. Records is set only for sampled items and then
            /// holds one record per checked sample. Full-check and zero-amount items carry null.
            /// </summary>
            public class ProjectModel
            {
                /// <summary>
                /// 是主控项目
                /// </summary>
                public bool IsPrimary { get; set; }

                /// <summary>
                /// 规范条文编号
                /// </summary>
                public string Number { get; set; }

                /// <summary>
                /// 项目名称
                /// </summary>
                public string Name { get; set; }

                /// <summary>
                /// 设计要求
                /// </summary>
                public string DesignRoleContent { get; set; }

                /// <summary>
                /// 验收数量
                /// </summary>
                public double? CheckAmount { get; set; }

                /// <summary>
                /// 是否全数验收
                /// </summary>
                public bool IsFullCheck { get; set; }

                /// <summary>
                /// 验收情况记录
                /// </summary>
                public string CheckRecordContent { get; set; }

                /// <summary>
                /// A copy of the range at extraction time. Null means the item gets verdict text
                /// rather than random numbers, and the layouts test this as well.
                /// </summary>
                public RandomSettingModel RandomSetting { get; set; }

                /// <summary>
                /// 记录
                /// </summary>
                public List<YuanProjectRecord> Records { get; set; }

                /// <summary>
                /// 多随机数偏移数值内容
                /// </summary>
                public string MultiRandomAllowOffsetContent { get; set; }

                /// <summary>
                /// StartValue to EndValue is the allowed range. MinValue and MaxValue are the
                /// widened bounds.
                /// </summary>
                public class RandomSettingModel
                {
                    public double StartValue { get; set; }
                    public double EndValue { get; set; }
                    public double MinValue { get; set; }
                    public double MaxValue { get; set; }
                }

                /// <summary>
                /// One sample row. PartName is the part from the capacity text, and Part is the
                /// axis assigned to it.
                /// </summary>
                public class YuanProjectRecord
                {
                    public string PartName { get; set; }

                    public string Part { get; set; }

                    /// <summary>
                    /// A random number, a default verdict, or empty when auto fill is off.
                    /// </summary>
                    public string Result { get; set; }

                    /// <summary>
                    /// Set only for unqualified rows that have a random range and auto fill on.
                    /// </summary>
                    public bool ShowOverProof { get; set; }
                }
            }

            /// <summary>
            /// 初始化数据
            /// </summary>
            public class InitModel
            {
                /// <summary>
                /// Settings copied from the command in Handle. The base constructor reads each of
                /// them once.
                /// </summary>
                public string YuanCode { get; set; }

                public AxCell Cell { get; set; }

                /// <summary>
                /// Written to the part header cell and used by ZheJiang's InfoPartName.
                /// </summary>
                public string InfoName { get; set; }

                public int InfoSerialNumber { get; set; }

                public string InfoJianName { get; set; }

                public string InfoJianNumber { get; set; }

                public string InfoBuZiName { get; set; }

                /// <summary>
                /// An ordered path of names, read by index for BuName, ZiName and XiangName.
                /// </summary>
                public string[] InfoFbfxPath { get; set; }

                /// <summary>
                /// The info table. It is loaded into Cell first and parsed for projects.
                /// </summary>
                public byte[] InfoCellContent { get; set; }

                /// <summary>
                /// Maps a part name to its axes. The values are space-cleaned by Handle, and the
                /// keys are matched against the parts from the capacity text.
                /// </summary>
                public Dictionary<string, string[]> PartAxises { get; set; }

                public string PrimaryCheckRecordFormat { get; set; }

                public string GeneralCheckRecordFormat { get; set; }

                public string PrimaryCheckRecordFormatAll { get; set; }

                public string GeneralCheckRecordFormatAll { get; set; }

                /// <summary>
                /// Used as both the primary and the general format when the form is TF.
                /// </summary>
                public string TFCheckRecordFormatContent { get; set; }

                public string PrimaryProjectCheckSituation { get; set; }

                public string GeneralProjectCheckSituation { get; set; }

                /// <summary>
                /// Decimal digits for values whose range is exactly 0 to 2.
                /// </summary>
                public int RandomLess2Precision { get; set; }

                /// <summary>
                /// Decimal digits for every other range.
                /// </summary>
                public int RandomPrecision { get; set; }

                public bool AutoFillRandom { get; set; }

                /// <summary>
                /// The template. It is loaded into Cell after parsing and then filled with pages.
                /// </summary>
                public byte[] YuanCellContent { get; set; }

                /// <summary>
                /// 使用拆分单元格，若遇到重复项目的处理方式
                /// </summary>
                public bool SplitCell { get; set; }

                /// <summary>
                /// How continuation rows write their number and name.
                /// </summary>
                public YuanSameProjectOutputMode SameProjectOutputMode { get; set; }

                /// <summary>
                /// 自动生成检验批编号
                /// </summary>
                public bool AutoFillTableNumber { get; set; }
            }

            #endregion
        }

        #endregion

        #region yuan handlers

        /// <summary>
        /// 宁波
        /// </summary>
        class NiBoYuanHandler : YuanHandlerBase
        {
            #region area var

            /// <summary>
            /// Area variable names in the Ningbo template: number, name and result columns for
            /// primary items, and number and name columns for general items.
            /// </summary>
            private const string AreaPrimaryNumber = "验收规范条文编号1[]";
            private const string AreaPrimaryProject = "验收项目1[]";
            private const string AreaPrimaryResult = "检查部位及验收情况[]";
            private const string AreaCommonNumber = "验收规范条文编号2[]";
            private const string AreaCommonProject = "验收项目2[]";

            #endregion

            /// <summary>
            /// One position per row of a page, read from the template in the constructor. The
            /// writers build new positions from them with the target sheet.
            /// </summary>
            private List<CellPosition> _primaryNumberPositions;
            private List<CellPosition> _primaryProjectPositions;
            private List<CellPosition> _primaryResultPositions;
            private List<CellPosition> _commonNumberPositions;
            private List<CellPosition> _commonProjectPositions;
            /// <summary>
            /// Header positions. Each list may mix a named cell with linked cells.
            /// </summary>
            private List<CellPosition> _pageTotalCellPositions;
            private List<CellPosition> _pageIndexCellPositions;
            private List<CellPosition> _jianNameCellPositions;
            private List<CellPosition> _jianNumberCellPositions;
            private List<CellPosition> _buZiNameCellPositions;
            private List<CellPosition> _xiangNameCellPositions;

            /// <summary>
            /// Print rows prepared in the constructor from YuanProjects, before the template is
            /// loaded.
            /// </summary>
            private List<PrimaryWriteItem> _primaryItems;
            private List<CommonWriteItem> _commonItems;

            /// <summary>
            /// Records per general row. More records start another row that repeats the number and
            /// name.
            /// </summary>
            private const int SplitAmount = 10;

            #region inside utils

            /// <summary>
            /// One primary row: a number, a name and a single result.
            /// </summary>
            private class PrimaryWriteItem
            {
                public string Number { get; set; }

                public string Name { get; set; }

                public string Result { get; set; }
            }

            /// <summary>
            /// One general row: a number, a name and up to SplitAmount records.
            /// </summary>
            private class CommonWriteItem
            {
                public string Number { get; set; }

                public string Name { get; set; }

                public List<RecordModel> Records { get; set; }

                public class RecordModel
                {
                    public string Part { get; set; }

                    public string Result { get; set; }

                    public bool ShowOverProof { get; set; }
                }
            }

            #endregion

            /// <summary>
            /// Writes the page and header fields onto every sheet. Each stored position is reused
            /// with only its sheet changed.
            /// </summary>
            private void WriteInfo(AxCell cell, int pageCount)
            {
                // Page numbers start at 1. For example, the third sheet shows 3.
                if (_pageIndexCellPositions?.Count > 0)
                {
                    // GetTotalSheets is read on every pass, and nothing in this loop adds sheets.
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        var pageIndex = (i + 1).ToString();
                        foreach (var cellPosition in _pageIndexCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, pageIndex);
                        }
                    }
                }
                if (_pageTotalCellPositions?.Count > 0)
                {
                    // The same total is written on every sheet.
                    var pageTotalCountStr = pageCount.ToString();
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _pageTotalCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, pageTotalCountStr);
                        }
                    }
                }
                if (_jianNameCellPositions?.Count > 0)
                {
                    // A null JianName leaves just the suffix, because string concatenation treats
                    // null as empty.
                    var val = JianName + "检验批质量验收记录";
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianNumberCellPositions?.Count > 0)
                {
                    // AutoFillTableNumber selects the number with the zero-padded serial appended.
                    var val = AutoFillTableNumber ? JianTableNumber : JianNumber;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNumberCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_buZiNameCellPositions?.Count > 0)
                {
                    // Written as is, without a suffix.
                    var val = BuZiName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _buZiNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_xiangNameCellPositions?.Count > 0)
                {
                    // For example, a XiangName of 钢筋 is written as 钢筋分项.
                    var val = XiangName + "分项";
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _xiangNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
            }
            /// <summary>
            /// Writes one primary row at rowIndex on sheetIndex. BuildYuan has checked that the
            /// three primary lists are equally long, so rowIndex is in range for each of them.
            /// </summary>
            private void WritePrimaryItem(AxCell cell, PrimaryWriteItem item, int sheetIndex, int rowIndex)
            {
                // 规范条文编号
                if (_primaryNumberPositions?.Count > 0)
                {
                    // A new position is built for each write, so the stored entries keep their
                    // original sheet.
                    var numberPosition = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _primaryNumberPositions[rowIndex].Col,
                        Row = _primaryNumberPositions[rowIndex].Row
                    };
                    CellUtils.SetCellString(cell, numberPosition, item.Number);
                }
                // 项目名称
                if (_primaryProjectPositions?.Count > 0)
                {
                    var namePosition = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _primaryProjectPositions[rowIndex].Col,
                        Row = _primaryProjectPositions[rowIndex].Row
                    };
                    CellUtils.SetCellString(cell, namePosition, item.Name);
                }
                // 验收情况记录
                if (_primaryResultPositions?.Count > 0)
                {
                    var resultPosition = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _primaryResultPositions[rowIndex].Col,
                        Row = _primaryResultPositions[rowIndex].Row
                    };
                    CellUtils.SetCellString(cell, resultPosition, item.Result);
                }
            }
            /// <summary>
            /// Writes one general row. The number and name go to their columns, and the records are
            /// placed relative to the project-name cell.
            /// </summary>
            private void WriteCommonItem(AxCell cell, CommonWriteItem item, int sheetIndex, int rowIndex)
            {
                // 规范条文编号
                if (_commonNumberPositions?.Count > 0)
                {
                    var numberPosition = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _commonNumberPositions[rowIndex].Col,
                        Row = _commonNumberPositions[rowIndex].Row
                    };
                    CellUtils.SetCellString(cell, numberPosition, item.Number);
                }
                // 项目名称
                if (_commonProjectPositions?.Count > 0)
                {
                    var namePosition = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _commonProjectPositions[rowIndex].Col,
                        Row = _commonProjectPositions[rowIndex].Row
                    };
                    CellUtils.SetCellString(cell, namePosition, item.Name);
                }
                // 验收情况记录
                if (_commonProjectPositions?.Count > 0)
                {
                    var genPos = new CellPosition()
                    {
                        Sheet = sheetIndex,
                        Col = _commonProjectPositions[rowIndex].Col,
                        Row = _commonProjectPositions[rowIndex].Row
                    };
                    // At most SplitAmount records fit on one row. The i-th record's part and
                    // result cells are i+1 steps from the project-name cell, so the record order
                    // decides the column order.
                    for (int i = 0; i < Math.Min(SplitAmount, item.Records?.Count ?? 0); i++)
                    {
                        // Only the first SplitAmount records are written. The constructor never
                        // puts more than that into one row.
                        var model = item.Records[i];
                        var partPos = CellUtils.GetNextPosition(cell, genPos, CellUtils.NextPositionDirection.Right, 2 * (i + 1));
                        var resultPos = CellUtils.GetNextPosition(cell, genPos, CellUtils.NextPositionDirection.Right, 3 * (i + 1));

                        CellUtils.SetCellString(cell, partPos, model.Part);
                        CellUtils.SetCellString(cell, resultPos, model.Result);

                        // The over-limit image is removed when a record is in range. This clears
                        // anything left in the template cell.
                        if (model.ShowOverProof)
                        {
                            CellUtils.SetCellShangJiaoImage(cell, resultPos);
                        }
                        else
                        {
                            CellUtils.DeleteImage(cell, resultPos);
                        }
                    }
                }
            }

            /// <summary>
            /// Groups the projects into primary rows and general rows. It then reloads the template
            /// and collects the positions of every area variable and linked cell.
            /// </summary>
            public NiBoYuanHandler(InitModel initData) : base(initData)
            {
                // Both lists stay empty when YuanProjects is empty, and BuildYuan then returns the
                // template unchanged.
                _primaryItems = new List<PrimaryWriteItem>();
                _commonItems = new List<CommonWriteItem>();

                if (YuanProjects != null)
                {
                    // A primary item takes only its first record's result. A full-check item with
                    // no records gets the default text, or blank when auto fill is off. Items with
                    // neither are dropped.
                    foreach (var item in YuanProjects.FindAll(m => m.IsPrimary))
                    {
                        if (item.Records?.Count > 0)
                        {
                            _primaryItems.Add(new PrimaryWriteItem()
                            {
                                Number = item.Number,
                                Name = item.Name,
                                Result = item.Records[0].Result
                            });
                        }
                        else if (item.IsFullCheck)
                        {
                            // The default is the configured primary text, or 符合要求.
                            _primaryItems.Add(new PrimaryWriteItem()
                            {
                                Number = item.Number,
                                Name = item.Name,
                                Result = AutoFillRandom ? PrimaryProjectResultDefaultContent : string.Empty
                            });
                        }
                    }
                    // General items are processed after all primary items, in extraction order.
                    foreach (var item in YuanProjects.FindAll(m => !m.IsPrimary))
                    {
                        if (item.Records?.Count > 0)
                        {
                            // General records are chunked SplitAmount at a time. For example, 23
                            // records give rows of 10, 10 and 3, and each row repeats the number
                            // and name.
                            for (int i = 0; i < item.Records.Count; i += SplitAmount)
                            {
                                // Every chunk row repeats the project's number and name.
                                var model = new CommonWriteItem()
                                {
                                    Name = item.Name,
                                    Number = item.Number,
                                    Records = new List<CommonWriteItem.RecordModel>()
                                };
                                // For example, with 23 records the third chunk runs from index 20
                                // to 22.
                                for (int i2 = i; i2 < Math.Min((i + SplitAmount), item.Records.Count); i2++)
                                {
                                    var record = item.Records[i2];
                                    model.Records.Add(new CommonWriteItem.RecordModel()
                                    {
                                        Part = record.Part,
                                        Result = record.Result,
                                        ShowOverProof = record.ShowOverProof
                                    });
                                }
                                _commonItems.Add(model);
                            }
                        }
                        else if (item.IsFullCheck)
                        {
                            // A full-check general item becomes one row whose only record shows 全数
                            // with the pass text.
                            var model = new CommonWriteItem()
                            {
                                Name = item.Name,
                                Number = item.Number,
                                Records = new List<CommonWriteItem.RecordModel>()
                                {
                                    new CommonWriteItem.RecordModel()
                                    {
                                        Part = QUANSHU,
                                        Result = AutoFillRandom ?  CommonProjectResultDefaultContent : string.Empty
                                    }
                                }
                            };
                            _commonItems.Add(model);
                        }
                    }
                }


                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // The base constructor left the info table loaded in the cell. The template must
                // be loaded again before any area variable is read, or the positions come from the
                // wrong sheet set.
                CellUtils.SetContent(cell, YuanCellContent);

                #region 初始化收集单元格地址

                // Read after the template is loaded, so the positions refer to the template's
                // layout.
                _primaryNumberPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaPrimaryNumber));
                // Each area lists its cells in order, and index i is row i of every page.
                _primaryProjectPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaPrimaryProject));
                // Result cells for primary rows, one per page row.
                _primaryResultPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaPrimaryResult));
                _commonNumberPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaCommonNumber));
                // The project-name column also anchors each general row's record cells.
                _commonProjectPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaCommonProject));

                // Link codes and variable names are passed as given.
                _pageTotalCellPositions = GetLinkPositions(cell,"e140212", "总共页[]");
                // Page and header cells may be both a named variable and linked cells, and all of
                // them are filled.
                _pageIndexCellPositions = GetLinkPositions(cell, "e140213", "第几页[]");
                _jianNameCellPositions = GetLinkPositions(cell, "e140202", "检验批名称[]");
                _jianNumberCellPositions = GetLinkPositions(cell, "e140205", "检验批编号[]");
                _xiangNameCellPositions = GetLinkPositions(cell,"e140210", "分项工程名称[]");
                _buZiNameCellPositions = GetLinkPositions(cell, "e140211", "分部(子分部)工程名称[]");

                #endregion
            }

            /// <summary>
            /// Copies sheet 0 as often as the longer block needs, writes primary and general rows
            /// page by page, then the header fields, and returns the content.
            /// </summary>
            public override byte[] BuildYuan()
            {
                // With nothing to write, the template is returned unchanged and no page is
                // created.
                if (_primaryItems.Count == 0 && _commonItems.Count == 0)
                {
                    // The template bytes as they were given, not the cell's content.
                    return YuanCellContent;
                }

                // 获取占用行数量
                var primaryRows = _primaryNumberPositions.Count;
                // Each primary column must have the same row count as the number column, and a
                // zero count is rejected. Otherwise the row index would run past a shorter list.
                if (primaryRows == 0 || _primaryNumberPositions.Count != primaryRows ||
                    _primaryProjectPositions.Count != primaryRows || _primaryResultPositions.Count != primaryRows)
                {
                    // A template without the primary areas stops the build here.
                    throw new BizException("该表页主控项目区域变量设置错误");
                }
                // General rows need only the number and project columns to agree.
                var commonRows = _commonNumberPositions.Count;
                if (commonRows == 0 || _commonNumberPositions.Count != commonRows ||
                    _commonProjectPositions.Count != commonRows)
                {
                    // A template without the general areas stops the build here.
                    throw new BizException("该表页一般项目区域变量设置错误");
                }

                // Ceiling division. For example, 23 items at 10 rows per page need (23+9)/10 = 3
                // pages.
                var primaryPages = (_primaryItems.Count + primaryRows - 1) / primaryRows;
                // For example, 4 general items at 6 rows per page need one page.
                var commonPages = (_commonItems.Count + commonRows - 1) / commonRows;

                // Primary and general rows page independently, so the larger count sets the number
                // of sheets. The other block leaves its trailing pages blank.
                var pageCount = Math.Max(primaryPages, commonPages);

                var cell = Cell;

                // 增加页数
                cell.SetSheetLabel(0, "第1页");
                // Copies are taken from sheet 0 before any data is written, so every page starts
                // as the blank template.
                if (pageCount > 1)
                {
                    // For example, pageCount 3 copies sheet 0 to sheets 1 and 2, labelled 第2页 and
                    // 第3页.
                    for (int i = 1; i < pageCount; i++)
                    {
                        // Sheet 0 is still blank at this point, so every copy starts as the bare
                        // template.
                        CommonUtils.CopySheet(cell, 0, i);
                        cell.SetSheetLabel(i, string.Format("第{0}页", i + 1));
                    }
                }

                // 填充主控数据
                for (int i = 0; i < _primaryItems.Count; i++)
                {
                    var item = _primaryItems[i];
                    // Item i lands on sheet i / rows at row i % rows. For example, item 12 with 10
                    // rows goes to sheet 1, row 2.
                    var sheetIndex = i / primaryRows;
                    // The row within the page, used to index each column list.
                    var rowIndex = i % primaryRows;
                    WritePrimaryItem(cell, item, sheetIndex, rowIndex);
                }

                // 填充一般数据
                for (int i = 0; i < _commonItems.Count; i++)
                {
                    var item = _commonItems[i];
                    // General items page by their own count. For example, item 7 with 6 rows goes
                    // to sheet 1, row 1.
                    var sheetIndex = i / commonRows;
                    var rowIndex = i % commonRows;
                    WriteCommonItem(cell, item, sheetIndex, rowIndex);
                }

                // Header fields are written last, so every copied sheet gets them.
                WriteInfo(cell, pageCount);

                // The cell's content after all writes, including the added sheets.
                return CellUtils.GetContent(cell);
            }
        }

        /// <summary>
        /// 国标
        /// </summary>
        class CommonYuanHandler : YuanHandlerBase
        {
            /// <summary>
            /// Positions are collected from the template's area variables. Each list holds one
            /// entry per record row on a page.
            /// </summary>
            private List<CellPosition> _bhCellPositions;
            /// <summary>
            /// The name column, one cell per page row.
            /// </summary>
            private List<CellPosition> _xmCellPositions;
            /// <summary>
            /// The part column. Only the first record's part of each row is written there.
            /// </summary>
            private List<CellPosition> _bwCellPositions;
            /// <summary>
            /// The result column. In split mode each of its cells is unmerged into sub-cells for
            /// the records.
            /// </summary>
            private List<CellPosition> _resultCellPositions;
            /// <summary>
            /// The next three lists take part in the row-count check in BuildYuan. GuangDong reads
            /// the same areas into its own lists and writes them.
            /// </summary>
            private List<CellPosition> _ysgdCellPositions;
            private List<CellPosition> _ysyjmcCellPositions;
            private List<CellPosition> _sgyjgdCellPositions;
            /// <summary>
            /// Header positions from a named cell, linked cells, or both.
            /// </summary>
            private List<CellPosition> _pageTotalCellPositions;
            private List<CellPosition> _pageIndexCellPositions;
            private List<CellPosition> _jianNameCellPositions;
            private List<CellPosition> _jianCategoryNameCellPositions;
            private List<CellPosition> _jianPartCellPositions;
            private List<CellPosition> _jianNumberCellPositions;
            /// <summary>
            /// Header cells found by link code only. They are filled with the first two and the
            /// first four characters of JianNumber.
            /// </summary>
            private List<CellPosition> _jianNumber2CellPositions;
            private List<CellPosition> _jianNumber4CellPositions;
            private List<CellPosition> _buNameCellPositions;
            private List<CellPosition> _ziNameCellPositions;
            private List<CellPosition> _xiangNameCellPositions;
            private List<CellPosition> _buZiNameCellPositions;

            /// <summary>
            /// The number of sub-cells the first result cell splits into. It is 0 when the template
            /// has no 验收情况记录 area.
            /// </summary>
            private int _resultCellCanSplitCellAmount;

            /// <summary>
            /// Used as a prefix with the sheet label appended to name a string variable that tags
            /// generated pages.
            /// </summary>
            private const string JianV41GeneratedYuanPageMarkerPrefix = "BrideMex.JianV41.GeneratedYuanPage.";

            #region util

            #region inside utils

            /// <summary>
            /// One printed row. A project can span several rows when its records are split.
            /// </summary>
            public class WriteItemModel
            {
                /// <summary>
                /// Shared by every row split from the same project.
                /// </summary>
                public ProjectModel Project { get; set; }

                /// <summary>
                /// A zero-based count of printed rows across all projects. HeiLongJiang prints it
                /// plus one.
                /// </summary>
                public int ItemIndex { get; set; }

                /// <summary>
                /// A zero-based count of printed projects. Continuation rows share it, and ShanDong
                /// prints it plus one.
                /// </summary>
                public int ProjectIndex { get; set; }

                /// <summary>
                /// Name carries the live multi-random range in 【】 when one was read, so the offset
                /// shows beside the item.
                /// </summary>
                public string Number => Project.Number;

                /// <summary>
                /// For example, a name 垂直度 with range text ±5 prints as 垂直度【±5】.
                /// </summary>
                public string Name => string.IsNullOrEmpty(Project.MultiRandomAllowOffsetContent)
                    ? Project.Name
                    : Project.Name + "【" + Project.MultiRandomAllowOffsetContent + "】";

                /// <summary>
                /// The records for this row only, at most the split amount.
                /// </summary>
                public List<RecordModel> Records { get; set; }

                /// <summary>
                /// 项目与上一个项目相同
                /// </summary>
                public bool SameAsAbove { get; set; }

                /// <summary>
                /// 能拆分
                /// </summary>
                public bool CanSplit { get; set; }

                /// <summary>
                /// One record within a printed row.
                /// </summary>
                public class RecordModel
                {
                    public string PartName { get; set; }

                    public string Part { get; set; }

                    public string Result { get; set; }

                    public bool ShowOverProof { get; set; }
                }
            }

            /// <summary>
            /// Built new for each row by BuildYuan and handed to WriteItem.
            /// </summary>
            public class WriteItemEnvironment
            {
                public AxCell Cell { get; set; }

                public int PageCount { get; set; }

                public int CurrentPageIndex { get; set; }

                /// <summary>
                /// Rows per page. Subclasses check their own column lengths against it.
                /// </summary>
                public int PageRowCount { get; set; }

                /// <summary>
                /// The zero-based row on the current page. Same-as-above handling applies only when
                /// it is above zero.
                /// </summary>
                public int CurrentPageRowIndex { get; set; }
            }

            /// <summary>
            /// Passed once to WriteInfo after all rows are written.
            /// </summary>
            public class WriteInfoEnvironment
            {
                public AxCell Cell { get; set; }

                /// <summary>
                /// The computed page count, which is 0 when there were no rows.
                /// </summary>
                public int PageCount { get; set; }
            }

            #endregion

            /// <summary>
            /// Counts the sub-cells of the first result cell by unmerging it. This changes the
            /// loaded sheet; BuildYuan reloads the template before writing, so the change does not
            /// reach the output.
            /// </summary>
            private int? GetResultCellSplitCellAmount(AxCell cell)
            {
                // Only the first cell of the area is measured. WriteItem later checks each row
                // against this count.
                var areaPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收情况记录[]"));
                if (!(areaPositions?.Count > 0))
                {
                    // Null when the template has no result area. The constructor turns that into
                    // 0.
                    return null;
                }
                var areaFirstPosition = areaPositions[0];
                // Unmerging changes the loaded content. The returned area spans the former merged
                // cell.
                var suanAreaPosition = CellUtils.UnMergeCells(cell, areaFirstPosition);
                var cellPositions = CellUtils.GetCellPositions(cell, suanAreaPosition);
                // For example, a result cell merged across five columns unmerges into five cells
                // and gives 5.
                return cellPositions.Count;
            }

            /// <summary>
            /// The page size used when neither 编号 nor 验收项目 is configured. 0 here means that case is
            /// rejected.
            /// </summary>
            protected virtual int GetAdditionalPageSize()
            {
                // Rows per page when the template has neither a number column nor a name column.
                // ZheJiang derives this from its own areas.
                return 0;
            }

            /// <summary>
            /// The number of records per printed row. With SplitCell off, each record gets its own
            /// row.
            /// </summary>
            protected virtual int GetSplitAmount(ProjectModel project, int resultCellCanSplitCellAmount)
            {
                // For example, with SplitCell on and a result cell of 5 sub-cells, rows hold up to
                // five records.
                return SplitCell ? resultCellCanSplitCellAmount : 1;
            }


            /// <summary>
            /// 写入单项数据
            /// </summary>
            protected virtual void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // Writes one row: the number and name with same-as-above handling, the first part,
                // and the results.
                var cell = itemEnvironment.Cell;
                var rowIndex = itemEnvironment.CurrentPageRowIndex;
                var sheetIndex = itemEnvironment.CurrentPageIndex;

                // Local copies of the list references for the writes below.
                var xmCellPositions = _xmCellPositions;
                var resultCellPositions = _resultCellPositions;

                // Skipped when the template has no number column.
                if (_bhCellPositions.Count > 0)
                {
                    // The stored position object is reused, and its Sheet is overwritten on every
                    // call before use.
                    var cellPosition = _bhCellPositions[rowIndex];
                    // The shared list entry itself is changed, so after a build its Sheet is that
                    // of the last page written.
                    cellPosition.Sheet = sheetIndex;

                    string val;
                    // The first row of a page always writes the real value, so 同上 or a merge never
                    // points back across a page break.
                    if (rowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Only continuation rows that are not the first row of a page reach this
                        // choice.
                        switch (SameAsAboveMethod)
                        {
                            case YuanSameProjectOutputMode.WriteOriginal:
                                val = writeItem.Number;
                                break;
                            case YuanSameProjectOutputMode.WriteTongShang:
                                val = TS;
                                break;
                            // In merge mode the cell is joined to the merged block above and left
                            // empty.
                            case YuanSameProjectOutputMode.MergeCell:
                                // Merging joins this cell to the block above. The value stays
                                // empty, so nothing overwrites the merged text.
                                MergeUpCell(cell, cellPosition);
                                val = string.Empty;
                                break;
                            default:
                                // A mode value outside the three handled ones stops the build.
                                throw new ArgumentOutOfRangeException(nameof(SameAsAboveMethod));
                        }
                    }
                    else
                    {
                        // First rows of a page and new projects write the number itself.
                        val = writeItem.Number;
                    }

                    // Empty values are not written, so the template's own text in that cell
                    // remains.
                    if (!string.IsNullOrEmpty(val))
                    {
                        CellUtils.SetCellString(cell, cellPosition, val);
                    }
                }
                // The name column follows the same rules as the number column, using the name with
                // any range suffix.
                if (xmCellPositions.Count > 0)
                {
                    // This shared entry is changed in the same way as the number column's entry.
                    var cellPosition = xmCellPositions[rowIndex];
                    cellPosition.Sheet = sheetIndex;
                    string val;
                    if (rowIndex > 0 && writeItem.SameAsAbove)
                    {
                        switch (SameAsAboveMethod)
                        {
                            case YuanSameProjectOutputMode.WriteOriginal:
                                val = writeItem.Name;
                                break;
                            case YuanSameProjectOutputMode.WriteTongShang:
                                val = TS;
                                break;
                            // In merge mode the name cell is merged upward as well.
                            case YuanSameProjectOutputMode.MergeCell:
                                MergeUpCell(cell, cellPosition);
                                val = string.Empty;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException(nameof(SameAsAboveMethod));
                        }
                    }
                    else
                    {
                        val = writeItem.Name;
                    }

                    if (!string.IsNullOrEmpty(val))
                    {
                        CellUtils.SetCellString(cell, cellPosition, val);
                    }
                }
                // Skipped when the template has no part column.
                if (_bwCellPositions.Count > 0)
                {
                    var cellPosition = _bwCellPositions[rowIndex];
                    cellPosition.Sheet = sheetIndex;
                    // Every write item built in BuildYuan has at least one record, so
                    // FirstOrDefault is never null here.
                    var val = writeItem.Records.FirstOrDefault().Part;
                    // For a split row this is only the first record's axis. The other records'
                    // parts are not printed.
                    CellUtils.SetCellString(cell, cellPosition, val);
                }
                if (resultCellPositions.Count > 0)
                {
                    // The result cell for this row, moved to the current page.
                    var cellPosition = resultCellPositions[rowIndex];
                    cellPosition.Sheet = sheetIndex;
                    // Split writing needs this row's sub-cell count to match the count from the
                    // template's first row. A mismatch stops the build rather than leaving cells
                    // unfilled.
                    if (writeItem.CanSplit && SplitCell)
                    {
                        // Unmerges this row's result cell in the output and returns the covered
                        // area. Its cells are then filled in the order returned.
                        var areaPosition = CellUtils.UnMergeCells(cell, cellPosition);
                        var positions = CellUtils.GetCellPositions(cell, areaPosition);
                        // For example, if the template's first row splits into 5 and this row into
                        // 4, the build stops with 检测值 5 and 实际值 4.
                        if (positions.Count != _resultCellCanSplitCellAmount)
                        {
                            throw new BizException(string.Format("拆分格式子数不一致,检测值：{0} 实际值：{1}", _resultCellCanSplitCellAmount, positions.Count));
                        }
                        // Sub-cells beyond the record count keep their template content.
                        for (int i = 0; i < positions.Count; i++)
                        {
                            // Record i goes into sub-cell i.
                            if (writeItem.Records?.Count > i)
                            {
                                var part = writeItem.Records[i];
                                CellUtils.SetCellString(cell, positions[i], part.Result);
                                if (part.ShowOverProof)
                                {
                                    // The over-limit image marks a value generated outside the
                                    // range.
                                    CellUtils.SetCellShangJiaoImage(cell, positions[i]);
                                }
                                else
                                {
                                    // An in-range value clears any image the template cell
                                    // carried.
                                    CellUtils.DeleteImage(cell, positions[i]);
                                }
                            }
                        }

                        // Continuation rows of the same project get a top grid line so the split
                        // block still reads as separate rows.
                        if (rowIndex > 0 && writeItem.SameAsAbove)
                        {
                            // The thin top line is drawn across the unmerged area, separating it
                            // from the previous row of the same project.
                            CellUtils.DrawGridLine(cell, areaPosition, GridLineBorderType.Up, GridLineType.Thin);
                        }
                    }
                    else
                    {
                        {
                            // In unsplit mode only the first record is printed in the single
                            // result cell.
                            CellUtils.SetCellString(cell, cellPosition, writeItem.Records.FirstOrDefault().Result);
                            // In unsplit mode only the first record's flag decides the image.
                            if (writeItem.Records.FirstOrDefault().ShowOverProof)
                            {
                                CellUtils.SetCellShangJiaoImage(cell, cellPosition);
                            }
                            else
                            {
                                CellUtils.DeleteImage(cell, cellPosition);
                            }
                        }
                    }
                }
                if (_ysyjmcCellPositions.Count > 0)
                {
                }

                if (_ysgdCellPositions.Count > 0)
                {
                }

                if (_sgyjgdCellPositions.Count > 0)
                {
                }
            }

            /// <summary>
            /// 写入页眉页脚数据
            /// </summary>
            protected virtual void WriteInfo(WriteInfoEnvironment environment)
            {
                // Header fields are written to every sheet in the cell, not just the pageCount
                // pages.
                var cell = environment.Cell;
                // Page numbers start at 1 and are written on every sheet in the cell.
                if (_pageIndexCellPositions?.Count > 0)
                {

                    for (var i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        var val = (i + 1).ToString();
                        foreach (var cellPosition in _pageIndexCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }

                if (_pageTotalCellPositions?.Count > 0)
                {
                    // The same total on every sheet. It is 0 when no rows were written.
                    var val = environment.PageCount.ToString();
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _pageTotalCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }

                if (_jianNameCellPositions?.Count > 0)
                {
                    // The title cell gets JianName with the 检验批质量验收记录 suffix.
                    var val = JianName + "检验批质量验收记录";
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianCategoryNameCellPositions?.Count > 0)
                {
                    // The bare JianName, without the suffix.
                    var val = JianName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianCategoryNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianPartCellPositions?.Count > 0)
                {
                    // InfoName, not InfoPartName, so ZheJiang's override does not change this
                    // cell.
                    var val = InfoName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianPartCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianNumberCellPositions?.Count > 0)
                {
                    // For example, JianNumber 0102 with serial 7 and auto fill on gives 0102007.
                    var val = AutoFillTableNumber ? JianTableNumber : JianNumber;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNumberCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianNumber2CellPositions?.Count > 0)
                {
                    // For example, JianNumber 0102 gives 01 here and 0102 in the four-character
                    // cells.
                    var val = JianNumberPrefix2;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNumber2CellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_jianNumber4CellPositions?.Count > 0)
                {
                    var val = JianNumberPrefix4;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _jianNumber4CellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_buNameCellPositions?.Count > 0)
                {
                    // The first path entry, or null when the path is missing.
                    var val = BuName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _buNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_ziNameCellPositions?.Count > 0)
                {
                    // The second path entry. ChongQing overrides it.
                    var val = ZiName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _ziNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_xiangNameCellPositions?.Count > 0)
                {
                    // The third path entry. ChongQing overrides it.
                    var val = XiangName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _xiangNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
                if (_buZiNameCellPositions?.Count > 0)
                {
                    // Written as is from InitModel.
                    var val = BuZiName;
                    for (int i = 0; i < cell.GetTotalSheets(); i++)
                    {
                        foreach (var cellPosition in _buZiNameCellPositions)
                        {
                            CellUtils.SetCellString(cell, new CellPosition()
                            {
                                Col = cellPosition.Col,
                                Row = cellPosition.Row,
                                Sheet = i
                            }, val);
                        }
                    }
                }
            }

            /// <summary>
            /// Only a cell that parses as a Jian gets the page marker. Pages with an empty label
            /// are skipped because the variable name would be the bare prefix.
            /// </summary>
            private static void MarkJianV41GeneratedYuanPage(AxCell cell, int sheet)
            {
                // GetJian parses the content currently loaded, which during BuildYuan is the
                // template.
                if (JianUtils.GetJian(cell) == null)
                {
                    return;
                }

                // The labels come from BuildYuan: 第1页, 第2页 and so on.
                var pageName = cell.GetSheetLabel(sheet);
                if (!string.IsNullOrEmpty(pageName))
                {
                    // For example, the label 第2页 defines a string variable named by the prefix
                    // followed by 第2页, with the value BuildYuan.
                    cell.DefineStringVar(JianV41GeneratedYuanPageMarkerPrefix + pageName, "BuildYuan");
                }
            }

            #endregion


            /// <summary>
            /// Runs after the base constructor has parsed the projects from the info table. The
            /// template is loaded here, replacing that content, before positions are read.
            /// </summary>
            public CommonYuanHandler(InitModel initData) : base(initData)
            {
                var cell = Cell;
                // The info table is replaced by the template here. Subclasses that reload it again
                // also undo the unmerge made at the end of this constructor.
                CellUtils.SetContent(cell, YuanCellContent);

                // Each column area lists one cell per page row in area order. BuildYuan checks
                // every non-empty list against the row count.
                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));
                _xmCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收项目[]"));
                // The part column, one cell per row.
                _bwCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收部位[]"));
                // The result column. Its first cell is measured for splitting at the end of this
                // constructor.
                _resultCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收情况记录[]"));
                _ysgdCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收规定[]"));
                _ysyjmcCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收依据名称[]"));
                _sgyjgdCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "施工依据规定[]"));

                // Header positions, with the named cell first, then the linked cells.
                _pageTotalCellPositions = GetLinkPositions(cell, "e140212", "总共页[]");
                _pageIndexCellPositions = GetLinkPositions(cell, "e140213", "第几页[]");
                _jianNameCellPositions = GetLinkPositions(cell, "e140202", "检验批名称[]");
                // The category cell gets the bare JianName.
                _jianCategoryNameCellPositions = GetLinkPositions(cell, "e140203", "检验批目录名称[]");
                _jianPartCellPositions = GetLinkPositions(cell, "e140204", "检验批部位[]");
                _jianNumberCellPositions = GetLinkPositions(cell, "e140205", "检验批编号[]");
                // These two have no cell variable and are found by link code alone.
                _jianNumber2CellPositions = GetLinkPositions(cell, "e140206", null);
                _jianNumber4CellPositions = GetLinkPositions(cell, "e140207", null);
                _buNameCellPositions = GetLinkPositions(cell, "e140208", "分部工程名称[]");
                _ziNameCellPositions = GetLinkPositions(cell, "e140209", "子分部工程名称[]");
                _xiangNameCellPositions = GetLinkPositions(cell, "e140210", "分项工程名称[]");
                _buZiNameCellPositions = GetLinkPositions(cell, "e140211", "分部(子分部)工程名称[]");

                // If there is no result area the split amount is 0. It only matters when SplitCell
                // is on.
                _resultCellCanSplitCellAmount = GetResultCellSplitCellAmount(cell).GetValueOrDefault();
            }

            /// <summary>
            /// Turns YuanProjects into printed rows, reloads the template, checks the row areas,
            /// copies sheet 0 into pages, writes each row and the header fields, and returns the
            /// content.
            /// </summary>
            public override byte[] BuildYuan()
            {
                // The shared cell, still holding the template loaded by the constructors.
                var cell = Cell;

                // One entry per printed row, in the order the rows are written.
                var writeItems = new List<WriteItemModel>();

                // ProjectIndex advances once per printed project; ItemIndex advances once per row.
                var projectIndex = 0;
                var itemIndex = 0;
                // Projects with no records and no full check produce no row and do not advance
                // projectIndex. ShanDong numbering therefore counts only printed projects.
                foreach (var project in YuanProjects)
                {
                    // Sampled projects have records. Full-check projects are handled in the else
                    // branch.
                    if (project.Records?.Count > 0)
                    {
                        // For example, SplitCell off gives 1, so each record gets its own row.
                        var splitAmount = GetSplitAmount(project, _resultCellCanSplitCellAmount);
                        // A non-positive split would make the chunking loop below never advance.
                        if (splitAmount <= 0)
                        {
                            // Under the common rule, SplitCell on with no result area gives 0 and
                            // stops here.
                            throw new InvalidOperationException($"{nameof(splitAmount)} error,{splitAmount}");
                        }
                        // When rows are split but the project has no random range, one row holding
                        // the default verdict replaces the per-record values. The part is taken
                        // from the first record only.
                        if (splitAmount > 1 && project.RandomSetting == null)
                        {
                            // With auto fill on, the text is the configured pass text for the
                            // item's kind.
                            var resultContent = AutoFillRandom
                                ? (project.IsPrimary
                                    ? PrimaryProjectResultDefaultContent
                                    : CommonProjectResultDefaultContent)
                                : string.Empty;
                            // CanSplit false makes WriteItem print this single row into the
                            // unsplit result cell.
                            var newX = new WriteItemModel()
                            {
                                Project = project,
                                ProjectIndex = projectIndex,
                                ItemIndex = itemIndex++,
                                SameAsAbove = false,
                                CanSplit = false,
                                Records = new List<WriteItemModel.RecordModel>()
                                {
                                    new WriteItemModel.RecordModel()
                                    {
                                        // Only the first record's part and axis are kept for this
                                        // row.
                                        PartName = project.Records.FirstOrDefault().PartName,
                                        Part = project.Records.FirstOrDefault().Part,
                                        Result = resultContent
                                    }
                                }
                            };
                            writeItems.Add(newX);
                        }
                        else
                        {
                            // Parts are dequeued in record order, so each record keeps its own
                            // part.
                            var queueParts = new Queue<string>(project.Records.Mapping(m => m.Part));

                            // Records are chunked splitAmount at a time. For example, 7 records
                            // with splitAmount 3 give rows of 3, 3 and 1. The second and third
                            // rows are marked SameAsAbove.
                            for (int l1 = 0; l1 < project.Records.Count; l1 += splitAmount)
                            {
                                // The first chunk is the project's own row. Later chunks are
                                // continuation rows.
                                var writeItem = new WriteItemModel()
                                {
                                    Project = project,
                                    ProjectIndex = projectIndex,
                                    ItemIndex = itemIndex++,
                                    SameAsAbove = l1 > 0,
                                    Records = new List<WriteItemModel.RecordModel>(),
                                    CanSplit = true
                                };
                                // For example, with 7 records and a split of 3, the last chunk
                                // holds index 6 only.
                                for (int l2 = l1; l2 < Math.Min(l1 + splitAmount, project.Records.Count); l2++)
                                {
                                    var record = project.Records[l2];
                                    // Each dequeue matches the record at index l2, so the parts
                                    // stay aligned with the results.
                                    var part = queueParts.Dequeue();
                                    writeItem.Records.Add(new WriteItemModel.RecordModel()
                                    {
                                        PartName = record.PartName,
                                        Part = part,
                                        Result = record.Result,
                                        ShowOverProof = record.ShowOverProof
                                    });
                                }

                                writeItems.Add(writeItem);
                            }
                        }

                        // Counted only for projects that produced rows.
                        projectIndex++;
                    }
                    else
                    {
                        // Zero-amount projects that are not full-check produce no row.
                        if (project.IsFullCheck)
                        {
                            var resultContent = AutoFillRandom
                                ? (project.IsPrimary
                                    ? PrimaryProjectResultDefaultContent
                                    : CommonProjectResultDefaultContent)
                                : string.Empty;
                            writeItems.Add(new WriteItemModel()
                            {
                                Project = project,
                                ProjectIndex = projectIndex,
                                ItemIndex = itemIndex++,
                                Records = new List<WriteItemModel.RecordModel>()
                                {
                                    new WriteItemModel.RecordModel()
                                    {
                                        // A full-check project prints 全数 as its part, with the
                                        // default verdict or blank.
                                        PartName = null,
                                        Part = QUANSHU,
                                        Result = resultContent,
                                        ShowOverProof = false
                                    }
                                },
                                SameAsAbove = false
                            });
                            // Full-check projects count as printed projects.
                            projectIndex++;
                        }
                    }
                }

                // The template is reloaded to discard the unmerge done while counting split cells
                // and anything the subclass constructors left.
                CellUtils.SetContent(cell, YuanCellContent);

                // Rows per page come from 编号, then 验收项目, then the subclass hook. Zero from all
                // three stops the build.
                var rows = _bhCellPositions.Count;
                // Without a number column, the name column sets the rows per page.
                if (rows == 0)
                {
                    rows = _xmCellPositions.Count;
                }
                if (rows == 0)
                {
                    // With neither column, the subclass hook decides. The base returns 0.
                    rows = GetAdditionalPageSize();
                }
                if (rows <= 0)
                {
                    // Stops the build when no row count could be found.
                    throw new BizException("该表页未配置有效的原始记录行区域变量");
                }

                // Ceiling division. With no write items pageCount is 0, yet sheet 0 is still
                // labelled and returned.
                var pageCount = (writeItems.Count + rows - 1) / rows;

                // Every configured column area must have exactly one cell per page row, or the
                // shared row index would address the wrong row.
                if ((rows != 0) &&
                    ((_bhCellPositions.Count > 0 && _bhCellPositions.Count != rows)
                    || (_xmCellPositions.Count > 0 && _xmCellPositions.Count != rows)
                    || (_bwCellPositions.Count > 0 && _bwCellPositions.Count != rows)
                    || (_resultCellPositions.Count > 0 && _resultCellPositions.Count != rows)
                    || (_ysgdCellPositions.Count > 0 && _ysgdCellPositions.Count != rows)
                    || (_ysyjmcCellPositions.Count > 0 && _ysyjmcCellPositions.Count != rows)
                    || (_sgyjgdCellPositions.Count > 0 && _sgyjgdCellPositions.Count != rows)))
                {
                    // Stops the build when a configured column has a different row count.
                    throw new BizException("该表页区域变量设置错误");
                }

                // 页数
                cell.SetSheetLabel(0, "第1页");
                // Sheet 0 is marked before copying, so the marker may be present when the copies
                // are made. Each copy is marked again under its own label.
                MarkJianV41GeneratedYuanPage(cell, 0);
                // A pageCount of 0 or 1 leaves only sheet 0.
                if (pageCount > 1)
                {
                    for (int i = 1; i < pageCount; i++)
                    {
                        // Each copy is taken from sheet 0 before any row is written, so pages
                        // start blank.
                        CommonUtils.CopySheet(cell, 0, i);
                        cell.SetSheetLabel(i, string.Format("第{0}页", i + 1));
                        MarkJianV41GeneratedYuanPage(cell, i);
                    }
                }

                // 填充数据
                for (int i = 0; i < writeItems.Count; i++)
                {
                    // Rows are written in order, and each row's sheet already exists.
                    var writeItem = writeItems[i];
                    // Item i goes to page i / rows at row i % rows. For example, item 25 with 12
                    // rows goes to page 2, row 1.
                    var pageIndex = i / rows;
                    // The zero-based row on the page, used to index every column list.
                    var pageRowIndex = i % rows;
                    // A new environment per row carries the page and row positions.
                    WriteItem(new WriteItemEnvironment()
                    {
                        Cell = cell,
                        PageCount = pageCount,
                        CurrentPageIndex = pageIndex,
                        PageRowCount = rows,
                        CurrentPageRowIndex = pageRowIndex
                    }, writeItem);
                }

                // Header fields are written last so that they reach every copied sheet.
                WriteInfo(new WriteInfoEnvironment()
                {
                    Cell = cell,
                    PageCount = pageCount
                });

                // The content after all rows and header fields are written.
                var result = CellUtils.GetContent(cell);
                return result;
            }
        }

        /// <summary>
        /// 福建
        /// </summary>
        class FuJianYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Uses the common layout unchanged.
            /// </summary>
            public FuJianYuanHandler(InitModel initData) : base(initData)
            {
            }
        }

        /// <summary>
        ///  福建2
        /// </summary>
        class FunJian2YuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Uses the common layout unchanged.
            /// </summary>
            public FunJian2YuanHandler(InitModel initData) : base(initData)
            {
            }
        }

        /// <summary>
        /// 内蒙古
        /// </summary>
        class NeiMengGuYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Uses the common layout unchanged.
            /// </summary>
            public NeiMengGuYuanHandler(InitModel initData) : base(initData)
            {
            }
        }

        /// <summary>
        /// 新疆
        /// </summary>
        class XinJiangYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Only the table number format differs from the common layout.
            /// </summary>
            public XinJiangYuanHandler(InitModel initData) : base(initData)
            {
            }

            protected override string JianTableNumber
            {
                // For example, JianNumber "0102" with serial 7 gives "C0102-007", in place of the
                // base "0102007".
                get { return ("C" + JianNumber + "-" + InfoSerialNumber.ToString("D3")); }
            }
        }

        /// <summary>
        /// 广西
        /// </summary>
        class GuangXiYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Only the table number format differs from the common layout.
            /// </summary>
            public GuangXiYuanHandler(InitModel initData) : base(initData)
            {
            }

            protected override string JianTableNumber
            {
                // The base number gets the 桂建质 prefix. For example, "0102007" becomes
                // "桂建质0102007".
                get { return ("桂建质" + base.JianTableNumber); }
            }
        }

        /// <summary>
        /// 国标
        /// </summary>
        class GuoBiaoYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Uses the common layout unchanged.
            /// </summary>
            public GuoBiaoYuanHandler(InitModel initData) : base(initData)
            {
            }
        }

        /// <summary>
        /// 湖北
        /// </summary>
        class HuBeiYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Uses the common layout unchanged.
            /// </summary>
            public HuBeiYuanHandler(InitModel initData) : base(initData)
            {
            }
        }

        /// <summary>
        /// 山西
        /// </summary>
        class ShanXiYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Its own lists for the number and result columns, separate from the base class's
            /// private ones.
            /// </summary>
            private List<CellPosition> _bhCellPositions;
            private List<CellPosition> _resultCellPositions;
            /// <summary>
            /// The column of the status cell. It stays null without a result area, or when the step
            /// right gives no position.
            /// </summary>
            private int? _statPositionCol;

            /// <summary>
            /// The template is reloaded and scanned once here, so WriteItem never re-reads
            /// variables while pages are being added.
            /// </summary>
            public ShanXiYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloading undoes the base constructor's unmerge of the first result cell before
                // the positions are read.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _resultCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "验收情况记录[]"));
                // The number column, used to blank continuation rows.
                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));

                // Without a result area the status column stays null and no status cells are
                // written.
                if (_resultCellPositions?.Count > 0)
                {
                    // The status column is found from the first result cell, and that column is
                    // used on every row.
                    var newPos = CellUtils.GetNextPosition(cell, _resultCellPositions[0],
                        CellUtils.NextPositionDirection.Right, 2);
                    // Null when no cell lies two steps to the right.
                    if (newPos != null)
                    {
                        _statPositionCol = newPos.Col;
                    }
                }
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The result column must match the page row count, because its row numbers place
                // the status cell.
                if (_resultCellPositions.Count != itemEnvironment.PageRowCount)
                {
                    // Stops the build when the result column's length differs from the page row
                    // count.
                    throw new BizException("记录列行数不一致");
                }
                // The base writes first. The steps below adjust its output.
                base.WriteItem(itemEnvironment, writeItem);
                var cell = itemEnvironment.Cell;

                // Skipped when the template has no number column.
                if (_bhCellPositions.Count > 0)
                {
                    // A new position, so this class's stored entries are left unchanged.
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    // Continuation rows leave the number blank regardless of the base output mode.
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Blank even in the WriteOriginal or 同上 modes, replacing what the base
                        // wrote.
                        CellUtils.SetCellString(cell, cellPosition, string.Empty);
                    }
                }

                if (_statPositionCol != null)
                {
                    // The row is taken from the result column at the same index, so the status
                    // lines up with the result.
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _statPositionCol.Value,
                        Row = _resultCellPositions[itemEnvironment.CurrentPageRowIndex].Row,
                    };
                    // The status cell is always written as 合格, whatever the records hold.
                    // Continuation rows merge it upward.
                    CellUtils.SetCellString(cell, cellPosition, HG);
                    // The first row of a page is not merged, so a merge never reaches back onto
                    // the previous page.
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        MergeUpCell(cell, cellPosition);
                    }
                }
            }
        }

        /// <summary>
        /// 山东
        /// </summary>
        class ShanDongYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Its own copy of the number column positions.
            /// </summary>
            private List<CellPosition> _bhCellPositions;

            public ShanDongYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));
            }

            /// <summary>
            /// Numbers rows by printed project (ProjectIndex + 1) after the base write.
            /// Continuation rows are blanked even at the top of a page.
            /// </summary>
            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The number written below replaces the base's number.
                base.WriteItem(itemEnvironment, writeItem);
                // Skipped when the template has no number column.
                if (_bhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    string val;
                    if (writeItem.SameAsAbove)
                    {
                        val = string.Empty;
                    }
                    else
                    {
                        // For example, the third printed project gets 3.
                        val = (writeItem.ProjectIndex + 1).ToString();
                    }
                    // Written even when empty, which clears any 同上 the base wrote.
                    CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, val);
                }
            }
        }

        /// <summary>
        ///  广东
        /// </summary>
        class GuangDongYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// The area names for the three extra columns this handler writes.
            /// </summary>
            private const string GUANGDONG_AREA_YSYJMC = "验收依据名称[]";
            private const string GUANGDONG_AREA_YSGD = "验收规定[]";
            private const string GUANGDONG_AREA_SGYJGD = "施工依据规定[]";

            /// <summary>
            /// Its own lists for the extra columns, read from the template in the constructor.
            /// </summary>
            private List<CellPosition> _ysyjmcCellPositions;
            private List<CellPosition> _ysgdCellPositions;
            private List<CellPosition> _sgyjgdCellPositions;
            /// <summary>
            /// A single named cell that receives the combined path text.
            /// </summary>
            private CellPosition _buZiNameCellPosition;
            /// <summary>
            /// 验收依据名称
            /// </summary>
            private string _ysyjName;
            /// <summary>
            /// 验收依据编号
            /// </summary>
            private string _ysyjNumber;

            /// <summary>
            /// The template is reloaded so the three extra column areas and the header variable
            /// come from it, not from the info table.
            /// </summary>
            public GuangDongYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded, which also undoes the base constructor's unmerge of the first result
                // cell.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _ysyjmcCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, GUANGDONG_AREA_YSYJMC));
                _ysgdCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, GUANGDONG_AREA_YSGD));
                _sgyjgdCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, GUANGDONG_AREA_SGYJGD));

                // Null when the template lacks the variable, and WriteInfo then skips it.
                _buZiNameCellPosition = CellUtils.GetCellPositionByCellVar(cell, "分部(子分部)工程名称[]");

                // The acceptance basis is split at the first 》. For example, "《规范》GB1" gives the
                // name "《规范》" and the number "GB1". Without 》 the whole text is the name.
                var ysyjContent = YsyjContent;
                // A null or empty basis leaves the name and number null. The written text then
                // becomes two slashes followed by the clause.
                if (!string.IsNullOrEmpty(ysyjContent))
                {
                    var index = ysyjContent.IndexOf("》");
                    if (index >= 0)
                    {
                        // The name includes the closing 》.
                        _ysyjName = ysyjContent.Substring(0, index + 1);
                        // The rest after 》, which may be empty.
                        _ysyjNumber = StringUtils.Substring(ysyjContent, index + 1);
                    }
                    else
                    {
                        // Without 》 the whole text is the name.
                        _ysyjName = ysyjContent;
                        _ysyjNumber = string.Empty;
                    }
                }
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // Each optional column, when present, must match the page row count before
                // anything is written.
                if (_ysyjmcCellPositions.Count > 0 && _ysyjmcCellPositions.Count != itemEnvironment.PageRowCount)
                {
                    // Stops the build before anything is written for this row.
                    throw new BizException("验收依据名称列行数不一致");
                }
                if (_ysgdCellPositions.Count > 0 && _ysgdCellPositions.Count != itemEnvironment.PageRowCount)
                {
                    throw new BizException("验收规定列行数不一致");
                }
                if (_sgyjgdCellPositions.Count > 0 && _sgyjgdCellPositions.Count != itemEnvironment.PageRowCount)
                {
                    throw new BizException("施工依据规定列行数不一致");
                }

                // The base writes the number, name, part and results first.
                base.WriteItem(itemEnvironment, writeItem);
                var cell = itemEnvironment.Cell;
                // Skipped when the template has no such column.
                if (_ysyjmcCellPositions.Count > 0)
                {
                    var ysyjmcPosition = _ysyjmcCellPositions[itemEnvironment.CurrentPageRowIndex];
                    ysyjmcPosition.Sheet = itemEnvironment.CurrentPageIndex;
                    // Written as name/number/clause. Continuation rows merge into the cell above,
                    // so the text shows once per project.
                    var ysyjmcVal = _ysyjName + "/" + _ysyjNumber + "/" + writeItem.Number;
                    // For example, name 《规范》, number GB1 and clause 5.1 give 《规范》/GB1/5.1.
                    CellUtils.SetCellString(cell, ysyjmcPosition, ysyjmcVal);
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        MergeUpCell(cell, ysyjmcPosition);
                    }
                }

                // Design requirement text is shown only for projects with a random range. Other
                // projects leave both columns empty.
                var eitherVal = writeItem.Project.RandomSetting != null ? writeItem.Project.DesignRoleContent : string.Empty;

                // Both requirement columns receive the same text.
                if (_ysgdCellPositions.Count > 0)
                {
                    var ysgdPosition = _ysgdCellPositions[itemEnvironment.CurrentPageRowIndex];
                    ysgdPosition.Sheet = itemEnvironment.CurrentPageIndex;
                    // Written even when empty, so an item without a range clears the template
                    // text.
                    CellUtils.SetCellString(cell, ysgdPosition, eitherVal);
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Continuation rows merge upward, as in the basis column.
                        MergeUpCell(cell, ysgdPosition);
                    }
                }

                if (_sgyjgdCellPositions.Count > 0)
                {
                    var sgyjgdPosition = _sgyjgdCellPositions[itemEnvironment.CurrentPageRowIndex];
                    sgyjgdPosition.Sheet = itemEnvironment.CurrentPageIndex;
                    CellUtils.SetCellString(cell, sgyjgdPosition, eitherVal);
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        MergeUpCell(cell, sgyjgdPosition);
                    }
                }
            }

            /// <summary>
            /// The combined path value is written only to the first PageCount sheets. With no items
            /// (PageCount 0), nothing is written.
            /// </summary>
            protected override void WriteInfo(WriteInfoEnvironment environment)
            {
                // The base writes every header field first, including BuZiName into this same
                // cell. The path text below then overwrites it on the first PageCount sheets.
                base.WriteInfo(environment);
                if (_buZiNameCellPosition != null)
                {
                    // For example, the path parts A, B and C give "A/B/C". A missing part becomes
                    // an empty segment.
                    var val = BuName + "/" + ZiName + "/" + XiangName;
                    for (int i = 0; i < environment.PageCount; i++)
                    {
                        CellUtils.SetCellString(environment.Cell, new CellPosition()
                        {
                            Sheet = i,
                            Col = _buZiNameCellPosition.Col,
                            Row = _buZiNameCellPosition.Row
                        }, val);
                    }
                }
            }
        }

        /// <summary>
        /// 甘肃
        /// </summary>
        class GanSuYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Its own copy of the number column positions.
            /// </summary>
            private List<CellPosition> _bhCellPositions;

            public GanSuYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The number may be blanked below.
                base.WriteItem(itemEnvironment, writeItem);
                if (_bhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Continuation rows below the first row of a page get a blank number,
                        // whatever the output mode.
                        CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///  国标市政污水厂2017
        /// </summary>
        class GuoBiaoShiZhengWuShuiChangYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Its own copy of the number column positions.
            /// </summary>
            private List<CellPosition> _bhCellPositions;

            public GuoBiaoShiZhengWuShuiChangYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The number may be blanked below.
                base.WriteItem(itemEnvironment, writeItem);
                if (_bhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Continuation rows below the first row of a page get a blank number,
                        // whatever the output mode.
                        CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///  重庆（检验批及检验批申报表、工序检查记录)
        /// </summary>
        class ChongQingYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// The number column positions.
            /// </summary>
            private List<CellPosition> _bhCellPositions;
            /// <summary>
            /// Path names fixed in the constructor and returned by the overrides below.
            /// </summary>
            private string _ziName;
            private string _xiangName;

            /// <summary>
            /// The template is reloaded so the number column is read from it.
            /// </summary>
            public ChongQingYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));

                // BuZiName decides how the path levels map.
                var buZiName = BuZiName;
                // A BuZi name without ( or （ is treated as having no sub-division. The path shifts
                // down one: ZiName becomes empty and XiangName takes the second path entry.
                if (string.IsNullOrEmpty(buZiName) || (buZiName.IndexOf("(") == -1 && buZiName.IndexOf("（") == -1))
                {
                    // For example, BuZiName 主体结构 with path [A, B] gives an empty ZiName and
                    // XiangName B.
                    _ziName = string.Empty;
                    _xiangName = base.ZiName;
                }
                else
                {
                    // For example, BuZiName 主体结构(混凝土) with path [A, B, C] gives ZiName B and
                    // XiangName C.
                    _ziName = base.ZiName;
                    _xiangName = base.XiangName;
                }
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The number may be blanked below.
                base.WriteItem(itemEnvironment, writeItem);
                if (_bhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Continuation rows below the first row of a page get a blank number.
                        CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, string.Empty);
                    }
                }
            }

            /// <summary>
            /// Read by the base WriteInfo for the 子分部 header cells.
            /// </summary>
            protected override string ZiName
            {
                get { return _ziName; }
            }

            /// <summary>
            /// Read by the base WriteInfo for the 分项 header cells.
            /// </summary>
            protected override string XiangName
            {
                get { return _xiangName; }
            }
        }

        /// <summary>
        ///  黑龙江 房建
        /// </summary>
        class HeiRongJianFangJianYuanHandler : CommonYuanHandler
        {
            #region area vars

            /// <summary>
            /// The name of the sequence-number column.
            /// </summary>
            private const string AreaXuHao = "序号[]";

            #endregion

            /// <summary>
            /// One position per page row.
            /// </summary>
            private List<CellPosition> _xhCellPositions;

            public HeiRongJianFangJianYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                // 初始化收集单元格地址
                _xhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, AreaXuHao));
            }

            /// <summary>
            /// Used by the base header writers when AutoFillTableNumber is on.
            /// </summary>
            protected override string JianTableNumber
            {
                // For example, "0102007" becomes "H0102007".
                get { return "H" + base.JianTableNumber; }
            }


            /// <summary>
            /// The sequence number uses ItemIndex, so continuation rows of one project each get
            /// their own number.
            /// </summary>
            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The sequence number is added on top.
                base.WriteItem(itemEnvironment, writeItem);
                if (_xhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _xhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _xhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    // For example, a project split into three rows after two single-row projects
                    // gets 3, 4 and 5.
                    CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, (writeItem.ItemIndex + 1).ToString());
                }
            }
        }

        /// <summary>
        ///  黑龙江 市政
        /// </summary>
        class HeiRongJianShiZhengYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// Its own copy of the number column positions.
            /// </summary>
            private List<CellPosition> _bhCellPositions;

            public HeiRongJianShiZhengYuanHandler(InitModel initData) : base(initData)
            {
                // 变量一次性扫描，避免在计数循环中修改，出现错误
                var cell = Cell;
                // Reloaded so the positions come from the template.
                CellUtils.SetContent(cell, YuanCellContent);

                _bhCellPositions =
                    CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, "编号[]"));
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes first. The number may be blanked below.
                base.WriteItem(itemEnvironment, writeItem);
                if (_bhCellPositions.Count > 0)
                {
                    var cellPosition = new CellPosition()
                    {
                        Sheet = itemEnvironment.CurrentPageIndex,
                        Col = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Col,
                        Row = _bhCellPositions[itemEnvironment.CurrentPageRowIndex].Row
                    };
                    if (itemEnvironment.CurrentPageRowIndex > 0 && writeItem.SameAsAbove)
                    {
                        // Continuation rows below the first row of a page get a blank number.
                        CellUtils.SetCellString(itemEnvironment.Cell, cellPosition, string.Empty);
                    }

                }
            }
        }

        /// <summary>
        /// Zhejiang layout. On top of the common layout, it writes combined clause-and-name text
        /// and part-and-result text into the 事项 and 说明 areas. It also fills six header digit cells
        /// and a combined title-and-number cell.
        /// </summary>
        class ZheJiangYuanHandler : CommonYuanHandler
        {
            /// <summary>
            /// A single cell for the combined title and table number.
            /// </summary>
            private const string CELLVAR_CHECK_BATCH_NAME_AND_NUMBER = "检验批名称及编号[]";
            /// <summary>
            /// The prefix for the six header digit variables, 表头编号1[] to 表头编号6[].
            /// </summary>
            private const string CELLVAR_HEADER_NUMBER_PREFIX = "表头编号";
            /// <summary>
            /// The area for each row's clause-and-name text.
            /// </summary>
            private const string AREAVAR_ITEM = "事项[]";
            /// <summary>
            /// The area for each row's part-and-result text.
            /// </summary>
            private const string AREAVAR_DESCRIPTION = "说明[]";

            /// <summary>
            /// Positions from GetAreaPositions, never null. They may be shorter than the page row
            /// count.
            /// </summary>
            private readonly List<CellPosition> _itemCellPositions;
            private readonly List<CellPosition> _descriptionCellPositions;
            private readonly CellPosition _checkBatchNameAndNumberPosition;
            /// <summary>
            /// Six entries, one per header digit, with null where the variable is missing.
            /// </summary>
            private readonly List<CellPosition> _headerNumberPositions;

            /// <summary>
            /// The info name wins over the 检验批部位 cell when it is set.
            /// </summary>
            protected override string InfoPartName
            {
                // For example, an InfoName of 一层 overrides the 检验批部位 cell text.
                get { return string.IsNullOrEmpty(InfoName) ? base.InfoPartName : InfoName; }
            }

            /// <summary>
            /// The item and description areas are read with swapped-column correction, and the six
            /// header digit cells are looked up as 表头编号1[] to 表头编号6[]. Missing cells stay as null
            /// entries.
            /// </summary>
            public ZheJiangYuanHandler(InitModel initData) : base(initData)
            {
                // Reloaded, which also undoes the base constructor's unmerge of the first result
                // cell.
                var cell = Cell;
                CellUtils.SetContent(cell, YuanCellContent);

                _itemCellPositions = GetAreaPositions(cell, AREAVAR_ITEM);
                _descriptionCellPositions = GetAreaPositions(cell, AREAVAR_DESCRIPTION);
                _checkBatchNameAndNumberPosition =
                    CellUtils.GetCellPositionByCellVar(cell, CELLVAR_CHECK_BATCH_NAME_AND_NUMBER);

                _headerNumberPositions = new List<CellPosition>();
                // Exactly six lookups, so the list always has six entries.
                for (int i = 1; i <= 6; i++)
                {
                    _headerNumberPositions.Add(CellUtils.GetCellPositionByCellVar(cell,
                        CELLVAR_HEADER_NUMBER_PREFIX + i + "[]"));
                }
            }

            /// <summary>
            /// The area may be defined right-to-left. Columns are swapped so the positions
            /// enumerate in ascending order. Returns an empty list, never null.
            /// </summary>
            private static List<CellPosition> GetAreaPositions(AxCell cell, string areaVarName)
            {
                // Starts empty, so a missing area yields an empty list.
                var positions = new List<CellPosition>();
                var area = CellUtils.GetAreaVarArea(cell, areaVarName);
                if (area != null)
                {
                    // For example, start column 8 with end column 3 becomes 3 and 8. The area
                    // object itself is changed.
                    if (area.StartCol > area.EndCol)
                    {
                        var swap = area.StartCol;
                        area.StartCol = area.EndCol;
                        area.EndCol = swap;
                    }
                    // A null result leaves the list empty.
                    var areaPositions = CellUtils.GetCellPositions(cell, area);
                    if (areaPositions != null)
                    {
                        positions.AddRange(areaPositions);
                    }
                }
                return positions;
            }

            /// <summary>
            /// The two parts are joined with a single space, and an empty side is dropped. For
            /// example, ("(5.1)", "名称") gives "(5.1) 名称", and ("", "名称") gives "名称".
            /// </summary>
            private static string JoinContent(string left, string right)
            {
                // With left empty, the result is right alone, or empty when right is also empty or
                // null.
                if (string.IsNullOrEmpty(left))
                {
                    return right ?? string.Empty;
                }
                // With right empty, the result is left alone.
                if (string.IsNullOrEmpty(right))
                {
                    return left;
                }
                return left + " " + right;
            }

            /// <summary>
            /// A clause already wrapped in half- or full-width brackets is kept. For example,
            /// "5.2.1" becomes "(5.2.1)".
            /// </summary>
            private static string FormatSpecificationClause(string number)
            {
                // No clause gives empty, and JoinContent then returns the name alone.
                if (string.IsNullOrEmpty(number))
                {
                    return string.Empty;
                }
                // A value like (5.2, with only an opening bracket, is still wrapped.
                if ((number.StartsWith("(") && number.EndsWith(")")) || (number.StartsWith("（") && number.EndsWith("）")))
                {
                    return number;
                }
                return "(" + number + ")";
            }

            /// <summary>
            /// Distinct part names, followed by the results. For example, parts A and B with
            /// results 1.2 and 1.5 give "A，B：1.2，1.5". A set InfoPartName replaces every record
            /// part.
            /// </summary>
            private string GetDescriptionContent(WriteItemModel writeItem)
            {
                // Names in first-seen order, without duplicates.
                var partNames = new List<string>();
                var resultValues = new List<string>();
                if (writeItem.Records != null)
                {
                    foreach (var record in writeItem.Records)
                    {
                        // Without InfoPartName, the axis is used, or the part name when the axis
                        // is empty.
                        var partName = string.IsNullOrEmpty(InfoPartName)
                            ? (string.IsNullOrEmpty(record.Part) ? record.PartName : record.Part)
                            : InfoPartName;
                        // Empty names are skipped.
                        if (!string.IsNullOrEmpty(partName) && !partNames.Contains(partName))
                        {
                            partNames.Add(partName);
                        }
                        // Empty results add nothing, so blank rows leave no extra separator.
                        if (!string.IsNullOrEmpty(record.Result))
                        {
                            resultValues.Add(record.Result);
                        }
                    }
                }

                // Full-width commas separate the items of both lists.
                var part = string.Join("，", partNames.ToArray());
                var result = string.Join("，", resultValues.ToArray());
                if (!string.IsNullOrEmpty(part) && !string.IsNullOrEmpty(result))
                {
                    // With both sides present, a full-width colon joins them.
                    return part + "：" + result;
                }

                // With one side present, it is returned alone, without the colon.
                return JoinContent(part, result);
            }

            /// <summary>
            /// The first six characters. For example, "01020304" gives "010203", and shorter
            /// numbers are kept whole.
            /// </summary>
            private static string GetTableNumberPrefix(string tableNumber)
            {
                // No number gives an empty prefix, so the header digit cells are cleared.
                if (string.IsNullOrEmpty(tableNumber))
                {
                    return string.Empty;
                }
                // For example, 010203（一） has more than six characters and gives 010203.
                return tableNumber.Length <= 6 ? tableNumber : tableNumber.Substring(0, 6);
            }

            /// <summary>
            /// Full-width brackets are tried first, from the first opening bracket to the last
            /// closing one. Returns the brackets with their content, or empty.
            /// </summary>
            private static string GetParenthesizedContent(string tableNumber)
            {
                if (string.IsNullOrEmpty(tableNumber))
                {
                    return string.Empty;
                }

                // For example, 010203（一） gives （一）.
                var fullWidthStart = tableNumber.IndexOf('（');
                var fullWidthEnd = tableNumber.LastIndexOf('）');
                if (fullWidthStart >= 0 && fullWidthEnd > fullWidthStart)
                {
                    return tableNumber.Substring(fullWidthStart, fullWidthEnd - fullWidthStart + 1);
                }

                // Half-width brackets are used only when no full-width pair is found.
                var halfWidthStart = tableNumber.IndexOf('(');
                var halfWidthEnd = tableNumber.LastIndexOf(')');
                if (halfWidthStart >= 0 && halfWidthEnd > halfWidthStart)
                {
                    return tableNumber.Substring(halfWidthStart, halfWidthEnd - halfWidthStart + 1);
                }

                // Without a pair of brackets, the result is empty.
                return string.Empty;
            }

            /// <summary>
            /// For example, the name X, number "010203（一）" and serial 7 give
            /// "X检验批质量验收检查用表010203007（一）".
            /// </summary>
            private string GetCheckBatchNameAndNumber()
            {
                // The raw JianNumber is used, not JianTableNumber.
                var tableNumber = JianNumber ?? string.Empty;
                var prefix = GetTableNumberPrefix(tableNumber);
                // For example, serial 7 gives 007.
                var serialNumber = InfoSerialNumber.ToString("D3");
                var parenthesizedContent = GetParenthesizedContent(tableNumber);
                // A null JianName gives the text without a name.
                return (JianName ?? string.Empty) + "检验批质量验收检查用表" + prefix + serialNumber + parenthesizedContent;
            }

            protected override void WriteItem(WriteItemEnvironment itemEnvironment, WriteItemModel writeItem)
            {
                // The base writes its columns first. The two areas below are written on top.
                base.WriteItem(itemEnvironment, writeItem);

                var rowIndexInPage = itemEnvironment.CurrentPageRowIndex;
                var pageIndex = itemEnvironment.CurrentPageIndex;
                var cell = itemEnvironment.Cell;

                // The item and description areas can be shorter than the page row count. Rows
                // beyond them are skipped rather than indexed.
                if (rowIndexInPage < _itemCellPositions.Count)
                {
                    // New positions are built, so the stored lists are not changed.
                    var itemPosition = new CellPosition()
                    {
                        Col = _itemCellPositions[rowIndexInPage].Col,
                        Row = _itemCellPositions[rowIndexInPage].Row,
                        Sheet = pageIndex
                    };
                    // For example, number 5.1 with name 标高 gives (5.1) 标高.
                    CellUtils.SetCellString(cell, itemPosition,
                        JoinContent(FormatSpecificationClause(writeItem.Number), writeItem.Name));
                }

                if (rowIndexInPage < _descriptionCellPositions.Count)
                {
                    var descPosition = new CellPosition()
                    {
                        Col = _descriptionCellPositions[rowIndexInPage].Col,
                        Row = _descriptionCellPositions[rowIndexInPage].Row,
                        Sheet = pageIndex
                    };
                    // A description of this row's records only.
                    CellUtils.SetCellString(cell, descPosition, GetDescriptionContent(writeItem));
                }
            }

            /// <summary>
            /// Used only when neither 编号 nor 验收项目 exists. When both areas are present, the shorter
            /// one sets the rows so neither is overrun.
            /// </summary>
            protected override int GetAdditionalPageSize()
            {
                // For example, 12 item cells and 10 description cells give 10 rows.
                if (_itemCellPositions.Count > 0 && _descriptionCellPositions.Count > 0)
                {
                    return Math.Min(_itemCellPositions.Count, _descriptionCellPositions.Count);
                }
                // With one area present, its length is used. With neither, the result is 0, which
                // BuildYuan rejects.
                return Math.Max(_itemCellPositions.Count, _descriptionCellPositions.Count);
            }

            /// <summary>
            /// With SplitCell on and a description area present, all of a project's records go into
            /// one row, with a minimum of 1.
            /// </summary>
            protected override int GetSplitAmount(ProjectModel project, int resultCellCanSplitCellAmount)
            {
                // With SplitCell off, or without a description area, the common rule applies.
                if (SplitCell && _descriptionCellPositions.Count > 0)
                {
                    // For example, seven records give one row of seven.
                    return Math.Max(project.Records?.Count ?? 0, 1);
                }
                // Falls back to the result-cell split count, or 1.
                return base.GetSplitAmount(project, resultCellCanSplitCellAmount);
            }

            protected override void WriteInfo(WriteInfoEnvironment environment)
            {
                // The base header fields are written first.
                base.WriteInfo(environment);

                var cell = environment.Cell;
                // The raw JianNumber is used, so AutoFillTableNumber does not affect these cells.
                var tableNumber = JianNumber ?? string.Empty;
                var prefix = GetTableNumberPrefix(tableNumber);

                for (int i = 0; i < _headerNumberPositions.Count; i++)
                {
                    var position = _headerNumberPositions[i];
                    // Missing header variables are skipped.
                    if (position == null)
                    {
                        continue;
                    }

                    // The six header cells each take one character of the prefix in order. Cells
                    // past a short prefix are cleared.
                    var value = i < prefix.Length ? prefix[i].ToString() : string.Empty;
                    // The same digit is written on every sheet.
                    for (int sheetIndex = 0; sheetIndex < cell.GetTotalSheets(); sheetIndex++)
                    {
                        CellUtils.SetCellString(cell, new CellPosition()
                        {
                            Col = position.Col,
                            Row = position.Row,
                            Sheet = sheetIndex
                        }, value);
                    }
                }

                // Skipped when the template lacks the combined variable.
                if (_checkBatchNameAndNumberPosition != null)
                {
                    // Computed once and written on every sheet.
                    var value = GetCheckBatchNameAndNumber();
                    for (int sheetIndex = 0; sheetIndex < cell.GetTotalSheets(); sheetIndex++)
                    {
                        CellUtils.SetCellString(cell, new CellPosition()
                        {
                            Col = _checkBatchNameAndNumberPosition.Col,
                            Row = _checkBatchNameAndNumberPosition.Row,
                            Sheet = sheetIndex
                        }, value);
                    }
                }
            }
        }

        #endregion
    }
}
