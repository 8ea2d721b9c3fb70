/*
 * Renames an info card's part title, or the title shared by a template part, from the tree menu.
 * The new name is asked for in a modal dialog on the UI thread. A progress task then sends the
 * title update and rewrites the part name in the card's Table, BaoYan and YuanShi cell files
 * through one pooled cell, which both the success and the failure callback return to the pool. It
 * then patches the tree node text. Two bus command handlers open selector dialogs so that each
 * handler returns with a close interactor before the dialog's modal loop starts. The remaining
 * handlers write the selected tree nodes as JSON-style text to a file on a background worker and
 * open an editor for pdconfig.json.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Extensions;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm
    {
        /// <summary>
        /// Renames only the selected info card. It sends UpdateTitleCommand by InfoId, then
        /// reloads, patches and saves each of the three cell files, then rewrites the node text. It
        /// returns without change when no node is selected or the dialog is cancelled, and it
        /// throws when the node's Tag is not an InfoModel.
        /// </summary>
        private void toolEditTitle_Click(object sender, EventArgs e)
        {
            var toNode = WbsTreeView.CurrentNode;
            if (toNode == null)
            {
                return;
            }

            long InfoId = 0;//信息卡ID            
            string Title = "";
            string PilePart = "";
            // This one-element array seeds the dialog with the current title.
            string[] Titles = new string[1];
            // The as-cast gives null both for a null Tag and for a Tag of another type, so either
            // case reaches the throw below.
            if ((toNode.Tag as GarroRa.Models.InfoModel) != null)
            {
                var dd = (GarroRa.Models.InfoModel)toNode.Tag;
                Title = dd.Title;
                InfoId = dd.Id;
                Titles[0] = dd.Title;//单位（子单位）工程名称
                // PilePart is read only when the parent's Tag is a PartModel; otherwise it stays
                // an empty string.
                if ((toNode.Parent.Tag as GarroRa.Models.Wbs1.PartModel) != null)
                {
                    var pp = (GarroRa.Models.Wbs1.PartModel)toNode.Parent.Tag;
                    PilePart = pp.PilePart;
                    // A part with no PilePart falls back to the card's current title before it is
                    // passed to FillGongLuLink.
                    if (string.IsNullOrEmpty(PilePart))
                    {
                        PilePart = dd.Title;
                    }                    
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("Tag");
            }

            // The dialog is built and shown through this.Invoke so that it runs on the UI thread.
            // The lambda returns null on cancel, and otherwise the non-empty entries the user
            // typed; only the first entry is used later.
            List<string> newTitle = this.Invoke(() =>
            {
                using (var form = new WelvoZo.Forms.Common.MultipleTextForm(values =>
                {
                    // This validation callback is handed to the dialog: a null or empty value set
                    // raises BizException carrying the prompt text.
                    if (values == null || values.Length == 0)
                    {
                        throw new SyroRex.Exceptions.BizException("请输入部位名称");
                    }
                }, Titles))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "修改部位名称";
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return null;
                    }
                    return form.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                }
            });

            // Both null (dialog cancelled) and an empty list (every entry blank) stop here, so
            // newTitle[0] exists in everything below.
            if (!(newTitle?.Count > 0))
            {
                return;
            }
            // One cell is taken from the pool before the task starts and is reused for all three
            // file types. Both the completion callback and the error callback hand it back with
            // ReleaseCellToPool.
            var cell = NortaNia.CellUtils.GetCellFromPool(null);
            SyroRex.WinForm.Forms.ProgressTaskForm.Start("修改部位名称", false,
                (progressReport, checkCancel, f) =>
                {
                    progressReport(-1, "更新中...");
                    var total = newTitle.Count;
                    { //更新部位名称
                        // The title update is passed to ThreadUtils.QueueUserWorkItem rather than
                        // sent inline, so the cell file updates below do not wait for it.
                        GarroRa.Utils.ThreadUtils.QueueUserWorkItem(() =>
                        {
                            _commandSender.Send<GarroRa.Commands.Apis.Info.UpdateTitleCommand>(new GarroRa.Commands.Apis.Info.UpdateTitleCommand
                            {
                                Id = InfoId,
                                Title = newTitle[0],
                            });
                        });
                    }
                    //--
                    { //更新信息卡，公路上的部位名称
                        progressReport(60, "更新中...");
                        //加载数据信息，统一格式
                        var content = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.Table,
                        }, m => m.ReturnCellData);
                        // Each file type follows the same order: fetch the bytes, let SetContent
                        // replace the cell contents, write the new name with FillGongLuLink and
                        // RefreshCellPartName, read the bytes back with GetContent, and store them
                        // with SaveFileDataCommand. The order matters because the cell is shared,
                        // and the next SetContent overwrites whatever it still holds.
                        NortaNia.CellUtils.SetContent(cell, content);
                        // Here the new title goes in the second argument and PilePart in the
                        // third.
                        FillGongLuLink(cell, newTitle[0], PilePart, null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var fileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.Table,
                            FileData = fileData,
                        });
                        //--保言数据
                        var Bcontent = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.BaoYan,
                        }, m => m.ReturnCellData);
                        // The BaoYan file goes through the same load, patch and save sequence,
                        // replacing the Table contents still held in the cell.
                        NortaNia.CellUtils.SetContent(cell, Bcontent);
                        FillGongLuLink(cell, newTitle[0], PilePart, null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var BfileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.BaoYan,
                            FileData = BfileData,
                        });
                        //--原始记录
                        var Ycontent = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.YuanShi,
                        }, m => m.ReturnCellData);
                        // The YuanShi file is the last of the three, handled the same way.
                        NortaNia.CellUtils.SetContent(cell, Ycontent);
                        FillGongLuLink(cell, newTitle[0], PilePart, null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var YfileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.YuanShi,
                            FileData = YfileData,
                        });
                    }
                    progressReport(80, "更新中...");
                    { //更新结构树中的信息卡
                        bool nodervalue = false;
                        Models.InfoModel contentInfo = null;
                        // nodervalue is set only when the entered title differs from the title
                        // held in the node's InfoModel; an unchanged title leaves the tree text as
                        // it is.
                        if (toNode.Tag is GarroRa.Models.InfoModel)
                        {
                            contentInfo = toNode.Tag as GarroRa.Models.InfoModel;
                            if (contentInfo.Title != newTitle[0])
                            {
                                nodervalue = true;
                            }
                        }

                        if (nodervalue)
                        {
                            this.Invoke(() =>
                            {
                                // This keeps the text before the first 【 and wraps the new title
                                // in 【】, so Pier 3【Old】 becomes Pier 3【New】. The node text must
                                // contain 【: without it IndexOf returns -1 and Substring throws.
                                string namepix = toNode.Text.Substring(0, toNode.Text.IndexOf("【"));
                                string namesuffix = namepix + "【" + newTitle[0] + "】";
                                SafeUpdateNodeTextBatch(toNode, namesuffix, newTitle[0], 0);
                            });
                        }
                    }
                    progressReport(100, "更新完成");
                }, f =>
                {
                    // On completion the cell goes back to the pool first, then
                    // ProcessNodeChange(toNode) runs, then the progress form is closed on the UI
                    // thread through Invoke.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    ProcessNodeChange(toNode);
                    this.Invoke(() =>
                    {
                        f.Close();
                    });
                }, (ex, f) =>
                {
                    // On error the cell is released here as well, so a failed load or save still
                    // returns it to the pool. An error toast then shows 更新失败 followed by the
                    // exception message.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    _commandSender.Send(new Commands2.Commons.ShowNotifyCommand
                    {
                        Content = "更新失败" + ex.Message,
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Error,
                    });
                }, null, _log, 500);
        }

        /// <summary>
        /// This follows the same flow as toolEditTitle_Click, but for a template part. The title
        /// update is UpdateTitleBatchCommand keyed by MbNodeId and UnitProjectId instead of one
        /// InfoId, while the three cell files are still rewritten only for the selected card. The
        /// parent PartModel supplies Pile rather than PilePart.
        /// </summary>
        private void toolMbEditTitle_Click(object sender, EventArgs e)
        {
            var toNode = WbsTreeView.CurrentNode;
            if (toNode == null)
            {
                return;
            }

            long InfoId = 0;//信息卡ID            
            string Title = "";
            string Pile = "";
            string[] Titles = new string[1];
            long MbNodeId = 0;//模板ID
            long UnitProjectId = 0;//单位名称id
            if ((toNode.Tag as GarroRa.Models.InfoModel) != null)
            {
                var dd = (GarroRa.Models.InfoModel)toNode.Tag;
                Title = dd.Title;
                InfoId = dd.Id;
                Titles[0] = dd.Title;
                // MbNodeId and UnitProjectId are captured here because the batch command below is
                // keyed by this pair rather than by InfoId.
                MbNodeId = dd.MbNodeId;
                UnitProjectId = dd.UnitProjectId;
                if ((toNode.Parent.Tag as GarroRa.Models.Wbs1.PartModel) != null)
                {
                    var pp = (GarroRa.Models.Wbs1.PartModel)toNode.Parent.Tag;
                    Pile = pp.Pile;
                    // An empty Pile falls back to the card's current title.
                    if (string.IsNullOrEmpty(Pile))
                    {
                        Pile = dd.Title;
                    }
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("Tag");
            }

            List<string> newTitle = this.Invoke(() =>
            {
                using (var form = new WelvoZo.Forms.Common.MultipleTextForm(values =>
                {
                    if (values == null || values.Length == 0)
                    {
                        throw new SyroRex.Exceptions.BizException("请输入模版部位名称");
                    }
                }, Titles))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "修改模版部位名称";
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return null;
                    }
                    return form.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                }
            });

            // A cancelled dialog or an all-blank input stops here, before a pooled cell is taken.
            if (!(newTitle?.Count > 0))
            {
                return;
            }
            var cell = NortaNia.CellUtils.GetCellFromPool(null);
            SyroRex.WinForm.Forms.ProgressTaskForm.Start("修改模版部位名称", false,
                (progressReport, checkCancel, f) =>
                {
                    progressReport(-1, "更新中...");
                    var total = newTitle.Count;
                    { //更新模板部分名称
                        GarroRa.Utils.ThreadUtils.QueueUserWorkItem(() =>
                        {
                            // The batch rename is queued like the single rename, so the cell file
                            // updates do not wait for it.
                            _commandSender.Send<GarroRa.Commands.Apis.Info.UpdateTitleBatchCommand>(new GarroRa.Commands.Apis.Info.UpdateTitleBatchCommand
                            {
                                MbNodeId = MbNodeId,
                                UnitProjectId = UnitProjectId,
                                Title = newTitle[0],
                            });
                        });
                    }
                    //--
                    { //更新信息卡，公路上的部位名称
                        progressReport(60, "更新中...");
                        //加载数据信息，统一格式
                        var content = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.Table,
                        }, m => m.ReturnCellData);

                        NortaNia.CellUtils.SetContent(cell, content);
                        // Pile is passed second and the new title third, the reverse of the order
                        // in toolEditTitle_Click.
                        FillGongLuLink(cell, Pile, newTitle[0], null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var fileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.Table,
                            FileData = fileData,
                        });
                        //--保言数据
                        var Bcontent = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.BaoYan,
                        }, m => m.ReturnCellData);
                        NortaNia.CellUtils.SetContent(cell, Bcontent);
                        FillGongLuLink(cell, Pile, newTitle[0], null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var BfileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.BaoYan,
                            FileData = BfileData,
                        });
                        //--原始记录
                        var Ycontent = _commandSender.SendAndGetResult<byte[], GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>(new GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.YuanShi,
                        }, m => m.ReturnCellData);
                        NortaNia.CellUtils.SetContent(cell, Ycontent);
                        FillGongLuLink(cell, Pile, newTitle[0], null, null, null, true, true);
                        GarroRa.Utils.InfoCellUtils.RefreshCellPartName(_commandSender, cell, newTitle[0]);
                        var YfileData = NortaNia.CellUtils.GetContent(cell);
                        _commandSender.Send<GarroRa.Commands.InfoChangedCells.SaveFileDataCommand>(new GarroRa.Commands.InfoChangedCells.SaveFileDataCommand
                        {
                            InfoId = InfoId,
                            CellFileType = GarroRa.Models.InfoCellFileType.YuanShi,
                            FileData = YfileData,
                        });
                    }
                    progressReport(80, "更新中...");
                    { //更新结构树中的信息卡
                        bool nodervalue = false;
                        Models.InfoModel contentInfo = null;
                        if (toNode.Tag is GarroRa.Models.InfoModel)
                        {
                            contentInfo = toNode.Tag as GarroRa.Models.InfoModel;
                            if (contentInfo.Title != newTitle[0])
                            {
                                nodervalue = true;
                            }
                        }

                        if (nodervalue)
                        {
                            this.Invoke(() =>
                            {
                                // The same rule applies: the node text must contain 【, and only
                                // the part inside the brackets is replaced.
                                string namepix = toNode.Text.Substring(0, toNode.Text.IndexOf("【"));
                                string namesuffix = namepix + "【" + newTitle[0] + "】";
                                SafeUpdateNodeTextBatch(toNode, namesuffix, newTitle[0], 0);
                            });
                        }
                    }
                    progressReport(100, "更新完成");
                }, f =>
                {
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    ProcessNodeChange(toNode);
                    this.Invoke(() =>
                    {
                        f.Close();
                    });
                }, (ex, f) =>
                {
                    // The pooled cell is released on failure too, before the error toast is shown.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    _commandSender.Send(new Commands2.Commons.ShowNotifyCommand
                    {
                        Content = "更新失败" + ex.Message,
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Error,
                    });
                }, null, _log, 500);
        }

        /// <summary>
        /// Builds the info selector dialog from the command's fields on the UI thread. It stores an
        /// Interactor whose CloseAction closes that dialog in command.ReturnInteractor, and only
        /// then shows the dialog modally.
        /// </summary>
        void SyroRex.Bus.ICommandHandler<Commands2.Commons.ShowWbstwoSelectorCommand>.Handle(Commands2.Commons.ShowWbstwoSelectorCommand command)
        {
            this.Invoke(() =>
            {
                var dialog = new FormWbs1.Common.WbsInfoSelectorForm(
                    command.SingleMode,
                    command.Code,
                    _commandSender,
                    command.NodesSubmitAction,
                    command.WbsIds,
                    command.PartIds,
                    command.CheckedWbsNodeIds,
                    command.InfoIds);//这个是构件(七)
                dialog.Text = command.FormTitle;
                command.ReturnInteractor = new Commands2.Commons.ShowWbstwoSelectorCommand.Interactor
                {
                    CloseAction = () =>
                    {
                        dialog.Close();
                    },
                };
                // ShowDialog is not called directly. It is queued and invoked again on the UI
                // thread, so the outer Invoke, and with it Handle, returns with ReturnInteractor
                // already set instead of blocking until the dialog closes. The sender can
                // therefore call CloseAction while the dialog is open.
                GarroRa.Utils.ThreadUtils.QueueUserWorkItem(state =>
                {
                    this.Invoke(() =>
                    {
                        dialog.StartPosition = FormStartPosition.CenterParent;
                        dialog.ShowDialog(this);
                    });
                });
            });
        }

        /// <summary>
        /// Uses the same pattern as the ShowWbstwoSelectorCommand handler, with
        /// WbsFolderInfoSelectorForm and the extra scoring and evaluation fields passed through;
        /// this form receives no PartIds.
        /// </summary>
        void SyroRex.Bus.ICommandHandler<Commands2.Commons.ShowWbsthreeSelectorCommand>.Handle(Commands2.Commons.ShowWbsthreeSelectorCommand command)
        {
            this.Invoke(() =>
            {
                var dialog = new FormWbs1.Common.WbsFolderInfoSelectorForm(
                    command.SingleMode,
                    command.Code,
                    _commandSender,
                    command.NodesSubmitAction,
                    command.WbsIds,
                    command.CheckedWbsNodeIds,
                    command.InfoIds,
                    command.AppearanceDefectScore,
                    command.DataDeductionScore,
                    command.AppearanceQuality,
                    command.EvaluationData,//合格判据
                    command.QualityLevel,//等级
                    command.EvaluationOpinion,//质量评定
                    command.Signature//签名
                    );
                //这个是工序(分项七)
                dialog.Text = command.FormTitle;
                command.ReturnInteractor = new Commands2.Commons.ShowWbsthreeSelectorCommand.Interactor
                {
                    CloseAction = () =>
                    {
                        dialog.Close();
                    },
                };
                // As in the other handler, the modal call is deferred so that Handle returns with
                // the interactor in place.
                GarroRa.Utils.ThreadUtils.QueueUserWorkItem(state =>
                {
                    this.Invoke(() =>
                    {
                        dialog.StartPosition = FormStartPosition.CenterParent;
                        dialog.ShowDialog(this);
                    });
                });
            });
        }

        /// <summary>
        /// Exports the selected tree nodes on a BackgroundWorker, so the string building and the
        /// file write run off the UI thread.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // SelectedNodes is read on the UI thread before the worker starts; the worker then
            // walks this list.
            var checkednodes = WbsTreeView.SelectedNodes;

            System.ComponentModel.BackgroundWorker bgworker = new System.ComponentModel.BackgroundWorker();
            bgworker.DoWork += (s, ea) =>
            {
                DotreetoJson(checkednodes);
            };
            bgworker.RunWorkerAsync();
        }


        /// <summary>
        /// Writes the text from GetMbNodeTreeNodeName to a fixed file path with File.WriteAllText,
        /// which replaces any existing file.
        /// </summary>
        private void DotreetoJson(List<TreeNode> nodes)
        {
            string str = GetMbNodeTreeNodeName(nodes);
            System.IO.File.WriteAllText("d:\\福建房建01.json", str);
        }

        /// <summary>
        /// Builds one object per given node by string concatenation and joins the objects with
        /// commas, with no enclosing [] at this level. Id is the node's 1-based position as a
        /// string, Level is written unquoted, and Text and Name go through
        /// EscapeJsonSpecialCharacters. Children is added only when node.Nodes is non-empty; for
        /// example, a second selected node with two children gives Id "2" and child Ids "2_1" and
        /// "2_2".
        /// </summary>
        private string GetMbNodeTreeNodeName(List<TreeNode> nodes)
        {
            string str = "";
            int i = 0;
            foreach (TreeNode node in nodes)
            {
                // The comma goes before every object except the first, so no trailing comma is
                // produced.
                if (i > 0)
                {
                    str = str + ",";
                }
                str = str + "{";
                str = str + "\"Id\":\"" + (i + 1).ToString() + "\",";
                str = str + "\"Level\":" + node.Level + ",";
                str = str + "\"Text\":\"" + EscapeJsonSpecialCharacters(node.Text) + "\",";
                str = str + "\"Name\":\"" + EscapeJsonSpecialCharacters(node.Name) + "\"";
                if (node.Nodes.Count > 0)
                {
                    str = str + ",";
                    str = str + "\"Children\":[" + GetSelfMbNodeTreeNodeName(node, (i + 1).ToString()) + "]";
                }
                str = str + "}";
                i++;
            }
            return str;
        }


        /// <summary>
        /// Handles descendants recursively. Each child carries its parent's Id as ParentId and an
        /// Id formed by appending _n to it, so 2_1_3 is the third child of 2_1. Children are
        /// enumerated with TreeNodeUtils.GetChildNodes, while the decision to recurse uses
        /// curnode.Nodes.Count.
        /// </summary>
        private string GetSelfMbNodeTreeNodeName(TreeNode node, string parentid)
        {
            string str = "";
            var nodes = GarroRa.Utils.TreeNodeUtils.GetChildNodes(node);
            int i = 0;
            foreach (TreeNode curnode in nodes)
            {
                if (i > 0)
                {
                    str = str + ",";
                }
                str = str + "{";

                str = str + "\"ParentId\":\"" + (parentid) + "\",";
                str = str + "\"Id\":\"" + (parentid) + "_" + (i + 1).ToString() + "\",";

                str = str + "\"Level\":" + curnode.Level + ",";
                str = str + "\"Text\":\"" + EscapeJsonSpecialCharacters(curnode.Text) + "\",";
                str = str + "\"Name\":\"" + EscapeJsonSpecialCharacters(curnode.Name) + "\"";
                if (curnode.Nodes.Count > 0)
                {
                    str = str + ",";
                    str = str + "\"Children\":[" + GetSelfMbNodeTreeNodeName(curnode, (parentid) + "_" + (i + 1).ToString()) + "]";
                }
                str = str + "}";
                i++;
            }
            return str;
        }

        /// <summary>
        /// Removes C0 control characters (0x00–0x1F), DEL and C1 controls (0x7F–0x9F) rather than
        /// escaping them; quotes and backslashes are left as they are. Null and empty input are
        /// returned unchanged.
        /// </summary>
        public static string EscapeJsonString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return System.Text.RegularExpressions.Regex.Replace(str, "[\\x00-\\x1f\\x7f-\\x9f]", "");
        }

        /// <summary>
        /// Loads pdconfig.json and opens PdConfigEditForm modelessly over this form.
        /// </summary>
        private void ToolSetPdConfig_Click(object sender, EventArgs e)
        {
            // 读取配置文件
            string appPdConfigPath = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.Combine("Html", System.IO.Path.Combine("gonglu", "pdconfig.json")));
            string dataPdConfigPath = System.IO.Path.Combine(Application.StartupPath, System.IO.Path.Combine("data",System.IO.Path.Combine("Html", System.IO.Path.Combine("gonglu", "pdconfig.json"))));
            // A copy under data\Html\gonglu is preferred to the one under Html\gonglu beside the
            // executable whenever it exists. The edit form is still given the Html\gonglu path.
            string actualConfigPath = System.IO.File.Exists(dataPdConfigPath) ? dataPdConfigPath : appPdConfigPath;
            
            string configJson = string.Empty;
            if (System.IO.File.Exists(actualConfigPath))
            {
                // 先尝试用UTF-8编码读取
                using (var reader = new System.IO.StreamReader(actualConfigPath, System.Text.Encoding.UTF8, true))
                {
                    // detectEncodingFromByteOrderMarks is true, so a UTF-16 or UTF-32 byte order
                    // mark overrides the UTF-8 default.
                    configJson = reader.ReadToEnd();
                }
                
                // 如果UTF-8读取失败（检测到乱码），尝试用GB18030/GBK编码
                if (configJson.IndexOf('\ufffd') >= 0)
                {
                    // U+FFFD is what the UTF-8 decoder substitutes for invalid byte sequences, so
                    // finding it triggers a second read as GB18030. A UTF-8 file that genuinely
                    // contains U+FFFD also takes this path.
                    configJson = System.IO.File.ReadAllText(actualConfigPath, System.Text.Encoding.GetEncoding("GB18030"));
                }
            }

            // A missing or empty file leaves configJson empty, so config is null and the edit form
            // receives null.
            GarroRa.Models.PdConfigModel config = 
                string.IsNullOrEmpty(configJson) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<GarroRa.Models.PdConfigModel>(configJson);

            // 创建配置编辑表单，传入config参数
            var editForm = new GarroRa.FormWbs1.Common.PdConfigEditForm(config, appPdConfigPath);
            
            // 定义配置更新后的回调
            editForm.FormClosed += (formSender, formClosedArgs) => {
                // Closing the form with any result other than OK leaves config as it was loaded.
                if (editForm.DialogResult == DialogResult.OK)
                {
                    // 直接更新本地配置对象，而不是重新加载
                    config = editForm.GetModel();
                }
            };
            
            // 在触发窗口上方显示配置编辑窗口
            editForm.Show(this);
        }

    }
}
