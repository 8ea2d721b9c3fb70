/*
 * Shows a tree of sets and their nested packages so a planned date can be set on, or cleared from,
 * the selected package and optionally every package below it. When the form is shown, a progress
 * task loads the sets and each set's packages, builds the tree through Invoke calls and collects
 * the template node ids that package items refer to. A queued work item then fetches those
 * template nodes and hangs them under their packages. Save and clear change the models and the
 * date column in place, gather only the ids that really changed, and send them in one batch
 * command.
 */
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Models;
using GarroRa.Utils;

namespace GarroRa.Forms.Default
{
    public partial class PlannedManagerForm : Form
    {
        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        private ILog _log;

        private List<TablePackageModel> _packages;

        /// <summary>
        /// Must match a key registered in the node image list; both set nodes and package nodes use
        /// it.
        /// </summary>
        private const string FolderImageKey = "Folder2";

        /// <summary>
        /// Held in a field so the lambda can call itself through the field; it is assigned in the
        /// constructor and walks a subtree, handing each package item to a callback.
        /// </summary>
        private readonly SyroRex.Delegates.XAction<TreeListViewItemCollection, Action<TreeListViewItem>> _getSubTreeListViewItemAction = null;

        public PlannedManagerForm(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory)
        {
            this.InitializeComponent();

            this._commandSender = commandSender;
            this._eventPublisher = eventPublisher;
            this._logFactory = logFactory;
            this._log = logFactory.Create<PackageForm>();

            // The callback runs before descending, and descent stops at any item whose Tag is not
            // a package, such as template nodes. Only the passed collection and below is visited,
            // so the item that owns it is not.
            this._getSubTreeListViewItemAction = (items, subAction) =>
            {
                foreach (TreeListViewItem item in items)
                {
                    if (item.Tag != null && item.Tag is TablePackageModel)
                    {
                        subAction(item);

                        this._getSubTreeListViewItemAction(item.Items, subAction);
                    }
                }
            };
        }

        /// <summary>
        /// Set items get no date subitem; save and clear reject them by their Tag before any
        /// subitem is touched.
        /// </summary>
        private TreeListViewItem MappingTreeListViewItem(TablePackageSetModel set)
        {
            var item = new TreeListViewItem();
            item.Name = this.GetTablePackageSetTreeNodeId(set.Id);
            item.Text = set.Name;
            item.ImageKey = PlannedManagerForm.FolderImageKey;
            item.Tag = set;

            return item;
        }

        /// <summary>
        /// Exactly one subitem is always added, empty when there is no date, so SubItems[1] exists
        /// when save or clear later overwrite the date cell.
        /// </summary>
        private TreeListViewItem MappingTreeListViewItem(TablePackageModel package)
        {
            var item = new TreeListViewItem();
            item.Name = this.GetTablePackageTreeNodeId(package.Id);
            item.Text = package.Name;
            item.ImageKey = PlannedManagerForm.FolderImageKey;
            item.Tag = package;

            if (package.PlanDate.HasValue)
            {
                item.SubItems.Add(package.PlanDate.Value.ToString("yyyy年MM月dd日"));
            }
            else
            {
                item.SubItems.Add(string.Empty);
            }


            return item;
        }

        /// <summary>
        /// The image key is the node type's name, so each NodeType value needs an image of that
        /// key. The package id is part of the Name, so one template node under two packages still
        /// gets two distinct names.
        /// </summary>
        private TreeListViewItem MappingMbNodeTreeListViewItem(TablePackageModel package, UniteMbNodeModel mbNode)
        {
            var item = new TreeListViewItem();

            item.Name = this.GetMbNodeTreeNodeId(package.Id, mbNode.Id, mbNode.OfficialMb);
            item.Text = mbNode.Title;
            item.ImageKey = mbNode.NodeType.ToString();
            item.Tag = mbNode;

            return item;
        }

