/*
 * Copies the table items of one process package into new packages, one per part name the user
 * enters, and holds the link-filling and report-building helpers used by this form.
 * ShowCopyPackage opens the part dialog on the UI thread and records the user's copy options in
 * form fields. A progress task then builds one table per checked item and part, reading the source
 * cells through a single shared cell. Its completion callback starts a background thread that
 * creates each package, uploads its tables and updates the tree through Invoke. _addingTasks and
 * _isShowCurrent are shared with other adding work and are reset when that thread ends.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using BraroRia.Commands.Common;
using BraroRia.Formulas;
using BraroRia.Links;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.TablePackage;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using RefreshDataCommand = GarroRa.Commands.UnitProjects.RefreshDataCommand;
using System.Linq;
using GarroRa.Forms.Common.Package;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form,
        ICommandHandler<ShowAddTableCommand>,
        ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<TurnViewModeCommand>,
        ICommandHandler<GetInfoMbNodeIdsCommand>,
        ICommandHandler<GetInfoTablePackageIdsCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetMbUsedCountCommand>,
        ICommandHandler<GetTablePackageUsedCountCommand>,
        ICommandHandler<RefreshDataCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<FastAddTableCommand>,
        ICommandHandler<FastAddPackageCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<GetInfoModelCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>,
        ICommandHandler<RefreshInfoNodeCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<RefreshDataEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        #region 复制

        // Requires an open unit project. package is the source whose checked items are copied, and
        // originalPartName is handed to the dialog as given.
        private void ShowCopyPackage(InfoPackageModel package, string originalPartName)
        {
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // 复制数据项
            var packageItems = _commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetCurrentPackageItemsCommand>(new GetCurrentPackageItemsCommand(), m => m.ReturnCurrentPackageItems);
            // An empty item list stops the copy here, before any dialog is shown.
            if (packageItems?.Count == 0)
            {
                throw new BizException("当前工序下无任何关联表格, 无法新建");
            }
            // Filled only when the dialog is confirmed, and used later as the item list of the
            // adding model.
            List<InfoPackageModel.ItemModel> packageCheckedItemFinishedTables = null;

            // The dialog runs inside Invoke so that it is created on the UI thread, and the part
            // list is returned through Invoke's result.
            var parts = this.Invoke(() =>
            {
                // The callback receives the part names typed so far. It returns those already used
                // as names of packages under the same table package, with duplicates removed, for
                // the dialog to act on.
                using (var form = new PartBuilderDialog4Package(PartBuilderDialog4Package.PackageHandleMode.Copy, _currentTablePackage, packageItems, package, originalPartName, inputParts =>
                  {
                      var abortParts = new List<string>();

                      // Packages are reloaded for the whole unit project and then narrowed to
                      // those sharing the source's TablePackageId.
                      var packages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPackages)?.FindAll(m => m.TablePackageId == package.TablePackageId);
                      if (packages != null)
                      {
                          foreach (var it in packages)
                          {
                              if (inputParts.Contains(it.Name))
                              {
                                  abortParts.Add(it.Name);
                              }
                          }
                      }
                      return abortParts.XDistinct();
                  }))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "复制工序表格";
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        packageCheckedItemFinishedTables = form.ReturnResult.PackageCheckedItemFinishedTables;
                        // isCopyBy and isCopyYs are form fields, not locals, because getCellFunc
                        // below reads them to decide whether the BaoYan and YuanShi cells are
                        // copied.
                        isCopyBy = form.ReturnResult.IsCopyBy;
                        isCopyYs = form.ReturnResult.IsCopyYs;
                        isRefresh = true;
                        isCopyResourceTable = false;
                        // Blank part names are dropped, so a dialog filled only with empty names
                        // ends the copy at the next check.
                        return form.ReturnResult.Parts.XFindAll(m => !string.IsNullOrEmpty(m));
                    }
                    return null;
                }
            });
            // Returns when the dialog was cancelled (null) or no non-empty part name remained.
            if (!(parts?.Count > 0)) return;

            // The model keeps the source Id and Name but only the checked items. Current starts at
            // 0 and Total is the part count, and both drive the progress bar later.
            var adding = new AddingModel("Folder")
            {
                InfoPackage = new InfoPackageModel
                {
                    Id = package.Id,
                    TablePackageId = package.TablePackageId,
                    Name = package.Name,
                    Items = packageCheckedItemFinishedTables
                },
                Current = 0,
                Total = parts.Count
            };

            // 第一步：生成数据, 以工序为单位的
            ProgressTaskForm.Start("正在初始化复制工序表格数据...", false, (progressReport, checkCancel, f) =>
            {
                progressReport(-1, "");

                // Passed unchanged to every AddTableForFill2 call below.
                var changeSourceCell = false;

                var fillRangeType = RandomFillingRangeType.All;
                // One cell is created for the whole task and released once all items have been
                // processed.
                var cell = CellUtils.GetCell(null);

                // Fetches the bytes of the requested cell file for an info and loads them into the
                // shared cell. Each call that finds data returns that same cell instance, so a
                // later call replaces what an earlier one loaded. It returns null when no bytes
                // were fetched, which happens when BaoYan or YuanShi copying was not chosen or the
                // info has no such file id.
                XFunc<AxCell, InfoModel, InfoCellFileType> getCellFunc = (y, infoCellFileType) =>
                {
                    byte[] data = null;

                    switch (infoCellFileType)
                    {
                        case InfoCellFileType.Table:
                            data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                            {
                                InfoId = y.Id,
                                CellFileType = InfoCellFileType.Table
                            }, m => m.ReturnCellData);
                            break;
                        case InfoCellFileType.BaoYan:
                            if (isCopyBy && y.BaoYanCellFileId.HasValue)
                            {
                                data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                                {
                                    InfoId = y.Id,
                                    CellFileType = InfoCellFileType.BaoYan
                                }, m => m.ReturnCellData);
                            }
                            break;
                        case InfoCellFileType.YuanShi:
                            if (isCopyYs && y.YuanShiCellFileId.HasValue)
                            {
                                data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand
                                {
                                    InfoId = y.Id,
                                    CellFileType = InfoCellFileType.YuanShi
                                }, m => m.ReturnCellData);
                            }
                            break;
                    }

                    if (data != null)
                    {
                        cell.SetContent(data);
                        return cell;
                    }
                    return null;
                };

                // Each checked item yields one new table per part, stored in adding.Packages for
                // the upload thread to pick up.
                foreach (var nodeItem in adding.InfoPackage.Items)
                {
                    var internalInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);
                    // The item refers to its source info by InfoId, and the full info supplies the
                    // template node, folder and cell files.
                    var copyInfo = internalInfos.XFind(m => m.Id == nodeItem.InfoId);

                    // These are deferred: the cell bytes are fetched only when AddTableForFill2
                    // invokes them.
                    XFunc<AxCell> sourceTable = () => getCellFunc(copyInfo, InfoCellFileType.Table);
                    XFunc<AxCell> sourceBao = () => getCellFunc(copyInfo, InfoCellFileType.BaoYan);
                    XFunc<AxCell> sourcYs = () => getCellFunc(copyInfo, InfoCellFileType.YuanShi);

                    // 开始根据这个数据项，生成数据
                    var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand { MbNodeId = copyInfo.MbNodeId, OfficialMb = copyInfo.OfficialMb }, m => m.ReturnInfo);
                    // An item whose template node can no longer be found is skipped, so it has no
                    // entries in adding.Packages.
                    if (mb == null)
                    {
                        continue;
                    }

                    // 然后找到最大的排序和分项代码
                    var sameMbInfos = internalInfos.XFindAll(m => m.MbNodeId == mb.Id && m.OfficialMb == mb.OfficialMb && m.FolderId == copyInfo.FolderId);
                    int sortNo, serialNumber;
                    if (sameMbInfos?.Count > 0)
                    {
                        // Example: if the existing infos have SortNo up to 4 and SerialNumber up
                        // to 7, the first part gets 5 and 8, the next part 6 and 9, and so on.
                        sortNo = sameMbInfos.Max(m => m.SortNo) + 1;
                        serialNumber = sameMbInfos.Max(m => m.SerialNumber) + 1;
                    }
                    else
                    {
                        sortNo = 1;
                        serialNumber = 1;
                    }

                    foreach (var by in parts)
                    {
                        var item = AddTableForFill2(
                            mb, copyInfo.FolderId, by, sortNo, serialNumber,
                            sourceTable, sourceBao, sourcYs, changeSourceCell, fillRangeType);
                        // The key combines the item's MbNodeId with the part name. The upload
                        // thread rebuilds the same key to find this table, so both formats have to
                        // stay identical.
                        adding.Packages.Add($"{nodeItem.MbNodeId}-{by}", item);

                        sortNo++;
                        serialNumber++;
                    }
                }

                CellUtils.Release(cell);

                progressReport(100, "");
            }, form =>
            {
                // Sending Enabled = false when the thread starts, and Enabled = true in its
                // finally block, brackets the whole background run.
                _commandSender.Send(new StartAddingPackageCommand { Enabled = false });
                // Registered under the table package id and removed again in the thread's finally
                // block.
                _addingTasks.Add(adding.InfoPackage.TablePackageId, adding);

                #region 多线程实现

                // Runs as a background thread, so it does not keep the process alive, and all tree
                // and progress bar changes go through Invoke.
                adding.Task = new Thread(() =>
                {
                    try
                    {
                        foreach (var by in parts)
                        {
                            // The tree is only touched while the package view shows the same table
                            // package being filled; otherwise the data is created without any
                            // visible change.
                            if (!_isMbViewMode && _currentTablePackage != null && adding.InfoPackage.TablePackageId == _currentTablePackage.Id)
                            {
                                this.Invoke(() =>
                                {
                                    // The placeholder node is added only once, even though this
                                    // block runs for every part.
                                    if (!PackageTreeView.Nodes.Contains(adding.TreeNode))
                                    {
                                        PackageTreeView.Nodes.Add(adding.TreeNode);
                                    }

                                    AddingProgressBar.Value = NumberUtils.GetPercentage(adding.Current, adding.Total);
                                    AddingProgressBar.Visible = true;
                                });
                            }

                            // 生成工序数据
                            var newPackage = AddPackage(adding.InfoPackage.TablePackageId, by);
                            var packageFolderNode = MappingPackageNode(newPackage);

                            // 生成工序数据项
                            var packageViewOrder = 0;
                            // packageViewOrder starts at 1 for the first item in this ordering and
                            // rises by one per item.
                            foreach (var it in adding.InfoPackage.Items.OrderBy(m => m.SortNo, true))
                            {
                                packageViewOrder++;

                                // This looks up the table made for this item and part in the first
                                // step by the same key.
                                var item = AddTableForUpload2(adding.Packages[$"{it.MbNodeId}-{by}"], newPackage.Id, packageViewOrder);
                                var infoNode = MappingPackageViewModeInfoNode(item);

                                this.Invoke(() => { packageFolderNode.Nodes.Add(infoNode); });
                            }

                            if (!_isMbViewMode && _currentTablePackage != null && adding.InfoPackage.TablePackageId == _currentTablePackage.Id)
                            {
                                this.Invoke(() =>
                                {
                                    if (PackageTreeView.Nodes.Contains(adding.TreeNode))
                                    {
                                        PackageTreeView.Nodes.Remove(adding.TreeNode);
                                    }

                                    // Any node with the new folder's Name is removed first, so
                                    // re-adding the folder does not leave two nodes for one
                                    // package.
                                    foreach (TreeNode node in PackageTreeView.Nodes)
                                    {
                                        if (node.Name == packageFolderNode.Name)
                                        {
                                            PackageTreeView.Nodes.Remove(node);
                                            break;
                                        }
                                    }
                                    PackageTreeView.Nodes.Add(packageFolderNode);

                                    // Current is raised only after this block, so the last part
                                    // sees Total - 1. With Total = 3, the third part has Current =
                                    // 2, which hides the bar.
                                    if (adding.Current >= adding.Total - 1)
                                    {
                                        AddingProgressBar.Visible = false;
                                    }

                                    // Only the first package finished while the flag is false is
                                    // expanded, and its first table is selected. The flag stays
                                    // set until every adding task has ended.
                                    if (_isShowCurrent == false)
                                    {
                                        //当第一个添加完成后，展开并且选中
                                        if (!packageFolderNode.IsExpanded)
                                        {
                                            packageFolderNode.Expand();
                                        }
                                        PackageTreeView.SetCurrentNode(packageFolderNode.Nodes[0], true);
                                        _isShowCurrent = true;
                                    }
                                });
                            }

                            adding.Current++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);

                        this.Invoke(() =>
                        {

                            if (PackageTreeView.Nodes.Contains(adding.TreeNode))
                            {
                                PackageTreeView.Nodes.Remove(adding.TreeNode);
                            }

                            AddingProgressBar.Visible = false;

                            MessageBoxDialog.Show("应用程序异常：" + ex.Message, "异常提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        });
                    }
                    finally
                    {
                        _commandSender.Send(new StartAddingPackageCommand
                        {
                            Enabled = true
                        });

                        // Runs on success and on failure, so the task entry and the disabled state
                        // never outlive the thread.
                        if (_addingTasks.ContainsKey(adding.InfoPackage.TablePackageId))
                        {
                            _addingTasks.Remove(adding.InfoPackage.TablePackageId);
                        }
                        // The flag is cleared only when no adding task remains, so a later copy
                        // can again auto-select its first result.
                        if (_addingTasks.Count <= 0)
                        {
                            _isShowCurrent = false;
                        }
                    }
                });
                adding.Task.IsBackground = true;
                adding.Task.Start();

                #endregion
            }, null, null, _log, 500);
        }

        #region 处理表格

        // fillAll is passed through as AllFill, and the filling itself is done by whatever handles
        // FillLinkDefaultContentCommand.
        private void CellFillDefaultInfo(AxCell cell, bool fillAll)
        {
            _commandSender.Send(new FillLinkDefaultContentCommand
            {
                Cell = cell,
                AllFill = fillAll,
                GetLinkFirstValueFunc = bat
            });
        }

        // Only fills cells that are still blank, so values already typed into a linked cell are
        // kept.
        private void FillProjectInfoForce(AxCell cell)
        {
            var linkModels = LinkUtils.GetCellLinkModels(cell);

            foreach (var linkModel in linkModels)
            {
                if (string.IsNullOrEmpty(linkModel.Note))
                {
                    continue;
                }

                // The prefix check ignores case, and notes without this prefix are skipped.
                if (linkModel.Note.StartsWith("d3", StringComparison.OrdinalIgnoreCase))
                {
                    var cellStr = cell.GetCellString(linkModel.GetPosition());
                    if (!string.IsNullOrEmpty(cellStr?.Trim()))
                    {
                        continue;
                    }

                    var content = GetLinkContent(linkModel.Note);

                    // The content is split on carriage-return and line-feed characters with empty
                    // entries removed. Example: "A\r\n\r\nB" yields "A", which is then written.
                    var value = content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.GetFirstOrDefault();

                    if (!string.IsNullOrEmpty(value))
                    {
                        cell.SetCellString(linkModel.GetPosition(), value);
                    }
                }
            }
        }

        // Requires an open unit project, since it reads _unitProject.Id without a check.
        private string GetLinkContent(string linkId)
        {
            return _commandSender.SendAndGetResult<string, GetLinkContentCommand>(new GetLinkContentCommand
            {
                UnitProjectId = _unitProject.Id,
                LinkId = linkId
            }, m => m.ReturnContent);
        }

        // Requires an open unit project as well, and stores linkContent for linkId under that
        // project.
        private void SaveLinkContent(string linkId, string linkContent)
        {
            _commandSender.Send(new SaveLinkCommand
            {
                UnitProjectId = _unitProject.Id,
                LinkId = linkId,
                Content = linkContent
            });
        }

        #endregion

        #endregion

        #region 测评系统三合一流程

        // Checks for an open project and a non-empty selection, asks for any open cell to be
        // saved, and then builds with the project's setting access.
        private void CreateBao(List<TreeNode> nodes, Action<TreeNode> buildedCallback)
        {
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择节点");
            }

            // Sent before the build so that the save command is handled first.
            _commandSender.Send(new SaveCellIfOpenCommand());

            var settingUtils = CreateUnitProjectSettingAccess(_unitProject.Id);
            InfoCellUtils.CreateBao(this, _commandSender, _logFactory, nodes, buildedCallback, settingUtils);
        }

        // Each node's Tag is cast to InfoModel, so every node passed in must carry one, or the
        // cast throws.
        private void ClearBao(List<TreeNode> nodes, Action<TreeNode> clearedCallback)
        {
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择节点");
            }

            _commandSender.Send(new SaveCellIfOpenCommand());

            InfoCellUtils.ClearBao(this,
                _commandSender,
                _logFactory,
                nodes, node => (InfoModel)node.Tag, clearedCallback);
        }

        // Same guards as CreateBao. GetLinkContent is handed over so the build can read link
        // content for this project, and the callback fires for each built node.
        private void CreateYuan(List<TreeNode> nodes, Action<TreeNode> eachNodeBuildedCallback)
        {
            if (_unitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择节点");
            }

            _commandSender.Send(new SaveCellIfOpenCommand());

            InfoCellUtils.CreateYuan(this, _commandSender, _logFactory, GetLinkContent, _unitProject.Id, nodes, node => (InfoModel)node.Tag, eachNodeBuildedCallback);
        }

        #endregion
    }
}
