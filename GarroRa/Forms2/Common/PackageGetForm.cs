/*
 * Lets the user pick packages from a tree and copies the picked ones, with all their ancestors,
 * either into a new package set (project source) or through one batch command (official source).
 * Both public constructors flatten their input into `_packages`, a flat list of `PackageModel`
 * linked by `ParentId`. When the form is shown, `LoadTree` rebuilds the hierarchy into the tree
 * view. Check changes cascade to descendants and keep `_checkIds` in step with the label count. On
 * submit, the checked models and their ancestors are collected. The nested `CopyPackages` then
 * recreates them level by level, or `GetBatchCreatePackageModel` nests them into one command,
 * inside a `LoadingTaskForm` task.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    public partial class PackageGetForm : Form
    {
        /// <summary>
        /// Distinct ids of the checked packages; its count drives the "selected" label. Membership
        /// is tested before each add or remove, so a package is never counted twice.
        /// </summary>
        private List<long> _checkIds = new List<long>();
        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        /// <summary>
        /// Flat list of every source package. Parent and child links exist only through `ParentId`,
        /// and the entry with a null `ParentId` is treated as the root.
        /// </summary>
        private List<PackageModel> _packages;
        /// <summary>
        /// Non-null only when built from a project. `SubmitButton_Click` uses this to choose
        /// between copying into a new set and the batch import.
        /// </summary>
        private ProjectModel _project;
        /// <summary>
        /// Image key given to every tree node, whatever its position in the hierarchy.
        /// </summary>
        private const string FolderImageKey = "Folder";
        /// <summary>
        /// Optional callbacks invoked after packages, or self template nodes, have been created, so
        /// callers can refresh. Both are null-checked before use.
        /// </summary>
        private XAction _packageChangeCallAction;
        private XAction _selfMbNodeChangeCallAction;

        /// <summary>
        /// Shared setup for both public constructors: stores the dependencies, builds the designer
        /// controls, then docks the tree over the whole panel.
        /// </summary>
        private PackageGetForm(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, XAction packageChangeCallAction, XAction selfMbNodeChangeCallAction)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _packageChangeCallAction = packageChangeCallAction;
            _selfMbNodeChangeCallAction = selfMbNodeChangeCallAction;

            InitializeComponent();
            // Overrides the fixed location and size set in the designer, so the tree fills
            // `panel2`.
            PackageTreeView.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 从官方导入
        /// </summary>
        public PackageGetForm(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, List<OfficialTbPackageNodeModel> officialPackages, XAction packageChangeCallAction, XAction selfMbNodeChangeCallAction)
            : this(commandSender, eventPublisher, logFactory, packageChangeCallAction, selfMbNodeChangeCallAction)
        {
            // Official packages take their own `Id` as `TbTablePackageId`, and every item is
            // marked `OfficialMb = true`. Null `Items` stay null.
            _packages = officialPackages.Mapping(m =>
            {
                PackageModel package = new PackageModel
                {
                    Id = m.Id,
                    Descript = m.Descript,
                    Name = m.Name,
                    ParentId = m.ParentId,
                    SortNo = m.SortNo,
                    TbTablePackageId = m.Id,
                    Items = m.Items?.Mapping(m2 => new ItemModel
                    {
                        OfficialMb = true,
                        MbNodeId = m2.NodeId,
                        MbFolderName = m2.MbFolderName
                    })
                };
                return package;
            });
        }

        /// <summary>
        /// 从项目导入
        /// </summary>
        public PackageGetForm(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, List<TablePackageModel> packages, TablePackageSetModel set, ProjectModel project, XAction packageChangeCallAction, XAction selfMbNodeChangeCallAction)
            : this(commandSender, eventPublisher, logFactory, packageChangeCallAction, selfMbNodeChangeCallAction)
        {
            _project = project;
            // Project packages keep their stored `TbTablePackageId` and each item's `OfficialMb`
            // flag. Non-official items are later remapped into the current project by
            // `CopyPackages`.
            _packages = packages.Mapping(m =>
            {
                PackageModel package = new PackageModel
                {
                    Id = m.Id,
                    Name = m.Name,
                    Descript = m.Descript,
                    ParentId = m.ParentId,
                    SortNo = m.SortNo,
                    TbTablePackageId = m.TbTablePackageId,
                    Items = m.Items?.Mapping(m2 => new ItemModel
                    {
                        OfficialMb = m2.OfficialMb,
                        MbNodeId = m2.MbNodeId,
                        MbFolderName = m2.MbFolderName
                    })
                };
                return package;
            });
        }

        #region 树形绑定

        /// <summary>
        /// Common shape for both sources. Each instance is stored in a tree node's `Tag`, and
        /// selection code matches instances by reference.
        /// </summary>
        private class PackageModel
        {
            public long Id { get; set; }

            public long? ParentId { get; set; }

            public string Name { get; set; }

            public long? TbTablePackageId { get; set; }

            public string Descript { get; set; }

            public int SortNo { get; set; }

            public List<ItemModel> Items { get; set; }
        }

        /// <summary>
        /// One template reference of a package. `MbNodeId` points at an official node or a self
        /// node, depending on `OfficialMb`.
        /// </summary>
        private class ItemModel
        {
            public bool OfficialMb { get; set; }

            public long MbNodeId { get; set; }

            public string MbFolderName { get; set; }
        }

        /// <summary>
        /// Node `Name` is the package id as text. `Tag` holds the model, which the check and submit
        /// handlers cast back.
        /// </summary>
        private TreeNode MappingPackageTreeNode(PackageModel package)
        {
            TreeNode node = new TreeNode();
            node.Text = package.Name;
            node.Name = package.Id.ToString();
            node.Tag = package;
            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;
            return node;
        }

        /// <summary>
        /// Depth-first build: finds the children of the package tagged on `toNode`, ordered by
        /// `SortNo` and then `Id`, attaches each one, then descends into it. Each level rescans the
        /// whole list.
        /// </summary>
        private void RecursionBindChildPackageTreeNode(List<PackageModel> packages, TreeNode toNode, int level)
        {
            PackageModel package = toNode.Tag as PackageModel;
            long parentId = package.Id;
            var childPackages = packages
                .XFindAll(m =>
                {
                    return m.ParentId == parentId;
                })
                .OrderBy(m => m.SortNo, true,
                    m => m.Id, true);
            foreach (var childPackage in childPackages)
            {
                // Node creation and attachment are marshalled through `Invoke`, so the tree is
                // changed on the UI thread.
                var childNode = this.Invoke(() =>
                {
                    var node = MappingPackageTreeNode(childPackage);
                    return node.AddTo(toNode);
                });

                // Only the root (level 0) is expanded, and only once, after its first child is
                // attached.
                if (level == 0 && !toNode.IsExpanded)
                {
                    toNode.Expand();
                }

                RecursionBindChildPackageTreeNode(packages, childNode, level + 1);
            }
        }

        /// <summary>
        /// Takes the first package with no parent as the root. Binds it and everything under it,
        /// then expands the single child when the root has exactly one, so a lone top folder opens
        /// by itself.
        /// </summary>
        private void LoadTree()
        {
            PackageModel rootPackage = _packages
                .XFindAll(m =>
                {
                    return m.ParentId == null;
                })
                .FirstOrDefault();
            // Appends the project name to the root text, e.g. "Root" with project "P1" becomes
            // "Root(P1)". This changes the shared model, so `CreateSet` later names the new set
            // with the suffixed text.
            if (_project != null)
            {
                rootPackage.Name = rootPackage.Name + "(" + _project.Name + ")";
            }
            TreeNode rootNode = MappingPackageTreeNode(rootPackage).AddTo(PackageTreeView);
            RecursionBindChildPackageTreeNode(_packages, rootNode, 0);

            // Runs after the full recursion, so the count reflects every direct child of the root.
            if (rootNode.Nodes.Count == 1)
            {
                rootNode.Nodes[0].Expand();
            }
        }

        #endregion

        #region 获取选择数量

        /// <summary>
        /// Pre-order walk that returns the models of checked nodes. A checked child under an
        /// unchecked parent is still returned, which is why submit adds ancestors afterwards.
        /// </summary>
        private List<PackageModel> RecursionGetSelectedPackages(TreeNode node)
        {
            List<PackageModel> returnPackages = new List<PackageModel>();
            if (node.Checked)
            {
                PackageModel model = node.Tag as PackageModel;
                returnPackages.Add(model);
            }

            foreach (var n in node.Nodes)
            {
                TreeNode item = n as TreeNode;
                List<PackageModel> itemPackages = RecursionGetSelectedPackages(item);
                if (itemPackages?.Count > 0)
                {
                    returnPackages.AddRange(itemPackages);
                }
            }

            return returnPackages;
        }

        #endregion

        #region 提交时拆分父节点

        /// <summary>
        /// 获取所有父节点，递归向上查找
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private List<PackageModel> GetParents(PackageModel package)
        {
            // Returns ancestors ordered root first. For A -> B -> C, GetParents(C) recurses to
            // GetParents(B) = [A], then appends B, giving [A, B]. The root returns an empty list.
            List<PackageModel> returnList = new List<PackageModel>();
            if (package.ParentId != null)
            {
                var p = _packages.XFind(m => m.Id == package.ParentId.Value);
                var parents = GetParents(p);

                returnList.AddRange(parents);

                returnList.Add(p);
            }
            return returnList;
        }

        #endregion

        #region 复制工序

        /// <summary>
        /// Copies a selected subtree into a new package set. `CreateSet` must run first: it maps
        /// the old root id to the new set, and each later level looks up its parent's new id
        /// through that map.
        /// </summary>
        private class CopyPackages
        {
            private ICommandSender _commandSender;
            private ILog _log;
            private List<PackageModel> _source;
            private TablePackageSetModel _set;
            private long? _sourceProjectId;
            /// <summary>
            /// Old-to-new id maps. The package map lets children find their new parent. The self
            /// node map makes each source self node copied at most once per run.
            /// </summary>
            private Dictionary<long, long> _oldToNewPackageIds = new Dictionary<long, long>();
            private Dictionary<long, long> _oldToNewSelfMbNodeIds = new Dictionary<long, long>();
            /// <summary>
            /// Packages created so far, the root/set included. Shown against `_source.Count` as
            /// progress.
            /// </summary>
            private int _createdCount;
            private XAction _packageChangeCallAction;
            private XAction _selfMbNodeChangeCallAction;

            public CopyPackages(ICommandSender commandSender, ILogFactory logFactory, List<PackageModel> source, long? sourceProjectId, XAction packageChangeCallAction, XAction selfMbNodeChangeCallAction)
            {
                _commandSender = commandSender;
                _source = source;
                _sourceProjectId = sourceProjectId;
                _packageChangeCallAction = packageChangeCallAction;
                _selfMbNodeChangeCallAction = selfMbNodeChangeCallAction;
                _log = logFactory.Create<CopyPackages>();
            }

            /// <summary>
            /// 创建工序包集
            /// </summary>
            public void CreateSet()
            {
                // Makes `CreateSet` idempotent, so a retry after a successful creation does not
                // make a second set.
                if (_set != null) { return; }

                PackageModel package = _source.XFind(m => m.ParentId == null);
                var sets = _commandSender.SendAndGetResult(new GetOrLoadSetsCommand(), m => m.ReturnList);
                // Places the new set after existing ones. With set SortNos 2 and 5 it gets 6, and
                // with a null set list it gets 1.
                int maxSortNo = (sets?.XMax(m => m.SortNo) ?? 0);
                _set = _commandSender.SendAndGetResult(new GarroRa.Commands2.TablePackageDatas.CreateSetCommand()
                {
                    Name = package.Name,
                    SortNo = maxSortNo + 1
                }, m => m.ReturnSet);

                long newPacakgeId = _set.Id;
                // The set's id stands in for the root package, so top-level children are created
                // with the set as their `ToPackageId`.
                _oldToNewPackageIds.Add(package.Id, newPacakgeId);

                _createdCount++;

                _packageChangeCallAction?.Invoke();
            }

            private long GetNewPacakgeId(long oldPackageId)
            {
                return _oldToNewPackageIds[oldPackageId];
            }

            /// <summary>
            /// Copies a self template node from the source project into the current one and returns
            /// its new id. Returns null (the caller drops the item) when there is no source
            /// project, the node is missing, or it has no cell file.
            /// </summary>
            private long? GetOrCreateNewSelfMbNodeId(long oldSelfMbNodeId)
            {
                if (_sourceProjectId == null) { return null; }
                if (_oldToNewSelfMbNodeIds.ContainsKey(oldSelfMbNodeId))
                {
                    return _oldToNewSelfMbNodeIds[oldSelfMbNodeId];
                }

                var sourceNode = _commandSender.SendAndGetResult(new GetOtherProjectSelfMbNodeCommand()
                {
                    ProjectId = _sourceProjectId.Value,
                    NodeId = oldSelfMbNodeId
                }, m => m.ReturnNode);
                if (sourceNode == null || sourceNode.CellFileId == null)
                {
                    return null;
                }

                var sourceFileInfo = _commandSender.SendAndGetResult(new GetOtherProjectFileInfoCommand()
                {
                    ProjectId = _sourceProjectId.Value,
                    FileId = sourceNode.CellFileId.Value
                }, m => m.ReturnFileInfo);

                var sourceProjectSelfMbNodes = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes);
                // The copy goes to the top level, after the top-level node with the highest
                // `SortNo`. A max of 7 gives the new node `SortNo` 8.
                int firstSortNo = sourceProjectSelfMbNodes.XFindAll(m => m.ParentNodeId == null)
                    .XMax(m => m.SortNo) + 1;

                var destProjectSelfMbNode = _commandSender.SendAndGetResult(new CreateNodeCommand()
                {
                    ParentNodeId = null,
                    NodeType = sourceNode.NodeType,
                    SortNo = firstSortNo,
                    Title = sourceNode.Title,
                    TableName = sourceNode.TableName,
                    TableNumber = sourceNode.TableNumber,

                    CellFilePath = sourceFileInfo.Path
                }, m => m.ReturnNode);
                // Cached, so other items that reference the same source node reuse the created
                // node.
                _oldToNewSelfMbNodeIds.Add(oldSelfMbNodeId, destProjectSelfMbNode.Id);

                _selfMbNodeChangeCallAction?.Invoke();

                return destProjectSelfMbNode.Id;
            }

            /// <summary>
            /// Creates all children of `oldParentPackage` in one command, records their new ids,
            /// then recurses into each child. It returns false on cancel or abort, which unwinds
            /// every level. The `while` loop only serves the Retry choice.
            /// </summary>
            private bool RecursionCreatePacakges(Action<string> progressReport, XFunc<bool> checkCancel, Form form, PackageModel oldParentPackage)
            {
                while (true)
                {
                    try
                    {
                        // Cancellation is checked once per level, before any work, so a level
                        // already sent is not interrupted.
                        if (checkCancel.Invoke()) { return false; }
                        var source = _source.XFindAll(m =>
                        {
                            return m.ParentId == oldParentPackage.Id;
                        }).OrderBy(m => m.SortNo, true, m => m.Id, true);
                        // A leaf ends recursion successfully. The `!(x > 0)` form also treats a
                        // null result as empty.
                        if (!(source?.Count > 0)) { return true; }

                        // `GetNewPacakgeId` throws if the parent was not created first. The
                        // dictionary indexer requires the key, which the parent-before-child order
                        // guarantees.
                        CreatePackagesCommand createPackagesCommand = new CreatePackagesCommand
                        {
                            ToPackageId = GetNewPacakgeId(oldParentPackage.Id),
                            SetId = _set.Id,
                            Packages = new List<CreatePackagesCommand.PackageModel>()
                        };

                        foreach (var package in source)
                        {
                            var packageModel = new CreatePackagesCommand.PackageModel
                            {
                                Name = package.Name,
                                Descript = package.Descript,
                                SortNo = package.SortNo,
                                TbTablePackageId = package.TbTablePackageId,
                            };

                            if (package.Items?.Count > 0)
                            {
                                packageModel.Items = new List<TablePackageItemModel>();
                                foreach (var item in package.Items)
                                {
                                    long itemMbNodeId = item.MbNodeId;
                                    // Official template references are kept as they are. Self
                                    // template references must be translated into a node of the
                                    // current project.
                                    if (!item.OfficialMb)
                                    {
                                        long? selfMbNodeId = GetOrCreateNewSelfMbNodeId(item.MbNodeId);
                                        if (selfMbNodeId == null)
                                        {
                                            // The item is dropped, but the package is still
                                            // created without it.
                                            continue;
                                        }
                                        itemMbNodeId = selfMbNodeId.Value;
                                    }
                                    packageModel.Items.Add(new TablePackageItemModel()
                                    {
                                        OfficialMb = item.OfficialMb,
                                        MbFolderName = item.MbFolderName,
                                        MbNodeId = itemMbNodeId
                                    });
                                }
                            }

                            createPackagesCommand.Packages.Add(packageModel);
                        }

                        var newpackages = _commandSender.SendAndGetResult(createPackagesCommand, m => m.ReturnPackages);
                        // A count mismatch would break the index-based mapping below. Throwing
                        // sends it to the Abort/Retry/Ignore prompt.
                        if (newpackages.Count != source.Count)
                        {
                            throw new InvalidOperationException();
                        }

                        // Pairs new with old by position. This relies on the returned packages
                        // being in the same order as `source`, which is the order they were sent.
                        for (int ii = 0; ii < newpackages.Count; ii++)
                        {
                            var newPackage = newpackages[ii];
                            var oldPackage = source[ii];

                            _oldToNewPackageIds.Add(oldPackage.Id, newPackage.Id);
                        }

                        _createdCount += newpackages.Count;

                        // E.g. the root plus 4 selected packages gives `_source.Count` 5. After
                        // `CreateSet` this reads "1/5", and after 2 top-level children "3/5".
                        progressReport.Invoke(string.Format("{0}/{1}", _createdCount, _source.Count));

                        // Children are descended only after the whole level is created, so every
                        // child's parent id is already in the map.
                        foreach (var item in source)
                        {
                            bool flag = RecursionCreatePacakges(progressReport, checkCancel, form, item);
                            if (flag == false)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex.Message, ex);
                        DialogResult selectType = form.Invoke(() =>
                        {
                            return MessageBoxDialog.Show(form, "处理“" + oldParentPackage.Name + "” 出现异常 " + ex.Message, "提示", MessageBoxButtons.AbortRetryIgnore);
                        });
                        // Abort stops the whole copy. Retry repeats this level from the start.
                        // Ignore skips the rest of this subtree but lets sibling subtrees
                        // continue.
                        switch (selectType)
                        {
                            case DialogResult.Abort:
                                return false;
                            case DialogResult.Retry:
                                continue;
                            case DialogResult.Ignore:
                                return true;
                            default:
                                throw new ArgumentOutOfRangeException("selectType");
                        }
                    }
                }
            }

            public bool CreatePacakges(Action<string> progressReport, XFunc<bool> checkCancel, Form form)
            {
                // Enforces the call order: `CreateSet` must succeed first, or no parent id exists
                // for the top level.
                if (_set == null) { throw new InvalidOperationException("CreateSet未调用"); }
                progressReport.Invoke(string.Format("{0}/{1}", _createdCount, _source.Count));
                var package = _source.XFind(m => m.ParentId == null);
                return RecursionCreatePacakges(progressReport, checkCancel, form, package);
            }
        }

        #endregion

        /// <summary>
        /// Mirrors the node's state into `_checkIds`, pushes it down to all descendants, then
        /// refreshes the count label off the UI thread.
        /// </summary>
        private void PackageTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var node = e.Node;
            var package = (PackageModel)node.Tag;
            if (node.Checked)
            {
                if (!_checkIds.Contains(package.Id))
                {
                    _checkIds.Add(package.Id);
                }
            }
            else
            {
                if (_checkIds.Contains(package.Id))
                {
                    _checkIds.Remove(package.Id);
                }
            }
            //选中去除子节点事件绑定
            PackageTreeView.AfterCheck -= PackageTreeView_AfterCheck;
            // With the handler detached, the checks set on descendants fire no nested
            // `AfterCheck`. `RecursionCheckNode` updates `_checkIds` for them directly.
            foreach (TreeNode item in node.Nodes)
            {
                RecursionCheckNode(item, node.Checked);
            }
            // Reattached afterwards, so later user clicks are handled again.
            PackageTreeView.AfterCheck += PackageTreeView_AfterCheck;

            //更新已选择数量
            ThreadUtils.QueueUserWorkItem(state =>
            {
                // Waits half a second before reading `_checkIds`, so the label is updated after
                // the check handling and cascade have run.
                Thread.Sleep(500);
                ComputeNodeAmount();
            });
        }

        /// <summary>
        /// Sets `check` on the node and every descendant, and adds or removes each package id to
        /// match. Uncheck, for example, removes the whole subtree's ids.
        /// </summary>
        private void RecursionCheckNode(TreeNode node, bool check)
        {
            PackageModel package = (PackageModel)node.Tag;
            node.Checked = check;

            if (node.Checked)
            {
                if (!_checkIds.Contains(package.Id))
                {
                    _checkIds.Add(package.Id);
                }
            }
            else
            {
                if (_checkIds.Contains(package.Id))
                {
                    _checkIds.Remove(package.Id);
                }
            }

            foreach (TreeNode item in node.Nodes)
            {
                RecursionCheckNode(item, check);
            }
        }

        /// <summary>
        /// Called from a worker thread, so the label is updated through `Invoke`.
        /// </summary>
        private void ComputeNodeAmount()
        {
            this.Invoke(() =>
            {
                CheckAmountLabel.Text = string.Format("已选择工序数：{0}", _checkIds.Count);
            });
        }

        #region 获取新建工序model

        /// <summary>
        /// Builds one nested command model from the selected root down. `packages` must contain the
        /// root, which the submit ancestor step ensures.
        /// </summary>
        private BatchAddTablePackageCommand.PackageModel GetBatchCreatePackageModel(List<PackageModel> packages)
        {
            var package = packages.XFind(m => m.ParentId == null);
            return RecursionGetBatchCreatePackageModel(packages, package);
        }

        private BatchAddTablePackageCommand.PackageModel RecursionGetBatchCreatePackageModel(List<PackageModel> source, PackageModel inputPacakge)
        {
            var packageModel = new BatchAddTablePackageCommand.PackageModel
            {
                Name = inputPacakge.Name,
                Descript = inputPacakge.Descript,
                TBTablePackageId = inputPacakge.TbTablePackageId,
                Items = inputPacakge.Items?.Mapping(m => new BatchAddTablePackageCommand.ItemModel
                {
                    OfficialMb = m.OfficialMb,
                    MbFolderName = m.MbFolderName,
                    MbNodeId = m.MbNodeId
                })
            };

            // Children keep their order in `source` here and are not sorted by `SortNo`. Only
            // selected packages appear, since `source` holds just the selection.
            var source2 = source.XFindAll(m =>
            {
                return m.ParentId == inputPacakge.Id;
            });
            if (source2.Count > 0)
            {
                packageModel.ChildPackages = new List<BatchAddTablePackageCommand.PackageModel>();
                foreach (var package in source2)
                {
                    var model = RecursionGetBatchCreatePackageModel(source, package);
                    packageModel.ChildPackages.Add(model);
                }
            }
            return packageModel;
        }

        #endregion

        /// <summary>
        /// The tree is built once the form is visible, not in the constructor.
        /// </summary>
        private void PackageGetForm_Shown(object sender, EventArgs e)
        {
            LoadTree();
        }

        #region 提交事件

        /// <summary>
        /// Collects the checked packages, adds their ancestors, and then either copies them into a
        /// new set from another project or batch-imports them from the official list.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // `Nodes[0]` is the single root added by `LoadTree`.
            var selectdPackages = RecursionGetSelectedPackages(PackageTreeView.Nodes[0]);

            #region 类型验证

            if (selectdPackages.Count == 0)
            {
                throw new BizException("请选择节点");
            }

            #endregion

            #region 拆分父节点

            // Iterates a snapshot, because `selectdPackages` grows inside the loop.
            List<PackageModel> oldSelectdPackages = new List<PackageModel>(selectdPackages);
            foreach (var package in oldSelectdPackages)
            {
                var parents = GetParents(package);

                foreach (var parentPackage in parents)
                {
                    // `Contains` compares references. This works because selected models and
                    // ancestors come from the same `_packages` instances. It also ensures the root
                    // is present for the copy steps.
                    if (!selectdPackages.Contains(parentPackage))
                    {
                        selectdPackages.Add(parentPackage);
                    }
                }
            }

            #endregion

            #region 复制节点

            // Project source: package copying and self node remapping, with cancel support and
            // per-step retry prompts.
            if (_project != null)
            {
                CopyPackages copyService = new CopyPackages(_commandSender, _logFactory, selectdPackages, _project?.Id, _packageChangeCallAction, _selfMbNodeChangeCallAction);
                LoadingTaskForm.Start("获取工序", true, (progressReport, checkCancel, form) =>
                {
                    while (true)
                    {
                        // Checked on each pass, so a cancel between set retries stops before
                        // anything more is created.
                        if (checkCancel.Invoke()) { return; }

                        try
                        {
                            copyService.CreateSet();
                        }
                        catch (Exception ex)
                        {
                            DialogResult selectType = form.Invoke(() =>
                            {
                                return MessageBoxDialog.Show(form, "新建工序包出现异常 " + ex.Message, "提示", MessageBoxButtons.RetryCancel);
                            });
                            // Cancel ends the task without copying packages. Retry loops back to
                            // `CreateSet`.
                            switch (selectType)
                            {
                                case DialogResult.Cancel:
                                    return;
                                case DialogResult.Retry:
                                    continue;
                                default:
                                    throw new ArgumentOutOfRangeException("selectType");
                            }
                        }
                        break;
                    }

                    // A false result (abort or cancel) leaves the form open with whatever was
                    // already created.
                    bool result = copyService.CreatePacakges(progressReport, checkCancel, form);
                    if (result)
                    {
                        form.Invoke(() =>
                        {
                            MessageBoxDialog.Show(form, "获取完成", "提示", MessageBoxButtons.OK);
                        });
                        // The form is closed through its own `Invoke`, since this lambda runs in
                        // the loading task.
                        this.Invoke(() =>
                        {
                            this.Close();
                        });
                    }
                }, null, null, null, _logFactory.Create<PackageGetForm>());
            }

            #endregion

            #region 从模板导入

            else
            {
                // Official source: one nested batch command creates the whole selection at once,
                // with no cancel and no retry.
                LoadingTaskForm.Start("获取工序", false, (progressReport, checkCancel, form) =>
                {
                    // Built inside the task, from the ancestor-completed selection captured by the
                    // lambda.
                    BatchAddTablePackageCommand.PackageModel newPackage = GetBatchCreatePackageModel(selectdPackages);

                    _commandSender.Send(new BatchAddTablePackageCommand()
                    {
                        Packages = new List<BatchAddTablePackageCommand.PackageModel>() { newPackage }
                    });

                    // Runs after the command returns, so callers refresh only after the batch has
                    // been sent.
                    _packageChangeCallAction?.Invoke();

                    form.Invoke(() =>
                    {
                        MessageBoxDialog.Show(form, "获取完成", "提示", MessageBoxButtons.OK);
                    });

                    this.Invoke(() =>
                    {
                        this.Close();
                    });
                }, null, null, null, _logFactory.Create<PackageGetForm>());
            }

            #endregion
        }

        #endregion
    }
}
