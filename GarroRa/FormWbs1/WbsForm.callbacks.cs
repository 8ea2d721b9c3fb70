/*
 * Adds tables to an existing part or to a folder node in the WBS tree. Each method shows a
 * template dialog. On confirm, a loading task takes one pooled AxCell and, for each selected
 * template, loads its cell data, fills it from the part or folder fields and writes an attachment
 * list of the other templates' names. It then saves the table with a create-info command and adds
 * the returned info to the tree node on the form's thread. CreatePart2 first builds a PartModel
 * from the folder's unit property, or from ancestor tree nodes when the server returns none. One
 * cell is shared by every table in a run and is returned to the pool on completion or error.
 */
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.FormWbs1;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using BraroRia.Formulas;
using GarroRa.Commands2.Wbs1Datas;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form,
        ICommandHandler<RefreshCommand>,
        ICommandHandler<SearchCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbstwoSelectorCommand>,
        ICommandHandler<ShowWbsthreeSelectorCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// part supplies the serial number, title, pile and dates for every new table. node is the
        /// part's tree node that receives the new info nodes. unitProjectWbsCode selects the unit
        /// project settings used by the fill.
        /// </summary>
        private void CreatePart(GarroRa.Models.Wbs1.WbsNodeModel wbsNode, List<AddTableForm.TableModel> tables,
            PartModel part, List<Models.MbNodeModel> mbNodes, string unitProjectWbsCode, TreeNode node)
        {
            // addTableForm is declared before it is assigned so the callbacks passed to its
            // constructor can capture it; it holds the form by the time they run.
            XAction createBachFunc = () =>
            {
                AddTableForm addTableForm = null;
                addTableForm = new AddTableForm(wbsNode.Name, tables, (selectedInfo) =>
                {
                    /// 加载真正的数据
                    AxCell cell = CellUtils.GetCellFromPool();
                    // The completion and error callbacks both return the pooled cell; only the
                    // completion callback closes the dialog.
                    LoadingTaskForm.Start("新建表格...", true,
                        (progressReport, checkCancel, f) =>
                        {
                            // Every new table takes the part name as its title.
                            string title = part.Name;
                            int totalCount = selectedInfo.SelectedTables.Count;
                            int createdCount = 0;
                            /// 模板名称组
                            var mbNodeNames = new Dictionary<long, string>();
                            // Names are fetched for the part's existing templates as well as the
                            // selected ones, so the attachment list also covers tables already in
                            // the part. For example, existing {1, 2} and selected {2, 3} give ids
                            // 1, 2 and 3, each once.
                            var distinctNodes = (part.Infos ?? new List<InfoModel>()).Select(m => m.MbNodeId).XUnion(selectedInfo.SelectedTables.Select(m => m.Id)).XDistinct();
                            foreach (var distinctNode in distinctNodes)
                            {
                                var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand()
                                {
                                    NodeId = distinctNode
                                }, m => m.ReturnNode);
                                if (mbNode != null)
                                {
                                    mbNodeNames.Add(mbNode.Id, mbNode.Title);
                                }
                            }
                            foreach (var table in selectedInfo.SelectedTables)
                            {
                                // Cancel is checked before each table, so tables saved before the
                                // cancel stay saved and stay in the tree.
                                if (checkCancel())
                                {
                                    return;
                                }
                                // The selected table's Id is matched against template ids. The
                                // template's CellInfoId is read with .Value to fetch its cell
                                // content.
                                var mbNode = mbNodes.Find(m => m.Id == table.Id);
                                var mbCellData = _commandSender.SendAndGetResult(new GetMbCellDataCommand()
                                {
                                    CellInfoId = mbNode.CellInfoId.Value
                                }, m => m.ReturnCellData);
                                /// 1.1 填充数据
                                var unitMbNode = UniteMbNodeModel.FromOfficialMbNode(mbNode);
                                // The shared cell is loaded with this template's content before
                                // any fill, so each table starts from its own template.
                                CellUtils.SetContent(cell, mbCellData);
                                // Fills the header from the part's serial number and title with
                                // the unit project settings. The next call fills the pile and date
                                // fields with pile filling enabled.
                                this.FillPrimaryCell(cell, unitMbNode, part.SerialNumber, title,
                                    true,
                                    this.CreateUnitProjectSettingAccess(unitProjectWbsCode), default(RandomFillingRangeType));
                                this.FillGongLuLink(cell, part.Pile, part.PilePart, part.ConstructDate, part.ConstructEndDate, part.CheckDate, pileEnable: true);
                                /// 回填检验批附件清单名称
                                List<string> qualityFiles = mbNodeNames.Where(m => m.Key != mbNode.Id).Select(m => m.Value).ToList();
                                // The attachment list holds the name of every other template in
                                // the map. For example, while filling template 2 with names known
                                // for 1, 2 and 3, it gets the names of 1 and 3.
                                GongLuUtils.FillJianYanPiFuFuJian(cell, qualityFiles);
                                /// 获取填充数据的日期
                                DateTime? baYanDate = this.GetCellBaoYanDate(cell);
                                ///1.2 获取byte数据
                                byte[] cellData = CellUtils.GetContent(cell);

                                // Each table is saved as soon as it is filled, so tables finished
                                // before a failure or a cancel stay on the server. SortNo comes
                                // from SearchMaxSortNo on the tree node at the time of each save.
                                var newInfo = this._commandSender.SendAndGetResult(new CreateInfoCommand()
                                {
                                    PartId = part.Id,
                                    Info = new CreateInfoModel()
                                    {
                                        Title = title,
                                        BaYanDate = baYanDate,
                                        SortNo = this.SearchMaxSortNo(node),
                                        MbNodeId = mbNode.Id,
                                        TableCellData = cellData
                                    }
                                }, m => m.ReturnInfo);
                                // The new info node is added, the parent is expanded and the node
                                // is scrolled into view on the form's thread.
                                FormExtensions.Invoke(this, new XAction(() =>
                                {
                                    var newInfoNode = this.CreateInfoNode(newInfo);
                                    node.Nodes.Add(newInfoNode);

                                    ///展开
                                    node.Expand();
                                    /// 显示出来
                                    newInfoNode.EnsureVisible();
                                }));
                                // Progress shows the 1-based position, such as 2/5 for the second
                                // of five tables.
                                progressReport(string.Format("新建表格 {0}/{1}", createdCount + 1, totalCount));
                                createdCount++;
                            }
                        }, f =>
                        {
                            /// 表格关闭
                            CellUtils.ReleaseCellToPool(cell);
                            FormExtensions.Invoke(this, new XAction(() =>
                            {
                                addTableForm.Close();
                            }));
                        }, (ex, f) =>
                        {
                            // On error the cell is returned, but the dialog is left open and no
                            // message is shown.
                            CellUtils.ReleaseCellToPool(cell);
                        });
                });
                addTableForm.StartPosition = FormStartPosition.CenterScreen;
                addTableForm.ShowDialog(this);
            };
            createBachFunc();
        }


        /// <summary>
        /// Adds template-filled tables under a folder node. The table title is the folder's
        /// EngineeringPart when it is set, otherwise the node name. The fill data comes from the
        /// folder: its records, sort number and unit properties.
        /// </summary>
        private void CreatePart2(GarroRa.Models.Wbs1.WbsNodeFolder wbsNode, TreeNode node,
            List<AddTableFolderForm.TableModel> tables, List<Models.MbNodeModel> mbNodes,
            string unitProjectWbsCode)
        {
            // The folder property is fetched when the delegate runs, before the dialog opens, and
            // is also passed to the dialog as its last argument.
            XAction createBachFunc = () =>
            {
                string labelname = wbsNode.Name;
                /// 获取对应的文件夹名称
                var folderModel = _commandSender.SendAndGetResult(new GetFolderUnitPropertyCommand()
                {
                    FolderId = wbsNode.Id
                }, m => m.ReturnFolderUnitPropertyModel);
                // With no property model from the server, an empty one is made. Its sub-item,
                // division and unit names come from the text of the node GetNearFolderUnitWbsNode
                // returns for each level label, with the bracketed label stripped. If no node is
                // returned, that name stays null.
                if (folderModel is null)
                {
                    folderModel = new FolderUnitPropertyModel();
                    folderModel.SubItemName = this.GetNearFolderUnitWbsNode(node, "分项工程")?.Text.Replace("[分项工程]", "");
                    folderModel.DivisionName = this.GetNearFolderUnitWbsNode(node, "分部工程")?.Text.Replace("[分部工程]", "");
                    folderModel.UnitName = this.GetNearFolderUnitWbsNode(node, "单位工程")?.Text.Replace("[单位工程]", "");
                }
                if (!string.IsNullOrEmpty(folderModel.EngineeringPart))
                {
                    labelname = folderModel.EngineeringPart;
                }
                // EngineeringPart is used as both Pile and PilePart. The construct dates are not
                // set here, so CheckDate is the only date from the folder that reaches the fill.
                var part = new PartModel { Infos = wbsNode.Infos, SerialNumber = wbsNode.SortNo, Pile = folderModel.EngineeringPart, PilePart = folderModel.EngineeringPart, CheckDate = folderModel.CheckDate };

                AddTableFolderForm addTableForm = null;
                addTableForm = new AddTableFolderForm(wbsNode.Name, tables, (selectedInfo) =>
                {
                    /// 加载真正的数据
                    AxCell cell = CellUtils.GetCellFromPool();
                    LoadingTaskForm.Start("新建表格...", true,
                        (progressReport, checkCancel, f) =>
                        {
                            ///0.1 把选中的东西去重
                            var selectedMbNodeIds = selectedInfo.SelectedTables.Select(m => m.Id).XDistinct();
                            /// 模板名称组
                            var mbNodeNames = new Dictionary<long, string>();
                            /// 批量生成表格的所用的模板id的名称
                            foreach (var selectedMbNodeId in selectedMbNodeIds)
                            {
                                var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand()
                                {
                                    NodeId = selectedMbNodeId
                                }, m => m.ReturnNode);
                                if (mbNode != null)
                                {
                                    mbNodeNames.Add(mbNode.Id, mbNode.Title);
                                }
                            }
                            int totalCount = selectedInfo.SelectedTables.Count;
                            int cbCount = 0;
                            var distinctNodes = (part.Infos ?? new List<InfoModel>()).Select(m => m.MbNodeId).XUnion(selectedInfo.SelectedTables.Select(m => m.Id)).XDistinct();
                            foreach (var distinctNode in distinctNodes)
                            {
                                var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand()
                                {
                                    NodeId = distinctNode
                                }, m => m.ReturnNode);
                                if (mbNode != null)
                                {
                                    mbNodeNames[mbNode.Id] = mbNode.Title;
                                }
                            }
                            // Cancel is checked before each table, as in CreatePart. Tables
                            // already saved stay in place.
                            foreach (var table in selectedInfo.SelectedTables)
                            {
                                if (checkCancel())
                                {
                                    return;
                                }
                                var mbNode = mbNodes.Find(m => m.Id == table.Id);
                                var mbCellData = _commandSender.SendAndGetResult(new GetMbCellDataCommand()
                                {
                                    CellInfoId = mbNode.CellInfoId.Value
                                }, m => m.ReturnCellData);
                                /// 1.1 填充数据
                                var unitMbNode = UniteMbNodeModel.FromOfficialMbNode(mbNode);
                                CellUtils.SetContent(cell, mbCellData);
                                // The folder's sort number and the label name go into the header
                                // fill, with 0 as the random-filling range value.
                                this.FillPrimaryCell(cell, unitMbNode, part.SerialNumber, labelname,
                                    true,
                                    this.CreateUnitProjectSettingAccess(unitProjectWbsCode), 0);

                                this.FillGongLuLink(cell, part.Pile, part.PilePart, part.ConstructDate, part.ConstructEndDate, part.CheckDate, pileEnable: true);

                                List<string> qualityFiles = new List<string>();
                                // Unlike CreatePart, each other template's title is cut at its
                                // last underscore before it goes into the attachment list.
                                foreach (var item in mbNodeNames)
                                {
                                    if (item.Key != mbNode.Id)
                                    {
                                        // Only the part before the last underscore is kept, so
                                        // "X_Y" becomes "X". A title with no underscore is kept
                                        // whole.
                                        int underscoreIndex = item.Value.LastIndexOf("_");
                                        string parentName = underscoreIndex >= 0 ? item.Value.Substring(0, underscoreIndex) : item.Value;
                                        qualityFiles.Add(parentName);
                                    }
                                }
                                GongLuUtils.FillJianYanPiFuFuJian(cell, qualityFiles);
                                // 填充表格公式
                                var curMbNodeTitle = mbNodeNames[mbNode.Id];
                                // curMbNodeName keeps the text from the last underscore on, with
                                // the underscore included; for example, "A_B" gives "_B". A title
                                // with no underscore is kept whole.
                                var curMbNodeName = curMbNodeTitle.LastIndexOf('_') >= 0 ? curMbNodeTitle.Substring(curMbNodeTitle.LastIndexOf('_')) : curMbNodeTitle;
                                if (qualityFiles != null && qualityFiles.Count>0 && qualityFiles.Contains(curMbNodeName))
                                {
                                    //附件清单不需要进行32个公式填充
                                    cell.CalculateAll();
                                }
                                else
                                {
                                    cell.CalculateAll();
                                }
                                // Each table is saved under the folder and added to the tree as
                                // soon as it is filled.
                                DateTime? baYanDate = this.GetCellBaoYanDate(cell);
                                // The table is saved with the folder's WbsCode and node id rather
                                // than a part id. The stored content is read from the cell after
                                // CalculateAll has run.
                                var newInfo = this._commandSender.SendAndGetResult(new CreateFolderInfoCommand()
                                {
                                    WbsCode = wbsNode.WbsCode,
                                    WbsNodeId = wbsNode.Id,
                                    Info = new CreateInfoModel()
                                    {
                                        Title = labelname,
                                        BaYanDate = baYanDate,
                                        SortNo = this.SearchMaxSortNo(node),
                                        MbNodeId = mbNode.Id,
                                        TableCellData = CellUtils.GetContent(cell)
                                    }
                                }, m => m.ReturnInfo);
                                // The new info node is added to the folder node and shown on the
                                // form's thread.
                                FormExtensions.Invoke(this, new XAction(() =>
                                {
                                    var newInfoNode = this.CreateInfoNode(newInfo);
                                    node.Nodes.Add(newInfoNode);
                                    node.Expand();
                                    newInfoNode.EnsureVisible();
                                }));
                            }
                        }, f =>
                        {
                            /// 表格关闭
                            CellUtils.ReleaseCellToPool(cell);
                            FormExtensions.Invoke(this, new XAction(() =>
                            {
                                addTableForm.Close();
                            }));
                        }, (ex, f) =>
                        {
                            // On error the cell is returned, and the dialog stays open with no
                            // message.
                            CellUtils.ReleaseCellToPool(cell);
                        });
                }, folderModel);
                addTableForm.StartPosition = FormStartPosition.CenterScreen;
                addTableForm.ShowDialog(this);
            };
            createBachFunc();
        }
    }
}