        private string GetTablePackageTreeNodeId(long id)
        {
            return string.Format("tb_pkg_{0}", id);
        }

        private string GetTablePackageSetTreeNodeId(long id)
        {
            return string.Format("tb_pkg_set_{0}", id);
        }

        /// <summary>
        /// For example package 7, node 12 and an official template give "mb_7_12_True", since a
        /// bool formats as True or False.
        /// </summary>
        private string GetMbNodeTreeNodeId(long packageId, long mbNodeId, bool officalMb)
        {
            return string.Format("mb_{0}_{1}_{2}", packageId, mbNodeId, officalMb);
        }

        /// <summary>
        /// Under a set node the children of the first package with no ParentId are attached, not
        /// that root package itself; if no such package exists nothing is bound. Under a package
        /// node its own children are attached. Any other Tag throws.
        /// </summary>
        private void RecursionBindChildPackageTreeNode(List<TablePackageModel> packages, TreeListViewItem toNode)
        {
            long parentId;
            if (toNode.Tag is TablePackageSetModel)
            {
                var package = packages.XFind(m => m.ParentId == null);
                if (package == null)
                    return;
                parentId = package.Id;
            }
            else if (toNode.Tag is TablePackageModel)
            {
                var package = toNode.Tag as TablePackageModel;
                parentId = package.Id;
            }
            else
                throw new InvalidOperationException();

            // Siblings are ordered by SortNo, then by Id to break ties.
            var childPackages = packages.XFindAll(m => m.ParentId == parentId)
                .OrderBy(m => m.SortNo, true, m => m.Id, true)
                .ToList();

            foreach (var childPackage in childPackages)
            {
                // The item is built and added on the UI thread, then returned so the recursion can
                // go on from the calling thread with it as the new parent.
                var childNode = this.Invoke(() =>
                      {
                          var node = MappingTreeListViewItem(childPackage);
                          toNode.Items.Add(node);

                          return node;
                      });

                this.RecursionBindChildPackageTreeNode(packages, childNode);
            }
        }

        /// <summary>
        /// Template items added here carry a UniteMbNodeModel Tag, so when the loop below reaches
        /// them the type check returns at once and only package nodes are expanded.
        /// </summary>
        private void RecursionAddTreeTableNodes(TreeListViewItem node, List<UniteMbNodeModel> allMbNodes)
        {
            if (!(node.Tag is TablePackageModel))
                return;

            var package = node.Tag as TablePackageModel;
            if (package.Items?.Count > 0)
            {
                var mbNodes = new List<UniteMbNodeModel>();

                foreach (var item in package.Items)
                {
                    // Official and self template ids are matched together with the OfficialMb
                    // flag, so an equal id in the other kind never matches; items with no loaded
                    // node are dropped.
                    var mbNode = allMbNodes.XFind(m => m.OfficialMb == item.OfficialMb && m.Id == item.MbNodeId);

                    if (mbNode != null)
                        mbNodes.Add(mbNode);
                }

                if (mbNodes.Count > 0)
                {
                    // The matched nodes are added in the reverse of the package's item order.
                    mbNodes.Reverse();

                    foreach (var mbNode in mbNodes)
                    {
                        this.Invoke(() =>
                        {
                            var mbTreeNode = MappingMbNodeTreeListViewItem(package, mbNode);

                            node.Items.Add(mbTreeNode);
                        });
                    }
                }
            }

            foreach (TreeListViewItem subNode in node.Items)
            {
                this.RecursionAddTreeTableNodes(subNode, allMbNodes);
            }
        }

