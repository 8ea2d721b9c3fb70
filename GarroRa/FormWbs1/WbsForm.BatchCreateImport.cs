/*
 * Handles the WBS tree's batch-create and batch-import menu actions, which fill template cells
 * into new parts and attach those parts under the current WBS node. Each handler works out a
 * default serial number from the existing parts, picks default templates and finds the enclosing
 * unit-project node. It then opens a dialog whose callback does the work inside LoadingTaskForm.
 * For each serial number, the callback loads each chosen template into one pooled cell and fills
 * it through FillPrimaryCell, FillGongLuLink and GongLuUtils. It stores the cell content in a
 * CreatePartCommand, sends that command, and adds the returned part and its infos to the tree
 * through Invoke. Both the completion and the error handler return the pooled cell to the pool,
 * but only completion closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NPOI.OpenXmlFormats.Dml;
using NortaNia;
using SyroRex;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm;
using SyroRex.Delegates;
using SyroRex.Bus;
using SyroRex.Logging;
using WelvoZo.Commands.CenterForms;
using BraroRia.Formulas;
using BraroRia;
using GarroRa.Commands;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Links;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Utils;
using CreatePartCommand = GarroRa.Commands2.Wbs1Datas.CreatePartCommand;
using GarroRa.Events;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models.Wbs1;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm
    {
       /// <summary>
       /// Opens the batch-create dialog for the selected WBS node. The dialog's callback creates
       /// Amount consecutive parts that share one name, pile and set of dates, and each part holds
       /// one filled table per selected template.
       /// </summary>
       private void OnBatchCreateBtnClick(object sender, EventArgs e)
        {
            NodeMenu.Hide();
            // Without a selected WBS reference node there is nothing to attach parts to, so the
            // handler shows the message and stops.
            if (WbsTreeView.CurrentWbsRefNode == null)
            {
                MessageBox.Show("请切换到分项节点下后再操作");
                return;
            }
            var wbsNode = WbsTreeView.CurrentWbsRefNode.Model;
            var parentWbsNode = WbsTreeView.CurrentWbsRefNode.ParentRefNode?.Model;
            var node = WbsTreeView.CurrentWbsNode;
            // Maps each existing part's serial number to its name; ToDictionary throws if two
            // parts share a serial number.
            Dictionary<int, string> names = _commandSender.SendAndGetResult<List<PartModel>, GetPartByWbsCommand>(new GetPartByWbsCommand() { WbsCode = wbsNode.Code }, m => m.ReturnParts).ToDictionary(m => m.SerialNumber, m => m.Name);
            // With no parts the maximum is 0, so the dialog's default serial number becomes 1.
            int maxSerialNumber = names.Count == 0 ? 0 : names.Max(m => m.Key);
            var tables = new List<CreateBatchForm.TableModel>();
            // TryGetValue succeeds only when at least one part exists, and partName then holds the
            // name of the highest-numbered part; otherwise partName is null.
            if (names.TryGetValue(maxSerialNumber, out var partName))
            {
                // The command carries only the WBS code. If the returned part has no infos, the
                // maximum is lowered by one so the dialog proposes that serial number again:
                // serials 1 to 3 with an empty returned part give a default of 3 rather than 4. If
                // it has infos, their templates become the dialog's preselected tables.
                var part = _commandSender.SendAndGetResult<PartModel, CreatePartCommand>(new CreatePartCommand() { WbsCode = wbsNode.Code }, m => m.ReturnPart);
                if (part.Infos.Count == 0)
                    maxSerialNumber--;
                else
                    tables.AddRange(part.Infos.Select(m =>
                    {
                        // Each info's template is fetched by its MbNodeId to get the id and title
                        // shown in the dialog.
                        var mbNode = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(new GetMbNodeCommand() { NodeId = m.MbNodeId }, q => q.ReturnNode);
                        return new CreateBatchForm.TableModel() { Id = mbNode.Id, Title = mbNode.Title };
                    }));
            }

            if (tables.Count == 0)
            {
                // Fallback when no tables came from an existing part: the first local template
                // whose id is listed by the process matching the WBS node's process code. A null
                // process code is looked up as an empty key.
                var mbNode = _mbDataSet.MbNodes.Find(m => _mbDataSet.Processes.TryGetValue(wbsNode.ProcessCode ?? string.Empty, out var process) && process.MbNodeIds?.Contains(m.Id) == true);
                if (mbNode != null)
                {
                    tables.Add(new CreateBatchForm.TableModel() { Id = mbNode.Id, Title = mbNode.Title });
                }
            }

            WbsTreeViewNode node1 = WbsTreeView.CurrentWbsRefNode;
            // Climbs from the current node itself until it reaches a unit-project node or the tree
            // root, so unitProjectWbsCode falls back to the root's code when no node on the path
            // is a unit project.
            while (node1.ParentRefNode != null && !node1.Model.IsUnitProjectNode)
            {
                node1 = node1.ParentRefNode;
            }

            var unitProjectWbsCode = node1.Model.Code;

            var mbNodes = _mbDataSet.MbNodes;
            
            CreateBatchForm createBatchForm = null;
            // The callback receives the dialog's choices. The trailing arguments are the default
            // serial number, a default amount of 1 and the latest part name.
            createBatchForm = new CreateBatchForm(wbsNode.Name, tables, selectedInfo =>
            {
                // One pooled cell is reused for every template of every part; SetContent replaces
                // its content before each fill.
                var cell = CellUtils.GetCellFromPool(null);
                LoadingTaskForm.Start("新建批次...", true, (progressReport, checkCancel, f) =>
                {
                    var mbNodeDict = new Dictionary<long, string>();
                    // Titles of all selected templates, keyed by id, used later to list the other
                    // tables as attachments; XDistinct keeps Add from meeting a duplicate key.
                    foreach (var id in selectedInfo.SelectedTables.Mapping(m => m.Id).XDistinct())
                    {
                        var t = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(new GetMbNodeCommand() { NodeId = id }, m => m.ReturnNode);
                        if (t != null)
                        {
                            mbNodeDict.Add(t.Id, t.Title);
                        }
                    }

                    // Covers Amount serial numbers starting at the chosen one; for example, start
                    // 4 with amount 3 creates parts 4, 5 and 6.
                    for (int serialNumber = selectedInfo.SerialNumber; serialNumber < selectedInfo.SerialNumber + selectedInfo.Amount; serialNumber++)
                    {
                        // Cancellation is checked once per part, so a part already being filled is
                        // finished and sent before the loop stops.
                        if (checkCancel() == true)
                        {
                            return;
                        }

                        // A non-empty pile part takes precedence over the pile as the part name
                        // and the info title.
                        var name = !string.IsNullOrEmpty(selectedInfo.PilePart) ? selectedInfo.PilePart : selectedInfo.Pile;

                        // 添加分项
                        var partCommand = new CreatePartCommand()
                        {
                            SerialNumber = serialNumber,
                            ParentWbsCode = parentWbsNode?.Code,
                            ParentWbsName = parentWbsNode?.Name,
                            ProcessCode = wbsNode.ProcessCode,
                            ProcessName = wbsNode.ProcessName,
                            WbsCode = wbsNode.Code,
                            WbsName = wbsNode.Name,
                            Name = name,
                            Pile = selectedInfo.Pile,
                            PilePart = selectedInfo.PilePart,
                            ConstructDate = selectedInfo.ConstructDate,
                            ConstructEndDate = selectedInfo.ConstructEndDate,
                            CheckDate = selectedInfo.CheckDate,
                            Infos = new List<CreateInfoModel>()
                        };

                        // index becomes each info's SortNo, which keeps the order of the selected
                        // tables.
                        var index = 0;
                        foreach (var table in selectedInfo.SelectedTables)
                        {
                            // Requires every selected template to be in the local template set
                            // with a cell info id. The template bytes are fetched again for each
                            // table of each part.
                            var mbNode = mbNodes.Find(m => m.Id == table.Id);
                            var pData = _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(new GetMbCellDataCommand() { CellInfoId = mbNode.CellInfoId.Value }, m => m.ReturnCellData);
                            var model = UniteMbNodeModel.FromOfficialMbNode(mbNode);

                            CellUtils.SetContent(cell, pData);
                            // The fill order matters: template content first, then the primary
                            // fields for this serial number and name, then the pile and date
                            // links, then the attachment list. Only after all of these are the
                            // report date and the final content read.
                            FillPrimaryCell(cell, model, serialNumber, name, true, CreateUnitProjectSettingAccess(unitProjectWbsCode), RandomFillingRangeType.All);
                            FillGongLuLink(cell, selectedInfo.Pile, selectedInfo.PilePart, selectedInfo.ConstructDate, selectedInfo.ConstructEndDate, selectedInfo.CheckDate, true, true);
                            var fileNames = new List<string>();
                            int fileIndex = 0;
                            // Lists every other selected template as an attachment of this table,
                            // numbered from 1. A title with a space after its first character is
                            // split at the first space and reordered, so "A B" becomes "1.B  A".
                            // Titles without such a space stay whole, as in "1.A".
                            foreach (var item in mbNodeDict.XFindAll(m => m.Key != mbNode.Id))
                            {
                                fileIndex++;
                                var g = item.Value.IndexOf(' ');
                                if (g > 0)
                                {
                                    var items = new string[] { item.Value.Substring(0, g), item.Value.Substring(g + 1) };
                                    fileNames.Add(string.Format("{0}.{1}  {2}", fileIndex, items[1], items[0]));
                                }
                                else
                                {
                                    fileNames.Add(string.Format("{0}.{1}", fileIndex, item.Value));
                                }

                            }

                            GongLuUtils.FillJianYanPiFuFuJian(cell, fileNames);

                            // The report date is read after all filling, so it reflects the
                            // finished cell.
                            var baoYanDate = GetCellBaoYanDate(cell);
                            var tableCellData = CellUtils.GetContent(cell);

                            //添加批量
                            partCommand.Infos.Add(new CreateInfoModel()
                            {
                                Title = name,
                                SortNo = index,
                                BaYanDate = baoYanDate,
                                MbNodeId = mbNode.Id,
                                TableCellData = tableCellData
                            });
                            index++;
                        }

                        // One command creates the part and all its infos; the returned part
                        // supplies the ids used for the tree nodes.
                        var newPart = _commandSender.SendAndGetResult<PartModel, CreatePartCommand>(partCommand, m => m.ReturnPart);
                        (this).AppendHadPartWbsCodes(newPart);
                        // Tree changes go through Invoke so they run on the thread that owns the
                        // form's controls.
                        Invoke(new XAction(() =>
                        {
                            var partNode = CreatePartNode(newPart);

                            // The new part goes in before the first child whose Tag is a
                            // WbsNodeModel, which keeps parts ahead of child WBS nodes. With no
                            // such child, the part is appended.
                            int insertIndex = -1;
                            for (int i = 0; i < node.Nodes.Count; i++)
                            {
                                var checkNode = node.Nodes[i];
                                if (checkNode.Tag is WbsNodeModel)
                                {
                                    insertIndex = i;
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

                            if (node.IsExpanded != true)
                            {
                                node.Expand();
                            }

                            (this).AppendHadPartWbsCodes(newPart);

                            node.Expand();

                            // Adds one child node per returned info, in the order of
                            // newPart.Infos.
                            foreach (var info in newPart.Infos)
                            {
                                var mbNode = CreateInfoNode(info);
                                partNode.Nodes.Add(mbNode);
                            }

                            partNode.Expand();
                            partNode.EnsureVisible();

                            // Selects the part's first table, so after the loop the last created
                            // part's first table is current.
                            if (partNode.Nodes.Count > 0)
                            {
                                WbsTreeView.SetCurrentNode(partNode.Nodes[0], true);
                            }
                        }));
                        // Reports a 1-based count; for example, the second of three parts reports
                        // 2/3.
                        progressReport($"新建批次 {serialNumber - selectedInfo.SerialNumber + 1}/{selectedInfo.Amount}");
                    }
                }, f =>
                {
                    // On completion the cell goes back to the pool and the dialog is closed on the
                    // UI thread.
                    CellUtils.ReleaseCellToPool(cell);
                    Invoke(new XAction(() =>
                    {
                        createBatchForm.Close();
                    }));
                }, (ex, f) =>
                {
                    // On failure only the cell is released, and the dialog stays open.
                    CellUtils.ReleaseCellToPool(cell);
                });
            },maxSerialNumber + 1, 1, partName);
            createBatchForm.StartPosition = FormStartPosition.CenterScreen;
            // The dialog is modal; work starts only when the dialog calls the callback.
            createBatchForm.ShowDialog(this);
        }

       /// <summary>
       /// Opens the batch-import dialog. Each entry of the dialog's AmountList becomes one part
       /// with a consecutive serial number, named after the entry's pile and holding the selected
       /// tables whose pile filter matches that pile or is empty.
       /// </summary>
       private void OnBatchImportBtnClick(object sender, EventArgs e)
        {
            NodeMenu.Hide();
            if (WbsTreeView.CurrentWbsRefNode == null)
            {
                MessageBox.Show("请切换到分项节点下后再操作");
                return;
            }
            var wbsNode = WbsTreeView.CurrentWbsRefNode.Model;
            var parentWbsNode = WbsTreeView.CurrentWbsRefNode.ParentRefNode?.Model;
            Dictionary<int, string> names = _commandSender.SendAndGetResult<List<PartModel>, GetPartByWbsCommand>(new GetPartByWbsCommand() { WbsCode = wbsNode.Code }, m => m.ReturnParts).ToDictionary(m => m.SerialNumber, m => m.Name);
            int maxSerialNumber = names.Count == 0 ? 0 : names.Max(m => m.Key);
            // Uses the same default serial number rule as batch create, but the returned part's
            // infos are not used as tables.
            if (names.TryGetValue(maxSerialNumber, out var partName))
            {
                var part = _commandSender.SendAndGetResult<PartModel, CreatePartCommand>(new CreatePartCommand() { WbsCode = wbsNode.Code }, m => m.ReturnPart);
                if (part.Infos.Count == 0)
                    maxSerialNumber--;
            }

            var node = WbsTreeView.CurrentWbsNode;
            var tables = new List<ImportBatchForm.MbTableModel>();
            if (node != null)
            {
                // The current tree node's Tag must be a WbsNodeModel for the cast. The first
                // template registered for that WBS code becomes the default table, and -1 means
                // none.
                var id = _mbDataSet.WbsProcesses.TryGetValue(((WbsNodeModel)node.Tag).Code, out var wbsProcess) && wbsProcess.MbNodeIds?.Count > 0 ? wbsProcess.MbNodeIds[0] : -1;
                if (id != -1)
                {
                    var mbNode =
                        ((GarroRa.Models.MbNodeModel)_commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(
                            new GetMbNodeCommand() {NodeId = id}, m => m.ReturnNode));
                    tables.Add(new ImportBatchForm.MbTableModel()
                        {Id = mbNode.Id, NodeType = mbNode.NodeType, Name = mbNode.Title, TableNumber = mbNode.TableNumber});
                }
            }

            if (tables.Count == 0)
            {
                // Uses the same process-based fallback as batch create when the WBS code gave no
                // template.
                var mbNode = _mbDataSet.MbNodes.Find(m => _mbDataSet.Processes.TryGetValue(wbsNode.ProcessCode ?? string.Empty, out var process) && process.MbNodeIds?.Contains(m.Id) == true);
                if (mbNode != null)
                {
                    tables.Add(new ImportBatchForm.MbTableModel() { Id = mbNode.Id, NodeType = mbNode.NodeType, Name = mbNode.Title, TableNumber = mbNode.TableNumber });
                }
            }

            WbsTreeViewNode node1 = WbsTreeView.CurrentWbsRefNode;

            // Searches upward from the parent for a unit-project node, but never assigns the root,
            // because the loop needs the candidate to have a parent of its own. For root > unit >
            // sub > current the loop ends at unit. If the parent is the root, the loop does not
            // run and the current node itself is checked.
            WbsTreeViewNode treeParentNode = WbsTreeView.CurrentWbsRefNode.ParentRefNode;
            while (treeParentNode != null && treeParentNode.ParentRefNode != null)
            {
                node1 = treeParentNode;

                if (node1.Model.IsUnitProjectNode)
                {
                    break;
                }
                treeParentNode = node1.ParentRefNode;
            }

            // Without a unit-project node on the path, the dialog is not opened and nothing is
            // shown.
            if (!node1.Model.IsUnitProjectNode)
            {
                return;
            }

            var unitProjectWbsCode = node1.Model.Code;

            var mbNodes = _mbDataSet.MbNodes;


            // Only the default serial number and the latest part name are passed; the number of
            // parts comes from the dialog's AmountList.
            ImportBatchForm createBatchForm = null;
            createBatchForm = new ImportBatchForm(wbsNode.Name, tables, selectedInfo =>
            {
                var cell = CellUtils.GetCellFromPool(null);
                LoadingTaskForm.Start("导入批次...", true, (progressReport, checkCancel, f) =>
                {
                    var mbNodeDict = new Dictionary<long, string>();
                    // Keyed by the MbNodeId of each selected table.
                    foreach (var id in selectedInfo.SelectedTables.Mapping(m => m.MbNodeId).XDistinct())
                    {
                        var t = _commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(new GetMbNodeCommand() { NodeId = id }, m => m.ReturnNode);
                        if (t != null)
                        {
                            mbNodeDict.Add(t.Id, t.Title);
                        }
                    }

                    // Creates one part per AmountList entry, with serial numbers consecutive from
                    // the chosen start.
                    for (int serialNumber = selectedInfo.SerialNumber; serialNumber < selectedInfo.SerialNumber + selectedInfo.AmountList.Count; serialNumber++)
                    {
                        if (checkCancel() == true)
                        {
                            return;
                        }

                        // Zero-based position of this part's entry in AmountList.
                        int currentIndex = serialNumber - selectedInfo.SerialNumber;

                        string pileFilter = selectedInfo.AmountList[currentIndex].Pile;
                        // A lazy filter evaluated by the loop below. For example, tables filtered
                        // on "K1", "" and "K2" with entry pile "K1" keep the first two. With no
                        // match, the part is sent with no infos.
                        var tableFilter = selectedInfo.SelectedTables.Where(x => x.PileFilter == pileFilter || string.IsNullOrEmpty(x.PileFilter));

                        // 添加分项
                        var partCommand = new CreatePartCommand()
                        {
                            SerialNumber = serialNumber,
                            ParentWbsCode = parentWbsNode?.Code,
                            ParentWbsName = parentWbsNode?.Name,
                            ProcessCode = wbsNode.ProcessCode,
                            ProcessName = wbsNode.ProcessName,
                            WbsCode = wbsNode.Code,
                            WbsName = wbsNode.Name,
                            Name = selectedInfo.AmountList[currentIndex].Pile,
                            Pile = selectedInfo.AmountList[currentIndex].Pile,
                            PilePart = selectedInfo.AmountList[currentIndex].PierFilter,
                            ConstructDate = selectedInfo.ConstructDate,
                            ConstructEndDate = selectedInfo.ConstructEndDate,
                            CheckDate = selectedInfo.CheckDate,
                            Infos = new List<CreateInfoModel>()
                        };

                        var index = 0;

                        foreach (var table in tableFilter)
                        {
                            var mbNode = mbNodes.Find(m => m.Id == table.MbNodeId);
                            var pData = _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
                                new GetMbCellDataCommand()
                                {
                                    CellInfoId = mbNode.CellInfoId.Value
                                }, m => m.ReturnCellData);
                            var model = UniteMbNodeModel.FromOfficialMbNode(mbNode);

                            CellUtils.SetContent(cell, pData);

                            // The fill uses the entry's pile as the name and its PierFilter as the
                            // pile part; the dates are shared by all entries.
                            FillPrimaryCell(cell, model, serialNumber, selectedInfo.AmountList[currentIndex].Pile, true, CreateUnitProjectSettingAccess(unitProjectWbsCode), RandomFillingRangeType.All);
                            FillGongLuLink(cell, selectedInfo.AmountList[currentIndex].Pile, selectedInfo.AmountList[currentIndex].PierFilter, selectedInfo.ConstructDate, selectedInfo.ConstructEndDate, selectedInfo.CheckDate, true, true);

                            var fileNames = new List<string>();
                            int fileIndex = 0;
                            // The attachment list comes from all selected templates except the
                            // current one, including templates the pile filter left out of this
                            // part.
                            foreach (var item in mbNodeDict.XFindAll(m => m.Key != mbNode.Id))
                            {
                                fileIndex++;
                                var g = item.Value.IndexOf(' ');
                                if (g > 0)
                                {
                                    var items = new string[] { item.Value.Substring(0, g), item.Value.Substring(g + 1) };
                                    fileNames.Add(string.Format("{0}.{1}  {2}", fileIndex, items[1], items[0]));
                                }
                                else
                                {
                                    fileNames.Add(string.Format("{0}.{1}", fileIndex, item.Value));
                                }
                            }

                            GongLuUtils.FillJianYanPiFuFuJian(cell, fileNames);

                            var baoYanDate = GetCellBaoYanDate(cell);
                            var tableCellData = CellUtils.GetContent(cell);

                            //添加批量
                            partCommand.Infos.Add(new CreateInfoModel()
                            {
                                Title = pileFilter,
                                SortNo = index,
                                BaYanDate = baoYanDate,
                                MbNodeId = mbNode.Id,
                                TableCellData = tableCellData
                            });
                            index++;
                        }

                        // One command per AmountList entry creates the part with its filtered
                        // tables.
                        var newPart = _commandSender.SendAndGetResult<PartModel, CreatePartCommand>(partCommand, m => m.ReturnPart);

                        AppendHadPartWbsCodes(newPart);
                        // Uses the same tree insertion, expansion and selection rules as batch
                        // create, run on the form's thread.
                        Invoke(new XAction(() =>
                        {
                            var partNode = CreatePartNode(newPart);

                            int insertIndex = -1;
                            for (int i = 0; i < node.Nodes.Count; i++)
                            {
                                var checkNode = node.Nodes[i];
                                if (checkNode.Tag is WbsNodeModel)
                                {
                                    insertIndex = i;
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

                            if (node.IsExpanded != true)
                            {
                                node.Expand();
                            }

                            AppendHadPartWbsCodes(newPart);

                            node.Expand();

                            foreach (var info in newPart.Infos)
                            {
                                var mbNode = CreateInfoNode(info);
                                partNode.Nodes.Add(mbNode);
                            }

                            partNode.Expand();
                            partNode.EnsureVisible();

                            if (partNode.Nodes.Count > 0)
                            {
                                WbsTreeView.SetCurrentNode(partNode.Nodes[0], true);
                            }
                        }));
                        // Reports a 1-based position out of the AmountList count.
                        progressReport($"新建批次 {serialNumber - selectedInfo.SerialNumber + 1}/{selectedInfo.AmountList.Count}");
                    }
                }, f =>
                {
                    // On completion the cell is released and the dialog is closed on the UI
                    // thread.
                    CellUtils.ReleaseCellToPool(cell);
                    Invoke(new XAction(() =>
                    {
                        createBatchForm.Close();
                    }));
                }, (ex, f) =>
                {
                    // On failure only the cell is released, and the dialog stays open.
                    CellUtils.ReleaseCellToPool(cell);
                });
            }, maxSerialNumber + 1, partName);
            createBatchForm.StartPosition = FormStartPosition.CenterScreen;
            // The dialog is modal; the import runs only when the dialog calls the callback.
            createBatchForm.ShowDialog(this);
        }
       
    }
}
