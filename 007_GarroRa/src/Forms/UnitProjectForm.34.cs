using AxCELL50LibU;
using NPOI.HSSF.UserModel;
using NPOI.OpenXml4Net.Exceptions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.MyExceptions;
using SyroRex.TaskManagement;
using SyroRex.Time;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using GarroRa.Commands;
using GarroRa.Commands.Helpers;
using GarroRa.Commands.Increments;
using GarroRa.Commands.Info;
using GarroRa.Commands.Mb;
using GarroRa.Commands.MbPackages;
using GarroRa.Commands.PackageTables;
using GarroRa.Commands.Package;
using GarroRa.Commands.Summary;
using GarroRa.Commands.TablePackage;
using GarroRa.Commands.UnitProjectDicts;
using GarroRa.Commands.Stat;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.ExportDocuments;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.MbPackages;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.UnitEngineerds;
using GarroRa.Commands2.Users;
using GarroRa.Commands.UnitProjects;
using GarroRa.Events;
using GarroRa.Events.Boms;
using GarroRa.Events.Mbs;
using GarroRa.Events.Info;
using GarroRa.Events.Mains;
using GarroRa.Events.Packages;
using GarroRa.Events.Systems;
using GarroRa.Events.TablePackages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events.Versions;
using GarroRa.Events2;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Mbs;
using GarroRa.Events2.Projects;
using GarroRa.Events2.UnitEngineerds;
using GarroRa.Events2.Users;
using GarroRa.Forms.Common;
using GarroRa.Forms.Common.Menus;
using GarroRa.Forms.Common.Package;
using GarroRa.Forms.Common.RaiseSigns;
using GarroRa.Forms.Controls;
using GarroRa.Forms.Mb;
using GarroRa.Forms.Wbs;
using GarroRa.Forms.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Packages;
using NYCCPApp.Systems;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarroRa.Forms.Basic;
using static GarroRa.Models.UploadModel;
using static GarroRa.Models.UnitEngineerdModel;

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
        /// <summary>
        /// 添加工序表格
        /// </summary>
        /// <param name="command"></param>
        public async void Handle(ShowAddPackageCommand command)
        {
            var unitProjectPermission = command.UnitProjectPermissionModel;
            var tablePackage = command.TablePackage;

            if (!_isCompleteTest)
            {
                string titleType = "";
                if (command.MbType == MbNodeType.施测表)
                {
                    titleType = "配筋检测";
                }
                else
                {
                    titleType = command.MbType.ToString();
                }

                switch (command.MbType)
                {
                    case MbNodeType.施测表:
                    case MbNodeType.施工记录:
                    case MbNodeType.开挖记录:
                    case MbNodeType.混凝土记录:
                    case MbNodeType.砂浆记录:
                    case MbNodeType.锚杆记录:
                    case MbNodeType.灌浆记录:
                    case MbNodeType.检验批验收:
                        {
                            if (await this._commandSender.GetPackageUploadCanCreateAsync())
                            {
                                if (_trialTimes <= _oldViewModeCount)
                                {
                                    this.Invoke(() =>
                                    {
                                        new CannotPrintTipsDialog($"{titleType}只能新建{_trialTimes}张表格！").ShowDialog();
                                    });
                                    return;
                                }
                            }

                        }
                        break;
                    default:
                        break;
                }
            }

            if (command.Parts == null || command.Parts.Count <= 0)
            {
                return;
            }
            List<AddingModel.TablePackageItemModel> packageItems = command.Packages;
            if (packageItems == null || packageItems.Count <= 0)
            {
                return;
            }

            List<string> parts;
            List<UniteMbNodeModel> packageItemNodes = this._commandSender.SendAndGetResult<List<UniteMbNodeModel>, GetPackageItemTableNodesCommand>(new GetPackageItemTableNodesCommand
            {
                TreeView = this.PackageTreeView,
                Mode = GetPackageItemTableNodesMode.FastMapping,
                NeedCheckTypes = new List<MbNodeType>
                {
                    MbNodeType.施工记录
                },
                RootNode = this.PackageTreeView.FindNodeByName<RootNodeModel>()
            }, null);
            using (var partBuilderDialog4Package = new PartBuilderDialog4Package(PartBuilderDialog4Package.PackageHandleMode.Create, tablePackage, packageItemNodes, null, null, getBaseNameFunc: (item) =>
            {
                return new List<string>();
            }))
            {
                partBuilderDialog4Package.StartPosition = FormStartPosition.CenterParent;
                partBuilderDialog4Package.Text = "新建工序表格：" + tablePackage.Name;
                if (partBuilderDialog4Package.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                packageItems = partBuilderDialog4Package.ReturnResult.PackageCheckedItemTables.Mapping(m => new AddingModel.TablePackageItemModel()
                {
                    OfficialMb = m.OfficialMb,
                    MbNodeId = m.MbNodeId,
                    MbFolderName = m.MbFolderName,
                });
                isRefresh = true;
                isCopyResourceTable = false;
                parts = partBuilderDialog4Package.ReturnResult.Parts.XFindAll(m => !string.IsNullOrEmpty(m));
            }

            Models.AddingModel addingModel = new Models.AddingModel
            {
                Current = 0,
                Total = packageItems.Count(),
                TreeNode = ListExtensions.Mapping<Models.AddingModel.TablePackageItemModel, TreeNode>(packageItems, delegate(Models.AddingModel.TablePackageItemModel m)
                {
                    var folderModel = m.CurrentFolderModel ?? LocateCurrentFolderModel(this._sqliteHelper, m.MbNodeId, m.MbFolderName, m.OfficialMb);
                    var package = new Models.AddingModel.PackageAddingTreeNodes.PackageModel
                    {
                        Name = command.TablePackage.Name,
                        Code = command.TablePackage.Code,
                        MbNodeId = command.TablePackage.MbNodeId,
                        Id = command.TablePackage.Id,
                        OfficialMb = command.TablePackage.OfficialMb,
                        MbCode = command.TablePackage.MbCode,
                        Version = command.TablePackage.Version,
                        ReNewVersion = command.TablePackage.ReNewVersion
                    };
                    Models.AddingModel.PackageAddingTreeNodes packageAddingTreeNodes = new Models.AddingModel.PackageAddingTreeNodes(m1 =>
                    {
                        m1._Package = package;
                    });
                    packageAddingTreeNodes.AddFolderNode(new Models.AddingModel.PackageAddingTreeNodes.FolderModel
                    {
                        Name = folderModel.Name,
                        MbNodeId = folderModel.MbNodeId,
                        Id = folderModel.Id,
                        OfficialMb = folderModel.OfficialMb
                    });
                    return packageAddingTreeNodes.FolderNode;
                }),
                TablePackage = command.TablePackage,
                Packages = ListExtensions.ToDictionary<Models.AddingModel.TablePackageItemModel, string, Models.AddingModel.TablePackageItemModel>(packageItems, delegate(Models.AddingModel.TablePackageItemModel m)
                {
                    var folderModel = m.CurrentFolderModel ?? LocateCurrentFolderModel(this._sqliteHelper, m.MbNodeId, m.MbFolderName, m.OfficialMb);
                    return $"{m.MbNodeId}-{folderModel.Name}";
                }, (Models.AddingModel.TablePackageItemModel m) => m).Mapping((KeyValuePair<string, Models.AddingModel.TablePackageItemModel> m) => m.Key + "-" + command.TablePackage.Id, (KeyValuePair<string, Models.AddingModel.TablePackageItemModel> value) => value.Value),
                HasDifferPermission = command.HasDifferPermission,
                UnitProjectPermissionModel = command.UnitProjectPermissionModel
            };
            _addingTasks.Add(command.TablePackage.Id, addingModel);
            _commandSender.Send(new StartAddingPackageCommand() { Enabled = false });

            await Task.Run(() =>
            {
                try
                {
                    foreach (var part in parts)
                    {
                        TreeNode packageFolderNode = null;
                        if (!_isMbViewMode && _currentTablePackage != null &&
                            (addingModel.TablePackage.Id == _currentTablePackage.Id))
                        {
                            this.Invoke(() =>
                            {
                                if (!((TreeView)PackageTreeView).Nodes.Contains(addingModel.TreeNode))
                                {
                                    ((TreeView)PackageTreeView).Nodes.Add(addingModel.TreeNode);
                                }
                                AddingProgressBar.Value = NumberUtils.GetPercentage(addingModel.Current, addingModel.Total);
                                AddingProgressBar.Visible = true;
                            });
                        }
                        var package = AddPackage(addingModel.TablePackage.Id, part);
                        packageFolderNode = MappingPackageNode(package);
                        var currentOrder = 0;
                        foreach (var item in addingModel.TablePackage.Items)
                        {
                            currentOrder++;
                            var info = AddTableForUpload2(addingModel.Packages[string.Format("{0}-{1}", item.MbNodeId, part)],
                                package.Id, currentOrder);
                            var infoNode = MappingPackageViewModeInfoNode(info);
                            this.Invoke(() =>
                            {
                                packageFolderNode.Nodes.Add(infoNode);
                            });
                        }
                        if (!_isMbViewMode)
                        {
                            if (_currentTablePackage != null &&
                                   (addingModel.TablePackage.Id == _currentTablePackage.Id))
                            {
                                this.Invoke(() =>
                                {
                                    if (this.PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                                    {
                                        this.PackageTreeView.Nodes.Remove(addingModel.TreeNode);
                                    }
                                    foreach (TreeNode item in this.PackageTreeView.Nodes)
                                    {
                                        if (item.Name == packageFolderNode.Name)
                                        {
                                            this.PackageTreeView.Nodes.Remove(item);
                                            break;
                                        }
                                    }
                                    this.PackageTreeView.Nodes.Add(packageFolderNode);
                                    if (addingModel.Current >= addingModel.Total - 1)
                                    {
                                        AddingProgressBar.Visible = false;
                                    }
                                    if (_isShowCurrent == false)
                                    {
                                        if (!packageFolderNode.IsExpanded)
                                            packageFolderNode.Expand();
                                        PackageTreeView.SetCurrentNode(packageFolderNode.Nodes[0], true);
                                        _isShowCurrent = true;
                                    }
                                });
                            }
                        }
                        addingModel.Current++;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                    this.Invoke(() =>
                    {
                        if (this.PackageTreeView.Nodes.Contains(addingModel.TreeNode))
                        {
                            this.PackageTreeView.Nodes.Remove(addingModel.TreeNode);
                        }
                        AddingProgressBar.Visible = false;
                        MessageBoxDialog.Show($"应用程序异常：{ex.Message}", "异常提示", icon: MessageBoxIcon.Warning);
                    });
                }
                finally
                {
                    _commandSender.Send(new StartAddingPackageCommand() { Enabled = true });
                    if (_addingTasks.ContainsKey(addingModel.TablePackage.Id))
                    {
                        _addingTasks.Remove(addingModel.TablePackage.Id);
                    }
                    if (_addingTasks.Count <= 0) _isShowCurrent = false;
                    switch (command.MbType)
                    {
                        case MbNodeType.施工记录:
                        case MbNodeType.开挖记录:
                        case MbNodeType.检验批验收:
                            if (unitProjectPermission.ReadOnly == false)
                            {
                                this.Invoke(() =>
                                {
                                    var result = MessageBoxDialog.Show(this, "是否进行汇总", "提示"
                                        , MessageBoxButtons.OKCancel
                                        , MessageBoxIcon.None);
                                    if (result == DialogResult.OK)
                                    {
                                        _commandSender.SendAndGetResult<bool, ShowBuildCollectionCommand>(new ShowBuildCollectionCommand(), model => true);
                                    }
                                });
                            }
                            break;
                    }
                }
            });
        }
    }
}