        /// <summary>
        /// Official nodes are requested only when some ids were gathered, and the ids are
        /// deduplicated first. Self nodes are all requested whatever ids were passed, and both
        /// kinds are mapped to UniteMbNodeModel so one list serves the matching.
        /// </summary>
        private void LoadTreeTableNodes(List<long> officialMbNodeIds, List<long> selfMbNodeIds)
        {
            var mbNodes = new List<UniteMbNodeModel>();

            if (officialMbNodeIds?.Count > 0)
            {
                var officialMbNodes = this._commandSender.SendAndGetResult(
                    new BatchGetOrLoadOfficialMbNodesCommand
                    {
                        MbNodeIds = officialMbNodeIds.XDistinct()
                    },
                    m => m.ReturnNodes
                    );

                mbNodes.AddRange(officialMbNodes);
            }

            var selfMbNodes = this._commandSender.SendAndGetResult(
                    new GetOrLoadNodesCommand(),
                    m => m.ReturnNodes
                    );

            if (selfMbNodes?.Count > 0)
            {
                mbNodes.AddRange(
                    selfMbNodes.Mapping(m => UniteMbNodeModel.FromSelfMbNode(m))
                    );
            }

            //单元模板节点
            foreach (TreeListViewItem setNode in this.PackageListView.Items)
            {
                foreach (TreeListViewItem packageNode in setNode.Items)
                {
                    this.RecursionAddTreeTableNodes(packageNode, mbNodes);
                }
            }
        }

        /// <summary>
        /// All loading runs inside the progress task's delegate; each tree change goes through
        /// Invoke.
        /// </summary>
        private void PlannedManagerForm_Shown(object sender, EventArgs e)
        {
            DoubleProgressTaskForm.Start("正在加载...", false,
                (progressReport, checkCancel, f) =>
                {
                    progressReport(-1, -1, "");

                    //工序数据集
                    var sets = this._commandSender.SendAndGetResult(
                        new GetOrLoadSetsCommand(),
                        m => m.ReturnList
                        );

                    //添加工序数据集树节点
                    var officalMbNodeIds = new List<long>();
                    var selfMbNodeIds = new List<long>();
                    foreach (var set in sets.OrderBy(m => m.SortNo, true, m => m.Id, true))
                    {
                        var index = sets.IndexOf(set);

                        // The percentage is built from the one-based position of the set and the
                        // total set count.
                        progressReport(NumberUtils.GetPercentage(index + 1, sets.Count), -1, null);

                        //工序包列表
                        var packages = this._commandSender.SendAndGetResult(
                            new GetOrLoadSetPackagesCommand
                            {
                                SetId = set.Id
                            },
                            m => m.ReturnList
                            );

                        var setNode = this.Invoke(() =>
                            {
                                var node = MappingTreeListViewItem(set);
                                this.PackageListView.Items.Add(node);

                                return node;
                            });

                        // The set item has to be in the tree before its packages are bound beneath
                        // it.
                        this.RecursionBindChildPackageTreeNode(packages, setNode);

                        foreach (var package in packages)
                        {
                            // Packages with null or empty Items add no ids. Ids are gathered
                            // across all sets and may repeat; only the official list is
                            // deduplicated later.
                            if (!(package.Items?.Count > 0)) continue;

                            foreach (var item in package.Items)
                            {
                                if (item.OfficialMb)
                                    officalMbNodeIds.Add(item.MbNodeId);
                                else
                                    selfMbNodeIds.Add(item.MbNodeId);
                            }
                        }
                    }

                    // Template nodes load in a separate work item, so the progress task reaches
                    // 100 without waiting for them.
                    ThreadUtils.QueueUserWorkItem(
                        state =>
                        {
                            //根据工序包的模板节点ID，添加模板节点
                            this.LoadTreeTableNodes(officalMbNodeIds, selfMbNodeIds);
                        });

                    progressReport(100, 100, "");
                },
                (form) =>
                {
                },
                null,
                null,
                this._log
                );
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Both checks throw BizException with a message: one when nothing is selected, one
            // when the selection is a set or template node rather than a package.
            if (this.PackageListView.SelectedItems.Count <= 0)
            {
                throw new BizException("请选择节点");
            }

            var currentNode = this.PackageListView.SelectedItems[0];
            var package = currentNode.Tag as TablePackageModel;
            if (package == null)
            {
                throw new BizException("请选择工序节点");
            }

            var dirtyIds = new List<long>();
            var planDate = this.PlannedDateTimePicker.Value;
            // The whole DateTime value from the picker is compared; a package whose date already
            // equals it is left out of the batch.
            if (!package.PlanDate.HasValue || package.PlanDate.Value != planDate)
            {
                package.PlanDate = planDate;
                // The model and the date cell change at once, before the command runs; the cell
                // shows year, month and day only.
                currentNode.SubItems[1].Text = package.PlanDate.Value.ToString("yyyy年MM月dd日");

                if (!dirtyIds.Contains(package.Id))
                    dirtyIds.Add(package.Id);
            }

            if (this.IncludeSubCheckBox.Checked)
            {
                // With the box checked, every package below the selection that the walker reaches
                // gets the same date, and the same equality check applies to each of them.
                this._getSubTreeListViewItemAction(currentNode.Items, 
                    subItem =>
                    {
                        var pkg = subItem.Tag as TablePackageModel;
                        if (!pkg.PlanDate.HasValue || pkg.PlanDate.Value != planDate)
                        {
                            pkg.PlanDate = planDate;
                            subItem.SubItems[1].Text = pkg.PlanDate.Value.ToString("yyyy年MM月dd日");

                            if (!dirtyIds.Contains(pkg.Id))
                                dirtyIds.Add(pkg.Id);
                        }
                    });
            }

            // When nothing changed no command is sent. Otherwise one command carries all changed
            // ids and the single date.
            if (dirtyIds.Count > 0)
            {
                ProgressTaskForm.Start("保存时间", false,
                    (p, c, f) =>
                    {
                        p(-1, string.Empty);

                        this._commandSender.Send(
                            new SetBatchPlannedCompletionDateCommand
                            {
                                Ids = dirtyIds,
                                PlanDate = planDate
                            });

                        p(100, string.Empty);
                    });
            }
        }

