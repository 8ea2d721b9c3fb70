/*
 * A second nested script object for the evaluation table, with helpers for text and WBS trees and
 * a selector launcher. MergeDetectTypeTextModels folds the detect and pass counts of two
 * detect-type keywords into one summary text model and keeps every other model.
 * ShowBaoGaoDangSelector reloads the WBS tree, finds the current node, and collects the codes of
 * its descendants that have a process code. It then keeps the parts and part infos whose template
 * title contains a table name derived from TableNumber, and opens a multi-select selector for
 * them. The selector's submission goes to SelectNodes. The small nested classes are data holders
 * for these steps.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NPOI.Util.Collections;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using BraroRia.Commands;
using BraroRia.GongLus;
using BraroRia.GongLus.UserDatas;
using GarroRa.Commands;
using GarroRa.Commands2;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using SyveNor;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using static BraroRia.Commands.GongLus.HandlePingDingBiaoTwoCommand;
using static GarroRa.Commands2.Wbs1Datas.GetOrLoadWbsCommand;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : Form
    {
        public partial class PingDingBiaoWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Worked example: model 0 is "超声：检测（10）处，合格（9）处", model 1 is "射线：检测（5）mm，合格（5）mm"
            /// followed by a second line "其他", and model 2 is "外观良好". Models 0 and 1 are removed,
            /// and model 1's extra line goes with it. The output is one merged model, taking its
            /// other fields from model 0, whose two lines are "超声：检测（10）处，合格（9）处" and
            /// "射线：检测（5）mm，合格（5）mm", followed by model 2.
            /// </summary>
            public List<ValueCellTextModel> MergeDetectTypeTextModels(List<ValueCellTextModel> textModels)
            {
                // A null or empty input is returned as the same reference, not as a new list.
                if (textModels == null || textModels.Count == 0)
                    return textModels;

                // 构建返回列表
                var returnModels = new List<ValueCellTextModel>();

                // 用于存储累计统计的字典（键：检测类型，值：类型、检测数、合格数）
                var summaryDict = new Dictionary<string, PingDingBiaoTextSummaryCount>();
                // 要合并统计的检测类型
                var detectTypes = new List<string> { "超声", "射线" };
                // 记录符合检测类型的文本索引（用于后续过滤原始数据）
                var matchedIndexes = new NPOI.Util.Collections.HashSet<int>();

                // 1. 初始化统计字典：动态为配置中的每个检测类型创建 Count 实例
                foreach (var dt in detectTypes)
                {
                    summaryDict[dt] = new PingDingBiaoTextSummaryCount();
                }

                // 2. 遍历文本组进行统计
                for (int i = 0; i < textModels.Count; i++)
                {
                    var model = textModels[i];
                    bool isMatched = false;
                    bool hasCount = false;

                    // Only "\r\n" and "\n" split lines here, so a lone "\r" stays inside a line. A
                    // null Value gives no lines, and that model is kept.
                    var lines = model.Value?.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                                          ?? new string[0];

                    foreach (var line in lines)
                    {
                        foreach (var dt in detectTypes)
                        {
                            if (line.Contains(dt))
                            {
                                isMatched = true;
                                // The regexes accept full-width or ASCII brackets, possibly mixed,
                                // with optional spaces inside. The count must be unsigned digits
                                // followed by 处, mm or MM. Digits too large for int fail TryParse
                                // and are skipped.
                                var detectMatches = Regex.Matches(line, @"检测[（(]\s*(\d+)\s*[）)](?:处|mm|MM)");
                                var passMatches = Regex.Matches(line, @"合格[（(]\s*(\d+)\s*[）)](?:处|mm|MM)");

                                foreach (Match match in detectMatches)
                                {
                                    // The unit is chosen from the whole line, not from the match.
                                    // A line that mentions mm anywhere sets "mm", and a later line
                                    // for the same type overwrites an earlier unit.
                                    if (line.Contains("mm") || line.Contains("MM")) summaryDict[dt].Unit = "mm";
                                    else if (line.Contains("处")) summaryDict[dt].Unit = "处";

                                    if (int.TryParse(match.Groups[1].Value, out int num))
                                    {
                                        summaryDict[dt].DetectCount += num;
                                        // hasCount turns true only for a positive number, so a
                                        // model whose counts are all zero stays in the output even
                                        // though it matched.
                                        if (num > 0) hasCount = true;
                                    }
                                }
                                foreach (Match match in passMatches)
                                {
                                    if (line.Contains("mm") || line.Contains("MM")) summaryDict[dt].Unit = "mm";
                                    else if (line.Contains("处")) summaryDict[dt].Unit = "处";

                                    if (int.TryParse(match.Groups[1].Value, out int num))
                                    {
                                        summaryDict[dt].PassCount += num;
                                        if (num > 0) hasCount = true;
                                    }
                                }
                                // Stops at the first keyword in list order. A line that names both
                                // types is counted only under "超声".
                                break;
                            }
                        }
                    }

                    // A model is dropped from the output only when a line names a detect type and
                    // it added a nonzero count to the summary; otherwise its text is kept.
                    if (isMatched && hasCount)
                    {
                        matchedIndexes.Add(i);
                    }
                }

                // 3. 获取统一的 Number/DesignValue（遍历所有模型，找到关键字匹配的模型）
                ValueCellTextModel refModel = null;
                foreach (var model in textModels)
                {
                    // Uses a plain Contains on the whole Value, matching the line test above, so
                    // the reference model is the first one that names a detect type.
                    if (model.Value != null && detectTypes.Any(dt => model.Value.Contains(dt)))
                    {
                        // The reference model can differ from the removed ones; for example, it
                        // can be a model whose counts were all zero and that was therefore kept.
                        refModel = model;
                        break;
                    }
                }

                // 4. 生成格式化文本（动态拼接配置中的多个检测类型）
                var sb = new System.Text.StringBuilder();
                bool hasData = false;

                foreach (var dt in detectTypes)
                {
                    // A type whose counts stay zero is omitted. If both are zero, hasData stays
                    // false and no summary is produced, and no model is removed.
                    if (summaryDict[dt].DetectCount > 0 || summaryDict[dt].PassCount > 0)
                    {
                        // A separator goes before every entry except the first, so the text has no
                        // trailing line break.
                        if (hasData) sb.Append("\r\n");

                        var unit = summaryDict[dt].Unit;

                        // With "超声" at detect 10, pass 9 and unit "处", this appends
                        // "超声：检测（10）处，合格（9）处". The unit placeholder {2} is used twice.
                        sb.AppendFormat("{0}：检测（{1}）{2}，合格（{3}）{2}",dt,summaryDict[dt].DetectCount, unit, summaryDict[dt].PassCount);
                        hasData = true;
                    }
                }

                // 5. 构建合并后的实体并添加到返回列表（仅当有有效数据且存在参考模型时）
                if (hasData && refModel != null)
                {
                    // Only Value is new; Number, DesignValue, MbId, TypeId and Zhubiao are copied
                    // from the reference model.
                    var mergedModel = new ValueCellTextModel
                    {
                        Number = refModel.Number,
                        Value = sb.ToString(),
                        DesignValue = refModel.DesignValue,
                        MbId = refModel.MbId,
                        TypeId = refModel.TypeId,
                        Zhubiao = refModel.Zhubiao
                    };
                    returnModels.Add(mergedModel);
                }

                // 6. 补充非统计的文本实体到返回列表
                for (int i = 0; i < textModels.Count; i++)
                {
                    // Models kept here follow the merged model and keep their original relative
                    // order.
                    if (!matchedIndexes.Contains(i))
                    {
                        returnModels.Add(textModels[i]);
                    }
                }

                return returnModels;
            }



            /// <summary>
            /// Returns "mm" when the text contains "mm" or "MM", and "处" otherwise, including for
            /// null or empty text. Mixed case such as "Mm" gives "处".
            /// </summary>
            private string GetUnitByDetectType(string detectType)
            {
                if (string.IsNullOrEmpty(detectType)) return "处";
                var mmTypes = new[] { "mm", "MM" };
                foreach (var type in mmTypes)
                {
                    if (detectType.Contains(type)) return "mm";
                }
                return "处";
            }

            public System.Action<AxCell> FillInfoAction { get; set; }
            /// <summary>
            /// "\r\n" is listed before its parts, so a CRLF gives one break. "a\r\n\r\nb" gives
            /// ["a","b"] by default, and ["a","","b"] when removeEmpty is false. Null gives an
            /// empty array.
            /// </summary>
            public static string[] SplitLines(string text, bool removeEmpty = true)
            {
                if (text == null) return new string[0];
                return text.Split(new[] { "\r\n", "\n", "\r" },
                                  removeEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
            }
            /// <summary>
            /// Tests every node at the current level before descending, so, unlike a pure
            /// depth-first search, a shallower match wins. For example, with roots A (child with
            /// code "1.1") and B (code "1.1"), B is returned. wbsNodes and its elements must be
            /// non-null here, because FindAll reads each element's Code.
            /// </summary>
            public WbsNodeModel FindNodeByCode(List<WbsNodeModel> wbsNodes, string targetCode)
            {
                //查找当前节点
                var node = ListExtensions.FirstOrDefault(wbsNodes.FindAll(n => n.Code == targetCode));
                if (node != null)
                    return node;
                foreach (var item in wbsNodes)
                {
                    if (item.Children != null && item.Children.Count > 0)
                    {
                        node = FindNodeByCode(item.Children, targetCode);
                        if (node != null)
                            return node;
                    }
                }
                return null;
            }

            /// <summary>
            /// Same collection rule as the helper in the other script object: pre-order, with one
            /// single-entry dictionary and one code per node that has a process code.
            /// </summary>
            public void GetAllWbsCode(List<Dictionary<string, WbsNodeModel>> partWbsCode, List<string> partWbsCodes,
                List<WbsNodeModel> childNodes)
            {
                if (childNodes != null)
                {
                    foreach (var node in childNodes)
                    {
                        if (!string.IsNullOrEmpty(node.ProcessCode))
                        {
                            var pwc = new Dictionary<string, WbsNodeModel>();
                            pwc.Add(node.Code, node);
                            partWbsCode.Add(pwc);
                            partWbsCodes.Add(node.Code);
                        }

                        GetAllWbsCode(partWbsCode, partWbsCodes, node.Children);
                    }
                }
            }

            public void ShowBaoGaoDangSelector()
            {
                try
                {
                    // MustRefresh is set, so the tree is requested again on each call. WbsNode
                    // must be set before this runs.
                    var wbsNodes = _commandSender.SendAndGetResult<List<WbsNodeModel>, GetOrLoadWbsCommand>(new GetOrLoadWbsCommand { MustRefresh = true }, m => m.ReturnList);
                    var wbsNode = FindNodeByCode(wbsNodes, WbsNode.Code);
                    List<Dictionary<string, WbsNodeModel>> partWbsCode = new List<Dictionary<string, WbsNodeModel>>();
                    List<string> partWbsCodes1 = new List<string>();
                    // The collection starts at the current node's children, so the node's own code
                    // is never among the part codes.
                    GetAllWbsCode(partWbsCode, partWbsCodes1, wbsNode.Children);
                    var allPartModels = _commandSender.SendAndGetResult<List<PartModel>, GetOrLoadPartCommand>(new GetOrLoadPartCommand(), m => m.ReturnList);
                    // Keeps only parts whose WbsCode belongs to the collected descendants.
                    var partModels = allPartModels.FindAll(m => partWbsCodes1.Contains(m.WbsCode));
                    List<string> wbsIds = new List<string>();
                    List<long> partIds = new List<long>();
                    List<long> infoIds = new List<long>();
                    List<long> nodeWbsIds = new List<long>();
                    foreach (var partModel in partModels)
                    {
                        foreach (var infoModel in partModel.Infos)
                        {
                            if (infoModel == null)
                                continue;
                            var uniteMbNodeModel = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand
                            {
                                OfficialMb = infoModel.OfficialMb,
                                MbNodeId = infoModel.MbNodeId
                            }, m => m.ReturnInfo);
                            if (uniteMbNodeModel == null)
                                continue;
                            // TableNumber must be set. For example, "X评定表" becomes "X施检表", and for
                            // a template titled with "抽检表" it becomes "X抽检表". The info is selected
                            // only when the title contains that derived name.
                            string b = TableNumber.Replace("评定表", "施检表");
                            if (uniteMbNodeModel.Title.Contains("抽检表"))
                                b = b.Replace("施检表", "抽检表");
                            if (uniteMbNodeModel.Title.Contains(b))
                            {
                                // The four lists grow in step, with one entry per matching info,
                                // so a part with two matching infos adds its WbsCode and Id twice.
                                wbsIds.Add(partModel.WbsCode);
                                partIds.Add(partModel.Id);
                                infoIds.Add(infoModel.Id);
                                nodeWbsIds.Add(infoModel.Id);
                            }
                        }
                    }

                    // WbsIds goes through XDistinct, while PartIds and InfoIds keep one entry per
                    // match. The selector runs in multi-select mode, and its interactor is stored
                    // on the instance.
                    _interactor = _commandSender.SendAndGetResult<ShowWbstwoSelectorCommand.Interactor, ShowWbstwoSelectorCommand>(new ShowWbstwoSelectorCommand
                    {
                        SingleMode = false,
                        FormTitle = "选择报告单数据",
                        Code = WbsNode.Code,
                        WbsIds = wbsIds.XDistinct(),
                        PartIds = partIds,
                        InfoIds = infoIds,
                        CheckedWbsNodeIds = nodeWbsIds,
                        NodesSubmitAction = (result) =>
                        {
                            SelectNodes(result);
                        },
                    }, m => m.ReturnInteractor);
                }
                catch (Exception)
                {
                }
            }

            // 结果模型类
            class ResultModel
            {
                public int Code { get; set; }
                public string Message { get; set; }
                public object Data { get; set; }
            }
            class BaoGaoDangInfoModel
            {
                public BaoGaoDangValueDataModel ValueData { get; set; }
                public BaoGaoDangDataModel UserData { get; set; }
                // 存储匹配到的 BaoGaoDang 模型，方便后续需要更多属性时直接使用
                public BaoGaoDangModel Setting { get; set; }
            }

            class MbSplitRuleConfig
            {
                public string[] Titles { get; set; }
                public string Mode { get; set; }
                public string[] ReplaceToComma { get; set; }
                public string[] FirstLevelSeparators { get; set; }
                public string[] SecondLevelSeparators { get; set; }
                public string[] ThirdLevelSeparators { get; set; }
                public string PrimarySeparator { get; set; }
                public string FallbackSeparator { get; set; }
                public bool FallbackOnSingleToken { get; set; }
                public string SlashSeparator { get; set; }
                public string StarSeparator { get; set; }
                public bool UseLinesIfContainsNewLine { get; set; }
                public bool UseTextModel { get; set; }
                public bool UseOriginalValueForTextModel { get; set; }
                public string TokenContainsForTextModel { get; set; }
            }

            // 统计项（检测数 + 合格数 + 单位）
            private class PingDingBiaoTextSummaryCount
            {
                public int DetectCount { get; set; }    // 检测（X）的总和
                public int PassCount { get; set; }      // 合格（Y）的总和
                public string Unit { get; set; }        // 单位：mm 或 处
            }
        }
    }
}
