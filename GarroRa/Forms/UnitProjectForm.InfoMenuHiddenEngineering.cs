/*
 * Handles the info tree's context-menu actions: creating, copying, renaming and deleting table and
 * folder nodes, regenerating a table from its mb node, producing or clearing Bao sheets for
 * selected or same-level nodes, and building hidden-engineering acceptance forms. The
 * hidden-engineering path gathers the selected InfoModel nodes in tree order and fetches the
 * "system_yinbi" template list. It groups the templates into province folders for SelectTableForm.
 * It then records the choice in the first node's table config. Finally it renders each node's own
 * table data into a fresh copy of the chosen template and saves that copy as the node's
 * HiddenEngineering file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Logging;
using SyroRex.WinForm.UserControls;
using SyroRex.Utils;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using NortaNia;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.Projects;
using GarroRa.Events.UnitProjects;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.Mains;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Utils;
using System.IO;
using GarroRa.Forms;
using BraroRia.Commands.Common;
using BraroRia.HiddenEngineering;
using WelvoZo.Forms.Common;
using WelvoZo.Models;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;

namespace GarroRa.Forms
{
	public partial class UnitProjectForm:Form,
		ICommandHandler<ShowAddTableCommand>,
		ICommandHandler<ShowAddPackageCommand>,
		ICommandHandler<ShowUnitProjectSelectCommand>,
		ICommandHandler<ReloadDataCommand>,
		ICommandHandler<ShowBuildBaoYanCommand>,
		ICommandHandler<ShowBuildYuanShiCommand>,
		ICommandHandler<ShowBuildCollectionCommand>,
		ICommandHandler<TurnViewModeCommand>,
		ICommandHandler<GetInfoMbNodeIdsCommand>,
		ICommandHandler<GetInfoTablePackageIdsCommand>,
		ICommandHandler<PrintCommand>,
		ICommandHandler<GetMbUsedCountCommand>,
		ICommandHandler<GetTablePackageUsedCountCommand>,
		ICommandHandler<RefreshDataCommand>,
		ICommandHandler<ExportCommand>,
		ICommandHandler<RefreshAllTableCommand>,
		ICommandHandler<ShowCurrentNodePropertyEditCommand>,
		ICommandHandler<FastAddTableCommand>,
		ICommandHandler<FastAddPackageCommand>,
		ICommandHandler<ExportSummaryCommand>,
		ICommandHandler<GetInfoModelCommand>,
		ICommandHandler<GetQrCodeContentCommand>,
		ICommandHandler<GetCurrentViewModeCommand>,
		ICommandHandler<QueryInfoPackageCommand>,
		ICommandHandler<RefreshInfoNodeCommand>,
		ICommandHandler<ReplacePrimaryTableCellContentCommand>,
		ICommandHandler<OpenUnitProjectInfoCommand>,
		IEventHandler<ChangeUnitProjectEvent>,
		IEventHandler<ChangeMbNodeEvent>,
		IEventHandler<ChangePackageNodeEvent>,
		IEventHandler<OpenUnitProjectEvent>,
		IEventHandler<RefreshDataEvent>,
		IEventHandler<UpdateInfoStateEvent>
	{
		/// <summary>
		/// 新建单表
		/// </summary>
		private void InfoMenuCreateTable_Click(object sender, EventArgs e)
		{
			// A folder as the current node passes its id as the parent for the new table; any
			// other node, or no current node, creates the table at root level.
			var node = InfoTreeView.CurrentNode;
			if (node != null && node.Tag is FolderModel folder)
			{
				//在文件夹下新建单表
				ShowAddTable(null, null, false, folder.Id, null);
			}
			else
			{
				//在根节点下新建单表
				ShowAddTable(null, null, false, null, null);
			}
		}

		/// <summary>
		/// 复制单表
		/// </summary>
		private void InfoMenuCopy_Click(object sender, EventArgs e)
		{
			var node = InfoTreeView.CurrentNode;
			if (node.Tag is InfoModel info)
			{
				CopyNode(node);
			}
		}

		/// <summary>
		/// 删除考察底稿树视图节点
		/// </summary>
		private void InfoMenuDelete_Click(object sender, EventArgs e)
		{
			// Holds the nodes to delete in deletion order; it is filled before the progress task
			// starts and only read inside it.
			List<TreeNode> deleteNodes = new List<TreeNode>();
			List<TreeNode> selectedNodes = InfoTreeView.SelectedNodes;
			
			// The null-conditional makes both a null selection and an empty one fail the check and
			// raise the BizException.
			if (!(selectedNodes?.Count > 0))
			{
				throw new BizException("请选择节点");
			}

			// The dialog is shown before anything is closed or removed, so Cancel leaves both the
			// tree and the open sheet untouched.
			if (MessageBoxDialog.Show(this, "确定要删除选中的节点?", "提示",
					MessageBoxButtons.OKCancel) != DialogResult.OK)
			{
				return;
			}

			// The Contains checks keep duplicates out: a table that is selected and also sits
			// under a selected folder is queued only once, whichever of the two comes first in the
			// selection.
			foreach (var node in selectedNodes)
			{
				if(deleteNodes.Contains(node))
					continue;
				
				if (node.Tag is InfoModel info)
				{
					deleteNodes.Add(node);
				}
				else if (node.Tag is FolderModel folder)
				{
					// Only the folder's direct children are queued, and they go in ahead of the
					// folder itself so each child's deletion runs before its folder's.
					foreach (TreeNode childNode in node.Nodes)
					{
						if (!deleteNodes.Contains(childNode))
							deleteNodes.Add(childNode);
					}
					
					deleteNodes.Add(node);
				}
			}

			//关闭考察底稿
			_commandSender.Send(new CloseInfoCommand());

			//执行删除
			ProgressTaskForm.Start("删除", true,
				delegate(XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form2)
				{
					progressReport(-1, "");
					var totalCount = deleteNodes.Count;
					var handledCount = 0;
					TreeNode node = null;
					TreeNode focusNode = null;
					foreach (var deleteNode in deleteNodes)
					{
						node = deleteNode;
						handledCount++;
						
						
						if (deleteNode.Tag is InfoModel info)
						{
							//最后一个节点时， 需要将焦点设置在mb节点上（删除树枝）
							if (handledCount >= deleteNodes.Count)
							{
								// The focus target is computed only on the last item and before
								// that item is deleted, so it can still be found from the node
								// being removed.
								focusNode = GetFocusNodeForMb(node);
							}
							DeleteInfoNode(deleteNode);
						}
						else if (deleteNode.Tag is FolderModel folder1)
						{
							//最后一个节点时， 需要将焦点设置在上一个节点上（删除树枝）
							if (handledCount >= deleteNodes.Count)
							{
								focusNode = GetFolderFocusNode(node);
							}
							
							DeleteFolderNode(deleteNode);
						}
						else
						{
							throw new Exception("节点数据类型超出范围");
						}
						
						// focusNode stays null until the last iteration, so the tree selection
						// changes at most once, after the final deletion.
						if (focusNode != null)
						{
							// Control.Invoke runs the tree update on the thread that owns the
							// form's controls.
							this.Invoke(() =>
							{
								InfoTreeView.SetCurrentNode(focusNode, true);
							});
						}
	
						
						
						// For example, the third of four nodes reports the text "3/4".
						var percentage = NumberUtils.GetPercentage(handledCount, totalCount);
						progressReport(percentage, $"{handledCount}/{totalCount}");
					}
				},
				delegate(Form form)
				{
					// Runs as the second delegate passed to ProgressTaskForm.Start and publishes
					// the usage-count change for _currentMbNode.
					_eventPublisher.Publish(new ChangeMbUsedCountEvent()
					{
						Id = _currentMbNode.Id
					});
				},
				null,
				null,
				_log, 500);
		}

		/// <summary>
		/// 重命名
		/// </summary>
		private void InfoMenuRename_Click(object sender, EventArgs e)
		{
			_commandSender.Send(new ShowCurrentNodePropertyEditCommand());
		}
		
		/// <summary>
		/// 重新生成考察底稿表格
		/// </summary>
		private void InfoMenuReCollection_Click(object sender, EventArgs e)
		{
			var node = InfoTreeView.CurrentNode;
			if (!(node.Tag is InfoModel info))
				return;

			// The mb node is looked up from the table's own MbNodeId and OfficialMb; a null result
			// means no regeneration is done.
			UniteMbNodeModel mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
				new GetUniteMbNodeCommand()
				{
					MbNodeId = info.MbNodeId,
					OfficialMb = info.OfficialMb
				}, m => m.ReturnInfo);

			if (mbNode != null)
			{
				Collection(node, mbNode, delegate(TreeNode node2)
				{
					this.Invoke(() =>
					{
						//聚焦界面
						SetCurrentFormActive();

						// Clearing the selection first turns the second SetCurrentNode call into a
						// real change even when node2 is already current.
						if (InfoTreeView.CurrentNode == node2)
						{
							InfoTreeView.SetCurrentNode(null, true);
						}
						InfoTreeView.SetCurrentNode(node2, true);

						if (!InfoTreeView.Focused)
						{
							InfoTreeView.Focus();
						}
					});
					
				});
			}
		}

		/// <summary>
		/// 选中节点，形成本底稿
		/// </summary>
		private void InfoMenuBaoSelectedNodes_Click(object sender, EventArgs e)
		{
			List<TreeNode> nodes = new List<TreeNode>();

			// Folder nodes are skipped, and the survivors are sorted into tree order before
			// CreateBao is called.
			foreach (TreeNode node in InfoTreeView.SelectedNodes)
			{
				if (node.Tag is InfoModel info)
				{
					nodes.Add(node);
				}
			}

			SortInfoTreeNode(nodes);

			// After each node is processed, it is reopened in its Table view.
			CreateBao(nodes, delegate(TreeNode node)
			{
				ReOpenInfoNode(node, InfoCellFileType.Table);
			});
		}

		/// <summary>
		/// 组同级生成本底稿
		/// </summary>
		private void InfoMenuBaoSameLevelNodes_Click(object sender, EventArgs e)
		{
			// Returns early while HasTask reports a running task; an empty tree also returns
			// without doing anything.
			if (HasTask())
				return;
			if (!(InfoTreeView.Nodes?.Count > 0))
				return;

			List<TreeNode> nodes = new List<TreeNode>();
			// Collects the siblings of the current node, or the root nodes when it has no parent;
			// tables inside sibling folders are not included.
			if (InfoTreeView.CurrentNode.Parent != null)
			{
				foreach (TreeNode node in InfoTreeView.CurrentNode.Parent.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}
			else
			{
				foreach (TreeNode node in InfoTreeView.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}

			SortInfoTreeNode(nodes);

			CreateBao(nodes, delegate(TreeNode node)
			{
				ReOpenInfoNode(node, InfoCellFileType.Table);
			});
		}

		/// <summary>
		/// 生成同级底稿表样
		/// </summary>
		private void GenerateSameLevelBydToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same as the info-tree same-level action, but it reads PackageTreeView and sorts with
			// SortPackageTreeNode.
			if (!(PackageTreeView.Nodes?.Count > 0))
				return;

			List<TreeNode> nodes = new List<TreeNode>();
			if (PackageTreeView.CurrentNode.Parent != null)
			{
				foreach (TreeNode node in PackageTreeView.CurrentNode.Parent.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}
			else
			{
				foreach (TreeNode node in PackageTreeView.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}

			SortPackageTreeNode(nodes);

			CreateBao(nodes, delegate(TreeNode node)
			{
				ReOpenInfoNode(node, InfoCellFileType.Table);
			});
		}


		/// <summary>
		/// 选中节点，抹除本底表样
		/// </summary>
		private void InfoDeleteBaoMenuItem_Click(object sender, EventArgs e)
		{
			List<TreeNode> nodes = new List<TreeNode>();
			foreach (TreeNode node in InfoTreeView.SelectedNodes)
			{
				if (node.Tag is InfoModel info)
				{
					nodes.Add(node);
				}
			}

			SortInfoTreeNode(nodes);

			ClearBao(nodes, delegate(TreeNode node)
			{
				this.Invoke(() =>
				{
					// Nodes.Find searches every level by node name, so the refocus is skipped when
					// the node is no longer in the tree.
					var resultNodes = InfoTreeView.Nodes.Find(node.Name, true);
					if (resultNodes != null && resultNodes.Length > 0)
					{
						// Resetting to null first forces the reselection to take effect even if
						// the node was already current.
						if (InfoTreeView.CurrentNode == node)
						{
							InfoTreeView.SetCurrentNode(null, true);
						}
						InfoTreeView.SetCurrentNode(node, true);
					}
				});
			});
		}

		/// <summary>
		/// 同级抹除本底表样
		/// </summary>
		private void InfoDeleteSameLevelBaoMenuItem_Click(object sender, EventArgs e)
		{
			// Mirrors the same-level Bao action: it uses the same sibling collection, but calls
			// ClearBao instead of CreateBao.
			if (HasTask())
				return;
			if (!(InfoTreeView.Nodes?.Count > 0))
				return;

			List<TreeNode> nodes = new List<TreeNode>();
			if (InfoTreeView.CurrentNode.Parent != null)
			{
				foreach (TreeNode node in InfoTreeView.CurrentNode.Parent.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}
			else
			{
				foreach (TreeNode node in InfoTreeView.Nodes)
				{
					if (node.Tag is InfoModel info)
					{
						nodes.Add(node);
					}
				}
			}

			SortInfoTreeNode(nodes);

			ClearBao(nodes, delegate(TreeNode node)
			{
				this.Invoke(() =>
				{
					var resultNodes = InfoTreeView.Nodes.Find(node.Name, true);
					if (resultNodes != null && resultNodes.Length > 0)
					{
						if (InfoTreeView.CurrentNode == node)
						{
							InfoTreeView.SetCurrentNode(null, true);
						}
						InfoTreeView.SetCurrentNode(node, true);
					}
				});
			});
		}

		/// <summary>
		/// 获取当前选中的底稿节点（用于生成隐蔽工程验收表）
		/// </summary>
		private List<TreeNode> GetSelectedInfoNodesForHiddenEngineering()
		{
			// Folders are dropped; the returned list is in the order produced by SortInfoTreeNode.
			var nodes = new List<TreeNode>();
			foreach (TreeNode node in InfoTreeView.SelectedNodes)
			{
				if (node.Tag is InfoModel)
					nodes.Add(node);
			}

			SortInfoTreeNode(nodes);
			return nodes;
		}

		/// <summary>
		/// 从隐蔽工程表格名中识别省份名称
		/// </summary>
		private string GetHiddenEngineeringProvinceName(string tableName)
		{
			// Blank names and names with no province match both fall into the "其他" group.
			if (StringUtils.IsNullOrWhiteSpace(tableName))
				return "其他";

			// Enum values are tried in declaration order, skipping All, and the first display name
			// found anywhere in the name wins.
			foreach (ProvinceWithAll value in Enum.GetValues(typeof(ProvinceWithAll)))
			{
				if (value == ProvinceWithAll.All)
					continue;

				var provinceName = EnumUtils.GetDisplay(value);
				if (tableName.IndexOf(provinceName, StringComparison.OrdinalIgnoreCase) < 0)
					continue;

				// Longer suffixed forms are preferred: if a display name "X" appears as "X省" in
				// the name, the group is "X省"; a bare "X" with none of the three suffixes yields
				// "X".
				if (tableName.IndexOf(provinceName + "自治区", StringComparison.OrdinalIgnoreCase) >= 0)
					return provinceName + "自治区";
				if (tableName.IndexOf(provinceName + "省", StringComparison.OrdinalIgnoreCase) >= 0)
					return provinceName + "省";
				if (tableName.IndexOf(provinceName + "市", StringComparison.OrdinalIgnoreCase) >= 0)
					return provinceName + "市";

				return provinceName;
			}

			return "其他";
		}

		/// <summary>
		/// 构造隐蔽工程表格选择树：省份目录 -> 表格
		/// </summary>
		private List<SelectTableModel> BuildHiddenEngineeringTables(List<NodeModel> templateNodes)
		{
			var list = new List<SelectTableModel>();
			if (templateNodes == null)
				return list;

			// Only templates that have a cell and a positive parent node id are kept; entries with
			// no cell, or with a null, zero or negative parent id, are excluded.
			var engineeringNodes = templateNodes.FindAll(template =>
				template.CellInfoId.HasValue && template.ParentNodeId.HasValue && template.ParentNodeId.Value > 0);
			// Province names are kept in first-seen order, so folders appear in the order their
			// first template appears in templateNodes.
			var provinceNames = new List<string>();
			foreach (var templateNode in engineeringNodes)
			{
				// TableName is used when non-empty, otherwise Title; the same fallback is repeated
				// below so grouping and display agree.
				var tableName = string.IsNullOrEmpty(templateNode.TableName) ? templateNode.Title : templateNode.TableName;
				var provinceName = GetHiddenEngineeringProvinceName(tableName);
				if (!provinceNames.Contains(provinceName))
					provinceNames.Add(provinceName);
			}

			foreach (var provinceName in provinceNames)
			{
				// The folder id is built from the province name, which is unique within
				// provinceNames, so each folder id is unique too.
				var folderId = "hidden_engineering_province_" + provinceName;
				list.Add(new SelectTableModel()
				{
					Id = folderId,
					Title = provinceName,
					IsFolder = true
				});

				foreach (var template in engineeringNodes)
				{
					var tableName = string.IsNullOrEmpty(template.TableName) ? template.Title : template.TableName;
					if (GetHiddenEngineeringProvinceName(tableName) != provinceName)
						continue;

					// Each template appears under exactly one folder, because its province name is
					// recomputed and matched against that folder's name.
					list.Add(new SelectTableModel()
					{
						Id = template.Id.ToString(),
						ParentId = folderId,
						IsFolder = false,
						Title = tableName,
						GetCellFunc = () => GetHiddenEngineeringTemplateCellData(template.CellInfoId.Value)
					});
				}
			}

			return list;
		}

		/// <summary>
		/// 新建 / 重新生成隐蔽工程验收表
		/// </summary>
		private void HiddenEngineeringCreateMenuItem_Click(object sender, EventArgs e)
		{
			// Nothing happens unless at least one table node is selected.
			var selectedNodes = GetSelectedInfoNodesForHiddenEngineering();
			if (selectedNodes.Count == 0)
				return;

			// Sent before any table content is fetched, so the reads below come after this step.
			_commandSender.Send(new SaveCellIfOpenCommand());

			// The node list is requested with MbId 0 and the configured apiUrl suffixed with
			// "/api/".
			var apiUrl = ConfigUtils.GetConfig("apiUrl") + "/api/";
			var nodes = _commandSender.SendAndGetResult<List<NodeModel>, GetNodeListCommand>(
				new GetNodeListCommand()
				{
					Code = "system_yinbi",
					MbId = 0,
					ApiUrl = apiUrl
				}, m => m.ReturnNode);

			string defaultTemplateId = null;
			// Only the first selected node supplies the preselected choice: its stored template id.
			// Each selected node's acceptance form is filled from its own table below.
			var sourceInfo = selectedNodes[0].Tag as InfoModel;
			// The first node's table content is kept, because the chosen template is later written
			// back into it.
			var sourceTableContent = sourceInfo != null ? _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
				new GetInfoCellDataCommand()
				{
					InfoId = sourceInfo.Id,
					CellFileType = InfoCellFileType.Table
				}, m => m.ReturnCellData) : null;
			if (sourceTableContent != null)
			{
				var sourceCell = CellUtils.GetCell(sourceTableContent);
				try
				{
					// The source cell is released in the finally block even if reading its config
					// throws.
					defaultTemplateId = BraroRia.HiddenEngineering.HiddenEngineeringConfigUtils.Get(sourceCell).TemplateId;
				}
				finally
				{
					CellUtils.Release(sourceCell);
				}
			}

			var tables = BuildHiddenEngineeringTables(nodes);
			// A template id saved in data/defaulthiddenengineering.txt overrides the id taken from
			// the table config, but only if it names a non-folder entry in the current template
			// list.
			var hiddenDefaultPath = Path.Combine(Path.Combine(Application.StartupPath, "data"), "defaulthiddenengineering.txt");
			string savedDefault = null;
			if (File.Exists(hiddenDefaultPath))
			{
				savedDefault = File.ReadAllText(hiddenDefaultPath, Encoding.UTF8).Trim();
				if (tables.Exists(table => !table.IsFolder && table.Id == savedDefault))
					defaultTemplateId = savedDefault;
			}
			// The warning is shown only after the default file has been read, and no dialog opens
			// when the list is empty.
			if (tables.Count == 0)
			{
				MessageBox.Show(this, "没有找到 system_yinbi 隐蔽工程模版。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			SelectTableForm.ResultModel result;
			// The callback passes the default file path and the chosen table to
			// SaveHiddenDefaultTable.
			using (var form = new SelectTableForm(_logFactory, tables, defaultTemplateId,
				       table => SaveHiddenDefaultTable(hiddenDefaultPath, table),
				       defaultTemplateId))
			{
				form.StartPosition = FormStartPosition.CenterParent;
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				result = form.ReturnResult;
			}

			// A cancelled dialog, a null result or a template with no content all stop here before
			// anything is saved.
			if (result?.CellContent == null)
				return;

			// Only the first selected node's table config records the choice, using TableKey as
			// the template id.
			SaveHiddenEngineeringTemplateSetting(sourceInfo, sourceTableContent, result.TableKey, result.TableName);

			foreach (var node in selectedNodes)
			{
				var info = node.Tag as InfoModel;
				if (info == null)
					continue;

				// A new cell is built from the template bytes for every node, so no node's
				// rendered data carries into the next node's form.
				var targetCell = CellUtils.GetCell(result.CellContent);
				try
				{
					// Every link default is filled through bat before the node's own data is
					// rendered.
					_commandSender.Send(new FillLinkDefaultContentCommand()
					{
						Cell = targetCell,
						AllFill = true,
						GetLinkFirstValueFunc = key => bat(key)
					});

					// Link defaults are filled first and the node's own hidden-engineering data is
					// rendered afterwards, so rendered source data lands on top of any cell both
					// steps write.
					FillHiddenEngineeringContent(targetCell, _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
						new GetInfoCellDataCommand()
						{
							InfoId = info.Id,
							CellFileType = InfoCellFileType.Table
						}, m => m.ReturnCellData));

					// The filled form is saved as the node's HiddenEngineering file; the node's
					// Table file is not changed here.
					_commandSender.Send(new SaveFileDataCommand()
					{
						InfoId = info.Id,
						FileData = CellUtils.GetContent(targetCell),
						CellFileType = InfoCellFileType.HiddenEngineering
					});
				}
				finally
				{
					CellUtils.Release(targetCell);
				}

				// The node is reopened in HiddenEngineering view once its file has been saved.
				ReOpenInfoNode(node, InfoCellFileType.HiddenEngineering);
			}

		}

		/// <summary>
		/// 获取模版表格内容
		/// </summary>
		private byte[] GetHiddenEngineeringTemplateCellData(long cellInfoId)
		{
			// Called lazily through GetCellFunc; a non-positive id yields null without sending a
			// command.
			if (cellInfoId <= 0)
				return null;

			try
			{
				return _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
					new GetMbCellDataCommand()
					{
						CellInfoId = cellInfoId
					}, m => m.ReturnCellData);
			}
			catch
			{
				// Any failure while loading the template cell also yields null instead of being
				// thrown.
				return null;
			}
		}

		/// <summary>
		/// 将本底工作底稿表格中的隐蔽工程数据填入隐蔽工程验收表
		/// </summary>
		private void FillHiddenEngineeringContent(AxCELL50LibU.AxCell targetCell, byte[] sourceTableContent)
		{
			if (targetCell == null || sourceTableContent == null)
				return;

			// The source table is loaded into a temporary cell that is released in the finally
			// block after rendering.
			var sourceCell = CellUtils.GetCell(sourceTableContent);
			try
			{
				// The source cell's config tells HiddenEngineeringDataReader where to read the
				// data; the renderer then writes that data into targetCell.
				var config = HiddenEngineeringConfigUtils.Get(sourceCell);
				var data = HiddenEngineeringDataReader.Read(sourceCell, config);
				HiddenEngineeringRenderer.Render(targetCell, data);
			}
			finally
			{
				CellUtils.Release(sourceCell);
			}
		}

		/// <summary>
		/// 将所选隐蔽工程底稿表格保存本次选择的验收表格
		/// </summary>
		private void SaveHiddenEngineeringTemplateSetting(InfoModel sourceInfo, byte[] sourceTableContent, string templateId, string templateName)
		{
			// A missing source, missing table content or empty template id makes the method return
			// without saving anything.
			if (sourceInfo == null || sourceTableContent == null || string.IsNullOrEmpty(templateId))
				return;

			var sourceCell = CellUtils.GetCell(sourceTableContent);
			try
			{
				var config = HiddenEngineeringConfigUtils.Get(sourceCell);
				// The new id and name replace the old config values and are stored back into the
				// cell before it is serialized.
				config.TemplateId = templateId;
				config.TemplateName = templateName;
				HiddenEngineeringConfigUtils.Save(sourceCell, config);

				// The updated cell is saved as the node's Table file, so the next run on this node
				// preselects this template.
				_commandSender.Send(new SaveFileDataCommand()
				{
					InfoId = sourceInfo.Id,
					FileData = CellUtils.GetContent(sourceCell),
					CellFileType = InfoCellFileType.Table
				});
			}
			finally
			{
				CellUtils.Release(sourceCell);
			}
		}
	}
}