        /// <summary>
        /// Uses the same selection rules as save, plus a confirmation; cancelling the dialog
        /// changes nothing.
        /// </summary>
        private void ClearlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.PackageListView.SelectedItems.Count <= 0)
            {
                throw new BizException("请选择节点");
            }

            var currentNode = this.PackageListView.SelectedItems[0];
            var package = currentNode.Tag as TablePackageModel;
            if (package == null)
            {
                throw new BizException("请选择工序节点");
            }

            if (MessageBoxDialog.Show("确定要清除设定的计划时间吗?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }

            var dirtyIds = new List<long>();

            // Only packages that still have a date count as changed, so clearing an already empty
            // package sends nothing.
            if (package.PlanDate != null)
            {
                package.PlanDate = null;
                currentNode.SubItems[1].Text = string.Empty;

                if (!dirtyIds.Contains(package.Id))
                    dirtyIds.Add(package.Id);
            }

            if (this.IncludeSubCheckBox.Checked)
            {
                this._getSubTreeListViewItemAction(currentNode.Items,
                    subItem =>
                    {
                        var pkg = subItem.Tag as TablePackageModel;
                        if (pkg.PlanDate != null)
                        {
                            pkg.PlanDate = null;
                            subItem.SubItems[1].Text = string.Empty;

                            if (!dirtyIds.Contains(pkg.Id))
                                dirtyIds.Add(pkg.Id);
                        }
                    });
            }

            // The batch command sets the date to null for every collected id.
            if (dirtyIds.Count > 0)
            {
                ProgressTaskForm.Start("保存更改", false,
                    (p, c, f) =>
                    {
                        p(-1, string.Empty);

                        this._commandSender.Send(
                            new SetBatchPlannedCompletionDateCommand
                            {
                                Ids = dirtyIds,
                                PlanDate = null
                            });

                        p(100, string.Empty);
                    });
            }
        }
    }
}
