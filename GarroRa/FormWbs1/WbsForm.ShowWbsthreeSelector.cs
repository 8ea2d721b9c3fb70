/*
 * Handles a request to create several table records under one WBS node on a background worker. For
 * each selected template table it loads the template into a shared cell, fills it, reads back the
 * inspection date and content, and saves a new record through the command sender. The new record
 * is then shown in the tree on the UI thread, where the unit properties are also saved. The shared
 * cell goes back to the pool when the work finishes or fails, and the add-table form is closed
 * only on normal completion.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Extensions;
using BraroRia.Formulas;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Utils;
namespace GarroRa.FormWbs1
{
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
        #region CommandHandle

        #region ShowWbsthreeSelectorCommand

        /// <summary>
        /// Depends on several members set before it runs: selectedInfo, wbsNode, mbNodes, cell,
        /// labelname, node, folderModel, unitProjectWbsCode and addTableForm.
        /// </summary>
        public void Handle(ShowWbsthreeSelectorCommand command)
        {
            _backgroundWorkerService.DoWork(
                (progressReport, checkCancel, f) =>
                {
                    // Total used in the progress text; i counts finished tables. unitPropertyAdded
                    // keeps the add branch below to a single send across all iterations.
                    var tableCount = selectedInfo.SelectedTables.Count;
                    var i = 0;
                    var unitPropertyAdded = false;
                    #region 存储已选工程量下的所属单位工程，以便更新分部专项工程量
                    // Combines the template ids of records already under the node with the ids of
                    // the newly selected tables, so the attachment list covers both.
                    var sectionSelectedExpressions = (wbsNode.Infos ?? new List<InfoModel>()).Mapping(m => m.MbNodeId).XUnion(selectedInfo.SelectedTables.Mapping(m => m.Id));
                    var projectIndicatorMbNodeIds = sectionSelectedExpressions.XDistinct();
                    var projectIndicatorMbNodes = new Dictionary<long, string>();
                    foreach (var id in projectIndicatorMbNodeIds)
                    {
                        // Looks up each template node one at a time; ids that return no node are
                        // left out of the id-to-title map.
                        var indicatorMbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand { NodeId = id }, m => m.ReturnNode);
                        if (indicatorMbNode != null) projectIndicatorMbNodes.Add(indicatorMbNode.Id, indicatorMbNode.Title);
                    }

                    #endregion

                    //处理选中的
                    foreach (var table in selectedInfo.SelectedTables)
                    {
                        // Checked once per table, so tables saved before cancellation stay saved
                        // and no finishing steps run for the rest.
                        if (checkCancel())
                            return;
                        //找到对应的模板节点
                        var mbNode = mbNodes.Find(m => m.Id == table.Id);
                        //加载模版内容
                        var mbContent = _commandSender.SendAndGetResult(new GetMbCellDataCommand { CellInfoId = mbNode.CellInfoId.Value }, m => m.ReturnCellData);
                        var unitMbNode = UniteMbNodeModel.FromOfficialMbNode(mbNode);
                        //填充并回写
                        CellUtils.SetContent(cell, mbContent);
                        var currentPartName = labelname;
                        // A non-empty engineering part from the selection replaces labelname as
                        // the part name passed to both fill calls below.
                        if (!string.IsNullOrEmpty(selectedInfo.EngineeringPart)) currentPartName = selectedInfo.EngineeringPart;
                        FillPrimaryCell(cell, unitMbNode, wbsNode.SortNo, currentPartName,
                            randomFillingRangeType: RandomFillingRangeType.RandomRange,
                            unitProjectSettingAccess: CreateUnitProjectSettingAccess(unitProjectWbsCode));
                        FillGongLuLink(cell, currentPartName, currentPartName);

                        //基础表格添加验评批复附件
                        var containsProjectIndicatorMbNodeIds = projectIndicatorMbNodes.XFindAll(m => m.Key != mbNode.Id);
                        var containsProjectIndicatorMbNodeTitles = containsProjectIndicatorMbNodeIds
                            .Mapping(m => m.Value);
                        GongLuUtils.FillJianYanPiFuFuJian(cell, containsProjectIndicatorMbNodeTitles);

                        //填写完后获取当前的报验日期并创建子节点
                        var baoYanDate = GetCellBaoYanDate(cell);

                        // Taken after every fill step, so the saved record holds the fully filled
                        // cell.
                        var content = CellUtils.GetContent(cell);
                        var createFolderInfoCommand = new CreateFolderInfoCommand
                        {
                            WbsCode = wbsNode.WbsCode,
                            WbsNodeId = wbsNode.Id,
                            Info = new CreateInfoModel
                            {
                                Title = labelname,
                                BaYanDate = baoYanDate,
                                MbNodeId = mbNode.Id,
                                TableCellData = content
                            }
                        };

                        // If this returns null, the UI step below adds no tree node and sends no
                        // unit properties.
                        var newInfo = _commandSender.SendAndGetResult(createFolderInfoCommand, m => m.ReturnInfo);

                        // Tree changes have to happen on the UI thread. Invoke blocks until the
                        // lambda ends, so a flag set inside it is already seen by the next table.
                        this.Invoke(() =>
                        {
                            if (newInfo == null) return;
                            var newChildInfoNode = CreateInfoNode(newInfo);
                            node.Nodes.Add(newChildInfoNode);
                            node.Expand();
                            newChildInfoNode.EnsureVisible();
                            // Unit properties are sent for every record created, so with several
                            // tables the same values are written repeatedly; a new row is added once.
                            if (newInfo != null)
                            {
                                // An existing folder property record with a positive Id is updated
                                // on every pass. Without one, a record is added on the first
                                // successful pass only.
                                if (folderModel!=null&&folderModel.Id > 0)
                                {
                                    var folderUnitPropertyCommand = new UpdateFolderUnitPropertyCommand();
                                    folderUnitPropertyCommand.Id = folderModel.Id;
                                    folderUnitPropertyCommand.FolderId= folderModel.FolderId;
                                    folderUnitPropertyCommand.UnitName = selectedInfo.UnitName;
                                    folderUnitPropertyCommand.DivisionName = selectedInfo.DivisionName;
                                    folderUnitPropertyCommand.SubItemName = selectedInfo.SubItemName;
                                    folderUnitPropertyCommand.EngineeringPart = selectedInfo.EngineeringPart;
                                    folderUnitPropertyCommand.Prefix = selectedInfo.Prefix;
                                    folderUnitPropertyCommand.CheckDate = selectedInfo.CheckDate;
                                    _commandSender.Send(folderUnitPropertyCommand);
                                }
                                else if (!unitPropertyAdded)
                                {
                                    var folderUnitPropertyCommand = new AddFolderUnitPropertyCommand();
                                    folderUnitPropertyCommand.FolderId = wbsNode.Id;
                                    folderUnitPropertyCommand.UnitName = selectedInfo.UnitName;
                                    folderUnitPropertyCommand.DivisionName = selectedInfo.DivisionName;
                                    folderUnitPropertyCommand.SubItemName = selectedInfo.SubItemName;
                                    folderUnitPropertyCommand.EngineeringPart = selectedInfo.EngineeringPart;
                                    folderUnitPropertyCommand.Prefix = selectedInfo.Prefix;
                                    folderUnitPropertyCommand.CheckDate = selectedInfo.CheckDate;
                                    _commandSender.Send(folderUnitPropertyCommand);
                                    unitPropertyAdded = true;
                                }
                            }
                        });
                        // With 3 tables the first pass reports "新建表格 1/3" and the last reports
                        // "新建表格 3/3".
                        progressReport($"新建表格 {i + 1}/{tableCount}");
                        i += 1;

                    }
                },
                finished: f =>
                {
                    // Runs after the loop ends, including after a cancel. It frees the shared cell
                    // and closes the add-table form on the UI thread.
                    CellUtils.ReleaseCellToPool(cell);            //释放cell
                    this.Invoke(() => addTableForm.Close());
                },
                exception: (ex, f) =>
                {
                    // On failure only the cell is freed; the add-table form stays open.
                    CellUtils.ReleaseCellToPool(cell);
                });
        }

        #endregion

        #endregion
    }
}
