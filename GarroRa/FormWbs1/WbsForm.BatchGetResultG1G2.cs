/*
 * Batch-extracts inspection results for the currently selected tree node. It gathers the InfoModel
 * items under the node and keeps those whose template node title contains either of two
 * inspection-sheet markers. For each one it loads the cell table, groups every sheet by item
 * number and reads the measured, design and check columns, whose names come from pdconfig.json or
 * fall back to defaults. Sheet 0 rows get a running variant index (batchCount). Attached sheets
 * take their variant from the sheet-0 deviation lists and then from the merged project-name areas
 * of the report layout. The results go into new or existing InfoReportModel records, which are
 * sent in groups of ten inside ProgressTaskForm.Start, and a toast then reports success and
 * failure counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.Bus;
using SyroRex.WinForm.Forms;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using SyveNor;
using AxCELL50LibU;
using Spring.Context;
using SyroRex.WinForm.Forms.ToastNotifications;
using System.Drawing.Drawing2D;
using Group = GarroRa.Utils.InspectionGroupingUtils.Group;
using ProjectValueModel = GarroRa.Utils.InspectionGroupingUtils.ProjectValueModel;
using ProjectDesignValueModel = GarroRa.Utils.InspectionGroupingUtils.ProjectDesignValueModel;

namespace GarroRa.FormWbs1
{
	public partial class WbsForm : Form, ICommandHandler<RefreshCommand>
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
		/// Handler for the batch-extract tool button; it returns silently when no node is selected
		/// or when no qualifying info lies beneath the selection.
		/// </summary>
		private void ToolBatchGetResultG_Click(object sender, EventArgs e)
		{
			TreeNode node = WbsTreeView.CurrentNode;
			if (node == null)
			{
				return;
			}
			// Keeps only the child nodes tagged with an InfoModel, and drops those whose parent
			// node is a WbsNodeFolder, so infos filed inside folders are left out of the batch.
			var ienumerator_child = TreeNodeUtils.GetChildNodes(node);
			var list_info = ienumerator_child.XFindAll(n => (n.Tag is InfoModel) && !(n.Parent.Tag is WbsNodeFolder)).Mapping(n => (InfoModel)(n.Tag));
			if (list_info.Count == 0)
			{
				return;
			}
			// Format for the closing toast: {0} receives the number of infos queued for saving and
			// {1} the number whose processing threw.
			string count = "成功获取{0}条，失败{1}条";
			// Filled by the worker: success_id gets each info whose report was queued, and
			// error_id gets the id of each info whose extraction threw.
			List<long> success_id = new List<long>();
			List<string> error_id = new List<string>();
			// New reports go to list_report_add and existing reports to list_report_update,
			// because each list is sent with a different command at the end.
			List<InfoReportModel> list_report_add = new List<InfoReportModel>();
			List<InfoReportModel> list_report_update = new List<InfoReportModel>();
			// All extraction and sending happens in this worker lambda; the completion and error
			// callbacks passed after it are empty.
			ProgressTaskForm.Start("批量提取检验结果",false, (progressReport, checkCancel, f) =>
			{
				// Scratch outputs for the TryParse calls in the sheet-0 branch, reused for every
				// row.
				double measured_number = 0;
				double design_number = 0;
				// i counts only the infos that produced a report; it drives the 0–80% part of the
				// progress bar, and total is replaced by the filtered count below.
				int i = 0;
				int total = list_info.Count;
				List<InfoModel> p_list_info = new List<InfoModel>();
				// First pass: one GetMbNodeCommand per info. An info is kept only if its template
				// node title contains one of the two marker strings. The returned node is
				// dereferenced, so the command must return a node for every info.
				foreach (var info in list_info)
				{
					MbNodeModel mbNode = _commandSender.SendAndGetResult(
						new GetMbNodeCommand
						{
							NodeId = info.MbNodeId
						}, m => m.ReturnNode);
					if (mbNode.Title.Contains("施检表") || mbNode.Title.Contains("抽检表"))
					{
						p_list_info.Add(info);
					}
				}
				// The progress denominator becomes the number of inspection-sheet infos, not the
				// number of selected infos.
				total = p_list_info.Count;
				foreach (var info in p_list_info)
				{
					// Each info is wrapped in its own try, so an exception anywhere in its
					// extraction records the id and the loop moves on to the next info.
					try
					{
						// Loads the Table-type cell file bytes for this info and opens them as an
						// AxCell; the cell is handed back to the pool after the report is queued.
						byte[] cellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
						{
							InfoId = info.Id,
							CellFileType = GarroRa.Models.InfoCellFileType.Table
						}, m => m.ReturnCellData);

						AxCell cell = CellUtils.GetCell(cellData);
						// Column grouping is keyed on the single item-number header, so every
						// group below is one item number on one sheet.
						List<string> group_by_cols = new List<string>
						{
							"项次"
						};

						// Every sheet index from 0 to go_group - 1 becomes the key of the
						// per-sheet dictionaries that follow.
						int go_group = cell.GetTotalSheets();//获取文件页索引
						// rows and cols hold the row groups and column groups of each sheet; the
						// other maps are rebuilt by BuildRowColResult, one per value column.
						Dictionary<int, Dictionary<string, Group>> rows = new Dictionary<int, Dictionary<string, Group>>();
						Dictionary<int, Dictionary<string, Group>> cols = new Dictionary<int, Dictionary<string, Group>>();
						Dictionary<int, Dictionary<string, Group>> rows_measuredValue = new Dictionary<int, Dictionary<string, Group>>();
						Dictionary<int, Dictionary<string, Group>> checkResult_groups = new Dictionary<int, Dictionary<string, Group>>();
						Dictionary<int, Dictionary<string, Group>> chi_wu = new Dictionary<int, Dictionary<string, Group>>();
                        //支持可执行文件同级目录的 data/Html/gonglu/pdconfig.json 或 Html/gonglu/pdconfig.json
                        string pdconfigPath = Path.Combine(Application.StartupPath, Path.Combine("Html", Path.Combine("gonglu", "pdconfig.json")));
                        string exeDataPdconfigPath = Path.Combine(Application.StartupPath, Path.Combine("data", Path.Combine("Html", Path.Combine("gonglu", "pdconfig.json"))));
                        // The copy under the data folder wins when both files exist. If neither
                        // exists, pdconfigJson stays empty and every setting below falls back to
                        // its hard-coded default.
                        string pdconfigPriorityPath = File.Exists(exeDataPdconfigPath) ? exeDataPdconfigPath : pdconfigPath;
                        string pdconfigJson = string.Empty;
                        if (File.Exists(pdconfigPriorityPath))
                        {
                            // The file is read as UTF-8, honouring a byte order mark, and it is
                            // read again for every info because this code sits inside the per-info
                            // loop.
                            using (StreamReader sr = new StreamReader(pdconfigPriorityPath, Encoding.UTF8, true))
                            {
                                pdconfigJson = sr.ReadToEnd();
                            }
                            // A U+FFFD replacement character means some bytes were not valid
                            // UTF-8, so the whole file is re-read as GB18030 instead.
                            if (pdconfigJson.IndexOf('�') >= 0)
                            {
                                pdconfigJson = File.ReadAllText(pdconfigPriorityPath, Encoding.GetEncoding("GB18030"));
                            }
                        }
                        // When there is no text, pdconfig stays null and the ?. chains below hand
                        // back their defaults.
                        PdConfigModel pdconfig = string.IsNullOrEmpty(pdconfigJson) ? null : JsonConvert.DeserializeObject<PdConfigModel>(pdconfigJson);

                        // Header of the result column; the measured values for every sheet are
                        // read beneath it.
                        string column_sheet2 = pdconfig?.PdSetting?.ResultName ?? "检验结果";

                        // 先按列聚类（仅解析项次对应的检验表）
                        for (int i_group = 0; i_group < go_group; i_group++)
						{
							// Row grouping is built only for sheets with at least one column
							// group, and it starts at the startrow of the first result of the
							// first group. A sheet can therefore appear in cols but be missing
							// from rows.
							Dictionary<string, Group> jianchaTable_cols_result = InspectionGroupingUtils.GroupByCols(cell, i_group, group_by_cols, column_sheet2);
							cols.Add(i_group, jianchaTable_cols_result);
							if (jianchaTable_cols_result.XAny())
							{
								Dictionary<string, Group> jianchaTable_rows_result = InspectionGroupingUtils.GroupByRows(cell, i_group, jianchaTable_cols_result.FirstOrDefault().Value.Results.FirstOrDefault().Value.startrow);
								rows.Add(i_group, jianchaTable_rows_result);
							}
						}
						//偏差值
						List<string> valueNames = pdconfig?.PdSetting?.ValueOne?.List;
						// A missing list in the config falls back to the two default sub-column
						// names.
						if (valueNames == null)
						{
							// 默认为偏差值和实测值
							valueNames = new List<string>() { "偏差值", "实测值" };
						}

                        // Names of the sub-columns read under the result column when building the
                        // measured values.
                        string[] column_sheet2_key = valueNames.ToArray();

                        // BuildRowColResult crosses the row groups with the column groups for the
                        // named header. The inner keys are expected to begin with "sheet_row_",
                        // which the prefix lookups below depend on.
                        rows_measuredValue = BuildRowColResult(rows, cols, column_sheet2);
						// Measured values are read through the delegate from every sheet, and the
						// cell itself is passed along too; design values below get an empty name
						// and no cell.
						Dictionary<int, Dictionary<string, ProjectValueModel>> measured_values = BuildProjectValuesTwoForG1G2AttachedSheets(rows_measuredValue, (col, row, sheet) => cell.GetCellString(col, row, sheet), column_sheet2, column_sheet2_key, column_sheet2, cell);
						//设计值
						string chiwu_sheet2 = pdconfig?.PdSetting?.ValueTwo?.Name ?? "设计值";

						// 从配置中获取值列字段名称列表（字段名可自定义）
						List<string> configValueNames = pdconfig?.PdSetting?.ValueTwo?.List;
						// A missing list falls back to a single default value name.
						if (configValueNames == null)
						{
							// 默认为设计值
							configValueNames = new List<string>() { "设计值" };
						}
						// Sub-column names for the design-value group.
						string[] valueTwoKeysFromConfig = configValueNames.ToArray();

						// Design values are built the same way as the measured ones, but against
						// the second header.
						chi_wu = BuildRowColResult(rows, cols, chiwu_sheet2);
						Dictionary<int, Dictionary<string, ProjectValueModel>> design = BuildProjectValuesTwoForG1G2AttachedSheets(chi_wu, (col, row, sheet) => cell.GetCellString(col, row, sheet), chiwu_sheet2, valueTwoKeysFromConfig, "", null);
						//检验值
						string checkResultKey = pdconfig?.PdSetting?.ValueThree?.Name ?? "规定值或允许偏差";
						List<string> valueNamesResult = pdconfig?.PdSetting?.ValueThree?.List;
						// A missing list falls back to the header text itself as the only
						// sub-column.
						if (valueNamesResult == null)
						{
							// 默认为规定值或允许偏差
							valueNamesResult = new List<string>() { "规定值或允许偏差" };
						}
						string[] valueNamesResultArray = valueNamesResult.ToArray();
						// Unlike the two maps above, the check values go through
						// BuildProjectValues rather than the attached-sheet builder.
						checkResult_groups = BuildRowColResult(rows, cols, checkResultKey);
						Dictionary<int, Dictionary<string, ProjectValueModel>> checkResult = BuildProjectValues(checkResult_groups, (col, row, sheet) => cell.GetCellString(col, row, sheet), checkResultKey, valueNamesResultArray, "", null);

						// An info with no measured values gets no report and is counted in neither
						// success_id nor error_id, so the toast totals can come to fewer than the
						// number of infos selected.
						if (measured_values.Count > 0)
						{
							// designValues mirrors measured_values sheet by sheet and key by key.
							// deviationsByNumber maps item number to its deviation texts from
							// sheet 0.
							Dictionary<int, Dictionary<string, ProjectDesignValueModel>> designValues = new Dictionary<int, Dictionary<string, ProjectDesignValueModel>>();
							Dictionary<int, Dictionary<int, List<string>>> deviationsByNumber = new Dictionary<int, Dictionary<int, List<string>>>();
							// The report layout is read only when the cell is recognised as one.
							// When it is null, the sheet-0 stride exception and the project-area
							// matching below have nothing to work with.
							BaoGaoDangModel report = GongLuUtils.CheckIsBaoGaoDang(cell) ? GongLuUtils.GetBaoGaoDang(cell, true) : null;
							// Attached sheets read deviationsByNumber[0], which only the sheet-0
							// pass fills, so sheet 0 has to be enumerated before the sheets after
							// it for them to find any deviation lists.
							foreach (var sheetValues in measured_values)
							{
								int ii = sheetValues.Key;
								Dictionary<string, Group> row_groups;
								// row_groups stays null for sheets that had no column groups, and
								// every use below checks for that.
								rows.TryGetValue(ii, out row_groups);
								// Only sheet 0 fills deviationsByNumber, and always under key 0.
								// Each item number maps to the non-empty deviation texts in title
								// order. Every group with results adds to the same map.
								if (row_groups != null && ii == 0)
								{
									//收集第一页每个项次的规定值或允许偏差
									foreach (var group in row_groups)
									{
										if (group.Value.ListResults.Count > 0)
										{
											var listResults = group.Value.ListResults;
											Dictionary<int, List<string>> deviations;
											if (!deviationsByNumber.TryGetValue(ii, out deviations))
											{
												deviations = new Dictionary<int, List<string>>();
											}
											foreach (var title_group in listResults)
											{
												foreach (var title in title_group.Value)
												{
													// The first title seen for a number always creates
													// its list, so a number whose first deviation is
													// empty still gets a key, holding an empty list.
													if (!deviations.ContainsKey(title_group.Key))
													{
														List<string> deviation_list = new List<string>();
														if (!string.IsNullOrEmpty(title.Deviation))
														{
															deviation_list.Add(title.Deviation);
														}
														deviations.Add(title_group.Key, deviation_list);
													}
													else if (!string.IsNullOrEmpty(title.Deviation))
													{
														deviations[title_group.Key].Add(title.Deviation);
													}
												}
											}
											// The map is stored back after each group, so groups
											// sharing a number all add to the same lists.
											deviationsByNumber[ii] = deviations;
										}
									}
								}
								// Attached sheets: each measured row is paired with the design
								// value on its own sheet and with a deviation text. The variant
								// index is chosen by where that text sits in the sheet-0 list for
								// the item number.
								if (ii > 0)
								{
									// Either map can be missing for this sheet; the
									// null-conditional lookups then give empty text.
									Dictionary<string, ProjectValueModel> second = null;
									design.TryGetValue(ii, out second);
									checkResult.TryGetValue(ii, out var check_cols_result);
									Dictionary<string, ProjectDesignValueModel> ii_design = new Dictionary<string, ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
									ProjectValueModel last = null;
									int qianmian_value = 1;

									int qianmian_row = 0;
									int type_index = 0;
									// These carry the most recent non-empty deviation choice, so a
									// later row of the same item number without text of its own
									// reuses it. type_index is not reset per row, so a text not
									// found in list2 keeps the previous row's index.
									int last_number = -1;
									int last_type_index = 0;
									string last_deviation_text = "";
                                    foreach (var keyValue in sheetValues.Value)
									{
										ProjectValueModel measured = keyValue.Value;
										// "/" marks an empty cell; such rows are skipped and get
										// no design entry.
										if (string.Equals(measured.value, "/"))
										{
											continue;
										}
										if (qianmian_row == 0) qianmian_row = measured.startrow;
										if (qianmian_value > 1)
										{
											if ((measured.row - qianmian_row) % qianmian_value != 0)
											{
												continue;
											}
										}
										// Keys are prefixes with a trailing underscore. For sheet
										// 2, startrow 5 and row 7 they are "2_5_" and "2_7_", and
										// the trailing underscore stops "2_1_" from matching
										// "2_10_".
										string row_index = ii.ToString()+"_"+measured.startrow + "_";
										string row_index_two = ii.ToString() + "_" + measured.row + "_";
										// On a non-null map XFind yields a nullable whose HasValue
										// is true even when nothing matched, with a null inner
										// Value. That is why the exact-row hit is checked through
										// Value.Value before it replaces the startrow hit.
										KeyValuePair<string, ProjectValueModel>? measured_value = second?.XFind(kv => kv.Key.StartsWith(row_index));
										KeyValuePair<string, ProjectValueModel>? measured_value_two = second?.XFind(kv => kv.Key.StartsWith(row_index_two));
										if (measured_value_two.HasValue && measured_value_two.Value.Value != null)
										{
											measured_value = measured_value_two;
										}
										KeyValuePair<string, ProjectValueModel>? check_value = null;
										if (check_cols_result != null)
										{
											//从当前行往上查找，取到最近的检验条件
											for (int si = measured.row; si >= measured.startrow; si--)
											{
												string s_row_index = ii.ToString() + "_" + si + "_";
												var temp = check_cols_result.XFind(kv => kv.Key.StartsWith(s_row_index));
												if (temp.Key != null)
												{
													check_value = temp;
													break;
												}
											}
										}
										// The design-sheet text doubles as the design number in
										// the deviation arithmetic below.
										string testValue1 = measured_value?.Value?.value ?? string.Empty;
										string deviationText = string.Empty;
										// Deviation text comes from the sheet-0 list for this item
										// number. It is taken from the row's own deviation if
										// there is one, otherwise from the nearest check value,
										// the previous row of the same number, the list entry at
										// measured.type, or the first list entry, in that order.
										if (deviationsByNumber != null && deviationsByNumber.TryGetValue(0, out var main_deviations))
										{
											if (main_deviations != null && main_deviations.TryGetValue(measured.number, out List<string> list2))
											{
												if (!string.IsNullOrEmpty(measured.deviation))
												{
													// A "|"-separated deviation holds one text per
													// variant, and part_index chooses which part applies
													// to this row.
													if (measured.deviation.Contains("|"))
													{
														string[] deviation_parts = measured.deviation.Split('|');
														int part_index = 0;
														// RowInfo values look like "a,b;c,d". If the row
														// lies below the second number of any pair,
														// part_index becomes measured.type; otherwise it
														// stays 0. For "1,10;2,20" and row 15, the first
														// pair matches. A non-numeric second field throws,
														// and the whole info then lands in error_id.
														if (row_groups != null)
														{
															foreach (var group in row_groups)
															{
																if (group.Value.RowInfo.Count > 0)
																{
																	foreach (var row_info in group.Value.RowInfo)
																	{
																		if (row_info.Key == measured.number)
																		{
																			string[] segments = row_info.Value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
																			foreach (string segment in segments)
																			{
																				string[] pair = segment.Split(',');
																				if (pair.Length == 2)
																				{
																					if (measured.row > Convert.ToInt32(pair[1]))
																					{
																						part_index = measured.type;
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
														// If part_index is past the last part, deviationText
														// stays empty and the check-value fallback below
														// takes over.
														int current_index = 0;
														foreach (string deviationTextone in deviation_parts)
														{
															if (current_index == part_index)
															{
																deviationText = deviationTextone;
																// type_index becomes the position of the chosen text
																// in the sheet-0 list; a text that is not found
																// leaves the earlier index in place.
																int found_index = list2.FindIndex(x => x == deviationTextone);
																if (found_index >= 0)
																{
																	type_index = found_index;
																}
																break;
															}
															current_index++;
														}
													}
													else
													{
														// A single deviation text is used whole, and its
														// list position becomes the variant index.
														deviationText = measured.deviation;
														int found_index = list2.FindIndex(x => x == deviationText);
														if (found_index >= 0)
														{
															type_index = found_index;
														}
													}
												}
												else
												{
													if (check_value.HasValue)
													{
														deviationText = check_value.Value.Value.value;
														int found_index = list2.FindIndex(x => x == deviationText);
														if (found_index >= 0)
														{
															type_index = found_index;
														}
													}
													else
													{
														// Consecutive rows of one item number without text
														// of their own inherit the previous row's choice
														// before any list-based default is tried.
														if (measured.number == last_number && !string.IsNullOrEmpty(last_deviation_text))
														{
															type_index = last_type_index;
															deviationText = last_deviation_text;
														}
														else if (list2.Count > measured.type)
														{
															type_index = measured.type;
															deviationText = list2[measured.type];
														}
														else if (list2.Count > 0)
														{
															type_index = 0;
															deviationText = list2[0];
														}
													}
												}
											}
										}
										// Fallback: the check value becomes the text, and its
										// position is counted only among titles that carry a
										// comparison sign. For titles ["", "±5", "≤10"] and text
										// "≤10", "±5" is index 0 and "≤10" index 1, so type_index
										// is 1. Only the first group holding this number is
										// searched.
										if (string.IsNullOrEmpty(deviationText) && check_value.HasValue)
										{
											deviationText = check_value.Value.Value.value;
											if (row_groups != null)
											{
												foreach (Group group in row_groups.Values)
												{
													if (group.ListResults != null && group.ListResults.TryGetValue(measured.number, out var titles))
													{
														for (int title_index = 0, t = 0; t < titles.Count; t++)
														{
															string title_deviation = titles[t].Deviation;
															if (!string.IsNullOrEmpty(title_deviation)
																&& (title_deviation.Contains("±") || title_deviation.Contains("≤") || title_deviation.Contains("≥") || title_deviation.Contains("＜") || title_deviation.Contains("＞")))
															{
																if (title_deviation == deviationText)
																{
																	type_index = title_index;
																	break;
																}
																title_index++;
															}
														}
														break;
													}
												}
											}
										}
										// Only non-empty choices are remembered, so a row without
										// text doesn't wipe out what the next row could reuse.
										if (!string.IsNullOrEmpty(deviationText))
										{
											last_number = measured.number;
											last_type_index = type_index;
											last_deviation_text = deviationText;
										}

										if (last != null && measured.row == last.row + qianmian_value)
										{
											last = measured;
										}
										else if (last != null && measured.row > last.endrow)
										{
											last = measured;
										}
										else if (last == null)
										{
											last = measured;
										}

										// The variant index becomes the stored type, and the width
										// and length label characters are stripped from both the
										// measured and the design text.
										ProjectDesignValueModel m = new ProjectDesignValueModel(){
											sheet = measured.sheet,
											number = measured.number,
											type = type_index,
											row = measured.row,
											col = measured.col,
											value = measured.value.Replace("宽", "").Replace("长", ""),
											valueMinMaxDeviation = deviationText,
											valueDesign = testValue1.Replace("宽", "").Replace("长", ""),
											valueDeviation = string.Empty
										};

										// Worked examples with design 100: measured 105 gives
										// deviation "5". Measured 98 gives "-2" because 4 < 10000
										// and 2 < 98. Measured 3 gives "3", because 100 - 3 > 3
										// means the cell already holds a deviation rather than a
										// reading.
										if (double.TryParse(measured.value, out double measuredNumber) && double.TryParse(testValue1, out double designNumber))
										{
											//测量值的偏差=实测值-设计值
											if (measuredNumber >= designNumber)
											{
												m.valueDeviation = (measuredNumber - designNumber).ToString();//偏差值
											}
											else
											{
												double newone = (measuredNumber - designNumber) * (measuredNumber - designNumber);
												// The squared comparison is the same as |measured -
												// design| >= |design|; in that case the cell text is
												// taken to be the deviation itself.
												if (newone >= designNumber * designNumber)
												{
													m.valueDeviation = measured.value;
												}
												else if (designNumber - measuredNumber > measuredNumber)
												{
													m.valueDeviation = measured.value;
												}
												else
												{
													m.valueDeviation = (measuredNumber - designNumber).ToString();//偏差值
												}
											}
											// When the cell was taken as a deviation, the measured
											// value is rebuilt as design plus deviation (3 + 100
											// gives "103"); otherwise the cell text is the
											// measured value.
											if (m.valueDeviation == measured.value)
											{
												m.valueMeasured = (measuredNumber + designNumber).ToString();
											}
											else
											{
												m.valueMeasured = measured.value;
											}
										}
										// The entry is stored under the same key as the measured
										// value, so the serialized maps line up key for key.
										ii_design[keyValue.Key] = m;
									}

									// Rows that were skipped still leave the sheet with a
									// (possibly empty) map.
									designValues[ii] = ii_design;
								}
								else
								{
									//处理第一页第一个信息值 (实测值  偏差值) 第一级
									design.TryGetValue(ii, out var measured_rows_result);
									checkResult.TryGetValue(ii, out var design_rows_result);
									Dictionary<string, ProjectDesignValueModel> ii_design = new Dictionary<string, ProjectDesignValueModel>(StringComparer.OrdinalIgnoreCase);
									ProjectValueModel last = null;
									// qianmian_value starts at 1 and switches to 2 or 3 when the
									// paired-row checks below see stacked rows. After that, rows
									// off the stride are skipped.
									int qianmian_value = 1;

									int qianmian_row = 0;
                                    // batchCount is the variant index written as type. iss tracks
                                    // the current run of one item number, list_main_title collects
                                    // distinct check texts, and the last* fields hold the previous
                                    // row's text and value for comparison.
                                    int batchCount = 0;
                                    List<string> list_main_title = new List<string>();
                                    string lastDeviationTextOne = "";
                                    string lastDeviationValue = "";
                                    string lastValueStrOne = "";
                                    List<int> iss = new List<int>();
                                    // Maps "number_col" to the raw text of the last stored row for
                                    // that item and column, and feeds the row-kind detection.
                                    Dictionary<string, string> lastMeasuredValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                                    foreach (var keyValue in sheetValues.Value)
						            {
							        ProjectValueModel measured = keyValue.Value;
                                        // Run tracking: number 3 first adds 3 to iss; another 3
                                        // raises batchCount to 1; a 4 then clears iss and sets
                                        // batchCount to 0 without adding 4, so the next 4 starts a
                                        // new run.
                                        if (iss.Contains(measured.number))
                                        {
                                            batchCount++;
                                        }
                                        else if (iss.Count > 0 && !iss.Contains(measured.number))
                                        {
                                            iss.Clear();
                                            batchCount = 0;
                                        }
                                        else 
                                        {
                                            iss.Add(measured.number);
                                        }

                                        // Placeholder cells are skipped only after the run
                                        // counters are updated, so they still count toward
                                        // batchCount.
                                        if (string.Equals(measured.value, "/") || string.Equals(measured.value, "见附表"))
                                        {
                                            continue;
                                        }
                                        if (string.Equals(measured.value, "见测表11"))
                                        {
                                            continue;
                                        }
                                        if (qianmian_row == 0) qianmian_row = measured.startrow;
                                        if (qianmian_value > 1)
                                        {
                                            //表格是两个光标一个是项次一个是 规定值或允许偏差 的格式 所以需要跳过一行
                                            if ((measured.row - qianmian_row) % (qianmian_value) != 0)
                                            {
                                                // An off-stride row is still kept when the report
                                                // layout marks its item number, with "△" removed, as
                                                // a measured-deviation or design-measured-deviation
                                                // area.
                                                bool isLowConfig = false;
                                                var lowProject = report?.Projects?.Find(p => p.No.Replace("△", "") == measured.number.ToString());
                                                if (lowProject != null)
                                                {
                                                    var valueAreaType = lowProject.ValueAreaType;
                                                    if (valueAreaType == BaoGaoDangValueAreaType.MeasuredDeviationValue || valueAreaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue)
                                                    {
                                                        isLowConfig = true;
                                                    }
                                                }
                                                if (!isLowConfig) continue;
                                            }
                                        }
								string row_index = ii.ToString()+"_"+measured.startrow + "_";
								string row_index_two = ii.ToString() + "_" + measured.row + "_";
                                        //先获取 原来值
                                        KeyValuePair<string, ProjectValueModel>? measured_value = measured_rows_result?.XFind(kv => kv.Key.StartsWith(row_index));
                                        KeyValuePair<string, ProjectValueModel>? measured_value_two = measured_rows_result?.XFind(kv => kv.Key.StartsWith(row_index_two));

                                        if (measured_value_two.HasValue && measured_value_two.Value.Value != null)
                                        {
                                            measured_value = measured_value_two;
                                        }
                                        KeyValuePair<string, ProjectValueModel>? design_value = null;
                                        KeyValuePair<string, ProjectValueModel>? measured_value_one = null;
                                        // The first hit of the upward scan fills both design_value
                                        // and measured_value_one, whichever row it sits on. The
                                        // startrow fallback after the loop matters only when row
                                        // is below startrow, because the loop then does not run.
                                        if (design_rows_result != null)
                                        { 
                                            //从当前行往上查找，取到最近的同列内容作为检验条件
                                            for (int si = measured.row; si >= measured.startrow; si--)
                                            {
                                                string s_row_index = ii.ToString() + "_" + si + "_";
                                                var row_kv = design_rows_result.XFind(kv => kv.Key.StartsWith(s_row_index));
                                                if (row_kv.Key != null)
                                                {
                                                    if (si == measured.row)
                                                    {
                                                        design_value = row_kv;
                                                    }

                                                    if (si == measured.startrow)
                                                    {
                                                        measured_value_one = row_kv;
                                                    }
                                                    if (design_value == null)
                                                    {
                                                        design_value = row_kv;
                                                    }
                                                    if (measured_value_one == null)
                                                    {
                                                        measured_value_one = row_kv;
                                                    }
                                                    break;
                                                }
                                            }

                                            if (measured_value_one == null)
                                            {
                                                var temp = design_rows_result.XFind(kv => kv.Key.StartsWith(row_index));
                                                if (temp.Key != null) measured_value_one = temp;
                                            }

                                        }
                                        string testValue1 = measured_value?.Value?.value ?? string.Empty;
                                        //不应使用"\n"作为行间隔，而应使用","来设置实测值
                                        testValue1 = testValue1.Replace("，", ",").Replace("\r\n", ",").Replace("\r", ",").Replace("\n", ",");

                                        if (!string.IsNullOrEmpty(testValue1) && testValue1.Contains(","))
                                        {
                                            // The part is picked by the column's offset within the
                                            // block and clamped to the last part. For "10,12,14"
                                            // with col 7 and startcol 5, part 2, "14", is used.
                                            string[] valueParts = testValue1.Split(',');
                                            int targetColumnIndex = Math.Max(measured.col - measured.startcol, 0);
                                            targetColumnIndex = Math.Min(targetColumnIndex, valueParts.Length - 1);
                                            testValue1 = valueParts[targetColumnIndex].Trim();
                                        }
                                        string deviationText = measured_value_one?.Value?.value ?? string.Empty;
                                        string testValue2 = design_value?.Value?.value ?? string.Empty;

                                        // Variant index from the row layout; it is applied below
                                        // only to deviation rows whose text has no usable match in
                                        // the sheet-0 list.
                                        int sheetRow0VariantIndex = ResolveSheet0RowVariantIndex(measured, row_groups);

                                        var numberKeyBase = measured.number + "_" + measured.col;
                                        string previousValue;
                                        lastMeasuredValues.TryGetValue(numberKeyBase, out previousValue);

                                        // The row kind decides below whether the cell is stored as
                                        // a deviation, turned from measured and design into a
                                        // deviation, or rebuilt as design plus deviation.
                                        InspectionResultRowKind rowKind = ResolveInspectionRowKind(cell, measured, testValue1, previousValue);
                                        //处理多个检验条件的情况

                                        if (!string.IsNullOrEmpty(testValue2)
                                        && testValue2 != deviationText)
                                        {
                                            deviationText = testValue2;

                                            if (!list_main_title.Contains(deviationText))
                                            {
                                                list_main_title.Add(deviationText);
                                            }
                                            batchCount = list_main_title.Count;
                                        }

                                        // Pairing check, for example: the previous row is 100,
                                        // this row is 2 and the design is 102. Because 100 + |2| =
                                        // 102, the rows are stacked reading/deviation pairs, the
                                        // stride becomes 2 and this row is skipped. last and
                                        // lastMeasuredValues stay unchanged.
                                        if (last != null && measured.row == last.row + 1 && !(measured.row > last.endrow))
                                        {
                                            //取上一行内容做对比。取float类型的数据。如果上一行的数据+或-本行的数据 等于 本行的数据。则表示这两行是并列关系。不取第二行的数据做判断。
                                            if (double.TryParse(last.value, out var two_number) && double.TryParse(measured.value, out var one_number) && double.TryParse(testValue1, out var three_number) && measured.col == last.col)
                                            {
                                                if (two_number + Math.Abs(one_number) == three_number || two_number - Math.Abs(one_number) == three_number)
                                                {
                                                    qianmian_value = 2;
                                                    continue;
                                                }
                                            }
                                        }
                                        // Two rows below the previous one, a value equal to the
                                        // design text marks three-row groups, so the stride
                                        // becomes 3 and the row is skipped.
                                        if (last != null && measured.row == last.row + 2 && !(measured.row > last.endrow))
                                        {
                                            //取上面第二行，第一项内容，看看是否相等。如果相等，则按每3行一组处理
                                            if (double.TryParse(measured.value, out var two_number) && double.TryParse(testValue1, out var three_number))
                                            {
                                                if (two_number == three_number)
                                                {
                                                    qianmian_value = 3;
                                                    continue;
                                                }
                                            }
                                        }
                                        // When the next stride row has the same number but a new
                                        // check text, batchCount moves up. Inside a run already
                                        // seen it stays put and takes the earlier text if its own
                                        // is empty. A change of number resets it to 0, and inside
                                        // a run a repeat of the previous value steps it back.
                                        if (last != null && measured.row == last.row + qianmian_value)
                                        {
                                            if (measured.sheet == 0 && last.number == measured.number && deviationText != lastDeviationTextOne)
                                            {
                                                batchCount++;
                                                if (iss.Count > 0 && iss.Contains(measured.number))
                                                {
                                                    batchCount--;
                                                    if (string.IsNullOrEmpty(deviationText))
                                                    {
                                                        deviationText = lastDeviationTextOne;
                                                    }
                                                }
                                            }
                                            else if (!(last.number == measured.number))
                                            {
                                                batchCount = 0;
                                            }
                                            else if (iss.Count > 0 && iss.Contains(measured.number) && batchCount > 0)
                                            {
                                                if (lastValueStrOne == testValue1)
                                                {
                                                    batchCount--;
                                                }
                                            }
                                            last = measured;
                                        }
                                        else if (last != null && measured.row > last.endrow)
                                        {
                                            last = measured;
                                            lastDeviationTextOne = deviationText;
                                            if (iss.Count == 0)
                                            {
                                                batchCount = 0;
                                                list_main_title.Clear();
                                            }
                                        }
                                        else if (last == null)
                                        {
                                            last = measured;
                                            lastDeviationTextOne = deviationText;
                                        }
                                        else if (iss.Count > 0 && iss.Contains(measured.number) && batchCount > 0)
                                        {
                                            batchCount--;
                                            if (!string.IsNullOrEmpty(lastDeviationTextOne) && lastDeviationValue != deviationText && last.number == measured.number)
                                            {
                                                batchCount++;
                                                if (measured.row == last.row)
                                                {
                                                    if (string.IsNullOrEmpty(deviationText))
                                                    {
                                                        deviationText = lastDeviationTextOne;
                                                    }
                                                }
                                            }
                                            else if (list_main_title.Count > 0 && lastDeviationValue == deviationText && last.number == measured.number)
                                            {
                                                batchCount = list_main_title.Count;
                                                if (measured.row == last.endrow)
                                                {
                                                    list_main_title.Clear();
                                                }
                                            }
                                        }

                                        // An exact match in the sheet-0 list overrides the
                                        // counter. For ["±5","±5","≤10"] with text "±5", index 0
                                        // is ambiguous with its twin. The row is then "complex"
                                        // when its value differs from the previous one, or when
                                        // the value and the row are the same, and the counter is
                                        // kept.
                                        if (deviationsByNumber.TryGetValue(0, out var main_rows_result) && main_rows_result != null && main_rows_result.TryGetValue(measured.number, out List<string> list_no))
                                        {
                                            int control_r = list_no.FindIndex(x => x == deviationText);
                                            bool isComplex = false;
                                            if (control_r < list_no.Count - 1 && control_r >= 0)
                                            {
                                                if (list_no[control_r] == list_no[control_r + 1] && testValue1 != lastValueStrOne)
                                                {
                                                    isComplex = true;
                                                }
                                                else if (list_no[control_r] == list_no[control_r + 1] && testValue1 == lastValueStrOne && measured.row == last.row)
                                                {
                                                    isComplex = true;
                                                }
                                            }
                                            if (control_r >= 0 && !isComplex)
                                            {
                                                batchCount = control_r;
                                            }
                                            else if (rowKind == InspectionResultRowKind.Deviation && sheetRow0VariantIndex < list_no.Count && !isComplex)
                                            {
                                                batchCount = sheetRow0VariantIndex;
                                            }
                                        }

                                        // Cleanup depends on the separator: "、" text turns
                                        // newlines into "、", " /" text drops slashes and line
                                        // breaks, CRLF text keeps its line breaks, and anything
                                        // else loses them. In every case the width and length
                                        // labels are removed.
                                        string testValue1Text = string.Empty;
                                        if (measured.value.Contains("、"))
                                        {
                                            testValue1Text = measured.value.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else if (measured.value.Contains(" /"))
                                        {
                                            testValue1Text = measured.value.Replace("/", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else if (measured.value.Contains("\r\n"))
                                        {
                                            testValue1Text = measured.value.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else
                                        {
                                            testValue1Text = measured.value.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        // Same cleanup for the design text, except that " /" text
                                        // turns slashes into spaces. The CRLF case is decided by
                                        // the measured text.
                                        string valueStr = string.Empty;
                                        if (testValue1.Contains("、"))
                                        {
                                            valueStr = testValue1.Replace("\n", "、").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else if (testValue1.Contains(" /"))
                                        {
                                            valueStr = testValue1.Replace("/", " ").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else if (measured.value.Contains("\r\n"))
                                        {
                                            valueStr = testValue1.Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        else
                                        {
                                            valueStr = testValue1.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace("宽:", "").Replace("宽", "").Replace("长:", "").Replace("长", "");
                                        }
                                        // Remembered for the repeated-value checks on the next
                                        // row.
                                        lastValueStrOne = valueStr;
                                        ProjectDesignValueModel m = new ProjectDesignValueModel{
                                            sheet = measured.sheet,
                                            number = measured.number,
                                            type = batchCount,
                                            row = measured.row,
                                            col = measured.col,
                                            value = testValue1Text,
                                            valueMinMaxDeviation = deviationText,
                                            valueDesign = valueStr,
                                            valueDeviation = string.Empty
                                        };
										// Remembered so the next row can tell whether its check
										// text changed.
										lastDeviationValue = deviationText;
                                            // Deviation rows store their own normalized text as
                                            // the deviation.
                                            if (rowKind == InspectionResultRowKind.Deviation)
                                            {
                                                m.valueDeviation = NormalizeInspectionText(measured.value);
                                            }

                                            // For a known non-deviation row, deviation is measured
                                            // minus design, or the cell text when |measured -
                                            // design| >= |design|. With design 100, 98 gives "-2";
                                            // with design 5, 0 gives "0" because 25 >= 25. The
                                            // measured value is always the cell text.
                                            if (rowKind != InspectionResultRowKind.Deviation
                                                && rowKind != InspectionResultRowKind.Unknown
                                                && double.TryParse(measured.value, out measured_number)
                                                && double.TryParse(testValue1, out design_number))
                                        {
                                            //测量值的偏差=实测值-设计值
                                            if (measured_number >= design_number)
                                            {
                                                m.valueDeviation = (measured_number - design_number).ToString();//偏差值
                                            }
                                            else
                                            {
                                                double newone = (measured_number - design_number) * (measured_number - design_number);//偏差值
                                                if (newone >= design_number * design_number)
                                                {
                                                    m.valueDeviation = measured.value;

                                                }
                                                else 
                                                {
                                                    m.valueDeviation = (measured_number - design_number).ToString();//偏差值
                                                }
                                            }

                                            m.valueMeasured = measured.value;
                                        }
                                        else if (double.TryParse(measured.value, out measured_number) && double.TryParse(testValue1, out design_number))
                                        {
                                            //偏差值表中存储的是设计值
                                            if (measured_number >= design_number)
                                            {
                                                m.valueMeasured = measured.value;
                                            }
                                            else
                                            {
                                                m.valueMeasured = (measured_number + design_number).ToString();
                                            }
                                        }
                                        // 保存当前单元格的文本，以便后续行直接引用
                                        lastMeasuredValues[numberKeyBase] = measured.value;

                                        ii_design[keyValue.Key] = m;
						            }
                                    designValues[ii] = ii_design;
								}
							}

							// Any existing report for this info decides whether the result is an
							// update or an add.
							List<long> info_ids = new List<long>
							{
								info.Id
							};
							List<InfoReportModel> reports = _commandSender.SendAndGetResult(new GetInfoReportCommand
							{
								InfoIds = info_ids
							}, m => m.ReturnInfoReports);
							// Without a report layout there are no projects, so no attached-sheet
							// type is reassigned.
							List<BaoGaoDangProject> projects = report?.Projects ?? new List<BaoGaoDangProject>();
							// Removes "△" and all whitespace; "△ 3 " becomes "3".
							Func<string, string> normalize = text => Regex.Replace((text ?? string.Empty).Replace("△", string.Empty), "\\s+", string.Empty);
							//项次|项目名称 -> 同一项次下的序号
							Dictionary<string, int> projectTypeIndexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
							Dictionary<string, int> projectCountsByNo = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
							List<BaoGaoDangProject> sortedProjects = new List<BaoGaoDangProject>(projects);
							// Orders projects by sheet and then by row. A project without a
							// position counts as sheet 0 with the largest row, so it sorts after
							// the positioned projects of sheet 0.
							sortedProjects.Sort((x, y) =>
							{
								int sheetX = x?.Position != null ? x.Position.Sheet : 0;
								int sheetY = y?.Position != null ? y.Position.Sheet : 0;
								if (sheetX != sheetY)
								{
									return sheetX.CompareTo(sheetY);
								}
								int rowX = x?.Position != null ? x.Position.Row : int.MaxValue;
								int rowY = y?.Position != null ? y.Position.Row : int.MaxValue;
								return rowX.CompareTo(rowY);
							});
							// Gives each distinct "no|name" pair its ordinal within the number, in
							// sorted order. Projects 3/A, 3/B, 3/A give 3|A → 0 and 3|B → 1.
							// Entries with an empty number or name are ignored.
							foreach (var project in sortedProjects)
							{
								string no = normalize(project.No);
								string name = normalize(project.Name);
								if (string.IsNullOrEmpty(no) || string.IsNullOrEmpty(name))
								{
									continue;
								}
								int no_count;
								projectCountsByNo.TryGetValue(no, out no_count);
								string projectKey = no + "|" + name;
								if (!projectTypeIndexes.ContainsKey(projectKey))
								{
									projectTypeIndexes.Add(projectKey, no_count);
									projectCountsByNo[no] = no_count + 1;
								}
							}
							//查找每个项目名称所在的合并区域
							Dictionary<string, List<CellArea>> projectAreas = new Dictionary<string, List<CellArea>>(StringComparer.OrdinalIgnoreCase);
							// Every cell of every sheet is compared with each project name, so the
							// cost grows with projects times cells; each match records the area
							// around that cell.
							foreach (var projectIndex in projectTypeIndexes)
							{
								string[] key_parts = projectIndex.Key.Split('|');
								if (key_parts.Length < 2 || string.IsNullOrEmpty(key_parts[1]))
								{
									continue;
								}
								string projectName = key_parts[1];
								for (int area_sheet = 0; area_sheet < go_group; area_sheet++)
								{
									int rowCount = cell.GetRows(area_sheet);
									int colCount = cell.GetCols(area_sheet);
									for (int area_row = 0; area_row < rowCount; area_row++)
									{
										for (int area_col = 0; area_col < colCount; area_col++)
										{
											string cellText = normalize(cell.GetCellString(area_col, area_row, area_sheet));
											if (cellText == projectName)
											{
												CellArea area = CellUtils.GetAreaOnPostion(cell, new CellPosition
												{
													Sheet = area_sheet,
													Col = area_col,
													Row = area_row
												});
												if (area != null)
												{
													// Areas are keyed by "sheet_no|name", so the same
													// project gets separate area lists on different
													// sheets.
													string areaKey = area_sheet + "_" + projectIndex.Key;
													if (!projectAreas.TryGetValue(areaKey, out var areas))
													{
														areas = new List<CellArea>();
														projectAreas.Add(areaKey, areas);
													}
													// Merged regions hit from several of their cells are
													// added only once, compared by sheet and bounds.
													bool exists = false;
													foreach (var existing in areas)
													{
														if (existing.Sheet == area.Sheet && existing.StartRow == area.StartRow && existing.EndRow == area.EndRow && existing.StartCol == area.StartCol && existing.EndCol == area.EndCol)
														{
															exists = true;
															break;
														}
													}
													if (!exists)
													{
														areas.Add(area);
													}
												}
											}
										}
									}
								}
							}
							//附表中的设计值按所在区域确定序号
							foreach (var sheetDesign in designValues)
							{
								// Only attached sheets are reassigned; sheet 0 keeps the
								// batchCount-based type.
								if (sheetDesign.Key > 0)
								{
									foreach (var designItem in sheetDesign.Value)
									{
										// Only entries with design text and a positive item number
										// take part.
										if (!string.IsNullOrEmpty(designItem.Value.valueDesign) && designItem.Value.number > 0)
										{
											string numberText = designItem.Value.number.ToString();
											bool matched = false;
											foreach (var projectIndex in projectTypeIndexes)
											{
												string[] key_parts = projectIndex.Key.Split('|');
												if (key_parts.Length < 2 || key_parts[0] != numberText)
												{
													continue;
												}
												// The first project with this number whose area on
												// this sheet contains the row gives its ordinal as
												// the type; unmatched entries keep their earlier
												// type.
												if (!projectAreas.TryGetValue(designItem.Value.sheet + "_" + projectIndex.Key, out var areas) || areas == null)
												{
													continue;
												}
												foreach (var area in areas)
												{
													if (area.Sheet == sheetDesign.Key && designItem.Value.row >= area.StartRow && designItem.Value.row <= area.EndRow)
													{
														designItem.Value.type = projectIndex.Value;
														matched = true;
														break;
													}
												}
												if (matched)
												{
													break;
												}
											}
										}
									}
								}
							}
							// Only the first report returned is updated; with none, a new report
							// is built for the info and its template node.
							if (reports.Count > 0)
							{
								InfoReportModel infoReport = reports[0];
								// Content holds the raw measured values and DesingValue the
								// derived per-row design values, both as JSON of the per-sheet
								// dictionaries.
								infoReport.Content = JsonConvert.SerializeObject(measured_values);
								infoReport.DesingValue = JsonConvert.SerializeObject(designValues);
								list_report_update.Add(infoReport);
								success_id.Add(info.Id);
							}
							else
							{
								InfoReportModel infoReport = new InfoReportModel();
								infoReport.InfoId = info.Id;
								infoReport.MbId = info.MbNodeId;
								infoReport.Content = JsonConvert.SerializeObject(measured_values);
								infoReport.DesingValue = JsonConvert.SerializeObject(designValues);
								list_report_add.Add(infoReport);
								success_id.Add(info.Id);
							}
							// Extraction fills 0–80% of the bar. For example, 3 of 5 infos give
							// 48%.
							i++;
							int percent = i * 80 / total;
							progressReport(percent, "提取中 " + i + "/" + total);
						}
						// The cell goes back to the pool only after the report is queued; when
						// extraction throws, this line is skipped.
						CellUtils.ReleaseCellToPool(cell);
					}
					catch (Exception)
					{
						// The exception is swallowed: only the id is kept for the log and the
						// count.
						error_id.Add(info.Id.ToString());
					}
				}
				// Ceiling division by 10: 23 adds give 3 batches and 5 updates give 1, 4 batches
				// in all.
				int add_batches = (list_report_add.Count + 9) / 10;
				int update_batches = (list_report_update.Count + 9) / 10;
				int total_batches = add_batches + update_batches;
				int sent = 0;
				if (list_report_add.Count > 0)
				{
					for (int start = 0; start < list_report_add.Count; start += 10)
					{
						// The last batch takes whatever is left, for example items 20–22 of 23.
						List<InfoReportModel> batch = list_report_add.GetRange(start, Math.Min(10, list_report_add.Count - start));
						_commandSender.Send(new AddBranchInfoReportCommand
						{
							InfoReportList = batch
						});
						sent++;
						// Sending fills 80–100%; after the first of 4 batches that is 80 + 20/4 =
						// 85. Max keeps the divisor at least 1.
						int percent = 80 + sent * 20 / Math.Max(1, total_batches);
						progressReport(percent, "新增发送中 " + sent + "/" + total_batches);
					}
				}
				if (list_report_update.Count > 0)
				{
					for (int start = 0; start < list_report_update.Count; start += 10)
					{
						// Updates are sent after all adds and continue the same batch counter, so
						// the bar keeps rising.
						List<InfoReportModel> batch = list_report_update.GetRange(start, Math.Min(10, list_report_update.Count - start));
						_commandSender.Send(new UpdateBranchInfoReportCommand
						{
							InfoReportList = batch
						});
						sent++;
						int percent = 80 + sent * 20 / Math.Max(1, total_batches);
						progressReport(percent, "更新发送中 " + sent + "/" + total_batches);
					}
				}
				// Reports 100% even when nothing was sent.
				progressReport(100, "完成");
			}, f =>
			{
			}, (ex, f) =>
			{
			}, null, _log, 500);

			// Ids that failed are joined with commas, and the "无" placeholder is used when there
			// are none.
			string error_id_list = error_id.XAny() ? string.Join(",",error_id.ToArray()) : "无";
            // The line is written at error level even when nothing failed.
            this._log.Error("提取失败的资料ID：" + error_id_list);
			// Three-second information toast with the success and failure counts collected by the
			// worker.
			this._commandSender.Send(new ShowNotifyCommand
			{
				Content = string.Format(count, success_id.Count.ToString(), error_id.Count.ToString()),
                IconType = IconType.Information,
				DurationSecond = 3
			});

		}
	}
}
