/*
 * Nested, COM-visible script object for the parameter design form, built on
 * CommonWebBrowserScriptObject, with helpers for reading split rules, splitting text, building
 * results and collecting report values. Split rules arrive as a JSON string and are parsed again
 * on each lookup, then matched against a title. The matched rule decides how raw text is split
 * into tokens. Report-sheet data is read from serialized cell bytes. Numeric rows are appended to
 * a caller-owned list, with a flag for deviations outside a random-setting range. Every result
 * handed back is a camelCase JSON envelope whose code is 0 on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.Delegates;
using GarroRa.Commands;
using GarroRa.Events;
using GarroRa.Utils;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using BraroRia.Commands.GongLus;
using System.Linq;
using NortaNia;
using BraroRia;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using BraroRia.GongLus.UserDatas;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : Form
    {
        [System.Runtime.InteropServices.ComVisible(true)]
        public partial class PingDingBiaoWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            private ILog _log;
            private ICommandSender _commandSender;
            private IEventPublisher _eventPublisher;
            private GarroRa.Commands2.Commons.ShowWbstwoSelectorCommand.Interactor _interactor;
            

            /// <summary>
            /// Returns the first rule, in list order, that has any non-empty title occurring inside
            /// the given title; the match is a case-sensitive substring test. For example, title
            /// "Base course thickness" matches a rule whose titles include "thickness". Returns
            /// null for an empty title or when nothing matches.
            /// </summary>
            private static MbSplitRuleConfig FindRuleByTitle(string title, string jsonValue)
            {
                if (string.IsNullOrEmpty(title))
                {
                    return null;
                }

                // The rules are parsed from the JSON on every call, so the caller supplies the
                // current configuration each time.
                var matchRules = InitializeMbSplitRules(jsonValue);
                // Bad JSON already gives an empty list, but the JSON literal null deserializes to
                // a null list, so this check is still needed.
                if (matchRules == null)
                {
                    return null;
                }

                foreach (var rule in matchRules)
                {
                    if (rule.Titles == null)
                    {
                        continue;
                    }

                    foreach (var ruleTitle in rule.Titles)
                    {
                        if (!string.IsNullOrEmpty(ruleTitle) && title.Contains(ruleTitle))
                        {
                            return rule;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Empty input and input that fails to parse both give an empty list rather than an
            /// exception, so callers cannot tell the two cases apart.
            /// </summary>
            private static System.Collections.Generic.List<MbSplitRuleConfig> InitializeMbSplitRules(string jsonValue)
            {
                var jsonString = jsonValue;

                if (string.IsNullOrEmpty(jsonString))
                {
                    return new System.Collections.Generic.List<MbSplitRuleConfig>();
                }

                try
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<MbSplitRuleConfig>>(jsonString);
                }
                catch
                {
                    return new System.Collections.Generic.List<MbSplitRuleConfig>();
                }
            }

            /// <summary>
            /// The base constructor takes the same arguments in a different order: the form comes
            /// before the log factory.
            /// </summary>
            public PingDingBiaoWebBrowserScriptExecuter(
                IWebView webView, ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, Form form) : base(
                    webView, commandSender, eventPublisher, form, logFactory)
            {
                _commandSender = commandSender;
                _eventPublisher = eventPublisher;
                _log = logFactory.Create<PingDingBiaoWebBrowserScriptExecuter>();
            }
            /// <summary>
            /// All three result builders use _jsonSettings, so property names go out in camelCase,
            /// for example "code" and "data".
            /// </summary>
            private string CreateSuccessResult(object data)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0,
                    Data = data
                }, _jsonSettings);
            }
            private string CreateSuccessResult()
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0
                }, _jsonSettings);
            }
            /// <summary>
            /// Any code other than 0 marks a failure; the default is 1.
            /// </summary>
            private string CreateErrorResult(string message, int code = 1)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = code,
                    Message = message
                }, _jsonSettings);
            }
            /// <summary>
            /// Loads a cell control from the bytes and releases it on both return paths, after the
            /// three reads and before the model is built. Returns a model with every member null
            /// when the sheet is not a report sheet or its value data has no projects; callers can
            /// test any member for null to detect this.
            /// </summary>
            private BaoGaoDangInfoModel GetBaoGaoDangInfo(byte[] cellData)
            {
                var cell = CellUtils.GetCell(cellData);
                if (!GongLuUtils.CheckIsBaoGaoDang(cell))
                {
                    CellUtils.Release(cell);
                    return new BaoGaoDangInfoModel() { UserData = null, ValueData = null, Setting = null };
                }
                var userValueData = GongLuUtils.GetBaoGaoDangUserValueData(cell);
                var userData = GongLuUtils.GetBaoGaoDangUserData(cell);
                var setting = GongLuUtils.GetBaoGaoDang(cell, true);
                CellUtils.Release(cell);
                // This also covers null value data or a null project list, because the
                // null-conditional comparison is then false.
                if (!(userValueData?.Projects?.Count > 0))
                {
                    return new BaoGaoDangInfoModel() { UserData = null, ValueData = null, Setting = null };
                }
                return new BaoGaoDangInfoModel() { UserData = userData, ValueData = userValueData, Setting = setting };
            }
            public AxCell Cell { get; set; }
            public Models.Wbs1.WbsNodeModel WbsNode { get; set; }
            public long ProjectId { get; set; }
            public string TableNumber { get; set; }
            public string TableName { get; set; }

            /// <summary>
            /// Instance field shared by every result builder.
            /// </summary>
            private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            /// <summary>
            /// Only the first character of each separator is used: "; " splits on ';' and "||" on
            /// '|'. Empty entries are dropped, so "1.2,,3.4" split with [","] gives ["1.2","3.4"].
            /// Null or empty input gives an empty array. With no usable separators the whole value
            /// comes back as one token.
            /// </summary>
            private static string[] SplitBySeparators(string value, string[] separators)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return new string[0];
                }

                if (separators == null || separators.Length == 0)
                {
                    return new string[] { value };
                }

                var split_chars = new System.Collections.Generic.List<char>();
                for (int i = 0; i < separators.Length; i++)
                {
                    var separator = separators[i];
                    if (string.IsNullOrEmpty(separator))
                    {
                        continue;
                    }
                    split_chars.Add(separator[0]);
                }

                if (split_chars.Count == 0)
                {
                    return new string[] { value };
                }

                return value.Split(split_chars.ToArray(), System.StringSplitOptions.RemoveEmptyEntries);
            }

            /// <summary>
            /// Splits each non-empty source item and joins all the tokens into one flat list,
            /// keeping the source order. A null source gives an empty list.
            /// </summary>
            private static System.Collections.Generic.List<string> SplitTokensBySeparators(System.Collections.Generic.IEnumerable<string> source, string[] separators)
            {
                var list = new System.Collections.Generic.List<string>();
                if (source == null)
                {
                    return list;
                }

                foreach (var item in source)
                {
                    if (string.IsNullOrEmpty(item))
                    {
                        continue;
                    }

                    var parts = SplitBySeparators(item, separators);
                    if (parts != null && parts.Length > 0)
                    {
                        list.AddRange(parts);
                    }
                }

                return list;
            }

            /// <summary>
            /// Splits with the rule's primary separator and may redo the split with the fallback
            /// separator. When FallbackOnSingleToken is set, the fallback applies if the primary
            /// split gives one token or none. When it is not set, the fallback applies only if the
            /// primary split gives no tokens, which happens only when the value is made of
            /// separator characters alone. Example: "3/4/5", primary ",", fallback "/", flag set:
            /// the primary split gives ["3/4/5"], one token, so the result is ["3","4","5"].
            /// </summary>
            private static System.Collections.Generic.List<string> SplitByPrimaryAndFallback(string value, MbSplitRuleConfig rule)
            {
                var list = new System.Collections.Generic.List<string>();
                if (string.IsNullOrEmpty(value) || rule == null)
                {
                    return list;
                }

                if (!string.IsNullOrEmpty(rule.PrimarySeparator))
                {
                    list.AddRange(SplitBySeparators(value, new[] { rule.PrimarySeparator }));
                    if (!string.IsNullOrEmpty(rule.FallbackSeparator)
                        && ((rule.FallbackOnSingleToken && list.Count <= 1)
                            || (!rule.FallbackOnSingleToken && list.Count == 0)))
                    {
                        list.Clear();
                        list.AddRange(SplitBySeparators(value, new[] { rule.FallbackSeparator }));
                    }
                }
                else if (!string.IsNullOrEmpty(rule.FallbackSeparator))
                {
                    list.AddRange(SplitBySeparators(value, new[] { rule.FallbackSeparator }));
                }
                else
                {
                    // With neither separator set, the value stays whole as a single token.
                    list.Add(value);
                }

                return list;
            }

            /// <summary>
            /// Order of preference: the model's deviation text, then fallbackText read as a
            /// deviation, then fallbackText read as a design value. If fallbackText is empty, the
            /// model's value is read as a design value. Whenever fallbackText is non-empty, the
            /// model's value is never consulted, so the result can be null.
            /// </summary>
            private static double? GetPreferredDeviationValue(GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel valueModel, string fallbackText = null)
            {
                var deviation = GarroRa.Utils.InspectionGroupingUtils.TryParseDeviation(valueModel?.valueDeviation);
                if (deviation != null)
                {
                    return deviation.Value;
                }

                if (!string.IsNullOrEmpty(fallbackText))
                {
                    var fallbackDeviation = GarroRa.Utils.InspectionGroupingUtils.TryParseDeviation(fallbackText);
                    if (fallbackDeviation != null)
                    {
                        return fallbackDeviation.Value;
                    }

                    return GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(fallbackText);
                }

                return GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(valueModel?.value);
            }

            /// <summary>
            /// Appends one row to report_list for each entry in values. A null values argument adds
            /// nothing. valueModel and pingDingBiao are dereferenced without null checks, so both
            /// must be non-null.
            /// </summary>
            private static void AddNumericValues(
                System.Collections.Generic.List<BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel> report_list,
                string number,
                GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel valueModel,
                System.Collections.Generic.IEnumerable<string> values,
                bool checkOverProof,
                BraroRia.GongLus.PingDingBiaoProject pingDingBiao,
                BraroRia.GongLus.BaoGaoDangValueAreaType? valueAreaType = default)
            {
                if (values == null)
                {
                    return;
                }

                foreach (var txt in values)
                {
                    var overProof = false;
                    if (pingDingBiao.RandomSetting is { } randomSetting)
                    {
                        // The over-tolerance test reads only the model's deviation and not txt, so
                        // every row in one call gets the same flag. A missing or unparsable
                        // deviation counts as 0. For example, with the range -5 to 5, a deviation
                        // of 7 sets OverProof, and if the range excludes 0 an absent deviation is
                        // flagged too.
                        var deviation = GarroRa.Utils.InspectionGroupingUtils.TryParseDeviation(valueModel.valueDeviation) ?? 0;
                        if (deviation < randomSetting.MinValue || deviation > randomSetting.MaxValue)
                        {
                            overProof = true;
                        }
                    }

                    // Measured-value areas keep each token's own parsed number. Other areas,
                    // including no area given, prefer the model's deviation, so every row can get
                    // the same value whatever the token.
                    var value = valueAreaType == BraroRia.GongLus.BaoGaoDangValueAreaType.MeasuredValue
                        ? GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(txt)
                        : GetPreferredDeviationValue(valueModel, txt);

                    var row = new BraroRia.GongLus.UserDatas.BaoGaoDangValueDataModel.ValueModel()
                    {
                        Number = number,
                        Sheet = valueModel.sheet,
                        Row = valueModel.row,
                        Col = valueModel.col,
                        Value = value,
                        DesignValue = GarroRa.Utils.InspectionGroupingUtils.TryParseDesign(valueModel.valueDesign) ?? 0,
                        OverProof = overProof,
                    };

                    report_list.Add(row);
                }
            }
        }
    }
}
