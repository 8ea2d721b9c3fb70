/*
 * Handles the WBS tree's events: node selection, double-click, expand and collapse, copy and
 * paste, submit, and moving parts or tables up. A selection change is debounced by a 50 ms timer
 * and a small state machine (`_currentState`, `_pendingNode`). The node's table content then loads
 * on a worker thread, and only the last node picked during that load is processed next. Node text,
 * title and sort-number changes are gathered in shared dictionaries under `_updateLock` and
 * applied together on the UI thread. Expanding a WBS node lazily queues background loading of
 * parts and folders for child codes not loaded yet.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using NPOI.XWPF.UserModel;
using WelvoZo.Commands.CenterForms;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using Spring.Context.Support;
using RefreshCommand = GarroRa.Commands2.Commons.RefreshCommand;
using WbsNodeModel = GarroRa.Models.Wbs1.WbsNodeModel;
using PointF = System.Drawing.PointF;
using Point = System.Drawing.Point;

#endregion

namespace GarroRa.FormWbs1
{
	/// <summary>
	/// WBS节点的窗口类
	/// </summary>
	public partial class WbsForm : Form
		, ICommandHandler<RefreshCommand>
		, ICommandHandler<SearchCommand>
		, ICommandHandler<PrintCommand>
		, ICommandHandler<GetQrCodeContentCommand>
		, ICommandHandler<ShowWbstwoSelectorCommand>
		, ICommandHandler<ShowWbsthreeSelectorCommand>
		, ICommandHandler<ExportSummaryCommand>
		, ICommandHandler<ExportCommand>
		, ICommandHandler<OpenUnitProjectInfoCommand>
		, IEventHandler<UpdateInfoStateEvent>
	{
		/// <summary>
		/// 重命名批次名称
		/// </summary>
		private void RenameMenu_Click(object sender, EventArgs e)
		{
			// Renaming applies only to batch nodes, meaning nodes whose Tag is a PartModel; any
			// other node or no selection does nothing.
			var node = WbsTreeView.CurrentNode;
			if (node == null)
			{
				return;
			}
			if (!(node.Tag is PartModel))
			{
				return;
			}
			var part = (PartModel)node.Tag;
			// The edit form is opened through Invoke so it runs on the form's UI thread together
			// with the node it edits.
			this.Invoke(() =>
			{ this.ShowEditPartForm(part, node); });
		}

		private void WbsTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
		{
			if (node == null) return;
  
            // 强制确保所有节点都能被正确操作
			if (WbsTreeView.CurrentNode != node)
			{
				// The tree's current node is forced to match the reported node before processing,
				// so later handlers that read CurrentNode see the same node.
				WbsTreeView.SetCurrentNode(node, false);
			}
			switch (_currentState)
			{
				case NodeProcessState.Idle:
					ProcessNodeChange(node);
					break;
				// ExecuteBatchUpdate sets this state while it rewrites node text, so text edits
				// never start a content load.
				case NodeProcessState.UpdatingText:
					// 完全忽略文本更新过程中的节点变化
					return;
				case NodeProcessState.Processing:
					// While a load is running only the latest node is kept; clicking A, then B,
					// then C during A's load stores C, and B is never opened.
					_pendingNode = node;
					break;
			}
			
		}
		private void ProcessNodeChange(TreeNode node)
		{
			// Entering Processing first means further selection changes are queued in _pendingNode
			// instead of starting a second load.
			_currentState = NodeProcessState.Processing;
			_pendingNode = null;
			// 清理旧的计时器
			if (_stateTimer != null)
			{
				_stateTimer.Stop();
				_stateTimer.Dispose();
			}
			// Restarting a 50 ms timer on each call means a burst of selection changes within 50
			// ms opens only the last one.
			_stateTimer = new Timer();
			_stateTimer.Interval = 50;
			_stateTimer.Tick += (sender, e) =>
			{
				// 立即停止计时器，防止重复执行
				_stateTimer.Stop();
				_stateTimer.Dispose();
				_stateTimer = null;
                ThreadUtils.QueueUserWorkItem(() => {
                    try
                    {
                        // Content is loaded off the UI thread as a table file type; the finally
                        // block runs even if loading throws, so the state never stays stuck in
                        // Processing.
                        OpenNodeContent(node, InfoCellFileType.Table);
                    }
                    finally
                    {
                        // 在UI线程安全地重置状态
                        Invoke((MethodInvoker)(() =>
                        {
                            // State reset and the pending check run on the UI thread through
                            // Invoke, the same thread that writes _pendingNode in the change
                            // handler.
                            _currentState = NodeProcessState.Idle;
                            if (_pendingNode != null && _pendingNode != node)
                            {
                                var pending = _pendingNode;
                                // The pending node is processed only if it differs from the node
                                // just loaded, which avoids reopening the same node twice.
                                ProcessNodeChange(pending);
                            }
                            _pendingNode = null;
                        }));
                    }
                });
			};
			_stateTimer.Start();
		}


  		/// <summary>
		/// 批量安全更新节点文本（优化版本）
		/// </summary>
		private void SafeUpdateNodeTextBatch(TreeNode node, string nodeText, string newTitle = null, int SortNo = 0)
		{
			// A null node or empty text makes the whole call a no-op, so a title or sort number is
			// never queued without text.
			if (node == null || string.IsNullOrEmpty(nodeText)) return;

			lock (_updateLock)
			{
				// 收集更新请求
				_pendingNodeUpdates[node] = nodeText;
				if (!string.IsNullOrEmpty(newTitle))
				{
					_pendingTitleUpdates[node] = newTitle;
				}
				// A sort number of zero or less means "no change", which is also the parameter's
				// default.
				if (SortNo > 0)
				{
					_pendingSortNoUpdates[node] = SortNo;
				}
				
				// 重启批量更新计时器
				if (_batchUpdateTimer != null)
				{
					_batchUpdateTimer.Stop();
					_batchUpdateTimer.Dispose();
				}
				
				// Each call restarts the timer, so the batch is applied 50 ms after the last
				// request instead of once per request.
				_batchUpdateTimer = new Timer();
				_batchUpdateTimer.Interval = 50; // 50ms延迟，批量收集更新
				_batchUpdateTimer.Tick += (sender, e) =>
				{
					_batchUpdateTimer.Stop();
					_batchUpdateTimer.Dispose();
					_batchUpdateTimer = null;
					ExecuteBatchUpdate();
				};
				_batchUpdateTimer.Start();
			}
		}

		/// <summary>
		/// 执行批量更新
		/// </summary>
		private void ExecuteBatchUpdate()
		{
			Dictionary<TreeNode, string> nodesToUpdate;
			Dictionary<TreeNode, string> titlesToUpdate;
			Dictionary<TreeNode, int> sortNosToUpdate;

			lock (_updateLock)
			{
				// An empty queue returns before the state is changed, so a tick with nothing
				// queued does not touch the tree.
				if (_pendingNodeUpdates.Count == 0) return;

				// 复制待更新的数据
				nodesToUpdate = new Dictionary<TreeNode, string>(_pendingNodeUpdates);
				titlesToUpdate = new Dictionary<TreeNode, string>(_pendingTitleUpdates);
				sortNosToUpdate = new Dictionary<TreeNode, int>(_pendingSortNoUpdates);
				
				// 清空待更新队列
				_pendingNodeUpdates.Clear();
				_pendingTitleUpdates.Clear();
				_pendingSortNoUpdates.Clear();
			}

			var oldState = _currentState;
			// Setting UpdatingText makes the tree-change handler ignore any node-change events
			// raised by the text edits below; the previous state is restored in finally.
			_currentState = NodeProcessState.UpdatingText;

			Invoke((MethodInvoker)(() =>
			{
				try
				{
					// BeginUpdate and EndUpdate wrap the loop so the tree repaints once for the
					// whole batch.
					WbsTreeView.BeginUpdate();
					
					// 批量更新节点文本
					foreach (var kvp in nodesToUpdate)
					{
						if (kvp.Key != null && !string.IsNullOrEmpty(kvp.Value))
						{
							kvp.Key.Text = kvp.Value;
							
							// 批量更新Title
							if (titlesToUpdate.ContainsKey(kvp.Key))
							{
								var title = titlesToUpdate[kvp.Key];
								if (kvp.Key.Tag is InfoModel nodeInfo)
								{
									nodeInfo.Title = title;
								}
							}
							
							// 批量更新SortNo
							if (sortNosToUpdate.ContainsKey(kvp.Key))
							{
								int SortNo = sortNosToUpdate[kvp.Key];
								if (kvp.Key.Tag is InfoModel nodeInfo)
								{
									nodeInfo.SortNo = SortNo;
								}
							}
						}
					}
				}
				finally
				{
					WbsTreeView.EndUpdate();
					_currentState = oldState;
				}
			}));
		}

		private void WbsTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
		{

			// A double-click may start creating a batch or adding a file to a folder. If either
			// starts, the flag cancels the expand or collapse the same double-click would cause.
			var isCreatePart = StartCreatePart(node);
			if (isCreatePart)
			{
				_cancelExpandOrCollapse = true;
			}

			// 检查是否是自然工序的添加按钮
			var isFolderAddInfo = StartFolderAddInfo(node);
			// 检查是否是活动文件夹的添加按钮
			if (isFolderAddInfo)
			{
				_cancelExpandOrCollapse = true;
			}
		}

		/// <summary>
		/// 处理复制菜单点击事件
		/// </summary>
		private void CopyMenu_Click(object sender, EventArgs e)
		{
			// 获取所有选中的节点
			var selectedNodes = WbsTreeView.SelectedNodes;
			if (selectedNodes.Count == 0)
			{
				// An empty selection is reported to the user as a business error, not ignored.
				throw new BizException("请选择要复制的批次或表格节点");
			}

			// 按类型分离选中的节点
			var selectedParts = new List<PartModel>();
			var selectedInfos = new List<InfoModel>();
			var selectedFolders = new List<WbsNodeFolder>();
			foreach (var node in selectedNodes)
			{
				if (node.Tag is PartModel partModel)
				{
					selectedParts.Add(partModel);
				}
				else if (node.Tag is InfoModel infoModel)
				{
					selectedInfos.Add(infoModel);
				}
				else if (node.Tag is WbsNodeFolder wbsNodeFolder)
				{
					selectedFolders.Add(wbsNodeFolder);
				}
				else
				{
					// Any node that is not a batch, table or folder aborts the copy, and the
					// previous copy stays unchanged.
					throw new BizException("只支持复制批次或表格节点");
				}
			}

			// 检查是否有多种类型的节点被选中
			int typeCount = (selectedParts.Count > 0 ? 1 : 0) +
						(selectedInfos.Count > 0 ? 1 : 0) +
						(selectedFolders.Count > 0 ? 1 : 0);
			if (typeCount > 1)
			{
				throw new BizException("不允许同时复制批次和表格节点");
			}

            // 都转成列表存储
            _copyingParts = selectedParts.Count > 0 ? selectedParts : null;
			_copyingInfos = selectedInfos.Count > 0 ? selectedInfos : null;
			_copyingFolders = selectedFolders.Count > 0 ? selectedFolders : null;
		}

		/// <summary>
		/// 处理粘贴菜单点击事件
		/// </summary>
		private void PasteMenu_Click(object sender, EventArgs e)
		{

			// 获取当前节点（设计/安装）
			var currentNode = WbsTreeView.CurrentNode;

			// 如果当前节点为空，则直接返回
			if (currentNode == null)
			{
				return;
			}

			// 根据节点类型和复制的类型执行不同的粘贴操作
			if (currentNode.Tag is WbsNodeModel wbsModel)
			{
				// 如果选中的节点是WBS节点，则可以粘贴批次(Part)和文件夹(Folder)
				if (_copyingParts?.Count > 0)
				{
                    PasteParts(currentNode, _copyingParts);
				}
				else if (_copyingFolders?.Count > 0)
				{
					PasteFolders(currentNode, _copyingFolders);
				}
			}
			else if (currentNode.Tag is PartModel partModel)
			{
				// 如果选中的节点是批次(Part)节点，则可以粘贴表格(Info)
				if (_copyingInfos?.Count > 0)
				{
					PasteInfos(currentNode, _copyingInfos);
				}
			}
			else if (currentNode.Tag is WbsNodeFolder)
			{
				// 如果选中的节点是文件夹(Folder)节点，则可以粘贴表格(Info)
				if (_copyingInfos?.Count > 0)
				{
					PasteFolderInfos(currentNode, _copyingInfos);
				}
				// 如果选中的节点是文件夹(Folder)节点，则可以粘贴文件夹(Folder)
				else if (_copyingFolders?.Count > 0)
				{
					// Folders pasted onto a folder go to that folder's parent, so they become
					// siblings; a folder at the root has no parent and receives them itself.
					PasteFolders(currentNode.Parent ?? currentNode, _copyingFolders);
				}
			}
			else
			{
				// 如果选中的节点是手动添加的节点，则不支持粘贴
			}
		}
		private void WbsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// 关闭时需要释放表格编辑锁
			ReleaseCurrentEditLock();
			_commandSender.Send(new UpdateInfoVersionUserCommand());
			
			// 清理批量更新资源
			lock (_updateLock)
			{
				if (_batchUpdateTimer != null)
				{
					_batchUpdateTimer.Stop();
					_batchUpdateTimer.Dispose();
					_batchUpdateTimer = null;
				}
				_pendingNodeUpdates.Clear();
				_pendingTitleUpdates.Clear();
			}
			
			WbsTreeView.Nodes.Clear();
		}

		private void InfoSubmitFileMenuItem_Click(object sender, EventArgs e)
		{
			// Any open cell is saved first, so the submitted tables include unsaved edits.
			_commandSender.Send(new SaveCellIfOpenCommand());
			var nodes = new List<InfoModel>();
			foreach (TreeNode node in WbsTreeView.SelectedNodes)
			{
				// Each selected node and all its descendants are searched, so selecting a WBS node
				// or batch submits every table beneath it.
				FindInfoModelNodes(node, nodes);
			}
			if (nodes.Count == 0)
			{
				return;
			}
			// This handler and the sign handler differ only in the boolean passed to InfosSubmit.
			InfosSubmit(nodes, false);
		}

		private void InfoSubmitSignMenuItem_Click(object sender, EventArgs e)
		{
			_commandSender.Send(new SaveCellIfOpenCommand());
			var nodes = new List<InfoModel>();
			foreach (TreeNode node in WbsTreeView.SelectedNodes)
			{
				FindInfoModelNodes(node, nodes);
			}
			if (nodes.Count == 0)
			{
				return;
			}
			InfosSubmit(nodes, true);
		}

		/// <summary>
		/// Depth-first walk that appends every InfoModel found at the node or below it to the
		/// caller's list.
		/// </summary>
		private void FindInfoModelNodes(TreeNode node, List<InfoModel> infos)
		{
			if (node.Tag is InfoModel)
			{
				infos.Add((InfoModel)node.Tag);
			}
			foreach (TreeNode childNode in node.Nodes)
			{
				FindInfoModelNodes(childNode, infos);
			}
		}




		private void FindWbsNodes(TreeNode node, List<TreeNode> wbsNodes)
		{

			// The Contains check keeps each WBS tree node in the list only once when overlapping
			// selections are walked.
			if (node.Tag is WbsNodeModel && !wbsNodes.Contains(node))
			{
				wbsNodes.Add(node);
			}

			foreach (TreeNode childNode in node.Nodes)
			{
				FindWbsNodes(childNode, wbsNodes);
			}
		}

		/// <summary>
		/// Records each InfoModel id found at or below the node in infoIds and adds every such node
		/// to infoNodes.
		/// </summary>
		private void FindReplaceInfoNodes(TreeNode node, List<TreeNode> infoNodes, NPOI.Util.Collections.HashSet<long> infoIds)
		{
			if (node.Tag is InfoModel)
			{
				var infoModel = (InfoModel)node.Tag;
				if (!infoIds.Contains(infoModel.Id))
				{
					infoIds.Add(infoModel.Id);
				}
				if (infoIds.Contains(infoModel.Id))
				{
					infoNodes.Add(node);
				}
			}

			foreach (TreeNode childNode in node.Nodes)
			{
				FindReplaceInfoNodes(childNode, infoNodes, infoIds);
			}
		}

		private void FindInfoMbNodes(TreeNode node, List<MbNodeModel> mbNodes)
		{
			var mbNode = new List<MbNodeModel>();
			// For a WBS node, the process code is resolved through _mbDataSet.Processes to its
			// MbNodeIds, and each matching MbNodeModel is added once; the walk then continues into
			// its children.
			if (node.Tag is WbsNodeModel nodeModel)
			{
				var processCode = nodeModel.ProcessCode;
				if (!string.IsNullOrEmpty(processCode))
				{
					if (_mbDataSet.Processes.TryGetValue(processCode, out var process)
						&& process?.MbNodeIds?.Count > 0)
					{
						foreach (var mbNodeId in process.MbNodeIds)
						{
							var mbNodeInfo = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
							if (mbNodeInfo != null && !mbNodes.Contains(mbNodeInfo))
							{
								mbNodes.Add(mbNodeInfo);
							}
						}
					}
				}
				foreach (TreeNode childNode in node.Nodes)
				{
					FindInfoMbNodes(childNode, mbNodes);
				}
			}
			else
			{
				// Below a WBS node the walk stops; a non-WBS node whose text contains both 第 and 批
				// uses its parent's WBS process code instead and does not recurse.
				if (node.Text.Contains("第") && node.Text.Contains("批"))
				{
					var parNodeModel = (WbsNodeModel)node.Parent.Tag;
					var processCode = parNodeModel.ProcessCode;
					if (!string.IsNullOrEmpty(processCode))
					{
						if (_mbDataSet.Processes.TryGetValue(processCode, out var process)
							&& process?.MbNodeIds?.Count > 0)
						{
							foreach (var mbNodeId in process.MbNodeIds)
							{
								var mbNodeInfo = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
								if (mbNodeInfo != null && !mbNodes.Contains(mbNodeInfo))
								{
									mbNodes.Add(mbNodeInfo);
								}
							}
						}
					}
				}
			}
		}

		private void WbsTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// The cancel flag is one-shot: the first expand or collapse after a double-click
			// consumes it.
			if (_cancelExpandOrCollapse)
			{
				e.Cancel = true;
				_cancelExpandOrCollapse = false;
			}

			var currentNode = e.Node;

			var nodeId = currentNode.Name;
			// 记录已展开过的节点，用于是否显示展开动画图标
			if (!_openedNodeIds.Contains(nodeId))
			{
				_openedNodeIds.Add(nodeId);
			}
			if (currentNode.Nodes.Count == 0)
			{
				return;
			}

			if (!(currentNode.Tag is WbsNodeModel))
			{
				return;
			}

			// 预先获取需要加载的树节点
			var willLoadPartChildNodes = currentNode.Nodes.Mapping(m => (TreeNode)m).XFindAll(m =>
			{
				if (!(m.Tag is WbsNodeModel)) return false;
				var wbs = (WbsNodeModel)m.Tag;
				var code = wbs.Code;
				if (!_hadPartWbsCodes.Contains(code)) return false;
				if (_partLoadedWbsCodes.Contains(code)) return false;
				return true;
			});
			if (willLoadPartChildNodes?.Count > 0)
			{
				ThreadUtils.QueueUserWorkItem(() =>
				{
					LoadNodesPart(willLoadPartChildNodes);
				});
			}

			// 预先获取需要加载的树节点
			var willLoadFolderChildNodes = currentNode.Nodes.Mapping(m => (TreeNode)m).XFindAll(m =>
			{
				if (!(m.Tag is WbsNodeModel)) return false;
				var wbs = (WbsNodeModel)m.Tag;
				var code = wbs.Code;

                // Folder codes are stored with a PD prefix, so a code without PD is looked up with
                // it; for example, a code A01 is checked as PDA01 in both sets.
                if (code.Contains("PD"))
                {
                    if (!_hadFolderWbsCodes.Contains(code))
                    {
                        return false;
                    }
                }
                else
                {
                    // 文件夹在PD下一级目录中
                    if (!_hadFolderWbsCodes.Contains("PD" + code))
                    {
                        return false;
                    }
                }
                if (code.Contains("PD"))
				{
                    if (_folderLoadedWbsCodes.Contains(code))
                    {
                        return false;
                    }
				}
				else
				{
                    if (_folderLoadedWbsCodes.Contains("PD" + code))
                    {
                        return false;
                    }
                }
                return true;
			});
			if (willLoadFolderChildNodes?.Count > 0)
			{
				ThreadUtils.QueueUserWorkItem(() =>
				{
					LoadNodesFolder(willLoadFolderChildNodes);
				});
			}
		}

		private void WbsTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			if (_cancelExpandOrCollapse)
			{
				e.Cancel = true;
				_cancelExpandOrCollapse = false;
			}

			// 从已展开节点记录中删除
			var currentNode = e.Node;
			var nodeId = currentNode.Name;
			if (_openedNodeIds.Contains(nodeId))
			{
				_openedNodeIds.Remove(nodeId);
			}
		}



		private void RefreshToolButton_Click(object sender, EventArgs e)
		{
			ReloadWbs();
		}




		private void ExpandMenu_Click(object sender, EventArgs e)
		{
			var currentNode = WbsTreeView.CurrentNode;
			// The current node and its direct children are expanded, two levels in all; deeper
			// levels keep their state.
			currentNode.Expand();
			foreach (TreeNode node in currentNode.Nodes)
			{
				node.Expand();
			}
		}

		private void CollapseMenu_Click(object sender, EventArgs e)
		{
			var currentNode = WbsTreeView.CurrentNode;
			// Only the current node collapses; its children keep their own expanded state.
			currentNode.Collapse();

		}

		private void WbsForm_Load(object sender, EventArgs e)
		{
		}

		#region 工序批次右键调序


		/// <summary>
		/// 向上调整工序批次节点
		/// </summary>
		/// <param name="currentNode"></param>
		private void MoveUpPartNode(TreeNode currentNode)
		{
			PartModel prevWbsNode = currentNode.PrevNode.Tag as PartModel;
			PartModel currentWbsNode = currentNode.Tag as PartModel;
			ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
			{
				// The two batches exchange serial numbers on the server, then the same exchange is
				// applied locally before the tree node moves.
				_commandSender.Send(new UpdatePartSortNosCommand()
				{
					ProjectId = _projectId,
					PartIdAndSortNos = new Dictionary<long, int>()
						.AddItem(prevWbsNode.Id, currentWbsNode.SerialNumber)
						.AddItem(currentWbsNode.Id, prevWbsNode.SerialNumber).ToDictionary()
				});
				var tmp = currentWbsNode.SerialNumber;
				currentWbsNode.SerialNumber = prevWbsNode.SerialNumber;
				prevWbsNode.SerialNumber = tmp;
				// The tree move is marshalled through Invoke because it runs inside the progress
				// task's callback.
				this.Invoke(() =>
				{
					TreeNodeUtils.MoveUp(currentNode);
				});
			}, null, null, null, null, 500);


		}
		/// <summary>
		/// 向上调整表格节点
		/// </summary>
		/// <param name="currentNode"></param>
		private void MoveUpInfoNode(TreeNode currentNode)
		{
			InfoModel prevWbsNode = currentNode.PrevNode.Tag as InfoModel;
			InfoModel currentWbsNode = currentNode.Tag as InfoModel;
			int prevSortNo = prevWbsNode.SortNo;
			int currentSortNo = currentWbsNode.SortNo;
			if (currentNode.NextNode != null)
			{
				InfoModel nextWbsNode = currentNode.NextNode.Tag as InfoModel;

				int nextSortNo = nextWbsNode.SortNo;

				// When the previous, current and next tables all share sort number 0, all three
				// are renumbered so the current one sorts first: current 1, previous 2, next 3.
				if (prevSortNo == currentSortNo && currentSortNo == nextSortNo)
				{

					if (currentSortNo == 0)
					{
						currentSortNo = 1;
						prevSortNo = 2;
						nextSortNo = 3;

						ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
						{
							_commandSender.Send<Commands.Apis.Info.UpdateInfoSortNosWbsCommand>(new Commands.Apis.Info.UpdateInfoSortNosWbsCommand()
							{
								UnitProjectId = this._projectId,
								InfoIdAndSortNos = new Dictionary<long, int>()
							.AddItem(prevWbsNode.Id, 2)
							.AddItem(currentWbsNode.Id, currentSortNo)
							.AddItem(nextWbsNode.Id, 3)
							.ToDictionary()
							});
							prevWbsNode.SortNo = prevSortNo;
							currentWbsNode.SortNo = currentSortNo;
							nextWbsNode.SortNo = nextSortNo;
							this.Invoke(() =>
							{
								TreeNodeUtils.MoveUp(currentNode);
							});
						}, null, null, null, null, 500);
						return;
					}
				}

				// Equal sort numbers are split before the swap. For example, prev 5 and current 5
				// become prev 5 and current 6; the command then sends current 5 and prev 6, and
				// the local swap matches.
				if (prevSortNo == currentSortNo)
				{
					prevSortNo += 1;
					prevWbsNode.SortNo = currentSortNo;
					currentWbsNode.SortNo = prevSortNo;
				}

				// The server receives the exchanged sort numbers first; the local models are
				// swapped and the tree node moved only after the command is sent.
				ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
				{
					_commandSender.Send<Commands.Apis.Info.UpdateInfoSortNosWbsCommand>(new Commands.Apis.Info.UpdateInfoSortNosWbsCommand()
					{
						UnitProjectId = this._projectId,
						InfoIdAndSortNos = new Dictionary<long, int>()
						.AddItem(currentWbsNode.Id, prevWbsNode.SortNo)
						.AddItem(prevWbsNode.Id, currentWbsNode.SortNo)
						.ToDictionary()
					});
					var tmp = currentWbsNode.SortNo;
					currentWbsNode.SortNo = prevWbsNode.SortNo;
					prevWbsNode.SortNo = tmp;
					this.Invoke(() =>
					{
						TreeNodeUtils.MoveUp(currentNode);
					});
				}, null, null, null, null, 500);

				return;
			}

			// With no next sibling the same tie split and swap are done; for example, prev 3 and
			// current 4 end as current 3 and prev 4.
			if (prevSortNo == currentSortNo)
			{
				prevSortNo += 1;
				prevWbsNode.SortNo = currentSortNo;
				currentWbsNode.SortNo = prevSortNo;
			}
			ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
			{
				_commandSender.Send<Commands.Apis.Info.UpdateInfoSortNosWbsCommand>(new Commands.Apis.Info.UpdateInfoSortNosWbsCommand()
				{
					UnitProjectId = this._projectId,
					InfoIdAndSortNos = new Dictionary<long, int>()
						.AddItem(currentWbsNode.Id, prevWbsNode.SortNo)
						.AddItem(prevWbsNode.Id, currentWbsNode.SortNo)
						.ToDictionary()
				});
				var tmp = currentWbsNode.SortNo;
				currentWbsNode.SortNo = prevWbsNode.SortNo;
				prevWbsNode.SortNo = tmp;
				this.Invoke(() =>
				{
					TreeNodeUtils.MoveUp(currentNode);
				});
			}, null, null, null, null, 500);
		}


		/// <summary>
		/// 工序批次移动
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PartsSortMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode currentNode = WbsTreeView.CurrentNode;
			// Only batch nodes can be moved this way, and the first sibling has no previous node
			// to swap with, so it is left as is.
			if (!(currentNode.Tag is PartModel))
			{
				return;
			}
			if (currentNode.PrevNode == null)
			{
				return;
			}

			MoveUpPartNode(currentNode);
		}
		#endregion
	}
}
