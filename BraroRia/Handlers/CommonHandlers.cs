/*
 * Fills an AxCell document's linked cells with text chosen by each link's Note code, and runs
 * formula models that generate random or test values and pass-rate statistics. Each Handle method
 * takes one command, walks the cell's link models from LinkUtils.GetCellLinkModels, and picks the
 * links whose note it knows. It writes the computed text through MergeLinkUtils, CellUtils or the
 * cell itself. Formula handlers parse each link's formula strings with Analyzer.AnalyzeModel and
 * execute only models whose exact type is in a filter list; a static constructor builds the test
 * list once. Handlers that compute pass rates write per-area rates before the averaged rate, and
 * some return results by setting fields on the command.
 */
using SyroRex.Bus;
using BraroRia.Commands.Common;
using System.Collections.Generic;
using System.Text;
using System;
using AxCELL50LibU;
using NortaNia;
using SyroRex.Utils;
using NortaNia.Models;
using BraroRia.Formulas;
using BraroRia.Links;
using BraroRia.BaoYan;
using BraroRia.Jians.JianUnity;
using BraroRia.Jians.JianTF;
using BraroRia.MergeLinks;
using SyroRex.Delegates;
using NortaNia.Model;

namespace BraroRia.Handlers
{
    /// <summary>
    /// The class holds no instance fields; its only shared state is the two static type lists and
    /// one constant, so one instance can serve every command type listed here.
    /// </summary>
    public class CommonHandlers :
        ICommandHandler<FillLinkDefaultContentCommand>,
        ICommandHandler<FillLinkContentCommand>,
        ICommandHandler<FillPartNameCommand>,
        ICommandHandler<FillInfoForCreatePrimaryTableCommand>,
        ICommandHandler<FillBaoYanInfoCommand>,
        ICommandHandler<FillBaoYanInfo2Command>,
        ICommandHandler<FillBydInfoCommand>,
        ICommandHandler<CreateBydDefaultDataSettingsViaDataCommand>,
        ICommandHandler<FillSerialNumberCommand>,
        ICommandHandler<FillDateTimeCommand>,
        ICommandHandler<FillBaoYanDateTimeCommand>,
        ICommandHandler<FillRandomCommand>,
        ICommandHandler<FillTestNumberCommand>,
        ICommandHandler<UpdatePZHGLCommand>,
        ICommandHandler<UpdateRandomStatInfoCommand>,
        ICommandHandler<FillCapacityCommand>
    {
        #region 将数字包上适合夹具使用的输入框

        /// <summary>
        /// 将给定的数字文本包上输入框并输出
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string TransformNumberWithFrame(string text)
        {
            // Each character is copied in turn. An ASCII digit '0' to '9' becomes one character
            // from a consecutive block of code points, in digit order, and anything else passes
            // through unchanged. For example, "07" gives two replacement characters, while in "a7"
            // the "a" is kept.
            StringBuilder sb = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '0')
                    sb.Append(((char)(0xe03f)));
                else if (c == '1')
                    sb.Append(((char)(0xe040)));
                else if (c == '2')
                    sb.Append(((char)(0xe041)));
                else if (c == '3')
                    sb.Append(((char)(0xe042)));
                else if (c == '4')
                    sb.Append(((char)(0xe043)));
                else if (c == '5')
                    sb.Append(((char)(0xe044)));
                else if (c == '6')
                    sb.Append(((char)(0xe045)));
                else if (c == '7')
                    sb.Append(((char)(0xe046)));
                else if (c == '8')
                    sb.Append(((char)(0xe047)));
                else if (c == '9')
                    sb.Append(((char)(0xe048)));
                else
                    sb.Append(c);
            }
            // Each input character maps to exactly one output character, so the result is as long
            // as the input. Callers in this class only pass the padded text of a serial number
            // that has a value.
            return sb.ToString();
        }

        #endregion

        #region 超静夹具的件容量输入位置
        /// <summary>
        /// 超静间隙夹具的件容量输入位置
        /// </summary>
        private const string JianCapacityLinkCode = "a114";
        #endregion

        #region 各种随机数的生成 This's the default settings in Formulas that should be filled without UI operation

        /// <summary>
        /// Lists the exact runtime types whose models BuildRandom executes. List.Contains compares
        /// Type objects, so a subclass of either model is not matched and is skipped.
        /// </summary>
        private static readonly List<Type> _randomFormulaTypes = new List<Type>
            {
                typeof(SinglePingDingModel),
                typeof(MultiplePingDingModel)
            };

        /// <summary>
        /// Generates random values for every link formula whose model is a SinglePingDingModel or
        /// MultiplePingDingModel. It passes the fill range, pass-percentage callback, precisions
        /// and failure display options through to each model's Execute, then recomputes the
        /// averaged pass rate.
        /// </summary>
        private void BuildRandom(AxCell cell, RandomFillingRangeType fillRange, XFunc<int> getPassPercentFunc, int randomPrecision, int randomLess2Precision, int passRateDecimalDigits, bool unPassRandomNumberShowTag, RandomFailNumberIconType randomFailNumberIconType, double noPassMultiple, CellPosition multiplePingDingPosition)
        {
            #region 为项目级链接赋予链接
            // One parameter object is built per link and shared by all formulas on that link, so
            // every formula on a link sees the same position and settings.
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                // Links without any formula text are skipped before a parameter object is
                // allocated.
                if (!CollectionUtils.HasLength(model.Formula)) continue;
                RandomExecuteParameter parm = new RandomExecuteParameter
                {
                    Cell = cell,
                    Col = model.Col,
                    Row = model.Row,
                    Sheet = model.Sheet,
                    RandomFillingRange = fillRange,
                    GetPassPercentFunc = getPassPercentFunc,
                    RandomPrecision = randomPrecision,
                    RandomLess2Precision = randomLess2Precision,
                    PassRateDecimalDigits = passRateDecimalDigits,
                    UnPassRandomNumberShowTag = unPassRandomNumberShowTag,
                    FailNumberIcon = randomFailNumberIconType,
                    NoPassMultiple = noPassMultiple,
                    MultiplePingDingPosition = multiplePingDingPosition
                };
                foreach (var f in model.Formula)
                {
                    // AnalyzeModel turns stored formula text into a model. A null result means the
                    // text was not recognised; that formula is ignored instead of stopping the
                    // whole fill.
                    var fModel = Analyzer.AnalyzeModel(f);
                    if (fModel == null) continue;
                    if (_randomFormulaTypes.Contains(fModel.GetType()))
                    {
                        fModel.Execute(parm);
                    }
                }
            }
            #endregion
            #region 合格率平均值
            // This runs after the loop because the average is derived from the individual pass
            // rates that the random models have just written; calling it first would average the
            // values present before this fill.
            SinglePingDingModel.UpdateAveratePassRate(cell, passRateDecimalDigits);
            #endregion

        }

        #endregion

        #region 测试（各种测试计算的公式的触发值根据设置指定） This's the default settings in Formulas that should be filled without UI operation

        /// <summary>
        /// Splits a code into two-character groups wrapped in dashes, so "123456" gives
        /// "-12-34-56-". The loop count is the floor of half the length, which drops an odd
        /// trailing character: "12345" gives "-12-34-". Null or empty input gives an empty string
        /// with no dashes.
        /// </summary>
        private string GetYNSZNumber(string code)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(code))
            {
                // Each pass appends a dash and then the pair that starts at index i * 2; code does
                // not change inside the loop, so the bound stays fixed.
                for (int i = 0; i < Convert.ToInt32(Math.Floor((code.Length / 2.0))); i++)
                {
                    result += "-";
                    result += StringUtils.Left(code.Substring(i * 2), 2);
                }
                // The closing dash is added only for non-empty input, so each group is enclosed on
                // both sides.
                result += "-";
            }
            return result;
        }

        /// <summary>
        /// Filled once by the static constructor and only read afterwards. ExecuteTestFormula
        /// passes it to ExecuteFormula as the filter of models to run.
        /// </summary>
        private static readonly List<Type> _testFormulaTypes = new List<Type>();

        /// <summary>
        /// Scans every type in the assembly that defines FormulaModelBase. It keeps each concrete
        /// type that derives from both FormulaModelBase and TestModelBase, so a new test model
        /// class in that assembly is picked up without being registered here. Abstract types are
        /// left out because an analyzed model instance always has a concrete runtime type, and the
        /// later Contains check compares exact types.
        /// </summary>
        static CommonHandlers()
        {
            foreach (var type in typeof(FormulaModelBase).Assembly.GetTypes())
            {
                if (!type.IsAbstract)
                {
                    if (typeof(FormulaModelBase).IsAssignableFrom(type))
                    {
                        if (typeof(TestModelBase).IsAssignableFrom(type))
                        {
                            _testFormulaTypes.Add(type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 测试单元格公式
        /// </summary>
        /// <param name="cell"></param>

        private void ExecuteTestFormula(AxCell cell)
        {
            #region 为指定类型的公式生成随机数填充
            // Only formula models whose exact runtime type was collected by the static constructor
            // are executed.
            ExecuteFormula(cell, _testFormulaTypes);
            #endregion
        }

        /// <summary>
        /// Walks links and formulas the same way as BuildRandom, but with a plain ExecuteParameter
        /// that carries only the cell and position, and with the allowed types supplied by the
        /// caller.
        /// </summary>
        private void ExecuteFormula(AxCell cell, List<Type> limitedFormulaTypes)
        {
            #region 为项目级链接赋予链接
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (!CollectionUtils.HasLength(model.Formula)) continue;
                ExecuteParameter parm = new ExecuteParameter
                {
                    Cell = cell,
                    Col = model.Col,
                    Row = model.Row,
                    Sheet = model.Sheet,
                };
                foreach (var f in model.Formula)
                {
                    var fModel = Analyzer.AnalyzeModel(f);
                    if (fModel == null) continue;
                    // The filter is an exact type comparison, so the list must hold concrete
                    // types; the static constructor ensures this for the test list.
                    if (limitedFormulaTypes.Contains(fModel.GetType()))
                    {
                        fModel.Execute(parm);
                    }
                }
            }
            #endregion
        }

        #endregion



        #region Implements of ICommandHanlder<FillLinkDefaultContentCommand>

        /// <summary>
        /// 向单元格里提前填入链接的默认值
        /// </summary>
        /// <param name="command"></param>
        public void Handle(FillLinkDefaultContentCommand command)
        {
            // Only links with a non-empty note on a writable cell are considered, and the note
            // prefix chooses the fill rule below.
            AxCell cell = command.Cell;
            bool allFill = command.AllFill;
            int? sheet = command.LimitedSheet;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                // When LimitedSheet is set, links on other sheets are skipped; null means every
                // sheet is processed.
                if (sheet.HasValue && model.Sheet != sheet.Value)
                {
                    continue;
                }
                string note = model.Note;
                if (string.IsNullOrEmpty(note)) continue;

                //链接单元格不能填充默认值
                if (CellUtils.GetInputType(cell, model.Sheet, model.Col, model.Row) == InputType.Readonly)
                    continue;

                // Current content with carriage returns, line feeds and spaces removed, so a cell
                // holding only whitespace counts as empty. A null cell string is treated as empty.
                string cont = (cell.GetCellString(model.Col, model.Row, model.Sheet) ?? string.Empty)
                    .Replace("\r", "")
                    .Replace("\n", "")
                    .Replace(" ", "");

                // Notes starting with "a" (any case) are filled when the cell is empty, or when
                // AllFill is set, which overwrites existing text. The capacity link code is
                // excluded in both cases and left untouched.
                if (note.StartsWith("a", StringComparison.OrdinalIgnoreCase))
                {
                    if (note != JianCapacityLinkCode)
                    {
                        // Example: with AllFill false, a cell holding " \r\n" counts as empty and
                        // is filled, while a cell holding "12" keeps its text.
                        if (string.IsNullOrEmpty(cont) | allFill)
                        {
                            // The value comes from the command's callback keyed by the note, so
                            // the caller decides the default for each link code.
                            var value = command?.GetLinkFirstValueFunc.Invoke(note);
                            MergeLinkUtils.SetCellString(cell, model.Position, value);
                        }
                    }
                }
                else if (note.StartsWith("d1", StringComparison.OrdinalIgnoreCase))
                {
                    // Notes starting with "d1" are never overwritten: AllFill is ignored here and
                    // only empty cells receive the default.
                    if (string.IsNullOrEmpty(cont))
                    {
                        var value = command?.GetLinkFirstValueFunc.Invoke(note);
                        MergeLinkUtils.SetCellString(cell, model.Position, value);
                    }
                }
            }

        }

        #endregion

        #region Implements of ICommandHanlder<FillLinkContentCommand>

        /// <summary>
        /// 填充链接内容
        /// </summary>
        /// <param name="command"></param>
        public void Handle(FillLinkContentCommand command)
        {
            // Writes Content into every writable link whose note equals LinkCode; read-only link
            // cells are skipped, as in the default fill.
            AxCell cell = command.Cell;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                string note = model.Note;
                if (string.IsNullOrEmpty(note)) continue;

                //链接单元格不能填充默认值
                if (CellUtils.GetInputType(cell, model.Sheet, model.Col, model.Row) == InputType.Readonly)
                    continue;

                // The comparison is ordinal and case-sensitive, unlike the case-insensitive prefix
                // checks used for default filling.
                if (note == command.LinkCode)//项目级链接
                {
                    MergeLinkUtils.SetCellString(cell, model.Position, command.Content);
                }
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillPartNameCommand>

        /// <summary>
        /// 向单元格里填充部件名称
        /// </summary>
        /// <param name="command">参数</param>
        public void Handle(FillPartNameCommand command)
        {
            // Writes part-name text for three fixed note codes and leaves links with other notes
            // unchanged. Read-only state is not checked here.
            AxCell cell = command.Cell;
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;
                if (model.Note == "e3")//项目级链接
                {
                    // A null PartName writes an empty string rather than leaving the old text.
                    cell.SetCellString(model.Col, model.Row, model.Sheet, command.PartName ?? string.Empty);
                }
                else if (model.Note == "e12")
                {
                    // When the callback is missing, nothing is written for e12 and the existing
                    // text stays.
                    if (command.GetProjectInfoFbfxBuZiName != null)
                    {
                        string s = string.Empty;
                        // A null PartName clears the cell to an empty string even though the
                        // callback exists. Otherwise the callback result is put in front of the
                        // part name, and a null callback result adds nothing to the concatenation.
                        if (command.PartName != null)
                        {
                            s = command.GetProjectInfoFbfxBuZiName?.Invoke() +
                                command.PartName;
                        }
                        cell.SetCellString(model.Col, model.Row, model.Sheet, s);
                    }
                }
                else if (model.Note == "e902")
                {
                    if (command.PrimaryWorkNameDataSettingsModel != null)
                    {
                        // Each half falls back from the user value to its default. For example,
                        // PartNameDefault "A" with AdditionalContent null and
                        // AdditionalContentDefault "B" gives "AB". If every piece is null the cell
                        // gets an empty string, because C# concatenation treats null as empty.
                        var s = (command.PrimaryWorkNameDataSettingsModel.PartNameDefault ??
                                 command.PrimaryWorkNameDataSettingsModel.PartNameDefaultEmpty) +
                                (command.PrimaryWorkNameDataSettingsModel.AdditionalContent ??
                                 command.PrimaryWorkNameDataSettingsModel.AdditionalContentDefault);
                        cell.SetCellString(model.Col, model.Row, model.Sheet,
                            s);
                    }
                }
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillInfoForCreatePrimaryTableCommand>

        /// <summary>
        /// Fills the link codes needed when a primary table is created. The flag f marks whether
        /// the note was recognised: links with other notes keep their content, and recognised ones
        /// get the computed text or an empty string.
        /// </summary>
        public void Handle(FillInfoForCreatePrimaryTableCommand command)
        {
            AxCell cell = command.Cell;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;

                string s;
                bool f = true;
                switch (model.Note)
                {
                    case "e60101"://项目分类名
                        s = command.GetProjectInfoFbfxName?.Invoke();
                        break;
                    case "e12"://部件名称
                        // Unlike FillPartName, the prefix and part name are joined without null
                        // checks, so null pieces become empty text.
                        s = command.GetProjectInfoFbfxBuZiName?.Invoke() + command.PartName;
                        break;
                    case "e60207":
                        // The callback's number is reformatted into dash-separated two-character
                        // groups by GetYNSZNumber.
                        s = GetYNSZNumber(command.GetProjectInfoFbfxNumber?.Invoke());
                        break;
                    case "e902":
                        // Without settings the plain part name is used; with settings, the same
                        // fallback chain as in FillPartName builds the text.
                        if (command.PrimaryWorkNameDataSettingsModel == null)
                        {
                            s = command.PartName;
                        }
                        else
                        {
                            s = (command.PrimaryWorkNameDataSettingsModel.PartNameDefault ??
                                command.PrimaryWorkNameDataSettingsModel.PartNameDefaultEmpty) +
                                (command.PrimaryWorkNameDataSettingsModel.AdditionalContent ??
                                 command.PrimaryWorkNameDataSettingsModel.AdditionalContentDefault);
                        }

                        break;
                    default:
                        f = false;
                        s = null;
                        break;
                }
                if (f)
                {
                    // s ?? string.Empty turns a null from any callback into an empty cell.
                    MergeLinkUtils.SetCellString(cell, model.Position, s ?? string.Empty);
                }
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillSerialNumberCommand>

        /// <summary>
        /// 向单元格里填充流水号
        /// </summary>
        /// <param name="command"></param>
        public void Handle(FillSerialNumberCommand command)
        {
            // Writes the serial number in several layouts chosen by note code: padded text, digits
            // passed through TransformNumberWithFrame, single decimal digits, or a prefix taken
            // from a cell variable.
            AxCell cell = command.Cell;
            var links = LinkUtils.GetCellLinkModels(cell);

            foreach (var model in links)
            {
                if (string.IsNullOrEmpty(model.Note)) continue;
                bool f = true;
                string s;
                switch (model.Note)
                {
                    case "e40101":
                        // PadLeft only widens: serial 7 gives "07" and serial 123 stays "123". A
                        // null serial makes s null, which is written as an empty string below.
                        s = command.SerialNumber?.ToString().PadLeft(2, '0');
                        break;
                    case "e40102":
                        s = command.SerialNumber?.ToString().PadLeft(3, '0');
                        break;
                    case "e40103":
                        // A width of one never adds zeros, so the serial is written as plain text.
                        s = command.SerialNumber?.ToString().PadLeft(1, '0');
                        break;
                    case "e40401":
                        // Serial 5 is padded to "05" and each digit is then replaced by its mapped
                        // character; the HasValue check keeps a null serial away from the
                        // transform.
                        s = command.SerialNumber.HasValue ? TransformNumberWithFrame(command.SerialNumber.ToString().PadLeft(2, '0')) : null;
                        break;
                    case "e40402":
                        s = command.SerialNumber.HasValue ? TransformNumberWithFrame(command.SerialNumber.ToString().PadLeft(3, '0')) : null;
                        break;
                    case "e40301":
                        // The e403xx codes each pick one decimal digit, from e40301 for ones up to
                        // e40308 for ten-millions, using value % 10^k / 10^(k-1). For serial 1234,
                        // e40302 gives 1234 % 100 / 10 = 3 and e40305 gives 1234 % 100000 / 10000
                        // = 0, so positions beyond the number's length show "0". The lifted
                        // nullable operators give null for a null serial.
                        s = (command.SerialNumber % 10)?.ToString();
                        break;
                    case "e40302":
                        s = (command.SerialNumber % 100 / 10)?.ToString();
                        break;
                    case "e40303":
                        s = (command.SerialNumber % 1000 / 100)?.ToString();
                        break;
                    case "e40304":
                        s = (command.SerialNumber % 10000 / 1000)?.ToString();
                        break;
                    case "e40305":
                        s = (command.SerialNumber % 100000 / 10000)?.ToString();
                        break;
                    case "e40306":
                        s = (command.SerialNumber % 1000000 / 100000)?.ToString();
                        break;
                    case "e40307":
                        s = (command.SerialNumber % 10000000 / 1000000)?.ToString();
                        break;
                    case "e40308":
                        s = (command.SerialNumber % 100000000 / 10000000)?.ToString();
                        break;
                    case "e71101":
                    case "e71102":
                        // The value is the variable "infonum_velnoren_bianma" followed by the
                        // serial number. "e71101" uses two digits and "e71102" uses three, so
                        // serial 7 gives the variable plus "07" or "007".
                        string infoH = cell.GetStringVarContent("infonum_velnoren_bianma");
                        // A null serial leaves only the variable's content, with no number after
                        // it.
                        string one = command.SerialNumber == null ? string.Empty :
                            (model.Note == "e71101" ? command.SerialNumber.Value.ToString("D2") : command.SerialNumber.Value.ToString("D3"));
                        s = infoH + one;
                        break;
                    default:
                        // Unknown notes set f to false so their cells are not written.
                        f = false;
                        s = null;
                        break;
                }

                if (f)
                {
                    MergeLinkUtils.SetCellString(cell, model.Position, s ?? string.Empty);
                }
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillBaoYanInfoCommand>
        /// <summary>
        /// 工作部件
        /// </summary>
        /// <param name="command"></param>
        public void Handle(FillBaoYanInfoCommand command)
        {
            // Fills table name, work name and table title links. Whether each one is filled
            // depends on the BaoYan settings read from the cell.
            AxCell cell = command.Cell;
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;

                string s;
                bool f = true;
                // The settings are read from the cell once per link, including for links whose
                // note is not handled below.
                var tempSettings = BaoYanModel.GetBaoYanSetting(cell);

                switch (model.Note)
                {
                    case "e901":
                        // For e901, missing settings still fill the plain table name. Settings
                        // with TableNameAutoFill append the configured suffix. Settings with it
                        // turned off leave the cell as it is.
                        if (tempSettings == null)
                        {
                            s = command.GetTableNameFunc?.Invoke();
                        }
                        else if (tempSettings.TableNameAutoFill)
                        {
                            s = command.GetTableNameFunc?.Invoke() + tempSettings.TableNameAutoFillSubffix;
                        }
                        else
                        {
                            f = false;
                            s = null;
                        }

                        break;
                    case "e902":
                        // For e902 the order is reversed: missing settings leave the cell alone,
                        // and only WorkNameAutoFill writes part, then table name, then suffix.
                        if (tempSettings == null)
                        {
                            f = false;
                            s = null;
                        }
                        else if (tempSettings.WorkNameAutoFill)
                        {
                            s = command.GetPartFunc?.Invoke() + command.GetTableNameFunc?.Invoke() + tempSettings.WorkNameAutoFillSubffix;
                        }
                        else
                        {
                            f = false;
                            s = null;
                        }
                        break;
                    case "e903":
                        // The title is written only when FillTableTitle is set; a null TableTitle
                        // then writes an empty string.
                        if (command.FillTableTitle)
                        {
                            s = command.TableTitle;
                        }
                        else
                        {
                            f = false;
                            s = null;
                        }
                        break;
                    default:
                        f = false;
                        s = null;
                        break;
                }
                if (f)
                {
                    MergeLinkUtils.SetCellString(cell, model.Position, s ?? string.Empty);
                }
            }
        }
        #endregion

        #region Implements of ICommandHanlder<FillBaoYanInfo2Command>

        /// <summary>
        /// A variant of the BaoYan fill that ignores settings. e901 and e902 are always written
        /// from the callbacks, and only the title depends on FillTableTitle.
        /// </summary>
        public void Handle(FillBaoYanInfo2Command command)
        {
            AxCell cell = command.Cell;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;
                string s;
                bool f = true;
                switch (model.Note)
                {
                    case "e901":
                        s = command.GetTableNameFunc?.Invoke() ?? "";
                        break;
                    case "e902":
                        // Part and table name are joined with no separator; with both callbacks
                        // null the cell gets an empty string.
                        s = command.GetPartFunc?.Invoke() + command.GetTableNameFunc?.Invoke();
                        break;
                    case "e903"://表格标题
                        if (command.FillTableTitle)
                            s = command.TableTitle;
                        else
                        {
                            f = false;
                            s = null;
                        }
                        break;
                    default:
                        f = false;
                        s = null;
                        break;
                }
                if (f)
                {
                    MergeLinkUtils.SetCellString(cell, model.Position, s ?? string.Empty);
                }
            }
        }

        #endregion

        #region ICommandHanlder<CreateBydDefaultDataSettingsViaDataCommand>
        /// <summary>
        /// 创建变压器试验数据的默认值
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateBydDefaultDataSettingsViaDataCommand command)
        {
            // A new result is created on every call and both settings start as null, so a caller
            // can tell which settings object was created by checking for null.
            command.ReturnResult = new CreateBydDefaultDataSettingsViaDataCommand.ResultModel();
            command.ReturnResult.BydWorkNameDataSettings = null;
            command.ReturnResult.BydTableNameDataSettings = null;

            // Only when empty work-name settings can be created from the cell are they filled with
            // a form type and the defaults from the project info names.
            if (BydWorkNameDataSettings.CreateBydEmptyDataSettings(command.ParamModel.Cell, out var bydWorkNameDataSettings))
            {
                // The form type is decided from the two names, and FillBydInfo later uses it to
                // choose which parts make up the work name.
                bydWorkNameDataSettings.formType = BydWorkNameDataSettings.ConfirmWorkNameSettingFormType(command.ParamModel.FbfxNameFromInfo, command.ParamModel.PartNameFromInfo);
                bydWorkNameDataSettings.TableNameDefault = command.ParamModel.FbfxNameFromInfo;
                bydWorkNameDataSettings.PartNameDefault = command.ParamModel.PartNameFromInfo;
                command.ReturnResult.BydWorkNameDataSettings = bydWorkNameDataSettings;
            }

            if (BydTableNameDataSettings.CreateBydEmptyDataSettings(command.ParamModel.Cell, out var bydTableNameDataSettings))
            {
                // Table-name settings always get the form with table name and additional content.
                bydTableNameDataSettings.FormType = TableNameSettingFormType.TableNameSettingsWithTableNameAndAdditionalContentForm;
                bydTableNameDataSettings.TableNameDefault = command.ParamModel.FbfxNameFromInfo;
                command.ReturnResult.BydTableNameDataSettings = bydTableNameDataSettings;
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillBydInfoCommand>

        /// <summary>
        /// Fills the e901 to e903 links from the settings objects on the command. A null settings
        /// object leaves its link untouched.
        /// </summary>
        public void Handle(FillBydInfoCommand command)
        {
            AxCell cell = command.Cell;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;
                string s = null;
                bool f;

                //变压器试验相关
                switch (model.Note)
                {
                    case "e901":
                        if (command.BydTableNameDataSettingsModel == null)
                        {
                            f = false;
                        }
                        else
                        {
                            f = true;
                            // The fill type chooses the source: NeverSet uses only defaults,
                            // AutoFill prefers the user's table name over its default, and
                            // ManualInput uses the typed text. A FillType outside these three
                            // leaves s null; because f is already true, an empty string is
                            // written.
                            switch (command.BydTableNameDataSettingsModel.FillType)
                            {
                                case BydDataSettingsFillModeType.NeverSet:
                                    // Example: TableNameDefault "X" with AdditionalContentDefault
                                    // "Y" gives "XY". Under AutoFill, TableName null with
                                    // AdditionalContent "Z" gives "XZ".
                                    s = command.BydTableNameDataSettingsModel.TableNameDefault +
                                        command.BydTableNameDataSettingsModel.AdditionalContentDefault;
                                    break;
                                case BydDataSettingsFillModeType.AutoFill:
                                    s = (command.BydTableNameDataSettingsModel.TableName ?? command.BydTableNameDataSettingsModel.TableNameDefault) +
                                        command.BydTableNameDataSettingsModel.AdditionalContent;
                                    break;
                                case BydDataSettingsFillModeType.ManualInput:
                                    s = command.BydTableNameDataSettingsModel.ManualInputText ?? command.BydTableNameDataSettingsModel.ManualInputTextDefault ??
                                        "";
                                    break;
                            }
                        }

                        break;
                    case "e902":
                        if (command.BydWorkNameDataSettingsModel == null)
                        {
                            f = false;
                        }
                        else
                        {
                            f = true;
                            switch (command.BydWorkNameDataSettingsModel.FillType)
                            {
                                case BydDataSettingsFillModeType.NeverSet:
                                    // In NeverSet mode only default values are combined. The form
                                    // type decides which parts appear: all three, part name plus
                                    // additional content, or table name plus additional content.
                                    switch (command.BydWorkNameDataSettingsModel.formType)
                                    {
                                        case WorkNameSettingFormType.WorkNameSettingsWithAllForm:
                                            s = (command.BydWorkNameDataSettingsModel.PartNameDefault ??
                                                 command.BydWorkNameDataSettingsModel.PartNameDefaultEmpty)
                                                + command.BydWorkNameDataSettingsModel.TableNameDefault
                                                + command.BydWorkNameDataSettingsModel.AdditionalContentDefault;
                                            break;
                                        case WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm:
                                            s = (command.BydWorkNameDataSettingsModel.PartNameDefault ??
                                                 command.BydWorkNameDataSettingsModel.PartNameDefaultEmpty)
                                                + command.BydWorkNameDataSettingsModel.AdditionalContentDefault;
                                            break;
                                        case WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm:
                                            s = command.BydWorkNameDataSettingsModel.TableNameDefault +
                                                command.BydWorkNameDataSettingsModel.AdditionalContentDefault;
                                            break;
                                    }
                                    break;
                                case BydDataSettingsFillModeType.AutoFill:
                                    // AutoFill uses the same three layouts, but each part prefers
                                    // the user value and falls back to its default. The part name
                                    // still comes from PartNameDefault, then PartNameDefaultEmpty.
                                    switch (command.BydWorkNameDataSettingsModel.formType)
                                    {
                                        case WorkNameSettingFormType.WorkNameSettingsWithAllForm:
                                            s = (command.BydWorkNameDataSettingsModel.PartNameDefault ??
                                                 command.BydWorkNameDataSettingsModel.PartNameDefaultEmpty)
                                                + (command.BydWorkNameDataSettingsModel.TableName ??
                                                   command.BydWorkNameDataSettingsModel.TableNameDefault)
                                                + (command.BydWorkNameDataSettingsModel.AdditionalContent ??
                                                   command.BydWorkNameDataSettingsModel.AdditionalContentDefault);
                                            break;
                                        case WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm:
                                            s = (command.BydWorkNameDataSettingsModel.PartNameDefault ??
                                                 command.BydWorkNameDataSettingsModel.PartNameDefaultEmpty)
                                                + (command.BydWorkNameDataSettingsModel.AdditionalContent ?? command.BydWorkNameDataSettingsModel.AdditionalContentDefault);
                                            break;
                                        case WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm:
                                            s = (command.BydWorkNameDataSettingsModel.TableName ??
                                                 command.BydWorkNameDataSettingsModel.TableNameDefault) + (command.BydWorkNameDataSettingsModel.AdditionalContent ?? command.BydWorkNameDataSettingsModel.AdditionalContentDefault);
                                            break;
                                    }
                                    break;
                                case BydDataSettingsFillModeType.ManualInput:
                                    // Manual text falls back to its default and then to an empty
                                    // string.
                                    s = command.BydWorkNameDataSettingsModel.ManualInputText ??
                                        command.BydWorkNameDataSettingsModel.ManualInputTextDefault ?? "";
                                    break;
                            }
                        }

                        break;
                    case "e903":
                        if (command.FillTableTitle)
                        {
                            s = command.TableTitle;
                            f = true;
                        }
                        else
                        {
                            f = false;
                            s = null;
                        }
                        break;
                    default:
                        // Unknown notes leave f false, so the cell is not written.
                        f = false;
                        break;
                }
                if (f)
                {
                    MergeLinkUtils.SetCellString(cell, model.Position, s ?? string.Empty);
                }
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillDateTimeCommand>

        public void Handle(FillDateTimeCommand command)
        {
            // A null DateTime on the command means the current local time is used.
            DateTime dt = command.DateTime ?? DateTime.Now;
            AxCell cell = command.Cell;
            int? sheet = command.LimitedSheet;
            // Counts the cells actually written; the count goes back to the caller through
            // ReturnFillAmount.
            int one = 0;

            #region 只要链接时间类型对上就填入
            var tempLinkModelArray = LinkUtils.GetCellLinkModels(cell);
            foreach (var model in tempLinkModelArray)
            {
                if (sheet.HasValue && model.Sheet != sheet.Value)
                {
                    continue;
                }
                // Only e1 cells are considered, and only when they are empty or hold just the
                // placeholder "年月日" after ClearSpaceAndMore. A date already entered is kept and
                // not counted.
                if (model.Note == "e1")
                {
                    string s = StringUtils.ClearSpaceAndMore(cell.GetCellString(model.Col, model.Row, model.Sheet));
                    if (s == "年月日" || string.IsNullOrEmpty(s))
                    {
                        // The yyyy年MM月dd日 format zero-pads month and day to two digits.
                        cell.SetCellString(model.Col, model.Row, model.Sheet, dt.ToString("yyyy年MM月dd日"));
                        one++;
                    }
                }
            }
            #endregion

            command.ReturnFillAmount = one;
        }


        #endregion

        #region Implements of ICommandHanlder<FillBaoYanDateTimeCommand>

        public void Handle(FillBaoYanDateTimeCommand command)
        {
            // Unlike FillDateTime, a null date is not replaced by the current time but by a blank
            // template, and existing content is always overwritten.
            DateTime? dt = command.DateTime;
            AxCell cell = command.Cell;
            int one = 0;

            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                // Both note codes are treated the same way, and there is no sheet filter here.
                if (model.Note == "e13" || model.Note == "edw001001001001")
                {
                    if (dt != null)
                    {
                        cell.SetCellString(model.Col, model.Row, model.Sheet, dt.Value.ToString("yyyy年MM月dd日"));
                    }
                    else
                    {
                        cell.SetCellString(model.Col, model.Row, model.Sheet, "  年  月  日");
                    }
                    // Every matching link is counted, whether a date or the blank template was
                    // written.
                    one++;
                }
            }
            command.ReturnFillAmount = one;
        }


        #endregion

        #region Implements of ICommandHanlder<FillRandomCommand>

        /// <summary>
        /// Runs the ordinary random formulas first. Then, if the cell passes one of the two Jian
        /// checks, the matching Jian handler builds its project data. At most one of the two Jian
        /// branches runs.
        /// </summary>
        public void Handle(FillRandomCommand command)
        {
            #region 填充普通公式的随机数
            BuildRandom(command.Cell, command.FillRange, command.GetPassPercentFunc, command.RandomDecimalDigits, command.Less2RandomDecimalDigits
                , command.PassRateDecimalDigits, command.UnPassRandomNumberShowTag, command.RandomFailNumberIcon, command.NoPassMultiple, command.MultiplePingDingPosition);
            #endregion

            #region 填充夹具项的随机数
            // JianUtils is checked before JianTFUtils, so a cell recognised by both is handled
            // only by the first branch.
            if (JianUtils.IsJian(command.Cell))
            {
                var iJian = JianUtils.GetJian(command.Cell);
                if (iJian != null)
                {
                    JianV41CommandHanlders.BuildRange range;
                    // The command's fill range is translated into the Jian handler's own enum: All
                    // to Full, HasValueCells to HasContext, SelectedCells to Selected. Any other
                    // value throws, after BuildRandom has already filled the ordinary formulas.
                    switch (command.FillRange)
                    {
                        case RandomFillingRangeType.All:
                            range = JianV41CommandHanlders.BuildRange.Full;
                            break;
                        case RandomFillingRangeType.HasValueCells:
                            range = JianV41CommandHanlders.BuildRange.HasContext;
                            break;
                        case RandomFillingRangeType.SelectedCells:
                            range = JianV41CommandHanlders.BuildRange.Selected;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(command.FillRange));
                    }
                    JianV41CommandHanlders.BuildProjectData(range, command.Cell, iJian, true, command.GetPassPercentFunc, command.CheckRecordFormatContent, command.RandomDecimalDigits, command.Less2RandomDecimalDigits,
                        command.UnPassRandomNumberShowTag, command.RandomFailNumberIcon, command.JianCheckRecordAllCapacityFormat, command.JianCheckResultFormat,
                        command.PrimaryCheckRecordAllFormat, command.GeneralCheckRecordAllFormat, command.PrimaryCheckResultAllFormat, command.GeneralCheckResultAllFormat,
                        command.PrimaryCheckRecordFormat, command.GeneralCheckRecordFormat, command.PrimaryCheckResultFormat, command.GeneralCheckResultFormat,
                        command.PrimaryUnCheckResult, command.GeneralUnCheckResult, true, false);
                }
            }
            #endregion
            #region 填充TF绝缘夹具项的随机数
            else if (JianTFUtils.IsJian(command.Cell))
            {
                var iJian = JianTFUtils.GetJian(command.Cell);
                {
                    JianTFCommandHanlders.BuildRange range;
                    // Uses the same range mapping as the JianUtils branch, into the TF handler's
                    // enum.
                    switch (command.FillRange)
                    {
                        case RandomFillingRangeType.All:
                            range = JianTFCommandHanlders.BuildRange.Full;
                            break;
                        case RandomFillingRangeType.HasValueCells:
                            range = JianTFCommandHanlders.BuildRange.HasContext;
                            break;
                        case RandomFillingRangeType.SelectedCells:
                            range = JianTFCommandHanlders.BuildRange.Selected;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(command.FillRange));
                    }
                    // The TF path takes its own record format and separate qualified-percent
                    // callbacks for primary and common projects, not GetPassPercentFunc.
                    JianTFCommandHanlders.BuildProjectData(range, command.Cell, iJian, true, command.TFCheckRecordFormatContent, command.GetTFPrimaryProjectQualifiedPercentFunc, command.GetTFCommonProjectQualifiedPercentFunc, false);
                }
            }
            #endregion
        }

        #endregion

        #region Implements of ICommandHanlder<FillTestNumberCommand>

        /// <summary>
        /// Runs, through ExecuteTestFormula, every link formula whose model type is a concrete
        /// TestModelBase subclass.
        /// </summary>
        public void Handle(FillTestNumberCommand command)
        {
            #region 生成测试数据
            ExecuteTestFormula(command.Cell);
            #endregion
        }

        #endregion

        #region Implements of ICommandHanlder<UpdateRandomStatInfoCommand>

        /// <summary>
        /// Recomputes pass-rate statistics from values already in the cell, without generating new
        /// numbers, and then refreshes the average.
        /// </summary>
        public void Handle(UpdateRandomStatInfoCommand command)
        {
            AxCell cell = command.Cell;

            #region 统计
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (!CollectionUtils.HasLength(model.Formula)) continue;
                //执行原始记录的公式
                foreach (var formula in model.Formula)
                {
                    var fModel = Analyzer.AnalyzeModel(formula);
                    // Pattern matching on the analyzed model: a null model skips to the next
                    // formula, and a single model always updates its area. A multiple model
                    // updates only under the checkbox condition, and any other model type matches
                    // no case and is ignored.
                    switch (fModel)
                    {
                        case null:
                            continue;
                        case SinglePingDingModel singlePingDingModel:
                        {
                            // The area is copied from the model's sheet and start and end
                            // coordinates, and it is passed along with the model's AllowMinValue
                            // and AllowMaxValue.
                            var area = new CellArea {Sheet = singlePingDingModel.Sheet, StartCol = singlePingDingModel.StartCol, StartRow = singlePingDingModel.StartRow, EndCol = singlePingDingModel.EndCol, EndRow = singlePingDingModel.EndRow};
                            SinglePingDingModel.UpdateStatInfo(cell, area, singlePingDingModel.AllowMinValue, singlePingDingModel.AllowMaxValue, command.PassRateDecimalDigits);
                    
                            break;
                        }
                        // A MultiplePingDingModel counts only when the link's own cell is a
                        // checkbox, and its statistics update only while that box is checked in
                        // editing. A link that is not a checkbox matches no case.
                        case MultiplePingDingModel _ when (CellType)cell.GetCellType(model.Col, model.Row, model.Sheet) == CellType.CheckBox:
                            if (cell.GetCheckStatusInEditing(model.Col, model.Row, model.Sheet))
                            {
                                var multiplePingDingModel = (MultiplePingDingModel)fModel;
                                var area = new CellArea {Sheet = multiplePingDingModel.Sheet, StartCol = multiplePingDingModel.StartCol, StartRow = multiplePingDingModel.StartRow, EndCol = multiplePingDingModel.EndCol, EndRow = multiplePingDingModel.EndRow};
                                // Multiple models reuse SinglePingDingModel.UpdateStatInfo, so
                                // both kinds write their statistics through the same routine.
                                SinglePingDingModel.UpdateStatInfo(cell, area, multiplePingDingModel.AllowMinValue, multiplePingDingModel.AllowMaxValue, command.PassRateDecimalDigits);
                            }
                            break;
                    }
                }
            }
            #endregion

            #region 平均合格率
            // Runs after the loop so the average reflects the per-area rates just updated.
            SinglePingDingModel.UpdateAveratePassRate(cell, command.PassRateDecimalDigits);
            #endregion
        }

        #endregion

        #region Implements of ICommandHanlder<UpdatePZHGLCommand>

        /// <summary>
        /// Averages the single pass-rate cells and writes the result as a percentage into the
        /// average cell; both are located through cell variable names.
        /// </summary>
        public void Handle(UpdatePZHGLCommand command)
        {
            var cell = command.Cell;
            //先获取出需要填充的平均合格率的位置
            var position = CellUtils.GetCellPositionByCellVar(cell, "平均合格率位置[0]");
            // Two variable names are tried for the target; if neither resolves, the method returns
            // without writing anything.
            if (position == null)
            {
                position = CellUtils.GetCellPositionByCellVar(cell, "平均合格率[]");
                if (position == null) return;
            }
            //再获取参与统计的单个合格率位置
            var positions = CellUtils.GetCellPositionsByCellVarNamePrefix(cell, "合格率位置[0]");
            // Source cells are looked up by name prefix, first one form and then a second. If both
            // give a null or empty list, the method ends without touching the target.
            if (!(positions?.Count > 0))
            {
                positions = CellUtils.GetCellPositionsByCellVarNamePrefix(cell, "0&合格率[");
                if (!(positions?.Count > 0))
                {
                    return;
                }
            }
            int amount = 0;
            double sum = 0;
            foreach (var p in positions)
            {
                // Percent signs at either end and surrounding spaces are removed before parsing,
                // so "95%" and "95" both read as 95. Cells that are empty or fail double.TryParse,
                // which uses the current culture, are ignored and not counted.
                var s = CellUtils.GetCellString(cell, p)?.Trim("%".ToCharArray())?.Trim();
                if (!string.IsNullOrEmpty(s))
                {
                    if (double.TryParse(s, out double word))
                    {
                        amount ++;
                        sum += word;
                    }
                }
            }

            // Example: "95%" and "88.5%" give sum 183.5 and amount 2, so the average is 91.75.
            // With one decimal digit that becomes 91.8 and the text "91.8%". Digits 0 to 3 choose
            // a matching format, and any other value uses "0", so the text shows a whole number.
            if (amount > 0)
            {
                string format = "0";
                if (command.PassRateDecimalDigits == 0)
                {
                    format = "0";
                }
                else if(command.PassRateDecimalDigits == 1)
                {
                    format = "0.0";
                }
                else if(command.PassRateDecimalDigits == 2)
                {
                    format = "0.00";
                }
                else if (command.PassRateDecimalDigits == 3)
                {
                    format = "0.000";
                }
                else
                {
                    format = "0";
                }
                var average = sum / amount;
                // Math.Round defaults to round-half-to-even, so an average of 2.5 with zero digits
                // becomes 2.
                if (command.PassRateDecimalDigits == 0)
                {
                    average = Math.Round(average);
                }
                else
                {
                    average = Math.Round(average, command.PassRateDecimalDigits);
                }
                CellUtils.SetCellString(cell, position, average.ToString(format) + "%");
            }
            else
            {
                // When no source value parses, the target is given null instead of a number.
                CellUtils.SetCellString(cell, position, null);
            }
        }

        #endregion

        #region Implements of ICommandHanlder<FillCapacityCommand>

        /// <summary>
        /// 规程21用到的件最大容量
        /// </summary>
        /// <param name="command"></param>
        public void Handle(FillCapacityCommand command)
        {
            // Writes the capacity at the position of the 检验批容量[] cell variable. If the variable is
            // absent nothing happens, and a null capacity writes an empty string.
            var cell = command.Cell;
            var position = CellUtils.GetCellPositionByCellVar(cell, "检验批容量[]");
            if (position != null)
            {
                CellUtils.SetCellString(cell, position, command.Capacity ?? string.Empty);
            }
        }

        #endregion

    }
}
