/*
 * Handles context actions on the unit project form's trees: submitting selected info items for
 * signature archiving, copying one signature setting to several items, setting a package's planned
 * completion date, passing selected items to AddSpaceLi, adding tables newly linked to a package's
 * process, expanding or collapsing the package tree, and sizing the info tree. Depending on
 * _isMbViewMode, most handlers read the selected or current node of InfoTreeView or
 * PackageTreeView and branch on whether its Tag is an InfoModel or an InfoPackageModel. Data goes
 * through _commandSender commands. Long work runs inside ProgressTaskForm or
 * DoubleProgressTaskForm as a work callback followed by a completion callback, and tree changes
 * made during the work are marshalled to the UI thread with Invoke.
 */
using BraroRia.Formulas;
using BraroRia.Utils;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Apis.Signature;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using System.Linq;
using GarroRa.Forms.Common.Package;
namespace GarroRa.Forms
{
	/// <summary>
	/// 信息编辑窗体
	/// </summary>
	public partial class UnitProjectForm : Form, ICommandHandler<ShowAddTableCommand>, ICommandHandler<ShowAddPackageCommand>, ICommandHandler<ShowUnitProjectSelectCommand>, ICommandHandler<ReloadDataCommand>, ICommandHandler<ShowBuildBaoYanCommand>, ICommandHandler<ShowBuildYuanShiCommand>, ICommandHandler<ShowBuildCollectionCommand>, ICommandHandler<TurnViewModeCommand>, ICommandHandler<GetInfoMbNodeIdsCommand>, ICommandHandler<GetInfoTablePackageIdsCommand>, ICommandHandler<PrintCommand>, ICommandHandler<GetMbUsedCountCommand>, ICommandHandler<GetTablePackageUsedCountCommand>, ICommandHandler<RefreshDataCommand>, ICommandHandler<ExportCommand>, ICommandHandler<RefreshAllTableCommand>, ICommandHandler<ShowCurrentNodePropertyEditCommand>, ICommandHandler<FastAddTableCommand>, ICommandHandler<FastAddPackageCommand>, ICommandHandler<ExportSummaryCommand>, ICommandHandler<GetInfoModelCommand>, ICommandHandler<GetQrCodeContentCommand>, ICommandHandler<GetCurrentViewModeCommand>, ICommandHandler<QueryInfoPackageCommand>, ICommandHandler<RefreshInfoNodeCommand>, ICommandHandler<ReplacePrimaryTableCellContentCommand>, ICommandHandler<OpenUnitProjectInfoCommand>,

