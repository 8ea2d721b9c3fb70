/*
 * Lets the WBS tree reorder its nodes, find and select nodes by record id, and pull inspection
 * pass rates out of quality evaluation tables for upload. Reordering swaps sort numbers between
 * neighbouring siblings, sends the new numbers with UpdateInfoSortNosWbsCommand inside a progress
 * task, and then moves the tree node on the UI thread. ExtractInspectionResultAndSendToServer
 * resets four shared fields and then starts WorkWithoutResult, which fills them. WorkWithoutResult
 * keeps the evaluation tables, scans each table's grid for the item number, check item and pass
 * rate columns, and sends the rows it accepts in batches of ten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using BraroRia.GongLus;
using BraroRia.Links;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.MeasuredProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;

namespace GarroRa.FormWbs1
{
	/// <summary>
	///   质量检验表
	/// </summary>
	public partial class WbsForm : Form, ICommandHandler<RefreshCommand>,
		ICommandHandler<SearchCommand>,
		ICommandHandler<PrintCommand>,
		ICommandHandler<GetQrCodeContentCommand>,
		ICommandHandler<ShowWbstwoSelectorCommand>,
		ICommandHandler<ShowWbsthreeSelectorCommand>,
		ICommandHandler<ExportSummaryCommand>,  //导出综合表
		ICommandHandler<ExportCommand>,//导出单位工程信息
		ICommandHandler<OpenUnitProjectInfoCommand>,//打开单位工程信息窗口
		IEventHandler<UpdateInfoStateEvent>
	{
		/// <summary>
		/// Swaps sort numbers with the previous sibling. Both numbers are read before the progress
		/// task starts, so the command sends the swapped pair. Example: previous 3 and current 4
		/// send {prev: 4, current: 3}. The local models are then swapped to match, and the node is
		/// moved through Invoke because the tree control belongs to the UI thread.
		/// </summary>
		private void MoveUp93()
		{
			var prevWbsNode = WbsTreeView.SelectedNode?.PrevNode?.Tag as InfoModel;
			// Nothing happens for the first sibling or for a sibling whose tag is not an
			// InfoModel.
			if (prevWbsNode == null)
			{
				return;
			}
			var prevSortNo = prevWbsNode.SortNo;

			var currentNode = WbsTreeView.SelectedNode;
			var currentWbsNode = currentNode.Tag as InfoModel;
			if (currentWbsNode == null)
			{
				return;
			}
			var currentSortNo = currentWbsNode.SortNo;

			var name = currentWbsNode.Title;
			ProgressTaskForm.Start(name + "上移", false,
			   (progressReport, checkCancel, f) =>
			   {
				   _commandSender.Send(new UpdateInfoSortNosWbsCommand
				   {
					   UnitProjectId = _projectId,
					   InfoIdAndSortNos = new Dictionary<long, int>()
									.AddItem(prevWbsNode.Id, currentSortNo)
									.AddItem(currentWbsNode.Id, prevSortNo)
									.ToDictionary(),
				   });

				   // 交换排序号
				   var t = currentWbsNode.SortNo;
				   currentWbsNode.SortNo = prevWbsNode.SortNo;
				   prevWbsNode.SortNo = t;

				   this.Invoke(delegate
				   {
					   Utils.TreeNodeUtils.MoveUp(currentNode);
				   });
			   });
		}

		private void MoveDown()
		{
			// Stops when the selected node has no following sibling or its tag is not an
			// InfoModel.
			var nextWbsNode = WbsTreeView.SelectedNode?.NextNode?.Tag as InfoModel;
			if (nextWbsNode == null)
			{
				return;
			}
			var nextSortNo = nextWbsNode.SortNo;

			var prevWbsNode = WbsTreeView.SelectedNode?.PrevNode?.Tag as InfoModel;
			if (prevWbsNode == null)
			{
				return;
			}
			var prevSortNo = prevWbsNode.SortNo;

			var currentNode = WbsTreeView.SelectedNode;
			var currentWbsNode = currentNode.Tag as InfoModel;
			if (currentWbsNode == null)
			{
				return;
			}
			var currentSortNo = currentWbsNode.SortNo;

			var name = currentWbsNode.Title;
			ProgressTaskForm.Start(name + "</br>下移", false,
			   (progressReport, checkCancel, f) =>
			   {
				   _commandSender.Send(new UpdateInfoSortNosWbsCommand
				   {
					   UnitProjectId = _projectId,
					   InfoIdAndSortNos = new Dictionary<long, int>()
								.AddItem(prevWbsNode.Id, currentSortNo)
								.AddItem(currentWbsNode.Id, prevSortNo)
								.AddItem(nextWbsNode.Id, nextSortNo)
								.ToDictionary(),
				   });

				   // 交换排序号
				   var t = currentWbsNode.SortNo;
				   currentWbsNode.SortNo = prevWbsNode.SortNo;
				   prevWbsNode.SortNo = t;

				   this.Invoke(delegate
				   {
					   Utils.TreeNodeUtils.MoveUp(currentNode);
				   });
			   });
		}

		/// <summary>
		/// 按排序映射对树节点排序，并回写排序号
		/// </summary>
		private List<TreeNode> SortNodesByOrder<T>(IEnumerable<TreeNode> nodes, Dictionary<long, int> orderMap) where T : class
		{
			// Each key is computed once per node, and that call also writes the mapped sort number
			// back to the item. ToList forces the writes to happen. Nodes missing from the map get
			// int.MaxValue, so they sort last and keep their relative order.
			return nodes.OrderBy(node =>
			{
				var item = node.Tag as T;
				var itemId = GetItemId(item);
				var sortNo = orderMap.ContainsKey(itemId) ? orderMap[itemId] : int.MaxValue;
				SetItemSortNo(item, sortNo, node);
				return sortNo;
			}).ToList();
		}

		#region 实现ICommandHandler接口

		/// <summary>
		/// 获取需要发送差异化的属性值。
		/// </summary>
		/// <param name="sendItems"></param>
		/// <returns></returns>
		private IEnumerable<KeyValuePair<string, string>> GetSendValue(List<List<string>> sendItems)
		{
			// Keys are numbered from 1 and values are comma-joined. Example: [["a","b"],["c"]]
			// yields nodeProperty_1="a,b" and nodeProperty_2="c". The sequence is lazy and is
			// built again on each enumeration.
			var index = 1;
			foreach (var item in sendItems)
			{
				var value = string.Join(",", item);
				yield return new KeyValuePair<string, string>("nodeProperty_" + index, value);
				index++;
			}
		}
		#endregion

		#region 搜索--定位

		/// <summary>
		/// 定位到指定树节点
		/// </summary>
		/// <param name="info"></param>
		private void TrackTreeNode(InfoModel info)
		{
			// Flattens every WbsNodeModel in the tree together with its descendants. Takes the
			// first model whose Infos contain the record, then finds that model's tree node by
			// key, searching all levels.
			var wbsNode = ListExtensions.FirstOrDefault(this.WbsTreeView.GetAllNodes().Where(m => m.Tag is WbsNodeModel).Select(m => m.Tag as WbsNodeModel)
				.SelectMany(GetWbsModels)
				.Where(m => m.Infos.Exists(n => n.Id == info.Id))
				.Select(m => ListExtensions.FirstOrDefault(this.WbsTreeView.Nodes.Find(GetWbsNodeId(m), true))));

			if (wbsNode != null)
			{
				// Invoke runs the expand on the UI thread that owns the tree.
				this.Invoke(delegate
				{
					wbsNode.EnsureVisible();
					wbsNode.Expand();
				});
			}
			else
			{
				// Blocks the calling thread for 500 ms before searching for a node keyed by the
				// record id itself. That node is then scrolled into view and selected rather than
				// expanded.
				Thread.CurrentThread.Join(500);
				var node = ListExtensions.FirstOrDefault(this.WbsTreeView.Nodes.Find(info.Id.ToString(), true));
				if (node != null)
				{
					this.Invoke(delegate
					{
						node.EnsureVisible();
						this.WbsTreeView.SetCurrentNode(node, true);
					});
				}
			}
		}

		/// <summary>
		/// 取得子节点
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		private static IEnumerable<WbsNodeModel> GetWbsModels(WbsNodeModel model)
		{
			// Yields the model first and then its descendants depth-first. Null Children count as
			// no children.
			yield return model;
			foreach (var m in model.Children ?? new List<WbsNodeModel>())
			{
				foreach (var m2 in GetWbsModels(m))
				{
					yield return m2;
				}
			}
		}
		#endregion

		private enum InspectionResultRowKind
		{
			Unknown = 0,
			Measured = 1,
			Deviation = 2
		}

		private enum NodeProcessState
		{
			Idle = 0,// 空闲状态
			Processing = 1,// 处理中，但节点文本未更新
			UpdatingText = 2// 正在更新节点文本
		}

		void ICommandHandler<OpenUnitProjectInfoCommand>.Handle(OpenUnitProjectInfoCommand command)
		{
			// 定位到单位工程中指定的资料节点
			var node = ListExtensions.FirstOrDefault(WbsTreeView.Nodes.Find(GetInfoNodeId(command.InfoId), true));
			// An id with no matching node leaves the selection unchanged.
			if (node != null) this.Invoke(() => WbsTreeView.SetCurrentNode(node, true));
		}

		private void ExtractInspectionResultAndSendToServer()
		{
			// A record-table node adds only its own record. Any other selection collects the
			// records of every selected model. An empty result aborts before the shared lists are
			// reset.
			var info = this.WbsTreeView.SelectedSingleItem().GetInfo(0);
			if (info == null)
			{
				return;
			}
			infoModels = new List<InfoModel>();
			if (this.WbsTreeView.SelectedSingleItem().Tag is InfoModel)//如果是表格类型，说明是从表树过来的
			{
				infoModels.Add(info);
			}
			else //如果是caltype，说明是从wbs树过来的，此时还需要获取表格类型
			{
				infoModels = this.WbsTreeView.SelectedModels().GetInfos();
			}

			if (infoModels.Count <= 0)
			{
				return;
			}
			// These lists are recreated before each run because WorkWithoutResult appends to them
			// and reads them from the progress task.
			list_measuredproject_add = new List<MeasuredProjectModel>();
			success_id = new List<long>();
			error_id = new List<string>();
			ProgressTaskForm.Start("提取和发送任务", false, WorkWithoutResult);
		}

		/// <summary>
		/// State shared between ExtractInspectionResultAndSendToServer and WorkWithoutResult: the
		/// input records, the accepted rows, and the ids that were processed or failed.
		/// </summary>
		private List<InfoModel> infoModels;
		private List<MeasuredProjectModel> list_measuredproject_add;
		private List<long> success_id;
		private List<string> error_id;

		private void WorkWithoutResult(XAction<int, string> progressReport, XFunc<bool> checkCancel, Form f)
			{
				// Keeps only records whose template title contains "评定表". For each kept record it
				// stores the template table name with "质量检验评定表" stripped, and this becomes the
				// suffix of FenXiangProject. n0 is then reset to the kept count, so progress
				// counts only these records.
				int n = 0, n0 = infoModels.Count;
				//筛选出需要处理的表格，表格名称
				List<InfoModel> list_xinfoModels = new List<InfoModel>();
				Dictionary<string, string> dictionary_realtablename = new Dictionary<string, string>(); // 存储 ID 和 表格名称 的映射
				foreach (var infoModel in infoModels)
				{
					//第一步依据infoModel.MbNodeId，获取模板对象  模板对象名称
					var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand { NodeId = infoModel.MbNodeId }, (GetMbNodeCommand cmd) => cmd.ReturnNode);
					if (mbNode.Title.Contains("评定表"))
					{
						list_xinfoModels.Add(infoModel);
						string tableName = mbNode.TableName.Replace("质量检验评定表", ""); // 简化的表名称
						if (!dictionary_realtablename.ContainsKey(infoModel.Id.ToString()))
						{
							dictionary_realtablename.Add(infoModel.Id.ToString(), tableName); // 存储 ID 和 表格名称 的映射
						}
					}
				}
				n0 = list_xinfoModels.Count;
				foreach (var infoModel in list_xinfoModels)
				{
					var ss = "";
					var ssp = "";
					try
					{
						// Any exception while loading or parsing one table is caught below, and
						// the table's id goes into error_id. The remaining tables are still
						// processed.
						var fileData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand { InfoId = infoModel.Id, CellFileType = InfoCellFileType.Table }, (GetInfoCellDataCommand cmd) => cmd.ReturnCellData);
						var cell = CellUtils.GetCell(fileData);

						List<LinkModel> linkModels = LinkUtils.GetCellLinkModels(cell);//获取节点模板参数

						//对于每一个linkMode进行遍历
						foreach (var linkModel in linkModels)
						{
							// The cells linked under these two notes supply the FenBu and FenXiang
							// text. The first link with each note wins, and the text stays empty
							// if no link carries the note.
							if (linkModel.Note.Trim() == "b1118".Trim())
							{
								var cellPosition = linkModel.Position; //从linkModel提取cellPosition
								ss = CellUtils.GetCellString(cell, cellPosition);
								break; // 找到匹配的 Note，退出循环
							}
						}
						foreach (var linkModel in linkModels)
						{
							if (linkModel.Note.Trim() == "b1119".Trim())
							{
								var cellPosition = linkModel.Position; //从linkModel提取cellPosition
								ssp = CellUtils.GetCellString(cell, cellPosition);
								break; // 找到匹配的 Note，退出循环
							}
						}
						//下面开始数据提取
						try
						{
							int x1 = -1, x2 = -1, x3 = -1, startRow = -1;
							//试验表格一般内容在首页 前20行里
							int cx_rows = cell.GetRows(0);
							int cx_cols = cell.GetCols(0);
							// Scans up to 20 rows by 50 columns. Once found, each header column is
							// kept, so the three headers may sit on different rows. startRow is
							// the first row by which all three have been seen. GetCellString takes
							// column, row and sheet in that order.
							for (int t1 = 1; t1 <= Math.Min(cx_rows, 20); t1++)   //寻找 项次 检查项目 合格率
							{
								for (int t2 = 1; t2 <= Math.Min(cx_cols, 50); t2++)
								{
									string s = cell.GetCellString(t2, t1, 0);
									if (string.IsNullOrEmpty(s))
										continue;
									if (s.Contains("项次") && x1 == -1) x1 = t2;
									if (s.Contains("检查项目") && x2 == -1) x2 = t2;
									if ((s.Contains("合格率") || s.Contains("合格率（%）")) && x3 == -1) x3 = t2;
								}
								if (x1 != -1 && x2 != -1 && x3 != -1)
								{
									startRow = t1;
									break;
								}
							}
							// A table without all three headers skips to the next record. The cell
							// is still released by the finally block, but the id is not added to
							// success_id and no progress is reported.
							if (startRow == -1)
								continue;
							//需要确定的数据包括 检查项次、检查项目、合格率 存储至数据库  
							int nameCol = x2, rateCol = x2;
							int mergedStartCol = 0, mergedStartRow = 0, mergedEndCol = 0, mergedEndRow = 0;

							// If the check-item header is merged across columns, the names are
							// read from the header column through the merge end. Example: a header
							// spanning columns 3–6 makes each row's name from columns 3 to 6.
							cell.GetMergeRange(nameCol, startRow, ref mergedStartCol, ref mergedStartRow, ref mergedEndCol, ref mergedEndRow);
							if (mergedStartCol > 0 && mergedEndCol >= mergedStartCol)
								rateCol = mergedEndCol;

							var pingdingBiao = GongLuUtils.GetPingDingBiao(cell, false);
							var pingdingBiaoProjects = pingdingBiao?.Projects;


							int dataSortNo = 1; // 从1开始连续排序
							string currentProjectNo = "";
							for (int row = startRow + 1; row <= cx_rows; ++row)
							{
								//先提取项次
								string itemNo = cell.GetCellString(x1, row, 0);
								// Blank item numbers fall back to the top-left cell of their
								// merge, and then to the last number seen. Example: a "1" merged
								// over three rows gives all three rows the number "1".
								if (string.IsNullOrEmpty(itemNo))
								{
									cell.GetMergeRange(x1, row, ref mergedStartCol, ref mergedStartRow, ref mergedEndCol, ref mergedEndRow);
									if (mergedStartCol > 0 && mergedStartRow > 0)
										itemNo = cell.GetCellString(mergedStartCol, mergedStartRow, 0);
								}
								if (!string.IsNullOrEmpty(itemNo))
									currentProjectNo = itemNo;
								else
									itemNo = currentProjectNo;

								//再提取检测项目
								string itemName = "";
								// 第一步：按行号匹配PingDingBiaoProject
								PingDingBiaoProject matchedProject = pingdingBiaoProjects?.Find(x => x.Position.Row == row);
								// A project from the parsed evaluation table on the same row
								// supplies the name directly.
								if (matchedProject != null)
								{
									// 直接匹配成功
									itemName = matchedProject.Name;
								}
								else
								{
									// 第二步：若匹配不到，则遍历检查项目所在列，拼接字符串
									for (int col2 = nameCol; col2 <= rateCol; col2++)
									{
										var cellText = cell.GetCellString(col2, row, 0);
										if (string.IsNullOrEmpty(cellText))
										{
											cell.GetMergeRange(col2, row, ref mergedStartCol, ref mergedStartRow, ref mergedEndCol, ref mergedEndRow);
											if (mergedStartCol > 0 && mergedStartRow > 0)
												cellText = cell.GetCellString(mergedStartCol, mergedStartRow, 0).Replace("△", "");
										}
										if (!string.IsNullOrEmpty(cellText))
										{
											//修正逻辑： 防止文本重复叠加
											cellText = cellText.Trim();
											// Each non-empty piece of cell text is trimmed and
											// appended with a space unless the name already
											// contains it. Example: "压实度", "压实度", "代表值" becomes
											// "压实度 代表值".
											if (itemName != "" && !itemName.Contains(cellText)) itemName += " ";
											if (!itemName.Contains(cellText)) itemName += cellText;
										}
									}
								}
								// 提取合格率
								var passRateStr = cell.GetCellString(x3, row, 0);
								if (string.IsNullOrEmpty(passRateStr))
								{
									cell.GetMergeRange(x3, row, ref mergedStartCol, ref mergedStartRow, ref mergedEndCol, ref mergedEndRow);
									if (mergedStartCol > 0 && mergedStartRow > 0)
										passRateStr = cell.GetCellString(mergedStartCol, mergedStartRow, 0);
								}
								// "95%" becomes "95", which parses to 95 below.
								passRateStr = passRateStr?.Replace("%", "").Trim();

								if (!string.IsNullOrEmpty(itemName) || !string.IsNullOrEmpty(passRateStr))//只要其中内容有一个有值就进行
								{
									// 默认值设置
									bool matched = false;
									int weight = 1;//默认非关键项
									string name = itemName;
									decimal passRate = 0;

									//核心数据清理区
									string normalizedItemName = (itemName ?? string.Empty)
									.Replace("\r", "")
									.Replace("\n", "")
									.Replace(" ", "");

									// A row is saved only when its pass rate parses and it is
									// matched. With projects, a match needs the same item number
									// and names that contain each other; failing that, a non-empty
									// cell name is enough. Without projects, a valid rate is
									// enough.
									bool isPassRateValid = !string.IsNullOrEmpty(passRateStr) && decimal.TryParse(passRateStr, out passRate);
									if (pingdingBiaoProjects != null && pingdingBiaoProjects.Count > 0)
									{
										// 匹配No
										var item = pingdingBiaoProjects.Find(p => !string.IsNullOrEmpty(p.No) && itemNo?.Trim() == p.No.Trim() &&
											!string.IsNullOrEmpty(p.Name) && (normalizedItemName.Contains(p.Name) || p.Name.Contains(normalizedItemName)));
										if (item != null)
										{
											matched = true;
											if (!string.IsNullOrEmpty(item.Name))
											{
												name = item.Name; // 这个是数据库中的名称
											}
											// Weight is 2 when the item number contains "△",
											// otherwise 1.
											weight = (itemNo?.Contains("△") ?? (item.No != null && item.No.Contains("△"))) ? 2 : 1;
										}
										else if (isPassRateValid && !string.IsNullOrEmpty(itemName))
										{
											// No匹配不到
											name = itemName;
											matched = true;
											//本例中使用itemNo来判定
											weight = itemNo?.Contains("△") ?? false ? 2 : 1;
										}
									}
									else
									{
										// pingdingBiaoProjects为空或不存在，只要合格率有效，认为合格
										if (isPassRateValid)
										{
											matched = true;
											//本例中使用itemNo来判定
											weight = (itemNo?.Contains("△") ?? false) ? 2 : 1;
										}
									}
									// 保存提取到的有效数据，要求matched=true以及合格率有效
									if (matched && isPassRateValid)
									{
										// SortNo counts only saved rows and restarts at 1 for each
										// table.
										var tableName = "";
										dictionary_realtablename.TryGetValue(infoModel.Id.ToString(),out tableName);
										list_measuredproject_add.Add(new MeasuredProjectModel()
										{
											InfoId = infoModel.Id,
											FenBuProject = ss,
											FenXiangProject = ssp + "-" + tableName,
											MeasuredItem = name,
											MeasuredPassRate = passRate,
											Weight = weight,
											SortNo = dataSortNo++
										});
									}
								}
							}
							success_id.Add(infoModel.Id);
							n += 1;
							// Extraction fills 0–80 %. Example: the third of four tables reports
							// 3*80/4 = 60.
							var prog = n * 80 / n0;
							progressReport(prog, $"提取中 {n}/{n0}");
						}
						finally
						{
							NortaNia.CellUtils.ReleaseCellToPool(cell);
						}
					}
					catch (Exception)
					{
						//提取错误记录下来
						error_id.Add(infoModel.Id.ToString());
					}
				}
				// total is the batch count rounded up. Example: 25 rows gives batches of 10, 10
				// and 5, reported as 86, 93 and 100 by integer division of 20 per batch count.
				var total = (list_measuredproject_add.Count + 9) / 10;
				int n_add = 0;
				if (list_measuredproject_add.Count > 0)
				{
					//每10条发送一次
					for (int i = 0; i < list_measuredproject_add.Count; i += 10)
					{
						var batch = list_measuredproject_add.GetRange(i, Math.Min(10, list_measuredproject_add.Count - i));
						_commandSender.Send(new AddBatchMeasuredProjectCommand
						{
							list = batch
						});
						n_add += 1;
						var prog = 80 + n_add * 20 / Math.Max(1, total);
						progressReport(prog, $"发送中 {n_add}/{total}");
					}
				}
				// 100 is reported even when nothing was extracted.
				progressReport.Invoke(100, "完成");
			}
	}
}
