/*
 * Shows a template tree with two roots, official and self-built, each filled from command
 * round-trips. A picked leaf opens as a read-only cell sheet; other nodes open the shared center
 * page. MbForm_Shown starts ReloadMbs, which runs LoadingTaskForm. ReloadOfficeMbs and
 * ReloadSelfMb fetch flat node lists and add them depth-first, reporting progress in steps and
 * stopping when the progress callback signals cancel. Double-click, the context menu and edit
 * attempts in a read-only sheet publish ChangeMbNodeEvent and then send ShowAddTableCommand. The
 * open unit project id gates table creation and the context menu, and every data node's Name
 * carries a type prefix plus id so the search dialog can find it again.
 */
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Events2.Commons;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static SyroRex.WinForm.Dialogs.MessageDialog;

namespace GarroRa.Forms2
{
    public partial class MbForm : Form,
        IEventHandler<OpenUnitProjectEvent>

    {
        #region Nested classes

        /// <summary>
        /// Wraps a list of official template nodes in one Nodes property.
        /// </summary>
        private class MbNodesModel
        {
            public List<MbNodeModel> Nodes { set; get; }
        }

        /// <summary>
        /// Script object handed to WebBrowserForm by Handle(ShowMbSelectCommand). ComVisible is set
        /// so COM-based browser scripting can reach its public members, and ReloadMbs just runs the
        /// callback given at construction.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        public class MbSelectPageBrowserScriptExecuter : WebBrowserScriptExecuter
        {

            #region Members

            /// <summary>
            /// Callback run by ReloadMbs; in this form it rebuilds the whole template tree.
            /// </summary>
            private XAction _reloadMbsCallback;

            #endregion

            #region Constructors
            public MbSelectPageBrowserScriptExecuter(XAction reloadMbsCallback)
            {
                _reloadMbsCallback = reloadMbsCallback;
            }

            #endregion
            #region Public Methods
            /// <summary>
            /// Invokes the stored callback with no null check, so the constructor must receive a
            /// non-null action.
            /// </summary>
            public void ReloadMbs()
            {
                _reloadMbsCallback();

            }
            #endregion

        }
        #endregion

        #region Private Const

        /// <summary>
        /// Key for self-built folder nodes; ImageList key lookup ignores case, so this matches the
        /// image list entry named Folder.
        /// </summary>
        private const string FolderImageKey = "folder";

        private const string ShiImageKey = "shi";

        /// <summary>
        /// Given both to the official root and to every province-profession node made by
        /// CreateMbTypeNode, so code that must single out the root compares by reference, not by
        /// Name.
        /// </summary>
        private const string OfficialTreeNodeId = "official_root";

        /// <summary>
        /// Name of the self-built root; search never builds this name, since it only looks up
        /// prefixed names.
        /// </summary>
        private const string SelfRootTreeNodeId = "self_root";

        #endregion

        #region Constructors

        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        private ILog _log;
        /// <summary>
        /// Built in MbForm_Shown; ReloadOfficeMbs clears and refills its children, so it must exist
        /// before any reload runs.
        /// </summary>
        private TreeNode _officeRootTreeNode = null;
        /// <summary>
        /// Built in MbForm_Shown and refilled by ReloadSelfMb; like the official root, it must
        /// exist before a reload.
        /// </summary>
        private TreeNode _selfRootTreeNode = null;
        /// <summary>
        /// Open unit project, set in MbForm_Shown and by OpenUnitProjectEvent; while null, AddTable
        /// and NodeMenu_Opening throw UnOpenUnitProjectException.
        /// </summary>
        private long? _unitProjectId;
        /// <summary>
        /// Set after AddTable dispatches a create. The next expand or collapse is cancelled once,
        /// and whichever of BeforeExpand or BeforeCollapse comes first clears the flag.
        /// </summary>
        private bool _stopCurrentMBNodeCollapseOrExpandOnce;
        /// <summary>
        /// Kept between openings and recreated only when null or disposed.
        /// </summary>
        private SearchMbDialog _searchForm = null;
        /// <summary>
        /// Tree node whose sheet the center view currently shows. The open command's
        /// AfterOpenAction sets it and its BeforeCloseAction clears it.
        /// </summary>
        private TreeNode _centerFormOpenNode = null;
        /// <summary>
        /// When false, opened sheets get a null AskAiAction; the format string is passed along
        /// either way.
        /// </summary>
        private bool _cellAiAskEnabled;
        private string _cellAiAskMenuTextFormat;
        private IWebViewFactory _webViewFactory;
        public MbForm(
            ICommandSender commandSender,
            IEventPublisher eventPublisher,
            ILogFactory logFactory,
            IWebViewFactory webViewFactory,
            bool cellAiAskEnabled,
            string cellAiAskMenuTextFormat)

        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _webViewFactory = webViewFactory;
            _log = logFactory.Create<MbForm>();

            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            // Fields are assigned before InitializeComponent; the tree roots are only added later,
            // in MbForm_Shown.
            InitializeComponent();
        }

        #endregion

        #region Public Proeprties

        /// <summary>
        /// Official templates and their nodes from the last non-empty ReloadOfficeMbs; each such
        /// load assigns fresh lists.
        /// </summary>
        private List<MbModel> _mbs = new List<MbModel>();
        private List<MbNodeModel> _nodes = new List<MbNodeModel>();
        /// <summary>
        /// Self-built nodes from the last ReloadSelfMb; a null command result becomes an empty
        /// list.
        /// </summary>
        private List<SelfMbNodeModel> _selfNodes = new List<SelfMbNodeModel>();

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the grouping node for one province and profession pair. Its text joins the two
        /// display names with no separator, it has no Tag, and it shares the official root's Name.
        /// </summary>
        private TreeNode CreateMbTypeNode(
            ProvinceWithAll province,
            ProfessionWithAll profession)
        {
            var provinceNode = new System.Windows.Forms.TreeNode();
            provinceNode.Text = EnumUtils.GetDisplay(province) + EnumUtils.GetDisplay(profession);
            provinceNode.Name = OfficialTreeNodeId;
            provinceNode.ImageKey = "Mb";
            provinceNode.SelectedImageKey = "Mb";
            return provinceNode;
        }

