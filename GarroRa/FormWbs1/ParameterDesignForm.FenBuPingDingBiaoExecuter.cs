/*
 * A COM-visible script object for a web view, nested in the parameter design form. Its constructor
 * stores the command sender and event publisher and creates a logger typed to this class. The cell
 * control, current WBS node, project id, table number and name, and a fill callback are set from
 * outside after construction. A serializer setting is kept for camel-cased JSON. Its two helpers
 * only walk a WBS node tree passed in: one returns the first node with a given code, and the other
 * gathers every node that has a process code.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NPOI.SS.Formula.Functions;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Commands;
using BraroRia.Commands.GongLus;
using BraroRia.GongLus;
using GarroRa.Commands;
using GarroRa.Commands2;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.InteropServices;
using GarroRa.Commands2.Wbs1Datas;
using SyroRex.Extensions;
using System.Windows.Forms;
using SyroRex.Logging;
using static BraroRia.Commands.GongLus.HandlePingDingBiaoTwoCommand;
using static GarroRa.Commands2.Commons.ShowWbsthreeSelectorCommand;
using static GarroRa.Commands2.Wbs1Datas.GetOrLoadWbsCommand;
using static GarroRa.FormWbs1.Common.WbsFolderInfoSelectorForm;

namespace GarroRa.FormWbs1
{
    public partial class ParameterDesignForm : Form
    {

        [System.Runtime.InteropServices.ComVisible(true)]
        public partial class FenBuPingDingBiaoWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            private ILog _log;
            private ICommandSender _commandSender;
            private IEventPublisher _eventPublisher;

            private ShowWbsthreeSelectorCommand.Interactor _interactor;
            public AxCell Cell { get; set; }
            public WbsNodeModel WbsNode { get; set; }
            public long ProjectId { get; set; }

            public string TableNumber { get; set; }
            public string TableName { get; set; }

            public System.Action<AxCell> FillInfoAction { get; set; }
            WbsFolderInfoSelectorForm _selectorForm;

            // 用于生成驼峰命名JSON
            private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            /// <summary>
            /// The base class receives the same services plus the owning form. This class also
            /// keeps its own references to the sender and publisher for use in the partial class.
            /// </summary>
            public FenBuPingDingBiaoWebBrowserScriptExecuter(SyroRex.WebViews.IWebView webView,
             ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, Form form)
             : base(webView, commandSender, eventPublisher, form, logFactory)
            {
                _commandSender = commandSender;
                _eventPublisher = eventPublisher;
                _log = logFactory.Create<FenBuPingDingBiaoWebBrowserScriptExecuter>();
            }
            /// <summary>
            /// Searches depth-first in pre-order: a node is tested before its children, and an
            /// earlier sibling's whole subtree is searched before the next sibling. For example,
            /// with roots A (child A1 with code "X") and B (code "X"), the result is A1. Codes are
            /// compared with ==, so the match is case-sensitive and exact.
            /// </summary>
            public WbsNodeModel FindNodeByCode(List<WbsNodeModel> wbsNodes, string targetCode)
            {
                // 1. 边界条件处理：空集合或无效目标编码直接返回null
                if (wbsNodes == null || wbsNodes.Count == 0 || string.IsNullOrEmpty(targetCode))
                {
                    return null;
                }

                // 2. 遍历当前层级所有节点
                foreach (var node in wbsNodes)
                {
                    // 跳过空节点（避免遍历异常）
                    if (node == null) continue;

                    // 3. 先匹配当前节点
                    if (node.Code == targetCode)
                    {
                        return node;
                    }

                    // 4. 当前节点未匹配，递归查找所有子节点（覆盖所有层级）
                    var childNodes = node.Children;
                    // Skipping null or empty child lists saves a call; the recursive call's own
                    // guard would return null for them anyway.
                    if (childNodes != null && childNodes.Count > 0)
                    {
                        var foundNode = FindNodeByCode(childNodes, targetCode);
                        if (foundNode != null)
                        {
                            return foundNode; // 子节点中找到则立即返回，无需继续遍历
                        }
                    }
                }

                // 5. 所有层级均未找到，返回null
                return null;
            }

            /// <summary>
            /// Fills both lists in step, depth-first in pre-order. Each node with a non-empty
            /// ProcessCode adds a one-entry dictionary keyed by its Code and also adds that Code to
            /// the string list. A node without a process code is not added, but its descendants are
            /// still visited. Duplicate codes give separate entries. Each added node's Code must be
            /// non-null, because Dictionary.Add throws on a null key.
            /// </summary>
            public void GetAllWbsCode(List<Dictionary<string, WbsNodeModel>> partWbsCode, List<string> partWbsCodes, List<WbsNodeModel> childNodes)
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
                        // Recursion continues whether or not this node was added; a null Children
                        // list stops at the guard above.
                        GetAllWbsCode(partWbsCode, partWbsCodes, node.Children);
                    }
                }
            }
        }
    }
}
