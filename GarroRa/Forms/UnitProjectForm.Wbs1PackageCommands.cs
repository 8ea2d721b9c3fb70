/*
 * Creates WBS-based info packages and handles several of the form's bus commands. Creating from
 * selected templates and copying an existing package both run their work inside
 * LoadingTaskForm.Start. Each work step borrows one pooled cell and reuses it for every table.
 * Each table's bytes go through the Fill* methods into a CreateWbs1PackageCommand, and the package
 * tree is then reloaded. The handlers read and change shared form state: _unitProject, the
 * _isMbViewMode and _isPackageMode flags, _currentMbNode and _addingTasks. They pick either
 * InfoTreeView or PackageTreeView depending on the current view mode.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NPOI.POIFS.FileSystem;
using Newtonsoft.Json;
using NLog.Fluent;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using SyroRex.WinForm.UserControls;
using BraroRia.Formulas;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms;
using GarroRa.Forms.Default;
using GarroRa.Forms.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using Spring.Context.Support;
using AddingModel = GarroRa.Models.AddingModel;

namespace GarroRa.Forms
{
    /// <summary>
    /// 项目表格
    /// </summary>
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
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>,
        ICommandHandler<RefreshInfoNodeCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<RefreshDataEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        #region 创建工程包表格信息

        /// <summary>
        /// 创建工程包表格信息（从模板中创建）
        /// </summary>
        /// <param name="form"></param>
        /// <param name="selectInfo"></param>
        /// <param name="tablePackage"></param>
        private void CreateWbs1PackageInfo(Form form, WbsNodeSelectorForm.SelectInfoModel selectInfo,
            TablePackageModel tablePackage)
        {
            // Captured by the work lambda and read by the success callback, which reloads the
            // package tree and selects the new package; it stays null if the work throws before
            // the package is created.
            long? infoPackageId = null;
            LoadingTaskForm.Start(
                "新建工序表格...",
                false,
                (p, c, f) =>
                {
                    // When the selection has a process code, the package is named after the parent
                    // WBS node, otherwise after the WBS node itself; e.g. an empty ProcessCode
                    // with WbsName "A" gives the name "A".
                    var packageName = !string.IsNullOrEmpty(selectInfo.ProcessCode)
                        ? selectInfo.ParentWbsName
                        : selectInfo.WbsName;

                    //  创建空白包
                    var createFlag = true;

                    //  获取随机填写范围类型
                    RandomFillingRangeType? rangeType = null;

                    // A single pooled cell serves every selected table: each loader overwrites its
                    // content before returning it, and it goes back to the pool once the loop
                    // ends.
                    var cell = CellUtils.GetCellFromPool();
                    // The command gathers one InfoModel per usable template; SerialNumber and
                    // SortNo both take the selection's serial number.
                    var command = new CreateWbs1PackageCommand()
                    {
                        UnitProjectId = _unitProject.Id,
                        WbsCode = selectInfo.WbsCode,
                        WbsName = selectInfo.WbsName,
                        ProcessCode = selectInfo.ProcessCode,
                        ProcessName = selectInfo.ProcessName,
                        ParentWbsCode = selectInfo.ParentWbsCode,
                        ParentWbsName = selectInfo.ParentWbsName,
                        SerialNumber = selectInfo.SerialNumber,
                        TablePackageId = tablePackage.Id,
                        Name = packageName,
                        SortNo = selectInfo.SerialNumber,
                        Infos = new List<CreateWbs1PackageCommand.InfoModel>()
                    };
                    // The selected table's Id is used directly as the template node id for both
                    // the node lookup and the cell data request.
                    foreach (var table in selectInfo.SelectedTables)
                    {
                        var mbNodeId = table.Id;

                        //  模板信息
                        var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                            new GetUniteMbNodeCommand()
                            {
                                MbNodeId = mbNodeId,
                                OfficialMb = true
                            },
                            m => m.ReturnInfo);

                        // A template that the lookup cannot resolve is skipped without notice, so
                        // the package may hold fewer tables than were selected, or none at all.
                        if (mbNode == null)
                        {
                            continue;
                        }

                        // The loader is handed to FillPrimaryCell rather than run here; when
                        // invoked it loads the official template's cell bytes into the shared
                        // cell.
                        var tableCellDataFunc = new XFunc<AxCELL50LibU.AxCell>(() =>
                        {
                            var content = _commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(
                                new GetMbNodeCellDataCommand()
                                {
                                    MbNodeId = mbNodeId,
                                    OfficialMb = true
                                },
                                m => m.ReturnCellData);
                            // Without this fallback the shared cell would keep the previous
                            // table's content; a blank cell is loaded instead when the template
                            // has no cell data.
                            if (content == null)
                            {
                                content = CellUtils.GetBlankCellContent();
                            }

                            CellUtils.SetContent(cell, content);

                            return cell;
                        });
                        // The bytes FillPrimaryCell returns, built from the template, the loader,
                        // the create flag, the package name, the serial number and a null range
                        // type, become the stored table data.
                        var tableCellData = FillPrimaryCell(
                            mbNode,
                            tableCellDataFunc,
                            createFlag,
                            packageName,
                            selectInfo.SerialNumber,
                            rangeType);

                        // Every table in the package is titled with the package name and placed in
                        // no folder.
                        command.Infos.Add(new CreateWbs1PackageCommand.InfoModel()
                        {
                            TableCellData = tableCellData,
                            FolderId = null,
                            MbNodeId = mbNodeId,
                            OfficialMb = true,
                            Title = packageName
                        });
                    }

                    // The cell goes back to the pool after the last loader use and before the
                    // create request is sent.
                    CellUtils.ReleaseCellToPool(cell);
                    // A single request creates the package together with all its collected infos.
                    var newInfoPackage =
                        _commandSender.SendAndGetResult<InfoPackageModel, CreateWbs1PackageCommand>(
                            command,
                            m => m.ReturnPackage);

                    // Stored for the success callback so the reloaded tree can select this
                    // package.
                    infoPackageId = newInfoPackage.Id;
                },
                f => { LoadPackageTreeNodes(infoPackageId, null, false); },
                (ex, f) =>
                {
                    // On failure a 10-second error notification shows the exception message, and
                    // the tree is not reloaded.
                    _commandSender.Send(new ShowNotifyCommand()
                    {
                        IconType = IconType.Error,
                        Content = "新建工序表格出错：" + ex.Message,
                        DurationSecond = 10
                    });
                }, owner: form);
        }
        #endregion

        #region 拷贝工程包表格信息
        // Creates `amount` new packages from an existing package's WBS data, numbered serial,
        // serial+1, …, serial+amount-1. Each copy gets one info for every entry in `infos`, with
        // its table, BaoYan and YuanShi cell data refilled for the new name and serial number. For
        // example, serial 5 and amount 3 create packages 5, 6 and 7.
        private void CopyWbs1PackageInfo(
            Form form,
            InfoPackageWbsModel packageWbsInfo,
            long tablePackageId,
            List<InfoModel> infos,
            int serial,
            int amount,
            XAction successAction)
        {
            // The cell is borrowed outside the task so that both the end of the work step and the
            // error callback can return it to the pool.
            var cell = CellUtils.GetCellFromPool();
            long? infoPackageId = null;
            LoadingTaskForm.Start(
                "复制...",
                false,
                (p, c, f) =>
                {
                    // Same naming rule as for creation: the parent WBS name when a process code is
                    // present, else the WBS name.
                    var packageName = !string.IsNullOrEmpty(packageWbsInfo.ProcessCode)
                        ? packageWbsInfo.ParentWbsName
                        : packageWbsInfo.WbsName;

                    //  获取随机填写范围类型
                    RandomFillingRangeType? rangeType = null;

                    // The condition is equivalent to index < amount; with serial 5 and amount 3,
                    // index runs 0..2. An amount of zero or less creates nothing.
                    for (var index = 0; serial + index < serial + amount; index++)
                    {
                        // Each copy gets a fresh command whose SerialNumber and SortNo are both
                        // serial + index.
                        var command = new CreateWbs1PackageCommand
                        {
                            UnitProjectId = _unitProject.Id,
                            WbsCode = packageWbsInfo.WbsCode,
                            WbsName = packageWbsInfo.WbsName,
                            ProcessCode = packageWbsInfo.ProcessCode,
                            ProcessName = packageWbsInfo.ProcessName,
                            ParentWbsCode = packageWbsInfo.ParentWbsCode,
                            ParentWbsName = packageWbsInfo.ParentWbsName,
                            SerialNumber = serial + index,
                            TablePackageId = tablePackageId,
                            Name = packageName,
                            SortNo = serial + index,
                            Infos = new List<CreateWbs1PackageCommand.InfoModel>()
                        };

                        foreach (var info in infos)
                        {
                            // The template is looked up with the source info's own official flag,
                            // and the result is passed on to the fill methods as it is.
                            var mbNode =
                                _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                    new GetUniteMbNodeCommand()
                                    {
                                        MbNodeId = info.MbNodeId,
                                        OfficialMb = info.OfficialMb
                                    },
                                    m => m.ReturnInfo);

                            // Unlike creation, the loader reads the source info's table cell data
                            // rather than the template, so FillPrimaryCell starts from the
                            // source's filled content.
                            var tableCellDataFunc = new XFunc<AxCELL50LibU.AxCell>(() =>
                            {
                                var content =
                                    _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                                        new GetInfoCellDataCommand()
                                        {
                                            InfoId = info.Id,
                                            CellFileType = InfoCellFileType.Table
                                        },
                                        m => m.ReturnCellData);
                                // A source info without table data gets blank content, so the
                                // shared cell never carries over the previous info's table.
                                if (content == null)
                                {
                                    content = CellUtils.GetBlankCellContent();
                                }

                                CellUtils.SetContent(cell, content);

                                return cell;
                            });
                            var tableCellData = FillPrimaryCell(
                                mbNode,
                                tableCellDataFunc,
                                true,
                                packageName,
                                serial + index,
                                rangeType);

                            // BaoYan data is produced only when the source info has some;
                            // otherwise the new info's BaoYan data stays null.
                            byte[] baoYanCellData = null;
                            var baoYanCellDataOrg =
                                _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                                    new GetInfoCellDataCommand()
                                    {
                                        InfoId = info.Id,
                                        CellFileType = InfoCellFileType.BaoYan
                                    },
                                    m => m.ReturnCellData);
                            // This loader needs no blank fallback because it only runs when source
                            // data exists.
                            if (baoYanCellDataOrg != null)
                            {
                                var baoYanCellDataFunc = new XFunc<AxCELL50LibU.AxCell>(() =>
                                {
                                    CellUtils.SetContent(cell, baoYanCellDataOrg);

                                    return cell;
                                });
                                baoYanCellData = FillBaoYanCell(
                                    mbNode,
                                    baoYanCellDataFunc,
                                    true,
                                    packageName,
                                    serial + index);
                            }

                            // YuanShi data follows the same rule as BaoYan: it is copied and
                            // refilled only if the source has it.
                            byte[] yuanShiCellData = null;
                            var yuanShiCellDataOrg =
                                _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                                    new GetInfoCellDataCommand()
                                    {
                                        InfoId = info.Id,
                                        CellFileType = InfoCellFileType.YuanShi
                                    },
                                    m => m.ReturnCellData);
                            if (yuanShiCellDataOrg != null)
                            {
                                var yuanShiCellDataFunc = new XFunc<AxCELL50LibU.AxCell>(() =>
                                {
                                    CellUtils.SetContent(cell, yuanShiCellDataOrg);

                                    return cell;
                                });
                                // FillYuanShiCell takes the new package name and serial, just like
                                // the table and BaoYan fills.
                                yuanShiCellData = FillYuanShiCell(
                                    mbNode,
                                    yuanShiCellDataFunc,
                                    true,
                                    packageName,
                                    serial + index);
                            }

                            // Each new info carries all three payloads and keeps the source's
                            // template id and official flag.
                            command.Infos.Add(new CreateWbs1PackageCommand.InfoModel()
                            {
                                TableCellData = tableCellData,
                                BaoYanCellData = baoYanCellData,
                                YuanShiCellData = yuanShiCellData,
                                FolderId = null,
                                MbNodeId = info.MbNodeId,
                                OfficialMb = info.OfficialMb,
                                Title = packageName
                            });
                        }

                        // Every copy is created by its own request, so copies made before a
                        // failing iteration remain.
                        var newInfoPackage =
                            _commandSender.SendAndGetResult<InfoPackageModel, CreateWbs1PackageCommand>(
                                command,
                                m => m.ReturnPackage);

                        infoPackageId = newInfoPackage.Id;
                        // Progress text after each copy; with amount 3 the second copy reports
                        // "2/3".
                        p($"{index + 1}/{amount}");
                        // The tree is reloaded through Invoke on the form's thread after every
                        // copy, selecting the package just created.
                        this.Invoke(() => { LoadPackageTreeNodes(newInfoPackage.Id, null, false); });
                    }
                    // Returned to the pool only after all copies succeed; the error callback
                    // covers the failing path.
                    CellUtils.ReleaseCellToPool(cell);
                },
                f => { successAction?.Invoke(); },
                (ex, f) =>
                {
                    _commandSender.Send(new ShowNotifyCommand()
                    {
                        IconType = IconType.Error,
                        Content = "复制出错：" + ex.Message,
                        DurationSecond = 10
                    });
                    // On failure the borrowed cell is returned here, after the error notification.
                    CellUtils.ReleaseCellToPool(cell);
                }, owner: form);
        }

        #endregion



        // Shows the unit project selection dialog, loaded from a URL fetched over the command bus.
        void ICommandHandler<ShowUnitProjectSelectCommand>.Handle(ShowUnitProjectSelectCommand command)
        {
            // The whole dialog, including fetching the URL, runs through Invoke on the form's
            // thread.
            this.Invoke(() =>
            {
                var url = _commandSender.SendAndGetResult<string, GetUnitProjectsPageCommand>(
                    new GetUnitProjectsPageCommand(),
                    m => m.ReturnUrl);
                using (var form = new UnitProjectSelectForm(_webViewFactory, _commandSender, url,
                           unitProject =>
                           {
                               // When a project is picked, its edit and design permissions are
                               // sent first, and then it becomes the current unit project.
                               _commandSender.Send(new UpdateUnitProjectPermissionCommand()
                               {
                                   UnitProjectId = unitProject.Id,
                                   AllowEdit = unitProject.AllowEdit,
                                   AllowDesign = unitProject.AllowDesign,
                               });

                               _commandSender.Send(new SetCurrentUnitProjectCommand()
                               {
                                   Id = unitProject.Id,
                                   Name = unitProject.Name
                               });
                           }))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    // Manual placement puts the dialog at the left screen edge, vertically centred
                    // on the mouse; with mouse Y 500 and height 300 its top is at 350.
                    form.Location = new Point(0, Control.MousePosition.Y - form.Height / 2);
                    form.ShowDialog(this);
                }
            });
        }

        void ICommandHandler<ReloadDataCommand>.Handle(ReloadDataCommand command)
        {
            // Reopens the current unit project, with the flag passed as true.
            OpenUnitProject(_unitProject, true);
        }

        // Collects the nodes for a BaoYan build. In template view it takes every selected
        // info-tree node; in package view it keeps only selected nodes tagged with an InfoModel,
        // which drops package nodes.
        void ICommandHandler<ShowBuildBaoYanCommand>.Handle(ShowBuildBaoYanCommand command)
        {
            var treeNodes = new List<TreeNode>();
            MyTreeView treeView;
            if (_isMbViewMode)
            {
                treeNodes = InfoTreeView.SelectedNodes;
                treeView = InfoTreeView;
            }
            else
            {
                treeView = PackageTreeView;
                foreach (var node in PackageTreeView.SelectedNodes)
                {
                    // Only InfoModel-tagged nodes are passed on; other selected nodes in the
                    // package tree are ignored.
                    if (node.Tag is InfoModel)
                    {
                        treeNodes.Add(node);
                    }
                }
            }

            // After the build, each processed node is reopened showing its Table file.
            CreateBao(treeNodes, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        // Same node selection as the BaoYan handler, but it builds YuanShi tables.
        void ICommandHandler<ShowBuildYuanShiCommand>.Handle(ShowBuildYuanShiCommand command)
        {
            var treeNodes = new List<TreeNode>();
            MyTreeView treeView;
            if (_isMbViewMode)
            {
                treeNodes = InfoTreeView.SelectedNodes;
                treeView = InfoTreeView;
            }
            else
            {
                treeView = PackageTreeView;
                foreach (var node in PackageTreeView.SelectedNodes)
                {
                    if (node.Tag is InfoModel)
                    {
                        treeNodes.Add(node);
                    }
                }
            }

            CreateYuan(treeNodes, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        void ICommandHandler<ShowBuildCollectionCommand>.Handle(ShowBuildCollectionCommand command)
        {
            // No collection build starts while any adding task is still pending.
            if (_addingTasks.Count > 0)
            {
                MessageBoxDialog.Show("有创建任务正在执行，请稍候再操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MyTreeView treeView;
            var node = (TreeNode)null;
            UniteMbNodeModel mbNode = null;
            // In template view an info node supplies its own template. Otherwise the current
            // template node is used and node is cleared, so Collection receives no existing node.
            if (_isMbViewMode)
            {
                node = InfoTreeView.CurrentNode;
                treeView = InfoTreeView;

                if (node != null && node.Tag is InfoModel infoModel)
                {
                    mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                        new GetUniteMbNodeCommand()
                        {
                            MbNodeId = infoModel.MbNodeId,
                            OfficialMb = infoModel.OfficialMb
                        },
                        m => m.ReturnInfo);
                }
                else
                {
                    // Falls back to the template currently selected in the template view.
                    mbNode = _currentMbNode;
                    node = null;
                }
            }
            else
            {
                node = PackageTreeView.CurrentNode;
                treeView = PackageTreeView;

                if (node != null && node.Tag is InfoModel infoModel)
                {
                    mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                        new GetUniteMbNodeCommand()
                        {
                            MbNodeId = infoModel.MbNodeId,
                            OfficialMb = infoModel.OfficialMb
                        },
                        m => m.ReturnInfo);
                }
                else
                {
                    // In package view, a current node that is not an info hands over to the fast
                    // package-adding path instead.
                    FastAddPackage();
                    return;
                }
            }

            // Nothing happens if no template could be resolved, for example when the info's
            // template lookup returns null.
            if (mbNode == null)
            {
                return;
            }

            // Once the collection finishes, the callback activates the window and selects the
            // resulting node on the form's thread.
            Collection(node, mbNode, node2 =>
            {
                this.Invoke(() =>
                {
                    //  窗口界面激活
                    SetCurrentFormActive();

                    // When node2 is already current, the selection is cleared first so that
                    // setting it again goes through a change from null rather than from itself.
                    if (treeView.CurrentNode == node2)
                    {
                        treeView.SetCurrentNode(null, true);
                    }

                    treeView.SetCurrentNode(node2, true);
                    if (!treeView.Focused)
                    {
                        treeView.Focus();
                    }
                });
                // In template view the usage count of the current template is republished after
                // the collection; this runs outside the Invoke.
                if (_isMbViewMode)
                {
                    _eventPublisher.Publish(new ChangeMbUsedCountEvent()
                    {
                        Id = _currentMbNode.Id,
                    });
                }
            });
        }

        void ICommandHandler<TurnViewModeCommand>.Handle(TurnViewModeCommand command)
        {
            // Both flags derive from the same Mode, so at most one of them is true; any other mode
            // leaves both false, and the layout block below then changes nothing.
            _isMbViewMode = command.Mode == TurnViewModeCommand.ViewMode.Mb;
            _isPackageMode = command.Mode == TurnViewModeCommand.ViewMode.Package;
            this.Invoke(() =>
            {
                //  界面布局
                if (_isMbViewMode)
                {
                    InfoTreeView.Visible = true;
                    AddInfoToolButton.Visible = true;
                    AddFolderToolButton.Visible = true;

                    PackageTreeView.Visible = false;
                    AddPackageToolButton.Visible = false;
                    SearchPackagePartButton.Visible = false;

                    // Only the tree that becomes visible is reloaded.
                    LoadInfoTreeNodes(false);
                }
                else if (_isPackageMode)
                {
                    InfoTreeView.Visible = false;
                    AddInfoToolButton.Visible = false;
                    AddFolderToolButton.Visible = false;

                    PackageTreeView.Visible = true;
                    AddPackageToolButton.Visible = true;
                    SearchPackagePartButton.Visible = true;
                    LoadPackageTreeNodes(null, null, false);
                }
            });
            // Runs after the Invoke returns, whatever mode was chosen.
            ShowAddingProgressBar();
        }

        void ICommandHandler<GetInfoMbNodeIdsCommand>.Handle(GetInfoMbNodeIdsCommand command)
        {
            // Reads the infos of the current unit project through the bus, which may return a
            // cached list or load it.
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand()
                {
                    UnitProjectId = _unitProject.Id
                },
                m => m.ReturnInfos);
            // Duplicate template ids are removed, official and self-built ids apart. A null info
            // list yields null, not an empty list.
            command.ReturnMbNodeIds = infos?.XFindAll(m => m.OfficialMb).Mapping(m => m.MbNodeId).XDistinct();
            command.ReturnSelfMbNodeIds = infos?.XFindAll(m => !m.OfficialMb).Mapping(m => m.MbNodeId).XDistinct();
        }

        void ICommandHandler<GetInfoTablePackageIdsCommand>.Handle(GetInfoTablePackageIdsCommand command)
        {
            var infos = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(
                new GetOrLoadPackagesCommand()
                {
                    UnitProjectId = _unitProject.Id
                },
                m => m.ReturnPackages);
            // Each table-package id used by the project's packages is returned once; a null
            // package list yields null.
            command.ReturnTablePackageIds = infos?.Mapping(m => m.TablePackageId).XDistinct();
        }

        #region 通用

        /// <summary>
        /// 创建视图已打印动作
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private XAction CreateInfoPrintedAction(InfoModel info)
        {
            // The returned action marks the info printed on its first run only; later runs stop at
            // the check below and send no further update.
            return () =>
            {
                if (info.Printed)
                {
                    return;
                }

                // The local flag is set before the update is queued, so a repeated call queues no
                // duplicate request.
                info.Printed = true;
                // The print state update is sent from a worker item, so the caller is not held up
                // by the bus call; the local flag stays true whatever that call does.
                ThreadUtils.QueueUserWorkItem(() =>
                {
                    _commandSender.Send(new UpdatePrintStateCommand()
                    {
                        Id = info.Id,
                        Printed = true
                    });
                });
            };
        }
        #endregion
    }
}
