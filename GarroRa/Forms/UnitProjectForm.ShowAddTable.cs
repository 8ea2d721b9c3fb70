/*
 * Creates one or more new tables for the selected template node of the open unit project. Guard
 * checks run first: a non-folder node must be selected, the project must be open, the trial limit
 * must allow more tables, and the project must not be read-only. If no part names are passed in, a
 * dialog asks for them. A loading-task delegate then builds one template per part, reusing a
 * single shared cell. A background thread uploads those templates in order, swapping a temporary
 * tree node for each real info node on the UI thread, while _addingTasks and _isShowCurrent track
 * overlapping jobs.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Formulas;
using WelvoZo.Forms.Common;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mains;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    partial class UnitProjectForm
    {
        /// <summary>
        /// When parts is null or empty, the part names come from the dialog. A non-null
        /// getCellDataFunc replaces the template node's stored cell data. The info argument can
        /// supply BaoYan and YuanShi cell data to copy, but only when the matching copy flags are
        /// set.
        /// </summary>
        private void ShowAddTable(List<string> parts, XFunc<byte[]> getCellDataFunc, bool fillAllProjectInfo,
           long? folderId, InfoModel info = null)
        {
            if (_currentMbNode is null)
            {
                return;
            }
            else if (_currentMbNode.NodeType == MbNodeType.Folder)
            {
                return;
            }

            if (this._unitProject is null)
            {
                throw new UnOpenUnitProjectException();
            }

            var unitProjectInfos = this._commandSender.SendAndGetResult(new GetOrLoadInfosCommand
            {
                UnitProjectId = this._unitProject.Id
            }, m => m.ReturnInfos);
            var state = this._commandSender.SendAndGetResult(new GetStationStateCommand(), m => m.ReturnState);

            // A _trialTimes of zero turns the limit off; otherwise it counts every info in the
            // unit project. For example, a limit of 5 with 5 infos already present blocks
            // creation.
            if (state.IsNotLocalAndTrialOrExpired && this._trialTimes > 0 && unitProjectInfos.Count >= this._trialTimes)
            {
                // IsTrialPackage decides whether the message wording refers to the trial period or
                // to an expired licence.
                string titleType = (state.IsTrialPackage ? "试用期间" : "软件过期");

                // The dialog is shown through Invoke so that it runs on the form's UI thread.
                this.Invoke(() =>
                {
                    (new CannotPrintTipsDialog(string.Format("{0}只能新建{1}张表格！", titleType, this._trialTimes))).ShowDialog();
                });
                return;
            }

            //验证：只读模式时不允许新建资料
            var permission = this._commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand
            {
                UnitProjectId = this._unitProject.Id
            }, m => m.ReturnPermission);

            // A read-only project stops here, before any dialog opens or any cell data is fetched.
            if (permission.ReadOnly)
            {
                this._commandSender.Send(new ShowNotifyCommand
                {
                    IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Success,
                    Content = "只读模式，不允许新建资料"
                });
                return;
            }

            // The null-conditional comparison sends both a null list and an empty list into this
            // branch.
            if (!(parts?.Count > 0))
            {
                parts = this.Invoke(() =>
                {
                    // The IsCopyBy value saved from the last use presets the dialog's copy option.
                    bool? isCopyBy = this._commandSender
                        .SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting).IsCopyBy;

                    using (var form = new PartBuilderDialog(true, true, true, isCopyBy))
                    {
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.Text = "新建表格：" + this._currentMbNode.Title;
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            // These choices are stored in fields because the BaoYan and YuanShi
                            // getters below read isCopyBy and isCopyYs when templates are built.
                            this.isCopyBy = form.IsCopyBy;
                            this.isCopyYs = form.IsCopyYs;
                            this.isRefresh = form.IsRefresh;
                            this.isCopyResourceTable = form.IsCopyResourceTable;

                            this._commandSender.Send(new SaveSettingsCommand
                            {
                                IsCopyBy = this.isCopyBy
                            });
                            // Empty names are dropped here, so the result can still be empty; the
                            // check below catches that case.
                            return form.ReturnResult.Parts.XFindAll(m => !string.IsNullOrEmpty(m));
                        }
                    }
                    // Cancelling the dialog yields null, which the following check turns into a
                    // silent return.
                    return null;
                });
            }

            if (!(parts?.Count > 0))
            {
                return;
            }

            // The node's fields are copied into a snapshot, so the upload thread can compare
            // adding.Mb.Id with whichever node is selected later. Current starts at 0 and Total is
            // the part count; together they drive the progress bar.
            AddingModel adding = new AddingModel("Table2")
            {
                Mb = new UniteMbNodeModel
                {
                    OfficialMb = _currentMbNode.OfficialMb,
                    Id = this._currentMbNode.Id,
                    ParentNodeId = this._currentMbNode.ParentNodeId,
                    NodeType = this._currentMbNode.NodeType,
                    Title = this._currentMbNode.Title,
                    TableName = this._currentMbNode.TableName,
                    TableNumber = this._currentMbNode.TableNumber
                },
                Current = 0,
                Total = parts.Count
            };

            LoadingTaskForm.Start("建表中...", false, (progressReport, checkCancel, f) =>
            {
                //计算上下文排序号
                var infos = unitProjectInfos.FindAll(m => m.MbNodeId == adding.Mb.Id
                    && m.OfficialMb == adding.Mb.OfficialMb
                    && m.FolderId == folderId);
                int sortNo;
                int number;
                if (infos?.Count > 0)
                {
                    // Sort and serial numbers each continue from their own maximum. For example,
                    // SortNo values 3 and 7 with SerialNumber values 2 and 4 give 8 and 5, so
                    // three parts receive sortNo 8, 9, 10 and number 5, 6, 7.
                    sortNo = infos.Max(m => m.SortNo) + 1;
                    number = infos.Max(m => m.SerialNumber) + 1;
                }
                else
                {
                    sortNo = 1;
                    number = 1;
                }

                byte[] mbCellData;
                RandomFillingRangeType fillingType;

                // Caller-supplied cell data sets the filling type to HasValueCells; the template's
                // own stored data sets it to All.
                if (getCellDataFunc != null)
                {
                    mbCellData = getCellDataFunc();
                    fillingType = RandomFillingRangeType.HasValueCells;
                }
                else
                {
                    mbCellData = this._commandSender
                        .SendAndGetResult(new GetMbNodeCellDataCommand
                        {
                            MbNodeId = this._currentMbNode.Id,
                            OfficialMb = this._currentMbNode.OfficialMb
                        }, m => m.ReturnCellData);
                    fillingType = RandomFillingRangeType.All;
                }

                //缓存界面对象
                AxCell mbCell = CellUtils.GetCell();

                XFunc<AxCell> cellGetter = () =>
                {
                    CellUtils.SetContent(mbCell, mbCellData);
                    // The lambda captures the sortNo variable rather than its value, so a call
                    // made while a part is being built sees the sortNo for that part.
                    BizUtils.YunnNanMaterialNoProcess(mbCell, sortNo);
                    return mbCell;
                };
                XFunc<AxCell> cellGetterForBaoYan = () =>
                {
                    // Returns null unless info has a BaoYan cell file and the user chose to copy
                    // it; it also returns null when the command yields no cell data.
                    if (info?.BaoYanCellFileId != null && this.isCopyBy)
                    {
                        var cellData2 = this._commandSender
                            .SendAndGetResult(new GetInfoCellDataCommand
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.BaoYan
                            }, m => m.ReturnCellData);
                        if (cellData2 != null)
                        {
                            CellUtils.SetContent(mbCell, cellData2);
                            BizUtils.YunnNanMaterialNoProcess(mbCell, sortNo);
                            return mbCell;
                        }
                    }
                    return null;
                };
                XFunc<AxCell> cellGetterForYuanShi = () =>
                {
                    if (info?.YuanShiCellFileId != null && this.isCopyYs)
                    {
                        var cellData2 = this._commandSender
                            .SendAndGetResult(new GetInfoCellDataCommand
                            {
                                InfoId = info.Id,
                                CellFileType = InfoCellFileType.YuanShi
                            }, m => m.ReturnCellData);
                        if (cellData2 != null)
                        {

                            // Unlike the other two getters, this YuanShi content does not pass
                            // through YunnNanMaterialNoProcess.
                            CellUtils.SetContent(mbCell, cellData2);
                            return mbCell;
                        }
                    }
                    return null;
                };

                // Each part becomes one template, and sortNo and number advance by one per part.
                foreach (var part in parts)
                {
                    var template = AddTableForFill2(adding.Mb, folderId, part, sortNo, number,
                        cellGetter, cellGetterForBaoYan, cellGetterForYuanShi, fillAllProjectInfo, fillingType);

                    adding.Templates.Add(template);

                    sortNo++;
                    number++;
                }

                // The shared cell is released only after the loop has built a template for every
                // part.
                CellUtils.Release(mbCell);
            },
            (form) =>
            {
                // Sends Enabled false here, and the finally block sends Enabled true, so the two
                // calls bracket the upload however it ends.
                this._commandSender.Send(new StartAddingMbCommand
                {
                    Enabled = false
                });

                // Dictionary.Add throws ArgumentException if a job for the same template node id
                // is already registered.
                this._addingTasks.Add(adding.Mb.Id, adding);

                // Uploads run on a separate thread so the UI stays responsive; IsBackground means
                // this thread does not keep the process alive at exit.
                adding.Task = new Thread(() =>
                {
                    TreeNode folderNode = null;
                    try
                    {
                        //寻找文件夹节点
                        if (folderId.HasValue)
                        {
                            // Find with searchAllChildren set to false searches only the top-level
                            // nodes. Indexing [0] throws when the folder node is absent, and that
                            // exception lands in the catch block.
                            folderNode = this.InfoTreeView.Nodes.Find(GetFolderNodeId(folderId.Value), false)[0];
                        }
                        //执行节点移除，更新界面
                        foreach (var template in adding.Templates)
                        {
                            // The temporary node appears only while the tree is showing this
                            // template node's infos in template view; otherwise the upload
                            // proceeds with no tree changes. The Contains check stops it being
                            // added twice.
                            if (this._isMbViewMode && this._currentMbNode != null && adding.Mb.Id == this._currentMbNode.Id)
                            {
                                //添加临时节点
                                this.Invoke(() =>
                                {
                                    if (folderId.HasValue)
                                    {
                                        if (!folderNode.Nodes.Contains(adding.TreeNode))
                                        {
                                            folderNode.Nodes.Add(adding.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (!this.InfoTreeView.Nodes.Contains(adding.TreeNode))
                                        {
                                            this.InfoTreeView.Nodes.Add(adding.TreeNode);
                                        }
                                    }
                                    // Current counts the templates already uploaded, so the bar
                                    // shows progress before this template's upload.
                                    this.AddingProgressBar.Value = NumberUtils.GetPercentage(adding.Current, adding.Total);
                                    this.AddingProgressBar.Visible = true;
                                });
                            }
                            // The upload runs on the background thread, outside Invoke.
                            var newInfo = AddTableForUpload2(template);
                            //移除临时节点，新增正式节点
                            this.Invoke(() =>
                            {
                                if (this._isMbViewMode && this._currentMbNode != null && adding.Mb.Id == this._currentMbNode.Id)
                                {
                                    if (folderId.HasValue)
                                    {
                                        if (folderNode.Nodes.Contains(adding.TreeNode))
                                        {
                                            folderNode.Nodes.Remove(adding.TreeNode);
                                        }
                                    }
                                    else
                                    {
                                        if (this.InfoTreeView.Nodes.Contains(adding.TreeNode))
                                        {
                                            this.InfoTreeView.Nodes.Remove(adding.TreeNode);
                                        }
                                    }
                                    // Current is incremented only after this Invoke returns. With
                                    // a Total of 3, the last pass sees Current equal to 2, and the
                                    // bar is hidden.
                                    if (adding.Current >= adding.Total - 1)
                                    {
                                        this.AddingProgressBar.Visible = false;
                                    }

                                    // The new info node goes at the end of the folder or the root,
                                    // and the folder is expanded first so the node is visible.
                                    var infoNode = MappingInfoNode(newInfo);
                                    if (folderId.HasValue)
                                    {
                                        if (!folderNode.IsExpanded)
                                        {
                                            folderNode.Expand();
                                        }
                                        folderNode.Nodes.Add(infoNode);
                                    }
                                    else
                                    {
                                        this.InfoTreeView.Nodes.Add(infoNode);
                                    }

                                    // Only the first info created since all jobs last finished
                                    // gets selected; the finally block resets the flag once no
                                    // jobs remain.
                                    if (!this._isShowCurrent)
                                    {
                                        this.InfoTreeView.SetCurrentNode(infoNode, true);
                                        this._isShowCurrent = true;
                                    }
                                }
                            });
                            adding.Current++;
                        }

                        // Published once, after every template has been uploaded; the return in
                        // the catch block skips it.
                        this._eventPublisher.Publish(new ChangeMbUsedCountEvent
                        {
                            Id = adding.Mb.Id
                        });
                    }
                    catch (Exception ex)
                    {
                        // Infos uploaded before the failure stay in place. Only the temporary node
                        // is removed, and folderNode can still be null if Find itself threw.
                        this._log.Error(ex);
                        this.Invoke(() =>
                        {
                            if (folderId.HasValue)
                            {
                                if (folderNode != null && folderNode.Nodes.Contains(adding.TreeNode))
                                {
                                    folderNode.Nodes.Remove(adding.TreeNode);
                                }
                            }
                            else
                            {
                                if (this.InfoTreeView.Nodes.Contains(adding.TreeNode))
                                {
                                    this.InfoTreeView.Nodes.Remove(adding.TreeNode);
                                }
                            }
                            this.AddingProgressBar.Visible = false;
                            MessageBoxDialog.Show("应用程序异常：" + ex.Message, "异常提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });
                        // The finally block still runs after this return, re-enabling adding and
                        // unregistering the job.
                        return;
                    }
                    finally
                    {
                        this._commandSender.Send(new StartAddingMbCommand
                        {
                            Enabled = true
                        });

                        if (this._addingTasks.ContainsKey(adding.Mb.Id))
                        {
                            this._addingTasks.Remove(adding.Mb.Id);
                        }
                        // Once no job is left, the next job will again select its first new node.
                        if (this._addingTasks.Count <= 0)
                        {
                            this._isShowCurrent = false;
                        }
                    }
                });
                adding.Task.IsBackground = true;
                adding.Task.Start();
            }, null, null, this._log, 300);

        }

    }
}
