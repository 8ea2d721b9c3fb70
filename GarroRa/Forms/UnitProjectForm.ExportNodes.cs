/*
 * Builds the node trees that the export feature offers, and handles text replacement, a
 * replacement-history file, form start-up and tree selection. GetExportNodes picks a source by
 * _isMbViewMode. In template mode, official templates are grouped by province and profession and
 * then expanded through the recursive BuildMb* pair, and self-built templates go through the
 * BuildSelfMb* pair. Otherwise table packages are expanded through the BuildTablePackage* pair.
 * The tree-selection handlers open the chosen node's content, and for info nodes they refresh the
 * static GarroRa.Utils.JianUtils.JianPcz that SetJianPcz derives from the node's table file.
 */
using AxCELL50LibU;
using NPOI.HPSF;
using NPOI.HSSF.Record;
using NPOI.HSSF.Util;
using NPOI.POIFS.Crypt.Dsig;
using NPOI.SS.Formula.Functions;
using NPOI.SS.UserModel;
using NPOI.Util;
using NPOI.XWPF.UserModel;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GarroRa.Commands2.Mbs;
using System.Web;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Forms
{
    /// <summary>
    /// 单位工程
    /// </summary>
    public partial class UnitProjectForm : Form
        , ICommandHandler<ShowAddTableCommand>
        , ICommandHandler<ShowAddPackageCommand>
        , ICommandHandler<ShowUnitProjectSelectCommand>
        , ICommandHandler<ReloadDataCommand>
        , ICommandHandler<ShowBuildBaoYanCommand>
        , ICommandHandler<ShowBuildYuanShiCommand>
        , ICommandHandler<ShowBuildCollectionCommand>
        , ICommandHandler<TurnViewModeCommand>
        , ICommandHandler<GetInfoMbNodeIdsCommand>
        , ICommandHandler<GetInfoTablePackageIdsCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<GetMbUsedCountCommand>
        , ICommandHandler<GetTablePackageUsedCountCommand>
        , ICommandHandler<RefreshDataCommand>
        , ICommandHandler<ExportCommand>
        , ICommandHandler<RefreshAllTableCommand>
        , ICommandHandler<ShowCurrentNodePropertyEditCommand>
        , ICommandHandler<FastAddTableCommand>
        , ICommandHandler<FastAddPackageCommand>
        , ICommandHandler<ExportSummaryCommand>
        , ICommandHandler<GetInfoModelCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<GetCurrentViewModeCommand>
        , ICommandHandler<QueryInfoPackageCommand>
        , ICommandHandler<RefreshInfoNodeCommand>
        , ICommandHandler<ReplacePrimaryTableCellContentCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>
        , IEventHandler<ChangeUnitProjectEvent>
        , IEventHandler<ChangeMbNodeEvent>
        , IEventHandler<ChangePackageNodeEvent>
        , IEventHandler<OpenUnitProjectEvent>
        , IEventHandler<RefreshDataEvent>
        , IEventHandler<UpdateInfoStateEvent>
    {

        /// <summary>
        /// 创建模板抓取树形结构
        /// </summary>
        private void BuildMbChildTree(PrintNodeModel parentNode, MbNodeModel parentMbNode, List<MbNodeModel> mbNodes)
        {
            // Children are the nodes whose ParentNodeId equals this node's Id, ordered by SortNo
            // with Id as the tie-breaker. The parent links must form a tree, because a cycle would
            // make the recursion below never end.
            var children = mbNodes.FindAll(m => m.ParentNodeId == parentMbNode.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var mbNode in children)
            {
                var node = new PrintNodeModel(mbNode.Title, mbNode.Id.ToString());
                parentNode.ChildNodes.Add(node);

                // Tables for this template node are attached before its child template nodes are
                // built. The official-template builders pass true here and the self-built ones
                // pass false.
                AddMbUserTable(node, mbNode.Id, true);

                // The recursion is depth-first, so a whole subtree is finished before the next
                // sibling is visited.
                BuildMbChildTree(node, mbNode, mbNodes);
            }
        }
        private void BuildMbTree(PrintNodeModel mbTreeNode, List<MbNodeModel> mbNodes)
        {
            // Roots are the nodes without a ParentNodeId. If none exist, mbTreeNode.ChildNodes is
            // left untouched, which may mean it stays null.
            var parentNodes = mbNodes.FindAll(m => !m.ParentNodeId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var parent in parentNodes)
            {
                var node = new PrintNodeModel(parent.Title, parent.Id.ToString());
                // The child list is created lazily, only once a first root is found.
                if (mbTreeNode.ChildNodes == null)
                {
                    mbTreeNode.ChildNodes = new List<PrintNodeModel>();
                }
                mbTreeNode.ChildNodes.Add(node);

                AddMbUserTable(node, parent.Id, true);

                BuildMbChildTree(node, parent, mbNodes);
            }
        }

        /// <summary>
        /// 创建自建模板抓取树形结构
        /// </summary>
        private void BuildSelfMbChildTree(PrintNodeModel parentNode, SelfMbNodeModel parentMbNode, List<SelfMbNodeModel> selfMbNodes)
        {
            // Same walk as BuildMbChildTree, but over self-built template nodes.
            var children = selfMbNodes.FindAll(m => m.ParentNodeId == parentMbNode.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var mbNode in children)
            {
                var node = new PrintNodeModel(mbNode.Title, mbNode.Id.ToString());
                parentNode.ChildNodes.Add(node);

                AddMbUserTable(node, mbNode.Id, false);

                BuildSelfMbChildTree(node, mbNode, selfMbNodes);
            }
        }
        private void BuildSelfMbTree(PrintNodeModel selfMbTreeNode, List<SelfMbNodeModel> selfMbNodes)
        {
            // Roots of the self-built set are the nodes with no ParentNodeId. When the set has no
            // roots, the caller's "自建模板" node keeps a null ChildNodes.
            var parentNodes = selfMbNodes.FindAll(m => !m.ParentNodeId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var parent in parentNodes)
            {
                var node = new PrintNodeModel(parent.Title, parent.Id.ToString());
                if (selfMbTreeNode.ChildNodes == null)
                {
                    selfMbTreeNode.ChildNodes = new List<PrintNodeModel>();
                }
                selfMbTreeNode.ChildNodes.Add(node);

                AddMbUserTable(node, parent.Id, false);

                BuildSelfMbChildTree(node, parent, selfMbNodes);
            }
        }

        /// <summary>
        /// 创建专项模板抓取树形结构
        /// </summary>
        private void BuildTablePackageChildTree(PrintNodeModel parentNode, TablePackageModel parentPackage, List<TablePackageModel> infos)
        {
            // Packages link to their parent through ParentId. Unlike the template builders, this
            // one also creates the parent's child list on demand.
            var children = infos.FindAll(m => m.ParentId == parentPackage.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var package in children)
            {
                var node = new PrintNodeModel(package.Name, package.Id.ToString());
                if (parentNode.ChildNodes == null)
                {
                    parentNode.ChildNodes = new List<PrintNodeModel>();
                }
                parentNode.ChildNodes.Add(node);

                // Each package's user tables are attached before its sub-packages are expanded.
                AddTablePackageUserTable(node, package);

                BuildTablePackageChildTree(node, package, infos);
            }
        }
        private void BuildTablePackageTree(List<PrintNodeModel> datas, List<TablePackageModel> packages)
        {
            // Root packages are added straight into the caller's list rather than under a wrapper
            // node, so package mode returns them as top-level nodes.
            var parents = packages.FindAll(m => !m.ParentId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var parent in parents)
            {
                var node = new PrintNodeModel(parent.Name, parent.Id.ToString());
                datas.Add(node);

                AddTablePackageUserTable(node, parent);

                BuildTablePackageChildTree(node, parent, packages);
            }
        }

        /// <summary>
        /// 获取导出节点树
        /// </summary>
        private List<PrintNodeModel> GetExportNodes()
        {
            var nodes = new List<PrintNodeModel>();

            // The view mode decides the shape of the result. Template mode returns two top-level
            // nodes, official then self-built, while package mode returns one top-level node per
            // root package.
            if (_isMbViewMode)
            {
                // A single command returns three collections: the templates, the official template
                // nodes and the self-built template nodes. Every branch below reads from this one
                // result.
                var result = _commandSender.SendAndGetResult<GetMbHasTableCommand.ReturnMbModel, GetMbHasTableCommand>(new GetMbHasTableCommand(), m => m.ReturnMbs);
                var officialNode = new PrintNodeModel("官方模板");
                nodes.Add(officialNode);
                // Templates are grouped first by Province and then by Profession. Each pair
                // becomes one group node titled with both display names joined, so two provinces
                // with two professions each give four group nodes under "官方模板".
                foreach (var part in result.Mbs.Grouping(m => m.Province))
                {
                    var province = part.Key;
                    foreach (var profPart in part.Value.Grouping(m => m.Profession))
                    {
                        var prof = profPart.Key;
                        // Within a group, templates are ordered by SortNo using the descending
                        // helper. The template trees themselves use the two-key OrderBy.
                        var mbs = profPart.Value.OrderByDesc(m => m.SortNo);
                        var partNode = new PrintNodeModel(province.GetDisplay() + prof.GetDisplay());
                        if (officialNode.ChildNodes == null)
                        {
                            officialNode.ChildNodes = new List<PrintNodeModel>();
                        }
                        officialNode.ChildNodes.Add(partNode);

                        foreach (var mb in mbs)
                        {
                            var mbNode = new PrintNodeModel(mb.Name);
                            if (partNode.ChildNodes == null)
                            {
                                partNode.ChildNodes = new List<PrintNodeModel>();
                            }
                            partNode.ChildNodes.Add(mbNode);

                            // Only nodes whose MbId matches this template are passed on, so each
                            // template's subtree holds only its own nodes.
                            var mbChildren = result.MbNodes.FindAll(m => m.MbId == mb.MbId);
                            BuildMbTree(mbNode, mbChildren);
                        }
                    }
                }

                // The self-built branch is always added after the official one, even when it has
                // no children.
                var selfNode = new PrintNodeModel("自建模板");
                BuildSelfMbTree(selfNode, result.SelfMbNodes);
                nodes.Add(selfNode);
            }
            else
            {
                // Package mode asks for the table packages that the command's name says have
                // tables, then expands them into the same list.
                var datas = _commandSender.SendAndGetResult<List<TablePackageModel>, GetTablePackageHasTableCommand>(new GetTablePackageHasTableCommand(), m => m.ReturnTablePackages);
                BuildTablePackageTree(nodes, datas);
            }

            return nodes;
        }

        // Walks every sheet, then every column, then every row, and returns how many cells were
        // changed, not how many occurrences were replaced. With isExactMatch false, keywords "A"
        // and cell text "AbA" give "XbX" for replaceText "X" but add only 1 to the count.
        private int ReplaceCellText(AxCell cell, string keywords, string replaceText, bool isExactMatch)
        {
            var count = 0;
            var sheets = cell.GetTotalSheets();
            for (var s = 0; s < sheets; s++)
            {
                var cols = cell.GetCols(s);
                var rows = cell.GetRows(s);

                for (var col = 0; col < cols; col++)
                {
                    for (var row = 0; row < rows; row++)
                    {
                        var text = cell.GetCellString(col, row, s);
                        // Cells that are null, empty or whitespace-only are skipped, so they are
                        // never counted or rewritten.
                        if (!StringUtils.IsNullOrWhiteSpace(text))
                        {
                            if (isExactMatch)
                            {
                                // Exact mode compares the whole cell text with == (ordinal and
                                // case-sensitive) and overwrites the cell with replaceText.
                                if (text == keywords)
                                {
                                    cell.SetCellString(col, row, s, replaceText);
                                    ++count;
                                }
                            }
                            else
                            {
                                // Partial mode uses IndexOf(string), which is culture-sensitive,
                                // to detect a match, then String.Replace swaps every ordinal
                                // occurrence in the cell.
                                if (text.IndexOf(keywords) > -1)
                                {
                                    var newText = text.Replace(keywords, replaceText);
                                    cell.SetCellString(col, row, s, newText);
                                    ++count;
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        private void ReplaceTitle(TreeNode node, string keywords, bool isExactMatch, string toWords, Action<string> updateTitleAction)
        {
            // The printed mark and the bracketed status markers are removed and the text trimmed
            // before matching, so "[草稿]钢筋 " counts as an exact match for "钢筋". The stripped title
            // is also what gets rewritten, so the markers are not carried into the new title.
            var nodeTitle = node.Text.Replace("（已打印）", "").Replace("[草稿]", "").Replace("[提交]", "").Replace("[失败]", "").Replace("[归档无签章]", "").Replace("[回退]", "").Replace("[完成]", "").Trim();
            var existed = false;
            if (isExactMatch)
            {
                existed = nodeTitle == keywords;
            }
            else
            {
                existed = nodeTitle.Contains(keywords);
            }
            // updateTitleAction is called only on a match. In exact mode the new title is simply
            // toWords, because the entire title equals keywords.
            if (existed)
            {
                var newTitle = nodeTitle.Replace(keywords, toWords);
                updateTitleAction.Invoke(newTitle);
            }
        }

        // Returns the whole file as one string, or an empty string when the file does not exist
        // yet. The entries are not split here even though they are written one per line.
        private string ReadReplaceProjectProfileHistory()
        {
            var path = PathUtils.GetReplaceProjectProfileFilePath();
            var json = string.Empty;
            if (File.Exists(path))
            {
                json = File.ReadAllText(path, System.Text.Encoding.UTF8);
            }

            return json;
        }

        private void WriteReplaceProjectProfileHistory(string content)
        {
            var path = PathUtils.GetReplaceProjectProfileFilePath();
            // Each entry is followed by CRLF. File.AppendAllText creates the file if it is
            // missing, so no existence check is needed.
            File.AppendAllText(path, content + "\r\n", System.Text.Encoding.UTF8);
        }

        private void ClearReplaceProjectProfileHistory()
        {
            var path = PathUtils.GetReplaceProjectProfileFilePath();
            // Any exception from the delete is swallowed, so the history can survive a failed
            // clear without the caller knowing.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {

                }
            }
        }

        private void UnitProjectForm_Shown(object sender, EventArgs e)
        {
            // Permission and station state are fetched once up front, because several menu
            // visibility settings below depend on them.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            var stateResult = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);

            if (_unitProject != null)
            {
                var result = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);
                // A read-only unit project disables both the info menu and the package menu as a
                // whole.
                if (result.ReadOnly)
                {
                    InfoMenu.Enabled = false;
                    PackageMenu.Enabled = false;
                }
            }

            // This chained assignment sets six items from _signV1Enabled. The next two lines then
            // overwrite the two separators, so in the end those separators follow
            // _infoSubmitEnabled alone.
            toolStripSeparator12.Visible = InfoSubmitSignatureMenuItem.Visible = toolStripSeparator10.Visible = PackageSubmitSignatureMenuItem.Visible = InfoSignatureSettingMenuItem.Visible = PackageSignatureSettingMenuItem.Visible = _signV1Enabled;
            toolStripSeparator12.Visible = _infoSubmitEnabled;
            toolStripSeparator10.Visible = _infoSubmitEnabled;
            InfoSubmitSignMenuItem.Visible = _infoSubmitEnabled;
            InfoSubmitFileMenuItem.Visible = _infoSubmitEnabled;
            PackageSubmitSignMenuItem.Visible = _infoSubmitEnabled;
            PackageSubmitFileMenuItem.Visible = _infoSubmitEnabled;

            UploadSpaceLiMenuItem.Visible = permission.IsManager;
            PackageUploadSpaceLiMenuItem.Visible = permission.IsManager;

            OutputXmlMenuItem.Visible = _structedExportEnabled;
            PackageOutputXmlMenuItem.Visible = _structedExportEnabled;

            // Excel export visibility comes from the station state, not from user permission.
            OutputExcelMenuItem.Visible = stateResult.AllowExportExcel;
            PackageOutputExcelMenuItem.Visible = stateResult.AllowExportExcel;

            if (_initUnitProject != null)
            {
                // The initial unit project is opened on a worker thread so that the Shown handler
                // returns without waiting for it.
                ThreadUtils.QueueUserWorkItem(() =>
                {
                    OpenUnitProject(_initUnitProject, true);
                });
            }

            if (_wbs1Enabled)
            {
                ThreadUtils.QueueUserWorkItem(() =>
                {
                    // The WBS list is loaded off the UI thread. The selector form is then created
                    // through Invoke, because it is a UI control.
                    var wbs = _commandSender.SendAndGetResult<List<WbsNodeModel>, GetOrLoadWbsCommand>(new GetOrLoadWbsCommand(), m => m.ReturnList);

                    this.Invoke(() =>
                    {
                        // The selector is built at 300 by 20 with opacity 0.01 and placed in the
                        // bottom-right corner of the primary screen's working area. It is shown,
                        // and after a 100 ms sleep on the worker thread it is hidden again through
                        // another Invoke.
                        _wbs1NodeSelectorForm = new Wbs1.WbsNodeSelectorForm(wbs, 2);
                        _wbs1NodeSelectorForm.Width = 300;
                        _wbs1NodeSelectorForm.Height = 20;
                        _wbs1NodeSelectorForm.Opacity = 0.01;
                        _wbs1NodeSelectorForm.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - _wbs1NodeSelectorForm.Width, Screen.PrimaryScreen.WorkingArea.Height - _wbs1NodeSelectorForm.Height);
                        _wbs1NodeSelectorForm.StartPosition = FormStartPosition.Manual;
                        _wbs1NodeSelectorForm.Show();
                    });
                    Thread.Sleep(100);
                    this.Invoke(() =>
                    {
                        _wbs1NodeSelectorForm.Hide();
                    });
                });
            }

            // This call is made last, after both background work items have been queued.
            StartService(15959);
        }
        private void SetJianPcz(TreeNode node)
        {
            // Folder nodes leave JianPcz as it is. Any Tag other than FolderModel or InfoModel
            // makes the cast below throw.
            if (node.Tag is FolderModel)
            {
                return;
            }

            var info = (InfoModel)node.Tag;
            if (info == null)
            {
                return;
            }
            // JianPcz is cleared before the file is read, so it stays empty when the table is not
            // recognised by either detector or has no ticked box.
            GarroRa.Utils.JianUtils.JianPcz = string.Empty;
            var cell = CellUtils.GetCell(GetFileData(info.Id, InfoCellFileType.Table));
            
            GarroRa.Utils.JianUtils.JianPcz = string.Empty;
            // A table recognised by either of the two IsJian checks is scanned on sheet 0 only.
            if (BraroRia.Jians.JianUnity.JianUtils.IsJian(cell)|| JianTFUtils.IsJian(cell))
            {
                int cols = cell.GetCols(0);
                int rows = cell.GetRows(0);
                // The scan goes column by column. The break leaves only the row loop, so later
                // columns keep being scanned, and a ticked box found further right overwrites the
                // value.
                for (int col = 0; col < cols; col++)
                {
                    for (int row = 0; row < rows; row++)
                    {
                        CellPosition cellPosition = new NortaNia.Models.CellPosition { Col = col, Row = row, Sheet = 0 };
                        if (CellUtils.GetCellType(cell, cellPosition) == NortaNia.Models.CellType.CheckBox)
                        {
                            if (CellUtils.GetCheckStatusInEditing(cell, cellPosition))
                            {
                                // The value stored is the text of the cell directly below the
                                // ticked checkbox. For example, a box ticked at (col 2, row 5)
                                // stores the text at (2, 6).
                                GarroRa.Utils.JianUtils.JianPcz = CellUtils.GetCellString(cell, new CellPosition { Sheet = cellPosition.Sheet, Col = cellPosition.Col, Row = cellPosition.Row + 1 });
                                break;
                            }
                        }
                    }
                }
            }
            // The cell obtained from CellUtils.GetCell is released once the scan has finished.
            CellUtils.Release(cell);
        }
        private void InfoTreeView_Enter(object sender, EventArgs e)
        {

        }

        private void InfoTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
                return;
            }

            // SetCurrentNode is called only when the tree's current node differs from the incoming
            // one.
            if (InfoTreeView.CurrentNode != node)
            {
                InfoTreeView.SetCurrentNode(node);
            }

            // The table content is opened first. SetJianPcz runs after it and reads the same
            // node's table file on its own.
            OpenNodeContent(node, InfoCellFileType.Table);
            // Focus is restored through Invoke, and only if the tree does not already have it.
            this.Invoke(() =>
            {
                if (!InfoTreeView.Focused)
                {
                    InfoTreeView.Focus();
                }
            });

            SetJianPcz(node);
        }

        private void PackageTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
                return;
            }

            if (PackageTreeView.CurrentNode != node)
            {
                PackageTreeView.SetCurrentNode(node);
            }

            // A node with no Tag is still made current but opens nothing.
            if (node.Tag == null)
            {
                return;
            }

            // Package nodes open the package view and info nodes open their table. Any other Tag
            // type throws ArgumentOutOfRangeException.
            if (node.Tag is InfoPackageModel)
            {
                OpenPackageNode(node);
            }
            else if (node.Tag is InfoModel)
            {
                OpenNodeContent(node, InfoCellFileType.Table);
            }
            else
            {
                throw new ArgumentOutOfRangeException("node.Tag");
            }
            this.Invoke(() =>
            {
                if (!PackageTreeView.Focused)
                {
                    PackageTreeView.Focus();
                }
            });
        }

        private void PackageTreeView_Enter(object sender, EventArgs e)
        {
            var node = PackageTreeView.CurrentNode;
            if (node == null || node.Tag == null)
            {
                return;
            }
            // If the node is already the one open in the centre area, re-entering the tree does
            // not reload it.
            if (node == _centerFormOpenNode)
            {
                return;
            }

            // The dispatch and the refocus match PackageTreeView_TreeNodeChanged, so entering the
            // tree opens the current node the same way a selection change does.
            if (node.Tag is InfoPackageModel)
            {
                OpenPackageNode(node);
            }
            else if (node.Tag is InfoModel)
            {
                OpenNodeContent(node, InfoCellFileType.Table);
            }
            else
            {
                throw new ArgumentOutOfRangeException("node.Tag");
            }
            this.Invoke(() =>
            {
                if (!PackageTreeView.Focused)
                {
                    PackageTreeView.Focus();
                }
            });
        }
    }
}
