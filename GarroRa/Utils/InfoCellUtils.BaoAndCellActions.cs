/*
 * Builds BaoYan cells for a batch of tree nodes and creates the key-down, double-click and edit
 * delegates that are attached to a cell control. Every read goes through
 * ICommandSender.SendAndGetResult and every change through Send, so the class keeps no state of
 * its own. CreateBao gathers its lookup data on the calling thread and shows the table dialog
 * through invokeForm. If the dialog returns OK, it runs a progress task that reuses one cell to
 * build each node's BaoYan file. In the double-click action, handler helpers are tried in a fixed
 * order, and the first one that returns true ends the event.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading;
using System.Windows.Forms;

using AxCELL50LibU;
using NPOI.HSSF.Util;
using NPOI.SS.Formula.Functions;
using NortaNia;
using NortaNia.Model;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using BraroRia;
using BraroRia.BaoYan;
using BraroRia.Commands.Common;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using BraroRia.Links;
using LinkModel = BraroRia.Links.LinkModel;

using WelvoZo.Models;
using GarroRa.Commands;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Common;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms.Common;
using GarroRa.Models;

namespace GarroRa.Utils
{
	static partial class InfoCellUtils
	{
		/// <summary>
		/// Gathers the names, the BaoYan table list, the user's own BYD tables and the default id,
		/// then opens the selection dialog. The dialog's CellContent becomes the template for every
		/// node in nodes. nodes must not be empty, because the progress task ends by passing
		/// nodes[nodes.Count - 1] to buildedCallback. mbNodeInfo.NodeType is read directly on the
		/// first line, so mbNodeInfo must be present.
		/// </summary>
		private static void CreateBao(Form invokeForm,
		                              ICommandSender commandSender,
		                              ILogFactory logFactory,
		                              List<TreeNode> nodes, XFunc<InfoModel, TreeNode> getNodeInfoFunc,
		                              Action<TreeNode> buildedCallback,
		                              IUnitProjectSettingAccess unitProjectSettingAccess,
		                              UniteMbNodeModel mbNodeInfo, string firstPratName,
		                              DateTime? firstDate)
		{
			// The part name handed to the dialog is empty for node types where IsBuZhiXiang holds;
			// otherwise it is the first part name.
			string bydInfoPartName =
					IsBuZhiXiang(mbNodeInfo.NodeType) ? string.Empty : firstPratName;
			string bydInfoFbfxName = mbNodeInfo?.TableName;
			string bydOriginalTableName = mbNodeInfo?.Title;
			// Each BaoYan table becomes a non-folder entry whose Id and Title are both its Title.
			// Its cell bytes are fetched only when the dialog calls GetCellFunc, not up front.
			var baoTables = commandSender
				.SendAndGetResult<DbModel, GetDbDataCommand>(
					new GetDbDataCommand(),
					m => m.ReturnData).BaoYanTables;
			// A null node list is replaced with an empty list, so the dialog always gets a list.
			var selfBYDTables = commandSender.SendAndGetResult<List<BaoYanDanModel>,
					GetOrLoadNodesCommand>(
					new GetOrLoadNodesCommand(),
					m => m.ReturnNodes) ??
				(new List<BaoYanDanModel>());
			var defaultId = commandSender.SendAndGetResult<string, GetDefaultBydCommand>
					(new GetDefaultBydCommand(), m => m.ReturnTableId);
			// Everything from here on, including starting the progress task, runs inside this
			// Invoke callback on the form's thread.
			invokeForm.Invoke(() =>
			{
				// The settings read and save callbacks go through unitProjectSettingAccess. When
				// it is null, reads give null and saves do nothing.
				using (var dialog = new SelectTableForBYDDialog(commandSender, logFactory,
				       bydInfoFbfxName, bydInfoPartName,
				       bydOriginalTableName, firstDate,
				       baoTables.Mapping(m => new SelectTableModel()
				       {
					       Id = m.Title,
					       ParentId = null,
					       IsFolder = false,
					       Title = m.Title,
					       GetCellFunc = () =>
					       {
						       return commandSender
							       .SendAndGetResult<byte[],
								       GetMbCellDataCommand>(
								       new GetMbCellDataCommand()
								       {
									       CellInfoId = m.CellInfoId
								       }, m2 => m2.ReturnCellData);
					       }
				       }),
				       selfBYDTables,
				       key => unitProjectSettingAccess?.GetItem(key),
				       (key, value) => unitProjectSettingAccess?.SaveItem(key, value),
				       defaultId))
				{
					dialog.StartPosition = FormStartPosition.CenterParent;
					if (dialog.ShowDialog(invokeForm) == DialogResult.OK)
					{
						// The chosen template bytes are captured once and reloaded into the shared
						// cell for every node.
						byte[] bydCellContent = dialog.ReturnResult.CellContent;
						// Settings are read once before the loop, so the fill flags and fonts are
						// the same for the whole batch.
						var userSettings = commandSender
							.SendAndGetResult<GetSettingsCommand.Setting,
								GetSettingsCommand>(new GetSettingsCommand(),
								m => m.ReturnSetting);
						//创建进度条创建报验单
						ProgressTaskForm.Start(
							"生成报验单",
							true,
							(progressReport, checkCancel, form) =>
							{
								progressReport.Invoke(-1, "");
								// A single cell object is reused for each node. It is loaded first
								// with the node's Table file and then overwritten with the
								// template. It is released only after the loop completes or
								// breaks.
								var cell = CellUtils.GetCell(null);
								int finishedNodes = 0;
								int totalNodeCount = nodes.Count;
								foreach (var node in nodes)
								{
									// Cancelling here breaks out of the loop, so the cell is still
									// released and buildedCallback still runs.
									if (checkCancel.Invoke()) break; //检测是否需要取消操作
									var info = getNodeInfoFunc.Invoke(node);
									//更新报验单
									var mbNodeInfo2 = commandSender.SendAndGetResult
										<UniteMbNodeModel, GetUniteMbNodeCommand>(
											new GetUniteMbNodeCommand()
												{ MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
											m => m.ReturnInfo);
									// A node whose template node cannot be resolved is skipped
									// without being counted. In that case the final progress stays
									// below the total, for example 3/4.
									if (mbNodeInfo2 == null) continue;
									DateTime? baoYanDateInfo;
									var copyToBaoYanVarDic =
										new Dictionary<string, string>();
									// The node's own Table cell supplies both the BaoYan date and
									// the values of the variables in _copyToBaoYanVarNames. It has
									// to be read before the template replaces the cell content.
									var topCellContent = commandSender
										.SendAndGetResult<byte[], GetInfoCellDataCommand>(
											new GetInfoCellDataCommand()
												{ CellFileType = InfoCellFileType.Table, InfoId = info.Id },
											m => m.ReturnCellData);
									if (topCellContent != null)
									{
										CellUtils.SetContent(cell, topCellContent);
										baoYanDateInfo =
											LinkUtils.GetBaoYanDate(cell);
										foreach (var varName in _copyToBaoYanVarNames)
										{
											var varValue =
												CellUtils.GetStringVarContent(
													cell, varName);
											// Only non-empty values are kept. If a name repeats in
											// the list, its later value overwrites the earlier
											// one.
											if (!string.IsNullOrEmpty(varValue))
											{
												if (copyToBaoYanVarDic.ContainsKey(
												    varName))
													copyToBaoYanVarDic[varName] =
														varValue;
												else
													copyToBaoYanVarDic.Add(varName,
														varValue);
											}
										}
									}
									else
									{
										// Without a Table file there is no date and no copied
										// variable, so the date fill and the second save further
										// down are skipped.
										baoYanDateInfo =null;
									}

									// Loading the template replaces the whole cell. The copied
									// values are then written back into variables of the same
									// names.
									CellUtils.SetContent(cell, bydCellContent);
									foreach (var keyValue in copyToBaoYanVarDic)
									{
										CellUtils.SetStringVarContent(cell,
											keyValue.Key,
											keyValue.Value);
									}

									// Both settings are read from the template cell. If either one
									// is missing, defaults are built from the cell using the
									// batch-wide part and fbfx names. Each missing setting costs
									// one command. If the result's property is null, that setting
									// stays null.
									BydTableNameDataSettings
										bydTableNameDataSettings = BydTableNameDataSettings
											.GetBaoYanSettingFromCell(cell);
									BydWorkNameDataSettings
										bydWorkNameDataSettings = BydWorkNameDataSettings
											.GetBaoYanSettingFromCell(cell);
									if (bydTableNameDataSettings == null)
									{
										var data = commandSender
											.SendAndGetResult<
												CreateBydDefaultDataSettingsViaDataCommand.
												ResultModel,
												CreateBydDefaultDataSettingsViaDataCommand>(
												new CreateBydDefaultDataSettingsViaDataCommand()
												{
													ParamModel =
														new CreateBydDefaultDataSettingsViaDataCommand.
															DefaultDataFromParm()
														{
															Cell = cell,
															PartNameFromInfo = bydInfoPartName,
															FbfxNameFromInfo = bydInfoFbfxName
														},
												}, m => m.ReturnResult);
										if (data.BydTableNameDataSettings != null)
											bydTableNameDataSettings = data
												.BydTableNameDataSettings;
									}

									if (bydWorkNameDataSettings == null)
									{
										var data = commandSender
											.SendAndGetResult<
												CreateBydDefaultDataSettingsViaDataCommand.
												ResultModel,
												CreateBydDefaultDataSettingsViaDataCommand>(
												new CreateBydDefaultDataSettingsViaDataCommand()
												{
													ParamModel =
														new CreateBydDefaultDataSettingsViaDataCommand.
															DefaultDataFromParm()
														{
															Cell = cell,
															PartNameFromInfo = bydInfoPartName,
															FbfxNameFromInfo = bydInfoFbfxName
														}
												}, m => m.ReturnResult);
										if (data.BydWorkNameDataSettings != null)
											bydWorkNameDataSettings = data
												.BydWorkNameDataSettings;
									}

									// The part name here is per node: empty for IsBuZhiXiang node
									// types, otherwise info.Title. The fbfx callbacks use this
									// node's own template node (mbNodeInfo2), not the mbNodeInfo
									// that was passed in.
									commandSender
										.Send(new FillInfoForCreatePrimaryTableCommand()
										{
											Cell = cell,
											PartName =
												IsBuZhiXiang(
													mbNodeInfo2.NodeType)
													? string.Empty
													: info.Title,
											GetProjectInfoFbfxBuZiName = () =>
											{
												return commandSender
													.SendAndGetResult<string,
														GetFbfxNameCommand>(
														new GetFbfxNameCommand()
														{
															 MbNodeId = mbNodeInfo2.Id,OfficialMb = mbNodeInfo2.OfficialMb
														},
														m => m.ReturnName);
											},
											GetProjectInfoFbfxName =
												() => mbNodeInfo2?.TableName,
											GetProjectInfoFbfxNumber = () =>
												mbNodeInfo2
													?.TableNumber
										});
									// The serial number and current-time fills happen only when
									// the matching user setting is on.
									if (userSettings.AutoFillTableNumber)
										commandSender.Send(
											new FillSerialNumberCommand()
											{
												Cell = cell,
												SerialNumber = info.SerialNumber
											});
									if (userSettings.AutoFillCurrentDataTime)
										commandSender.Send(
											new FillDateTimeCommand()
											{
												Cell = cell
											});
									// The BaoYan date comes only from this node's Table cell, read
									// earlier.
									if (baoYanDateInfo != null)
										commandSender.Send(
											new FillBaoYanDateTimeCommand()
											{
												Cell = cell,
												DateTime = baoYanDateInfo.Value
											});
									// Fonts are updated when either the table font or the user
									// font is set.
									if (!string.IsNullOrEmpty(userSettings.TableFont) ||
									    !string.IsNullOrEmpty(userSettings.UserFont))
										BizUtils.UpdateCellFont(cell,
											userSettings.TableFont,
											userSettings.UserFont);
									// The settings defaults are overwritten with this node's table
									// and part names and saved back into the cell. This happens
									// before FillBydInfoCommand, which receives the updated
									// models.
									if (bydTableNameDataSettings != null)
									{
										bydTableNameDataSettings.TableNameDefault =
											mbNodeInfo2
												?.TableName;
										bydTableNameDataSettings
											?.ResaveThisBaoYanSettings2Cell(cell);
									}

									if (bydWorkNameDataSettings != null)
									{
										bydWorkNameDataSettings.TableNameDefault =
											mbNodeInfo2
												?.TableName;
										bydWorkNameDataSettings.PartNameDefault =
											IsBuZhiXiang(mbNodeInfo2.NodeType)
												? string.Empty
												: info.Title;
										bydWorkNameDataSettings
											?.ResaveThisBaoYanSettings2Cell(cell);
									}

									commandSender
										.Send(new FillBydInfoCommand()
										{
											Cell = cell,
											BydWorkNameDataSettingsModel =
												bydWorkNameDataSettings,
											BydTableNameDataSettingsModel =
												bydTableNameDataSettings,
											FillTableTitle = true,
											TableTitle = mbNodeInfo2?.Title
										});
									commandSender
										.Send(new FillPartNameCommand()
										{
											Cell = cell,
											PartName = info.Title
										});
									// The filled cell is stored as this info's BaoYan file.
									commandSender
										.Send(new SaveFileDataCommand()
										{
											InfoId = info.Id,
											FileData =
												CellUtils.GetContent(cell),
											CellFileType = InfoCellFileType.BaoYan
										});
									// info.BaoYanCellFileId is the value held before the save
									// above. When it was set and a date was found, the stored
									// BaoYan file is read back and the date fill is run again on
									// it.
									if (info.BaoYanCellFileId != null &&
									    baoYanDateInfo != null)
									{
										var topCellContent2 = commandSender
											.SendAndGetResult<byte[],
												GetInfoCellDataCommand>(
												new GetInfoCellDataCommand()
												{
													InfoId = info.Id,
													CellFileType =
														InfoCellFileType.BaoYan
												}, m => m.ReturnCellData);
										if (topCellContent2 != null)
										{
											CellUtils.SetContent(cell,
												topCellContent2);
											var replaceAmount = commandSender.
												SendAndGetResult
												<int,
													FillBaoYanDateTimeCommand>(
													new
														FillBaoYanDateTimeCommand()
													{
														Cell = cell,
														DateTime =
															baoYanDateInfo
																.Value
													},
													m => m
														.ReturnFillAmount);
											// A second save happens only when the date fill
											// reports at least one replacement. A result of 0
											// leaves the first save as it is.
											if (replaceAmount > 0)
											{
												commandSender.Send(
													new SaveFileDataCommand()
													{
														InfoId = info.Id,
														FileData =
															CellUtils.GetContent(cell),
														CellFileType =
															InfoCellFileType.BaoYan
													});
											}

											// Cancelling at this point returns from the task body
											// immediately, so the code after the loop does not run
											// for this path.
											if (checkCancel.Invoke()) return; //检测是否需要取消操作
										}
									}

									// The tree node is scrolled into view through the form's
									// Invoke. Progress shows the finished and total counts, for
									// example "2/5".
									invokeForm.Invoke(() => { node.EnsureVisible(); });
									finishedNodes++;
									progressReport.Invoke(
										NumberUtils.GetPercentage(finishedNodes,
											totalNodeCount),
										$"{finishedNodes}/{totalNodeCount}");
								}

								CellUtils.Release(cell);
								// The callback always receives the last node in the list, even
								// when the loop broke early or skipped nodes.
								buildedCallback?.Invoke(nodes[nodes.Count - 1]);
							},
							null,
							null,
							null,
							logFactory?.Create(nameof(CreateBao)),
							500
						);
					}
				}
			});
		}

		/// <summary>
		/// 条目回车上方键事件
		/// </summary>
		public static XAction<AxCell, KeyDownEventModel> CreateKeyDownAction(
			Form form,
			ICommandSender commandSender,
			bool handlePartCellEdit = true
		)
		{
			// Handlers are tried in order. First, when handlePartCellEdit is set and the current
			// cell has a link, the part-cell handler runs; if it returns true, the key press ends
			// there.
			XAction<AxCell, KeyDownEventModel> action =
				(cell, key) =>
				{
					CellPosition currentPosition = CellUtils.GetCurrentPosition(cell);
					if (handlePartCellEdit)
					{
						LinkModel cellLinkModel = LinkUtils.GetCellLinkModel(cell, currentPosition);
						if (cellLinkModel != null)
						{
							if (HandlerCellEditForPart(form, commandSender, cell, currentPosition,
							    cellLinkModel))
								return;
						}
					}

					// App settings are fetched on every key press, before the key code is checked.
					var appSetting = commandSender
						.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>
							(new GetSettingsCommand(), m => m.ReturnSetting);
					// Delete (46) or Backspace (8). The short delay on a worker thread lets the
					// cell apply the edit before the statistics are recalculated from it on the
					// form thread.
					if (key.KeyCode == 46 || key.KeyCode == 8)
						ThreadUtils.QueueUserWorkItem(() =>
						{
							Thread.Sleep(100);
							form.Invoke(() =>
							{
								commandSender.Send(new UpdateRandomStatInfoCommand(cell,
									appSetting.AveragePassRateDecimalDigits));
								commandSender.Send(new UpdatePZHGLCommand(cell,
									appSetting.AveragePassRateDecimalDigits));
							});
						}, null);

					// For any key other than Delete or Backspace, if any of the three Jian kinds
					// is present, all three are fetched. They are passed to the amount edit
					// handler together with the current cell text.
					if (key.KeyCode != 46 && key.KeyCode != 8) //删除事件标记线绑定
					{
						if (BraroRia.Jians.JianUnity.JianUtils.IsJian(cell) ||
						    JianTFUtils.IsJian(cell) ||
						    JianGDUtils.IsJian(cell))
						{
							var jian = BraroRia.Jians.JianUnity.JianUtils.GetJian(cell);
							var jianTF = JianTFUtils.GetJian(cell);
							var jianGD = JianGDUtils.GetJian(cell);
							if (HandlerJianProjectAmountEdit(form, commandSender, jian, jianTF,
							    jianGD, cell, currentPosition, CellUtils.GetCellString(cell, currentPosition)))
								return;
						}
					}
				};
			return action;
		}

		/// <summary>
		/// 单元格双击事件
		/// </summary>
		public
			static XAction<AxCell, CellPosition> CreateDoubleClickCellAction(
				Form form,
				ICommandSender commandSender, InfoModel info,
				IUnitProjectSettingAccess unitProjectSettingAccess,
				bool handlePartCellEdit = true,
				XFunc<string> getTableNameFunc = null,
				XFunc<string> getPartNameFunc = null)
		{
			// The default name functions query the template node each time they are called, so
			// they follow info.MbNodeId as it is when the event fires.
			if (getTableNameFunc == null)
				getTableNameFunc = () =>
				{
					var mbNodeInfo = commandSender
						.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>
							(new GetUniteMbNodeCommand()
								{ MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
								m => m.ReturnInfo);
					string title = mbNodeInfo?.TableName;
					return title;
				};
			if (getPartNameFunc == null)
				getPartNameFunc = () =>
				{
					var mbNodeInfo = commandSender
						.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>
							(new GetUniteMbNodeCommand()
								{ MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
								m => m.ReturnInfo);
					// The part name is empty for IsBuZhiXiang node types and info.Title otherwise,
					// matching the rule used in CreateBao.
					string title = IsBuZhiXiang(mbNodeInfo.NodeType) ? string.Empty : info.Title;
					return title;
				};
			// Cells whose input type is Normal are ignored. For linked cells, handlers run in this
			// order: part, table name, work name, auto-fill. Next come the two Jian handlers, then
			// the date handler, then note-based filtering. The first handler that returns true
			// stops the chain.
			XAction<AxCell, CellPosition> action =
				(cell, position) =>
				{
					if (CellUtils.GetInputType(cell, position.Sheet, position.Col, position.Row) ==
					    InputType.Normal) return;
					LinkModel cellLinkModel = LinkUtils.GetCellLinkModel(cell, position);
					if (cellLinkModel != null)
					{
						if (handlePartCellEdit)
						{
							if (HandlerCellEditForPart(form, commandSender, cell, position,
							    cellLinkModel))
								return;
						}

						if (HandlerCellEditForBaoYuanTableName2(form, commandSender,
						    getTableNameFunc,
						    getPartNameFunc,
						    cell, position, cellLinkModel))
							return;
						if (HandlerCellEditForBaoYuanWorkName2(form, commandSender,
						    getTableNameFunc,
						    getPartNameFunc,
						    cell, position, cellLinkModel))
							return;
						if (HandlerCellEditForAutoFillLink(form, commandSender, cell, position,
						    cellLinkModel))
							return;
					}

					if (BraroRia.Jians.JianUnity.JianUtils.IsJian(cell) ||
					    JianTFUtils.IsJian(cell) ||
					    JianGDUtils.IsJian(cell))
					{
						var jian = BraroRia.Jians.JianUnity.JianUtils.GetJian(cell);
						var jianTF = JianTFUtils.GetJian(cell);
						var jianGD = JianGDUtils.GetJian(cell);
						if (HandlerJianMutipleCapacity(form, commandSender, jian, jianTF, jianGD,
						    cell, position,
						    () => commandSender
							    .SendAndGetResult<UniteMbNodeModel,
								    GetUniteMbNodeCommand>
								    (new GetUniteMbNodeCommand()
									    { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb },
									    m =>
										    m
											    .ReturnInfo)))
						{
							// After a successful capacity edit, the cell is reset with the default
							// content stored under the "b101" setting before returning.
							SetCellDefaultContent(commandSender, unitProjectSettingAccess, cell,
								"b101");
							return;
						}

						if (HandlerJianProjectAmountEdit(form, commandSender, jian, jianTF, jianGD,
						    cell, position, CellUtils.GetCellString(cell, position)))
							return;
					}

					// The link model is read again at the same position and passed to the date
					// handler as is, which may be null.
					var cellLinkModel2 = LinkUtils.GetCellLinkModel(cell, position);
					if (HandlerCellEditForDate(form, commandSender, cell, position,
					    cellLinkModel2))
						return;
					// Notes that are empty, auto-fill tags or invalid codes stop here. Notes
					// starting with "f" also stop, as do notes starting with "e" unless they start
					// with "e7". For example, "e71" continues and "e12" stops.
					if (string.IsNullOrEmpty(cellLinkModel2?.Note)) return;
					if (LinkCodes.AutoFillTagIds.Contains(cellLinkModel2.Note)) return;

					if (LinkCodes.InvalidCodes.Contains(cellLinkModel2.Note)) return;
					if (cellLinkModel2.Note.StartsWith("e") && !cellLinkModel2.Note.StartsWith("e7"))
						return;
					if (cellLinkModel2.Note.StartsWith("f")) return;
					// If the info-number handler does not take the note, the cell falls through to
					// link content selection.
					if (HandlerCellForInfoNumber(form, unitProjectSettingAccess, commandSender,
					    info, cell, position,
					    cellLinkModel2))
						return;
					HandlerCellForLinkContentSelect(form, unitProjectSettingAccess, commandSender,
						cell, position, cellLinkModel2);
				};

			return action;
		}
	
		/// <summary>
		/// Returns an edit action whose whole body is wrapped in a try block. Any exception is
		/// passed to log, when one is given, and is not rethrown.
		/// </summary>
		public static Action<AxCell> CreateEditCellAction(
			IUnitProjectSettingAccess unitProjectSettingAccess,
			InfoModel info,
			ICommandSender commandSender, ILog log = null)
		{
			Action<AxCell> action =
				cell =>
				{
                    try
                    {
						//更新状态
                        UpdateZhanGuiState(commandSender, info, unitProjectSettingAccess, log, true);
					
                        
                        if (cell == null) return;
                        //是否禁用(检测主表和小项)
                        var state = commandSender.SendAndGetResult<int, GetHasUploadToZhanGuiCommand>(new GetHasUploadToZhanGuiCommand() { InfoId = info.Id, SelectBigInfo = true }, m => m.ReturnData);
                        var state2 = commandSender.SendAndGetResult<int,GetHasUploadToZhanGuiCommand>(new GetHasUploadToZhanGuiCommand() { InfoId = info.SourceInfoId ?? info.Id, SelectBigInfo = false }, m => m.ReturnData);
                        // Editing is allowed only when neither state is 1 or 2. For example, state
                        // 0 with state2 equal to 2 locks the statistics.
                        bool allowEdit = state != 1 && state != 2 && state2 != 1 && state2 != 2;
						//从引用表里读取单元格
						if (info.IsFolder)
						{
							//文件夹要设置一下警告
							var dateTime = commandSender
								.SendAndGetResult<string,
									GetFileFolderLastUploadTimeCommand>(
									new GetFileFolderLastUploadTimeCommand()
									{
										FileFolderId = info.Id
									}, m => m.ReturnTime);
							// A folder only gets its wgetdate variable set, to the formatted last
							// upload time or to empty, and then returns without touching the
							// statistics. A time string that cannot be parsed throws, and the
							// exception is logged by the catch below.
							if (!string.IsNullOrEmpty(dateTime))
							{
								string timeStr = DateTime.Parse(dateTime)
									.ToString("yyyy年MM月dd日HH时mm分");
								CellUtils.SetStringVarContent(
									cell,
									"wgetdate", timeStr);
							}
							else
							{
								CellUtils.SetStringVarContent(
									cell,
									"wgetdate", string.Empty);
							}

							return;
						}

						var originId =
							commandSender.SendAndGetResult<string,
								GetOriginalIdFromCopyInfoCommand>(
								new GetOriginalIdFromCopyInfoCommand()
								{
									CopyInfoId = info.SourceInfoId
								}, m => m.ReturnData);
						var originInfo =
							string.IsNullOrEmpty(originId)
								? null
								: commandSender
									.SendAndGetResult<InfoModel, GetInfoCommand2>(
										new GetInfoCommand2()
										{
											Id = originId
										}, m => m.ReturnInfo);
						var settings = commandSender.SendAndGetResult<GetSettingsCommand.Setting,
							GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
						var config = ProjectExtendUtils.GetUniteProjectConfigForLoadInfo(
							commandSender, info.ProjectId);
						// sendinfo is filled only when all three hold: the info has a BaoYan file,
						// is not marked HasCopy, and has a TableId (null counts as 0) equal to the
						// project's PiFaiTableId.
						if (info.BaoYanCellFileId != null && !info.HasCopy &&
						    (info.TableId ?? 0) == config.PiFaiTableId)
						{
							var topCellContent =
								commandSender.SendAndGetResult<byte[], GetBaoyanCellDataCommand>(
									new GetBaoyanCellDataCommand()
									{
										InfoId = info.Id
									}, m => m.ReturnCellData);
							if (topCellContent != null)
							{
								string thisBaoYanDate =
									BizUtils.GetBaoyanCellDate(info.Id, topCellContent);
								// If the BaoYan cell holds no date, the date taken from the file
								// name is stored as Ticks text. If there is none, sendinfo is set
								// to empty.
								if (string.IsNullOrEmpty(thisBaoYanDate))
								{
									DateTime? dtime = BizUtils.GetDateFromBaoyanFileName(cell, info);
									thisBaoYanDate = dtime == null
										? string.Empty
										: $"{dtime.Value.Ticks}";
								}

								CellUtils.SetStringVarContent(cell, "sendinfo",
									thisBaoYanDate);
							}
							else
							{
								// Without BaoYan cell data, the stored extend text is used
								// instead. Text that does not parse leaves sendinfo untouched.
								var baoYanSentDate = commandSender.SendAndGetResult<string,
									GetExtendTextDataCommand>(new GetExtendTextDataCommand()
								{
									 InfoId = info.Id,ExtendName = ExtendTextKeys.BaoYanDate
								}, m => m.ReturnText);
								if (!string.IsNullOrEmpty(baoYanSentDate))
								{
									if (DateTime.TryParse(baoYanSentDate, out DateTime dt))
									{
										CellUtils.SetStringVarContent(cell, "sendinfo", $"{dt.Ticks}");
									}
								}
							}
						}
					
						// allowEdit chooses between recalculating the random statistics and
						// unlocking them. The UpdatePZHGLCommand runs in both cases.
						if (allowEdit)
							commandSender.Send(new UpdateRandomStatInfoCommand(cell,
								settings.AveragePassRateDecimalDigits));
						else
							commandSender.Send(new UnlockRandomStatInfoCommand(cell));

						commandSender.Send(new UpdatePZHGLCommand(cell,
							settings.AveragePassRateDecimalDigits));
					
						// Link content variables are set only for non-copy infos. Each disabled
						// value is looked up through GetDisableContentByConfig by link code.
						if (!info.IsCopy)
						{
							commandSender.Send(new SetLinkContentVarsCommand(cell,
								configDisable => GetDisableContentByConfig(configDisable, info, log,
									unitProjectSettingAccess, commandSender), allowEdit));
						}
					}
					catch (Exception e)
					{
						log?.Error(e);
					}
				};
			return action;
		}

		/// <summary>
		/// 从服务端更新项（及其复制来源项）的提交状态到本地
		/// </summary>
		private static void UpdateZhanGuiState(ICommandSender commandSender, InfoModel info,
			IUnitProjectSettingAccess unitProjectSettingAccess, ILog log, bool includeSource)
		{
			// The id list always contains info.Id. The source id is added only when includeSource
			// is true, it has a value, and it differs from Id.
			var infoIds = new List<long> { info.Id };
			if (includeSource && info.SourceInfoId.HasValue && info.SourceInfoId.Value != info.Id)
				infoIds.Add(info.SourceInfoId.Value);
			// The command object is itself the result. A null result or a null state map ends the
			// method without sending anything.
			var states = commandSender
				.SendAndGetResult<GarroRa.Commands.Apis.Info.GetInfoStateCommand, GarroRa.Commands.Apis.Info.GetInfoStateCommand>(
					new GarroRa.Commands.Apis.Info.GetInfoStateCommand() { infoIds = infoIds }, m => m)
				?.infoIdsAndStates;
			if (states == null) return;
			foreach (var state in states)
			{
				// Each returned id and state pair is written back locally with its own command.
				commandSender.Send(new UpdateInfoStateCommand() { InfoId = state.Key, State = state.Value });
			}
		}

		/// <summary>
		/// 链接在单位工程设置中的内容（第一行）；没有设置时为null
		/// </summary>
		private static string GetDisableContentByConfig(string linkCode, InfoModel info, ILog log,
			IUnitProjectSettingAccess unitProjectSettingAccess, ICommandSender commandSender)
		{
			// The stored text is split on CR and LF characters separately, and empty pieces are
			// dropped, so the result is the first non-empty line. For example, "A\r\nB" gives "A".
			// A null access object or a missing item gives null.
			return unitProjectSettingAccess?.GetItem(linkCode)
				?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
				.ElementAtOrDefault(0);
		}
	}
}
