/*
 * Manages sets (top-level nodes) and nested packages in PackageTreeView, next to a browsable Mb
 * tree built from the lists passed to the constructor. Selecting a package navigates the embedded
 * web view to that package's edit page and installs a script host object. Selecting an Mb node
 * loads its cell data into the read-only MbCell control. Joining an Mb node calls the page script
 * and records a matching item on the selected package. Every persistent change goes through
 * _commandSender and sets _isEdit, which the form turns into DialogResult.Yes when it closes. Copy
 * and cut share the _copyDatas snapshot, which paste replays as new packages.
 */
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.MbCells;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace GarroRa.Forms.Default
{
    public partial class PackageManageForm : Form
    {
        #region 变量定义
        /// <summary>
        /// Every server read and write in this form goes through this sender, either as Send or as
        /// SendAndGetResult with a selector for the returned value.
        /// </summary>
        private ICommandSender _commandSender = null;
        private IEventPublisher _eventPublisher = null;
        private ILogFactory _logFactory = null;

        private ILog _log = null;
        /// <summary>
        /// Given to LoadPackages from the Shown handler; the package node whose Name equals this
        /// id's string form is expanded to and made current once loading finishes.
        /// </summary>
        private long? _defaultOpenPackageId = null;
        private bool _isTemplate = false;

        /// <summary>
        /// Source for the Mb part of MbTreeView; FillMb either uses it whole or keeps only the
        /// entries whose MbId has a kept node.
        /// </summary>
        List<MbModel> _mbs = null;
        /// <summary>
        /// Full Mb node list. FillMb filters it by keyword, and GetParentNodes walks it to find
        /// ancestors.
        /// </summary>
        List<MbNodeModel> _mbNodes = null;
        /// <summary>
        /// Always bound in full under the self root node, whether FillMb runs in keyword mode or in
        /// All mode.
        /// </summary>
        List<SelfMbNodeModel> _selfNodes = null;
        /// <summary>
        /// Snapshot filled by copy or cut and replayed by paste. After a copy it is kept, so the
        /// same data can be pasted again; after a cut it is cleared once the paste has run.
        /// </summary>
        List<CopyModel> _copyDatas = null;
        /// <summary>
        /// Tree nodes captured by a cut; after the paste, their packages are deleted on the server
        /// and the nodes are removed from the tree.
        /// </summary>
        List<TreeNode> _cutTreeNodes = null;

        /// <summary>
        /// Image key in PackageImageList; set nodes and package nodes both use it.
        /// </summary>
        const string FolderImageKey = "Folder";
        /// <summary>
        /// Every province/profession grouping node gets this same Name, so a search by this name
        /// returns all of the grouping nodes, not just one.
        /// </summary>
        const string OfficialTreeNodeId = "official_root";

        /// <summary>
        /// Hosts the package edit page inside PackageEditTabPage2; it gets a new host object on
        /// each package selection.
        /// </summary>
        IWebView _webView = null;

        /// <summary>
        /// Created in the constructor rather than by the designer, and shown only when an Mb node
        /// with cell data is opened.
        /// </summary>
        private AxCELL50LibU.AxCell MbCell;
        #endregion

        #region 构造函数
        public PackageManageForm(
            ICommandSender commandSender
            , IEventPublisher eventPublisher
            , ILogFactory logFactory
            , IWebViewFactory webViewFactory
            , List<MbModel> mbs
            , List<MbNodeModel> mbNodes
            , List<SelfMbNodeModel> selfNodes
            , bool isTemplate
            , long? defaultOpenPackageId = null
            )
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _log = logFactory.Create<PackageManageForm>();
            _mbs = mbs;
            _mbNodes = mbNodes;
            _selfNodes = selfNodes;
            _defaultOpenPackageId = defaultOpenPackageId;
            _isTemplate = isTemplate;
            _webView = webViewFactory.CreateWebView();

            // Must run before the two lines below, because MbCellTabPage2 and PackageEditTabPage2
            // only exist once the designer code has created them.
            InitializeComponent();

            // The returned control is kept in MbCell; its content is replaced later by
            // OpenMbNodeContent.
            MbCell = NortaNia.CellUtils.CreateCellToControl(MbCellTabPage2, null);
            MbCell.Dock = DockStyle.Fill;
            
            PackageEditTabPage2.Controls.Add(_webView.Control);

            // Both viewers start hidden. They appear only after a package or an Mb node with
            // content is selected.
            MbCell.Visible = false;
            _webView.Control.Visible = false;
        }
        #endregion

        #region 方法
        //mapping db model to control model
        private TreeNode MappingMbNode(MbNodeModel info)
        {
            // The node Name is the bare Id and the Tag is the model itself. Handlers later switch
            // on the Tag type to tell official nodes from other kinds.
            TreeNode node = new TreeNode();
            node.Text = info.Title;
            node.Name = info.Id.ToString();
            node.Tag = info;
            
            // The enum value's name is used as the image key directly, so each MbNodeType name
            // must match a key in MBTreeViewNodeImageList.
            string imageKey = info.NodeType.ToString();
            node.ImageKey = imageKey;
            node.SelectedImageKey = imageKey;

            return node;
        }

        //mapping db model to control model
        private TreeNode MappingSelfNodeTreeNode(SelfMbNodeModel mbNode)
        {
            TreeNode node = new TreeNode();
            node.Text = mbNode.Title;
            // The "selfmbnode_" prefix keeps these names apart from official nodes, whose Name is
            // the bare Id; for example, id 12 gives "selfmbnode_12" rather than "12".
            node.Name = GetSelfMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;

            // Non-folder self nodes use the "Self"-prefixed image keys, so a type named X gets the
            // key "SelfX". Folders keep the plain "Folder" key, which is shared with official
            // nodes.
            if (mbNode.NodeType != MbNodeType.Folder)
            {
                node.ImageKey = "Self" + mbNode.NodeType.ToString();
                node.SelectedImageKey = "Self" + mbNode.NodeType.ToString();
            }
            else
            {
                node.ImageKey = mbNode.NodeType.ToString();
                node.SelectedImageKey = mbNode.NodeType.ToString();
            }

            return node;
        }

        //mapping db model to control model
        private TreeNode MappingSetTreeNode(TablePackageSetModel data)
        {
            TreeNode setNode = new TreeNode();
            setNode.Text = data.Name;
            // The "set_" prefix separates set nodes from package nodes, whose Name is the bare id.
            // For id 7 the set is "set_7" and a package is "7", so LoadPackages' search by id
            // finds packages only.
            setNode.Name = $"set_{data.Id}";
            setNode.Tag = data;

            setNode.ImageKey = FolderImageKey;
            setNode.SelectedImageKey = FolderImageKey;

            return setNode;
        }

        //mapping db model to control model
        private TreeNode MappingPackageNode(TablePackageModel info)
        {
            TreeNode node = new TreeNode();
            node.Text = info.Name;
            // LoadPackages relies on this bare-id Name when it searches for the default package to
            // open.
            node.Name = info.Id.ToString();
            node.Tag = info;

            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;

            return node;
        }

        /// <summary>
        /// 上移下移工序节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="upOrDown">true是上移,false是下移</param>
        /// <returns></returns>
        private bool MovePackagesUpOrDown(List<TreeNode> nodes, bool upOrDown)
        {
            // Moves the whole selection one place up or down among its siblings. It returns false
            // for an empty or null list, or when the block is already at the edge; otherwise it
            // swaps SortNo values on the server and in the models, then moves the nodes.
            if ((nodes?.Count ?? 0) <= 0)
            {
                return false;
            }

            var firstNode = nodes.FirstOrDefault();
            // All selected nodes must share the first node's parent; a mixed selection throws
            // BizException before anything is changed.
            var parentNode = firstNode.Parent;

            foreach (var node in nodes)
            {
                if (node.Parent != parentNode)
                {
                    throw new BizException($"移动节点须为同一级");
                }
            }

            //排序
            List<TreeNode> sortedNodes = new List<TreeNode>();
            // The selection is rebuilt in display order, so the order in which nodes were picked
            // does not matter. Selecting C and then A among A, B, C gives [A, C]. Top-level nodes
            // are read from the TreeView itself, and others from the shared parent.
            if (parentNode == null)
            {
                foreach (TreeNode node in firstNode.TreeView.Nodes)
                {
                    if (nodes.Contains(node))
                    {
                        sortedNodes.Add(node);
                    }
                }
            }
            else
            {
                foreach (TreeNode node in parentNode.Nodes)
                {
                    if (nodes.Contains(node))
                    {
                        sortedNodes.Add(node);
                    }
                }
            }

            // If the topmost selected node is already first (moving up), or the lowest is already
            // last (moving down), nothing moves. For example, moving [A, B] up among A, B, C
            // returns false.
            if (upOrDown)
            {
                if (sortedNodes.FirstOrDefault().PrevNode == null)
                {
                    return false;
                }
            }
            else
            {
                if (sortedNodes.LastOrDefault().NextNode == null)
                {
                    return false;
                }
            }

            if (upOrDown)
            {
                // Top-level nodes are sets, so their Tags are TablePackageSetModel and the swap is
                // sent with UpdateSetSortNosCommand.
                if (parentNode == null)
                {
                    // Nodes are processed top to bottom, and each one swaps with its current
                    // previous sibling. Trace A(1), B(2), C(3) with B and C moved up: B swaps with
                    // A, giving B1 A2; C now has A before it and swaps, giving C2 A3. The final
                    // order is B, C, A.
                    foreach (TreeNode node in sortedNodes)
                    {
                        TreeNode prevNode = node.PrevNode;
                        TablePackageSetModel setInfo = node.Tag as TablePackageSetModel;
                        TablePackageSetModel prevSetInfo = prevNode.Tag as TablePackageSetModel;

                        // One command carries both ids with their sort numbers exchanged. The
                        // local models are then swapped the same way, so the next swap reads
                        // current values.
                        _commandSender.Send(new UpdateSetSortNosCommand()
                        {
                            IdAndSortNos = new Dictionary<long, int>().AddItem(setInfo.Id, prevSetInfo.SortNo).AddItem(prevSetInfo.Id, setInfo.SortNo).ToDictionary()
                        });

                        int sortNo = setInfo.SortNo;
                        setInfo.SortNo = prevSetInfo.SortNo;
                        prevSetInfo.SortNo = sortNo;

                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveUp(node);
                        });
                    }
                }
                else
                {
                    // Below the top level, every node is a package, so
                    // UpdateTablePackageSortNosCommand is used with the same swap as for sets.
                    foreach (TreeNode node in sortedNodes)
                    {
                        TreeNode prevNode = node.PrevNode;
                        TablePackageModel packageInfo = node.Tag as TablePackageModel;
                        TablePackageModel prevPackageInfo = prevNode.Tag as TablePackageModel;

                        _commandSender.Send(new UpdateTablePackageSortNosCommand()
                        {
                            IdAndSortNos = new Dictionary<long, int>().AddItem(packageInfo.Id, prevPackageInfo.SortNo).AddItem(prevPackageInfo.Id, packageInfo.SortNo).ToDictionary()
                        });

                        int sortNo = packageInfo.SortNo;
                        packageInfo.SortNo = prevPackageInfo.SortNo;
                        prevPackageInfo.SortNo = sortNo;

                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveUp(node);
                        });
                    }
                }
                
                // Any completed move marks the form as edited, which makes the close result Yes.
                _isEdit = _isEdit || true;
            }
            else
            {
                // Moving down runs bottom to top, so that the lowest selected node moves first and
                // no two selected nodes swap with each other. For A, B, C with A and B selected: B
                // swaps with C, giving A, C, B; then A swaps with C, giving C, A, B.
                sortedNodes.Reverse();
                if (parentNode == null)
                {
                    foreach (TreeNode node in sortedNodes)
                    {
                        TreeNode nextNode = node.NextNode;
                        TablePackageSetModel setInfo = node.Tag as TablePackageSetModel;
                        TablePackageSetModel nextSetInfo = nextNode.Tag as TablePackageSetModel;

                        _commandSender.Send(new UpdateSetSortNosCommand()
                        {
                            IdAndSortNos = new Dictionary<long, int>().AddItem(setInfo.Id, nextSetInfo.SortNo).AddItem(nextSetInfo.Id, setInfo.SortNo).ToDictionary()
                        });

                        int sortNo = setInfo.SortNo;
                        setInfo.SortNo = nextSetInfo.SortNo;
                        nextSetInfo.SortNo = sortNo;

                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveDown(node);
                        });
                    }
                }
                else
                {
                    foreach (TreeNode node in sortedNodes)
                    {
                        TreeNode nextNode = node.NextNode;
                        TablePackageModel packageInfo = node.Tag as TablePackageModel;
                        TablePackageModel nextPackageInfo = nextNode.Tag as TablePackageModel;

                        _commandSender.Send(new UpdateTablePackageSortNosCommand()
                        {
                            IdAndSortNos = new Dictionary<long, int>().AddItem(packageInfo.Id, nextPackageInfo.SortNo).AddItem(nextPackageInfo.Id, packageInfo.SortNo).ToDictionary()
                        });

                        int sortNo = packageInfo.SortNo;
                        packageInfo.SortNo = nextPackageInfo.SortNo;
                        nextPackageInfo.SortNo = sortNo;

                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveDown(node);
                        });
                    }
                }

                _isEdit = _isEdit || true;
            }
            return true;
        }

        /// <summary>
        /// 移动节点至上级/下级
        /// </summary>
        /// <param name="upOrDown">true表示上移（升级）、false表示下移（降级）</param>
        /// <returns></returns>
        private bool MovePackagesUpGradeOrDownGrade(List<TreeNode> nodes, TreeNode toNode, bool upOrDown)
        {
            // A target that is itself being moved gives way to the nearest previous sibling that is not.
            while (toNode != null && nodes != null && nodes.Contains(toNode))
            {
                toNode = toNode.PrevNode;
            }
            // No usable target remains, either because none was given or because every previous
            // sibling is also being moved.
            if (toNode == null)
            {
                return false;
            }
            
            if ((nodes?.Count ?? 0) <= 0)
            {
                return false;
            }
            var firstNode = nodes.FirstOrDefault();
            var parentNode = firstNode.Parent;
            // Top-level nodes (sets) have no parent and cannot be re-parented by this method.
            if (parentNode == null)
            {
                return false;
            }

            if (upOrDown)
            {
                // Moving up needs a grandparent as the target. With set S > package P > package Q,
                // Q can move up under S; P cannot, because its parent S has no parent.
                if (parentNode.Parent == null)
                {
                    return false;
                }
            }

            foreach (var node in nodes)
            {
                if (node.Parent != parentNode)
                {
                    throw new BizException($"移动节点须为同一级");
                }
            }

            // The new parent id comes from the target's Tag. When the target is a set, the set's
            // own Id is sent as ToParentId.
            long parentId = 0;
            if (toNode.Tag is TablePackageModel)
            {
                parentId = (toNode.Tag as TablePackageModel).Id;
            }
            else if(toNode.Tag is TablePackageSetModel)
            {
                parentId = (toNode.Tag as TablePackageSetModel).Id;
            }
            else
            {
                throw new InvalidOperationException();
            }

            int newSortNo = 0;
            // The moved nodes continue numbering after the target's last child. If that child has
            // SortNo 4, two moved nodes get 5 and 6. A target with no children starts at 1.
            if (toNode.Nodes.Count > 0)
            {
                TablePackageModel lastNodeTag = toNode.Nodes.LastOrDefault<TreeNode>().Tag as TablePackageModel;
                newSortNo = lastNodeTag.SortNo + 1;
            }
            else
            {
                newSortNo = 1;
            }
            // Nodes are handled in the order given in nodes, not in display order. Each one is
            // re-parented on the server, its model is updated, and then it is moved under the
            // target in the tree.
            foreach (TreeNode moveNode in nodes)
            {
                TablePackageModel package = moveNode.Tag as TablePackageModel;

                _commandSender.Send(new UpdateTablePackageParentCommand()
                {
                    Id = package.Id,
                    SortNo = newSortNo,
                    ToParentId = parentId,
                });

                package.SortNo = newSortNo;
                package.ParentId = parentId;
                newSortNo += 1;
                _isEdit = _isEdit || true;

                this.Invoke(() =>
                {
                    // The node is detached from its old parent first, then attached as the last
                    // child of the target, so its tree position matches the new SortNo.
                    moveNode.Remove();
                    moveNode.AddTo(toNode);
                    if (!toNode.IsExpanded)
                    {
                        toNode.Expand();
                    }
                });
            }
            return true;
        }

        //递归绑定工序加载的子节点 parentNode 父节点
        private bool BindPackageChildTreeViewAndContinue(TreeNode parentNode, List<TablePackageModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            var nodeTag = (TablePackageModel)parentNode.Tag;
            var children = infos.FindAll(m => m.ParentId == nodeTag.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (TablePackageModel child in children)
            {
                var node = MappingPackageNode(child);

                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });

                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }

                //递归绑定
                if (!BindPackageChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        //递归绑定模板加载的子节点 mbNodes模板节点 parentNode 父节点
        private bool BindMBChildTreeViewAndContinue(TreeNode parentNode, List<MbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // Binds the children of parentNode whose ParentNodeId equals its Id, ordered by SortNo
            // and then Id, depth-first. A false from the callback stops this level and, through
            // the return values, every level above it.
            var nodeTag = (MbNodeModel)parentNode.Tag;
            var children = infos.FindAll(m => m.ParentNodeId == nodeTag.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (MbNodeModel child in children)
            {
                var node = MappingMbNode(child);
                // Added without Invoke; the only shown caller, BindMBTreeView, runs inside
                // FillMb's Invoke block.
                parentNode.Nodes.Add(node);

                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }

                //递归绑定
                if (!BindMBChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        //绑定模板树 mbRootNode 模板树根节点
        private void BindMBTreeView(TreeNode mbTreeNode, List<MbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            // Progress is reported about once per percent of the nodes. With 250 nodes,
            // percentOneAmount is 2, so every second node and the last one report. With fewer than
            // 100 nodes it is 0, so every node reports.
            int addAmount = 0;
            int total = infos.Count;
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinue = () =>
                {
                    addAmount++;
                    if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                    {
                        lastReportIndex = addAmount;
                        
                        return progressReportAndCheckContinue(total, addAmount);
                    }
                    return true;
                };

            // Only nodes with no ParentNodeId start a branch. A node whose parent is missing from
            // infos is never reached, which is why keyword filtering keeps each match's ancestors.
            var roots = infos.FindAll(m => !m.ParentNodeId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (MbNodeModel root in roots)
            {
                var node = MappingMbNode(root);
                mbTreeNode.Nodes.Add(node);

                if (!addOneReportAndCheckContinue())
                {
                    return;
                }

                //递归绑定
                if (!BindMBChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinue))
                {
                    return;
                }
            }
        }

        //递归绑定个人模板的子节点 parentNode 父节点
        private bool BindSelfMbChildTreeViewAndContinue(TreeNode parentNode, List<SelfMbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // Same depth-first binding as the official variant, but for self nodes; here each node
            // is added through Invoke.
            var nodeTag = (SelfMbNodeModel)parentNode.Tag;
            var children = infos.FindAll(m => m.ParentNodeId == nodeTag.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (SelfMbNodeModel child in children)
            {
                var node = MappingSelfNodeTreeNode(child);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });

                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }

                //递归绑定
                if (!BindSelfMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        //绑定模板树 mbRootNode 模板树根节点
        private void BindSelfMbTreeView(TreeNode selfRootTreeNode, List<SelfMbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            // Same throttled counting as BindMBTreeView. FillMb's callback for this tree also
            // updates the progress text with current/total.
            int addAmount = 0;
            int total = infos.Count;
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinue = () =>
            {
                addAmount++;
                if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                {
                    lastReportIndex = addAmount;

                    return progressReportAndCheckContinue(total, addAmount);
                }
                return true;
            };

            var roots = infos.FindAll(m => !m.ParentNodeId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (SelfMbNodeModel root in roots)
            {
                var node = MappingSelfNodeTreeNode(root);
                selfRootTreeNode.Nodes.Add(node);

                if (!addOneReportAndCheckContinue())
                {
                    return;
                }

                //递归绑定
                if (!BindSelfMbChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinue))
                {
                    return;
                }
            }
        }

        //获取父节点链 含当前节点
        private List<MbNodeModel> GetParentNodes(MbNodeModel node)
        {
            // Returns the ancestors ordered from the root down, without the node itself, or null
            // for a root node or a parent that is not in _mbNodes. For C under B under A: A yields
            // null, B yields [A], and C yields [A, B].
            if (node.ParentNodeId.HasValue)
            {
                var parent = _mbNodes.Find(m => m.Id == node.ParentNodeId);
                if (parent != null)
                {
                    var parentNodes = GetParentNodes(parent) ?? new List<MbNodeModel>();
                    parentNodes.Add(parent);

                    return parentNodes;
                }
            }
            return null;
        }

        //创建模板分类节点
        private TreeNode CreateMbTypeNode(ProvinceWithAll province, ProfessionWithAll profession)
        {
            // The text is the province display name followed by the profession display name. The
            // node has no Tag, so MbMenu_Opening cancels the menu for it and OpenMbNodeContent
            // shows the empty state.
            TreeNode mbType = new TreeNode();
            mbType.Text = $"{province.GetDisplay()}{profession.GetDisplay()}";
            mbType.Name = OfficialTreeNodeId;
            mbType.ImageKey = "Mb";
            mbType.SelectedImageKey = "Mb";

            return mbType;
        }

        //创建个人根节点
        private TreeNode CreateSelfRootNode()
        {
            // No Tag is set, so this node behaves like the grouping nodes in the menu and in the
            // content viewer.
            TreeNode selfRootTreeNode = new TreeNode();
            selfRootTreeNode.Text = "个人表格";
            selfRootTreeNode.Name = "self_root";
            selfRootTreeNode.ImageKey = "Mb";
            selfRootTreeNode.SelectedImageKey = "Mb";

            return selfRootTreeNode;
        }

        //获取节点名称
        private string GetMbTreeNodeName(long mbId)
        {
            return $"mb_{mbId}";
        }

        //获取节点名称
        private string GetSelfMbNodeTreeNodeName(long nodeId)
        {
            return $"selfmbnode_{nodeId}";
        }

        //创建模板树根节点（绑定模板的目录）
        private TreeNode MappingMbTreeNode(MbModel mb)
        {
            // The Tag is the MbModel, which is the only Tag type for which MbMenu_Opening shows
            // RemoveMbMenuItem.
            TreeNode node = new TreeNode();
            node.Text = mb.Name;
            node.Name = GetMbTreeNodeName(mb.MbId);
            node.Tag = mb;
            node.ImageKey = "Mb";
            node.SelectedImageKey = "Mb";

            return node;
        }

        enum FillType
        {
            Keywords,
            All,
        }
        /// <summary>
        /// Keywords mode requires non-empty keywords and throws ArgumentNullException otherwise;
        /// All mode ignores the argument.
        /// </summary>
        private void FillMb(FillType fillType, string keywords = null)
        {
            if (fillType == FillType.Keywords)
            {
                if (string.IsNullOrEmpty(keywords))
                {
                    throw new ArgumentNullException(nameof(keywords));
                }
            }

            List<MbNodeModel> nodes = null;
            List<MbModel> mbs = null;
            switch (fillType)
            {
                case FillType.Keywords:
                    nodes = new List<MbNodeModel>();
                    // The match is String.IndexOf(string), a case-sensitive, culture-aware
                    // substring test. Each match is added with its full ancestor chain, and
                    // List.Contains keeps out duplicates.
                    var matchNodes = _mbNodes.FindAll(m => m.Title.IndexOf(keywords) >= 0);
                    foreach (var node in matchNodes)
                    {
                        if (!nodes.Contains(node))
                        {
                            nodes.Add(node);
                        }
                        var parentNodes = GetParentNodes(node);
                        if (parentNodes?.Count > 0)
                        {
                            foreach (var parentNode in parentNodes)
                            {
                                if (!nodes.Contains(parentNode))
                                {
                                    nodes.Add(parentNode);
                                }
                            }
                        }
                    }

                    mbs = new List<MbModel>();
                    // An Mb is kept when at least one kept node belongs to it, and the kept Mbs
                    // stay in _mbs order.
                    var matchMbIds = nodes.Mapping(m => m.MbId).XDistinct();
                    foreach (var mb in _mbs)
                    {
                        if (matchMbIds.Contains(mb.MbId))
                        {
                            mbs.Add(mb);
                        }
                    }
                    break;
                case FillType.All:
                    // All mode uses the field lists themselves, not copies.
                    nodes = _mbNodes;
                    mbs = _mbs;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(fillType));
            }

            // The tree is rebuilt from scratch: Mbs are grouped by Province, then by Profession,
            // and each pair gets one grouping node. The self root is added last.
            ProgressTaskForm.Start("加载模板", false, (progressReport, checkCancel, f) =>
            {
                progressReport(-1, "");
                
                this.Invoke(() =>
                {
                    MbTreeView.Nodes.Clear();
                });
                var areas = mbs.Grouping(m => m.Province);
                foreach (var area in areas)
                {
                    var provinceId = area.Key;
                
                    var professions = area.Value.Grouping(m => m.Profession);
                    foreach (var profession in professions)
                    {
                        var professionId = profession.Key;

                        // Within a grouping node, Mbs are ordered by descending SortNo.
                        var areaMbs = profession.Value.OrderByDesc(m => m.SortNo);
                        // This Invoke returns the created node, so the loop below can add Mb nodes
                        // under it.
                        TreeNode mbTypeTreeNode = this.Invoke(() =>
                            {
                                TreeNode newMbTypeTreeNode = this.CreateMbTypeNode(provinceId, professionId);
                                MbTreeView.Nodes.Add(newMbTypeTreeNode);
                                
                                return newMbTypeTreeNode;
                            });
                        
                        foreach (var mb in areaMbs)
                        {
                            this.Invoke(() =>
                            {
                                var mbTreeNode = this.MappingMbTreeNode(mb);
                                mbTypeTreeNode.Nodes.Add(mbTreeNode);
                
                                var mbMatchNodes = nodes.FindAll(m => m.MbId == mb.MbId);
                
                                // The whole Mb subtree is built inside one Invoke. Its callback
                                // only checks for cancellation; a cancel ends this Mb's binding,
                                // but the loop goes on to the next Mb.
                                this.BindMBTreeView(mbTreeNode, mbMatchNodes, (current, total) =>
                                {
                                    if (checkCancel())
                                    {
                                        return false;
                                    }
                                    return true;
                                });
                            });
                        }

                        this.Invoke(() =>
                        {
                            mbTypeTreeNode.Expand();
                        });
                    }
                }

                {
                    // The self root and all of _selfNodes are added after the official groups, in
                    // both fill modes.
                    TreeNode selfRootTreeNode = this.CreateSelfRootNode();
                    this.Invoke(() =>
                    {
                        MbTreeView.Nodes.Add(selfRootTreeNode);

                        this.BindSelfMbTreeView(selfRootTreeNode, _selfNodes, (current, total) =>
                        {
                            // Percentage progress is reported from the self tree only; the
                            // official part shows only the initial -1 report.
                            progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");

                            if (checkCancel())
                            {
                                return false;
                            }
                            return true;
                        });
                    });
                }

                progressReport(100, "");
            }, null, null, null, _log);
        }

        //取得模板节点的单元格数据
        private byte[] GetMbNodeCellData(long cellInfoId)
        {
            // Cell data is first requested with GetCellCommand. If that yields null, a file URL is
            // requested, the bytes are downloaded with WebClient, and they are saved back with
            // SaveCellCommand under the same CellInfoId. A failed download throws from
            // DownloadData.
            byte[] cellData = _commandSender.SendAndGetResult(new GetCellCommand()
            {
                CellInfoId = cellInfoId
            }, m => m.ReturnCellData);
            if (cellData == null)
            {
                string cellFileUrl = _commandSender.SendAndGetResult(new GetMbCellFileUrlCommand()
                {
                    CellInfoId = cellInfoId,
                }, m => m.ReturnCellFileUrl);

                using (WebClient wc = new WebClient())
                {
                    cellData = wc.DownloadData(cellFileUrl);
                }

                if (cellData == null)
                {
                    return null;
                }

                _commandSender.Send(new SaveCellCommand()
                {
                    CellInfoId = cellInfoId,
                    CellData = cellData
                });
            }
            return cellData;
        }

        //打开模板树节点表格
        private void OpenMbNodeContent(TreeNode node)
        {
            // Folder nodes, nodes without a cell id, and nodes with other or missing Tags all get
            // the same empty state: MbCell hidden and undocked, and the tab marked empty.
            if (node.Tag is MbNodeModel)
            {
                MbNodeModel mbInfo = node.Tag as MbNodeModel;
                if (mbInfo == null || mbInfo.NodeType == MbNodeType.Folder || !mbInfo.CellInfoId.HasValue)
                {
                    this.Invoke(() =>
                    {
                        MbCell.Visible = false;
                        MbCell.Dock = DockStyle.None;
                        MbCellTabPage2.Text = "模板表格(空)";
                    });
                }
                else
                {
                    // Data is fetched outside Invoke; only the display update runs inside it.
                    byte[] cellData = this.GetMbNodeCellData(mbInfo.CellInfoId.Value);

                    this.Invoke(() =>
                        {
                            NortaNia.CellUtils.SetContent(MbCell, cellData);
                            // The opened Mb content is view-only here; changes reach packages only
                            // through JoinPackage.
                            MbCell.WorkbookReadonly = true;
                            MbCell.Visible = true;
                            MbCell.Dock = DockStyle.Fill;
                            MbCellTabPage2.Text = "模板表格(" + mbInfo.Title + ")";
                        });
                }
            }
            else if (node.Tag is SelfMbNodeModel)
            {
                SelfMbNodeModel selfMbInfo = node.Tag as SelfMbNodeModel;
                if (selfMbInfo == null || selfMbInfo.NodeType == MbNodeType.Folder || !selfMbInfo.CellFileId.HasValue)
                {
                    this.Invoke(() =>
                    {
                        MbCell.Visible = false;
                        MbCell.Dock = DockStyle.None;
                        MbCellTabPage2.Text = "模板表格(空)";
                    });
                }
                else
                {
                    // The self branch checks CellFileId but requests the data by the node's own
                    // Id.
                    byte[] cellData = _commandSender.SendAndGetResult(new GetNodeCellDataCommand()
                    {
                        NodeId = selfMbInfo.Id
                    }, m => m.ReturnCellData);

                    this.Invoke(() =>
                    {
                        NortaNia.CellUtils.SetContent(MbCell, cellData);
                        MbCell.WorkbookReadonly = true;
                        MbCell.Visible = true;
                        MbCell.Dock = DockStyle.Fill;
                        MbCellTabPage2.Text = "模板表格(" + selfMbInfo.Title + ")";
                    });
                }
            }
            else
            {
                this.Invoke(() =>
                {
                    MbCell.Visible = false;
                    MbCell.Dock = DockStyle.None;
                    MbCellTabPage2.Text = "模板表格(空)";
                });
            }
        }

        //递归绑定工序包子工序节点
        private void RecursionBindChildPackageTreeNode(List<TablePackageModel> packages, TreeNode toNode)
        {
            // Under a set node, the children shown are those of the set's package with no
            // ParentId; that package itself gets no node, and the set node stands in for it. With
            // R (no parent), P1 under R and P2 under P1, the set shows P1, and P1 shows P2.
            long parentId = 0;
            if (toNode.Tag is TablePackageSetModel)
            {
                TablePackageModel rootPackage = packages.XFind(m => !m.ParentId.HasValue);
                
                parentId = rootPackage.Id;
            }
            else if(toNode.Tag is TablePackageModel)
            {
                var pkg = toNode.Tag as TablePackageModel;

                parentId = pkg.Id;
            }
            else
            {
                throw new InvalidOperationException();
            }

            // Each child is added through Invoke and then recursed into, so the tree is built
            // depth-first in SortNo-then-Id order.
            var childPackages = packages.XFindAll(m => m.ParentId == parentId).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var childPackage in childPackages)
            {
                var childNode = this.Invoke(() =>
                {
                    return MappingPackageNode(childPackage).AddTo(toNode);
                });

                RecursionBindChildPackageTreeNode(packages, childNode);
            }
        }

        //加载工序包树
        private void LoadPackages(long? defaultOpenPackageId = null)
        {
            // The tree is hidden and cleared before the task starts. The completion callback shows
            // it again after all sets are bound.
            PackageTreeView.Visible = false;

            PackageTreeView.Nodes.Clear();
            DoubleProgressTaskForm.Start("加载工序", false, (progressReport, checkCancel, form) =>
            {
                progressReport(-1, -1, null);
                List<TablePackageSetModel> all = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);
                var sets = all.OrderBy(m => m.SortNo, true, m => m.Id, true);
                foreach (var set in sets)
                {
                    int index = all.IndexOf(set);
                    // The percentage uses the set's index in the unsorted list all, so it follows
                    // server order while the nodes are added in sorted order.
                    progressReport(NumberUtils.GetPercentage(index + 1, all.Count), -1, null);
                    TreeNode setNode = this.Invoke(() =>
                    {
                        var node = MappingSetTreeNode(set);
                        node.AddTo(PackageTreeView);
                        return node;
                    });

                    // Each set's packages are fetched separately, then bound under that set's
                    // node.
                    List<TablePackageModel> packages = _commandSender.SendAndGetResult(new GetOrLoadSetPackagesCommand() { SetId = set.Id }, m => m.ReturnList);
                    RecursionBindChildPackageTreeNode(packages, setNode);
                }
                progressReport(100, 100, null);
            }, form =>
            {
                this.Invoke(() =>
                {
                    PackageTreeView.Visible = true;
                    if (defaultOpenPackageId != null)
                    {
                        // The search covers all levels. Set names carry the "set_" prefix, so only
                        // a package node can match the bare id.
                        var tns = PackageTreeView.Nodes.Find(defaultOpenPackageId.Value.ToString(), true);
                        if (tns?.Length > 0)
                        {
                            var tn = tns[0];
                            if (tn.Parent != null)
                            {
                                // All ancestors are expanded first, so the selected node is
                                // visible when it becomes current.
                                this.ExpandForNode(tn.Parent);
                            }//end if
                            PackageTreeView.SetCurrentNode(tn, false);
                        }//end if
                    }
                });
            }, null, null, _log);
        }

        /// <summary>
        /// Expands the node, then recurses upward until a node with no parent has been expanded.
        /// </summary>
        private void ExpandForNode(TreeNode node)
        {
            node.Expand();
            if (node.Parent != null)
            {
                this.ExpandForNode(node.Parent);
            }
        }

        //添加模板节点到工序节点下
        private void JoinPackage(TreeNode mbNode)
        {
            // Reads id, title and type from either kind of Mb node. Any other Tag, such as an
            // MbModel or a grouping node, keeps the Folder default and returns at the next check.
            long nodeId = 0;
            bool officialMb = false;
            string mbTile = string.Empty;
            bool selfMb = false;
            
            MbNodeType mbNodeType = MbNodeType.Folder;
            
            if (mbNode.Tag is MbNodeModel)
            {
                MbNodeModel mbInfo = (MbNodeModel)mbNode.Tag;
                nodeId = mbInfo.Id;
                mbTile = mbInfo.Title;
                mbNodeType = mbInfo.NodeType;
                officialMb = true;
            }
            else if (mbNode.Tag is SelfMbNodeModel)
            {
                SelfMbNodeModel mbInfo = (SelfMbNodeModel)mbNode.Tag;
                nodeId = mbInfo.Id;
                mbTile = mbInfo.Title;
                mbNodeType = mbInfo.NodeType;
                selfMb = true;
                officialMb = false;
            }

            if (mbNodeType == MbNodeType.Folder)
            {
                return;
            }

            // A package, not a set, must be current; otherwise a message box is shown and nothing
            // changes.
            if (PackageTreeView.Nodes.Count == 0)
            {
                MessageBoxDialog.Show("请先新建工序！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else if (PackageTreeView.CurrentNode == null)
            {
                MessageBoxDialog.Show("请先选择一个工序！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else if (!(PackageTreeView.CurrentNode.Tag is TablePackageModel))
            {
                MessageBoxDialog.Show("请先选择一个工序！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                // If the edit page has not finished loading, the join is dropped without a
                // message.
                if (!_webView.IsLoaded)
                {
                    return;
                }
                // The page function receives the id as a string, the title, and "true" or "false",
                // lowercased from bool.ToString().
                _webView.InvokeScript($"joinNode", nodeId.ToString(), mbTile, selfMb.ToString().ToLower());
                _isEdit = true;
                TablePackageModel packageInfo = PackageTreeView.CurrentNode.Tag as TablePackageModel;
                
                if (packageInfo.Items == null)
                {
                    packageInfo.Items = new List<TablePackageItemModel>();
                }

                // The local item mirrors what the page was told. The remove callback set up in
                // PackageTreeView_TreeNodeChanged later finds it by MbNodeId.
                packageInfo.Items.Add(new TablePackageItemModel()
                {
                    OfficialMb = officialMb,
                    MbNodeId = nodeId
                });
            }
        }

        //移除模板节点
        private void RemoveMb(TreeNode node)
        {
            // Only detaches the node from MbTreeView; no command is sent. The menu offers this
            // action only for nodes whose Tag is an MbModel, so the cast holds there.
            MbModel mbInfo = (MbModel)node.Tag;
            node.Remove();
        }

        /// <summary>
        /// 添加工序
        /// </summary>
        /// <param name="toNode">要作为父级的当前节点</param>
        private void ShowAddPackage(TreeNode toNode)
        {
            // Same-level add on a top-level set passes that set's null Parent, so the method
            // returns here.
            if(toNode == null)
            {
                return;
            }

            // For a set target, both the parent id and the set id are the set's Id; for a package
            // target, the set id comes from the package.
            long toId;
            long setId;
            string parentName;
            if(toNode.Tag is TablePackageSetModel)
            {
                TablePackageSetModel setInfo = toNode.Tag as TablePackageSetModel;
                toId = setInfo.Id;
                setId = setInfo.Id;
                parentName = setInfo.Name ?? "";
            }
            else
            {
                TablePackageModel packageInfo = toNode.Tag as TablePackageModel;
                toId = packageInfo.Id;
                setId = packageInfo.SetId;
                parentName = packageInfo.Name ?? "";
            }

            // Numbering continues after the last child's SortNo, or starts at 1 when there is no
            // child or the last Tag is not a package. If the last child has SortNo 3 and three
            // names are entered, they get 4, 5 and 6.
            int startSortNo = (toNode.Nodes.LastOrDefault<TreeNode>()?.Tag as TablePackageModel)?.SortNo ?? 0;
            startSortNo += 1;
            using (EditMultipleTextForm form = new EditMultipleTextForm(null, (form1, values) =>
            {
                if (!(values?.Length > 0))
                {
                    throw new BizException("请输入工序名称");
                }
            }))
            {
                form.Text = $"添加工序（添加到'{parentName}'之下）";

                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var values = form.Content;
                    // Each entered line becomes one CreatePackageCommand. Cancellation is checked
                    // once, before the first command, and each created package is added to the
                    // tree as soon as it returns.
                    ProgressTaskForm.Start("提交数据中", true, (progressReport, checkCancel, taskForm) =>
                    {
                        progressReport(-1, "");

                        int total = values.Length;
                        int current = 0;
                        if (checkCancel())
                        {
                            return;
                        }
                    
                        int sortNo = startSortNo;
                        foreach (var value in values)
                        {
                            current++;
                            TablePackageModel info = _commandSender.SendAndGetResult(new CreatePackageCommand()
                            {
                                Name = value,
                                SortNo = sortNo,
                                ToPackageId = toId,
                                SetId = setId,
                            }, m => m.ReturnPackage);
                            this.Invoke(() =>
                            {
                                var node = MappingPackageNode(info);
                                toNode.Nodes.Add(node);
                                if (!toNode.IsExpanded)
                                {
                                    toNode.Expand();
                                }
                                _isEdit = true;
                            });
                            
                            sortNo+=1;

                            progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                        }
                    }, null, null, null, _log);
                }//end if
            }//end using
        }//end func

        /// <summary>
        /// 添加工序包
        /// </summary>
        private void ShowCreateSet()
        {
            // The dialog callback trims the name, rejects it if empty or if it equals an existing
            // set name (exact == comparison), and gives the new set the highest SortNo plus 1.
            using (EditTextDialog form = new EditTextDialog((f, value) =>
            {
                value = value.Trim();
                if (string.IsNullOrEmpty(value))
                {
                    throw new BizException($"名称不能为空");
                }
                var all = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);
                if (all.XAny(m => m.Name == value))
                {
                    throw new BizException($"同名工序包'{value}'已存在");
                }
                int sortNo = all.XMax(m => m.SortNo) + 1;
                ProgressTaskForm.Start("新建工序包", false, (f2, p, c) =>
                {
                    TablePackageSetModel set = _commandSender.SendAndGetResult(new Commands2.TablePackageDatas.CreateSetCommand() { Name = value, SortNo = sortNo }, m => m.ReturnSet);
                    
                    this.Invoke(() =>
                    {
                        var node = MappingSetTreeNode(set).AddTo(PackageTreeView);
                        PackageTreeView.SetCurrentNode(node, true);
                        node.EnsureVisible();

                        // Setting DialogResult on the modal dialog closes it, but only after the
                        // set has been created and selected.
                        f.DialogResult = DialogResult.OK;
                    });
                });
            }, "新建工序包", "工序包名称"))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Recreates one copied package, with its items, under toNode, then recurses into its
        /// children. Positions are computed as in ShowAddPackage; children pasted under the new
        /// node start from SortNo 1, since that node is empty at first.
        /// </summary>
        private void PasteCopiedData(TreeNode toNode, CopyModel copyData)
        {
            long toId;
            long setId;
            if (toNode.Tag is TablePackageSetModel)
            {
                TablePackageSetModel setInfo = toNode.Tag as TablePackageSetModel;
                toId = setInfo.Id;
                setId = setInfo.Id;
            }
            else
            {
                TablePackageModel packageInfo = toNode.Tag as TablePackageModel;
                toId = packageInfo.Id;
                setId = packageInfo.SetId;
            }

            int sortNo = (toNode.Nodes.LastOrDefault<TreeNode>()?.Tag as TablePackageModel)?.SortNo ?? 0;
            sortNo += 1;
            // The items are mapped to new TablePackageItemModel objects carrying only OfficialMb,
            // MbNodeId and MbFolderName.
            TablePackageModel info = _commandSender.SendAndGetResult(new CreatePackageCommand()
            {
                TbTablePackageId = copyData.TbTablePackageId,
                SetId = setId,
                Name = copyData.Name,
                Descript = copyData.Descript,
                SortNo = sortNo,
                ToPackageId = toId,
                Items = copyData.Items.Mapping(m => new TablePackageItemModel
                {
                    OfficialMb = m.OfficialMb,
                    MbNodeId = m.MbNodeId,
                    MbFolderName = m.MbFolderName
                })
            }, m => m.ReturnPackage);
            TreeNode node = this.Invoke(() =>
            {
                var newNode = MappingPackageNode(info);
                toNode.Nodes.Add(newNode);
                if (!toNode.IsExpanded)
                {
                    toNode.Expand();
                }
                return newNode;
            });
            if(copyData.ChildNodeDatas?.Count > 0)
            {
                foreach (var childCopyModel in copyData.ChildNodeDatas)
                {
                    PasteCopiedData(node, childCopyModel);
                }
            }

            _isEdit = true;
        }

        /// <summary>
        /// ComVisible so the page script can call the public methods of this host object.
        /// NotifyPackageIsEdit always reports true, and RemoveTablePackageItem forwards the id
        /// given by the page.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class PackageEditPageWebBrowserScriptExecuter : WebBrowserScriptExecuter
        {
            Action<bool> _packageIsEdit = null;
            Action<long> _removeItemAction = null;
            public PackageEditPageWebBrowserScriptExecuter(Form form, Action<bool> packageIsEdit, Action<long> removeItemAction):base(form)
            {
                _packageIsEdit = packageIsEdit;
                _removeItemAction = removeItemAction;
            }

            public void NotifyPackageIsEdit()
            {
                _packageIsEdit(true);
            }

            public void RemoveTablePackageItem(long id)
            {
                _removeItemAction(id);
            }
        }

        /// <summary>
        /// Snapshot of a package subtree used by copy, cut and paste. Items holds the same list
        /// instance as the source model, so item changes made before a paste also appear in the
        /// pasted package.
        /// </summary>
        private class CopyModel
        {
            public long? TbTablePackageId { get; set; }
            public string Name { get; set; }
            public string Descript { get; set; }
            public List<TablePackageItemModel> Items { get; set; }
            public List<CopyModel> ChildNodeDatas { get; set; }
        }

        /// <summary>
        /// 获取复制工序节点则子节点递归生成的对象
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CopyModel GetCopyData(TreeNode node)
        {
            // The structure is taken from the tree nodes, not from the server, so only children
            // already bound under the node are copied. Every node reached must have a
            // TablePackageModel Tag.
            var nodeInfo = (TablePackageModel)node.Tag;
            CopyModel copyModel = new CopyModel
            {
                TbTablePackageId = nodeInfo.TbTablePackageId,
                Name = nodeInfo.Name,
                Descript = nodeInfo.Descript,
                Items = nodeInfo.Items,
            };
            if (node.Nodes?.Count > 0)
            {
                copyModel.ChildNodeDatas = new List<CopyModel>();
                foreach (TreeNode child in node.Nodes)
                {
                    CopyModel childModel = GetCopyData(child);
                    copyModel.ChildNodeDatas.Add(childModel);
                }
            }
            return copyModel;
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// True from a cut until the next paste, which then deletes the cut originals.
        /// </summary>
        bool _isCut = false;
        /// <summary>
        /// Set by every change made in this form and by the page's edit notice; read only when the
        /// form closes.
        /// </summary>
        bool _isEdit = false;

        private void PackageManageForm_Shown(object sender, EventArgs e)
        {
            // The trees are docked to Fill here; the designer gives them fixed sizes and
            // positions. Packages are loaded first, then the full Mb tree.
            this.WindowState = FormWindowState.Maximized;
            
            AddPackageToolButton.Enabled = false;

            PackageTreeView.Dock = DockStyle.Fill;
            MbTreeView.Dock = DockStyle.Fill;
            
            LoadPackages(_defaultOpenPackageId);
            this.FillMb(FillType.All);
            
            ShowAllButton.Visible = false;
            SearchButton.Visible = true;
        }

        private void PackageManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The caller can tell from Yes or No whether anything was changed while the form was
            // open.
            DialogResult = _isEdit ? DialogResult.Yes : DialogResult.No;
        }

        /// <summary>
        /// Makes the given node current when needed, then loads its content under a progress form
        /// and returns focus to MbTreeView.
        /// </summary>
        private void MbTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if(node == null)
            {
                return;
            }
            if (MbTreeView.CurrentNode != node)
            {
                MbTreeView.SetCurrentNode(node, false);
            }

            ProgressTaskForm.Start("打开表格", false, (p, c, f) =>
            {
                p(-1, "");
                this.OpenMbNodeContent(node);
                
                this.Invoke(() =>
                {
                    if (!MbTreeView.Focused)
                    {
                        MbTreeView.Focus();
                    }
                });
                
                p(100, "");
            }, null, null, null, _log);
        }

        private void MbMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu opens only for a single current node. Both items are hidden first, then
            // shown according to the Tag type; nodes without a Tag cancel the menu.
            var selectedNodes = MbTreeView.SelectedNodes;
            if ((selectedNodes?.Count ?? 0) > 1)
            {
                e.Cancel = true;
                return;
            }
            TreeNode node = MbTreeView.CurrentNode;
            if (node == null)
            {
                e.Cancel = true;
                return;
            }

            NodeJoinPackageMenuItem.Visible = false;
            RemoveMbMenuItem.Visible = false;

            if (node.Tag is MbModel)
            {
                RemoveMbMenuItem.Visible = true;
            }
            else if (node.Tag is MbNodeModel)
            {
                MbNodeModel mbInfo = (MbNodeModel)node.Tag;
                if (mbInfo.NodeType != MbNodeType.Folder)
                {
                    NodeJoinPackageMenuItem.Visible = true;
                }
            }
            else if (node.Tag is SelfMbNodeModel)
            {
                SelfMbNodeModel mbInfo = (SelfMbNodeModel)node.Tag;
                if (mbInfo.NodeType != MbNodeType.Folder)
                {
                    NodeJoinPackageMenuItem.Visible = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The toolbar state follows the new node. Up and down depend on its siblings; left needs a
        /// grandparent; right needs a previous sibling, which would become the new parent. Sets
        /// hide the web view and disable left and right.
        /// </summary>
        private void PackageTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
                AddPackageToolButton.Enabled = false;
                return;
            }

            UpButton.Enabled = node.PrevNode != null;
            DownButton.Enabled = node.NextNode != null;
            AddPackageToolButton.Enabled = true;
            if (node.Tag is TablePackageSetModel)
            {
                _webView.Control.Visible = false;
                LeftButton.Enabled = false;
                RightButton.Enabled = false;
            }
            else
            {
                LeftButton.Enabled = node.Parent?.Parent != null;
                RightButton.Enabled = node.Parent != null && node.PrevNode != null;
                TablePackageModel packageInfo = (TablePackageModel)node.Tag;
                // The edit page URL is fetched from the server on every selection.
                var url = _commandSender.SendAndGetResult(new GetTablePackageEditPageCommand()
                {
                    TablePackageId = packageInfo.Id,
                }, m => m.ReturnUrl);
                if (!_webView.Control.Visible)
                {
                    _webView.Control.Visible = true;
                }
                // A ticks value is appended so each navigation uses a different URL. "page?id=5"
                // becomes "page?id=5&t=…", and "page" becomes "page?t=…".
                if(url.IndexOf("?") >= 0)
                {
                    url = url + $"&t={DateTime.Now.Ticks}";
                }
                else
                {
                    url = url + $"?t={DateTime.Now.Ticks}";
                }

                // A new host object is made for each selection. Its remove callback captures this
                // packageInfo, so removals from the page change the items of the package that is
                // currently open.
                var hostObject = new PackageEditPageWebBrowserScriptExecuter(this, (packageIsEdit) => { _isEdit = packageIsEdit; }, (tablePackageItemId) =>
                  {
                      if (packageInfo.Items != null)
                      {
                          // Only the first item whose MbNodeId equals the id from the page is
                          // removed.
                          var item = packageInfo.Items.XFind(model => model.MbNodeId == tablePackageItemId);
                          if (item != null)
                          {
                              packageInfo.Items.Remove(item);
                          }
                      }
                  });
                hostObject.SetWebView(_webView);

                _webView.SetHostObject(hostObject);
                _webView.Navigate(url);
                PackageEditTabPage2.Text = "工序页(" + packageInfo.Name + ")";
            }
        }

        private void PackageMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeNode node = this.PackageTreeView.CurrentNode;
            if (node == null)
            {
                e.Cancel = true;
                return;
            }

            // Paste is enabled whenever the snapshot has entries, whether it came from a copy or a
            // cut.
            PastePackageMenuItem.Enabled = _copyDatas?.Count > 0;
            
            // Set nodes cannot be copied, cut, given same-level siblings or moved between levels.
            // A Tag that is neither a set nor a package throws.
            bool notRoot = false;
            if (node.Tag is TablePackageSetModel)
            {
                notRoot = false;
            }
            else if(node.Tag is TablePackageModel)
            {
                notRoot = true;
            }
            else
            {
                throw new InvalidOperationException();
            }
            SameLevelAddPackageMenuItem.Enabled = notRoot;

            CopyPackageMenuItem.Enabled = notRoot;
            CutPackageMenuItem.Enabled = notRoot;
            // Up and down are checked against the current node only, while the handlers act on the
            // whole selection.
            UpPackageMenuItem.Enabled = node.PrevNode != null;
            DownPackageMenuItem.Enabled = node.NextNode != null;
            LeftPackageMenuItem.Enabled = notRoot && node.Parent?.Parent != null;
            RightPackageMenuItem.Enabled = notRoot && node.Parent != null && node.PrevNode != null;
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Keywords saved before are offered in the search form; the chosen keywords are saved
            // again with AppendSearchKeywordCommand.
            var keywordList = _commandSender.SendAndGetResult(new GetSearchKeywordsCommand(), m => m.ReturnKeywordList);
            string keywords = null;
            using (SearchForm form = new SearchForm(keywordList))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if(form.ShowDialog(this) == DialogResult.OK)
                {
                    keywords = form.Keywords;
                    _commandSender.Send(new AppendSearchKeywordCommand()
                    {
                        Keywords = keywords
                    });
                    // The tree is rebuilt with only the matching nodes and their ancestors, then
                    // fully expanded. The search button is swapped for show-all.
                    this.FillMb(FillType.Keywords, keywords);
                    
                    MbTreeView.ExpandAll();
                    
                    MbTreeView.AutoScrollOffset = new System.Drawing.Point(0, 0);

                    ShowAllButton.Visible = true;
                    SearchButton.Visible = false;
                }
            }
        }

        private void ShowAllButton_Click(object sender, EventArgs e)
        {
            // Rebuilds the full tree and swaps the buttons back.
            this.FillMb(FillType.All);
            
            MbTreeView.AutoScrollOffset = new System.Drawing.Point(0, 0);

            ShowAllButton.Visible = false;
            SearchButton.Visible = true;
        }

        private void RemoveMbMenuItem_Click(object sender, EventArgs e)
        {
            RemoveMb(MbTreeView.CurrentNode);
        }

        private void ExpandMbTreeNodeButton_Click(object sender, EventArgs e)
        {
            this.MbTreeView?.CurrentNode?.ExpandAll();
        }

        private void CollapseMbTreeNodeButton_Click(object sender, EventArgs e)
        {
            this.MbTreeView?.CurrentNode?.Collapse();
        }

        private void NodeJoinPackageMenuItem_Click(object sender, EventArgs e)
        {
            JoinPackage(MbTreeView.CurrentNode);
        }

        /// <summary>
        /// 双击添加模板节点到工序节点下
        /// </summary>
        /// <param name="node"></param>
        /// <param name="args"></param>
        private void MbTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            // Uses MbTreeView.CurrentNode rather than the node argument of the event.
            JoinPackage(MbTreeView.CurrentNode);
        }

        private void AddPackageToolButton_Click(object sender, EventArgs e)
        {
            ShowAddPackage(PackageTreeView.CurrentNode);
        }

        private void CreateSetButton_Click(object sender, EventArgs e)
        {
            ShowCreateSet();
        }

        /// <summary>
        /// 同级添加工序包
        /// </summary>
        private void SameLevelAddPackageMenuItem_Click(object sender, EventArgs e)
        {
            // Adding at the same level means adding under the current node's parent.
            ShowAddPackage(PackageTreeView.CurrentNode?.Parent);
        }

        /// <summary>
        /// 下级添加工序包
        /// </summary>
        private void AddPackageMenuItem_Click(object sender, EventArgs e)
        {
            ShowAddPackage(PackageTreeView.CurrentNode);
        }

        private void PastePackageMenuItem_Click(object sender, EventArgs e)
        {
            // Throws BizException when nothing is current or the snapshot is empty.
            TreeNode node = PackageTreeView.CurrentNode;
            if (node == null)
            {
                throw new BizException("请选择工序节点");
            }
            if(!(_copyDatas?.Count > 0))
            {
                throw new BizException("请先复制工序");
            }
            ProgressTaskForm.Start("粘贴工序", true, (progressReport, checkCancel, f) =>
            {
                progressReport(-1, string.Empty);
                // Every snapshot entry is pasted under the current node, in the order the nodes
                // were copied.
                foreach (var copyData in _copyDatas)
                {
                    PasteCopiedData(node, copyData);
                }
                progressReport(100, string.Empty);
            }, null, null, null, _log);

            //剪切板
            if (_isCut)
            {
                _isCut = false;
                _copyDatas.Clear();
                ProgressTaskForm.Start("删除原工序", true, (progressReport, checkCancel, f) =>
                {
                    progressReport(-1, string.Empty);

                    foreach (var cutNode in _cutTreeNodes)
                    {
                        TablePackageModel pkg = (TablePackageModel)cutNode.Tag;
                        _commandSender.Send(new DeletePackageCommand()
                        {
                            Id = pkg.Id,
                            SetId = pkg.SetId
                        });
                        this.Invoke(() =>
                        {
                            // TreeNode.Remove detaches the node from whatever parent holds it, so
                            // nested package nodes are removed too (Mono's TreeNodeCollection.Remove
                            // looks only among the collection's own nodes).
                            cutNode.Remove();
                        });
                    }
                    _isEdit = true;

                    progressReport(100, string.Empty);
                }, null, null, null, _log);
            }
        }

        private void UpPackageMenuItem_Click(object sender, EventArgs e)
        {
            // Both up and down act on every selected node, through MovePackagesUpOrDown.
            MovePackagesUpOrDown(PackageTreeView.SelectedNodes, true);
        }

        private void DownPackageMenuItem_Click(object sender, EventArgs e)
        {
            MovePackagesUpOrDown(PackageTreeView.SelectedNodes, false);
        }

        private void LeftPackageMenuItem_Click(object sender, EventArgs e)
        {
            // The target for moving up a level is the current node's grandparent.
            MovePackagesUpGradeOrDownGrade(PackageTreeView.SelectedNodes, PackageTreeView.CurrentNode?.Parent?.Parent, true);
        }

        private void RightPackageMenuItem_Click(object sender, EventArgs e)
        {
            // The target for moving down a level is the current node's previous sibling; the moved
            // nodes become its last children.
            MovePackagesUpGradeOrDownGrade(PackageTreeView.SelectedNodes, PackageTreeView.CurrentNode?.PrevNode, false);
        }

        private void LeftButton_Click(object sender, EventArgs e)
        {
            MovePackagesUpGradeOrDownGrade(PackageTreeView.SelectedNodes, PackageTreeView.CurrentNode?.Parent?.Parent, true);
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            MovePackagesUpOrDown(PackageTreeView.SelectedNodes, true);
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            MovePackagesUpOrDown(PackageTreeView.SelectedNodes, false);
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            MovePackagesUpGradeOrDownGrade(PackageTreeView.SelectedNodes, PackageTreeView.CurrentNode?.PrevNode, false);
        }

        //修改工序名称
        private void ShowEditPackageName(TreeNode node)
        {
            // Trims and validates the new name, saves it with UpdateTablePackageNameCommand inside
            // a progress form, then updates the model and the node text and closes the dialog.
            var package = node.Tag as TablePackageModel;
            using (EditTextDialog form = new EditTextDialog((f, newName) =>
            {
                newName = newName.Trim();
                if (string.IsNullOrEmpty(newName))
                {
                    throw new BizException($"请输入名称");
                }
                ProgressTaskForm.Start("保存名称", false, (p, c, f2) =>
                {
                    _commandSender.Send(new UpdateTablePackageNameCommand()
                    {
                        Id = package.Id,
                        Name = newName
                    });

                    package.Name = newName;
                    _isEdit = true;

                    this.Invoke(() =>
                    {
                        node.Text = newName;
                        f.DialogResult = DialogResult.OK;
                    });
                });
            }, $"修改工序名称", "名称", package.Name))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        //修改工序包名称
        private void ShowEditSetName(TreeNode node)
        {
            // The same flow as the package rename, but through UpdateSetCommand on the set model.
            var set = node.Tag as TablePackageSetModel;
            using (EditTextDialog form = new EditTextDialog((f, newName) =>
            {
                newName = newName.Trim();
                if (string.IsNullOrEmpty(newName))
                {
                    throw new BizException($"请输入名称");
                }
                ProgressTaskForm.Start("保存名称", false, (p, c, f2) =>
                {
                    _commandSender.Send(new UpdateSetCommand()
                    {
                        Id = set.Id,
                        Name = newName
                    });

                    set.Name = newName;
                    _isEdit = true;

                    this.Invoke(() =>
                    {
                        node.Text = newName;
                        f.DialogResult = DialogResult.OK;
                    });
                });
            }, $"修改工序包名称", "名称", set.Name))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }

        private void EditPackageNameMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = PackageTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            // F2 and the menu item both rename the current node, using the set or package variant
            // according to its Tag.
            if(node.Tag is TablePackageSetModel)
            {
                ShowEditSetName(node);
            }
            else if(node.Tag is TablePackageModel)
            {
                ShowEditPackageName(node);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private void DeletePackageMenu_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, then deletes each selected node by kind: sets with
            // DeleteSetCommand, packages with DeletePackageCommand including their SetId. Each
            // node is removed from the tree after its command.
            List<TreeNode> nodes = PackageTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择工序节点");
            }
            if ((MessageBoxDialog.Show(this, "确定要删除选中的工序？", "提示",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.None) != DialogResult.OK))
            {
                return;
            }

            ProgressTaskForm.Start("删除工序", true, (progressReport, checkCancel, f) =>
            {
                progressReport(-1, string.Empty);

                foreach (var node in nodes)
                {
                    if (node.Tag is TablePackageSetModel)
                    {
                        TablePackageSetModel setNode = (TablePackageSetModel)node.Tag;
                        _commandSender.Send(new Commands2.TablePackageDatas.DeleteSetCommand()
                        {
                            Id = setNode.Id
                        });
                    }
                    else if (node.Tag is TablePackageModel)
                    {
                        TablePackageModel packageNode = (TablePackageModel)node.Tag;
                        _commandSender.Send(new DeletePackageCommand()
                        {
                            Id = packageNode.Id,
                            SetId = packageNode.SetId
                        });
                    }
                    else
                    {
                        throw new InvalidOperationException();
                    }

                    this.Invoke(() =>
                    {
                        node.Remove();
                    });
                }
                _isEdit = true;

                progressReport(100, string.Empty);
            }, null, null, null, _log);
        }

        private void CutPackageMenuItem_Click(object sender, EventArgs e)
        {
            // Cut rejects top-level set nodes. It snapshots the selection and keeps the nodes
            // themselves; the tree does not change until the next paste.
            List<TreeNode> nodes = PackageTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择工序节点");
            }
            foreach (var node in nodes)
            {
                if (node.Parent == null)
                {
                    throw new BizException("不允许剪切工序包节点");
                }
            }
            //手动实现
            _copyDatas = new List<CopyModel>();
            _cutTreeNodes = new List<TreeNode>();
            foreach(TreeNode node in nodes)
            {
                CopyModel copyModel = GetCopyData(node);
                _copyDatas.Add(copyModel);
                _cutTreeNodes.Add(node);
            }
            _isCut = true;
        }

        private void CopyPackageMenuItem_Click(object sender, EventArgs e)
        {
            // Copy has the same checks as cut, but it keeps no node list and leaves _isCut as it
            // is.
            List<TreeNode> nodes = PackageTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择工序节点");
            }
            foreach(var node in nodes)
            {
                if(node.Parent == null)
                {
                    throw new BizException("不允许复制工序包节点");
                }
            }
            //应用内存
            _copyDatas = new List<CopyModel>();
            foreach (TreeNode node in nodes)
            {
                CopyModel copyModel = GetCopyData(node);
                _copyDatas.Add(copyModel);
            }
        }

        private void ExpandPackageTreeNodeButton_Click(object sender, EventArgs e)
        {
            // Expands the current node and all of its descendants.
            this.PackageTreeView?.CurrentNode?.ExpandAll();
        }

        private void CollapsePackageTreeNodeButton_Click(object sender, EventArgs e)
        {
            // Acts only on the current node; nothing happens when there is none.
            this.PackageTreeView?.CurrentNode?.Collapse();
        }
        #endregion
    }
}
