/*
 * Creates tables in the WBS tree and renames its nodes. It fetches template cell data, asks the
 * user for part names, and then creates either one table per part or a single summary table. That
 * summary table can optionally be collected afterwards. The work runs inside a loading or progress
 * form, while tree edits and dialogs inside that work go through Invoke. Both creation paths may
 * first create a folder and then retarget the node id and tree node to it, so new tables land
 * inside. Storage changes are sent as commands through _commandSender, and the results are
 * mirrored into WbsTreeView.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.Wbs;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using BraroRia.Formulas;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Common;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbsSelectorCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 在加载窗体中执行（进度只报文字）
        /// </summary>
        private void ShowLoadingForm(LoadingTaskForm.WorkWithoutResultHandler work)
        {
            // C# picks between the two overloads by the lambda's shape: a work body that calls
            // progressReport with text only binds here, as CreateByParts does.
            LoadingTaskForm.Start("请稍候...", true, work, null, null, null, _log);
        }

        /// <summary>
        /// 在进度窗体中执行（进度报百分比和文字，-1 表示不定进度）
        /// </summary>
        private void ShowLoadingForm(ProgressTaskForm.WorkWithoutResultHandler work)
        {
            // A work body that calls progressReport with a percent and text binds here, as
            // CollectionByOneTable and RenameNode do; the code passes -1 while a step has no
            // measurable length and 100 once it is finished.
            ProgressTaskForm.Start("请稍候...", false, work, null, null, null, _log);
        }

        /// <summary>
        /// 新建表格用的模板数据：有样表时取样表，否则取模板节点
        /// </summary>
        private byte[] GetMbCellData(CreateInfoCommand command)
        {
            // The same returned byte array feeds every table created from one command, because
            // callers capture it once and hand it to each CreateWbsInfo call through a lambda.
            return command.ExampleCellInfoId == null
                ? _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(
                    new GetMbNodeCellDataCommand { MbNodeId = command.MbNode.Id, OfficialMb = command.MbNode.OfficialMb },
                    m => m.ReturnCellData)
                : _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
                    new GetMbCellDataCommand { CellInfoId = command.ExampleCellInfoId.Value },
                    m => m.ReturnCellData);
        }

        /// <summary>
        /// Creates a single table titled "汇总表" under the target, inside a new folder when
        /// WithCreateFolderName is set, selects it, then asks whether to run Collection on it right
        /// away.
        /// </summary>
        private void CollectionByOneTable(CreateInfoCommand command, long? toWbsNodeId, TreeNode toNode, byte[] mbCellData)
        {
            this.ShowLoadingForm((progressReport, checkCancel, form) =>
            {
                progressReport.Invoke(-1, "准备表格数据..");

                TreeNode resultNode;

                if (command.MbNode.OfficialMb)
                {
                    // The duplicate check applies only to official templates and runs before
                    // anything is created, so answering No leaves both storage and the tree
                    // unchanged.
                    InfoModel existsInfo = FindFirstOfficialMbInfo(toWbsNodeId, command.MbNode.Id);

                    if (existsInfo != null)
                    {
                        var isCreateNew = form.Invoke(() =>
                        {
                            return MessageBoxDialog.Show(form, $"该目录下已存在相同汇总表，是否确定要新建？", $"提示", MessageBoxButtons.YesNo) == DialogResult.Yes;
                        });

                        if (!isCreateNew)
                        {
                            return;
                        }
                    }
                }

                // The folder is created only when a name was supplied; an empty or null name puts
                // the table directly under toNode.
                if (!string.IsNullOrEmpty(command.WithCreateFolderName))
                {
                    progressReport.Invoke(-1, "新建目录");

                    var folderWbsNode = _commandSender.SendAndGetResult(new CreateWbsFolderCommand()
                    {
                        Name = command.WithCreateFolderName,
                        ParentNodeId = toWbsNodeId,
                        UnitProjectId = _currentUnitProject.Id,
                    }, (CreateWbsFolderCommand m) => m.ReturnNode);

                    TreeNode newFolderNode = this.Invoke(() =>
                    {
                        var treeNode = CreateWbsTreeNode(folderWbsNode).AddTo(toNode);

                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                        }

                        return treeNode;
                    });

                    // The tree node and the stored parent id are switched together, so the new
                    // table is added both under the folder in storage and under its node in the
                    // tree.
                    toNode = newFolderNode;
                    toWbsNodeId = folderWbsNode.Id;
                }

                {
                    progressReport.Invoke(-1, "新建表格");

                    var newWbsNode = CreateWbsInfo(
                        command.MbNode.Id,
                        command.MbNode.OfficialMb,
                        toWbsNodeId,
                       "汇总表",
                        new CreateInfoSetting()
                        {
                            FillAllProjectInfo = true,
                        },
                        () => mbCellData, null, null);

                    // Adding, expanding and selecting happen in one Invoke, and the created node
                    // is returned so Collection can start from it.
                    resultNode = this.Invoke<TreeNode>(() =>
                    {
                        var treeNode = CreateWbsTreeNode(newWbsNode);
                        toNode.Nodes.Add(treeNode);

                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                        }

                        WbsTreeView.SetCurrentNode(treeNode, true);

                        return treeNode;
                    });
                }

                progressReport.Invoke(100, null);

                // The question comes after progress reaches 100; answering No ends the work with
                // the table created but not collected.
                var isStartCollection = form.Invoke(() => 
                {
                    var isDone = MessageBoxDialog.Show(form, $"汇现在进行汇总？", $"提示", MessageBoxButtons.YesNo) == DialogResult.Yes;

                    if (isDone)
                    {
                        return true;
                    }
                    else
                    { 
                        return false;
                    }
                });

                if (isStartCollection)
                {
                    progressReport.Invoke(-1, "汇总");

                    _commandSender.Send(new SaveCellIfOpenCommand());

                    //汇总
                    Collection(resultNode, node2 =>
                    {
                        this.Invoke(() =>
                        {
                            SetCurrentFormActive();

                            var treeView = (MyTreeView)node2.TreeView;

                            // A node detached from its tree has no TreeView, so the callback stops
                            // before touching selection or focus.
                            if (treeView == null)
                            {
                                return;
                            }
                            // Find searches every level by node Name, so the node is reselected
                            // only while a node with that name still exists in the tree.
                            var foundNodes = treeView.Nodes.Find(node2.Name, true);

                            if (foundNodes != null && foundNodes.Length != 0)
                            {
                                // Clearing the selection first means SetCurrentNode(node2) is a
                                // change of selection even when node2 was already current.
                                if (treeView.CurrentNode == node2)
                                {
                                    treeView.SetCurrentNode(null, true);
                                }

                                treeView.SetCurrentNode(node2, true);
                            }

                            if (!treeView.Focused)
                            {
                                treeView.Focus();
                            }
                        });
                    });

                    progressReport.Invoke(100, null);
                }
                
            });
        }

        /// <summary>
        /// Shows the part dialog and returns the non-empty part names, or null when the dialog is
        /// not confirmed with OK; in that case all four flags stay false.
        /// </summary>
        private List<string> GetParts(CreateInfoCommand command, string defaultPartContent, out bool isCopyBy, out bool isCopyYs, out bool isRefresh, out bool isCopyResourceTable)
        {
            isCopyBy = false;
            isCopyYs = false;
            isRefresh = false;
            isCopyResourceTable = false;

            var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(), (GetSettingsCommand m) => m.ReturnSetting);

            // The IsCopyBy choice starts from the stored setting and is written back on OK, so it
            // carries over to the next dialog; the other flags are not saved.
            using (var form = new PartBuilderDialog(false, false, false, setting.IsCopyBy, defaultPartContent)
            {
                StartPosition = FormStartPosition.CenterParent,
                Text = "新建表格：" + command.MbNode.Title
            })
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    isCopyBy = form.IsCopyBy;
                    isCopyYs = form.IsCopyYs;
                    isRefresh = form.IsRefresh;
                    isCopyResourceTable = form.IsCopyResourceTable;

                    _commandSender.Send(new SaveSettingsCommand()
                    {
                        IsCopyBy = isCopyBy
                    });

                    // Blank entries are dropped, e.g. parts "A", "", "B" give "A", "B"; an
                    // all-blank list gives an empty list, not null.
                    var parts = form.ReturnResult.Parts
                        .XFindAll(m => !string.IsNullOrEmpty(m));

                    return parts;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates one table per part name under the target, or under a new folder when
        /// WithCreateFolderName is set, and selects each one in the tree as it is added.
        /// </summary>
        private void CreateByParts(CreateInfoCommand command, long? toWbsNodeId, TreeNode toNode, List<string> parts, bool isRefresh, bool isCopyResourceTable)
        {
            var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(), (GetSettingsCommand m) => m.ReturnSetting);

            // The template data is read once before the loading form starts, and every part reuses
            // it.
            var mbCellData = this.GetMbCellData(command);

            // Every table in this batch uses the same random filling range.
            var randomFillingRangeType = RandomFillingRangeType.All;

            this.ShowLoadingForm((progressReport, checkCancel, form) =>
            {
                progressReport.Invoke("准备表格数据..");

                var partCount = parts.Count;
                var createdCount = 0;

                progressReport.Invoke("新建表格");

                if (!string.IsNullOrEmpty(command.WithCreateFolderName))
                {
                    progressReport.Invoke("新建目录");

                    var folderWbsNode = _commandSender.SendAndGetResult(new CreateWbsFolderCommand()
                    {
                        Name = command.WithCreateFolderName,
                        ParentNodeId = toWbsNodeId,
                        UnitProjectId = _currentUnitProject.Id,
                    }, (CreateWbsFolderCommand m) => m.ReturnNode);

                    TreeNode newFolderNode = this.Invoke(() =>
                    {
                        var treeNode = CreateWbsTreeNode(folderWbsNode).AddTo(toNode);

                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                        }

                        return treeNode;
                    });

                    toNode = newFolderNode;
                    toWbsNodeId = folderWbsNode.Id;
                }

                // Tables are created one at a time in list order, and each is added to the tree
                // before the next part starts.
                foreach (var part in parts)
                {
                    // A cancel request skips each remaining part instead of leaving the loop;
                    // tables created before the cancel stay in storage and in the tree.
                    if (checkCancel())
                    {
                        continue;
                    }

                    // The part string becomes the new table's title; the other settings come from
                    // the dialog flags and are the same for each part.
                    var newWbsNode = CreateWbsInfo(
                        command.MbNode.Id,
                        command.MbNode.OfficialMb,
                        toWbsNodeId,
                        part,
                        new CreateInfoSetting()
                        {
                            IsRefresh = isRefresh,
                            IsCopyResourceTable = isCopyResourceTable,
                            FillAllProjectInfo = true,
                            RandomFillingRangeType = randomFillingRangeType
                        },
                        () => mbCellData, null, null);

                    this.Invoke(() =>
                    {
                        var treeNode = this.CreateWbsTreeNode(newWbsNode);
                        toNode.Nodes.Add(treeNode);

                        if (!toNode.IsExpanded)
                        {
                            toNode.Expand();
                        }

                        this.WbsTreeView.SetCurrentNode(treeNode, true);
                    });

                    createdCount++;

                    // With three parts the text reads "1/3", "2/3", "3/3"; skipped parts do not
                    // advance the count.
                    progressReport.Invoke($"{createdCount}/{partCount}");
                }
            });
        }

        /// <summary>
        /// Renames a folder node through its WBS record, or a table node through its info record;
        /// the table path also rebuilds the node text, refreshes the part name in the cell and
        /// reopens the node.
        /// </summary>
        private void RenameNode(TreeNode currentNode, WbsModel wbs, string newTitle)
        {
            this.ShowLoadingForm((progressReport, checkCancel, form) =>
            {
                if (wbs.IsFolder)
                {
                    _commandSender.Send(new UpdateNodeNameCommand()
                    {
                        Id = wbs.Id,
                        Name = newTitle,
                        UnitProjectId = _currentUnitProject.Id
                    });

                    // The in-memory model is updated after the command, so the WbsModel held by
                    // the tree matches the stored name.
                    wbs.Name = newTitle;

                    this.Invoke(() =>
                    {
                        currentNode.Text = wbs.Name;
                    });
                }
                else
                {
                    // A non-folder node is expected to carry an InfoId, and its info is read fresh
                    // before the title is updated.
                    var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                    {
                        InfoId = wbs.InfoId.Value
                    }, (GetInfoCommand m) => m.ReturnInfo);

                    _commandSender.Send(new UpdateTitleCommand()
                    {
                        Id = info.Id,
                        Title = newTitle
                    });

                    info.Title = newTitle;

                    var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        OfficialMb = info.OfficialMb,
                        MbNodeId = info.MbNodeId
                    }, (GetUniteMbNodeCommand m) => m.ReturnInfo);

                    string nodeTitle;

                    // The node text combines the template title with the table title, e.g.
                    // template "X" and new title "Y" give "X(Y)"; if no template node is found,
                    // the text is just "Y".
                    if (mbNode != null)
                    {
                        nodeTitle = mbNode.Title + "(" + info.Title + ")";
                    }
                    else
                    {
                        nodeTitle = info.Title;
                    }

                    this.Invoke(() =>
                    {
                        currentNode.Text = nodeTitle;
                    });

                    // The cell's part name is refreshed after the title change, and then the node
                    // is reopened as a Table file, so the open view is loaded again after the
                    // rename.
                    InfoCellUtils.RefreshCellPartName(_commandSender, _currentUnitProject.Id, info);

                    ReOpenNode(currentNode, InfoCellFileType.Table);
                }

                progressReport.Invoke(100, "");
            });
        }
    }
}
