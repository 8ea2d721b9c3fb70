/*
 * Drives the WBS tree's right-click menu and two batch actions of the form. When the form is first
 * shown, it asks the command bus for permission and project flags, sets the starting menu
 * visibility and loads the tree. Each time the menu opens, every item is hidden and only those
 * that fit the clicked node's tag type are shown again. Text replacement and batch deletion both
 * start from the tree's selected nodes, send commands through the shared command sender and run
 * their long work inside a progress or loading form, making tree changes through Invoke. Two
 * helpers fetch an info's cell bytes and write an edited cell back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Common;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.Wbs1Datas;
using DeletePartCommand = GarroRa.Commands2.Wbs1Datas.DeletePartCommand;
using DeletePartInfoCommand = GarroRa.Commands2.Wbs1Datas.DeletePartInfoCommand;
using GarroRa.Events2.InfoDatas;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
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
        #region [=====窗体加载======]

        /// <summary>
        /// Sets the flags that NodeMenu_Opening reads on every opening, so they are in place before
        /// the tree is loaded and the user can right-click a node.
        /// </summary>
        private void WbsForm_Shown(object sender, EventArgs e)
        {
            var permissiondto = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(
                new GetPermissionCommand(), m => m.ReturnPermission);
            // A null permission result counts as not a manager instead of failing.
            _isManager = permissiondto != null && permissiondto.IsManager;

            // Any exception while asking whether this is a supervision project is treated as
            // false, so the inspection-node item stays hidden and the form still opens.
            try
            {
                _isSupervisionProject =
                    _commandSender.SendAndGetResult<bool, GetIsSupervisionProjectCommand>(
                        new GetIsSupervisionProjectCommand(), m => m.IsSupervisionProject);
            }
            catch
            {
                _isSupervisionProject = false;
            }
            // Both flags must be true here; NodeMenu_Opening narrows this further to unit project
            // nodes.
            ConfigureInspectionNodesMenu.Visible = _isSupervisionProject && _isManager;

            var stationsState =
                    _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(
                        new GetStationStateCommand(),
                        m => m.ReturnState);

            // These three submit items take their starting visibility from _infoSubmitEnabled;
            // NodeMenu_Opening later hides every item and decides each of them again per node
            // type.
            InfoSubmitSignMenuItem.Visible = _infoSubmitEnabled;

            InfoSubmitFileMenuItem.Visible = _infoSubmitEnabled;

            InfoSubmitFilterSignMenuItem.Visible = _infoSubmitEnabled;

            // The tree is docked to fill the form before LoadWbsIfNot fills it.
            WbsTreeView.Dock = DockStyle.Fill;
            LoadWbsIfNot();

        }
        #endregion

        #region [========工序、检验批、检查记录 右键菜单======]
        /// <summary>
        /// Builds the menu from scratch on each opening. With no current node, or a node without a
        /// tag, the opening is cancelled and no menu appears. Otherwise the branch for the tag's
        /// type (WbsNodeModel, PartModel, WbsNodeFolder or InfoModel) switches on only its own
        /// items. Any item a branch does not set stays hidden for that node, and a tag of any other
        /// type leaves only Expand and Collapse.
        /// </summary>
        private void NodeMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            if (node == null || node.Tag == null)
            {
                e.Cancel = true;
                return;
            }

            // Hiding everything first keeps items shown on a previous opening from carrying over
            // to a node of another type.
            foreach (ToolStripItem item in NodeMenu.Items)
            {
                item.Visible = false;
            }


            // 以下项目默认有效

            ExpandMenu.Visible = true;
            CollapseMenu.Visible = true;
            RemoveMenu.Visible = false;

            if (node.Tag is WbsNodeModel)
            {
                var wbsdata = (WbsNodeModel)node.Tag;

                ShowHadInfoNodeMenu.Visible = true;
                SearchMenu.Visible = true;

                // A WBS node can hold parts when it has its own process code or the template data
                // maps its code to processes; for example, a node with an empty ProcessCode whose
                // Code is a key in _mbDataSet.WbsProcesses still gets Add, Import and Paste.
                bool hasPartProcess = !string.IsNullOrEmpty(wbsdata.ProcessCode) || _mbDataSet.WbsProcesses.ContainsKey(wbsdata.Code);

                if (hasPartProcess)
                {
                    AddPartMenu.Visible = true;
                    ImportPartMenu.Visible = true;
                    // Paste appears only when parts or folders have been copied: a null list makes
                    // the null-conditional Count compare as false, so both a null and an empty
                    // list leave it hidden.
                    PasteMenu.Visible = _copyingParts?.Count > 0 || _copyingFolders?.Count > 0;
                }

                // 现场检查节点菜单项的显示（仅监理项目可见）
                ConfigureInspectionNodesMenu.Visible = _isSupervisionProject && _isManager && wbsdata.IsUnitProjectNode;

                // Without expert-mode user nodes, unit project info items follow the node alone;
                // with them, they appear only when IsOpenInfo is "1" and stay hidden otherwise. A
                // unit project node offers only Set, while any other node offers Set and Remove
                // only if its code already has an entry in _wbsUnitProjectSettings.
                if (_WbsUserProjectUserNodes == null)
                {
                    // 非专家模式 非登录账户
                    if (wbsdata.IsUnitProjectNode == true)
                    {
                        UnitProjectInfoSetMenu.Visible = true;
                    }
                    else
                    {
                        if (_wbsUnitProjectSettings.ContainsKey(wbsdata.Code))
                        {
                            UnitProjectInfoSetMenu.Visible = true;
                            UnitProjectInfoRemoveMenu.Visible = true;
                        }
                    }
                }
                else if (_WbsUserProjectUserNodes != null && _WbsUserProjectUserNodes.IsOpenInfo == "1")
                {
                    //专家模式 允许编辑资料节点
                    if (wbsdata.IsUnitProjectNode == true)
                    {
                        UnitProjectInfoSetMenu.Visible = true;
                    }
                    else
                    {
                        if (_wbsUnitProjectSettings.ContainsKey(wbsdata.Code))
                        {
                            UnitProjectInfoSetMenu.Visible = true;
                            UnitProjectInfoRemoveMenu.Visible = true;
                        }
                    }
                }

                InfoSubmitSignMenuItem.Visible = true;
                InfoSubmitFilterSignMenuItem.Visible = true;
                ToolBatchGetResult.Visible = true;
                ToolBatchGetResultG.Visible = true;

                BatchUpdateResult.Visible = true;

                ReplaceTextMenuItem.Visible = true;
            }
            else if (node.Tag is PartModel)
            {
                PartsSortMenuItem.Visible = true;

                DeleteMenu.Visible = true;
                CopyMenu.Visible = true;
                RenameMenu.Visible = true;

                AddInfoMenu.Visible = true;

                InfoSubmitSignMenuItem.Visible = true;
                InfoSubmitFilterSignMenuItem.Visible = true;
                ToolBatchGetResult.Visible = true;
                ToolBatchGetResultG.Visible = true;
                BatchUpdateResult.Visible = true;
                ReplaceTextMenuItem.Visible = true;
                // Part nodes accept only copied infos none of whose titles contain "评定" or "分项"; a
                // null or empty copy list hides Paste.
                PasteMenu.Visible = (_copyingInfos?.Count > 0) && !_copyingInfos.XAny(m => m.Title.Contains("评定") || m.Title.Contains("分项"));

            }
            else if (node.Tag is WbsNodeFolder)
            {
                AddFolderInfoMenu.Visible = true;
                BatchPingDing.Visible = true;
                // A folder accepts paste only when at least one copied info's title contains "评定"
                // or "分项", the reverse of the rule for part nodes.
                PasteMenu.Visible = (_copyingInfos?.Count > 0) && _copyingInfos.XAny(m => m.Title.Contains("评定") || m.Title.Contains("分项"));

            }
            else if (node.Tag is InfoModel)
            {
                // Infos under a folder get the second delete item and batch 评定. All other infos
                // get the normal delete item, and DeleteMenu_Click acts on those only when the
                // parent is a part.
                if (node.Parent.Tag is WbsNodeFolder)
                {
                    DeleteMenuTwo.Visible = true;
                    DeleteMenu.Visible = false;
                    BatchPingDing.Visible = true;
                }
                else
                {
                    DeleteMenu.Visible = true;
                    DeleteMenuTwo.Visible = false;
                    BatchPingDing.Visible = false;

                }

                CopyMenu.Visible = true;
                InfoSortMenuItem.Visible = true;

                // 右键菜单ExpandMenu
                ExpandMenu.Visible = false;
                CollapseMenu.Visible = false;

                InfoSubmitSignMenuItem.Visible = true;

                updateSignState.Visible = true;


                InfoVerHistoryList.Visible = true;
                var infodata = (InfoModel)node.Tag;

                // Only infos linked to a template node (MbNodeId above zero) look that node up. A
                // title containing "施检表" or "抽检表" shows the single-table result tools and keeps
                // the batch ones hidden. A title containing "评定" adds the 评定 view. One title can
                // match both rules.
                if (infodata.MbNodeId > 0)
                {
                    var t = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                    new GetUniteMbNodeCommand
                    {
                        MbNodeId = infodata.MbNodeId,
                        OfficialMb = infodata.OfficialMb
                    }, m => m.ReturnInfo);
                    if (t.Title.Contains("施检表") || t.Title.Contains("抽检表"))
                    {
                        ToolBatchGetResult.Visible = false;
                        BatchUpdateResult.Visible = false;
                        ToolGetResult.Visible = true;
                        ToolGetResult2.Visible = true;
                        ToolGetResultView.Visible = true;
                        ToolSetPdConfig.Visible = true;
                    }
                    if (t.Title.Contains("评定"))
                    {
                        ToolGetPdView.Visible = true;
                    }
                }
                OutputExcel2MenuItem.Visible = true;
                ImportExcelMenuItem.Visible = true;

                // The info title edit item is shown, while the template title edit item stays
                // hidden.
                toolEditTitle.Visible = true;
                toolMbEditTitle.Visible = false;

                ReplaceTextMenuItem.Visible = true;
            }



        }

        /// <summary>
        /// NodeMenu_Opening only changes Visible, so closing the menu sets every item back to
        /// enabled and the next opening starts with all items enabled.
        /// </summary>
        private void NodeMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // 关闭菜单时，设置所有项为启用状态
            foreach (ToolStripItem item in NodeMenu.Items)
            {
                item.Enabled = true;
            }
        }

        /// <summary>
        /// This handler and the two after it pass the tree's current node on unchanged; its tag
        /// type was already checked when the menu was built.
        /// </summary>
        private void AddPartMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            StartCreatePart(node);
        }

        private void ImportPartMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            StartImportPart(node);
        }

        private void AddInfoMenu_Click(object sender, EventArgs e)
        {
            var node = WbsTreeView.CurrentNode;
            StartAddInfo(node);
        }
        #endregion

        #region [========替换文本处理======]
        /// <summary>
        /// Replaces text in every table under the selected WBS, part and info nodes. The steps run
        /// in order: the open cell is saved so its edits are in the stored data, parts and folders
        /// are loaded under the selection, the target tables are collected, and only then is the
        /// user asked for the keyword and replacement. Cancelling the dialog changes nothing. The
        /// replacement itself runs inside a cancellable progress form.
        /// </summary>
        private void ReplaceTextMenuItem_Click(object sender, EventArgs e)
        {
            string keywords;
            string replaceText;
            bool isExactMatch;
            // save current cell.
            _commandSender.Send(new SaveCellIfOpenCommand());
            // 1. 收集批量选中范围下的工序/检验批节点
            var rangeNodes = new List<TreeNode>();
            // Only WBS, part and info nodes count; other selected nodes are ignored, and if none
            // remain a BizException message stops the action.
            foreach (var n in WbsTreeView.SelectedNodes)
            {
                if (n.Tag is WbsNodeModel || n.Tag is PartModel || n.Tag is InfoModel)
                {
                    rangeNodes.Add(n);
                }
            }
            if (rangeNodes?.Count <= 0)
            {
                throw new BizException("请先选择 WBS、批次或表格节点");
            }
            var dirtyNodes = new List<TreeNode>();
            foreach (var node in rangeNodes)
            {
                // Nodes gathered by FindWbsNodes have their parts and folders loaded before the
                // table search below runs over the same selection.
                this.FindWbsNodes(node, dirtyNodes);
            }
            if (dirtyNodes.Count > 0)
            {
                LoadNodesPart(dirtyNodes);
                LoadNodesFolder(dirtyNodes);
            }
            // 3. 收集节点表，获取所有要替换的表格节点
            var nodes = new List<TreeNode>();
            // One id set is passed to every FindReplaceInfoNodes call, so all selected roots share
            // it while the tables are collected.
            var invokedInfos = new NPOI.Util.Collections.HashSet<long>();
            foreach (var node in rangeNodes)
            {
                this.FindReplaceInfoNodes(node, nodes, invokedInfos);
            }
            if (nodes?.Count <= 0)
            {
                throw new BizException("所选节点下未找到表格节点");
            }

            // 3. 弹窗
            var keywordList = _commandSender.SendAndGetResult<List<string>, GetReplaceKeywordsCommand>(
                new GetReplaceKeywordsCommand(), m => m.ReturnKeywordList);
            // Previously stored keywords and replacement texts fill the dialog's choices. After OK
            // the keyword is always stored back, but the replacement text is stored only when it
            // is not empty.
            var textList = _commandSender.SendAndGetResult<List<string>, GetReplaceTextsCommand>(
                new GetReplaceTextsCommand(), m => m.ReturnTextList);
            using (var win = new TextReplaceForm(keywordList, textList))
            {
                win.StartPosition = FormStartPosition.CenterParent;
                if (win.ShowDialog(this) == DialogResult.OK)
                {
                    keywords = win.ReturnResult.Keywords;
                    replaceText = win.ReturnResult.ReplaceText;
                    isExactMatch = win.ReturnResult.IsExactMatch;
                    _commandSender.Send(new AppendReplaceKeywordCommand()
                    {
                        Keywords = keywords
                    });
                    if (!string.IsNullOrEmpty(replaceText))
                    {
                        _commandSender.Send(new AppendReplaceTextCommand()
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

            // The work lambda and the completion callback both capture replaceTotal, so the final
            // message shows the sum over all tables and file types.
            int replaceTotal = 0;
            ProgressTaskForm.Start("替换表格内容", true, (progressReport, checkCancel, form) =>
            {
                int tottal = nodes.Count;
                int i = 0;
                progressReport.Invoke(0, null);
                // One cell control is reused for every table and file type, and each pass loads
                // new content into it. The finally block releases it even when the loop throws or
                // returns on cancel.
                var tableCell = CellUtils.GetCell(null);
                try
                {
                    foreach (var node in nodes)
                    {
                        var info = (InfoModel)node.Tag;
                        bool dirty = false;
                        i++;
                        // Progress is reported as each info starts; for example, the 3rd of 12
                        // tables reports GetPercentage(3, 12) with the text "3/12 替换N处", where N
                        // is the running total.
                        progressReport.Invoke(NumberUtils.GetPercentage(i, tottal),
                            $"{i}/{tottal} 替换{replaceTotal}处");

                        // table cell.
                        var data = GetFileData(info.Id, InfoCellFileType.Table);
                        CellUtils.SetContent(tableCell, data);
                        // A count above zero means the table changed. The info is then marked
                        // dirty, its id is recorded in _replacedInfoIds, its title gets the same
                        // replacement and the edited table is saved.
                        var count = this.ReplaceCellText(tableCell, keywords, replaceText, isExactMatch);
                        if (count > 0)
                        {
                            dirty = true;
                            this._replacedInfoIds.Add(info.Id);

                            // 替换资料标题
                            this.ReplaceInfoTitle(info, keywords, isExactMatch, replaceText, (newTitle) =>
                            {
                                // The title is updated in storage first, then in the model and in
                                // the node text, so the tree shows the new title without a reload.
                                _commandSender.Send(new GarroRa.Commands.Apis.Info.UpdateTitleCommand()
                                {
                                    Id = info.Id,
                                    Title = newTitle
                                });
                                info.Title = newTitle;
                                RefreshInfoNodeText(node, info);
                            });

                            this.SaveTableCell(info, CellUtils.GetContent(tableCell));
                            replaceTotal += count;
                            progressReport.Invoke(NumberUtils.GetPercentage(i, tottal),
                                $"{i}/{tottal} 替换{replaceTotal}处");
                        }
                        // Cancel is checked after each file type, so a cancel stops before the
                        // next file while every change already saved stays saved.
                        if (checkCancel.Invoke())
                        {
                            return;
                        }

                        // barceily cell.
                        if (info.BaoYanCellFileId.HasValue)
                        {
                            // The BaoYan file is searched only when the info has one, and a null
                            // file body is skipped without error.
                            var barCellData = GetFileData(info.Id, InfoCellFileType.BaoYan);
                            if (barCellData != null)
                            {
                                CellUtils.SetContent(tableCell, barCellData);
                                count = this.ReplaceCellText(tableCell, keywords, replaceText, isExactMatch);
                                if (count > 0)
                                {
                                    dirty = true;
                                    this._replacedInfoIds.Add(info.Id);

                                    this.SaveBaoYanCell(info, CellUtils.GetContent(tableCell));
                                    replaceTotal += count;
                                    progressReport.Invoke(NumberUtils.GetPercentage(i, tottal),
                                        $"{i}/{tottal} 替换{replaceTotal}处");
                                }
                            }
                            if (checkCancel.Invoke())
                            {
                                return;
                            }
                        }

                        // import barceily cell.
                        if (info.YuanShiCellFileId.HasValue)
                        {
                            // The YuanShi file follows the same rule: it is searched only when
                            // present and skipped when its data is null.
                            var cellData = GetFileData(info.Id, InfoCellFileType.YuanShi);
                            if (cellData != null)
                            {
                                CellUtils.SetContent(tableCell, cellData);
                                count = this.ReplaceCellText(tableCell, keywords, replaceText, isExactMatch);
                                if (count > 0)
                                {
                                    dirty = true;
                                    this._replacedInfoIds.Add(info.Id);

                                    this.SaveYuanShiCell(info, CellUtils.GetContent(tableCell));
                                    replaceTotal += count;
                                    progressReport.Invoke(NumberUtils.GetPercentage(i, tottal),
                                        $"{i}/{tottal} 替换{replaceTotal}处");
                                }
                            }
                            if (checkCancel.Invoke())
                            {
                                return;
                            }
                        }

                        // change font.
                        if (dirty)
                        {
                            // The node font is refreshed only for infos where at least one file
                            // changed.
                            this.RefreshInfoNodeFont(node, info.Id);
                        }
                        // Tree selection changes run on the UI thread through Invoke, and this
                        // happens for every table, whether it changed or not.
                        this.Invoke(() =>
                        {
                            // 刷新节点（触发TreeView选中节点文字颜色变化）
                            // 先清除, 再选中
                            if (WbsTreeView.CurrentNode == node)
                            {
                                WbsTreeView.SetCurrentNode(null, true);
                            }
                            WbsTreeView.SetCurrentNode(node, true);

                            // 如果焦点不在WbsTreeView上, 就设置焦点到WbsTreeView上, 这样Cell就可以监听到选中节点改变，读取正确的资料ID
                            if (!WbsTreeView.Focused)
                            {
                                WbsTreeView.Focus();
                            }
                        });
                    }
                }
                finally
                {
                    CellUtils.Release(tableCell);
                }
                progressReport.Invoke(100, null);
            }, (f) =>
            {
                // Runs after the work finishes and reports the total number of replacements.
                MessageBoxDialog.Show(f, $"替换完成，共替换了{replaceTotal}处。", "提示", MessageBoxButtons.OK);
            }, null, null, _log, 500);
        }
        #endregion

        #region [========批量删除工序、检验批、检查记录======]
        /// <summary>
        /// Deletes the selected parts and infos. Expert-mode users with a positive UserId and
        /// IsOpenInfo "0" get no action. The info states are gathered first. If any info is signed,
        /// a reason is required and a delete application with isSign true is sent. Otherwise the
        /// user confirms and an application with remark "无" and isSign false is sent. Only then
        /// does a loading form delete each part or info and remove its node.
        /// </summary>
        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            var nodes = WbsTreeView.SelectedNodes;
            if (nodes.Count == 0)
            {
                return;
            }
            if (_WbsUserProjectUserNodes != null)
            {
                if (_WbsUserProjectUserNodes.UserId > 0 && _WbsUserProjectUserNodes.IsOpenInfo == "0")
                {
                    return;
                }

            }

            // Holds the states from the most recent GetInfoStateCommand result; the signed check
            // below reads only this dictionary.
            var infoIdsAndStates = new Dictionary<long, InfoState>();
            var infoIds = new List<long>();
            var documentIds = new List<string>();
            foreach (var node in nodes)
            {

                // For a part, a state query by part id returns its infos, and their ids join
                // infoIds for the combined query below.
                if (node.Tag is PartModel)
                {
                    var part = (PartModel)node.Tag;

                    var getInfoStateCommand =
                     _commandSender.SendAndGetResult<GetInfoStateCommand, GetInfoStateCommand>(
                     new GetInfoStateCommand()
                     {
                         partId = part.Id
                     }, (m) => m);

                    if (getInfoStateCommand != null)
                    {
                        infoIdsAndStates = getInfoStateCommand.infoIdsAndStates;
                        foreach (var item in getInfoStateCommand.infoIds)
                        {
                            infoIds.Add(item);
                        }
                    }

                }
                else if (node.Tag is InfoModel)
                {
                    // An info counts only when its parent node is a part; infos under folders, or
                    // without a parent, are skipped here and again in the delete loop.
                    var partNode = node.Parent;
                    if (partNode == null || !(partNode.Tag is PartModel))
                    {
                        continue;
                    }
                    var part = (PartModel)partNode.Tag;
                    var info = (InfoModel)node.Tag;
                    infoIds.Add(info.Id);
                }
                else
                {
                    continue;
                }

            }
            // One query over all gathered info ids returns their states and the document ids that
            // the delete application needs; null document ids are dropped.
            if (infoIds.Count > 0)
            {
                var getInfoStateCommand =
                     _commandSender.SendAndGetResult<GetInfoStateCommand, GetInfoStateCommand>(
                     new GetInfoStateCommand()
                     {
                         infoIds = infoIds
                     }, (m) => m);

                if (getInfoStateCommand != null)
                {
                    infoIdsAndStates = getInfoStateCommand.infoIdsAndStates;
                    foreach (var item in getInfoStateCommand.documentIds)
                    {
                        if (item != null)
                        {
                            documentIds.Add(item.ToString());
                        }

                    }
                }

            }
            //判断是否存在已签章的资料
            var flag = false;
            // A single info in SigntrueCompleted state is enough to require a reason for the whole
            // batch.
            foreach (var val in infoIdsAndStates)
            {
                if (val.Value == InfoState.SigntrueCompleted)
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                var reason = "";
                var yNos = new List<string>();
                string[] defaultValues = { "" };
                // The validator throws BizException on a null or empty value array. After OK, the
                // first non-empty input becomes the reason, and with no non-empty input the
                // deletion ends.
                using (var win = new MultipleTextForm(values =>
                {
                    if (values == null || values.Length == 0)
                    {
                        throw new BizException("请输入删除原因");
                    }
                }, defaultValues))
                {
                    win.StartPosition = FormStartPosition.CenterParent;
                    win.Text = "删除说明";
                    if (win.ShowDialog(this) == DialogResult.OK)
                    {
                        yNos = win.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                        if (string.IsNullOrEmpty(yNos.FirstOrDefault()))
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                reason = yNos.FirstOrDefault();
                // The signed application is sent only with a reason and at least one document id;
                // deletion still goes ahead when there are no document ids.
                if (!string.IsNullOrEmpty(reason) && documentIds.Count > 0)
                {
                    _commandSender.Send(new DelFileApplyCommand()
                    {
                        fileOrderIds = documentIds,
                        delRemark = reason,
                        isSign = true
                    });
                }

            }
            else
            {
                if (MessageBox.Show("确定删除选中的数据吗？", "删除",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    // 选择放弃删除
                    return;
                }
            }
            // Unsigned deletes always send an application, with remark "无" and isSign false, even
            // when documentIds is empty.
            if (!flag)
            {
                _commandSender.Send(new DelFileApplyCommand()
                {
                    fileOrderIds = documentIds,
                    delRemark = "无",
                    isSign = false,
                });
            }

            // Each node is removed from the tree through Invoke only after its delete command was
            // sent, so a failure partway through leaves earlier nodes removed and later ones in
            // place. The error callback then shows a notification with the exception message.
            LoadingTaskForm.Start("删除", true, (progressReport, checkChacel, f) =>
            {
                foreach (var node in nodes)
                {
                    if (node.Tag is PartModel)
                    {
                        var part = (PartModel)node.Tag;
                        _commandSender.Send(new DeletePartCommand()
                        {
                            Id = part.Id
                        });
                    }
                    else if (node.Tag is InfoModel)
                    {
                        var partNode = node.Parent;
                        if (partNode == null || !(partNode.Tag is PartModel))
                        {
                            continue;
                        }
                        var part = (PartModel)partNode.Tag;
                        var info = (InfoModel)node.Tag;
                        _commandSender.Send(new DeletePartInfoCommand()
                        {
                            PartId = part.Id,
                            InfoId = info.Id
                        });
                    }
                    else
                    {
                        continue;
                    }
                    this.Invoke(() =>
                    {
                        node.Remove();
                    });
                }
            }, f =>
            {
            }, (ex, f) =>
            {
                _commandSender.Send(new ShowNotifyCommand()
                {
                    Content = "删除失败"+ex.Message,
                    IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Error
                });
            }, null, null, 300);
        }

        /// <summary>
        /// A failure while fetching is passed on to the caller; null means no data came back.
        /// </summary>
        private byte[] GetCellData(long infoId, InfoCellFileType cellType)
        {
            try
            {
                byte[] cellData = null;
                cellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                    new GetInfoCellDataCommand() { InfoId = infoId, CellFileType = cellType },
                    m => m.ReturnCellData);
                return cellData;
            }
            catch (System.Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Loads one stored file of an info into the given cell, fills it through FillGongLuLink
        /// with the part's Pile, PilePart and date values, refreshes the part name, and saves the
        /// cell back under the same file type. A non-table type with no stored data returns without
        /// saving. The table type with no data saves whatever content the cell already holds.
        /// </summary>
        private void ProcessCellFileType(InfoModel info, AxCell cell, InfoCellFileType cellFileType,
           PartModel part, string partName, bool PileEnable, bool PilePartEnable)
        {
            var o = this.GetCellData(info.Id, cellFileType);
            if (cellFileType != InfoCellFileType.Table && o == null)
            {
                // 上继管理目前只支持更新散表
                return;
            }

            if (o != null)
            {
                CellUtils.SetContent(cell, o);
                FillGongLuLink(cell, part.Pile, part.PilePart, part.ConstructDate,
                part.ConstructEndDate, part.CheckDate, PileEnable, PilePartEnable);
                InfoCellUtils.RefreshCellPartName(_commandSender, cell, partName, null, PilePartEnable);
            }

            // The saved bytes are read back from the cell, so they include the values filled in
            // above.
            byte[] dest = CellUtils.GetContent(cell);
            _commandSender.Send(new SaveFileDataCommand()
            {
                InfoId = info.Id,
                CellFileType = cellFileType,
                FileData = dest
            });
        }

        #endregion

    }
}
