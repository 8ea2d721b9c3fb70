/*
 * Menu handlers for the WBS tree form. Reordering the InfoModel siblings of the current node works
 * like this: a drag dialog yields the new id order, a background job sends the new sort numbers,
 * and the matching tree nodes are moved into their old positions on the UI thread. Other handlers
 * bind or unbind unit-project settings, load, pick and save inspection nodes, reveal nodes with
 * configured parts, run a keyword search, and import or export Excel. Slow work runs inside
 * ProgressTaskForm or LoadingTaskForm callbacks. Every tree or dialog access from those callbacks
 * goes back through Invoke.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.Commons;
using GarroRa.FormWbs1.Common;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;

#endregion

namespace GarroRa.FormWbs1
{
    public partial class WbsForm
    {
        private void InfoSortMenuItem_Click(object sender, EventArgs e)
        {
            if (!(WbsTreeView.CurrentNode?.Tag is InfoModel))
                return;

            var selectedNode = WbsTreeView.CurrentNode;
            if (selectedNode == null)
                return;

            var isInfo = selectedNode.Tag is InfoModel;
            var nodes = new List<TreeNode>();
            TreeNode parentNode = null;
            if (selectedNode.Parent != null)
            {
                if (isInfo)
                    nodes = selectedNode.Parent.Nodes.Mapping<TreeNode>(m => (TreeNode)m).FindAll(m => m.Tag is InfoModel);
                parentNode = selectedNode.Parent;
            }

            // Keys are the model ids as strings. Dictionary.Add throws if two sibling nodes carry
            // the same id.
            var nodeMap = new Dictionary<string, string>();
            foreach (TreeNode child in nodes)
            {
                var id = "";
                var title = "";

                if (isInfo)
                {
                    var model = (InfoModel)child.Tag;
                    id = model.Id.ToString();
                    title = child.Text;
                }
                if (!string.IsNullOrEmpty(id))
                    nodeMap.Add(id, title);
            }

            List<long> sortedIdList;
            using (var f = new DragNode2AdjustSortNoForm(isInfo ? DragNode2AdjustSortNoForm.NodeStyle.Table : DragNode2AdjustSortNoForm.NodeStyle.Table, nodeMap))
            {
                f.StartPosition = FormStartPosition.CenterParent;
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    sortedIdList = new List<long>();
                    // Each returned entry goes through Convert.ToInt64, so the dialog must hand
                    // back numeric strings like the id keys it was given.
                    foreach (var id in f.SortNoList)
                        sortedIdList.Add(Convert.ToInt64(id));
                }
                else
                    return;
            }

            // With zero or one id there is nothing to reorder, so no command is sent and no
            // background job starts.
            if (sortedIdList.Count <= 1)
                return;

            ProgressTaskForm.Start("提交更新", false, (progressReport, checkCancel, _) =>
            {
                // 报告-1表示界面显示无进度条
                progressReport(-1, null);

                // Sort numbers start at 1 in dialog order. For example, ids [42, 7, 15] become
                // {42:1, 7:2, 15:3}. A repeated id would make Add throw inside the job.
                var updatedItems = new Dictionary<long, int>();
                int newSortNo = 1;
                foreach (var itemId in sortedIdList)
                {
                    updatedItems.Add(itemId, newSortNo++);
                }

                if (isInfo)
                {
                    var infoPara = new UpdateInfoSortNosWbsCommand
                    {
                        InfoIdAndSortNos = updatedItems,
                        UnitProjectId = _projectId
                    };
                    // The command is sent before the tree is touched, so if Send throws, the
                    // visible order stays as it was.
                    _commandSender.Send(infoPara);
                }

                // 直接更新UI，不重建节点
                UpdateUIOrder<InfoModel>(updatedItems, parentNode);
            }, _ =>
            {

            }, log: _log, jobDelay: 500);
        }

        /// <summary>
        /// 直接在UI中更新节点顺序，不重建节点
        /// </summary>
        public void UpdateUIOrder<T>(Dictionary<long, int> updatedItems, TreeNode parentNode) where T : class
        {
            try
            {
                // Invoke runs the block on the UI thread and blocks the calling job thread until
                // it finishes. An exception inside it is caught below and only logged.
                this.Invoke(new MethodInvoker(() =>
                {
                    // Only children tagged with T are collected and reordered within the positions
                    // they occupy; children with any other tag type stay where they are.
                    var childNodes = new List<TreeNode>();
                    // Slots hold the original indexes of the T nodes in ascending order, because
                    // Nodes is walked front to back. For example, children [Folder, InfoA, Part,
                    // InfoB] give slots [1, 3].
                    var slots = new List<int>();
                    foreach (TreeNode tv in parentNode.Nodes)
                    {
                        if (tv.Tag is T)
                        {
                            childNodes.Add(tv);
                            slots.Add(tv.Index);
                        }
                    }

                    // 按新的排序重新排列节点
                    var orderedNodes = SortNodesByOrder<T>(childNodes, updatedItems);

                    // 移除并重新添加排序后的节点
                    foreach (var node in childNodes)
                    {
                        // All matching nodes are removed first, so the remaining nodes close up
                        // around the gaps. In the example this leaves [Folder, Part].
                        parentNode.Nodes.Remove(node);
                    }
                    for (int i = 0; i < orderedNodes.Count; i++)
                    {
                        // Inserting in ascending slot order rebuilds the original gaps. Putting X
                        // at 1 gives [Folder, X, Part], then Y at 3 gives [Folder, X, Part, Y].
                        parentNode.Nodes.Insert(slots[i], orderedNodes[i]);
                    }

                    _log.Info($"UI order updated successfully for {updatedItems.Count} items");
                }));
            }
            catch (Exception ex)
            {
                _log.Error("Error updating UI order: " + ex.Message,ex);

            }
        }

        /// <summary>
        /// 根据排序表重新排列节点
        /// </summary>
        private List<TreeNode> SortNodesByOrder<T>(List<TreeNode> nodes, Dictionary<long, int> orderMap) where T : class
        {
            // The sort key is the node's new sort number from orderMap. Nodes whose tag is not T,
            // or whose id is missing from the map, get int.MaxValue and end up after all mapped
            // nodes.
            return nodes.OrderBy(n => {
                var item = n.Tag as T;
                if (item != null)
                {
                    // GetItemId throws ArgumentException for any tag type other than PartModel,
                    // InfoModel or WbsNodeFolder. That exception would surface inside the Invoke
                    // block in UpdateUIOrder and be logged there.
                    var itemId = GetItemId(item);

                    return orderMap.TryGetValue(itemId, out int newOrder) ? newOrder : int.MaxValue;
                }
                return int.MaxValue;
            }, true).ToList();
        }

        /// <summary>
        /// 获取项目ID
        /// </summary>
        private long GetItemId(object item)
        {
            // Type checks run in this order and the first match supplies the id. Any other object
            // falls through to the throw.
            if (item is PartModel part) return part.Id;
            if (item is InfoModel info) return info.Id;
            if (item is WbsNodeFolder folder) return folder.Id;

            throw new ArgumentException($"Unsupported item type: {item.GetType().Name}");
        }

        /// <summary>
        /// 设置项目SortNo
        /// </summary>
        private void SetItemSortNo(object item, int SortNo, TreeNode node)
        {
            if (item is InfoModel info)
            {
                // String.Replace swaps every occurrence of "-" plus the old number. For example,
                // text "Pile-3" with old SortNo 3 and new SortNo 5 becomes "Pile-5". Non-InfoModel
                // items are left untouched.
                var newTxt = node.Text.Replace("-" + info.SortNo, "-" + SortNo);
                SafeUpdateNodeTextBatch(node, newTxt, null, SortNo);
            }
        }

        /// <summary>
        /// 工程概况/绑定节点
        /// </summary>
        private void UnitProjectInfoSetMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            if (!(node.Tag is WbsNodeModel))
            {
                return;
            }

            // The bind menu and the new-and-bind menu both open the same OpenUnitProjectSetting
            // path for the node.
            OpenUnitProjectSetting(node);
        }

        /// <summary>
        /// 配置抽查节点
        /// </summary>
        private void ConfigureInspectionNodesMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            var root = node?.Tag as WbsNodeModel;
            // Only a node whose WbsNodeModel has IsUnitProjectNode set can have inspection nodes
            // configured. A null node or another tag returns silently.
            if (root == null || !root.IsUnitProjectNode)
                return;

            var wbsCodes = new List<string>();
            // Codes from GetWbsModels(root) are collected once each, and empty codes are skipped.
            // The list later filters the server result down to this subtree.
            foreach (var wbs in GetWbsModels(root))
            {
                if (!string.IsNullOrEmpty(wbs.Code) && !wbsCodes.Contains(wbs.Code))
                    wbsCodes.Add(wbs.Code);
            }

            List<WbsInspectionNodeModel> configured = null;

            LoadingTaskForm.Start("读取抽查节点配置", false, (progressReport, checkCancel, _) =>
            {
                // A null result becomes an empty list. Then null entries and entries whose WbsCode
                // is not under this root are dropped before the selector sees them.
                configured = _commandSender.SendAndGetResult(
                    new GetWbsInspectionNodesCommand { RootCode = root.Code },
                    m => m.ReturnNodes) ?? new List<WbsInspectionNodeModel>();

                var filtered = new List<WbsInspectionNodeModel>();
                foreach (var item in configured)
                {
                    if (item != null && wbsCodes.Contains(item.WbsCode))
                        filtered.Add(item);
                }
                configured = filtered;
            }, _ =>
            {
                // The selector opens only in the load job's success callback, and on the UI
                // thread. A load failure shows an error notice instead and no dialog.
                this.Invoke(() =>
                {
                    using var f = new WbsInspectionNodeSelectorForm(node, configured,
                        _mbDataSet?.WbsProcesses?.Keys,
                        _parts, _wbsFolders,
                        _mbDataSet?.MbNodes);
                    // Cancelling, or a dialog that returns no selection, saves nothing. An empty
                    // but non-null selection is still sent.
                    if (f.ShowDialog(this) != DialogResult.OK || f.SelectedNodes == null)
                    {
                        return;
                    }

                    var selectedNodes = f.SelectedNodes;

                    LoadingTaskForm.Start("保存抽查节点配置", false, (report, cancel, form) =>
                    {
                        // Only the dialog's node list is sent. The save command carries no root
                        // code of its own.
                        _commandSender.Send(new SaveWbsInspectionNodesCommand { Nodes = selectedNodes });
                    }, form =>
                    {
                        _commandSender.Send(new ShowNotifyCommand { Content = "抽查节点配置保存成功", IconType = IconType.Success });
                    }, (ex, form) =>
                    {
                        _commandSender.Send(new ShowNotifyCommand { Content = "抽查节点配置保存失败：" + ex.Message, IconType = IconType.Error });
                    }, log: null, minTime: 300);
                });
            }, (ex, _) =>
            {
                _commandSender.Send(new ShowNotifyCommand { Content = "读取抽查节点配置失败：" + ex.Message, IconType = IconType.Error });
            }, log: null, minTime: 300);
        }

        /// <summary>
        /// 工程概况/解除绑定
        /// </summary>
        private void UnitProjectInfoRemoveMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            if (!(node.Tag is WbsNodeModel))
            {
                return;
            }

            var wbs = (WbsNodeModel)node.Tag;
            // Unbinding is offered only for WBS codes that already have an entry in
            // _wbsUnitProjectSettings.
            if (!_wbsUnitProjectSettings.ContainsKey(wbs.Code))
                return;

            LoadingTaskForm.Start("移除工程概况", false, (progressReport, checkCancel, form) =>
            {
                _commandSender.Send(new RemoveWbsLinkSettingCommand { WbsCode = wbs.Code });
                // The local entry is removed only after Send returns without throwing, so a failed
                // removal keeps the cached binding.
                _wbsUnitProjectSettings.Remove(wbs.Code);
            }, _ =>
            {
                _commandSender.Send(new ShowNotifyCommand { Content = "移除成功", IconType = IconType.Success });

                // The image key is computed after the cached setting is gone, then applied on the
                // UI thread to both the normal and selected image.
                var imageKey = GetWbsNodeImage(wbs);
                this.Invoke(() =>
                {
                    node.ImageKey = imageKey;
                    node.SelectedImageKey = imageKey;
                });
            }, (ex, _) =>
            {
                _commandSender.Send(new ShowNotifyCommand { Content = "移除失败" + ex.Message, IconType = IconType.Error });
            }, log: null, minTime: 300);
        }

        /// <summary>
        /// 工程概况/新建并绑定
        /// </summary>
        private void UnitProjectInfoAddMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            if (!(node.Tag is WbsNodeModel))
            {
                return;
            }

            OpenUnitProjectSetting(node);
        }

        /// <summary>
        /// 查找已配置节点
        /// </summary>
        private void ShowHadInfoNodeMenu_Click(object sender, EventArgs e)
        {
            // Nothing happens when no configured-part codes are loaded or no nodes are selected.
            if (_hadPartWbsCodes?.Count > 0)
            {
                if (WbsTreeView.SelectedNodes.Count == 0)
                    return;

                var mapNodes = new List<TreeNode>();
                foreach (TreeNode item in WbsTreeView.SelectedNodes)
                {
                    if (item == null || !(item.Tag is WbsNodeModel))
                        continue;

                    var wbs = (WbsNodeModel)item.Tag;
                    // Codes are walked in ascending order and matched by prefix. Selecting code
                    // "01" picks up "01", "0102" and any other code beginning with "01".
                    foreach (var item2 in _hadPartWbsCodes.OrderByAsc(m => m))
                    {
                        if (!item2.StartsWith(wbs.Code))
                            continue;

                        // The code is turned into a node key, and Find searches the whole tree by
                        // node Name, including nested levels. Codes with no node in the tree are
                        // skipped.
                        var findKey = GetWbsNodeId(item2);
                        var findNode = ListExtensions.FirstOrDefault(WbsTreeView.Nodes.Find(findKey, true));
                        if (findNode == null)
                            continue;

                        findNode.EnsureVisible();
                        findNode.Expand();
                        mapNodes.Add(findNode);
                    }
                }

                if (mapNodes.Count > 0)
                {
                    // The follow-up runs on a worker thread. It waits 500 ms, then expands each
                    // found node and its direct children, with one Invoke per node.
                    ThreadUtils.QueueUserWorkItem(() =>
                    {
                        Thread.CurrentThread.Join(500);

                        foreach (var wbsNode in mapNodes)
                        {
                            this.Invoke(() =>
                            {
                                wbsNode.Expand();
                                foreach (TreeNode node in wbsNode.Nodes)
                                {
                                    node.Expand();
                                }
                            });
                        }

                        // mapNodes is non-empty here because of the check above, so firstNode is
                        // the first match in selection-then-code order.
                        var firstNode = ListExtensions.FirstOrDefault(mapNodes);
                        this.Invoke(() =>
                        {
                            firstNode.EnsureVisible();
                            if (firstNode.Nodes.Count > 0)
                            {
                                var childNode = firstNode.Nodes[0];

                                // The current node goes to the first grandchild when the first
                                // child has children, else to the first child, else to the found
                                // node itself.
                                if (childNode.Nodes.Count > 0)
                                {
                                    //1731引用工程需要定位到第一层级
                                    var childNodeFirst = childNode.Nodes[0];
                                    //1731引用工程需要定位到第二层级
                                    WbsTreeView.SetCurrentNode(childNodeFirst);
                                }
                                else
                                    WbsTreeView.SetCurrentNode(childNode);

                            }
                            else
                                WbsTreeView.SetCurrentNode(firstNode);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// 节点树移除节点
        /// </summary>
        private void RemoveMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            // Only the tree view changes. No command is sent, so the node's data stays as it is
            // outside this view.
            WbsTreeView.Nodes.Remove(node);
        }

        /// <summary>
        /// 查找节点树所有节点
        /// </summary>
        private void SearchMenu_Click(object sender, EventArgs e)
        {
            // Passing false opens the search scoped to the current node's subtree. The form's
            // IsAllNodeSearch flag decides the scope at search time.
            ShowSearch(false);
        }


        /// <summary>
        ///     导出EXCEL2
        /// </summary>
        private void OutputExcel2MenuItem_Click(object sender, EventArgs e)
        {
            string infoName = null;
            var node = WbsTreeView.CurrentNode;
            // A default file name is built only for an InfoModel node whose parent is a PartModel.
            // In every other case DefaultName stays null.
            if (node != null && node.Tag is InfoModel info && node.Parent?.Tag is PartModel part)
            {
                var mode = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(
                    new GetMbNodeCommand { NodeId = info.MbNodeId },
                    m => m.ReturnNode);
                // The name joins the part's serial number, PilePart passed through IfEmptyBecome
                // with Pile, and the looked-up node title. For example: "第3批-K1-Title".
                infoName = $"第{part.SerialNumber}批-{part.PilePart.IfEmptyBecome(part.Pile)}-{mode.Title}";
            }
            _commandSender.Send(new ShowExportExcelCommand { DefaultName = infoName });
        }

        /// <summary>
        ///     导入EXCEL
        /// </summary>
        private void ImportExcelMenuItem_Click(object sender, EventArgs e)
        {
            var axCell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(
                new GetCurrentCellCommand(), m => m.ReturnCell);

            if (axCell == null)
                return;

            // The current cell's margins (indexes 0 to 3), alignment and orientation are read
            // before the import dialog so they can be put back on the same cell after the import.
            var targetMarginTop = axCell.PrintGetMargin(0);
            var targetMarginBottom = axCell.PrintGetMargin(1);
            var targetMarginLeft = axCell.PrintGetMargin(2);
            var targetMarginRight = axCell.PrintGetMargin(3);
            var targetVAlign = axCell.PrintGetVAlign(0);
            var targetHAlign = axCell.PrintGetHAlign(0);
            var targetOrientation = axCell.PrintGetOrient();

            _commandSender.Send(new ShowImportExcelCommand());

            // The saved values are passed back in the argument order this call uses, followed by
            // alignment and orientation, before the cell is saved.
            axCell.PrintSetMargin(targetMarginBottom, targetMarginTop, targetMarginRight, targetMarginLeft);
            axCell.PrintSetAlign(targetHAlign, targetVAlign);
            axCell.PrintSetOrient(targetOrientation);

            _commandSender.Send(new SaveCellIfOpenCommand());
        }

        private void ShowSearch(bool searhAll = true)
        {
            // Only one search form exists at a time. A disposed form is rebuilt, and a live one is
            // just brought to the front.
            if (_searchNodeForm == null || _searchNodeForm.IsDisposed)
            {
                _searchNodeForm = new SearchNodeForm((keyword, @ref) =>
                {
                    IEnumerable<TreeNode> nodeList;
                    if (@ref.IsAllNodeSearch)
                    {
                        // A whole-tree search copies every node. A scoped search copies the
                        // current node's child nodes, or an empty list when nothing is current.
                        nodeList = new List<TreeNode>(WbsTreeView.GetAllNodes());
                    }
                    else
                    {
                        var node = WbsTreeView.CurrentNode;
                        if (node != null)
                        {
                            nodeList = new List<TreeNode>(TreeNodeUtils.GetChildNodes(node));
                        }
                        else
                        {
                            nodeList = new List<TreeNode>();
                        }
                    }
                    foreach (var item in nodeList)
                    {
                        if (item.Text.Contains(keyword))
                        {
                            // Text matching is a case-sensitive Contains. Only matches tagged
                            // WbsNodeModel are reported, always with the Folder node type.
                            if (item.Tag != null && item.Tag is WbsNodeModel)
                            {
                                @ref.ReturnNodeAction(new SearchNodeForm.NodeModel
                                {
                                    NodeId = item.Name,
                                    Title = item.Text,
                                    NodeType = MbNodeType.Folder
                                });
                            }
                        }
                        // Cancellation is checked after every node, matched or not, so a long scan
                        // can stop early.
                        if (@ref.CheckCancelFunc())
                        {
                            break;
                        }
                    }
                }, node =>
                {
                    //找到位置
                    var key = node.NodeId;
                    // NodeId was filled from the node's Name, so Find with searchAllChildren true
                    // locates the same node anywhere in the tree.
                    var wbsNode = ListExtensions.FirstOrDefault(WbsTreeView.Nodes.Find(key, true));
                    if (wbsNode != null)
                    {
                        this.Invoke(() =>
                        {
                            wbsNode.EnsureVisible();//确保父级节点是展开的
                            WbsTreeView.SetCurrentNode(wbsNode);
                        });
                    }
                }, () =>
                {
                    // These two callbacks read and append the stored keyword history through the
                    // command bus.
                    return _commandSender.SendAndGetResult(new GetSearchKeywordsCommand(), m => m.ReturnKeywordList);

                }, keywords =>
                {
                    //记录搜索关键词
                    _commandSender.Send(new AppendSearchKeywordCommand
                    {
                        Keywords = keywords
                    });

                }, searhAll);
                _searchNodeForm.StartPosition = FormStartPosition.CenterScreen;
                _searchNodeForm.Show(this);
            }
            else
            {
                _searchNodeForm.Activate();
            }
        }

        void ICommandHandler<GetQrCodeContentCommand>.Handle(GetQrCodeContentCommand command)
        {
            var settings = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);

            // An explicit InfoId wins. Otherwise the current node is used only if it holds an
            // InfoModel. If neither applies, ReturnContent is not set here.
            if (command.InfoId != null)
            {
                // The content is the project id and info id joined by "|", for example "12|345".
                // It is null when AutoAddQrCodeToPrint is off.
                command.ReturnContent = settings.AutoAddQrCodeToPrint ? $"{_projectId}|{command.InfoId}" : null;
            }
            else
            {
                if (WbsTreeView.CurrentNode != null)
                {
                    if (WbsTreeView.CurrentNode.Tag is InfoModel)
                    {
                        var info = (InfoModel)WbsTreeView.CurrentNode.Tag;
                        command.ReturnContent = settings.AutoAddQrCodeToPrint ? $"{_projectId}|{info.Id}" : null;
                    }
                }
            }
        }


        void ICommandHandler<ExportSummaryCommand>.Handle(ExportSummaryCommand command)
        {
            // The dialog is modal and disposed on close. GetExportNodes is passed as a delegate,
            // so the dialog reads the export nodes when it needs them.
            using (var f = new ExportSummaryDialog(_commandSender, _eventPublisher, _logFactory, GetExportNodes, null))
            {
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ShowDialog(this);
            }
        }
    }
}
