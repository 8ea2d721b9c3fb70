/*
 * Shows the project's process packages in two tree views and keeps them in step. The main tree
 * holds sets, their nested packages and each package's template tables. A side tree, opened in the
 * split container's second panel, holds only the packages already used. Both trees are built off
 * the UI thread from bus queries: first sets, then each set's packages bound by ParentId, then
 * template nodes, with every control change marshalled through Invoke. Node Names built from ids
 * are the shared key for search, locate commands, selection syncing and rebuilds. Selecting a node
 * opens its page or a read-only template in the centre view, and the form also answers bus
 * commands and events that query or move the current selection.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates; 
using SyroRex.Exceptions; 
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Common;

using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.TablePackage;
 
using GarroRa.Commands.UnitProjects;
using GarroRa.Events.Mains;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;

using GarroRa.Events2.Commons;
 
using GarroRa.Forms.Default;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using static GarroRa.Forms2.Common.SearchPackageDialog;

namespace GarroRa.Forms
{
    /// <summary>
    /// Each handler interface is implemented explicitly near the end of the class. Command handlers
    /// answer by filling Return fields or invoking callbacks on the command object, and event
    /// handlers rebuild the used-tables tree or move its selection.
    /// </summary>
    public class PackageForm : Form,   //工序包

                               ICommandHandler<GetTablePackageHasTableCommand>,
                               ICommandHandler<GetCurrentPackageItemsCommand>,
                               ICommandHandler<GarroRa.Commands.TablePackage.SearchPackageCommand>,
                               ICommandHandler<StartAddingPackageCommand>,
                               ICommandHandler<GetCurrentTablePackageCommand>,
 
                               ICommandHandler<ShowPackageNodeCommand>,
                 
                               ICommandHandler<LocatePackageNodeCommand>,
                               IEventHandler<ChangeTablePackageUsedCountEvent>,
                               IEventHandler<RefreshDataEvent>,
                               IEventHandler<OpenUnitProjectEvent>,
                               IEventHandler<OpenSearchFormEvent>
    {
        /// <summary>
        /// Image key shared by set and package nodes. InitializeComponent registers the same
        /// constant at index 5 of the node image list, so changing it keeps both sides in step.
        /// </summary>
        private const string FolderImageKey = "Folder2";
        /// <summary>
        /// Assigned first in the constructor, before InitializeComponent and the permission query.
        /// Every service property below reads it on each access.
        /// </summary>
        private SyroRex.Ioc.IContainer _container;
        private long _projectId;
        private bool _isManager;
        /// <summary>
        /// Kept only to be passed on to PackageManageForm when the management dialog opens.
        /// </summary>
        private bool _isTemplate;
        /// <summary>
        /// Node whose page or template is currently shown in the centre view. The open command's
        /// after-open action sets it, its before-close action clears it, and the selection handler
        /// compares against it to avoid reopening.
        /// </summary>
        private TreeNode _centerFormOpenNode;
        /// <summary>
        /// One-shot flag for PackageTreeView. A double click sets it, and the first BeforeCollapse
        /// or BeforeExpand in the main tree that sees it cancels itself and clears it.
        /// </summary>
        private bool _stopCurrentMBNodeCollapseOrExpandOnce;
        /// <summary>
        /// The matching one-shot flag for HasTablePackageTreeView. It is consumed only by that
        /// tree's own BeforeCollapse and BeforeExpand handlers.
        /// </summary>
        private bool _stopCurrentMBNodeCollapseOrExpandOnce2;
        /// <summary>
        /// Id of the open unit project, or null when none is open. PackageForm_Shown and
        /// OpenUnitProjectEvent set it, and the double-click and menu-opening handlers use it to
        /// fetch edit permission.
        /// </summary>
        private long? _unitProjectId;
        /// <summary>
        /// True while the used-tables panel is open. OpenHasTable and CloseHasTable flip it, and
        /// the used-count and refresh handlers skip rebuilding the side tree while it is false.
        /// </summary>
        private bool _hasTableMode = false;
        /// <summary>
        /// Single search dialog, created lazily by OpenSearchForm and reused until it has been
        /// disposed.
        /// </summary>
        private SearchPackageDialog _searchForm;
        /// <summary>
        /// When false, the read-only template view receives a null AI question action.
        /// </summary>
        private bool _cellAiAskEnabled;
        /// <summary>
        /// Passed unchanged to the cell view together with the AI question action.
        /// </summary>
        private string _cellAiAskMenuTextFormat;

        /// <summary>
        /// Owns the components created with it, the context menu and the image list, and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel TopPanel;
        private MyTreeView PackageTreeView;
        private ContextMenuStrip PackageMenu;
        private ToolStripMenuItem AddTableMenu;
        private ImageList PackageTreeViewNodeImageList;
        private ToolStrip PackageTool;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ExpandPackageTreeNodeButton;
        private ToolStripButton CollapsePackageTreeNodeButton;
        private ToolStripButton ManageToolButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ReladToolButton;
        private ToolStripButton SearchToolButton;
        private Panel panel1;
        private LinkLabel GetOfficialPackageToolLabel;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem EditPackageMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton HadTableToolButton;
        private ToolStripButton GetOfficialPackageToolButton;
        /// <summary>
        /// Panel1 holds panel1 with the main tree and the two link labels. Panel2 holds the
        /// used-tables tree and starts collapsed.
        /// </summary>
        private System.Windows.Forms.SplitContainer PackageSplitContainer;
        private MyTreeView HasTablePackageTreeView;
        private ToolStripButton PlannedDateToolButton;
        /// <summary>
        /// Reload link. It is made visible only when a tree load fails, and clicking it retries
        /// LoadTree.
        /// </summary>
        private LinkLabel LoadLinkLabel;
        private ToolStripMenuItem toolStripMenuItem1;

        /// <summary>
        /// Services are resolved from the container on every access rather than kept in fields.
        /// </summary>
        private SyroRex.Bus.ICommandSender _commandSender
        {
            get
            {
                return _container.GetObject<SyroRex.Bus.ICommandSender>();
            }
        }

        private SyroRex.Bus.IEventPublisher _eventPublisher
        {
            get
            {
                return _container.GetObject<SyroRex.Bus.IEventPublisher>();
            }
        }

        private ILogFactory _logFactory
        {
            get
            {
                return _container.GetObject<ILogFactory>();
            }
        }

        private ILog _log
        {
            get
            {
                // Each use creates a new logger through the factory.
                return _logFactory.Create<PackageForm>();
            }
        }

        private IWebViewFactory _webViewFactory
        {
            get
            {
                return _container.GetObject<IWebViewFactory>();
            }
        }

        /// <summary>
        /// GetPermissionCommand is sent during construction, so the bus must already answer it when
        /// the form is created.
        /// </summary>
        public PackageForm(long projectId, bool isManager, bool isTemplate, bool cellAiAskEnabled, string cellAiAskMenuTextFormat)
        {
            // Assigned before InitializeComponent and before the permission query below, which
            // resolves the command sender from this container.
            _container = SyroRex.AppContext.Container;
            InitializeComponent();
            // The used-tables panel stays collapsed until OpenHasTable.
            PackageSplitContainer.Panel2Collapsed = true;

            _projectId = projectId;
            _isManager = isManager;
            _isTemplate = isTemplate;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;

            // The tree and the two link labels share panel1 and all fill it; their visibility
            // decides which one is seen.
            PackageTreeView.Dock = DockStyle.Fill;
            // The tree stays hidden until a load finishes and shows it. Until then the panel shows
            // nothing or the loading view.
            PackageTreeView.Visible = false;
            GetOfficialPackageToolLabel.Dock = DockStyle.Fill;
            GetOfficialPackageToolLabel.Visible = false;
            // LoadLinkLabel is not docked here. LoadTree docks it to fill the panel only in its
            // failure path.
            LoadLinkLabel.Visible = false;
            HasTablePackageTreeView.Dock = DockStyle.Fill;
            PackageSplitContainer.Dock = DockStyle.Fill;

            // Manager-only tools are enabled once here from the project permission.
            var check = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            // The button states are fixed here. ManageToolButton_Click and
            // EditPackageMenuItem_Click ask for the permission again at click time before acting.
            ManageToolButton.Enabled = check.IsManager;
            GetOfficialPackageToolButton.Enabled = check.IsManager;
            PlannedDateToolButton.Enabled = check.IsManager;
            GetOfficialPackageToolLabel.Enabled = check.IsManager;
        }

        #region 树节点的一些表示

        /// <summary>
        /// Id of the package or template last opened in the centre view. Package ids and template
        /// ids share this field, and OpenNodeContent writes it.
        /// </summary>
        private long _currentSelectedNodeId = 0;
        /// <summary>
        /// Ids of sets whose template nodes are already bound into PackageTreeView. LoadTree and
        /// LoadTreeFirst replace it with a new empty list, and LoadSetTreeTableNode checks and adds
        /// entries, taking a lock on the list object.
        /// </summary>
        private List<long> _loadTableCompleteSetIds = new List<long>();

        /// <summary>
        /// Package 7 is "tb_pkg_7". Set names use the longer "tb_pkg_set_" prefix, so a set and a
        /// package with the same id never share a name.
        /// </summary>
        private string GetTablePackageTreeNodeId(long id)
        {
            return $"tb_pkg_{id}";
        }

        /// <summary>
        /// Set node names. They are built the same way when binding and when LoadSetTreeTableNode
        /// or the used-tables selection sync looks a set up with Find.
        /// </summary>
        private string GetTablePackageSetTreeNodeId(long id)
        {
            return $"tb_pkg_set_{id}";
        }

        /// <summary>
        /// Node names key every Nodes.Find across both trees, so they must stay the same across
        /// reloads. A template's name carries its package id and official flag: template 345 under
        /// package 12, official, is "mb_12_345_True". The same template under two packages
        /// therefore gets two distinct names.
        /// </summary>
        private string GetMbNodeTreeNodeId(long packageId, long mbNodeId, bool officalMb)
        {
            return $"mb_{packageId}_{mbNodeId}_{officalMb}";
        }

        #endregion

        #region 树映射的一些方法

        /// <summary>
        /// Builds a detached set node. The set model goes into Tag, and later code tests Tag with
        /// is to tell sets, packages and templates apart.
        /// </summary>
        private TreeNode MappingSetTreeNode(TablePackageSetModel data)
        {
            TreeNode node = new TreeNode();
            node.Text = data.Name;
            node.Name = GetTablePackageSetTreeNodeId(data.Id);
            node.Tag = data;

            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;

            return node;
        }

        /// <summary>
        /// Only builds the node. Callers decide whether to insert it or copy its Text, Tag and
        /// image keys onto an existing node of the same Name.
        /// </summary>
        private TreeNode MappingMbTreeNode(TablePackageModel package, UniteMbNodeModel mbNode, int? number = null)
        {
            TreeNode node = new TreeNode();
            node.Name = GetMbNodeTreeNodeId(package.Id, mbNode.Id, mbNode.OfficialMb);
            node.Tag = mbNode;

            // The count is appended only when it is positive: title T with 3 uses shows "T(3)",
            // and zero or null shows the bare title.
            if (number != null && number.Value > 0)
                node.Text = mbNode.Title + $"({number.Value})";
            else
                node.Text = mbNode.Title;

            // Image keys must match keys registered in PackageTreeViewNodeImageList. Self
            // templates use the same NodeType name with "Self" in front.
            if (mbNode.OfficialMb)
            {
                // For a NodeType whose name is X, the keys are X and, for self templates, SelfX.
                // InitializeComponent registers five plain keys and five Self keys.
                node.ImageKey = mbNode.NodeType.ToString();
                node.SelectedImageKey = mbNode.NodeType.ToString();
            }
            else
            {
                node.ImageKey = "Self" + mbNode.NodeType.ToString();
                node.SelectedImageKey = "Self" + mbNode.NodeType.ToString();
            }

            return node;
        }

        /// <summary>
        /// Uses the same count rule as MappingMbTreeNode. The Name comes from the package id alone,
        /// so one package yields one name in either tree.
        /// </summary>
        private TreeNode MappingTbPackageTreeNode(TablePackageModel package, int? number = null)
        {
            TreeNode node = new TreeNode();
            if (number != null && number.Value > 0)
                node.Text = package.Name + $"({number.Value})";
            else
                node.Text = package.Name;
            node.Name = GetTablePackageTreeNodeId(package.Id);
            node.Tag = package;
            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;

            return node;
        }

        #endregion

        #region 节点事件处理事件

        /// <summary>
        /// Opens the centre view for a node: the centre page for a set, the details page for a
        /// package, or the template read-only for a template node. Any other Tag type throws.
        /// </summary>
        private void OpenNodeContent(TreeNode node)
        {
            // A set node opens the general centre page and publishes ChangePackageNodeEvent
            // without a package. No after-open action records the node, so selecting the same set
            // again opens the page again.
            if (node.Tag is TablePackageSetModel)
            {
                var url = _commandSender.SendAndGetResult(new GetCenterPageCommand(), m => m.ReturnUrl);
                _commandSender.Send(new OpenInfoCommand
                {
                    Infos = new List<OpenInfoCommand.InfoModel>
                    {
                        new OpenInfoCommand.PageInfoModel
                        {
                            Title = "云上资料",
                            Url = url,
                            WebBrowserScriptObject = new GarroRa.Utils.CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, null, null),
                            WebViewFactory = _webViewFactory
                        }
                    }
                });

                _eventPublisher.Publish(new ChangePackageNodeEvent
                {
                    DateTime = DateTime.Now
                });
            }
            else if (node.Tag is TablePackageModel)
            {
                // The details page URL is asked for by package id, and the page opens with a plain
                // script executer instead of the shared script object used by the set branch.
                var package = (TablePackageModel)node.Tag;
                var url = _commandSender.SendAndGetResult(new GetTablePackageDetailsPageCommand
                {
                    TablePackageId = package.Id
                }, m => m.ReturnUrl);

                _commandSender.Send(new OpenInfoCommand
                {
                    AfterOpenAction = () =>
                    {
                        // The open node is remembered while its page is shown, so selecting it
                        // again does not reopen it. It is cleared before the page closes.
                        _centerFormOpenNode = node;
                    },
                    BeforeCloseAction = () =>
                    {
                        _centerFormOpenNode = null;
                    },
                    Infos = new List<OpenInfoCommand.InfoModel>
                    {
                        new OpenInfoCommand.PageInfoModel
                        {
                            Title = "工序:" + package.Name,
                            Url = url,
                            WebBrowserScriptObject = new SyroRex.Utils.WebBrowserScriptExecuter(),
                            WebViewFactory = _webViewFactory
                        }
                    }
                });
                // Recorded after the open command has been sent, while still on the UI thread of
                // the selection event.
                _currentSelectedNodeId = package.Id;

                // Listeners receive the package with the event. The template branch below sends
                // the template as well.
                _eventPublisher.Publish(new ChangePackageNodeEvent
                {
                    DateTime = DateTime.Now,
                    Package = package
                });
            }
            else if (node.Tag is UniteMbNodeModel)
            {
                // A loading page is shown at once, then the template's cell data is fetched on a
                // worker.
                ShowCenterLoading();

                // The first delegate runs on a pool thread, so anything that touches controls or
                // the centre view inside it goes through Invoke.
                ThreadUtils.QueueUserWorkItem(state =>
                {
                    //模板表格只读，编辑时提示新建
                    XAction readonlyAction = () =>
                    {
                        // Any edit attempt in the read-only cell asks whether to create a table.
                        // Choosing code "1" runs the double-click path on PackageTreeView's
                        // current node, which adds a table from it.
                        ThreadUtils.Execute(this, _log, _commandSender, () =>
                        {
                            // The prompt is shown through Invoke because the action can be reached
                            // from the cell view's event callbacks. The result is compared with
                            // the Code values of the two buttons, and Escape is bound to the
                            // cancel button.
                            var code = this.Invoke(() => MessageDialog.ShowMessageAndGetResultCode(this, "当前是模板表格，请新建后才编辑！", new MessageDialog.ButtonItem[]
                            {
                                new MessageDialog.ButtonItem
                                {
                                    Code = "1",
                                    Text = "新建表格"
                                },
                                new MessageDialog.ButtonItem
                                {
                                    Code = "2",
                                    Text = "取消",
                                    Key = Keys.Escape
                                }
                            }));

                            // PackageTreeView.CurrentNode is used, not the template node captured
                            // by this closure. If the selection has moved since the template
                            // opened, the table is added for the newly selected node.
                            if (code == "1")
                                PackageTreeView_TreeNodeDoubleClick(PackageTreeView.CurrentNode, new EventArgs());
                        });
                    };

                    string title = node.Text;
                    var mbNode = (UniteMbNodeModel)node.Tag;
                    // The cell bytes are fetched by the template's id and official flag, the same
                    // pair that identifies a template everywhere in this form. The fetch happens
                    // on the worker while the loading page is shown.
                    byte[] cellData = _commandSender.SendAndGetResult(new GetMbNodeCellDataCommand
                    {
                        OfficialMb = mbNode.OfficialMb,
                        MbNodeId = mbNode.Id
                    }, m => m.ReturnCellData);
                    // A template node always sits under a package node, because
                    // RecursionAddTreeTableNodes inserts it there.
                    var package = (TablePackageModel)node.Parent.Tag;

                    // Built before the open command so that the cell info receives either a ready
                    // delegate or null.
                    XAction<AxCell, string> askAiAction;
                    if (_cellAiAskEnabled)
                    {
                        askAiAction = (cell, content) =>
                        {
                            // Each question sends CellAskCommand with the template's identity and
                            // the text the cell view passes as content. Nothing is returned to the
                            // cell here.
                            _commandSender.Send(new CellAskCommand
                            {
                                OfficialMb = mbNode.OfficialMb,
                                MbNodeId = mbNode.Id,
                                MbNodeType = mbNode.NodeType,
                                MbNodeName = mbNode.TableName,
                                MbNodeTitle = mbNode.Title,
                                Content = content
                            });
                        };
                    }
                    else
                    {
                        // Left null when AI questions are turned off for this form.
                        askAiAction = null;
                    }

                    // The double-click and key-down actions of the cell info both run
                    // readonlyAction, so any key or double click in the shown cell raises the
                    // create-table prompt.
                    var openInfoCommand = new OpenInfoCommand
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
                        Infos = new List<OpenInfoCommand.InfoModel>
                        {
                            new OpenInfoCommand.CellInfoModel
                            {
                                Title = "工序表格：" + title,
                                CellContent = cellData,
                                CellDoubleClickAction = (cell, position) =>
                                {
                                    readonlyAction.Invoke();
                                },
                                CellKeyDownAction = (cell, key) =>
                                {
                                    readonlyAction.Invoke();
                                },
                                AskAiAction = askAiAction,
                                AskAiMenuTextFormat = _cellAiAskMenuTextFormat
                            }
                        }
                    };

                    // The open command and the selected-id update run on the UI thread.
                    this.Invoke(() =>
                    {
                        _commandSender.Send(openInfoCommand);
                        _currentSelectedNodeId = mbNode.Id;
                    });

                    // Published from the worker after the Invoke that sent the open command has
                    // returned. Listeners therefore see the template open before the event.
                    _eventPublisher.Publish(new ChangePackageNodeEvent
                    {
                        DateTime = DateTime.Now,
                        Package = package,
                        MbNode = mbNode
                    });
                }, ex =>
                {
                    // On failure the loading page is closed again.
                    CloseCenter();
                });
            }
            else
            {
                throw new ArgumentOutOfRangeException("node.Tag");
            }
        }

        /// <summary>
        /// Binds the package hierarchy under toNode depth-first. Children of the node's id are
        /// taken from the flat list, ordered by SortNo with Id as the second key, added or updated,
        /// and then recursed into. This runs on a worker, and only node creation and updates are
        /// marshalled to the UI thread.
        /// </summary>
        private void RecursionBindChildPackageTreeNode(List<TablePackageModel> packages, TreeNode toNode, bool showNumber = false)
        {
            long parentId;
            if (toNode.Tag is TablePackageSetModel)
            {
                var set = toNode.Tag as TablePackageSetModel;
                parentId = set.Id;
            }
            else if (toNode.Tag is TablePackageModel)
            {
                var package = toNode.Tag as TablePackageModel;
                parentId = package.Id;
            }
            else
            {
                // Template nodes and untagged nodes cannot parent packages, so they are rejected.
                throw new InvalidOperationException();
            }

            // At the top level the set's own id is compared with ParentId. Only packages whose
            // ParentId equals the set id hang directly under the set, and a package with a null
            // ParentId is never bound.
            var childPackages = packages.XFindAll(m => m.ParentId == parentId).OrderBy(m => m.SortNo, true, m => m.Id);
            foreach (var childPackage in childPackages)
            {
                // With showNumber set, one usage-count query is sent for each package on the
                // worker thread before its node is built.
                int? number = showNumber ? _commandSender.SendAndGetResult(new GetTablePackageUsedCountCommand
                {
                    TablePackeageId = childPackage.Id
                }, m => m.ReturnCount) : (int?)null;

                // An existing node with the same name is updated in place, so rebinding after a
                // refresh keeps one node per package.
                TreeNode childNode = this.Invoke(() =>
                {
                    var node = MappingTbPackageTreeNode(childPackage, number);
                    // Find with searchAllChildren false looks only at the direct children of
                    // toNode. Two packages with the same id under different parents would not
                    // clash.
                    var existsNode = toNode.Nodes.Find(node.Name, false).FirstOrDefault();
                    if (existsNode == null)
                        return node.AddTo(toNode);

                    existsNode.Text = node.Text;
                    existsNode.Tag = node.Tag;
                    existsNode.ImageKey = node.ImageKey;
                    existsNode.SelectedImageKey = node.SelectedImageKey;
                    return existsNode;
                });

                // The recursion uses the node actually in the tree, whether new or reused, which
                // Invoke returns to the worker.
                RecursionBindChildPackageTreeNode(packages, childNode, showNumber);
            }
        }

        /// <summary>
        /// Public loader that, unlike LoadTree, binds every set's template nodes on a worker before
        /// showing the tree, and shows no inline progress. mustRefresh is forwarded to the set and
        /// package queries only.
        /// </summary>
        public void LoadTreeFirst(bool mustRefresh = true, bool expandFirstSet = true)
        {
            this.Invoke(() =>
            {
                PackageTreeView.Visible = false;
                PackageTreeView.Nodes.Clear();
                LoadLinkLabel.Visible = false;
                PackageTool.Enabled = false;
            });
            // The list is reset because the tree was just cleared. Kept ids would stop
            // LoadSetTreeTableNode from filling the new set nodes.
            _loadTableCompleteSetIds = new List<long>();

            // The work delegate runs on a pool thread. The second delegate receives an exception
            // thrown by any step of the load.
            ThreadUtils.QueueUserWorkItem(() =>
            {
                var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand
                {
                    MustRefresh = mustRefresh
                }, m => m.ReturnList);

                // Sets are added in SortNo then Id order, each followed at once by its whole
                // package hierarchy.
                foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id))
                {
                    var packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand
                    {
                        MustRefresh = mustRefresh,
                        SetId = set.Id
                    }, m => m.ReturnList);

                    // The set node is created and attached on the UI thread and returned to the
                    // worker for binding.
                    TreeNode setTreeNode = this.Invoke(() => MappingSetTreeNode(set).AddTo(PackageTreeView));
                    RecursionBindChildPackageTreeNode(packages, setTreeNode);
                }

                GetPackageMbNodeInfos();

                // Unlike LoadTree, every set gets its template nodes before the tree is shown.
                foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id))
                {
                    var setId = set.Id;
                    // The completed-set list was reset above, so LoadSetTreeTableNode fills every
                    // set here. Each set also ends up in that list.
                    LoadSetTreeTableNode(setId);
                }

                this.Invoke(() =>
                {
                    PackageTreeView.Visible = true;
                    PackageTool.Enabled = true;
                });
                //展开节点
                if (expandFirstSet)
                {
                    this.Invoke(() =>
                    {
                        var first = PackageTreeView.Nodes.FirstOrDefault<TreeNode>();
                        if (first != null)
                        {
                            // Expand raises PackageTreeView_BeforeExpand. Because the set is
                            // already in the completed list, its callback runs straight away and
                            // adds no progress window.
                            first.Expand();
                            // When the first set has a single child, that child is expanded as
                            // well.
                            if (first.Nodes?.Count == 1)
                                first.Nodes.FirstOrDefault<TreeNode>().Expand();
                        }
                    });
                }
            }, ex =>
            {
                // On failure the tree is shown as far as it was built, together with the reload
                // link.
                this.Invoke(() =>
                {
                    // Sets and packages bound before the failure stay in the tree.
                    PackageTreeView.Visible = true;
                    LoadLinkLabel.Visible = true;
                    PackageTool.Enabled = true;
                });
            });
        }

        /// <summary>
        /// Rebuilds the main tree with progress shown inline over panel1, binding only sets and
        /// packages. Template nodes are added later, one set at a time. mustRefresh goes to the set
        /// and package queries, and expandFirstSet expands the first set after a successful load.
        /// </summary>
        private void LoadTree(bool mustRefresh = false, bool expandFirstSet = false)
        {
            this.Invoke(() =>
            {
                PackageTreeView.Visible = false;
                PackageTreeView.Nodes.Clear();
                LoadLinkLabel.Visible = false;
                PackageTool.Enabled = false;
            });
            // The list is reset for the same reason as in LoadTreeFirst: the cleared tree has no
            // template nodes yet.
            _loadTableCompleteSetIds = new List<long>();

            // The inline loading form receives the work delegate, a success delegate, and a
            // failure delegate that also receives the exception.
            LoadingTaskForm.StartInline(panel1, "加载工序", false, (progressReport, checkCancel, form) =>
            {
                progressReport.Invoke("查询工序包");
                var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand
                {
                    MustRefresh = mustRefresh
                }, m => m.ReturnList);
 
                foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id))
                {
                    progressReport.Invoke(null);
                    // Reports the set being loaded, by name, on the inline progress view.
                    progressReport.Invoke($"加载工序包‘{set.Name}’");

                    var packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand
                    {
                        MustRefresh = mustRefresh,
                        SetId = set.Id
                    }, m => m.ReturnList);

                    // The set node is attached on the UI thread and returned for
                    // RecursionBindChildPackageTreeNode to fill.
                    TreeNode setTreeNode = this.Invoke(() => MappingSetTreeNode(set).AddTo(PackageTreeView));
                    RecursionBindChildPackageTreeNode(packages, setTreeNode);
                }

                progressReport.Invoke($"加载完成");

                // Template nodes are not bound here. Each set receives them on its first expand,
                // the expand button or a search.
                ThreadUtils.QueueUserWorkItem(state =>
                {
                    GetPackageMbNodeInfos();
                });
            }, (f) =>
            {
                // The success delegate shows the tree. The failure delegate below never shows it,
                // so a failed load leaves only the reload link.
                this.Invoke(() =>
                {
                    PackageTreeView.Visible = true;
                    PackageTool.Enabled = true;
                });
                //展开节点
                if (expandFirstSet)
                {
                    this.Invoke(() =>
                    {
                        var first = PackageTreeView.Nodes.FirstOrDefault<TreeNode>();
                        if (first != null)
                        {
                            // The expand goes through PackageTreeView_BeforeExpand, which starts
                            // loading that set's template nodes with a progress window.
                            first.Expand();
                            if (first.Nodes?.Count == 1)
                                first.Nodes.FirstOrDefault<TreeNode>().Expand();
                        }
                    });
                }
            }, (f, ex) =>
            {
                this.Invoke(() =>
                {
                    // On failure the tree stays hidden and the reload link fills the panel.
                    LoadLinkLabel.Visible = true;
                    // Docking to Fill places the link over the whole panel while the tree is
                    // hidden.
                    LoadLinkLabel.Dock = DockStyle.Fill;
                    PackageTool.Enabled = true;
                });
            }, null, _log);
        }

        /// <summary>
        /// Rebuilds the used-tables tree in Panel2. Only sets with used packages appear, each with
        /// its used packages and their ancestors, followed by template nodes with usage counts.
        /// successAction runs after the tree is shown and the handlers are attached again, which is
        /// where callers restore a selection.
        /// </summary>
        private void LoadHasTableTree(XAction successAction = null)
        {
            this.Invoke(() =>
            {
                HasTablePackageTreeView.Nodes.Clear();
                HasTablePackageTreeView.Visible = false;
                // The handlers are detached while rebuilding so that ExpandAll below is not
                // cancelled by a pending one-shot flag. They are attached again only in the
                // success callback.
                HasTablePackageTreeView.BeforeCollapse -= HasTablePackageTreeView_BeforeCollapse;
                HasTablePackageTreeView.BeforeExpand -= HasTablePackageTreeView_BeforeExpand;
            });

            LoadingTaskForm.StartInline(PackageSplitContainer.Panel2, "加载工序", false, (progressReport, checkCancel, form) =>
            {
                progressReport.Invoke(null);

                //获取已经使用的工序
                var packageIds = _commandSender.SendAndGetResult(new GetInfoTablePackageIdsCommand(), m => m.ReturnTablePackageIds)?.XDistinct();

                var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);

                List<long> officialMbNodeIds = new List<long>();
                List<long> selfMbNodeIds = new List<long>();
                List<long> allSetIds = new List<long>();

                foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id))
                {
                    progressReport.Invoke(null);

                    // Returns null or an empty list for a set with no used package, and that set
                    // is left out of this tree entirely.
                    var packages = GetHasTablePackageTreeNodes(set.Id, packageIds);
                    //which set data packages empty not add set to tree nodes
                    if (!(packages?.Count > 0))
                        continue;

                    var setTreeNode = this.Invoke(() =>
                    {
                        var node = MappingSetTreeNode(set);
                        node.AddTo(HasTablePackageTreeView);
                        return node;
                    });
                    // Only sets that made it into this tree are recorded. Their template nodes are
                    // then also loaded into the main tree.
                    allSetIds.Add(set.Id);

                    // Usage counts are shown only in this tree; LoadTree binds without them.
                    RecursionBindChildPackageTreeNode(packages, setTreeNode, true);

                    // 加载子节点
                    foreach (var pkg in packages)
                    {
                        // Template ids are collected from every returned package, including
                        // ancestors added only to complete the path, and split by the official
                        // flag.
                        if (!(pkg.Items?.Count > 0))
                            continue;

                        foreach (var item in pkg.Items)
                        {
                            if (item.OfficialMb)
                                officialMbNodeIds.Add(item.MbNodeId);
                            else
                                selfMbNodeIds.Add(item.MbNodeId);
                        }
                    }

                    //展开项目包节点
                    this.Invoke(() => setTreeNode.ExpandAll());
                }

                // Template nodes are added under every used package and expanded, with usage
                // counts in the node text.
                LoadTreeTableNodes(HasTablePackageTreeView, officialMbNodeIds, selfMbNodeIds, true, true);

                // The main tree's sets also get their template nodes, because selecting a node
                // here looks up the node with the same name in PackageTreeView.
                foreach (var setId in allSetIds)
                {
                    // Sets already filled in the main tree return at once from
                    // LoadSetTreeTableNode.
                    LoadSetTreeTableNode(setId);
                }

                progressReport.Invoke(null);
            }, (form) =>
            {
                this.Invoke(() =>
                {
                    HasTablePackageTreeView.Visible = true;
                    HasTablePackageTreeView.BeforeCollapse += HasTablePackageTreeView_BeforeCollapse;
                    HasTablePackageTreeView.BeforeExpand += HasTablePackageTreeView_BeforeExpand;
                });

                // successAction is invoked only from the success delegate.
                successAction?.Invoke();
            }, null, null, _log);
        }

        #endregion

        /// <summary>
        /// Returns the ancestors found in the given list, root first, or null when there are none.
        /// The walk stops at the first ParentId not found in the list, such as a set id. ParentId
        /// chains must not loop, or the recursion never ends.
        /// </summary>
        private List<TablePackageModel> GetParentNodes(List<TablePackageModel> sources, TablePackageModel node)
        {
            // A package with a null ParentId has no ancestors and yields null.
            if (node.ParentId != null)
            {
                var parent = sources.Find(m => m.Id == node.ParentId);
                if (parent != null)
                {
                    // The chain is built from the root down. For C under B under A, the innermost
                    // call returns A, then B is appended, and the call for C returns A, B.
                    var results = GetParentNodes(sources, parent) ?? new List<TablePackageModel>();
                    results.Add(parent);
                    return results;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the used packages of one set together with all their ancestors, each once, so
        /// RecursionBindChildPackageTreeNode can link them down from the set node. For example, if
        /// only C is used, C's parent is B and B's parent is A, the result is C, A, B. Returns null
        /// when nothing in the set is used.
        /// </summary>
        private List<TablePackageModel> GetHasTablePackageTreeNodes(long setId, List<long> tablePackageIds)
        {
            if (!(tablePackageIds?.Count > 0))
                return null;

            List<TablePackageModel> packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand
            {
                SetId = setId
            }, m => m.ReturnList);

            // Used ids belonging to other sets drop out here, since only this set's packages are
            // searched.
            List<TablePackageModel> allPackages = packages.XFindAll(package => tablePackageIds.Contains(package.Id));
            if (!(allPackages?.Count > 0))
                return null;

            List<TablePackageModel> resultPackages = new List<TablePackageModel>();
            //添加工序包
            foreach (var p in allPackages)
            {
                // Each used package is added before its ancestors, which keeps the order C, A, B
                // in the documented example.
                resultPackages.Add(p);

                //添加父节点
                var parents = GetParentNodes(packages, p);
                if (!(parents?.Count > 0))
                    continue;

                foreach (var item in parents)
                {
                    // An ancestor shared by several used packages is added only once.
                    if (!resultPackages.XAny(m => m.Id == item.Id))
                        resultPackages.Add(item);
                }
            }

            return resultPackages;
        }

        #region 表格节点和表格树

        #region 递归绑定子节点树数据

        /// <summary>
        /// Walks a subtree and inserts a template node for each item of every package node, matched
        /// against allMbNodes. showNumber adds a usage-count query for each template, and expand
        /// opens every package node that receives templates.
        /// </summary>
        private void RecursionAddTreeTableNodes(TreeNode node, List<UniteMbNodeModel> allMbNodes, bool showNumber, bool expand)
        {
            // Set nodes and template nodes stop the walk here. Callers start at package nodes
            // below a set.
            if (!(node.Tag is TablePackageModel))
                return;
            var package = node.Tag as TablePackageModel;
            if (package.Items?.Count > 0)
            {
                List<UniteMbNodeModel> mbNodes = new List<UniteMbNodeModel>();
                foreach (var item in package.Items)
                {
                    // A template is matched on the OfficialMb flag together with the id, the same
                    // pair that keys node names. Items with no loaded template get no node.
                    var mbNode = allMbNodes.XFind(m => m.OfficialMb == item.OfficialMb && m.Id == item.MbNodeId);
                    if (mbNode != null)
                        mbNodes.Add(mbNode);
                }
                if (mbNodes.Count > 0)
                {
                    // Items are reversed because each node is inserted at index 0. Items A, B, C
                    // become C, B, A, and inserting each at the front leaves A, B, C in item
                    // order, ahead of any child package nodes already under this node.
                    mbNodes.Reverse();

                    foreach (var mbNode in mbNodes)
                    {
                        // The count query carries both the package id and the template id, so
                        // counts are per template within a package.
                        int? number = showNumber ? _commandSender.SendAndGetResult(new GetTablePackageUsedCountCommand
                        {
                            TablePackeageId = package.Id,
                            MbNodeId = mbNode.Id
                        }, m => m.ReturnCount) : (int?)null;

                        // Each template is mapped and inserted in its own Invoke call while the
                        // worker carries on with the loop and the count queries.
                        this.Invoke(() =>
                        {
                            var childNode = MappingMbTreeNode(package, mbNode, number);
                            // Looking up by Name makes a repeat pass update the existing node's
                            // text, tag and image instead of adding a second copy.
                            var existsNode = node.Nodes.Find(childNode.Name, false).FirstOrDefault();
                            if (existsNode == null)
                                node.Nodes.Insert(0, childNode);
                            else
                            {
                                existsNode.Text = childNode.Text;
                                existsNode.Tag = childNode.Tag;
                                existsNode.ImageKey = childNode.ImageKey;
                                existsNode.SelectedImageKey = childNode.SelectedImageKey;
                            }

                            if (expand && !node.IsExpanded)
                                node.Expand();
                        });
                    }
                }
            }

            // The recursion also visits the template nodes just added, and they return at the
            // first check because their Tag is not a package.
            foreach (TreeNode child in node.Nodes)
            {
                RecursionAddTreeTableNodes(child, allMbNodes, showNumber, expand);
            }
        }

        /// <summary>
        /// Called from workers. Only BeginUpdate and EndUpdate are marshalled here, while each node
        /// change is marshalled separately inside RecursionAddTreeTableNodes.
        /// </summary>
        private void LoadTreeTableNodes(TreeView tree, List<UniteMbNodeModel> mbNodes, bool showNumber = false, bool expand = false)
        {
            this.Invoke(() =>
            {
                // BeginUpdate and EndUpdate run on the UI thread, and finally makes EndUpdate run
                // even when binding throws. Only nodes below set nodes are visited.
                tree.BeginUpdate();
            });

            try
            {
                foreach (TreeNode setNode in tree.Nodes)
                {
                    foreach (TreeNode packageNode in setNode.Nodes)
                    {
                        RecursionAddTreeTableNodes(packageNode, mbNodes, showNumber, expand);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Invoke(() =>
                {
                    tree.EndUpdate();
                });
            }
        }

        /// <summary>
        /// Same as the tree overload but limited to the packages of one set node.
        /// LoadSetTreeTableNode uses it for the main tree.
        /// </summary>
        private void LoadTreeTableNodes(TreeNode setNode, List<UniteMbNodeModel> mbNodes, bool showNumber = false, bool expand = false)
        {
            this.Invoke(() =>
            {
                // setNode must already be attached to a tree, or TreeView is null and this call
                // throws.
                setNode.TreeView.BeginUpdate();
            });

            try
            {
                foreach (TreeNode packageNode in setNode.Nodes)
                {
                    RecursionAddTreeTableNodes(packageNode, mbNodes, showNumber, expand);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Invoke(() =>
                {
                    setNode.TreeView.EndUpdate();
                });
            }
        }

        private void LoadTreeTableNodes(TreeView tree, List<long> officialMbNodeIds, List<long> selfMbNodeIds, bool showNumber = false, bool expand = false)
        {
            // Only official templates are fetched by id. All self templates are fetched, and
            // matching against package items happens in RecursionAddTreeTableNodes.
            List<UniteMbNodeModel> mbNodes = new List<UniteMbNodeModel>();
            // Ids are deduplicated before the batch query. A null or empty list sends no official
            // query.
            if (officialMbNodeIds?.Count > 0)
            {
                var offcialNodes = _commandSender.SendAndGetResult(new BatchGetOrLoadOfficialMbNodesCommand
                {
                    MbNodeIds = officialMbNodeIds.XDistinct()
                }, m => m.ReturnNodes);
                mbNodes.AddRange(offcialNodes);
            }

            var selfNodes = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes);
            if (selfNodes?.Count > 0)
            {
                // Self templates are converted to the shared model so both kinds can be matched by
                // flag and id.
                mbNodes.AddRange(selfNodes.Mapping(m => UniteMbNodeModel.FromSelfMbNode(m)));
            }

            LoadTreeTableNodes(tree, mbNodes, showNumber, expand);
        }

        /// <summary>
        /// 获取工序包中的模板表格节点信息
        /// </summary>
        private List<UniteMbNodeModel> GetMbNodeInfos(List<long> officialMbNodeIds, List<long> selfMbNodeIds)
        {
            // Same fetch as the third LoadTreeTableNodes overload, but the list is returned
            // instead of bound. Its official part is driven by the ids, while self templates are
            // fetched in full.
            List<UniteMbNodeModel> mbNodes = new List<UniteMbNodeModel>();
            if (officialMbNodeIds?.Count > 0)
            {
                var offcialNodes = _commandSender.SendAndGetResult(new BatchGetOrLoadOfficialMbNodesCommand
                {
                    MbNodeIds = officialMbNodeIds.XDistinct()
                }, m => m.ReturnNodes);
                mbNodes.AddRange(offcialNodes);
            }

            var selfNodes = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes);
            if (selfNodes?.Count > 0)
            {
                mbNodes.AddRange(selfNodes.Mapping(m => UniteMbNodeModel.FromSelfMbNode(m)));
            }

            return mbNodes;
        }

        /// <summary>
        /// 获取工序包中的模板表格节点信息
        /// </summary>
        private List<UniteMbNodeModel> GetPackageMbNodeInfos()
        {
            // Collects template ids from every package of every set and fetches them all. Ids that
            // repeat across packages are removed before the fetch.
            List<long> officialMbNodeIds = new List<long>();
            List<long> selfMbNodeIds = new List<long>();

            List<TablePackageSetModel> sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);
            foreach (var set in sets)
            {
                List<TablePackageModel> packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand
                {
                    SetId = set.Id
                }, m => m.ReturnList);

                foreach (var package in packages)
                {
                    if (!(package.Items?.Count > 0))
                        continue;
                    foreach (var item in package.Items)
                    {
                        if (item.OfficialMb)
                            officialMbNodeIds.Add(item.MbNodeId);
                        else
                            selfMbNodeIds.Add(item.MbNodeId);
                    }
                }
            }


            var result = GetMbNodeInfos(officialMbNodeIds.XDistinct(), selfMbNodeIds.XDistinct());
            return result;
        }

        /// <summary>
        /// 获取工序包中的模板表格节点信息
        /// </summary>
        private List<UniteMbNodeModel> GetSetMbNodeInfos(long setId)
        {
            // Same collection limited to one set. An unknown set id returns null, which
            // LoadSetTreeTableNode turns into an empty list.
            List<long> officialMbNodeIds = new List<long>();
            List<long> selfMbNodeIds = new List<long>();

            List<TablePackageSetModel> sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);
            var set = sets.XFind(m => m.Id == setId);
            if (set == null)
                return null;

            List<TablePackageModel> packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand
            {
                SetId = set.Id
            }, m => m.ReturnList);

            foreach (var package in packages)
            {
                if (!(package.Items?.Count > 0))
                    continue;
                foreach (var item in package.Items)
                {
                    if (item.OfficialMb)
                        officialMbNodeIds.Add(item.MbNodeId);
                    else
                        selfMbNodeIds.Add(item.MbNodeId);
                }
            }


            var result = GetMbNodeInfos(officialMbNodeIds.XDistinct(), selfMbNodeIds.XDistinct());
            return result;
        }

        #endregion

        /// <summary>
        /// Fills a set's node in PackageTreeView with its template nodes, once per set until the
        /// tree is reloaded. This always fills PackageTreeView, even when the caller is building
        /// the used-tables tree.
        /// </summary>
        private void LoadSetTreeTableNode(long setId)
        {
            //已经加载我就不加载了
            if (_loadTableCompleteSetIds.Contains(setId))
                return;

            //获取表格节点信息
            var nodes = GetSetMbNodeInfos(setId) ?? new List<UniteMbNodeModel>();

            //获取工序包节点
            lock (_loadTableCompleteSetIds)
            {
                // The set is checked a second time after the slow lookup above, since another
                // caller may have finished the same set in the meantime.
                if (_loadTableCompleteSetIds.Contains(setId))
                    return;
            }

            // The set node is looked up only among the roots, where set nodes sit.
            var nodeName = GetTablePackageSetTreeNodeId(setId);
            // The set node must already exist in PackageTreeView, because indexing [0] throws when
            // Find returns nothing.
            var setNode = PackageTreeView.Nodes.Find(nodeName, false)[0];
            // With an empty node list nothing is inserted, and the set is still marked as loaded
            // below.
            LoadTreeTableNodes(setNode, nodes);

            // The set is marked loaded only after its nodes are bound, so a bind that throws
            // leaves it to be tried again on the next expand or search.
            lock (_loadTableCompleteSetIds)
            {
                if (!_loadTableCompleteSetIds.Contains(setId))
                    _loadTableCompleteSetIds.Add(setId);
            }

        }

        /// <summary>
        /// The load runs in the work delegate of a LoadingTaskForm, and successAction is then
        /// handed to ThreadUtils.Execute for this form. A set that is already loaded skips the
        /// window.
        /// </summary>
        private void LoadSetTreeTableNodeWithProgress(long setId, XAction successAction = null)
        {
            // An already-loaded set runs successAction at once on the calling thread, with no
            // progress window.
            if (_loadTableCompleteSetIds.Contains(setId))
            {
                if (successAction != null)
                    successAction.Invoke();
                return;
            }

            LoadingTaskForm.Start("加载表格节点", false, (progressReport, checkCancel, form) =>
            {
                LoadSetTreeTableNode(setId);

                if (successAction != null)
                {
                    // successAction runs only after the set's template nodes are bound.
                    ThreadUtils.Execute(this, () =>
                    {
                        successAction.Invoke();
                    }, null, null);
                }
            }, null, null, null, null, 300, null);
        }
        #endregion

        #region 工具条的事件范型

        /// <summary>
        /// Resolves the package behind a package node or template node and asks for the add-table
        /// dialog with the package id, its set id and a template type. Set nodes, which have no
        /// parent, are ignored without error.
        /// </summary>
        private void AddTable(TreeNode node)
        {
            //一级节点
            if (node.Parent == null)
                return;

            // A package node adds a table with type Folder. A template node adds one for its
            // parent package, with the template's own type.
            TablePackageModel package;
            MbNodeType type = MbNodeType.Folder;
            if (node.Tag is TablePackageModel)
            {
                package = (TablePackageModel)node.Tag;
            }
            else if (node.Tag is UniteMbNodeModel)
            {
                package = (TablePackageModel)node.Parent.Tag;
                // A template node's parent is its package node, as RecursionAddTreeTableNodes
                // builds it.
                type = ((UniteMbNodeModel)node.Tag).NodeType;
            }
            else
            {
                throw new ArgumentOutOfRangeException("node.Tag");
            }

            // A package without items cannot add a table and raises BizException.
            if (!(package.Items?.Count > 0))
            {
                throw new BizException("该工序未包含表格");
            }

            // Only the request is sent here. The dialog and the table it creates are handled by
            // the receiver of ShowAddPackageCommand.
            _commandSender.Send(new Commands.UnitProjects.ShowAddPackageCommand
            {
                TablePackageId = package.Id,
                TablePackageSetId = package.SetId,
                MbType = type
            });
        }

        /// <summary>
        /// Opens the same page as the set branch of OpenNodeContent, without publishing
        /// ChangePackageNodeEvent. The reload button uses it.
        /// </summary>
        private void ShowCenterPage()
        {
            var url = _commandSender.SendAndGetResult(new GetCenterPageCommand(), m => m.ReturnUrl);
            _commandSender.Send(new OpenInfoCommand
            {
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.PageInfoModel
                    {
                        Title = "云上资料",
                        Url = url,
                        WebBrowserScriptObject = new GarroRa.Utils.CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, null, null),
                        WebViewFactory = _webViewFactory
                    }
                }
            });
        }

        /// <summary>
        /// 展示loading画面
        /// </summary>
        private void ShowCenterLoading()
        {

            // Opens a placeholder form tab with an empty Id, marked Selected, while a template's
            // cells are fetched.
            _commandSender.Send(new OpenInfoCommand
            {
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.FormInfoMode
                    {
                        Id = string.Empty,
                        Selected = true,
                        Title = "加载中...",
                        FormControl=new Forms2.Common.LoadingForm()
                    }
                }
            });
        }

        private void CloseCenter()
        {
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());

            // Closing the centre view also publishes ShowTableEvent.
            _eventPublisher.Publish(new GarroRa.Events2.Commons.ShowTableEvent
            {
                DateTime = DateTime.Now
            });
        }

        /// <summary>
        /// 打开包管理窗口
        /// </summary>
        /// <param name="defaultOpenPackageId">默认打开的包Id</param>
        private void OpenPackageManageForm(long? defaultOpenPackageId = null)
        {
            // With no packages loaded yet, the get-package page opens instead of the management
            // form.
            if (PackageTreeView.Nodes.Count == 0)
            {
                OpenGetPackageWith3TabsForm();
            }
            else
            {
                // The open templates, nodes and self-template nodes are gathered just before the
                // management form opens and are handed to it.
                var mbs = _commandSender.SendAndGetResult(new GetOpendMbsCommand(), m => m.ReturnMbs);
                var nodes = _commandSender.SendAndGetResult(new GetOpenedMbNodesCommand(), m => m.ReturnNodes);
                var mySelfNodes = _commandSender.SendAndGetResult(new GetOpenedSelfMbNodesCommand(), m => m.ReturnNodes);

                // The using block disposes the modal form once ShowDialog returns.
                using (PackageManageForm form = new PackageManageForm(_commandSender, _eventPublisher, _logFactory, _webViewFactory, mbs, nodes, mySelfNodes, _isTemplate, defaultOpenPackageId))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    // Yes from the form means packages changed, so the used-tables view is closed
                    // and the tree is reloaded with refresh.
                    if (form.ShowDialog(this) == DialogResult.Yes)
                    {
                        CloseHasTable();
                        // LoadTree(true) refreshes from source but leaves the first set collapsed.
                        LoadTree(true);
                    }
                }
            }
        }

        private void OpenHasTable()
        {
            // The guard keeps a repeated open from reloading the tree or resending the mode
            // command.
            if (_hasTableMode)
                return;

            _hasTableMode = true;

            // Tells the rest of the app that the used-tables view is on, before the panel opens
            // and loads.
            _commandSender.Send(new Commands.Mains.ShowHasTableCommand
            {
                HasTable = true,
                IsMbMode = false
            });

            //加载界面
            this.Invoke(() =>
            {
                // Opening Panel2 gives the split container two panes before the splitter distance
                // is computed.
                PackageSplitContainer.Panel2Collapsed = false;
                HadTableToolButton.Text = "关闭已做";
                // The panel is split into two equal halves. A width of 470 with a 4-pixel splitter
                // gives 233 pixels to each side.
                PackageSplitContainer.SplitterDistance = (PackageSplitContainer.Width - PackageSplitContainer.SplitterWidth) / 2;
            });

            //加载内容
            LoadHasTableTree(null);
        }

        private void CloseHasTable()
        {
            // Side tree nodes stay in place while the panel is collapsed. The next OpenHasTable
            // rebuilds them through LoadHasTableTree, which clears the tree first.
            if (!_hasTableMode)
                return;

            _hasTableMode = false;

            _commandSender.Send(new Commands.Mains.ShowHasTableCommand
            {
                HasTable = false,
                IsMbMode = false
            });
            this.Invoke(() =>
            {
                // Collapsing Panel2 gives the main tree the full width again.
                PackageSplitContainer.Panel2Collapsed = true;
                HadTableToolButton.Text = "已做";
            });
        }

        /// <summary>
        /// Opens the package selector page in a modal pop-up with Width and Height of 70 and
        /// IsPercenty set. The page's callback loads the chosen official package or another
        /// project's set and shows PackageGetForm over the pop-up.
        /// </summary>
        private void OpenGetPackageWith3TabsForm()
        {
            var url = _commandSender.SendAndGetResult(new GetPackageSelectorPageCommand(), m => m.ReturnUrl);
            _commandSender.Send(new GarroRa.Commands2.Commons.ShowPopUpWindowsCommand
            {
                IsDialog = true,
                IsPercenty = true,
                Width = 70,
                Height = 70,
                Position = GarroRa.Commands2.Commons.ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
                Title = "获取工序包",
                Url = url,
                CustomExtendPageApiFunc = (popUpForm, args) =>
                {
                    // The page passes a type string first. "official_pkg" carries a package id.
                    // "project_pkg" carries a set id, a project id and the project name, in that
                    // order. Ids go through Convert.ToInt64, which throws on text that is not a
                    // number.
                    string type = args[0];
                    ProgressTaskForm.Start("加载数据", false, (p, c, f) =>
                    {
                        p.Invoke(-1, string.Empty);
                        // These flags are set by PackageGetForm callbacks while the dialog is
                        // open, and read after ShowDialog returns.
                        bool packageChanged = false;
                        bool selfMbNodeChanged = false;
                        PackageGetForm packageGetForm;

                        if (type == "official_pkg")
                        {
                            long packageId = Convert.ToInt64(args[1]);
                            // The result of the package query is passed straight to PackageGetForm
                            // as its package data.
                            var package = _commandSender.SendAndGetResult(new GetTbPackageCommand
                            {
                                PackageId = packageId
                            }, m => m.ReturnList);

                            packageGetForm = new PackageGetForm(_commandSender, _eventPublisher, _logFactory, package, () =>
                            {
                                packageChanged = true;
                            }, () =>
                            {
                                selfMbNodeChanged = true;
                            });

                        }
                        else if (type == "project_pkg")
                        {
                            long packageSetId = Convert.ToInt64(args[1]);
                            long projectId = Convert.ToInt64(args[2]);
                            string projectName = args[3];
                            //获取包集
                            var set = _commandSender.SendAndGetResult(new GetOtherProjectTablePackageSetCommand
                            {
                                ProjectId = projectId,
                                SetId = packageSetId
                            }, m => m.ReturnSet);

                            // Package data is read from the set's data file URL. A null result
                            // leaves packages null for PackageGetForm.
                            var packages = _commandSender.SendAndGetResult(new GetTablePackageSetDataCommand
                            {
                                PackageDataFileUrl = set.PackageDataFileUrl
                            }, m => m.ReturnData)?.Packages;

                            packageGetForm = new PackageGetForm(_commandSender, _eventPublisher, _logFactory, packages, set, new ProjectModel
                            {
                                Id = projectId,
                                Name = projectName
                            }, () =>
                            {
                                packageChanged = true;
                            }, () =>
                            {
                                selfMbNodeChanged = true;
                            });
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("type");
                        }
                        // The last progress report is made only after the dialog object exists. An
                        // unknown type throws before reaching it.
                        p.Invoke(100, string.Empty);

                        // The dialog is owned by the pop-up page window, and the tree is reloaded
                        // only after the dialog closes.
                        this.Invoke(() =>
                        {
                            packageGetForm.StartPosition = FormStartPosition.CenterParent;
                            // Both flags are read inside the same UI call, after ShowDialog
                            // returns, so any changes made in the dialog are already recorded.
                            packageGetForm.ShowDialog(popUpForm);

                            if (packageChanged)
                            {
                                CloseHasTable();
                                LoadTree(true);
                            }

                            if (selfMbNodeChanged)
                            {
                                // Self templates are reloaded separately from packages, and only
                                // when the dialog reported a change to them.
                                _commandSender.Send(new ReloadSelfMbCommand());
                            }
                        });
                    }, f =>
                    {

                    }, null, null, null, 500);
                    // The page receives no result.
                    return null;
                }
            });
        }

        /// <summary>
        /// The dialog takes four delegates: a search over the main tree, a jump to a chosen result,
        /// a getter for keyword history, and a saver for new keywords.
        /// </summary>
        private void OpenSearchForm()
        {
            if (_searchForm == null || _searchForm.IsDisposed)
            {
                // One search dialog is kept and reused; it is rebuilt only after it has been
                // disposed.
                _searchForm = new SearchPackageDialog((keyword, searchData) =>
                {
                    foreach (TreeNode node in TreeNodeUtils.GetAllNodes(PackageTreeView))
                    {
                        //如果是工序包，需要加载出子项进行搜索
                        if (node.Tag is TablePackageModel)
                        {
                            // Each package node triggers its set's template load. After the first
                            // time for a set, that call returns at once.
                            var tbpkg = (TablePackageModel)node.Tag;
                            //如果已经加载就不加载了
                            LoadSetTreeTableNode(tbpkg.SetId);
                        }

                        //对工序包和模板节点搜索
                        if (node.Text.Contains(keyword))
                        {
                            // string.Contains is an ordinal, case-sensitive match on the node
                            // text.
                            if (node.Tag is TablePackageModel)
                            {
                                var package = (TablePackageModel)node.Tag;
                                // Matches are handed to the dialog one at a time through
                                // ReturnItemAction as the walk goes on.
                                searchData.ReturnItemAction(new ItemModel
                                {
                                    Package = package
                                });
                            }

                            // A template node's parent is always its package node, which the cast
                            // relies on.
                            if (node.Tag != null && node.Tag is UniteMbNodeModel)
                            {
                                var package = (TablePackageModel)node.Parent.Tag;
                                var mbNode = (UniteMbNodeModel)node.Tag;
                                searchData.ReturnItemAction(new ItemModel
                                {
                                    Package = package,
                                    MbNode = mbNode
                                });
                            }
                        }

                        // The cancel check runs after each node, so a cancel stops the walk at the
                        // next node.
                        if (searchData.CheckCancelFunc())
                            break;
                    }
                }, item =>
                {

                    // The target name is rebuilt from ids, so it still matches after the tree has
                    // been reloaded since the search ran.
                    string nodeId;
                    if (item.MbNode != null)
                        nodeId = this.GetMbNodeTreeNodeId(item.Package.Id, item.MbNode.Id, item.MbNode.OfficialMb);
                    else
                        nodeId = this.GetTablePackageTreeNodeId(item.Package.Id);

                    // The current left tab is read before the worker starts, in the dialog's
                    // result callback.
                    var currentLeftTab = _commandSender.SendAndGetResult(new GetCurrentLeftTabCommand(), m => m.ReturnCurrentTab);

                    ThreadUtils.QueueUserWorkItem(state =>
                    {
                        // The lookup waits 500 ms after switching to the package tab. It runs on a
                        // worker, so the wait does not block the UI.
                        if (currentLeftTab != GetCurrentLeftTabCommand.TabType.Package)
                        {
                            _commandSender.Send(new ShowLeftTabCommand { Tab = ShowLeftTabCommand.TabType.Package });
                            System.Threading.Thread.Sleep(500);
                        }

                        this.Invoke(() =>
                        {
                            //移动到找到的工序包
                            var treeNodes = PackageTreeView.Nodes.Find(nodeId, true);
                            // Find searches all levels, and the first match is made current.
                            if (treeNodes != null && treeNodes.Length >= 1)
                                PackageTreeView.SetCurrentNode(treeNodes[0], true);
                        });
                    }, null);

                }, () => _commandSender.SendAndGetResult(new GetSearchKeywordsCommand(), m => m.ReturnKeywordList), keywords =>
                {
                    _commandSender.Send(new AppendSearchKeywordCommand
                    {
                        Keywords = keywords
                    });

                });

                // The dialog is modeless, shown with this form as owner.
                _searchForm.StartPosition = FormStartPosition.CenterScreen;
                _searchForm.Show(this);
            }
            else
            {
                // Hiding and then showing again brings the existing dialog forward, with this form
                // as owner.
                _searchForm.Hide();
                // Show with the same owner again brings the dialog to the front.
                _searchForm.Show(this);
            }
        }

        private void PackageForm_Shown(object sender, EventArgs e)
        {
            // The current unit project is read on every show. A null result keeps the menu
            // disabled below.
            _unitProjectId = _commandSender.SendAndGetResult(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject)?.Id;

            PackageMenu.Enabled = false;
            // The context menu stays disabled until a unit project is open whose permission allows
            // editing.
            if (_unitProjectId != null)
            {
                var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand
                {
                    UnitProjectId = _unitProjectId.Value
                }, m => m.ReturnPermission);

                PackageMenu.Enabled = permission.AllowEdit;
            }

            // The tree is loaded on the first show only; later shows keep it.
            if (PackageTreeView.Nodes.Count == 0)
            {
                // The first load does not refresh from source and expands the first set.
                ThreadUtils.Execute(this, () =>
                {
                    LoadTree(false, true);
                }, _logFactory.Create<PackageForm>(), null);
            }
        }

        /// <summary>
        /// Selection handler for the main tree. It opens the node's content and then moves focus
        /// back onto the tree.
        /// </summary>
        private void PackageTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // Selecting the node whose page is already open does nothing.
            if (node == _centerFormOpenNode)
                return;

            // A node with an unexpected Tag makes OpenNodeContent throw before focus moves.
            OpenNodeContent(node);
            ///要定位焦点在树上，不然用户点击的时候无论单击或双击，获取焦点的时候会触发加载
            if (!PackageTreeView.Focused)
                PackageTreeView.Focus();
        }

        private void PackageTreeView_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by both trees: InitializeComponent wires the used-tables tree's double click to
        /// this same method.
        /// </summary>
        private void PackageTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            // With no open unit project, or with read-only permission, a double click does
            // nothing.
            if (_unitProjectId == null)
                return;
            // Permission is fetched again on every double click, so a change of permission takes
            // effect without reopening the form.
            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand
            {
                UnitProjectId = _unitProjectId.Value
            }, m => m.ReturnPermission);
            //只读状态
            if (permission.ReadOnly)
                return;

            // This acts on PackageTreeView's current node even when the double click came from the
            // used-tables tree. Selecting there moves PackageTreeView to the node with the
            // matching name.
            AddTable(PackageTreeView.CurrentNode);

            // A double click also toggles a tree node's expansion. Both flags cancel the next
            // collapse or expand once, one in each tree, so the node keeps its state after a table
            // is added.
            _stopCurrentMBNodeCollapseOrExpandOnce = true;
            // Both flags are set whichever tree was clicked. The one that tree does not consume
            // stays pending for its next collapse or expand.
            _stopCurrentMBNodeCollapseOrExpandOnce2 = true;
        }

        private void AddTableMenu_Click(object sender, EventArgs e)
        {
            // The context menu is shared by both trees but always acts on PackageTreeView's
            // current node.
            AddTable(PackageTreeView.CurrentNode);
        }

        private void ManageToolButton_Click(object sender, EventArgs e)
        {
            // Permission is asked again at click time, and a non-manager gets BizException even
            // though the button state was set in the constructor.
            var check = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            if (!check.IsManager)
                throw new BizException("您不是项目管理员，没有权限修改工序");

            OpenPackageManageForm();
        }

        private void GetOfficialPackageToolButton_Click(object sender, EventArgs e)
        {
            // Opens the same selector pop-up as the link label in the empty-tree view.
            OpenGetPackageWith3TabsForm();
        }

        private void ExpandPackageTreeNodeButton_Click(object sender, EventArgs e)
        {
            //获取当前树节点
            TreeNode treeNode = PackageTreeView?.CurrentNode;
            if (treeNode == null)
            {
                return;
            }

            long setId;
            if (treeNode.Tag is TablePackageSetModel)
            {
                TablePackageSetModel set = (TablePackageSetModel)treeNode.Tag;
                setId = set.Id;
            }
            else if (treeNode.Tag is TablePackageModel)
            {
                TablePackageModel package = (TablePackageModel)treeNode.Tag;
                setId = package.SetId;
            }
            else
            {
                // Template nodes cannot be expanded from here and make the button throw.
                throw new InvalidOperationException();
            }

            // ExpandAll runs only after the set's template nodes are in place, so the templates
            // appear in the expanded subtree.
            LoadSetTreeTableNodeWithProgress(setId, () =>
             {
                 this.Invoke(() =>
                 {
                     treeNode.ExpandAll();
                     treeNode.EnsureVisible();
                 });
             });
        }

        private void CollapsePackageTreeNodeButton_Click(object sender, EventArgs e)
        {
            // Collapses the current node only. Its children keep their own expanded state.
            PackageTreeView?.CurrentNode?.Collapse();
        }

        private void ReladToolButton_Click(object sender, EventArgs e)
        {
            // Reload shows the centre page, closes the used-tables view and rebuilds the tree with
            // refresh, expanding the first set.
            ShowCenterPage();
            CloseHasTable();
            LoadTree(true, true);
        }

        private void SearchToolButton_Click(object sender, EventArgs e)
        {
            OpenSearchForm();
        }

        private void HadTableToolButton_Click(object sender, EventArgs e)
        {
            // The button toggles between the two modes, and the two methods guard against a
            // repeated call.
            if (_hasTableMode)
                CloseHasTable();
            else
                OpenHasTable();
        }

        private void GetOfficialPackageToolLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenGetPackageWith3TabsForm();
        }

        private void EditPackageMenuItem_Click(object sender, EventArgs e)
        {
            // The catch below takes every exception, so the permission BizException and a cast
            // failure both end the click with no further effect.
            var check = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            try
            {
                if (!check.IsManager)
                    throw new BizException("您不是项目管理员，没有权限修改工序");

                var currentTreeNode = PackageTreeView.CurrentNode;
                // The cast holds because PackageMenu_Opening shows this item only on package
                // nodes.
                TablePackageModel package = (TablePackageModel)(currentTreeNode.Tag);
                // The management form opens on this package.
                OpenPackageManageForm(package.Id);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Mirrors a selection in the used-tables tree onto the main tree by rebuilding the node
        /// Name from the Tag's ids and finding it at any depth in PackageTreeView.
        /// </summary>
        private void PackageForHasTableTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null || node.Tag == null)
                return;

            string nodeId;
            if (node.Tag is TablePackageModel)
            {
                var package = (TablePackageModel)node.Tag;
                nodeId = GetTablePackageTreeNodeId(package.Id);
            }
            else if (node.Tag is UniteMbNodeModel)
            {
                // A template node's parent in this tree is its package node, as
                // RecursionAddTreeTableNodes builds it.
                var package = node.Parent.Tag as TablePackageModel;
                var mbNode = (UniteMbNodeModel)node.Tag;
                nodeId = GetMbNodeTreeNodeId(package.Id, mbNode.Id, mbNode.OfficialMb);
            }
            else if (node.Tag is TablePackageSetModel)
            {
                var set = (TablePackageSetModel)node.Tag;
                nodeId = GetTablePackageSetTreeNodeId(set.Id);

            }
            else
            {
                throw new InvalidOperationException();
            }

            //对应主界面定位
            var results = PackageTreeView.Nodes.Find(nodeId, true);
            // When no node with that Name exists in the main tree, its selection is left
            // unchanged.
            if (results != null && results.Length >= 1)
            {
                var treeNode = results[0];
                PackageTreeView.SetCurrentNode(treeNode, true);
                treeNode.EnsureVisible();
            }
        }

        private void PackageTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // This is a one-shot: it cancels only the first collapse after a double click, then
            // clears the flag.
            if (_stopCurrentMBNodeCollapseOrExpandOnce)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce = false;
            }
        }

        private void PackageTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;
            long setId;
            if (node.Tag is TablePackageSetModel)
            {
                var set = (TablePackageSetModel)node.Tag;
                setId = set.Id;
            }
            else if (node.Tag is TablePackageModel)
            {
                var package = (TablePackageModel)node.Tag;
                setId = package.SetId;
            }
            else
            {
                // Template nodes have no children, so only set and package nodes reach this point.
                throw new InvalidOperationException();
            }

            // Expanding first makes sure the set's template nodes are loaded. The flag is checked
            // once loading is done.
            LoadSetTreeTableNodeWithProgress(setId, () =>
            {
                // If the set is already loaded, this callback runs straight away inside
                // BeforeExpand, so e.Cancel still takes effect before the expand.
                if (_stopCurrentMBNodeCollapseOrExpandOnce)
                {
                    e.Cancel = true;
                    _stopCurrentMBNodeCollapseOrExpandOnce = false;
                }
            });
        }

        private void PackageMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no unit project the permission checks are skipped. PackageForm_Shown has
            // already left the menu disabled in that case.
            if (_unitProjectId == null)
                return;

            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand
            {
                UnitProjectId = _unitProjectId.Value
            }, m => m.ReturnPermission);
            //只读状态
            if (permission.ReadOnly)
            {
                // A read-only project gets no menu at all.
                if (e != null)
                    e.Cancel = true;
                return;
            }

            // The current node is read from PackageTreeView, even when the menu was opened on the
            // used-tables tree.
            var currentTreeNode = PackageTreeView.CurrentNode;
            if (currentTreeNode == null)
            {
                e.Cancel = true;
                return;
            }

            // The edit item is shown only on package nodes, and only to project managers.
            EditPackageMenuItem.Visible = false;
            toolStripSeparator3.Visible = false;

            if (currentTreeNode.Tag is TablePackageModel)
            {
                // The manager check runs each time the menu opens on a package node.
                PermissionModel check = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
                EditPackageMenuItem.Visible = check.IsManager;
                toolStripSeparator3.Visible = check.IsManager;
            }
        }

        private void PlannedDateToolButton_Click(object sender, EventArgs e)
        {
            // Opens the planned date dialog modally over this form.
            PlannedManagerForm plannedManagerForm = new PlannedManagerForm(_commandSender, _eventPublisher, _logFactory);
            plannedManagerForm.ShowDialog(this);
        }

        private void HasTablePackageTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Consumes the side tree's one-shot flag set by a double click, cancelling one
            // collapse.
            if (_stopCurrentMBNodeCollapseOrExpandOnce2)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce2 = false;
            }
        }

        private void HasTablePackageTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Consumes the same flag for an expand. Only one of the two handlers can use it,
            // whichever fires first.
            if (_stopCurrentMBNodeCollapseOrExpandOnce2)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce2 = false;
            }
        }

        private void LoadLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Retry after a failed load, with no refresh from source and no expansion.
            LoadTree(false, false);
        }

        private void PackageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both trees are emptied as soon as the form starts closing.
            PackageTreeView.Nodes.Clear();
            HasTablePackageTreeView.Nodes.Clear();
        }

        #endregion

        #region 已经实现表格指令接口的方法
        /// <summary>
        /// Bus search over the main tree's current nodes. Unlike the dialog's search, this walk
        /// does not load template nodes, so templates of sets not yet loaded are not found.
        /// </summary>
        void ICommandHandler<GarroRa.Commands.TablePackage.SearchPackageCommand>.Handle(GarroRa.Commands.TablePackage.SearchPackageCommand command)
        {
            // All four inputs are required; a missing one throws before any node is visited.
            if (string.IsNullOrEmpty(command.Keywords))
                throw new ArgumentNullException("Keywords");

            if (command.ReceiveSearchedPackageCallback == null)
                throw new ArgumentNullException("ReceiveSearchedPackageCallback");

            if (command.ReceiveSearchedNodeCallback == null)
                throw new ArgumentNullException("ReceiveSearchedNodeCallback");

            if (command.CheckContinueFunc == null)
                throw new ArgumentNullException("CheckContinueFunc");


            foreach (TreeNode node in TreeNodeUtils.GetAllNodes(PackageTreeView))
            {
                // The match is ordinal and case-sensitive on node text. Set nodes can match but
                // are reported to neither callback.
                if (node.Text.Contains(command.Keywords))
                {
                    if (node.Tag != null && node.Tag is TablePackageModel)
                    {
                        command.ReceiveSearchedPackageCallback((TablePackageModel)node.Tag);
                    }
                    else if (node.Tag != null && node.Tag is UniteMbNodeModel)
                    {
                        command.ReceiveSearchedNodeCallback((UniteMbNodeModel)node.Tag);
                    }
                }

                //检查是否继续
                if (!command.CheckContinueFunc())
                    break;
            }
        }

        void ICommandHandler<StartAddingPackageCommand>.Handle(StartAddingPackageCommand command)
        {
            // Enables or disables both trees at once while a package is being added.
            this.Invoke(() => PackageSplitContainer.Enabled = command.Enabled);
        }

        void ICommandHandler<GetCurrentTablePackageCommand>.Handle(GetCurrentTablePackageCommand command)
        {
            // Reads PackageTreeView's current node on the calling thread, without Invoke.
            TreeNode currentTreeNode = PackageTreeView.CurrentNode;
            if (currentTreeNode == null)
                return;
            if (currentTreeNode.Tag is TablePackageModel)
            {
                command.ReturnValue = (TablePackageModel)currentTreeNode.Tag;
            }
            else if (currentTreeNode.Tag is UniteMbNodeModel)
            {
                // A template node reports its parent package; a set node leaves ReturnValue unset.
                if (currentTreeNode.Parent != null && currentTreeNode.Parent.Tag is TablePackageModel)
                {
                    command.ReturnValue = (TablePackageModel)currentTreeNode.Parent.Tag;
                }
            }
        }

        /// <summary>
        /// Answers with the template models of the current package. Each item is looked up with its
        /// own bus query.
        /// </summary>
        void ICommandHandler<GetCurrentPackageItemsCommand>.Handle(GetCurrentPackageItemsCommand command)
        {
            var currentNode = PackageTreeView.CurrentNode;
            if (currentNode == null)
                return;
            TablePackageModel package = null;
            if (currentNode.Tag is TablePackageModel)
            {
                package = currentNode.Tag as TablePackageModel;
            }
            else if (currentNode.Tag is UniteMbNodeModel)
            {
                package = currentNode.Parent.Tag as TablePackageModel;
            }
            else
            {
                // Set nodes have no package and are rejected.
                throw new ArgumentOutOfRangeException("node.Tag");
            }

            // One lookup is made per item, and items whose template is not found are left out.
            var currentPackageItems = new List<UniteMbNodeModel>();
            package.Items.ForEach(x =>
            {
                // The lookup uses the item's id and official flag.
                var item = this._commandSender.SendAndGetResult(new GetUniteMbNodeCommand
                {
                    MbNodeId = x.MbNodeId,
                    OfficialMb = x.OfficialMb
                }, m => m.ReturnInfo);
                if (item != null)
                    currentPackageItems.Add(item);
            });
            // With no item resolved, the result is an empty list.
            command.ReturnCurrentPackageItems = currentPackageItems;
        }

        /// <summary>
        /// Returns the same packages the used-tables tree would show, set by set, without building
        /// any nodes.
        /// </summary>
        void ICommandHandler<GetTablePackageHasTableCommand>.Handle(GetTablePackageHasTableCommand command)
        {
            List<TablePackageModel> result = new List<TablePackageModel>();

            //获取已经使用的工序
            var packageIds = _commandSender.SendAndGetResult(new GetInfoTablePackageIdsCommand(), m => m.ReturnTablePackageIds);


            var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);


            // The result is flat, set by set, and includes the ancestors of each used package.
            foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id))
            {
                // Sets with no used package return null and add nothing.
                List<TablePackageModel> packages = GetHasTablePackageTreeNodes(set.Id, packageIds);

                if (packages?.Count > 0)
                {
                    result.AddRange(packages);
                }
            }

            command.ReturnTablePackages = result;
        }

        /// <summary>
        /// Finds the package node at any depth and selects it when it is not already current.
        /// ReturnState becomes true whenever the node is found, whether or not the selection moved.
        /// </summary>
        void ICommandHandler<ShowPackageNodeCommand>.Handle(ShowPackageNodeCommand command)
        {
            var nodeName = GetTablePackageTreeNodeId(command.TablePackageId);
            var nodes = PackageTreeView.Nodes.Find(nodeName, true);
            if (nodes != null && nodes.Length >= 1)
            {
                TreeNode node = nodes[0];
                if (PackageTreeView.CurrentNode != node)
                {
                    this.Invoke(() =>
                    {
                        PackageTreeView.SetCurrentNode(node, true);
                    });
                }
                // ReturnState stays unset when no node has that package's name.
                command.ReturnState = true;
            }
        }
        #endregion

        #region 已经实现事件监听接口的方法

        void IEventHandler<ChangeTablePackageUsedCountEvent>.Handle(ChangeTablePackageUsedCountEvent @event)
        {
            // Only the open used-tables view is rebuilt; the main tree is left as it is.
            if (!_hasTableMode)
                return;

            // After the rebuild, the package whose count changed is made current in the side tree,
            // when it is still there.
            LoadHasTableTree(new XAction(() =>
            {
                //对应主界面定位
                var nodeName = GetTablePackageTreeNodeId(@event.PackageId);
                var results = HasTablePackageTreeView.Nodes.Find(nodeName, true);
                var selectedNode = results.FirstOrDefault();
                if (selectedNode != null)
                {
                    this.Invoke(() =>
                    {
                        HasTablePackageTreeView.SetCurrentNode(selectedNode, true);
                        selectedNode.EnsureVisible();
                    });
                }
            }));
        }

        /// <summary>
        /// A package-mode refresh rebuilds the main tree from source and, when the side panel is
        /// open, the side tree as well. Other modes are ignored.
        /// </summary>
        void IEventHandler<RefreshDataEvent>.Handle(RefreshDataEvent @event)
        {
            if (@event.Mode == RefreshDataEvent.ViewMode.Package)
            {
                LoadTree(true);
                if (_hasTableMode)
                {
                    // The side tree rebuild starts right after LoadTree is called.
                    LoadHasTableTree(null);
                }
            }
        }

        void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
        {
            // _unitProjectId.Value below requires the event to carry an id. Permission is read
            // again for the new project.
            _unitProjectId = @event.UnitProjectId;
            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand
            {
                UnitProjectId = _unitProjectId.Value
            }, m => m.ReturnPermission);
            PackageMenu.Enabled = permission.AllowEdit;


            // The menu permission follows the new unit project even when the used-tables view is
            // closed.
            if (!_hasTableMode)
                return;

            //已做界面已经打开了
            var selectedNodeName = HasTablePackageTreeView.CurrentNode?.Name;
            // The selection is restored by node name, which stays the same across a reload because
            // it is built from ids.
            LoadHasTableTree(new XAction(() =>
            {
                //对应主界面定位
                if (!string.IsNullOrEmpty(selectedNodeName))
                {
                    // Find searches all levels of the rebuilt side tree for the saved Name.
                    var results = HasTablePackageTreeView.Nodes.Find(selectedNodeName, true);
                    var selectedNode = results.FirstOrDefault();
                    if (selectedNode != null)
                    {
                        this.Invoke(() =>
                        {
                            HasTablePackageTreeView.SetCurrentNode(selectedNode, true);
                            selectedNode.EnsureVisible();
                        });
                    }
                }
            }));
        }

        /// <summary>
        /// Opens the search dialog on the UI thread, only for package-mode requests.
        /// </summary>
        void IEventHandler<OpenSearchFormEvent>.Handle(OpenSearchFormEvent @event)
        {
            if (@event.Mode == OpenSearchFormEvent.ViewMode.Package)
            {
                this.Invoke(() =>
                {
                    OpenSearchForm();
                });
            }
        }

        /// <summary>
        /// Runs wholly on the UI thread. The template is searched only under the given package
        /// node, so a template with the same id under another package is not chosen.
        /// </summary>
        void ICommandHandler<LocatePackageNodeCommand>.Handle(LocatePackageNodeCommand command)
        {
            this.Invoke(() =>
            {
                var parentNodeName = GetTablePackageTreeNodeId(command.PackageId);
                var results = PackageTreeView.Nodes.Find(parentNodeName, true);
                if (results.Length > 0)
                {
                    TreeNode parentNode = results[0];
                    TreeNode selectedNode = parentNode;
                    // Falls back to the package node when no template is given, or when its node
                    // is not under that package.
                    if (command.OfficialMb != null && command.MbNodeId != null)
                    {
                        // Template nodes exist only for sets already loaded into the main tree.
                        // Otherwise the package node itself is selected.
                        var childNodeName = GetMbNodeTreeNodeId(command.PackageId, command.MbNodeId.Value, command.OfficialMb.Value);
                        var childResults = parentNode.Nodes.Find(childNodeName, true);
                        if (childResults.Length > 0)
                            selectedNode = childResults[0];
                    }

                    TreeNodeUtils.EnsureExpandNode(selectedNode);
                    PackageTreeView.SetCurrentNode(selectedNode, true);
                    selectedNode.EnsureVisible();
                    // After EnsureVisible, the tree is scrolled back to its left edge.
                    SendMessageUtils.ScrollToLeft(PackageTreeView);

                    // SuccessAction runs inside the same UI call, after the tree has been
                    // scrolled.
                    command.SuccessAction?.Invoke();
                }
                else
                {
                    command.NotFoundAction?.Invoke();
                }
            });
        }
        #endregion

        #region 节点修改
        /// <summary>
        /// Models of the exported nodes. It is cleared at the start of each export and filled by
        /// GetMbNodeTreeNodeName, one entry per selected node with its subtree under Childs.
        /// </summary>
        private List<TreeModel> treeModels = new List<TreeModel>();

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // SelectedNodes is read on the UI thread at click time. The worker only reads those
            // nodes afterwards.
            List<TreeNode> nodes = PackageTreeView.SelectedNodes;
            BackgroundWorker worker = new BackgroundWorker();
            // The export runs on a BackgroundWorker over the selection taken at click time. Its
            // menu item is created hidden.
            worker.DoWork += (s, ea) => DotreetoJson(nodes);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Builds TreeModel objects from the selection, writes them as spreadsheet rows with NPOI,
        /// then writes the same models as JSON with Json.NET.
        /// </summary>
        private void DotreetoJson(List<TreeNode> nodes)
        {
            treeModels.Clear();
            var jsonString = GetMbNodeTreeNodeName(nodes);
            // One sheet with a five-column header row. Data rows start at row 1 through Doexcel.
            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("treeModels");
            IRow headerRow = sheet.CreateRow(0);
            headerRow.CreateCell(0).SetCellValue("Id");
            headerRow.CreateCell(1).SetCellValue("ParentId");
            headerRow.CreateCell(2).SetCellValue("Name");
            headerRow.CreateCell(3).SetCellValue("Text");
            headerRow.CreateCell(4).SetCellValue("Level");
            int i = 1;
            Doexcel(treeModels, sheet, i);
            // The relative file name places the workbook in the process's current directory, and
            // FileMode.Create replaces any existing file.
            using (FileStream fs = new FileStream("工序1.xlsx", FileMode.Create))
            {
                workbook.Write(fs);
            }

            System.IO.File.WriteAllText("d:\\福建房建工序02.json", JsonConvert.SerializeObject(treeModels));
        }

        private int Doexcel(List<TreeModel> list, ISheet sheet, int rowIndex)
        {
            if (list != null)
            {
                foreach (TreeModel grandchild in list)
                {
                    // Rows are written depth-first, each model followed by its children. The
                    // returned index is the next free row, starting at 1 below the header.
                    IRow dataRow = sheet.CreateRow(rowIndex++);
                    dataRow.CreateCell(0).SetCellValue(grandchild.Id);
                    // A null ParentId is written as an empty cell value.
                    dataRow.CreateCell(1).SetCellValue(grandchild.ParentId != null ? grandchild.ParentId : "");
                    dataRow.CreateCell(2).SetCellValue(grandchild.Name);
                    dataRow.CreateCell(3).SetCellValue(grandchild.Text);
                    dataRow.CreateCell(4).SetCellValue(grandchild.Level);
                    if (grandchild.Childs?.Count > 0)
                    {
                        // The returned index carries on past the child rows, so the next sibling
                        // is written below its predecessor's whole subtree.
                        rowIndex = Doexcel(grandchild.Childs, sheet, rowIndex);
                    }
                }
            }
            return rowIndex;
        }

        /// <summary>
        /// Turns the selected nodes into TreeModel entries in treeModels and, alongside, builds a
        /// JSON text of the same nodes with their subtrees.
        /// </summary>
        private string GetMbNodeTreeNodeName(List<TreeNode> nodes)
        {
            string jsonString = "";
            int j = 0;
            foreach (var node in nodes)
            {
                TreeModel parent = new TreeModel();
                // Ids are 1-based positions in the selection. A node whose parent is also selected
                // gets that parent's position as ParentId, a node whose parent is not selected
                // gets "0", and a root node gets null. For example, selecting X and then its child
                // Y gives X the id "1", and Y the id "2" with ParentId "1".
                parent.Id = (j + 1).ToString();
                parent.Level = node.Level;
                //去寻找节点的parent是否属于第一级列表集合的,如果属于的显示的在数组中的id，不属于把显示为0L
                if (node.Parent != null)
                {
                    int index = nodes.FindIndex(x => x == node.Parent);
                    if (index >= 0)
                    {
                        //表示parent属于这个集合，然后这时候的的parentId是值是在集合的序号
                        parent.ParentId = (index + 1).ToString();
                    }
                    else
                    {
                        //表示parent不属于这个集合，那么这时候的parentId是值就是0L
                        parent.ParentId = "0";
                    }
                }
                else
                {
                    parent.ParentId = null;
                }
                parent.Text = EscapeJsonSpecialCharacters(node.Text);
                parent.Name = EscapeJsonSpecialCharacters(node.Name);
                parent.Childs = new List<TreeModel>();
                if (j > 0)
                {
                    jsonString += ",";

                }
                jsonString += "{";
                jsonString += "\"Id\":\"" + (j + 1).ToString() + "\",";
                jsonString += "\"Level\":" + node.Level.ToString() + ",";
                jsonString += "\"Text\":\"" + EscapeJsonSpecialCharacters(node.Text) + "\",";
                jsonString += "\"Name\":\"" + EscapeJsonSpecialCharacters(node.Name) + "\"";


                // A node's whole subtree is exported under it through GetSelfMbNodeTreeNodeName,
                // in addition to any entry of its own that a selected descendant gets.
                if (node.Nodes.Count > 0)
                {
                    jsonString += ",";
                    List<TreeModel> childrens = new List<TreeModel>();
                    jsonString += "\"Children\":[" + GetSelfMbNodeTreeNodeName(node, (j + 1).ToString(), out childrens) + "]";
                    parent.Childs = childrens;
                }
                jsonString += "}";
                j++;
                treeModels.Add(parent);
            }
            return jsonString;
        }

        /// <summary>
        /// Recursive step for children. Each node returned by TreeNodeUtils.GetChildNodes gets an
        /// underscore path id and its parent's id as ParentId, and its own children are collected
        /// through the out list.
        /// </summary>
        private string GetSelfMbNodeTreeNodeName(TreeNode node, string parentid, out List<TreeModel> childrens)
        {
            string jsonString = "";
            var nodeso = TreeNodeUtils.GetChildNodes(node);
            int j = 0;
            childrens = new List<TreeModel>();

            foreach (var grandchild in nodeso)
            {
                TreeModel child = new TreeModel();
                // A child id extends its parent's id: the second child of "2" is "2_2", and that
                // node's first child is "2_2_1".
                child.Id = parentid + "_" + (j + 1).ToString();
                child.Level = grandchild.Level;
                // ParentId is the parent's path id here, not a selection position as at the top
                // level.
                child.ParentId = parentid;
                child.Text = EscapeJsonSpecialCharacters(grandchild.Text);
                child.Name = EscapeJsonSpecialCharacters(grandchild.Name);
                if (j > 0)
                {
                    jsonString += ",";

                }
                jsonString += "{";
                jsonString += "\"ParentId\":\"" + parentid + "\",";
                jsonString += "\"Id\":" + parentid + "_" + (j + 1).ToString() + "\",";
                jsonString += "\"Level\":" + grandchild.Level.ToString() + ",";
                jsonString += "\"Text\":\"" + EscapeJsonSpecialCharacters(grandchild.Text) + "\",";
                jsonString += "\"Name\":\"" + EscapeJsonSpecialCharacters(grandchild.Name) + "\"";


                if (grandchild.Nodes.Count > 0)
                {
                    jsonString += ",";
                    List<TreeModel> grandgrandchildrens = new List<TreeModel>();
                    jsonString += "\"Children\":[" + GetSelfMbNodeTreeNodeName(grandchild, parentid + "_" + (j + 1).ToString(), out grandgrandchildrens) + "]";
                    child.Childs = grandgrandchildrens;
                }
                jsonString += "}";
                j++;
                childrens.Add(child);
            }
            return jsonString;
        }

        public static string EscapeJsonString(string str)
        {
            // Removes C0 and C1 control characters, code points 0x00–0x1F and 0x7F–0x9F.
            if (string.IsNullOrEmpty(str))
                return str;
            else
                return System.Text.RegularExpressions.Regex.Replace(str, @"[\x00-\x1f\x7f-\x9f]", "");
        }

        /// <summary>
        /// Null or empty input is returned unchanged. Otherwise control characters are stripped
        /// first, then the escapes below are applied.
        /// </summary>
        public static string EscapeJsonSpecialCharacters(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            else
            {
                str = EscapeJsonString(str);
                // Backslashes are doubled first, so the backslashes added by the later
                // replacements are not doubled again. For example, a"b becomes a\"b.
                return str.Replace(@"\", @"\\")
                          .Replace("\"", @"\""")
                          .Replace("\b", @"\b")
                          .Replace("\f", @"\f")
                          .Replace("\n", @"\n")
                          .Replace("\r", @"\r")
                          .Replace("\t", @"\t");
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer components, the context menu and the image list, before the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The event wiring here connects both trees, the toolbar and the menu to
        /// the handlers above. The sizes set here are overridden at runtime by the Dock settings in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageForm));
            this.TopPanel = new System.Windows.Forms.Panel();
            this.PackageTool = new System.Windows.Forms.ToolStrip();
            this.ManageToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.GetOfficialPackageToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandPackageTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.CollapsePackageTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.HadTableToolButton = new System.Windows.Forms.ToolStripButton();
            this.SearchToolButton = new System.Windows.Forms.ToolStripButton();
            this.ReladToolButton = new System.Windows.Forms.ToolStripButton();
            this.PlannedDateToolButton = new System.Windows.Forms.ToolStripButton();
            this.PackageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddTableMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.EditPackageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.LoadLinkLabel = new System.Windows.Forms.LinkLabel();
            this.GetOfficialPackageToolLabel = new System.Windows.Forms.LinkLabel();
            this.PackageTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.PackageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.HasTablePackageTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.TopPanel.SuspendLayout();
            this.PackageTool.SuspendLayout();
            this.PackageMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PackageSplitContainer.Panel1.SuspendLayout();
            this.PackageSplitContainer.Panel2.SuspendLayout();
            this.PackageSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.PackageTool);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(470, 30);
            this.TopPanel.TabIndex = 0;
            // 
            // PackageTool
            // 
            this.PackageTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PackageTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.PackageTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PackageTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ManageToolButton,
            this.toolStripSeparator2,
            this.GetOfficialPackageToolButton,
            this.toolStripSeparator4,
            this.ExpandPackageTreeNodeButton,
            this.CollapsePackageTreeNodeButton,
            this.toolStripSeparator1,
            this.HadTableToolButton,
            this.SearchToolButton,
            this.ReladToolButton,
            this.PlannedDateToolButton});
            this.PackageTool.Location = new System.Drawing.Point(0, 0);
            this.PackageTool.Name = "PackageTool";
            this.PackageTool.Size = new System.Drawing.Size(470, 30);
            this.PackageTool.TabIndex = 1;
            this.PackageTool.Text = "toolStrip1";
            // 
            // ManageToolButton
            // 
            this.ManageToolButton.Image = global::NYCCPApp.Properties.Resources.design_services;
            this.ManageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ManageToolButton.Name = "ManageToolButton";
            this.ManageToolButton.Size = new System.Drawing.Size(56, 27);
            this.ManageToolButton.Text = "修改";
            this.ManageToolButton.Click += new System.EventHandler(this.ManageToolButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // GetOfficialPackageToolButton
            // 
            this.GetOfficialPackageToolButton.Image = global::NYCCPApp.Properties.Resources.download_2;
            this.GetOfficialPackageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GetOfficialPackageToolButton.Name = "GetOfficialPackageToolButton";
            this.GetOfficialPackageToolButton.Size = new System.Drawing.Size(56, 27);
            this.GetOfficialPackageToolButton.Text = "获取";
            this.GetOfficialPackageToolButton.Click += new System.EventHandler(this.GetOfficialPackageToolButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // ExpandPackageTreeNodeButton
            // 
            this.ExpandPackageTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandPackageTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ExpandPackageTreeNodeButton.Image")));
            this.ExpandPackageTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandPackageTreeNodeButton.Name = "ExpandPackageTreeNodeButton";
            this.ExpandPackageTreeNodeButton.Size = new System.Drawing.Size(24, 27);
            this.ExpandPackageTreeNodeButton.Text = "展开节点";
            this.ExpandPackageTreeNodeButton.Click += new System.EventHandler(this.ExpandPackageTreeNodeButton_Click);
            // 
            // CollapsePackageTreeNodeButton
            // 
            this.CollapsePackageTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapsePackageTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("CollapsePackageTreeNodeButton.Image")));
            this.CollapsePackageTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapsePackageTreeNodeButton.Name = "CollapsePackageTreeNodeButton";
            this.CollapsePackageTreeNodeButton.Size = new System.Drawing.Size(24, 27);
            this.CollapsePackageTreeNodeButton.Text = "折叠节点";
            this.CollapsePackageTreeNodeButton.Click += new System.EventHandler(this.CollapsePackageTreeNodeButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // HadTableToolButton
            // 
            this.HadTableToolButton.Image = ((System.Drawing.Image)(resources.GetObject("HadTableToolButton.Image")));
            this.HadTableToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HadTableToolButton.Name = "HadTableToolButton";
            this.HadTableToolButton.Size = new System.Drawing.Size(56, 27);
            this.HadTableToolButton.Text = "已做";
            this.HadTableToolButton.Click += new System.EventHandler(this.HadTableToolButton_Click);
            // 
            // SearchToolButton
            // 
            this.SearchToolButton.Image = global::NYCCPApp.Properties.Resources.search2;
            this.SearchToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchToolButton.Name = "SearchToolButton";
            this.SearchToolButton.Size = new System.Drawing.Size(56, 27);
            this.SearchToolButton.Text = "查找";
            this.SearchToolButton.ToolTipText = "查找 Ctrl+F";
            this.SearchToolButton.Click += new System.EventHandler(this.SearchToolButton_Click);
            // 
            // ReladToolButton
            // 
            this.ReladToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReladToolButton.Image = ((System.Drawing.Image)(resources.GetObject("ReladToolButton.Image")));
            this.ReladToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReladToolButton.Name = "ReladToolButton";
            this.ReladToolButton.Size = new System.Drawing.Size(24, 27);
            this.ReladToolButton.Text = "刷新工序";
            this.ReladToolButton.Click += new System.EventHandler(this.ReladToolButton_Click);
            // 
            // PlannedDateToolButton
            // 
            this.PlannedDateToolButton.Image = global::NYCCPApp.Properties.Resources.date_range;
            this.PlannedDateToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PlannedDateToolButton.Name = "PlannedDateToolButton";
            this.PlannedDateToolButton.Size = new System.Drawing.Size(80, 27);
            this.PlannedDateToolButton.Text = "计划时间";
            this.PlannedDateToolButton.Click += new System.EventHandler(this.PlannedDateToolButton_Click);
            // 
            // PackageMenu
            // 
            this.PackageMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PackageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTableMenu,
            this.toolStripSeparator3,
            this.EditPackageMenuItem,
            this.toolStripMenuItem1});
            this.PackageMenu.Name = "ProjectContextMenuStrip";
            this.PackageMenu.Size = new System.Drawing.Size(185, 110);
            this.PackageMenu.Opening += new System.ComponentModel.CancelEventHandler(this.PackageMenu_Opening);
            // 
            // AddTableMenu
            // 
            this.AddTableMenu.Image = ((System.Drawing.Image)(resources.GetObject("AddTableMenu.Image")));
            this.AddTableMenu.Name = "AddTableMenu";
            this.AddTableMenu.Size = new System.Drawing.Size(184, 26);
            this.AddTableMenu.Text = "新建工序表格";
            this.AddTableMenu.Click += new System.EventHandler(this.AddTableMenu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // EditPackageMenuItem
            // 
            this.EditPackageMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EditPackageMenuItem.Image")));
            this.EditPackageMenuItem.Name = "EditPackageMenuItem";
            this.EditPackageMenuItem.Size = new System.Drawing.Size(184, 26);
            this.EditPackageMenuItem.Text = "修改该工序";
            this.EditPackageMenuItem.Click += new System.EventHandler(this.EditPackageMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(184, 26);
            this.toolStripMenuItem1.Text = "导出json数据";
            this.toolStripMenuItem1.Visible = false;
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // PackageTreeViewNodeImageList
            // 
            this.PackageTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PackageTreeViewNodeImageList.ImageStream")));
            this.PackageTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.PackageTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(5, FolderImageKey);
            this.PackageTreeViewNodeImageList.Images.SetKeyName(6, "SelfBu");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(7, "SelfZhi");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(8, "SelfXiang");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(9, "SelfJian");
            this.PackageTreeViewNodeImageList.Images.SetKeyName(10, "SelfShi");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LoadLinkLabel);
            this.panel1.Controls.Add(this.GetOfficialPackageToolLabel);
            this.panel1.Controls.Add(this.PackageTreeView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(141, 198);
            this.panel1.TabIndex = 7;
            // 
            // LoadLinkLabel
            // 
            this.LoadLinkLabel.Location = new System.Drawing.Point(61, 153);
            this.LoadLinkLabel.Name = "LoadLinkLabel";
            this.LoadLinkLabel.Size = new System.Drawing.Size(53, 12);
            this.LoadLinkLabel.TabIndex = 8;
            this.LoadLinkLabel.TabStop = true;
            this.LoadLinkLabel.Text = "重新加载";
            this.LoadLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LoadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LoadLinkLabel_LinkClicked);
            // 
            // GetOfficialPackageToolLabel
            // 
            this.GetOfficialPackageToolLabel.Location = new System.Drawing.Point(61, 122);
            this.GetOfficialPackageToolLabel.Name = "GetOfficialPackageToolLabel";
            this.GetOfficialPackageToolLabel.Size = new System.Drawing.Size(53, 12);
            this.GetOfficialPackageToolLabel.TabIndex = 7;
            this.GetOfficialPackageToolLabel.TabStop = true;
            this.GetOfficialPackageToolLabel.Text = "获取工序";
            this.GetOfficialPackageToolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.GetOfficialPackageToolLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.GetOfficialPackageToolLabel_LinkClicked);
            // 
            // PackageTreeView
            // 
            this.PackageTreeView.ContextMenuStrip = this.PackageMenu;
            this.PackageTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.PackageTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.PackageTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.PackageTreeView.HideSelection = false;
            this.PackageTreeView.ImageIndex = 0;
            this.PackageTreeView.ImageList = this.PackageTreeViewNodeImageList;
            this.PackageTreeView.Location = new System.Drawing.Point(46, 20);
            this.PackageTreeView.Name = "PackageTreeView";
            this.PackageTreeView.SelectedImageIndex = 0;
            this.PackageTreeView.Size = new System.Drawing.Size(69, 66);
            this.PackageTreeView.TabIndex = 6;
            this.PackageTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.PackageTreeView_TreeNodeDoubleClick);
            this.PackageTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.PackageTreeView_TreeNodeChanged);
            this.PackageTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.PackageTreeView_BeforeCollapse);
            this.PackageTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.PackageTreeView_BeforeExpand);
            this.PackageTreeView.Enter += new System.EventHandler(this.PackageTreeView_Enter);
            // 
            // PackageSplitContainer
            // 
            this.PackageSplitContainer.Location = new System.Drawing.Point(26, 50);
            this.PackageSplitContainer.Name = "PackageSplitContainer";
            // 
            // PackageSplitContainer.Panel1
            // 
            this.PackageSplitContainer.Panel1.Controls.Add(this.panel1);
            // 
            // PackageSplitContainer.Panel2
            // 
            this.PackageSplitContainer.Panel2.Controls.Add(this.HasTablePackageTreeView);
            this.PackageSplitContainer.Size = new System.Drawing.Size(292, 198);
            this.PackageSplitContainer.SplitterDistance = 141;
            this.PackageSplitContainer.TabIndex = 8;
            // 
            // HasTablePackageTreeView
            // 
            this.HasTablePackageTreeView.ContextMenuStrip = this.PackageMenu;
            this.HasTablePackageTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.HasTablePackageTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.HasTablePackageTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.HasTablePackageTreeView.HideSelection = false;
            this.HasTablePackageTreeView.ImageIndex = 0;
            this.HasTablePackageTreeView.ImageList = this.PackageTreeViewNodeImageList;
            this.HasTablePackageTreeView.Location = new System.Drawing.Point(37, 10);
            this.HasTablePackageTreeView.Name = "HasTablePackageTreeView";
            this.HasTablePackageTreeView.SelectedImageIndex = 0;
            this.HasTablePackageTreeView.Size = new System.Drawing.Size(74, 87);
            this.HasTablePackageTreeView.TabIndex = 7;
            this.HasTablePackageTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.PackageTreeView_TreeNodeDoubleClick);
            this.HasTablePackageTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.PackageForHasTableTreeView_TreeNodeChanged);
            this.HasTablePackageTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.HasTablePackageTreeView_BeforeCollapse);
            this.HasTablePackageTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.HasTablePackageTreeView_BeforeExpand);
            // 
            // PackageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 315);
            this.Controls.Add(this.PackageSplitContainer);
            this.Controls.Add(this.TopPanel);
            this.Name = "PackageForm";
            this.Text = "InfoPackageForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PackageForm_FormClosing);
            this.Shown += new System.EventHandler(this.PackageForm_Shown);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.PackageTool.ResumeLayout(false);
            this.PackageTool.PerformLayout();
            this.PackageMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.PackageSplitContainer.Panel1.ResumeLayout(false);
            this.PackageSplitContainer.Panel2.ResumeLayout(false);
            this.PackageSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// ComVisible lets script in the hosting page call CopyPackages on this object.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class SelectPackagePageWebBrowserScriptExecuter : SyroRex.Utils.WebBrowserScriptExecuter
        {
            /// <summary>
            /// Receives each package the page sends through CopyPackages.
            /// </summary>
            private Action<BatchAddTablePackageCommand.PackageModel> _getPackageAction;

            /// <summary>
            /// The constructor is internal, so only code in this assembly can create the object.
            /// </summary>
            internal SelectPackagePageWebBrowserScriptExecuter(Form form, Action<BatchAddTablePackageCommand.PackageModel> getPackageAction)
                : base(form)
            {
                _getPackageAction = getPackageAction;
            }

            /// <summary>
            /// Page script calls this with JSON text for one package, which is passed to the
            /// callback given at construction.
            /// </summary>
            public void CopyPackages(string data)
            {
                // The JSON is parsed before the callback runs, so the callback receives a typed
                // model.
                var package = ServerJsDataUtils.DeserializeObject<BatchAddTablePackageCommand.PackageModel>(data);
                _getPackageAction.Invoke(package);
            }
        }
    }
}