        /// <summary>
        /// The name builders give each node kind its own prefix, so an official and a self-built
        /// node with the same id stay apart: id 42 gives mbnode_42 or selfmbnode_42, and example 7
        /// gives mb_example_7, not mb_7.
        /// </summary>
        private string GetMbTreeNodeName(long mbId)
        {
            return $"mb_{mbId}";
        }

        private string GetMbNodeTreeNodeName(long mbNodeId)
        {
            return $"mbnode_{mbNodeId}";
        }
        private string GetMbExampleTreeNodeName(long exampleId)
        {
            return $"mb_example_{exampleId}";
        }

        private string GetSelfMbNodeTreeNodeName(long nodeId)
        {
            return $"selfmbnode_{nodeId}";
        }

        private TreeNode CreateOfficialNode()
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = "官方模板";
            node.Name = OfficialTreeNodeId;
            node.ImageKey = "Mb";
            node.SelectedImageKey = "Mb";
            return node;
        }

        /// <summary>
        /// Self-built root: fixed text, SelfRootTreeNodeId as Name, and the Mb image; it has no
        /// Tag.
        /// </summary>
        private TreeNode CreateSelfRootNode()
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = "自建模板表格";
            node.Name = SelfRootTreeNodeId;
            node.ImageKey = "Mb";
            node.SelectedImageKey = "Mb";
            return node;
        }

        /// <summary>
        /// Node for one official template; its Tag holds the MbModel, which OpenNodeContent routes
        /// to the center page.
        /// </summary>
        private TreeNode MappingMbTreeNode(MbModel mb)
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = mb.Name;
            node.Name = GetMbTreeNodeName(mb.MbId);
            node.Tag = mb;
            node.ImageKey = "Mb";
            node.SelectedImageKey = "Mb";
            return node;
        }

        /// <summary>
        /// The image key is the node type's enum name, so each type is drawn with the image list
        /// entry stored under that name.
        /// </summary>
        private TreeNode MappingNodeTreeNode(MbNodeModel mbNode)
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = mbNode.Title;
            node.Name = GetMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;
            node.ImageKey = mbNode.NodeType.ToString();
            node.SelectedImageKey = mbNode.NodeType.ToString();
            return node;
        }

        /// <summary>
        /// Example node. OpenNodeContent and AddTable read the template node from this node's
        /// Parent Tag, so it must sit under an official node whose Tag is a MbNodeModel.
        /// </summary>
        private TreeNode MappingExampleTreeNode(MbExampleModel example)
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = example.Title;
            node.Name = GetMbExampleTreeNodeName(example.Id);
            node.Tag = example;
            node.ImageKey = "example";
            node.SelectedImageKey = "example";
            return node;
        }

        /// <summary>
        /// Folders use FolderImageKey; other types use Self plus the enum name, so a Bu node gets
        /// SelfBu.
        /// </summary>
        private TreeNode MappingSelfNodeTreeNode(SelfMbNodeModel mbNode)
        {
            var node = new System.Windows.Forms.TreeNode();
            node.Text = mbNode.Title;
            node.Name = GetSelfMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;
            if (mbNode.NodeType == MbNodeType.Folder)
            {
                node.ImageKey = MbForm.FolderImageKey;
                node.SelectedImageKey = MbForm.FolderImageKey;
            }
            else
            {
                node.ImageKey = "Self" + mbNode.NodeType.ToString();
                node.SelectedImageKey = "Self" + mbNode.NodeType.ToString();
            }
            return node;
        }

        /// <summary>
        /// Adds every node whose ParentNodeId equals the parent Tag's Id, depth-first: each child's
        /// subtree is built before its next sibling. The parent's Tag must be a MbNodeModel. Each
        /// call scans the whole list, and a false from the callback is passed up so every level
        /// returns at once.
        /// </summary>
        private bool BindMbChildTreeViewAndContinue(TreeNode parentNode, List<MbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            var parentNodeTag = (MbNodeModel) parentNode.Tag;
            // Siblings are ordered by SortNo, with Id as the tie-breaker.
            var nodes = infos
                .FindAll(m => m.ParentNodeId == parentNodeTag.Id)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in nodes)
            {
                var node = MappingNodeTreeNode(item);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });
                // Progress is counted right after each add and before descending, so a cancel can
                // stop between a node and its children.
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }
                if (!BindMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The same walk as BindMbChildTreeViewAndContinue, for self-built nodes; the parent's Tag
        /// is read as SelfMbNodeModel.
        /// </summary>
        private bool BindSelfMbChildTreeViewAndContinue(TreeNode parentNode
            , List<SelfMbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            var parentNodeTag = (SelfMbNodeModel) parentNode.Tag;
            var nodes = infos
                .FindAll(m => m.ParentNodeId == parentNodeTag.Id)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in nodes)
            {
                var node = MappingSelfNodeTreeNode(item);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }
                if (!BindSelfMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one official template's subtree under mbTreeNode, starting from nodes with no
        /// ParentNodeId. A node whose parent id matches no node in the list is never reached and is
        /// not counted.
        /// </summary>
        private void BindMbTreeView(TreeNode mbTreeNode,
            List<MbNodeModel> infos, XFunc<bool, int,int> progressReportAndCheckContinue)
        {
            var addAmount = 0;
            var total = infos.Count;
            // Progress is reported about once per hundredth of the list. With 250 nodes
            // percentOneAmount is 2, so reports come at 2, 4, ... 250. With fewer than 100 nodes
            // it is 0, so every add reports.
            var percentOneAmount = total / 100;
            var lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                // The total test makes the last add always report, even off-step: with 251 nodes
                // and a step of 2, 250 reports by step and 251 by reaching the total.
                if (addAmount >= total || (addAmount - lastReportIndex) >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    // A false result means cancel and ends the whole bind.
                    return progressReportAndCheckContinue(addAmount, total);
                }
                return true;
            };
            var nodes = infos
                .FindAll(m => !m.ParentNodeId.HasValue)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in nodes)
            {
                var node = MappingNodeTreeNode(item);
                // Top-level adds are not wrapped in Invoke because both callers already run this
                // method inside one Invoke call.
                mbTreeNode.Nodes.Add(node);
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }
                if (!BindMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Self-built counterpart of BindMbTreeView, with the same progress step, ordering and stop
        /// rules.
        /// </summary>
        private void BindSelfMbTreeView(TreeNode selfRootTreeNode,
            List<SelfMbNodeModel> infos, XFunc<bool, int,int> progressReportAndCheckContinue)
        {
            var addAmount = 0;
            var total = infos.Count;
            var percentOneAmount = total / 100;
            var lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                if (addAmount >= total || (addAmount - lastReportIndex) >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    return progressReportAndCheckContinue(addAmount, total);
                }
                return true;
            };
            var nodes = infos
                .FindAll(m => !m.ParentNodeId.HasValue)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var item in nodes)
            {
                var node = MappingSelfNodeTreeNode(item);
                selfRootTreeNode.Nodes.Add(node);
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }
                if (!BindSelfMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fetches the current official templates with a forced refresh and groups them by
        /// province, then profession. Each group gets a type node, and each template in it gets its
        /// nodes fetched and bound. progressReport may be null. checkCancel is reached only through
        /// the bind callback, so a cancel ends the current template's bind.
        /// </summary>
        private void ReloadOfficeMbs(XFunc<bool> checkCancel, XAction<int, int, string> progressReport)
        {
            progressReport?.Invoke(-1, 0, $"获取官方模板列表");
            var mbPermissions = _commandSender.SendAndGetResult(new GetCurrentMbsCommand() { MustRefresh=true }, m => m.ReturnMbs);
            var mbs = mbPermissions.OrderBy(m => (int)m.Province, true, m => m.SortNo, true);
            progressReport?.Invoke(1, 100, $"获取官方模板列表");
            // The tree is cleared before the empty check. An empty result leaves the official root
            // childless, while _mbs and _nodes keep their previous lists.
            this.Invoke(() =>
            {
                _officeRootTreeNode.Nodes.Clear();
            });
            if (!(mbs?.Count > 0))
            {
                return;
            }
            // The lists are replaced rather than cleared, so a caller holding an old list keeps
            // its contents.
            _mbs = new List<MbModel>();
            _nodes = new List<MbNodeModel>();
            var totalForOfficial = mbs.Count;
            // mbIndex counts templates across all groups to give overall progress: the third of
            // eight templates reports GetPercentage(3, 8).
            var mbIndex = -1;
            foreach (var provinceItem in mbs.Grouping(m => m.Province))
            {
                var provinceId = provinceItem.Key;
                foreach (var professionItem in provinceItem.Value.Grouping(m => m.Profession))
                {
                    var professionId = professionItem.Key;
                    var filteredMbs = professionItem.Value
                        .OrderBy(m => m.SortNo, true, m => m.MbId, true);
                    // The type node is created and added inside Invoke, whose return value hands
                    // it back to the inner loop.
                    var mbTypeTreeNode = this.Invoke(() =>
                    {
                        var node = CreateMbTypeNode(provinceId, professionId);
                        _officeRootTreeNode.Nodes.Add(node);
                        if (!_officeRootTreeNode.IsExpanded)
                        {
                            _officeRootTreeNode.Expand();
                        }
                        return node;
                    });
                    foreach (var mb in filteredMbs)
                    { 
                        mbIndex++;
                        var progressMainPercentage = NumberUtils.GetPercentage(mbIndex + 1, totalForOfficial);
                        progressReport?.Invoke(progressMainPercentage, -1, $"获取官方模板表格-{mb.Name}");
                        // The node fetch is a command round-trip made outside Invoke; only tree
                        // edits are wrapped.
                        var nodes = _commandSender.SendAndGetResult(new GetMbNodesCommand()
                        {
                            MbId = mb.MbId,
                        }, m => m.ReturnNodes);
                        progressReport?.Invoke(progressMainPercentage, 100, $"获取官方模板表格-{mb.Name}");
                        // The template node and all of its nodes are built in one Invoke call.
                        this.Invoke(() =>
                        {
                            var mbTreeNode = MappingMbTreeNode(mb);
                            mbTypeTreeNode.Nodes.Add(mbTreeNode);
                            if (!mbTypeTreeNode.IsExpanded)
                            {
                                mbTypeTreeNode.Expand();
                            }
                            BindMbTreeView(mbTreeNode, nodes,
                                (current, total) =>
                                {
                                    progressReport?.Invoke(progressMainPercentage, NumberUtils.GetPercentage(current, total), $"加载模板表格-{mb.Name}");
                                    if (checkCancel())
                                    {
                                        return false;
                                    }
                                    return true;
                                });
                        });
                        // The cache lists grow only after the template's tree is built, and they
                        // do so even when that bind stopped early.
                        this._nodes.AddRange(nodes);
                        this._mbs.Add(mb);
                    }
                    this.Invoke(() =>
                    {
                        mbTypeTreeNode.Expand();
                    });
                }
            }
            // Scrolls the official root into view once every group is done.
            this.Invoke(() =>
            {
                _officeRootTreeNode.EnsureVisible();
            });
        }

        /// <summary>
        /// Loads self-built nodes with a forced refresh, then clears and rebuilds the self root in
        /// a single Invoke. As with official loading, cancel comes only through the bind progress
        /// callback.
        /// </summary>
        private void ReloadSelfMb(XFunc<bool> checkCancel, XAction<int, int> progressReport)
        {
            this._selfNodes = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand() { MustRefresh = true }, m => m.ReturnNodes) ?? new List<SelfMbNodeModel>();
            this.Invoke(() =>
            {
                _selfRootTreeNode.Nodes.Clear();
                BindSelfMbTreeView(_selfRootTreeNode, _selfNodes,
                    (current, total) =>
                    {
                        progressReport(current, total);
                        if (checkCancel())
                        {
                            return false;
                        }
                        return true;
                    });
            });
        }

        /// <summary>
        /// Opens the URL returned by GetCenterPageCommand as a page tab, with a
        /// CommonWebBrowserScriptObject bound to this form. It then publishes ShowTableEvent with
        /// only the time set, while sheet opens also send the node id and OfficialMb.
        /// </summary>
        private void ShowCenterPage()
        {
            var url = _commandSender.SendAndGetResult(new GetCenterPageCommand(), m => m.ReturnUrl);
            _commandSender.Send(new OpenInfoCommand() {
                                Infos = new List<OpenInfoCommand.InfoModel>() {
                                    new OpenInfoCommand.PageInfoModel() {
                                        Title ="云上资料",
                                        Url = url,
                                        WebBrowserScriptObject = new GarroRa.Utils.CommonWebBrowserScriptObject(_commandSender,_eventPublisher,this,null),
                                        WebViewFactory = _webViewFactory,
                                    }
                                }
                            });
            _eventPublisher.Publish(new ShowTableEvent() {
                DateTime = DateTime.Now
            });
        }

        /// <summary>
        /// Reloads both trees under a loading overlay on panel2. The toolbar is disabled for the
        /// run, and completedAction2 runs the caller's action first and then re-enables it.
        /// </summary>
        private void ReloadMbs(XAction completedAction = null)
        {
            SearchToolButton.Visible = true;
            TopTool.Enabled = false;
            var completedAction2 = new XAction(() =>
            {
                completedAction?.Invoke();
                this.Invoke(() =>
                {
                    TopTool.Enabled = true;
                });
            });
            // The center page opens before loading starts, so it is already shown while the tree
            // fills.
            ShowCenterPage();
            // The work delegate loads official templates, then self-built ones, with text
            // progress, and the success callback expands both roots. The callback that takes an
            // exception and the last callback also run completedAction2, so the toolbar is
            // re-enabled on those endings too.
            LoadingTaskForm.StartInline(panel2, "打开模板", false, (progressReport, checkCancel, f) =>
            {
                progressReport("加载官方模板");
                // A null progressReport is passed, so official loading shows only the text set
                // just before.
                ReloadOfficeMbs(checkCancel, null);
                progressReport("加载自建模板");
                ReloadSelfMb(checkCancel, (current, total) =>
                {
                    progressReport($"加载自建模板 {current}/{total}");
                });
                // Clears the progress text once both loads return.
                progressReport("");
            }, (f) =>
            {
                this.Invoke(() =>
                {
                    _officeRootTreeNode.Expand();
                    _selfRootTreeNode.Expand();
                });

                completedAction2();
            }, (ex, form) => completedAction2(), (form) => completedAction2(), _log);
        }

        #endregion

        /// <summary>
        /// Follows the first child at each level down to a node with no children. A childless node
        /// returns itself; for root, type node, template, first node, the result is that first node
        /// when it has no children.
        /// </summary>
        private TreeNode GetFirstMbTable(TreeNode treeNode)
        {
            if(treeNode.Nodes.Count > 0)
            {
                return GetFirstMbTable(treeNode.Nodes[0]);
            }
            else
            {
                return treeNode;
            }
        }

        /// <summary>
        /// Creates the search dialog once and reuses it; when it already exists, Hide followed by
        /// Show displays it again, owned by this form.
        /// </summary>
        private void OpenSearchForm()
        {
            if (_searchForm == null || _searchForm.IsDisposed)
            {
                _searchForm = new SearchMbDialog(
                    (keyword, searchData) =>
                    {
                        // Walks every node in the tree and returns each whose text contains the
                        // keyword and whose Tag is an official or self-built node model, checking
                        // cancel after each node. String.Contains is ordinal and case-sensitive.
                        foreach (TreeNode node in TreeNodeUtils.GetAllNodes(this.MbTreeView))
                        {
                            if (node.Text.Contains(keyword))
                            {
                                // Roots, type nodes, templates and examples can match by text but
                                // are never returned, because only node model tags are converted
                                // to UniteMbNodeModel.
                                if (node.Tag != null && node.Tag is MbNodeModel)
                                {
                                    var mbNode = (MbNodeModel)node.Tag;
                                    searchData.ReturnMbAction(UniteMbNodeModel.FromOfficialMbNode(mbNode));
                                }
                                else if (node.Tag != null && node.Tag is SelfMbNodeModel)
                                {
                                    var mbNode = (SelfMbNodeModel)node.Tag;
                                    searchData.ReturnMbAction(UniteMbNodeModel.FromSelfMbNode(mbNode));
                                }
                            }
                            if (searchData.CheckCancelFunc())
                            {
                                break;
                            }
                        }
                    },
                    (unitMbNode) =>
                    {
                        // Rebuilds the node's tree name from the OfficialMb flag and Id, searches
                        // the whole tree for it and makes the first match current; no match does
                        // nothing.
                        string nodeId;
                        if (unitMbNode.OfficialMb)
                        {
                            nodeId = GetMbNodeTreeNodeName(unitMbNode.Id);
                        }
                        else
                        {
                            nodeId = GetSelfMbNodeTreeNodeName(unitMbNode.Id);
                        }
                        this.Invoke(() =>
                        {
                            var childs = MbTreeView.Nodes.Find(nodeId, true);
                            if (childs?.Length > 0)
                            {
                                MbTreeView.SetCurrentNode(childs[0], true);
                            }
                        });
                    }, () =>
                    {
                        // Keyword history is read and appended through commands; the dialog keeps
                        // none of it itself.
                        return _commandSender.SendAndGetResult(new GetSearchKeywordsCommand(), m => m.ReturnKeywordList);
                    }, (keywords) =>
                    {
                        _commandSender.Send(new AppendSearchKeywordCommand() { Keywords = keywords });
                    });
                _searchForm.StartPosition = FormStartPosition.CenterScreen;
                _searchForm.Show(this);
            }
            else
            {
                _searchForm.Hide();
                _searchForm.Show(this);
            }
        }

        /// <summary>
        /// Routes a node by its Tag. Roots, templates, folders and official nodes without a
        /// CellInfoId show the center page. Sheet nodes and examples open read-only cell data in
        /// the center view and publish ShowTableEvent, and missing cell data is replaced by a blank
        /// sheet.
        /// </summary>
        private void OpenNodeContent(TreeNode node)
        {
            // Runs on double-click or key press in the read-only sheet. For a node model Tag it
            // asks whether to create a table, and on code 1 it publishes ChangeMbNodeEvent and
            // sends ShowAddTableCommand. An example node's Tag matches neither type, so nothing is
            // asked.
            XAction readonlyAction = () => {
                ThreadUtils.Execute(this, _log, _commandSender, () =>
                {
                    if (node.Tag is MbNodeModel || node.Tag is SelfMbNodeModel)
                    {
                        if (this.Invoke(() => ShowMessageAndGetResultCode(this, "当前是模板表格，请新建后才编辑！",
                                new ButtonItem() { Code = "1", Text = "新建表格" },
                                new ButtonItem() { Code = "2", Text = "取消", Key = Keys.Escape }))
                            == "1")
                        {
                            UniteMbNodeModel mbNode;
                            if (node.Tag is SelfMbNodeModel)
                            {
                                var selfMbNode = (SelfMbNodeModel)node.Tag;
                                mbNode = UniteMbNodeModel.FromSelfMbNode(selfMbNode);
                            }
                            else
                            {
                                var officeMbNode = (MbNodeModel)node.Tag;
                                mbNode = UniteMbNodeModel.FromOfficialMbNode(officeMbNode);
                            }

                            // The chosen node is published before the add command is sent, the
                            // same order AddTable uses.
                            _eventPublisher.Publish(new Events.Mbs.ChangeMbNodeEvent() { DateTime = DateTime.Now, Node = mbNode });
                            _commandSender.Send(new Commands.UnitProjects.ShowAddTableCommand());
                        }
                    }
                });
            };

            // Roots are matched by reference because the official root's Name is shared with the
            // type nodes. Type nodes have no Tag and match no branch, so selecting one opens
            // nothing.
            if (object.ReferenceEquals(node, _officeRootTreeNode))
            {
                ShowCenterPage();
            }
            else if (object.ReferenceEquals(node, _selfRootTreeNode))
            {
                ShowCenterPage();
            }
            else if (node.Tag is MbModel)
            {
                ShowCenterPage();
            }
            else if (node.Tag is SelfMbNodeModel)
            {
                var mbNode = (SelfMbNodeModel)node.Tag;
                if(mbNode.NodeType == MbNodeType.Folder)
                {
                    ShowCenterPage();
                }
                else
                {
                    // Null when AI asking is disabled. Otherwise it sends CellAskCommand with this
                    // node's type, table name, title and the asked content, and ignores the cell
                    // argument.
                    var askAction = _cellAiAskEnabled ? new SyroRex.Delegates.XAction<AxCELL50LibU.AxCell, string>((cell, content) =>
                    {
                        _commandSender.Send(new CellAskCommand()
                        {
                            OfficialMb=false,
                            MbNodeId = mbNode.Id,
                            MbNodeType = mbNode.NodeType,
                            MbNodeName = mbNode.TableName,
                            MbNodeTitle = mbNode.Title,
                            Content = content
                        });
                    }) : null;
                    // Cell data is fetched by node id with OfficialMb false; a null result becomes
                    // CellUtils.GetBlankCellContent.
                    var cellBytes = _commandSender.SendAndGetResult(new GetMbNodeCellDataCommand() { 
                    OfficialMb=false,
                    MbNodeId = mbNode.Id,
                    }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();
                    // AfterOpenAction and BeforeCloseAction keep _centerFormOpenNode on this tree
                    // node only while its sheet is open.
                    _commandSender.Send(new OpenInfoCommand() {
                        AfterOpenAction = () => {
                            _centerFormOpenNode = node;
                        },
                        BeforeCloseAction=() => { 
                            _centerFormOpenNode = null;
                        },
                        IsCellDesign = false,
                        IsCellReadonly = true,
                        Infos = new List<OpenInfoCommand.InfoModel>()
                        {
                            new OpenInfoCommand.CellInfoModel()
                            {
                                Title = "模板表格:"+mbNode.Title,
                                CellContent = cellBytes,
                                CellDoubleClickAction = (cell,position) => {
                                    readonlyAction();
                                },
                                CellKeyDownAction = (cell,key) => {
                                    readonlyAction();
                                },
                                AskAiAction  = askAction,
                                AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                            }
                        }
                    });
                    _eventPublisher.Publish(new ShowTableEvent()
                    {
                        DateTime = DateTime.Now,
                        MbNodeId = mbNode.Id,
                        OfficialMb=false
                    });
                }
            }
            else if (node.Tag is MbNodeModel)
            {
                var mbNode = (MbNodeModel)node.Tag;
                // An official node without a CellInfoId has no sheet of its own, so it is treated
                // like a folder.
                if (mbNode.NodeType == MbNodeType.Folder || mbNode.CellInfoId == null)
                {
                    ShowCenterPage();
                }
                else
                {
                    var askAction = _cellAiAskEnabled ? new SyroRex.Delegates.XAction<AxCELL50LibU.AxCell, string>((cell, content) =>
                    {
                        _commandSender.Send(new CellAskCommand()
                        {
                            OfficialMb = true,
                            MbNodeId = mbNode.Id,
                            MbNodeType = mbNode.NodeType,
                            MbNodeName = mbNode.TableName,
                            MbNodeTitle = mbNode.Title,
                            Content = content
                        });
                    }) : null;
                    var cellBytes = _commandSender.SendAndGetResult(new GetMbNodeCellDataCommand() 
                    {
                        OfficialMb = true,
                        MbNodeId = mbNode.Id,
                    }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();
                    _commandSender.Send(new OpenInfoCommand()
                    {
                        AfterOpenAction = () => {
                            _centerFormOpenNode = node;
                        },
                        BeforeCloseAction = () => {
                            _centerFormOpenNode = null;
                        },
                        IsCellDesign = false,
                        IsCellReadonly=true,
                        Infos = new List<OpenInfoCommand.InfoModel>()
                        {
                            new OpenInfoCommand.CellInfoModel()
                            {
                                Title = "模板表格:"+mbNode.Title,
                                CellContent = cellBytes,
                                CellDoubleClickAction = (cell,position) => {
                                    readonlyAction();
                                },
                                CellKeyDownAction = (cell,key) => {
                                    readonlyAction();
                                },
                                AskAiAction  = askAction,
                                AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                            }
                        }
                    });
                    _eventPublisher.Publish(new ShowTableEvent()
                    {
                        DateTime = DateTime.Now,
                        MbNodeId = mbNode.Id,
                        OfficialMb=true
                    });
                }
            }
            else if (node.Tag is MbExampleModel)
            {
                var exampleModel = (MbExampleModel)node.Tag;
                // The parent must be an official node. The sheet title uses the parent's title,
                // not the example's.
                var mbNode = (MbNodeModel)node.Parent.Tag;
                if (mbNode.NodeType == MbNodeType.Folder || mbNode.CellInfoId == null)
                {
                    ShowCenterPage();
                }
                else
                {
                    // The AI ask and ShowTableEvent name the parent node, while the cell data
                    // comes from the example's own CellInfoId through GetMbCellDataCommand.
                    var askAction = _cellAiAskEnabled ? new SyroRex.Delegates.XAction<AxCELL50LibU.AxCell, string>((cell, content) =>
                    {
                        _commandSender.Send(new CellAskCommand()
                        {
                            OfficialMb = true,
                            MbNodeId = mbNode.Id,
                            MbNodeType = mbNode.NodeType,
                            MbNodeName = mbNode.TableName,
                            MbNodeTitle = mbNode.Title,
                            Content = content
                        });
                    }) : null;
                    var cellBytes = _commandSender.SendAndGetResult(new GetMbCellDataCommand() {
                        CellInfoId = exampleModel.CellInfoId
                    }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();
                    _commandSender.Send(new OpenInfoCommand()
                    {
                        AfterOpenAction = () =>
                        {
                            _centerFormOpenNode = node;
                        },
                        BeforeCloseAction = () =>
                        {
                            _centerFormOpenNode = null;
                        },
                        IsCellDesign = false,
                        IsCellReadonly = true,
                        Infos = new List<OpenInfoCommand.InfoModel>()
                        {
                            new OpenInfoCommand.CellInfoModel()
                            {
                                Title = "模板表格示例:"+mbNode.Title,
                                CellContent = cellBytes,
                                CellDoubleClickAction = (cell,position) => {
                                    readonlyAction();
                                },
                                CellKeyDownAction = (cell,key) => {
                                    readonlyAction();
                                },
                                AskAiAction  = askAction,
                                AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                            }
                        }
                    });
                    _eventPublisher.Publish(new ShowTableEvent()
                    {
                        DateTime = DateTime.Now,
                        MbNodeId = mbNode.Id,
                        OfficialMb=true
                    });
                }
            }
        }

        #region 新建表格相关函数

        /// <summary>
        /// Creates a table from the node in the open project, as the main template tree does
        /// (withFolder makes no folder: the main version has no such route). There is no open project: throws
        /// UnOpenUnitProjectException. No edit right, or a node that is not a table or example:
        /// returns quietly. For an example, the new table starts from the example's cell data.
        /// </summary>
        private void AddTable(TreeNode node, bool withFolder = false)
        {
            if (node == null)
            {
                return;
            }
            if (!this._unitProjectId.HasValue)
            {
                throw new UnOpenUnitProjectException();
            }
            // Permission is fetched fresh on each call; without AllowEdit the method returns
            // before the Tag is examined.
            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand() { UnitProjectId = this._unitProjectId.Value }, m => m.ReturnPermission);
            if (!permission.AllowEdit)
            {
                return;
            }

            UniteMbNodeModel uniteMbNode;
            long? exampleCellInfoId = null;
            if (node.Tag is MbNodeModel)
            {
                uniteMbNode = UniteMbNodeModel.FromOfficialMbNode((MbNodeModel)node.Tag);
            }
            else if (node.Tag is SelfMbNodeModel)
            {
                uniteMbNode = UniteMbNodeModel.FromSelfMbNode((SelfMbNodeModel)node.Tag);
            }
            else if (node.Tag is MbExampleModel)
            {
                var example = node.Tag as MbExampleModel;
                exampleCellInfoId = example.CellInfoId;
                // An example creates its table from the parent official node. exampleCellInfoId
                // makes the add command load the example's cell data and sets FillAllProjectInfo.
                uniteMbNode = UniteMbNodeModel.FromOfficialMbNode((MbNodeModel)node.Parent.Tag);
            }
            else
            {
                return;
            }
            // Only the five listed node types create a table. Any other type, such as a folder,
            // falls out of the switch with no effect and leaves the collapse flag unset.
            switch (uniteMbNode.NodeType)
            {
                case MbNodeType.Bu:
                case MbNodeType.Zhi:
                case MbNodeType.Xiang:
                case MbNodeType.Shi:
                case MbNodeType.Jian:
                    ThreadUtils.Execute(this, _log, _commandSender, () =>
                    {
                        _eventPublisher.Publish(new Events.Mbs.ChangeMbNodeEvent() { DateTime = DateTime.Now, Node = uniteMbNode });
                        _commandSender.Send(new Commands.UnitProjects.ShowAddTableCommand()
                        {
                            GetCellDataFunc = exampleCellInfoId.HasValue ? () => _commandSender.SendAndGetResult(new GetMbCellDataCommand { CellInfoId = exampleCellInfoId.Value }, m => m.ReturnCellData) : (XFunc<byte[]>)null,
                            FillAllProjectInfo = exampleCellInfoId.HasValue,
                        });
                    });
                    // Cancels the expand or collapse that a TreeView double-click normally
                    // triggers on the node. From the context menu it is set as well and waits for
                    // the next expand or collapse.
                    this._stopCurrentMBNodeCollapseOrExpandOnce = true;
                    break;
            }
        }

        private void AddTableWithFolder(TreeNode node)
        {
            AddTable(node, true);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Builds the two roots, reads the open unit project, then reloads. If loading ends with no
        /// official templates and the user is a manager, template selection opens. When official
        /// nodes exist after that, project settings open and the first leaf of the official tree
        /// becomes current.
        /// </summary>
        private void MbForm_Shown(object sender, EventArgs e)
        {
            // Docking is set here and overrides the fixed location and size from
            // InitializeComponent.
            MbTreeView.Dock = DockStyle.Fill;


            _officeRootTreeNode = CreateOfficialNode();
            _selfRootTreeNode = CreateSelfRootNode();
            MbTreeView.Nodes.Add(_officeRootTreeNode);
            MbTreeView.Nodes.Add(_selfRootTreeNode);

            // A null current project leaves _unitProjectId null until OpenUnitProjectEvent
            // arrives.
            this._unitProjectId = _commandSender.SendAndGetResult(new GetCurrentUnitProjectCommand(),
                m => m.ReturnUnitProject)?.Id;
            ThreadUtils.Execute(this, () =>
                {
                    this.ReloadMbs(() =>
                    {
                        if (!(_officeRootTreeNode.Nodes?.Count > 0))
                        {
                            ThreadUtils.Execute(this, _log, _commandSender, () =>
                            {
                                var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
                                if (permission.IsManager)
                                {
                                    _commandSender.Send(new ShowMbSelectCommand() { IsNullProject = true });
                                    if (_officeRootTreeNode.Nodes?.Count > 0)//重新查看模板权限，修改后再检查一次
                                    {
                                        _commandSender.Send(new ShowProjectSettingFormCommand() { IsNullProject = true });
                                        this.Invoke(() =>
                                        {
                                            // Starts from the official root, so the target is
                                            // reached through first children: the first type node,
                                            // then its first template, and so on down.
                                            var firstMbTable = this.GetFirstMbTable(_officeRootTreeNode);
                                            firstMbTable.Expand();
                                            MbTreeView.Nodes[0].EnsureVisible();
                                            MbTreeView.SetCurrentNode(firstMbTable,false);
                                        });
                                    }
                                }
                            });
                        }
                    });
                });
        }

        /// <summary>
        /// Reloads with no completion action, so the end of loading only re-enables the toolbar.
        /// </summary>
        private void ReloadToolButton_Click(object sender, EventArgs e)
        {
            this.ReloadMbs();
        }

        #region Private Methods

        /// <summary>
        /// Keeps CurrentNode in step with the changed node, opens its content, then returns focus
        /// to the tree; a null node does nothing.
        /// </summary>
        private void MbTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
            }
            else
            {
                if (!object.ReferenceEquals(MbTreeView.CurrentNode, node))
                {
                    this.MbTreeView.SetCurrentNode(node, false);
                }
                this.OpenNodeContent(node);
                if (!this.MbTreeView.Focused)
                {
                    this.MbTreeView.Focus();
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Double-click goes straight to AddTable, which for table node types also arms the
        /// one-time expand or collapse cancel.
        /// </summary>
        private void MbTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            this.AddTable(node);
        }

        /// <summary>
        /// Cancels one collapse after AddTable sets the flag, then clears the flag so later
        /// collapses go through.
        /// </summary>
        private void MbTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce = false;
            }
        }

        /// <summary>
        /// Cancels one expand after AddTable sets the flag, then clears the flag so later expands
        /// go through.
        /// </summary>
        private void MbTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce = false;
            }
        }

        #region ToolStrip Event

        /// <summary>
        /// Calls this form's own handler directly without the null-project flag, so the selection
        /// window opens at its full height.
        /// </summary>
        private void AddToolButton_Click(object sender, EventArgs e)
        {
            Handle(new ShowMbSelectCommand());
        }

        private void ExpandTreeNodeButton_Click(object sender, EventArgs e)
        {
            // Expands the whole subtree of the current node; with no current node nothing happens.
            this.MbTreeView?.CurrentNode?.ExpandAll();
        }

        private void CollapseTreeNodeButton_Click(object sender, EventArgs e)
        {
            this.MbTreeView?.CurrentNode?.Collapse();
        }

        private void SearchToolButton_Click(object sender, EventArgs e)
        {
            this.OpenSearchForm();
        }
        #endregion

        #region MenuEvenet

        /// <summary>
        /// Both add items act on the tree's current node, whose Tag NodeMenu_Opening has already
        /// checked.
        /// </summary>
        private void AddMenuItem_Click(object sender, EventArgs e)
        {
            this.AddTable(MbTreeView.CurrentNode);
        }

        private void AddWithMenu_Click(object sender, EventArgs e)
        {
            this.AddTableWithFolder(MbTreeView.CurrentNode);
        }

        private void RecursionAddMenu_Click(object sender, EventArgs e)
        {
            throw new SyroRex.Exceptions.BizException("待实现...");
        }

        #endregion

        #region UI Event

        /// <summary>
        /// Runs each time the menu opens. It throws with no open project and cancels for a
        /// read-only project or a node without a Tag. Otherwise it disables every item and enables
        /// those that fit the Tag: node models allow both adds, plus the whole-add item when the
        /// node has children, and examples allow both adds.
        /// </summary>
        private void NodeMenu_Opening(object sender, CancelEventArgs e)
        {
            if (!_unitProjectId.HasValue)
            {
                throw new UnOpenUnitProjectException();
            }
            // Permission is asked on every opening, so a change takes effect at the next
            // right-click.
            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProjectId.Value }, m => m.ReturnPermission);
            if (permission.ReadOnly)
            {
                if(e != null)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                TreeNode node = MbTreeView.CurrentNode;
                if (node == null || node.Tag == null)
                {
                    e.Cancel = true;
                }
                else
                {
                    foreach (ToolStripItem item in NodeMenu.Items)
                    {
                        item.Enabled = false;
                    }
                    // A template node's Tag matches no branch, so the menu opens with every item
                    // disabled.
                    UniteMbNodeModel uniteMbNode;
                    if (node.Tag is MbNodeModel)
                    {
                        uniteMbNode = UniteMbNodeModel.FromOfficialMbNode((MbNodeModel)node.Tag);
                        AddMenuItem.Enabled = true;
                        AddWithFolderMenu.Enabled = true;
                        RecursionAddMenu.Enabled = node.Nodes.Count > 0;
                    }
                    else if (node.Tag is SelfMbNodeModel)
                    {
                        uniteMbNode = UniteMbNodeModel.FromSelfMbNode((SelfMbNodeModel)node.Tag);
                        AddMenuItem.Enabled = true;
                        AddWithFolderMenu.Enabled = true;
                        RecursionAddMenu.Enabled = node.Nodes.Count > 0;
                    }
                    else if (node.Tag is MbExampleModel)
                    {
                        AddMenuItem.Enabled = true;
                        AddWithFolderMenu.Enabled = true;
                    }
                }

            }
        }

        #endregion

        #region 强制项目修改
        /// <summary>
        /// Opens the template selection page in a modal WebBrowserForm. With IsNullProject the
        /// query IsNullProject=True is appended and the window is shorter. The script executer's
        /// callback runs ReloadMbs, and the using block disposes the window once the dialog closes.
        /// </summary>
        public void Handle(ShowMbSelectCommand command)
        {
            string url = _commandSender.SendAndGetResult(new GetMbsPageCommand(),m=>m.ReturnUrl);
            var nullProject = command.IsNullProject;
            if(nullProject)
            {
                // Appended with a question mark, so the page URL must not already carry a query
                // string.
                url = url + "?IsNullProject="+ nullProject.ToString();
            }
            var scriptExecuter = new MbSelectPageBrowserScriptExecuter(() =>
            {
                ReloadMbs();
            });
            using (var frm = new WebBrowserForm(this._webViewFactory,url, scriptExecuter))
            {
                // The executer is tied to its window before ShowDialog, which blocks until the
                // window closes.
                scriptExecuter.SetBelongForm(frm);
                frm.CloseFormWhenEsc = true;
                frm.Text = "选择模板";
                if (nullProject)
                {
                    frm.Size = new Size(1000, 395);
                }
                else
                {
                    frm.Size = new Size(1000, 600);
                }
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Updates the project id that AddTable and NodeMenu_Opening check; the tree is not
        /// reloaded here.
        /// </summary>
        public void Handle(OpenUnitProjectEvent @event)
        {
            this._unitProjectId = @event.UnitProjectId;
        }
        #endregion

        /// <summary>
        /// Clears all tree nodes when the form closes; the close is never cancelled.
        /// </summary>
        private void MbForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MbTreeView.Nodes.Clear();
        }
    }
}
