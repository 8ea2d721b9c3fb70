/*
 * Pastes copied parts, tables and folder contents into the WBS tree. Each copied table's cell data
 * is fetched through _commandSender and loaded into one AxCell borrowed from the CellUtils pool.
 * FillPrimaryCell and FillGongLuLink then refill it with the target's name, serial number and
 * dates, and the result is read back and sent in a create command. The four paste methods share
 * one sequence: resolve the unit-project settings near the target node, borrow the cell, run the
 * loop inside LoadingTaskForm.Start with cancellation and progress text, and hand the cell back to
 * the pool in both the completion and the exception callback. Tree nodes for the created records
 * are added through this.Invoke after each create command returns.
 */
using AxCELL50LibU;
using NPOI.SS.Formula;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using BraroRia.Formulas;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using CreateInfoCommand = GarroRa.Commands2.Wbs1Datas.CreateInfoCommand;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
	public partial class WbsForm
	{
		/// <summary>
		/// Creates one new part under the process node for each copied part, numbering the new
		/// parts after the node's existing parts and rebuilding each copied table against the
		/// target. node.Tag must be a WbsNodeModel, otherwise the cast throws.
		/// </summary>
		private void PasteParts(
			TreeNode node, List<PartModel> copyingParts)
		{
			WbsNodeModel wbsNode = (WbsNodeModel)node.Tag;
			// A node counts as a process node when it carries a ProcessCode or its Code is a key
			// of WbsProcesses. Any other node is rejected with a BizException before any command
			// is sent.
			bool isWbsNode = !string.IsNullOrEmpty(wbsNode.ProcessCode)
					|| _mbDataSet.WbsProcesses.ContainsKey(wbsNode.Code);
			if (isWbsNode == false)
			{
				throw new BizException("请选择工序节点进行粘贴");
			}

			List<PartModel> existParts = _commandSender.SendAndGetResult(
				new GetPartByWbsCommand { WbsCode = wbsNode.Code },
				m => m.ReturnParts);

			// New serial numbers continue after the highest existing one; a null query result
			// starts them after 0.
			int maxSerialNumber = existParts == null
				? 0 : existParts.XMax(m => m.SerialNumber);

			// 获取附近的单位工程配置
			string nearUPSettingWbsCode = GetNearUnitProjectSettingWbsCode(node);
			IUnitProjectSettingAccess unitProjectSettingAccess = CreateUnitProjectSettingAccess(nearUPSettingWbsCode);

			WbsNodeModel parentWbsNode = null;
			if (node.Parent != null)
			{
				parentWbsNode = (WbsNodeModel)node.Parent.Tag;
			}

			// For a node with a ProcessCode the part is named after the parent node, falling back
			// to the node's own name when there is no parent or the parent has no name. This name
			// also becomes Pile, PilePart and every table Title.
			string toPartName;
			if (!string.IsNullOrEmpty(wbsNode.ProcessCode))
			{
				toPartName = parentWbsNode?.Name ?? wbsNode.Name;
			}
			else
			{
				toPartName = wbsNode.Name;
			}

			// The same cell is reused for every table in the loop, and SetContent replaces its
			// contents each time, so it only ever holds the table being rebuilt. The completion
			// and exception callbacks passed to Start both return it to the pool.
			AxCell cell = CellUtils.GetCellFromPool();

			LoadingTaskForm.Start("粘贴...", true, (progressReport, checkCancel, f) =>
			{
				for (int i = 0; i < copyingParts.Count; ++i)
				{
					// Cancelling stops before the next part; parts already created stay in the
					// store and in the tree.
					if (checkCancel())
						return;

					PartModel part = copyingParts[i];
					// Example: with an existing maximum of 3 and three copied parts, i = 0, 1, 2
					// gives serial numbers 4, 5, 6.
					int serialNumber = maxSerialNumber + i + 1;
					// The new part keeps the source part's construct, construct-end and check
					// dates, but takes its name, codes and process from the target node.
					var createPartCommand = new CreatePartCommand
					{
						Name = toPartName,
						SerialNumber = serialNumber,
						ParentWbsCode = parentWbsNode?.Code,
						ParentWbsName = parentWbsNode?.Name,
						ProcessCode = wbsNode.ProcessCode,
						ProcessName = wbsNode.ProcessName,
						WbsCode = wbsNode.Code,
						WbsName = wbsNode.Name,
						Pile = toPartName, // 设置成目标的节点名称
						PilePart = toPartName, // 设置成目标的节点名称
						ConstructDate = part.ConstructDate,
						ConstructEndDate = part.ConstructEndDate,
						CheckDate = part.CheckDate,
						Infos = new List<CreateInfoModel>(),
					};

					List<InfoModel> sourceInfos = new List<InfoModel>();
					if (part.Infos.Count > 0)
					{
						// Infos is replaced by a sorted list only when it has entries. An empty
						// Infos leaves sourceInfos empty, and the part is then created without
						// tables.
						sourceInfos = part.Infos.OrderBy(m => m.SortNo, true);
					}

					foreach (var info in sourceInfos)
					{
						var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == info.MbNodeId);
						// Tables whose MbNodeId is not in the loaded _mbDataSet.MbNodes are
						// skipped and are not carried into the new part.
						if (mbNode == null) continue;
						var uniteMbNode = _commandSender.SendAndGetResult(
							new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
							m => m.ReturnInfo);

						byte[] tableCellData = _commandSender.SendAndGetResult(
							new GetInfoCellDataCommand
							{
								InfoId = info.Id,
								CellFileType = InfoCellFileType.Table,
							},
							m => m.ReturnCellData);

						CellUtils.SetContent(cell, tableCellData);

						bool isSetCindex = true;
						RandomFillingRangeType? randomType = default(RandomFillingRangeType);
						// The table is refilled with the new part's serial number and name, so the
						// copy shows the target's numbering rather than the source's.
						FillPrimaryCell(cell, uniteMbNode, serialNumber, toPartName, isSetCindex,
							unitProjectSettingAccess, randomType);

						bool setFillCondition = true;
						bool forceCover = true;
						// Pile, PilePart and dates are taken from createPartCommand, meaning the
						// target name and the source part's dates.
						FillGongLuLink(cell,
							createPartCommand.Pile, createPartCommand.PilePart,
							createPartCommand.ConstructDate, createPartCommand.ConstructEndDate, createPartCommand.CheckDate,
							setFillCondition, forceCover);

						// The date is read after both fills, so it reflects the refilled cell, and
						// the content is read back in that same state for storage.
						DateTime? baoyanDate = GetCellBaoYanDate(cell);
						byte[] tableCellData2 = CellUtils.GetContent(cell);

						createPartCommand.Infos.Add(new CreateInfoModel
						{
							Title = toPartName,
							SortNo = info.SortNo,
							BaYanDate = baoyanDate,
							MbNodeId = mbNode.Id,
							TableCellData = tableCellData2,
							BaoYanCellData = null,
							YuanShiCellData = null,
						});
					}


					// The part and all of its rebuilt tables are created by a single command, and
					// the returned newPart is what the tree node is built from.
					PartModel newPart = _commandSender.SendAndGetResult(
						createPartCommand,
						m => m.ReturnPart);

					// 记录见证单元
					AppendHadPartWbsCodes(newPart);

					this.Invoke(() =>
					{
						TreeNode partNode = CreatePartNode(newPart);

						// 插入到第一个工序节点前面，没有工序节点则追加到末尾
						int insertIndex = -1;
						// Finds the first child whose Tag is a WbsNodeModel, leaving insertIndex
						// at -1 when there is none. For example, children [part, part, process]
						// give index 2, so the new part lands after the existing parts.
						for (int j = 0; j < node.Nodes.Count; ++j)
						{
							var childNode = node.Nodes[j];
							if (childNode.Tag is WbsNodeModel)
							{
								insertIndex = j;
								break;
							}
						}

						if (insertIndex == -1)
						{
							node.Nodes.Add(partNode);
						}
						else
						{
							node.Nodes.Insert(insertIndex, partNode);
						}

						// 记录粘贴的数据
						AppendHadPartWbsCodes(newPart);

						node.Expand();

						// Info nodes are built from the infos returned in newPart and sorted by
						// SortNo with the same call as the source. The first of them is selected
						// when there are any.
						var infos = newPart.Infos.OrderBy(m => m.SortNo, true);
						foreach (var info in infos)
						{
							TreeNode infoNode = CreateInfoNode(info);
							partNode.Nodes.Add(infoNode);
						}

						partNode.Expand();
						partNode.EnsureVisible();

						if (partNode.Nodes.Count > 0)
						{
							WbsTreeView.SetCurrentNode(partNode.Nodes[0], true);

						}

					});

					// Progress counts from 1, e.g. 2/5 after the second of five parts.
					progressReport($"粘贴 {i + 1}/{copyingParts.Count}");
				}
			},
			f => CellUtils.ReleaseCellToPool(cell),
			(ex, f) => CellUtils.ReleaseCellToPool(cell));
		}


		/// <summary>
		/// 粘贴表格到工序下
		/// </summary>
		/// <param name="node"></param>
		/// <param name="infos"></param>
		private void PasteInfos(
			TreeNode node, List<InfoModel> infos)
		{
			// node.Tag must be a PartModel. Each pasted table is rebuilt with that part's serial
			// number, name, pile fields and dates, and is added to the part by its own create
			// command.
			PartModel part = (PartModel)node.Tag;

			// 获取附近的单位工程配置
			string nearUPSettingWbsCode = GetNearUnitProjectSettingWbsCode(node);
			IUnitProjectSettingAccess unitProjectSettingAccess = CreateUnitProjectSettingAccess(nearUPSettingWbsCode);

			AxCell cell = CellUtils.GetCellFromPool();

			LoadingTaskForm.Start("粘贴...", true, (progressReport, checkCancel, f) =>
			{
				for (int i = 0; i < infos.Count; ++i)
				{
					if (checkCancel())
						return;

					InfoModel info = infos[i];
					
					var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == info.MbNodeId);
					if (mbNode == null) continue;
					var uniteMbNode = _commandSender.SendAndGetResult(
						new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId,  OfficialMb = info.OfficialMb },
						m => m.ReturnInfo);

					byte[] tableCellData = _commandSender.SendAndGetResult(
						new GetInfoCellDataCommand
						{
							InfoId = info.Id,
							CellFileType = InfoCellFileType.Table,
						},
						m => m.ReturnCellData);

					CellUtils.SetContent(cell, tableCellData);

					bool isSetCindex = true;
					RandomFillingRangeType? randomType = default(RandomFillingRangeType);
					// Unlike PasteParts, the serial number and name come from the existing target
					// part rather than from a newly created one.
					FillPrimaryCell(cell, uniteMbNode, 
						part.SerialNumber,
						part.Name, 
						isSetCindex,
						unitProjectSettingAccess, randomType);

					bool setFillCondition = true;
					bool forceCover = true;
					FillGongLuLink(cell,
						part.Pile, part.PilePart,
						part.ConstructDate, part.ConstructEndDate, part.CheckDate,
						setFillCondition, forceCover);

					DateTime? baoyanDate = GetCellBaoYanDate(cell);
					byte[] tableCellData2 = CellUtils.GetContent(cell);

					// SortNo is computed from node by SearchMaxSortNo separately for every table,
					// not once before the loop.
					var newInfo = _commandSender.SendAndGetResult(
						new CreateInfoCommand
						{
							PartId = part.Id,
							Info = new CreateInfoModel
							{
								Title = part.Name,
								SortNo = SearchMaxSortNo(node),
								BaYanDate = baoyanDate,
								MbNodeId = mbNode.Id,
								TableCellData = tableCellData2,
								BaoYanCellData = null,
								YuanShiCellData = null,
							},
						},
						m => m.ReturnInfo);

					// The new table node is appended at the end of the part's children and then
					// selected, so the selection follows the last table pasted.
					this.Invoke(() =>
					{
						TreeNode infoNode = CreateInfoNode(newInfo);
						node.Nodes.Add(infoNode);
						node.Expand();
						infoNode.EnsureVisible();
						WbsTreeView.SetCurrentNode(infoNode, true);
					});

					progressReport($"粘贴 {i + 1}/{infos.Count}");
				}
			},
			f => CellUtils.ReleaseCellToPool(cell),
			(ex, f) => CellUtils.ReleaseCellToPool(cell));
		}

		/// <summary>
		/// 粘贴文件夹目录下的表格
		/// </summary>
		private void PasteFolderInfos(
			TreeNode node, List<InfoModel> infos)
		{
			// node.Tag must be a WbsNodeFolder. Tables are rebuilt using the folder's SortNo as
			// the serial number and its Name as the name.
			WbsNodeFolder wbsfolder		= (WbsNodeFolder)node.Tag;
			// 获取附近的单位工程配置
			string nearUPSettingWbsCode = GetNearUnitProjectSettingWbsCode(node);
			IUnitProjectSettingAccess unitProjectSettingAccess = CreateUnitProjectSettingAccess(nearUPSettingWbsCode);

			AxCell cell = CellUtils.GetCellFromPool();

			LoadingTaskForm.Start("粘贴...", true, (progressReport, checkCancel, f) =>
			{
				for (int i = 0; i < infos.Count; ++i)
				{
					if (checkCancel())
						return;

					InfoModel info = infos[i];

					var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == info.MbNodeId);
					var uniteMbNode = _commandSender.SendAndGetResult(
						new GetUniteMbNodeCommand { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
						m => m.ReturnInfo);

					// Cell data is fetched with the folder variant of the command, because the
					// source tables belong to a folder rather than to a part.
					byte[] tableCellData = _commandSender.SendAndGetResult(
						new GetFolderInfoCellDataCommand
						{
							InfoId = info.Id,
							CellFileType = InfoCellFileType.Table,
						},
						m => m.ReturnCellData);

					CellUtils.SetContent(cell, tableCellData);

					bool isSetCindex = true;
					RandomFillingRangeType? randomType = default(RandomFillingRangeType);
					FillPrimaryCell(cell, uniteMbNode,
						wbsfolder.SortNo,
						wbsfolder.Name,
						isSetCindex,
						unitProjectSettingAccess, randomType);

					bool setFillCondition = true;
					bool forceCover = true;
					// The folder name is used for both pile values, and no dates are passed.
					FillGongLuLink(cell,
						wbsfolder.Name, wbsfolder.Name,
						null, null, null,
						setFillCondition, forceCover);


					DateTime? baoyanDate = GetCellBaoYanDate(cell);
					byte[] tableCellData2 = CellUtils.GetContent(cell);

					// The table is attached to the folder through the folder's WbsCode and its Id
					// as WbsNodeId.
					var newInfo = _commandSender.SendAndGetResult(
						new CreateFolderInfoCommand
						{
							WbsCode = wbsfolder.WbsCode,
							WbsNodeId = wbsfolder.Id,
							Info = new CreateInfoModel
							{
								Title = wbsfolder.Name,
								SortNo = SearchMaxSortNo(node),
								BaYanDate = baoyanDate,
								MbNodeId = mbNode.Id,
								TableCellData = tableCellData2,
								BaoYanCellData = null,
								YuanShiCellData = null,
							},
						},
						m => m.ReturnInfo);

					this.Invoke(() =>
					{
						TreeNode infoNode = CreateInfoNode(newInfo);
						node.Nodes.Add(infoNode);
						node.Expand();
						infoNode.EnsureVisible();
						WbsTreeView.SetCurrentNode(infoNode, true);
					});

					progressReport($"粘贴 {i + 1}/{infos.Count}");
				}
			},
			f => CellUtils.ReleaseCellToPool(cell),
			(ex, f) => CellUtils.ReleaseCellToPool(cell));
		}

		/// <summary>
		/// Pastes the tables contained in the copied folders into the target folder. The folders
		/// themselves are not recreated, so every table ends up directly under node.
		/// </summary>
		private void PasteFolders(
			TreeNode node,
			List<WbsNodeFolder> folders) 
		{
			#region 粘贴的逻辑
			// A node without a Tag is ignored silently; a Tag of any type other than WbsNodeFolder
			// gets a warning notification instead.
			if (node.Tag == null) return;
			else if(node.Tag is WbsNodeFolder)
			{
				WbsNodeFolder targetFolder = (WbsNodeFolder)node.Tag;

				string nearUPSettingWbsCode = GetNearUnitProjectSettingWbsCode(node);
				IUnitProjectSettingAccess unitProjectSettingAccess = CreateUnitProjectSettingAccess(nearUPSettingWbsCode);

				AxCell cell = CellUtils.GetCellFromPool();

				LoadingTaskForm.Start("粘贴表格...", true, (progressReport, checkCancel, f) =>
				{
					// The total is counted first so that progress can read n out of all tables.
					// For example, folders with 3 and 2 tables give 1/5 through 5/5, and a folder
					// with null Infos counts as 0.
					int pasteCount = 0;
					foreach (WbsNodeFolder folder in folders)
					{
						pasteCount += folder.Infos?.Count ?? 0;
					}

					int n = 0;
					foreach (WbsNodeFolder folder in folders)
					{
						if (folder.Infos?.Count > 0)
						{
							foreach (InfoModel sourceInfo in folder.Infos)
							{
								if (checkCancel()) return;
								// n is advanced and reported before the template check, so a
								// skipped table still moves the progress count.
								n++;
								progressReport($"粘贴表格 {n}/{pasteCount}");
								var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == sourceInfo.MbNodeId);
								if (mbNode == null) continue;

								var uniteMbNode = _commandSender.SendAndGetResult(
									new GetUniteMbNodeCommand { MbNodeId = sourceInfo.MbNodeId, OfficialMb = sourceInfo.OfficialMb },
									m => m.ReturnInfo);

								byte[] primaryTableCellData = _commandSender.SendAndGetResult(
									new GetFolderInfoCellDataCommand
									{
										InfoId = sourceInfo.Id,
										CellFileType = InfoCellFileType.Table,
									},
									m => m.ReturnCellData);

								DateTime? baoyanDate;
								byte[] tableCellData;

								// When a source table has no cell data, the table is created
								// without data and keeps the source's BaoYanDate instead of one
								// read from the cell.
								if (primaryTableCellData != null)
								{
									CellUtils.SetContent(cell, primaryTableCellData);

									bool isSetCindex = true;
									RandomFillingRangeType? randomType = default(RandomFillingRangeType);
									FillPrimaryCell(cell, uniteMbNode, targetFolder.SortNo, targetFolder.Name, isSetCindex,
										unitProjectSettingAccess, randomType);

									bool setFillCondition = true;
									bool forceCover = true;
									FillGongLuLink(cell, targetFolder.Name, targetFolder.Name, null, null, null,
										setFillCondition, forceCover);

									baoyanDate = GetCellBaoYanDate(cell);
									tableCellData = CellUtils.GetContent(cell);
								}
								else
								{
									baoyanDate = sourceInfo.BaoYanDate;
									tableCellData = null;
								}

								// Unlike the other paste methods, the new table keeps the source
								// table's Title rather than taking the target's name.
								var newInfo = _commandSender.SendAndGetResult(
									new CreateFolderInfoCommand
									{
										WbsCode = targetFolder.WbsCode,
										WbsNodeId = targetFolder.Id,
										Info = new CreateInfoModel
										{
											Title = sourceInfo.Title,
											SortNo = SearchMaxSortNo(node),
											BaYanDate = baoyanDate,
											MbNodeId = mbNode.Id,
											TableCellData = tableCellData,
											BaoYanCellData = null,
											YuanShiCellData = null,
										},
									},
									m => m.ReturnInfo);

								// When the create command returns null, no tree node is added for
								// that table.
								if (newInfo != null)
								{
									this.Invoke(() =>
									{
										TreeNode infoNode = CreateInfoNode(newInfo);
										node.Nodes.Add(infoNode);
										node.Expand();
									});
								}
							}
						}
					}
				}, f => CellUtils.ReleaseCellToPool(cell),
				(ex, f) => CellUtils.ReleaseCellToPool(cell));

				// After Start returns, the target node is scrolled into view and its last child is
				// selected, provided it has any children.
				this.Invoke(() =>
				{
					if (node.Nodes.Count > 0)
					{
						node.EnsureVisible();
						WbsTreeView.SetCurrentNode(node.Nodes[node.Nodes.Count-1], true);
					}
				});
            }
            else
            {
				this._commandSender.Send(new ShowNotifyCommand { Content = "不支持在该节点类型下粘贴文件夹", IconType = IconType.Warning });
            }
			
			#endregion
		}
	}
}
