/*
 * Loads and shows template trees. It builds the official templates grouped by province and
 * profession, the self-built templates, the BaoYanDan templates, and a second "has table" tree
 * that holds only the nodes the current project uses. ReloadMbs runs an inline loading task that
 * calls ReloadOfficeMbs, then ReloadSelfMb, then ReloadBaoYanDanMb. Each of these fetches data
 * through the command sender and makes its tree changes on the UI thread through Invoke. The
 * fetched lists _mbs, _nodes, _selfNodes and _baoYanDanNodes stay in fields. ReloadHasTableMbs and
 * the parent-walk helpers read them later, so the has-table reload depends on an earlier full
 * reload.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using SyroRex.WebViews;
using GarroRa.Commands2.Mbs;
using GarroRa.Events;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using GarroRa.Events2.Commons;
using GarroRa.Commands2.MbForms;
using GarroRa.Events.Mains;
using GarroRa.Events.UnitProjects;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands.Mbs;

namespace GarroRa.Forms
{
    public partial class MbForm : Form,
        ICommandHandler<ShowMbSelectCommand>,
        ICommandHandler<GetChildMbsCommand>,
        ICommandHandler<GetOpendMbsCommand>,
        ICommandHandler<GetOpenedMbNodesCommand>,
        ICommandHandler<GetOpenedSelfMbNodesCommand>,
        ICommandHandler<GetMbIdsCommand>,
        ICommandHandler<GarroRa.Commands.Mbs.RefreshDataCommand>,
        ICommandHandler<ReloadSelfMbCommand>,
        ICommandHandler<ReloadSelfBaoYanDanCommand>,
        ICommandHandler<GetMbHasTableCommand>,
        ICommandHandler<LocateMbNodeCommand>,
        ICommandHandler<SearchMbCommand>,
        ICommandHandler<StartAddingMbCommand>,
        ICommandHandler<ShowMbNodeCommand>,
        IEventHandler<ChangeMbUsedCountEvent>,
        IEventHandler<RefreshDataEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<OpenSearchFormEvent>
    {
        /// <summary>
        /// Each of these properties resolves its service from _container on every read instead of
        /// caching it, so _container must be assigned before any of them is touched.
        /// </summary>
        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }
        private IEventPublisher _eventPublisher { get { return _container.GetObject<IEventPublisher>(); } }
        private ILogFactory _logFactory { get { return _container.GetObject<ILogFactory>(); } }
        private IWebViewFactory _webViewFactory { get { return _container.GetObject<IWebViewFactory>(); } }
        /// <summary>
        /// A new logger is created from the factory on each access of this property.
        /// </summary>
        private ILog _log { get { return _logFactory.Create<MbForm>(); } }

        private TreeNode _centerFormOpenNode;//打开的中心报表所在的节点
        private ProvinceWithAll _userProvinceStandardId;//当前用户所在省
        private bool _stopCurrentMBNodeCollapseOrExpandOnce = false;//在部分地方触发事件后无需再触发树节点展开折叠事件
        private bool _stopCurrentMBNodeCollapseOrExpandOnce2 = false;//在部分地方触发事件后无需再触发树节点展开折叠事件

        /// <summary>
        /// 模板数据填充类型
        /// </summary>
        MbForm.FillType _fillType = MbForm.FillType.All;
        const string FolderImageKey = "folder";
        const string ShiImageKey = "shi";

        const string OfficialTreeNodeId = "official_root";
        const string SelfRootTreeNodeId = "self_root";
        const string BaoYanDanMbRootTreeNodeId = "baoYanDan_root";
        const string OriginalRecordMbRootTreeNodeId = "originalRecord_root";

        private TreeNode _officeRootTreeNode, _selfRootTreeNode, _baoYanDanMbRootTreeNode, _originalRecordMbRootTreeNode;
        private TreeNode _officeHasTableRootTreeNode, _selfHasTableRootTreeNode;
        private long? _unitProjectId = null;
        private SearchMbDialog _searchForm;
        private Boolean _cellSettingEnabled;
        private Boolean _cellAiAskEnabled;
        private String _cellAiAskMenuTextFormat;

        private IContainer _container;
        private MyTreeView MbTreeView;
        private ContextMenuStrip MbMenu;
        private ToolStripMenuItem AddTableMenu;
        private ImageList MBTreeViewNodeImageList;
        private ToolStripMenuItem CollectionMenu;
        private ToolStrip TopTool;
        private ToolStripButton AddToolButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ExpandTreeNodeButton;
        private ToolStripButton CollapseTreeNodeButton;
        private ToolStripButton SearchToolButton;
        private Panel TopPanel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton HadTableToolButton;
        private ToolStripButton ReloadToolButton;
        private ToolStripMenuItem AddOfficialMbMenuItem;
        private ToolStripMenuItem ManageSelfMbMenuItem;
        private ToolStripMenuItem ManageSelfBYDMbMenuItem;
        private ToolStripMenuItem AddToTemplateToolStripMenuItem;
        private ToolStripMenuItem AddToTemplateTableToolStripMenuItem;
        private ToolStripMenuItem AddToTemplateBydToolStripMenuItem;
        private System.Windows.Forms.SplitContainer MBSplitContainer;
        private MyTreeView MBForHasTableTreeView;
        private ToolStripMenuItem ExportPdfToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolexport;
        private ToolStripMenuItem addTree;

        /// <summary>
        /// Walks the ParentNodeId links upward through _nodes and returns the ancestors root first,
        /// immediate parent last. It returns null rather than an empty list when the node has no
        /// parent or the parent is not in _nodes. Example: for C→B→A with A at the top, the call
        /// for A returns null, B's call yields [A], and C's call yields [A, B]. The links are
        /// expected to form a tree, because the recursion keeps no visited set.
        /// </summary>
        private List<MbNodeModel> GetParentNodes(MbNodeModel node)
        {
            if (node.ParentNodeId != null)
            {
                var parent = _nodes.Find(m => m.Id == node.ParentNodeId);
                if (parent != null)
                {
                    // The null from the topmost ancestor becomes an empty list here, so each level
                    // can append its own parent.
                    var parents = GetParentNodes(parent) ?? new List<MbNodeModel>();
                    parents.Add(parent);
                    return parents;
                }
            }
            return null;
        }

        /// <summary>
        /// Same upward walk as GetParentNodes, but over _selfNodes. It gives root-first ordering
        /// and returns null when there is no parent or the parent is not found.
        /// </summary>
        private List<SelfMbNodeModel> GetSelfNodeParentNodes(SelfMbNodeModel node)
        {
            if (node.ParentNodeId != null)
            {
                var parent = _selfNodes.Find(m => m.Id == node.ParentNodeId);
                if (parent != null)
                {
                    var parents = GetSelfNodeParentNodes(parent) ?? new List<SelfMbNodeModel>();
                    parents.Add(parent);
                    return parents;
                }
            }
            return null;
        }

        /// <summary>
        /// Same upward walk over _baoYanDanNodes, following ParentId instead of ParentNodeId.
        /// </summary>
        private List<BaoYanDanModel> GetBaoYanDanNodeParentNodes(BaoYanDanModel node)
        {
            if (node.ParentId != null)
            {
                var parent = _baoYanDanNodes.Find(m => m.Id == node.ParentId);
                if (parent != null)
                {
                    var parents = GetBaoYanDanNodeParentNodes(parent) ?? new List<BaoYanDanModel>();
                    parents.Add(parent);
                    return parents;
                }
            }
            return null;
        }

        #region 文字树视图章节树加载
        #region 数据加载
        /// <summary>
        /// Fetches the official templates with a forced refresh and sorts them by province, then by
        /// SortNo. It works out the user's province, rebuilds the official root on the UI thread,
        /// and then fetches and builds the nodes of each template one province/profession group at
        /// a time. It replaces _mbs and _nodes only when at least one template comes back.
        /// </summary>
        private void ReloadOfficeMbs(XFunc<bool> checkCancel, Action<string> progressReport)
        {
            progressReport("获取官方模板列表");
            var ms = _commandSender.SendAndGetResult<List<MbModel>, GetCurrentMbsCommand>(new GetCurrentMbsCommand() { MustRefresh = true }, m => m.ReturnMbs);
            var ms2 = ms.OrderBy(m => (int)m.Province, true, m => m.SortNo, true);
            // Templates tagged ProvinceWithAll.All are left out, so only province-specific
            // templates decide the user's province. If none remain, the province becomes All.
            var milist = ms2.FindAll(m => m.Province != ProvinceWithAll.All);
            if (milist == null || milist.Count == 0)
            {
                _userProvinceStandardId = ProvinceWithAll.All;
            }
            else
            {
                // All province-specific templates must share one province. For example, templates
                // for two different provinces give a group count of 2 and throw, which aborts the
                // rest of this reload.
                if (milist.Grouping(m => m.Province).Count != 1)
                {
                    throw new Exception("获取选择模板的省标有误");
                }
                _userProvinceStandardId = milist.FirstOrDefault().Province;
            }
            // The root is built from the whole sorted list on the UI thread before the empty check
            // below.
            this.Invoke(() =>
            {
                BuildMbTreeView("Mb", _officeRootTreeNode, OnReloadOfficeMbTreeNoteClick, ms2);
            });
            // This is true for both a null and an empty list. In that case _mbs and _nodes keep
            // whatever an earlier reload left in them.
            if (!(ms2?.Count > 0))
            {
                return;
            }
            // These fields are rebuilt from scratch here. ReloadHasTableMbs and GetParentNodes
            // read them later.
            _mbs = new List<MbModel>();
            _nodes = new List<MbNodeModel>();
            int totalCount = ms2.Count;
            // The counter starts at -1 and is incremented before use, so the percentage is
            // (position + 1) of total. For example, the first of 4 templates gives
            // GetPercentage(1, 4).
            int currentCount = -1;
            foreach (var mgs in ms2.Grouping(m => m.Province))
            {
                ProvinceWithAll provinceId = mgs.Key;
                foreach (var ps in mgs.Value.Grouping(m => m.Profession))
                {
                    ProfessionWithAll professionId = ps.Key;

                    var ms3 = ps.Value.OrderBy(m => m.SortNo, true, m => m.MbId, true);
                    // Invoke returns the province/profession group node created on the UI thread,
                    // so the same node can be expanded once its templates are added.
                    var mbTypeTreeNode = this.Invoke(() => BuildOrGetOfficeModelTreeNode(provinceId, professionId));
                    foreach (var mb in ms3)
                    {
                        currentCount++;
                        int percent = NumberUtils.GetPercentage(currentCount + 1, totalCount);
                        progressReport("获取官方模板-" + mb.Name);
                        // Nodes are fetched with one command per template, in sequence, on the
                        // loading task's thread rather than the UI thread.
                        var nodes = _commandSender.SendAndGetResult<List<MbNodeModel>, GetMbNodesCommand>(new GetMbNodesCommand() { MbId = mb.MbId }, m => m.ReturnNodes);
                        progressReport("获取官方模板-" + mb.Name);
                        this.Invoke(() =>
                        {
                            BuildMbTreeNode(ModelType.Mb.ToString(), provinceId, professionId, mb, nodes);
                        });
                        // Nodes from every template build up in one list, so parent lookups and
                        // the has-table filter can search across all templates.
                        _nodes.AddRange(nodes);
                        _mbs.Add(mb);
                    }
                    this.Invoke(() => { mbTypeTreeNode.ExpandAll(); });
                }
            }
        }

        /// <summary>
        /// Reloads the self-built nodes with a forced refresh, treating a null result as an empty
        /// list. It then clears and rebinds the self root on the UI thread. The progress callback
        /// forwards (current, total) and returns false once checkCancel reports cancellation.
        /// </summary>
        private void ReloadSelfMb(XFunc<bool> checkCancel, XAction<int, int> progressReport)
        {
            _selfNodes = _commandSender.SendAndGetResult<List<SelfMbNodeModel>, Commands2.SelfMbs.GetOrLoadNodesCommand>(new Commands2.SelfMbs.GetOrLoadNodesCommand()
            {
                MustRefresh = true
            }, m => m.ReturnNodes) ?? new List<SelfMbNodeModel>();
            this.Invoke(() =>
            {
                _selfRootTreeNode.Nodes.Clear();
                BindSelfMbTreeView(_selfRootTreeNode, _selfNodes, (current, total) =>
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
        /// Same flow as ReloadSelfMb for the BaoYanDan nodes. It binds against the BaoYanDan root
        /// and expands that root fully afterwards.
        /// </summary>
        private void ReloadBaoYanDanMb(XFunc<bool> checkCancel, XAction<int, int> progressReport)
        {
            _baoYanDanNodes = _commandSender.SendAndGetResult<List<BaoYanDanModel>, Commands2.BaoYanDans.GetOrLoadNodesCommand>(new Commands2.BaoYanDans.GetOrLoadNodesCommand()
            {
                MustRefresh = true
            }, m => m.ReturnNodes) ?? new List<BaoYanDanModel>();
            this.Invoke(() =>
            {
                _baoYanDanMbRootTreeNode.Nodes.Clear();
                BindBaoYanDanMbTreeView(_baoYanDanNodes, (current, total) =>
                {
                    progressReport(current, total);
                    if (checkCancel())
                    {
                        return false;
                    }
                    return true;
                });
                _baoYanDanMbRootTreeNode.ExpandAll();
            });
        }

        /// <summary>
        /// Builds the has-table trees from nodes already loaded. It asks which official and
        /// self-built node ids the current project uses, then collects those nodes together with
        /// all their ancestors, without duplicates, so each used node keeps its full chain. Only
        /// templates that own a collected node are shown. This needs a prior full reload, because
        /// it searches _nodes, _mbs and _selfNodes and fetches no templates itself.
        /// </summary>
        private void ReloadHasTableMbs(XFunc<bool> checkCancel, XAction<int, int, string> progressReport = null)
        {
            //先加载当前项目使用过的模板节点
            var useIds = new GetInfoMbNodeIdsCommand();
            _commandSender.Send(useIds);
            var useMbNodeIds = useIds.ReturnMbNodeIds;
            var nodes = new List<MbNodeModel>();
            // Example: if the used ids are {C} and C→B→A, the list becomes [C, A, B]. The Contains
            // checks stop an ancestor that several used nodes share from being added twice.
            var mbNodes = _nodes.FindAll(m => useMbNodeIds.Contains(m.Id));
            foreach (var mnode in mbNodes)
            {
                if (!nodes.Contains(mnode))
                {
                    nodes.Add(mnode);
                }
                var parents = GetParentNodes(mnode);
                if (parents?.Count > 0)
                {
                    foreach (var parent in parents)
                    {
                        if (!nodes.Contains(parent))
                        {
                            nodes.Add(parent);
                        }
                    }
                }
            }
            var mbs = new List<MbModel>();
            // The distinct template ids of the collected nodes decide which templates appear.
            // Looping over _mbs keeps their loaded order.
            var mbIds = nodes.Mapping(m => m.MbId).XDistinct();
            foreach (var mb in _mbs)
            {
                if (mbIds.Contains(mb.MbId))
                {
                    mbs.Add(mb);
                }
            }
            var selfNodes = new List<SelfMbNodeModel>();
            // Self-built nodes are filtered with the self-node id list from the same command
            // result, then their ancestors are added the same way.
            var selfMbNodes = _selfNodes.FindAll(m => useIds.ReturnSelfMbNodeIds.Contains(m.Id));
            foreach (var mnode in selfMbNodes)
            {
                if (!selfNodes.Contains(mnode))
                {
                    selfNodes.Add(mnode);
                }
                var parents = GetSelfNodeParentNodes(mnode);
                if (parents?.Count > 0)
                {
                    foreach (var parent in parents)
                    {
                        if (!selfNodes.Contains(parent))
                        {
                            selfNodes.Add(parent);
                        }
                    }
                }
            }
            this.Invoke(() =>
            {
                BuildMbTreeView(ModelType.Mb.ToString(), _officeHasTableRootTreeNode, OnMbForHasTableTreeViewItemClick, mbs);
            });
            foreach (var pgs in mbs.Grouping(m => m.Province))
            {
                ProvinceWithAll provinceId = pgs.Key;

                foreach (var ps in pgs.Value.Grouping(m => m.Profession))
                {
                    ProfessionWithAll professionId = ps.Key;

                    // Templates in each group are ordered with OrderByDesc on SortNo alone, unlike
                    // the SortNo/MbId ordering used in ReloadOfficeMbs.
                    var ms3 = ps.Value.OrderByDesc(m => m.SortNo);
                    var mbTypeTreeNode = this.Invoke(() => BuildOrGetOfficeHasTableModelTreeNode(provinceId, professionId));
                    foreach (var mb in ms3)
                    {
                        this.Invoke(() =>
                        {
                            var mbTreeNode = MappingMbTreeNode(mb);
                            mbTreeNode.SelectedImageKey = "Mb";
                            mbTreeNode.ImageKey = "Mb";
                            mbTypeTreeNode.Nodes.Add(mbTreeNode);
                            // Only this template's collected nodes are bound. The progress
                            // callback always returns true, so this binding is never cancelled.
                            BindMbTreeView(mbTreeNode, nodes.FindAll(m => m.MbId == mb.MbId), (current, total) => true);
                        });
                    }
                    this.Invoke(() => { mbTypeTreeNode.ExpandAll(); });
                }
            }
            this.Invoke(() =>
            {
                _officeHasTableRootTreeNode.ExpandAll();
                // The self-built has-table tree is bound with no progress callback and with the
                // "Mb" type string.
                BindSelfMbTreeView(_selfHasTableRootTreeNode, selfNodes, null, type: ModelType.Mb.ToString());
            });
        }
        #endregion

        #region 数据绑定TreeView
        /// <summary>
        /// Disables the toolbar and shows the search and has-table buttons, then runs the three
        /// loads in order inside an inline loading task on the first split panel. completedAction2
        /// is passed to all three ending callbacks. Because of this, the toolbar is re-enabled on
        /// the UI thread and the caller's completedAction runs on every ending path, including
        /// failure.
        /// </summary>
        private void ReloadMbs(XAction completedAction = null)
        {
            SearchToolButton.Visible = true;
            HadTableToolButton.Visible = true;
            TopTool.Enabled = false;

            XAction completedAction2 = () =>
            {
                this.Invoke(() =>
                {
                    TopTool.Enabled = true;
                });
                completedAction?.Invoke();
            };
            ShowCenterPage();
            LoadingTaskForm.StartInline(MBSplitContainer.Panel1, "加载模板", false, (progressReport, checkCancel, f) =>
            {
                // Setting the fill type to All first means MappingNodeTreeNode builds plain titles
                // and sends no used-count command for each node during this load.
                _fillType = FillType.All;
                progressReport("加载官方模板");
                ReloadOfficeMbs(checkCancel, progressReport);
                progressReport("加载自建模板");
                ReloadSelfMb(checkCancel, (current, total) =>
                {
                    progressReport($"加载自建模板 {current}/{total}");
                });
                progressReport("加载报验单模板");
                ReloadBaoYanDanMb(checkCancel, (current, total) =>
                {
                    progressReport($"加载报验单模板 {current}/{total}");
                });
                // Only the official and self-built roots are expanded here. The BaoYanDan root is
                // already fully expanded by ReloadBaoYanDanMb.
                this.Invoke(() =>
                {
                    _officeRootTreeNode.Expand();
                    _selfRootTreeNode.Expand();
                });
                progressReport("");
            }, f =>
            {
                completedAction2();
            }, (ex, f) =>
            {
                completedAction2();
            }, f =>
            {
                completedAction2();
            }, _log);
        }
        #endregion
        #endregion

        #region 文字树视图章节树
        /// <summary>
        /// Each kind of tree node gets its own name prefix, so the same numeric id yields different
        /// names. For example, template 5 becomes "mb_5" and node 5 becomes "mbnode_5".
        /// </summary>
        private string GetMbTreeNodeName(long mbId)
        {
            return $"mb_{mbId}";
        }

        private string GetMbNodeTreeNodeName(long mbNodeId)
        {
            return $"mbnode_{mbNodeId}";
        }

        private string GetSelfMbNodeTreeNodeName(long nodeId)
        {
            return $"selfmbnode_{nodeId}";
        }

        private string GetBaoYanDanMbNodeTreeNodeName(long nodeId)
        {
            return $"baoyandanmbnode_{nodeId}";
        }

        /// <summary>
        /// Builds the tree node for an official template node and stores the model in Tag. In
        /// HadTable fill mode it sends one GetMbUsedCountCommand per node and appends a positive
        /// count to the title. For example, a title "Foundation" used 3 times becomes
        /// "Foundation(3)". The image key is the NodeType name, so the image list needs one entry
        /// for each NodeType value.
        /// </summary>
        private TreeNode MappingNodeTreeNode(MbNodeModel mbNode)
        {
            var treeNode = new TreeNode();
            if (_fillType == FillType.HadTable)
            {
                var usedCount = _commandSender.SendAndGetResult<int, GetMbUsedCountCommand>(new GetMbUsedCountCommand()
                {
                    MbNodeId = mbNode.Id,
                    OfficialMb = true
                }, m => m.ReturnCount);
                if (usedCount > 0)
                {
                    treeNode.Text = mbNode.Title + $"({usedCount})";
                }
                else
                {
                    treeNode.Text = mbNode.Title;
                }
            }
            else
            {
                treeNode.Text = mbNode.Title;
            }
            treeNode.Name = GetMbNodeTreeNodeName(mbNode.Id);
            treeNode.Tag = mbNode;
            treeNode.ImageKey = mbNode.NodeType.ToString();
            treeNode.SelectedImageKey = mbNode.NodeType.ToString();
            return treeNode;
        }

        /// <summary>
        /// Builds the template-level tree node, named by MbId, with the template in Tag and the
        /// "Mb" image for both states.
        /// </summary>
        private TreeNode MappingMbTreeNode(MbModel mb)
        {
            var treeNode = new TreeNode();
            treeNode.Text = mb.Name;
            treeNode.Name = GetMbTreeNodeName(mb.MbId);
            treeNode.Tag = mb;
            treeNode.ImageKey = "Mb";
            treeNode.SelectedImageKey = "Mb";
            return treeNode;
        }
        #endregion
    }
}