		IEventHandler<ChangeUnitProjectEvent>, IEventHandler<ChangeMbNodeEvent>, IEventHandler<ChangePackageNodeEvent>, IEventHandler<OpenUnitProjectEvent>, IEventHandler<RefreshDataEvent>, IEventHandler<UpdateInfoStateEvent>
	{
		/// <summary>
		/// 提交签章归档
		/// </summary>
		private void SubmitInfo(MyTreeView treeView)
		{
			// Only nodes tagged with an InfoModel are collected, so selected folders or package
			// nodes are silently dropped before the limit is checked.
			var choiceTreeNides = new List<TreeNode>();
			foreach (var node in treeView.SelectedNodes)
			{
				if (node.Tag is InfoModel)
				{
					choiceTreeNides.Add(node);
				}
			}
			// The limit counts info nodes only: 60 selected nodes of which 20 are folders leave 40
			// and pass, while 51 info nodes are rejected before any work starts.
			if (choiceTreeNides.Count > 50)
			{
				MessageBoxDialog.Show("您提交的文件已超过50份，请重新选择！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			var infoDatas = new List<InfoModel>();
			// infoDatas is captured by both callbacks: the work callback fills it, and the
			// completion callback opens a dialog only if it is non-empty.
			ProgressTaskForm.Start("签章归档", true, (progressReport, checkCancel, form) =>
			{
				//保存当前的信息表样
				progressReport(-1, "保存表格");
				int getFileCount;
				// Polls GetFileCountCommand once per second until it reports zero or less, so the
				// cell data read below is the stored data. The loop always sleeps at least once
				// and has no timeout.
				do
				{
					Thread.Sleep(1000);
					getFileCount = _commandSender.SendAndGetResult<int>(new GetFileCountCommand(), m => m.ReturnAmount);
				}
				while (getFileCount > 0);
				// A single cell object is reused for every file of every item; each SetContent
				// replaces its contents, and it is released once after the loop.
				var cell = CellUtils.GetCell();
				foreach (var treeNode in choiceTreeNides)
				{
					if (treeNode?.Tag is InfoModel info)
					{
						//从库中获取xml数据，为了让检测和全部保存的数据是最新的
						var xmlData = _commandSender.SendAndGetResult<byte[]>(new GetInfoCellDataCommand()
						{
							InfoId = info.Id,
							CellFileType = InfoCellFileType.Table
						}, m => m.ReturnCellData);
						// The table file is always checked; SubmitPrepare validates whatever the
						// shared cell currently holds for this tree node.
						CellUtils.SetContent(cell, xmlData);
						// A failure on any file empties infoDatas and leaves the loop, so the
						// whole batch is abandoned, including items already accepted, and no
						// submit dialog is shown.
						if (!SubmitPrepare(treeView, treeNode, cell))
						{
							infoDatas.Clear();
							break;
						}
						// The BaoYan file is checked only when the item records a file id and the
						// fetched data is non-null; a failure follows the same abandon-all rule.
						if (info.BaoYanCellFileId != null)
						{
							var baoYanXmlData = _commandSender.SendAndGetResult<byte[]>(new GetInfoCellDataCommand()
							{
								InfoId = info.Id,
								CellFileType = InfoCellFileType.BaoYan
							}, m => m.ReturnCellData);
							if (baoYanXmlData != null)
							{
								CellUtils.SetContent(cell, baoYanXmlData);
								if (!SubmitPrepare(treeView, treeNode, cell))
								{
									infoDatas.Clear();
									break;
								}
							}
						}
						// Same rule for the YuanShi file: checked only when an id is recorded and
						// data came back.
						if (info.YuanShiCellFileId != null)
						{
							var yuanShiXmlData = _commandSender.SendAndGetResult<byte[]>(new GetInfoCellDataCommand()
							{
								InfoId = info.Id,
								CellFileType = InfoCellFileType.YuanShi
							}, m => m.ReturnCellData);
							if (yuanShiXmlData != null)
							{
								CellUtils.SetContent(cell, yuanShiXmlData);
								if (!SubmitPrepare(treeView, treeNode, cell))
								{
									infoDatas.Clear();
									break;
								}
							}
						}
						// An item is queued only after all of its existing files passed.
						infoDatas.Add(info);
					}
				}
				CellUtils.Release(cell);
				progressReport(100, "表格保存完成，准备提交");
			}, form =>
			{
				// Empty either when no info node was selected or when a failed check cleared the
				// list.
				if (infoDatas.Count > 0)
				{
					// 模板特定参数设置
					SetTemplateSpecialFixedParameter();
					// Invoke blocks until the modal dialog closes, so the TemplateUtils reset that
					// follows runs only after submission finishes, keeping the template parameters
					// set for the whole dialog.
					this.Invoke(() =>
					{
						// _signatureFormVisible selects between the signing dialog and the dialog
						// without signature. Either one sends ReloadDataCommand only when it
						// returns OK.
						if (_signatureFormVisible)
						{
							var submitSignatureForm = new SubmitSignatureForm(_commandSender, _logFactory, _projectId, _unitProject.Id,
								infoDatas, _isMbViewMode, GetFileData, GetMbXmlTemplate);
							var dr = submitSignatureForm.ShowDialog(form);
							if (dr == DialogResult.OK)
							{
								_commandSender.Send(new ReloadDataCommand());
							}
						}
						else
						{
							// The new InfoModel is always overwritten. If the current node's Tag
							// is not an InfoModel, the cast yields null and the first submitted
							// item's Id is used instead.
							var infoModel = new InfoModel();
							if (_isMbViewMode)
							{
								infoModel = InfoTreeView.CurrentNode.Tag as InfoModel;
							}
							else
							{
								var node = PackageTreeView.CurrentNode;
								infoModel = node.Tag as InfoModel;
							}
							var submitSignatureForm = new SubmitNotSignatureForm(_commandSender, _logFactory, _projectId, _unitProject.Id,
								infoDatas, _isMbViewMode, (infoModel ?? infoDatas[0]).Id, GetFileData, GetMbXmlTemplate);
							var dr = submitSignatureForm.ShowDialog(form);
							if (dr == DialogResult.OK)
							{
								_commandSender.Send(new ReloadDataCommand());
							}
						}
					});
					// 模板特定参数重置回原状
					TemplateUtils.Reset();
				}
			}, null, null, _log);
		}

		/// <summary>
		/// 批量设置签章配置
		/// </summary>
		private void SignatureSetting_Click(object sender, EventArgs e)
		{
			// The current node is the preferred default. If it is not an info node, the first
			// selected info node becomes the default that the settings dialog opens with.
			InfoModel defaultInfo = null;
			var infoModels = new List<InfoModel>();
			if (_isMbViewMode)
			{
				defaultInfo = InfoTreeView.CurrentNode.Tag as InfoModel;
				foreach (var node in InfoTreeView.SelectedNodes)
				{
					if (node.Tag is InfoModel)
					{
						var tag = node.Tag as InfoModel;
						if (defaultInfo == null)
						{
							defaultInfo = tag;
						}
						infoModels.Add(tag);
					}
				}
			}
			else
			{
				defaultInfo = (PackageTreeView.CurrentNode.Tag as InfoModel);
				foreach (var node in PackageTreeView.SelectedNodes)
				{
					if (node.Tag is InfoModel)
					{
						var tag = node.Tag as InfoModel;
						if (defaultInfo == null)
						{
							defaultInfo = tag;
						}
						infoModels.Add((InfoModel)node.Tag);
					}
				}
			}
			// Nothing happens unless at least one info node is selected, which also guarantees
			// defaultInfo is non-null here.
			if (infoModels.Count > 0)
			{
				var signatureSettingForm = new SignatureSettingForm(_commandSender, _logFactory, _projectId, defaultInfo.Id);
				var dr = signatureSettingForm.ShowDialog();
				if (dr == DialogResult.OK)
				{
					// With one item, nothing is sent here after OK. With several, the
					// SignSettingModel the dialog left in its Tag is sent to every other selected
					// item.
					if (infoModels.Count > 1)
					{
						var signSettingModel = (signatureSettingForm.Tag as SignSettingModel);
						ProgressTaskForm.Start("批量替换", true, (progressReport, checkCancel, form) =>
						{
							progressReport(-1, "开始替换");
							foreach (var info in infoModels)
							{
								// The default item is skipped by Id, since it was the one the
								// dialog edited.
								if (info.Id != defaultInfo.Id)
								{
									// The command result is not read; the projection simply
									// returns true.
									var oldSettings = _commandSender.SendAndGetResult<bool>(new SetSignSettingCommand()
									{
										InfoId = info.Id,
										SignSetting = signSettingModel
									}, m => true);
								}
							}
							progressReport(100, "替换完成");
						}, null, null, null, _log);
					}
				}
			}
		}

		/// <summary>
		/// 批量设置计划完成时间
		/// </summary>
		private void PackageSetPlannedCompletionDateMenuItem_Click(object sender, EventArgs e)
		{
			long packageId = 0;
			var currentNode = PackageTreeView.CurrentNode;
			InfoPackageModel info = null;
			// Accepts either the package node itself or an info node, whose parent is expected to
			// carry the package. Any other tag ends the handler without showing anything.
			if (currentNode.Tag is InfoPackageModel)
			{
				info = currentNode.Tag as InfoPackageModel;
			}
			else if (currentNode.Tag is InfoModel)
			{
				info = currentNode.Parent.Tag as InfoPackageModel;
			}
			else
			{
				return;
			}
			packageId = info.Id;
			// The using block disposes the modal dialog after it closes.
			using (var setPlannedCompletionDateForm = new SetPlannedCompletionDateForm(_commandSender, _logFactory,
					   packageId))
			{
				setPlannedCompletionDateForm.ShowDialog();
			}
		}

		/// <summary>
		/// 批量上传空隔离
		/// </summary>
		private void UploadSpaceLiMenuItem_Click(object sender, EventArgs e)
		{
			var nodes = InfoTreeView.SelectedNodes;
			// Both a null and an empty selection raise a BizException before anything is saved.
			if (!(nodes?.Count > 0))
			{
				throw new BizException($"请选择节点");
			}
			// 先保存表，开启的话
			_commandSender.Send(new SaveCellIfOpenCommand());
			var infoModels = new List<InfoModel>();
			foreach (var node in nodes)
			{
				if (node.Tag is InfoModel)
				{
					infoModels.Add((InfoModel)node.Tag);
				}
			}
			// Only InfoModel-tagged nodes are passed on, so the list may be empty if just folders
			// were selected.
			AddSpaceLi(infoModels);
		}

		private void InfoTreeView_Click(object sender, EventArgs e)
		{

		}

		// 检查包更新并更新
		private void CheckPackageUpdateOrNotAndUpdateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var node = PackageTreeView.CurrentNode;
			if (node.Tag is InfoPackageModel)
			{
				// Before checking, each package item whose InfoId matches a child node's InfoModel
				// takes that node's MbNodeId and display text. The later comparison by MbNodeId
				// therefore uses the tree's current values, and items with no matching child keep
				// their old values.
				var package = (InfoPackageModel)node.Tag;
				package.Items.ForEach(x =>
				{
					foreach (TreeNode childNode in node.Nodes)
					{
						if (childNode.Tag is InfoModel)
						{
							var info = (childNode.Tag as InfoModel);
							if (x.InfoId == info.Id)
							{
								x.MbNodeId = info.MbNodeId;
								x.NodeTitle = childNode.Text;
							}
						}
					}
				});
				CheckPackageUpdateOrNotAndUpdate(node, package, node.Text);
			}
			else if (node.Tag is InfoModel)
			{
				// An info node must sit under a package node: without a parent it raises
				// BizException, and any other tag type raises IndexOutOfRangeException.
				if (node.Parent != null)
				{
					var package = (InfoPackageModel)node.Parent.Tag;
					package.Items.ForEach(x =>
					{
						foreach (TreeNode childNode in node.Parent.Nodes)
						{
							if (childNode.Tag is InfoModel)
							{
								var info = (childNode.Tag as InfoModel);
								if (x.InfoId == info.Id)
								{
									x.MbNodeId = info.MbNodeId;
									x.NodeTitle = childNode.Text;
								}
							}
						}
					});
					CheckPackageUpdateOrNotAndUpdate(node.Parent, package, node.Parent.Text);
				}
				else
				{
					throw new BizException("似乎有些错误");
				}
			}
			else
			{
				throw new IndexOutOfRangeException("node.Tag 超出范围");
			}
		}

		// 检查包更新并更新
		private void CheckPackageUpdateOrNotAndUpdate(TreeNode folderNode, InfoPackageModel package, string partName)
		{
			// Requires an open unit project, since folder lookup below uses _unitProject.Id.
			if (_unitProject == null)
			{
				throw new UnOpenUnitProjectException();
			}
			var currentPackageItems = _commandSender.SendAndGetResult<List<UniteMbNodeModel>>(new GetCurrentPackageItemsCommand(), m => m.ReturnCurrentPackageItems);
			// An empty list of tables linked to the current process is rejected before any
			// comparison.
			if (currentPackageItems?.Count == 0)
			{
				throw new BizException("当前工序下无任何关联表格, 无法新建");
			}
			// Counts the process tables whose Id matches no package item's MbNodeId. For example,
			// process tables A, B, C against package items A and C give 1.
			var newCheckCount = 0;
			foreach (var item in currentPackageItems)
			{
				var isContain = false;
				package.Items.ForEach(x =>
				{
					if (x.MbNodeId == item.Id)
					{
						isContain = true;
					}
				});
				if (!isContain)
				{
					newCheckCount++;
				}
			}
			// When every linked table is already in the package, a BizException is raised and the
			// dialog is never shown.
			if (newCheckCount == 0)
			{
				throw new BizException("当前工序检查后,无新增的关联表格,不需要进行新增");
			}
			List<TablePackageItemModel> packageCheckedItemFinishedTables = null;
			// The dialog runs in Check mode and returns the tables the user ticked. Cancelling
			// returns before anything is added.
			using (var partDialog = new PartBuilderDialog4Package(
					   PartBuilderDialog4Package.PackageHandleMode.Check,
					   _currentTablePackage, currentPackageItems, package, partName, null))
			{
				partDialog.StartPosition = FormStartPosition.CenterParent;
				partDialog.Text = "检查工序新增并更新";
				if (partDialog.ShowDialog(this) == DialogResult.OK)
				{
					packageCheckedItemFinishedTables = partDialog.ReturnResult.PackageCheckedItemTables;
				}
				else
				{
					return;
				}
			}
			DoubleProgressTaskForm.Start("正在更新工序表格", true, (progressReport, checkCancel, f) =>
			{
				// Every table is added with nodeText true and a null import mode; neither value
				// changes inside the loop.
				var nodeText = true;
				RandomFillingRangeType? importMode = null;
				this.Invoke(() =>
				{
					// Selects the package node on the UI thread before the first table is added
					// under it.
					PackageTreeView.SetCurrentNode(folderNode, true);
				});
				var totalCount = packageCheckedItemFinishedTables.Count;
				int progressValue = 0;
				foreach (var checkedItem in packageCheckedItemFinishedTables)
				{
					progressReport(0, -1, "");
					var mbNodeId = checkedItem.MbNodeId;
					var mbNodeOfficialMb = checkedItem.OfficialMb;
					var mbNodeModel = _commandSender.SendAndGetResult<UniteMbNodeModel>(new GetUniteMbNodeCommand()
					{
						MbNodeId = mbNodeId,
						OfficialMb = mbNodeOfficialMb
					}, m => m.ReturnInfo);
					// A table whose template no longer exists is skipped without advancing
					// progressValue, so the count text can stay below the total.
					if (mbNodeModel == null)
					{
						// 如果没有该模板了，也不添加
					}
					else
					{
						var tableData = _commandSender.SendAndGetResult<byte[]>(new GetMbNodeCellDataCommand()
						{
							MbNodeId = mbNodeId,
							OfficialMb = mbNodeOfficialMb
						}, m => m.ReturnCellData);
						long? folderId = null;
						// When the checked item names a folder, a loaded folder matching template
						// id, OfficialMb and name is reused; otherwise a new folder is created
						// through AddFolder.
						if (!string.IsNullOrEmpty(checkedItem.MbFolderName))
						{
							var folders = _commandSender.SendAndGetResult<List<FolderModel>>(new GetOrLoadFoldersCommand()
							{
								UnitProjectId = _unitProject.Id
							}, m => m.ReturnFolders);
							var folder = folders.Find(m => m.MbNodeId == mbNodeId
								&& m.OfficialMb == mbNodeOfficialMb
								&& m.Name == checkedItem.MbFolderName);
							if (folder != null)
							{
								folderId = folder.Id;
							}
							else
							{
								var folderMbNodeModel = _commandSender.SendAndGetResult<UniteMbNodeModel>(new GetUniteMbNodeCommand()
								{
									OfficialMb = mbNodeOfficialMb,
									MbNodeId = mbNodeId,
								}, m => m.ReturnInfo);
								folder = AddFolder(folderMbNodeModel, checkedItem.MbFolderName);
								folderId = folder.Id;
							}
						}
						// Recomputed on each pass from package.Items, placing the new table after
						// the highest existing SortNo: a maximum of 7 gives 8.
						var sortNo = package.Items.Max(m => m.SortNo) + 1;
						var info = AddTableWithFillInfo(mbNodeModel, folderId, partName, tableData, nodeText, importMode, null, package.Id,
							sortNo);
						// The new tree node is built, attached, expanded into view and selected on
						// the UI thread, because this loop runs on the progress task's worker.
						this.Invoke(() =>
						{
							var treeNode = MappingPackageViewModeInfoNode(info);
							folderNode.Nodes.Add(treeNode);
							if (!folderNode.IsExpanded)
							{
								folderNode.Expand();
							}
							PackageTreeView.SetCurrentNode(treeNode, true);
						});
						progressValue++;
						// The status text shows added/total, for example 3/4 after the third of
						// four tables.
						progressReport(NumberUtils.GetPercentage(progressValue, totalCount),
							-1, $"{progressValue}/{totalCount}");
						// Cancellation is checked only after a table has been added, so tables
						// added so far remain and the final 100 report is skipped.
						if (checkCancel())
						{
							return;
						}
						progressReport(100, 80, "");
					}
				}
				progressReport(100, 100, "");
			}, f =>
			{
				// The completion callback publishes the used-count change for _currentTablePackage
				// once the update ends.
				_eventPublisher.Publish(new ChangeTablePackageUsedCountEvent()
				{
					PackageId = _currentTablePackage.Id
				});
			}, null, f =>
			{
			}, _log);
		}

		// 展开节点
		private void ExpandNodeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A tree with no current node is left untouched.
			var node = PackageTreeView.CurrentNode;
			if (node == null)
			{
				return;
			}
			node.Expand();
		}

		// 折叠节点
		private void CollapseNodeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var node = PackageTreeView.CurrentNode;
			if (node == null)
			{
				return;
			}
			node.Collapse();
		}

