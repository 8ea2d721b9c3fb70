/*
 * Opens the parameter design form that matches the current table cell, edits unit project settings
 * and link settings, and edits a part and carries the change down to its child nodes. All work
 * goes through `_commandSender` commands. Longer jobs run inside `LoadingTaskForm`, and every tree
 * or form update is passed back to the UI thread through `FormExtensions.Invoke`.
 * `ShowGongLuParameterDesignForm` returns true when it opened a form, and that flag is what
 * `CloseGongLuParameterDesignForm` later expects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using BraroRia.Models;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.Links;
using GarroRa.Commands2.Commons;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using UpdatePartCommand = GarroRa.Commands2.Wbs1Datas.UpdatePartCommand;
using GarroRa.Events2.InfoDatas;
using GarroRa.Forms.Common;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using TreeNode = System.Windows.Forms.TreeNode;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;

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
        /// 根据当前表格类型显示公路参数设计窗体
        /// </summary>
        private bool ShowGongLuParameterDesignForm(InfoModel info, TreeNode folderwbsnode, TreeNode node,
            Action<AxCell> fillBaoGaoDangInfo, Action<AxCell> fillPingDingBiaoInfo, Action<AxCell> fillFenBuPingDingBiaoInfo)
        {
            // Asks the command bus for the current cell. With no cell nothing is shown, and false
            // tells the caller that no form needs closing.
            var cell = this._commandSender.SendAndGetResult(new GetCurrentCellCommand(), m => m.ReturnCell);
            if (cell == null)
            {
                return false;
            }

            // The checks run in a fixed order: BaoGaoDang, then PingDingBiao, then
            // FenBuPingDingBiao. The first match opens its form and returns true.
            if (GongLuUtils.CheckIsBaoGaoDang(cell))
            {
                // The caller's fill delegate goes to the form, so the form can write info data
                // into the cell.
                this._commandSender.Send(new ShowGongLuBaoGaoDangParameterDesignFormCommand()
                {
                    Cell = cell,
                    Info = info,
                    FillInfoAction = fillBaoGaoDangInfo
                });
                return true;
            }

            if (GongLuUtils.CheckIsPingDingBiao(cell))
            {
                // Looks up the template node by `MbNodeId` and `OfficialMb` to get its table
                // number and name. If the lookup gives null, both values are sent as null.
                var mbNode = this._commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb
                }, m => m.ReturnInfo);

                // `WbsNode` is null when `folderwbsnode` is null or when its Tag is not a
                // `WbsNodeModel`.
                this._commandSender.Send(new ShowGongLuTwoPingDingBiaoParameterDesignFormCommand()
                {
                    Cell = cell,
                    WbsNode = folderwbsnode?.Tag as WbsNodeModel,
                    ProjectId = this._projectId,
                    TableNumber = mbNode?.TableNumber,
                    TableName = mbNode?.TableName,
                    FillInfoAction = fillPingDingBiaoInfo
                });

                // `node` must have a parent here. Default links are filled only when the parent's
                // Tag is a `WbsNodeFolder`.
                if (node.Parent.Tag is WbsNodeFolder folder)
                {
                    var folderUnitProperty = this._commandSender.SendAndGetResult(new GetFolderUnitPropertyCommand()
                    {
                        FolderId = folder.Id
                    }, m => m.ReturnFolderUnitPropertyModel);
                    if (folderUnitProperty != null)
                    {
                        // Default links come from the folder's unit property and are filled only
                        // after the form has been opened, and only when that property exists.
                        this.FillPingDingDefaultLink(cell, folderUnitProperty);
                    }
                }
                return true;
            }

            if (GongLuUtils.CheckIsFenBuPingDingBiao(cell))
            {
                var mbNode = this._commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb
                }, m => m.ReturnInfo);

                // Same flow as the PingDingBiao branch, but it sends the FenBu command together
                // with its own fill delegate.
                this._commandSender.Send(new ShowGongLuFenBuPingDingBiaoParameterDesignFormCommand()
                {
                    Cell = cell,
                    WbsNode = folderwbsnode?.Tag as WbsNodeModel,
                    ProjectId = this._projectId,
                    TableNumber = mbNode?.TableNumber,
                    TableName = mbNode?.TableName,
                    FillInfoAction = fillFenBuPingDingBiaoInfo
                });

                if (node.Parent.Tag is WbsNodeFolder folder)
                {
                    var folderUnitProperty = this._commandSender.SendAndGetResult(new GetFolderUnitPropertyCommand()
                    {
                        FolderId = folder.Id
                    }, m => m.ReturnFolderUnitPropertyModel);
                    if (folderUnitProperty != null)
                    {
                        this.FillPingDingDefaultLink(cell, folderUnitProperty);
                    }
                }
                return true;
            }

            // None of the three table types matched, so no form was opened.
            return false;
        }

        /// <summary>
        /// 关闭公路参数设计窗体
        /// </summary>
        private void CloseGongLuParameterDesignForm(bool showGongLuForm)
        {
            // The close command is sent only when the earlier show call returned true.
            if (showGongLuForm)
            {
                this._commandSender.Send(new CloseParameterDesignFormCommand());
            }
        }

        /// <summary>
        /// 获取链接设置内容的第一行
        /// </summary>
        private static string GetFirstLinkContent(IUnitProjectSettingAccess unitProjectSettingAccess, string linkCode)
        {
            // A null accessor or a missing item both lead to a null result.
            string content = unitProjectSettingAccess?.GetItem(linkCode);
            if (content == null)
            {
                return null;
            }

            // Splits on each character of `Environment.NewLine` and drops empty entries, so blank
            // lines are skipped. For example, "\r\nA\r\nB" gives "A", and text made only of line
            // breaks gives null.
            var lines = content.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return lines.FirstOrDefault();
        }

        /// <summary>
        /// 获取单位工程设置项的第一行
        /// </summary>
        private static string GetFirstSettingLine(Dictionary<string, string> settings, string linkId)
        {
            // `TryGetValue` leaves `content` null when the key is missing. The dictionary itself
            // must not be null.
            settings.TryGetValue(linkId, out var content);
            if (content == null)
            {
                return null;
            }

            // Empty entries are kept here, so "\r\nA" splits into "", "", "A" and returns ""
            // rather than "A".
            var lines = content.Split(Environment.NewLine.ToCharArray());
            return lines.FirstOrDefault();
        }

        /// <summary>
        /// 保存工程概况
        /// </summary>
        private void SaveUnitProjectSettings(Form f2, Dictionary<string, string> projectTagValues,
            Dictionary<string, string> settings, WbsNodeModel wbs, TreeNode node)
        {
            // Keys a100 and a101 must both be non-empty. Otherwise a prompt is shown over `f2`,
            // nothing is saved, and `f2` stays open.
            string projectName = projectTagValues.GetValue("a100");
            if (string.IsNullOrEmpty(projectName))
            {
                MessageBoxDialog.Show(f2, "请填写工程名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            string unitProjectName = projectTagValues.GetValue("a101");
            if (string.IsNullOrEmpty(unitProjectName))
            {
                MessageBoxDialog.Show(f2, "请填写单位工程名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // The first lambda does the work, the second runs on success, and the third receives
            // any exception.
            LoadingTaskForm.Start("保存工程概况", false, (progressReport, checkCancel, f) =>
            {
                // Merges the tag values into `settings`: existing keys are overwritten and new
                // keys are added.
                foreach (var item in projectTagValues)
                {
                    if (settings.ContainsKey(item.Key))
                    {
                        settings[item.Key] = item.Value;
                    }
                    else
                    {
                        settings.Add(item.Key, item.Value);
                    }
                }

                // The settings dictionary is stored in the cache under the WBS code only when that
                // code is absent. An existing entry is left as it is.
                if (!this._wbsUnitProjectSettings.ContainsKey(wbs.Code))
                {
                    this._wbsUnitProjectSettings.Add(wbs.Code, settings);
                }

                this._commandSender.Send(new SaveWbsLinkSettingCommand()
                {
                    WbsCode = wbs.Code,
                    LinkSettings = settings
                });

                // The image key is worked out on the loading task's thread, and only the
                // assignment to the tree node is marshalled to the UI thread.
                string imageKey = this.GetWbsNodeImage(wbs);
                FormExtensions.Invoke(this, new XAction(() =>
                {
                    node.ImageKey = imageKey;
                    node.SelectedImageKey = imageKey;
                }));
            }, f =>
            {
                this._commandSender.Send(new ShowNotifyCommand()
                {
                    Content = "保存成功",
                    IconType = IconType.Success
                });

                // `f2` is closed with OK only after a successful save. On failure `f2` stays open
                // so the user can save again.
                FormExtensions.Invoke(this, new XAction(() =>
                {
                    f2.DialogResult = DialogResult.OK;
                    f2.Close();
                }));
            }, (ex, f) =>
            {
                // The exception message is appended directly after the failure text.
                this._commandSender.Send(new ShowNotifyCommand()
                {
                    Content = "保存失败" + ex.Message,
                    IconType = IconType.Error
                });
            }, null, null, 300, null);
        }

        /// <summary>
        /// 显示单位工程链接设置
        /// </summary>
        private void ShowUnitProjectLinksSetting(Form form, IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            // The links are fetched on a worker thread, then the dialog is shown on the UI thread
            // as a modal child of this form.
            ThreadUtils.QueueUserWorkItem(new XAction(() =>
            {
                var links = this._commandSender.SendAndGetResult(new GetLinksCommand(), m => m.ReturnLinks);
                FormExtensions.Invoke(this, new XAction(() =>
                {
                    // The dialog reads and saves each link through the two callbacks, which call
                    // `unitProjectSettingAccess`.
                    using (var dialog = new UnitProjectLinksSettingDialog(true, links,
                        linkId => unitProjectSettingAccess.GetItem(linkId),
                        (linkId, linkContent) => unitProjectSettingAccess.SaveItem(linkId, linkContent), null))
                    {
                        dialog.StartPosition = FormStartPosition.CenterParent;
                        dialog.ShowDialog(this);
                    }
                }));
            }), null);

            // This is set at once, before the queued work runs. A modally shown `form` therefore
            // closes with Cancel, and the links dialog appears afterwards.
            form.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 编辑部位
        /// </summary>
        private void ShowEditPartForm(PartModel part, TreeNode node)
        {
            // Declared before construction so the confirm callback can capture `editForm` and
            // close it after the update.
            EditPartForm editForm = null;
            editForm = new EditPartForm(part.SerialNumber, part.Pile, part.PilePart, part.ConstructDate, part.ConstructEndDate, part.CheckDate, selectedInfo =>
            {
                // Each confirmation takes one pooled cell, which is returned in both the success
                // callback and the error callback.
                var cell = NortaNia.CellUtils.GetCellFromPool(null);
                // The in-memory part is updated before the persisting command is queued, so the
                // later steps see the new values.
                part.PilePart = selectedInfo.PilePart;
                part.Pile = selectedInfo.Pile;
                part.ConstructDate = selectedInfo.ConstructDate;
                part.ConstructEndDate = selectedInfo.ConstructEndDate;
                part.CheckDate = selectedInfo.CheckDate;

                LoadingTaskForm.Start("更新...", true, (progressReport, checkCancel, f) =>
                {
                    // The lock makes this update wait for, or hold off, any other work that locks
                    // `processObj_lok`.
                    lock (this.processObj_lok)
                    {
                        // The name prefers Pile and falls back to PilePart. For example, Pile ""
                        // and PilePart "X" give "X".
                        string partName = !string.IsNullOrEmpty(part.Pile) ? part.Pile : part.PilePart;
                        // The part update is queued without waiting, so it may finish before or
                        // after the node processing below.
                        ThreadUtils.QueueUserWorkItem(new XAction(() =>
                        {
                            this._commandSender.Send(new UpdatePartCommand()
                            {
                                Id = part.Id,
                                SerialNumber = part.SerialNumber,
                                Name = partName,
                                Pile = selectedInfo.Pile,
                                PilePart = selectedInfo.PilePart,
                                ConstructDate = selectedInfo.ConstructDate,
                                ConstructEndDate = selectedInfo.ConstructEndDate,
                                CheckDate = selectedInfo.CheckDate
                            });
                        }), null);

                        // Maps each child info id to the new Pile for the batch title update. A
                        // duplicate id would make Add throw.
                        var titles = new Dictionary<long, string>();
                        var fileTypes = new[] { GarroRa.Models.InfoCellFileType.Table, GarroRa.Models.InfoCellFileType.BaoYan, GarroRa.Models.InfoCellFileType.YuanShi };
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            // Every child node's Tag must be an `InfoModel`, or the cast throws.
                            var infoModel = (InfoModel)childNode.Tag;
                            titles.Add(infoModel.Id, part.Pile);

                            // Each child is processed for the Table, BaoYan and YuanShi file types
                            // using the same pooled cell.
                            foreach (var fileType in fileTypes)
                            {
                                string title = infoModel.Title;
                                // When PileEnable is set, the part name replaces the info title;
                                // otherwise the info's own title is kept.
                                if (selectedInfo.PileEnable)
                                {
                                    title = partName;
                                }
                                this.ProcessCellFileType(infoModel, cell, fileType, part, title, selectedInfo.PileEnable, selectedInfo.PilePartEnable);
                            }

                            // The pile text is everything from the first 【 to the end. For
                            // example, "Name【K1】" gives "【K1】", which becomes "K1" once the
                            // brackets are removed and is then compared with `part.Pile`.
                            string pileText = "";
                            bool hasPileText = childNode.Text.Contains("【");
                            if (hasPileText)
                            {
                                pileText = childNode.Text.Substring(childNode.Text.IndexOf("【"));
                            }

                            if (part.Pile != pileText.Replace("【", "").Replace("】", ""))
                            {
                                // Keeps the text before 【 and adds the new pile in brackets. For
                                // example, "Name【K1】" with Pile "K2" becomes "Name【K2】".
                                string baseText = hasPileText ? childNode.Text.Substring(0, childNode.Text.IndexOf("【")) : childNode.Text;
                                string newText = baseText + "【" + part.Pile + "】";
                                this.SafeUpdateNodeTextBatch(childNode, newText, part.Pile, 0);
                            }
                        }

                        // All collected titles are sent as one batch command on a worker thread.
                        ThreadUtils.QueueUserWorkItem(new XAction(() =>
                        {
                            this._commandSender.Send(new BatchUpdateTitleCommand()
                            {
                                Models = titles
                            });
                        }), null);

                        // The part node's own title is recomputed from the updated part and is
                        // changed on the UI thread only when it differs.
                        string newNodeTitle = this.GetPartNodeTitle(part);
                        if (node.Text != newNodeTitle)
                        {
                            FormExtensions.Invoke(this, new XAction(() =>
                            {
                                this.SafeUpdateNodeTextBatch(node, newNodeTitle, null, 0);
                            }));
                        }
                    }
                }, f =>
                {
                    // On success the cell goes back to the pool, and the edit form is then closed
                    // on the UI thread.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                    FormExtensions.Invoke(this, new XAction(() =>
                    {
                        editForm.Close();
                    }));
                }, (ex, f) =>
                {
                    // On failure the cell is still returned to the pool, but the edit form stays
                    // open.
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                }, null, null, 300, null);
            });
            // Shown modally. The confirm callback above runs while this dialog is open.
            editForm.StartPosition = FormStartPosition.CenterScreen;
            editForm.ShowDialog(this);
        }
    }
}
