/*
 * Runs the unit project form's bulk actions on tree nodes: renumbering packages, replacing text
 * across selected tables, setting dates, exporting a PDF and checking a cell before submitting it
 * for signature. Each handler first collects nodes tagged with a model, then asks the user through
 * a dialog. Text replacement saves any open cell before a progress task starts. That task loads
 * each table, inspection form and acceptance record into one shared cell object. It saves only the
 * files that changed, then reselects each node on the UI thread so the editor reloads. All calls
 * to other parts go through _commandSender.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Links;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NumberUtils = SyroRex.Utils.NumberUtils;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;

namespace GarroRa.Forms
{
	public partial class UnitProjectForm :
		Form,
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
		ICommandHandler<Commands2.Commons.ExportCommand>,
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
		/// Renumbers the current package node and every sibling after it. The node list and the
		/// confirmed starting number are handed to RenumberPackageNodes.
		/// </summary>
		private void PackageReNumberMenuItem_Click(object sender, EventArgs e)
		{
			var treeNode = PackageTreeView.CurrentNode;
			// Only package nodes can be renumbered; any other selection does nothing.
			if (treeNode == null || !(treeNode.Tag is InfoPackageModel))
				return;

			var nodes = new List<TreeNode>();
			nodes.Add(treeNode);
			// NextNode walks siblings at the same level only. With siblings A, B, C, D and B
			// current, the list is B, C, D. Earlier siblings and child nodes are left out.
			var nextNode = treeNode.NextNode;
			while (nextNode != null)
			{
				nodes.Add(nextNode);
				nextNode = nextNode.NextNode;
			}

			int number;
			// The validator throws BizException for text that is not an integer, such as "abc",
			// and for values of 0 or below, such as "0" or "-3". The dialog starts at "1".
			using (var form = new EditTextDialog("重新编号", "起始编号", "1", value => { if (!int.TryParse(value, out var num)) throw new BizException("请输入整数"); if (num <= 0) throw new BizException("编号不能小于等于0"); }))
			{
				form.StartPosition = FormStartPosition.CenterParent;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					// The content is parsed a second time here, which relies on it having passed
					// the validator above.
					number = Convert.ToInt32(form.Content);
				}
				else
				{
					return;
				}
			}

			// The open info is closed only after OK, so cancelling the dialog leaves it untouched.
			_commandSender.Send(new CloseInfoCommand());

			RenumberPackageNodes(nodes, number);
		}
		
		/// <summary>
		/// Replaces text in the selected tables of the info tree. When a table changes, its title
		/// goes through the same replacement.
		/// </summary>
		private void ReplaceTextMenuItem_Click(object sender, EventArgs e)
		{
			var nodes = new List<TreeNode>();
			foreach (TreeNode treeNode in InfoTreeView.SelectedNodes)
			{
				if (treeNode.Tag is InfoModel)
				{
					nodes.Add(treeNode);
				}
			}

			// An empty selection throws before any dialog opens. The list is created above, so it
			// is never null here.
			if (nodes?.Count <= 0)
				throw new BizException("请先选择表格节点");

			// The saved keyword and replacement-text histories fill the dialog's choices.
			var words = _commandSender.SendAndGetResult<List<string>, GetReplaceKeywordsCommand>(new GetReplaceKeywordsCommand(), m => m.ReturnKeywordList);
			var texts = _commandSender.SendAndGetResult<List<string>, GetReplaceTextsCommand>(new GetReplaceTextsCommand(), m => m.ReturnTextList);

			string keywords;
			string replaceText;
			bool isExactMatch;
			using (var from = new TextReplaceForm(words, texts))
			{
				from.StartPosition = FormStartPosition.CenterParent;

				if (from.ShowDialog(this) == DialogResult.OK)
				{
					keywords = from.ReturnResult.Keywords;
					replaceText = from.ReturnResult.ReplaceText;
					isExactMatch = from.ReturnResult.IsExactMatch;

					//保存关键字
					_commandSender.Send(new AppendReplaceKeywordCommand
					{
						Keywords = keywords
					});
					// An empty replacement text is allowed and still runs, but it is not added to
					// the history.
					if (!string.IsNullOrEmpty(replaceText))
					{
						//保存"替换为"的内容
						_commandSender.Send(new AppendReplaceTextCommand
						{
							Text = replaceText
						});
					}
				}
				else
				{
					return;
				}
			}

			// The open table is saved first, so the replace reads its unsaved edits and the
			// reselect at the end does not save the old editor content over the replaced file.
			_commandSender.Send(new SaveCellIfOpenCommand());

			// The worker and the completion callback both capture replaceTotal, so the final
			// message shows the sum from every file.
			var replaceTotal = 0;
			
			// The progress worker reports progress, can be cancelled, and its cross-thread UI
			// changes go through Invoke.
			ProgressTaskForm.Start("替换表格内容", true, (progressReport, checkCancel, form) =>
			{
				var count = nodes.Count;
				var now = 0;

				progressReport(0, null);

				// One cell object is reused for every file. SetContent replaces what it holds
				// before each replacement pass.
				var cell = CellUtils.GetCell(null);

				foreach (var node in nodes)
				{
					var info = (InfoModel)node.Tag;

					now++;
					// The label shows position and running total. For the second of three nodes
					// after 7 replacements, it reads "2/3 替换7处".
					progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");

					#region 替换表页

					// The table page is loaded for every node. The other two file types load only
					// when their file id is set.
					var tableBytes = GetFileData(info.Id, InfoCellFileType.Table);
					CellUtils.SetContent(cell, tableBytes);
					var tableCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

					// Title and file are written only when something was replaced, so unchanged
					// tables are not rewritten.
					if (tableCount > 0)
					{
						//执行标题替换
						ReplaceTitle(node, keywords, isExactMatch, replaceText, newTitle =>
						{
							// The callback stores the new title, updates the model and redraws the
							// node text through Invoke.
							_commandSender.Send(new UpdateTitleCommand { Id = info.Id, Title = newTitle });
							info.Title = newTitle;
							this.Invoke(() =>
							{
								node.Text = GetInfoNodeText(info, false);
							});
						});

						SaveTableCell(info, CellUtils.GetContent(cell));

						replaceTotal += tableCount;
						progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
					}

					// A cancel check follows each file type, so a cancel stops the loop after the
					// file that is in progress.
					if (checkCancel())
						return;

					#endregion

					//是否有报验单
					if (info.BaoYanCellFileId != null)
					{
						#region 报验单

						var baoyanBytes = GetFileData(info.Id, InfoCellFileType.BaoYan);
						CellUtils.SetContent(cell, baoyanBytes);
						var baoyanCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

						if (baoyanCount > 0)
						{
							SaveBaoYanCell(info, CellUtils.GetContent(cell));

							replaceTotal += baoyanCount;
							progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
						}

						if (checkCancel())
							return;

						#endregion
					}

					//是否有施工验收记录
					if (info.YuanShiCellFileId != null)
					{
						#region 施工验收记录

						var yuanshiBytes = GetFileData(info.Id, InfoCellFileType.YuanShi);
						CellUtils.SetContent(cell, yuanshiBytes);
						var yuanshiCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

						if (yuanshiCount > 0)
						{
							SaveYuanShiCell(info, CellUtils.GetContent(cell));

							replaceTotal += yuanshiCount;
							progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
						}

						if (checkCancel())
							return;

						#endregion
					}

					//跳到该节点
					this.Invoke(() =>
					{
						//如果当前焦点所在表格跟刚才的一样，需要强制刷新
						if (InfoTreeView.CurrentNode == node)
						{
							// If the node is already current, it is cleared first, which forces
							// SetCurrentNode to reload it.
							InfoTreeView.SetCurrentNode(null, true);
						}

						InfoTreeView.SetCurrentNode(node, true);
						if (!InfoTreeView.Focused)
							InfoTreeView.Focus();
					});

				}

				// The shared cell is released once all nodes have been processed.
				CellUtils.Release(cell);

				progressReport(100, null);
			}, f =>
			{
				MessageBoxDialog.Show(f, $"替换完成，共替换了{replaceTotal}处。", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
			},
			null, null, _log, 500
			);
		}
		
		/// <summary>
		/// Replaces text in the package tree's selected tables, following the same flow as the info
		/// tree handler. It differs in two ways: titles are not replaced, and a missing inspection
		/// or acceptance file is skipped.
		/// </summary>
		private void PackageReplaceTextMenuItem_Click(object sender, EventArgs e)
		{
			var nodes = new List<TreeNode>();
			foreach (TreeNode treeNode in PackageTreeView.SelectedNodes)
			{
				if (treeNode.Tag is InfoModel)
				{
					nodes.Add(treeNode);
				}
			}

			if (nodes?.Count <= 0)
				throw new BizException("请先选择表格节点");

			var words = _commandSender.SendAndGetResult<List<string>, GetReplaceKeywordsCommand>(new GetReplaceKeywordsCommand(), m => m.ReturnKeywordList);
			var texts = _commandSender.SendAndGetResult<List<string>, GetReplaceTextsCommand>(new GetReplaceTextsCommand(), m => m.ReturnTextList);

			string keywords;
			string replaceText;
			bool isExactMatch;
			using (var from = new TextReplaceForm(words, texts))
			{
				from.StartPosition = FormStartPosition.CenterParent;

				if (from.ShowDialog(this) == DialogResult.OK)
				{
					keywords = from.ReturnResult.Keywords;
					replaceText = from.ReturnResult.ReplaceText;
					isExactMatch = from.ReturnResult.IsExactMatch;

					//保存关键字
					_commandSender.Send(new AppendReplaceKeywordCommand
					{
						Keywords = keywords
					});
					if (!string.IsNullOrEmpty(replaceText))
					{
						//保存"替换为"的内容
						_commandSender.Send(new AppendReplaceTextCommand
						{
							Text = replaceText
						});
					}
				}
				else
				{
					return;
				}
			}

			// As in the info tree handler, this saves the open cell before replacing so the
			// reselect does not write old editor content back.
			_commandSender.Send(new SaveCellIfOpenCommand());

			var replaceTotal = 0;

			ProgressTaskForm.Start("替换表格内容", true, (progressReport, checkCancel, form) =>
			{
				var count = nodes.Count;
				var now = 0;

				progressReport(0, null);

				var cell = CellUtils.GetCell(null);

				foreach (var node in nodes)
				{
					var info = (InfoModel)node.Tag;

					now++;
					progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");

					#region 替换表页

					var tableBytes = GetFileData(info.Id, InfoCellFileType.Table);
					CellUtils.SetContent(cell, tableBytes);
					var tableCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

					if (tableCount > 0)
					{
						SaveTableCell(info, CellUtils.GetContent(cell));

						replaceTotal += tableCount;
						progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
					}

					if (checkCancel())
						return;

					#endregion

					//是否有报验单
					if (info.BaoYanCellFileId != null)
					{
						#region 报验单

						var baoyanBytes = GetFileData(info.Id, InfoCellFileType.BaoYan);
						// Null bytes skip the whole section, including its cancel check.
						if (baoyanBytes != null)
						{
							CellUtils.SetContent(cell, baoyanBytes);
							var baoyanCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

							if (baoyanCount > 0)
							{
								SaveBaoYanCell(info, CellUtils.GetContent(cell));

								replaceTotal += baoyanCount;
								progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
							}

							if (checkCancel())
								return;
						}

						#endregion
					}

					//是否有施工验收记录
					if (info.YuanShiCellFileId != null)
					{
						#region 施工验收记录

						var yuanshiBytes = GetFileData(info.Id, InfoCellFileType.YuanShi);
						// Null bytes skip the whole section, including its cancel check.
						if (yuanshiBytes != null)
						{
							CellUtils.SetContent(cell, yuanshiBytes);
							var yuanshiCount = ReplaceCellText(cell, keywords, replaceText, isExactMatch);

							if (yuanshiCount > 0)
							{
								SaveYuanShiCell(info, CellUtils.GetContent(cell));

								replaceTotal += yuanshiCount;
								progressReport(NumberUtils.GetPercentage(now, count), $"{now}/{count} 替换{replaceTotal}处");
							}

							if (checkCancel())
								return;
						}

						#endregion
					}

					//跳到该节点
					this.Invoke(() =>
					{
						//如果当前焦点所在表格跟刚才的一样，需要强制刷新
						if (PackageTreeView.CurrentNode == node)
						{
							PackageTreeView.SetCurrentNode(null, true);
						}

						PackageTreeView.SetCurrentNode(node, true);
						if (!PackageTreeView.Focused)
							PackageTreeView.Focus();
					});
				}

				CellUtils.Release(cell);

				progressReport(100, null);
			}, f =>
			{
				MessageBoxDialog.Show(f, $"替换完成，共替换了{replaceTotal}处。", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
			},
			null, null, _log, 500
			);
		}

		
		/// <summary>
		/// Applies SetDate to the info tree's selected table nodes. The callback reselects each
		/// node that was handled.
		/// </summary>
		private void SetDateMenuItem_Click(object sender, EventArgs e)
		{
			var nodes = new List<TreeNode>();
			foreach (TreeNode treeNode in InfoTreeView.SelectedNodes)
			{
				if (treeNode.Tag is InfoModel)
				{
					nodes.Add(treeNode);
				}
			}

			SetDate(nodes, node =>
			{
				this.Invoke(() =>
				{
					// Find searches every level by node name. A node no longer in the tree is not
					// reselected.
					if (InfoTreeView.Nodes.Find(node.Name, true)?.Length > 0)
					{
						//如果当前焦点所在表格跟刚才的一样，需要强制刷新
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
		/// Works the same way as SetDateMenuItem_Click, but for the package tree's selection.
		/// </summary>
		private void PackageSetDateMenuItem_Click(object sender, EventArgs e)
		{
			var nodes = new List<TreeNode>();
			foreach (TreeNode treeNode in PackageTreeView.SelectedNodes)
			{
				if (treeNode.Tag is InfoModel)
				{
					nodes.Add(treeNode);
				}
			}

			SetDate(nodes, node =>
			{
				this.Invoke(() =>
				{
					// A node that Find no longer locates in the package tree is left unselected.
					if (PackageTreeView.Nodes.Find(node.Name, true)?.Length > 0)
					{
						//如果当前焦点所在表格跟刚才的一样，需要强制刷新
						if (PackageTreeView.CurrentNode == node)
						{
							PackageTreeView.SetCurrentNode(null, true);
						}

						PackageTreeView.SetCurrentNode(node, true);
					}
				});
			});
		}

		
		/// <summary>
		/// Exports the current table as a PDF after a licence check.
		/// </summary>
		private void ExportPdf_Click(object sender, EventArgs e)
		{
			#region 检测当前操作电脑是否是授权状态

			var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
			// A station that is not local and is on trial or expired stops here. A trial package
			// gets the "试用期间" caption; any other such state gets "软件过期".
			if (state.IsNotLocalAndTrialOrExpired)
			{
				var tipCaption = state.IsTrialPackage ? "试用期间" : "软件过期";
				new CannotPrintTipsDialog(tipCaption + "不能导出!").ShowDialog();
				return;
			}

			#endregion

			// Only the current node is exported, and only when it holds an InfoModel.
			var node = InfoTreeView.CurrentNode;

			if (node == null)
				return;

			if (!(node.Tag is InfoModel))
				return;

			var model = node.Tag as InfoModel;

			var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

			// The open cell is saved before export so that its unsaved edits are included.
			_commandSender.Send(new SaveCellIfOpenCommand());
			// The file name is the title with invalid characters removed. When AutoAddQrCodeToPdf
			// is on, the QR content joins the project id, unit project id and table id with "|";
			// otherwise it is null.
			_commandSender.Send(new ShowExportPdfCommand
			{
				DefaultName = PathUtils.ClearFileNameInvalidChars(model.Title),
				SigleColor = true,
				QrCodeContent = setting.AutoAddQrCodeToPdf ? $"{_projectId}|{_unitProject.Id}|{model.Id}" : null
			});
		}
		private void SubmitSignature_Click(object sender, EventArgs e)
		{
			//保存（如果已打开电子表格，则自动保存并关闭文档)，防止服务未启动的情况下出现错误
			_commandSender.Send(new SaveCellIfOpenCommand());

			// Model view mode submits from InfoTreeView, and package view submits from
			// PackageTreeView.
			MyTreeView treeView;
			if (_isMbViewMode)
				treeView = InfoTreeView;
			else
				treeView = PackageTreeView;

			SubmitInfo(treeView);
		}

		/// <summary>
		/// Decides whether a cell may be submitted. It returns true at once when the check finds
		/// neither an adjusted table nor content in a blank seal position. Otherwise it asks the
		/// user and returns true only on OK.
		/// </summary>
		private bool SubmitPrepare(MyTreeView myTreeView, TreeNode treeNode, AxCell cell)
		{
			bool isContinue = false;
			// The check returns flags and the position of the problem, shown to the user as (Col,
			// Row, Sheet).
			var checkResult = LinkUtils.CheckCellHasSkError(cell);
			if (checkResult.HasAdjust || checkResult.HasSkError)
			{
				isContinue = false;

				// When both flags are set, only the adjusted-table message is shown.
				if (checkResult.HasAdjust)
				{
					// Invoke runs the dialog synchronously on the UI thread, so isContinue is
					// already set when the method returns.
					this.Invoke(() =>
					{
						if (MessageBoxDialog.Show($"表格已被调整过({checkResult.HasErrorPosition.Col},{checkResult.HasErrorPosition.Row},{checkResult.HasErrorPosition.Sheet})，是否继续提交？", "错误(无法签章)", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
						{
							isContinue = true;
						}
						else
						{
							// On cancel, the node is selected again without forcing a reload, so
							// the user can fix the cell.
							myTreeView.SetCurrentNode(treeNode, false);
						}
					});

				}
				else if (checkResult.HasSkError)
				{
					this.Invoke(() =>
					{
						if (MessageBoxDialog.Show($"空白章位里有内容({checkResult.HasErrorPosition.Col},{checkResult.HasErrorPosition.Row},{checkResult.HasErrorPosition.Sheet})，是否继续提交？", "错误(无法签章)", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
						{
							isContinue = true;
						}
						else
						{
							// On cancel, the node is selected again without forcing a reload, so
							// the user can fix the cell.
							myTreeView.SetCurrentNode(treeNode, false);
						}
					});

				}
			}
			else
			{
				isContinue = true;
			}

			return isContinue;
		}
	}
}