		// 展开子节点
		private void ExpandNodeAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Applies to the whole package tree, not only the current node's children.
			PackageTreeView.ExpandAll();
		}

		// 折叠子节点
		private void CollapseNodeAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PackageTreeView.CollapseAll();
		}

		private void UnitProjectForm_Resize(object sender, EventArgs e)
		{
			// Only InfoTreeView is resized here; its height is recomputed from the form's height
			// on every resize.
			InfoTreeView.Height = GetTreeViewHeight(InfoTreeView);
		}

		/// <summary>
		/// 根据高度获取精准的树结构高度
		/// </summary>
		private int GetTreeViewHeight(TreeView treeView)
		{
			// Available height is the form height minus the top toolbar and a 6 pixel margin.
			var resultHeight = this.Height - TopTool.Height - 6;
			if (treeView.Nodes.Count > 0)
			{
				// The height is trimmed down to a whole number of rows only when it leaves a
				// partial row and there are more root nodes than fit at the current height. For
				// example, with 500 available, ItemHeight 24, a current height of 480 and 30
				// nodes, 500 % 24 = 20 and 30 > 20 rows, so 480 is returned; otherwise 500 is
				// kept.
				if (resultHeight % treeView.ItemHeight > 0
					&& treeView.Nodes.Count > treeView.Height / treeView.ItemHeight)
				{
					return resultHeight - resultHeight % treeView.ItemHeight;
				}
				else
				{
					return resultHeight;
				}
			}
			else
			{
				return resultHeight;
			}
		}
	}
}
