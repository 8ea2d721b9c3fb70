/*
 * Builds two kinds of trees from the open unit project's data: selector trees of
 * InfoSelectorNodeModel for self-made template nodes and table packages, and print trees of
 * PrintNodeModel hung under a caller-supplied parent. Each method fetches the project's infos,
 * folders or info packages through _commandSender with GetOrLoad commands keyed by
 * _unitProject.Id, then filters them by template node or package id and orders them by SortNo. The
 * two selector builders recurse over a flat list through parent ids. The print builders hand the
 * form's QR-code, refresh-before-open and printed callbacks to every info node they create. Node
 * ids carry a kind prefix such as "folder_" or "info_", so nodes of different kinds stay distinct
 * even when their numeric ids match.
 */
using GarroRa.Commands.UnitProjects;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mains;
using SyroRex.Extensions;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.InfoDatas;
using SyroRex.Delegates;
using Newtonsoft.Json;
using SyroRex.WinForm.Dialogs;
using GarroRa.Events2.Projects;
using SyroRex;
using GarroRa.Events.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events.Mains;
using GarroRa.Models.UnitProjects;
using Application = System.Windows.Forms.Application;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm :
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
        // Returns the subtree for mbNode, whose children come in a fixed order: child template
        // nodes first, then folders holding their infos, then infos outside any folder. Only
        // non-official infos and folders are used. It calls itself once per child, so the
        // ParentNodeId links in mbNodes must form a tree.
        private InfoSelectorNodeModel FillSelfMbTreeForInfoSelector(SelfMbNodeModel mbNode,
            List<SelfMbNodeModel> mbNodes)
        {
            var model = new InfoSelectorNodeModel()
            {
                NodeId = $"self_mb_node_{mbNode.Id}",
                Title = mbNode.Title,
                Childs = new List<InfoSelectorNodeModel>(),
                SelfMbNode = mbNode
            };

            // Children are found by scanning the whole list for matching ParentNodeId and are
            // ordered by the SortNo and Id keys.
            foreach (var childNode in mbNodes.FindAll(m => m.ParentNodeId == mbNode.Id)
                         .OrderBy(m => m.SortNo, m => m.Id))
            {
                // Depth-first: each child's full subtree is built before it is added.
                var node = FillSelfMbTreeForInfoSelector(childNode, mbNodes);
                model.Childs.Add(node);
            }

            // This fetch, and the folder fetch below, run again at every level of the recursion
            // and return data for the whole unit project, not just this node.
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnInfos);

            var folders =
                _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnFolders);

            // Infos are filtered without a null check; folders are checked with ?. and the folder
            // block is skipped when they are null.
            var mbInfos = infos.FindAll(m => m.MbNodeId == mbNode.Id && !m.OfficialMb);
            var mbFolders = folders?.FindAll(m => m.MbNodeId == mbNode.Id && !m.OfficialMb);

            if (mbFolders != null)
            {
                foreach (var folder in mbFolders.OrderBy(m => m.SortNo))
                {
                    // AddReturn adds the folder node and returns it, so the folder's infos can be
                    // attached to it.
                    var folderNode =
                        model.Childs.AddReturn(new InfoSelectorNodeModel
                        {
                            NodeId = $"folder_{folder.Id}",
                            Title = folder.Name,
                            Childs = new List<InfoSelectorNodeModel>()
                        });

                    // An info whose FolderId names a folder outside mbFolders matches neither this
                    // loop nor the no-folder loop, so it gets no node.
                    foreach (var info in mbInfos.FindAll(m => m.FolderId == folder.Id)
                                 .OrderBy(m => m.SortNo))
                    {
                        folderNode.Childs.Add(new InfoSelectorNodeModel
                        {
                            NodeId = $"info_{info.Id}",
                            Title = info.Title,
                            Info = info,
                            InfoFolder = folder,
                            NodeType = mbNode.NodeType
                        });
                    }
                }
            }

            // Infos with no FolderId are added after all folder nodes, directly under the template
            // node.
            foreach (var info in mbInfos.FindAll(m => !m.FolderId.HasValue).OrderBy(m => m.SortNo))
            {
                model.Childs.Add(new InfoSelectorNodeModel
                {
                    NodeId = $"info_{info.Id}",
                    Title = info.Title,
                    Info = info,
                    NodeType = mbNode.NodeType
                });
            }

            return model;
        }

        // Returns the subtree for one table package: child packages first, in list order, then one
        // node per info package linked to it, each holding its infos. Recursion follows ParentId,
        // so those links must form a tree.
        private InfoSelectorNodeModel FillPackageTreeForInfoSelector(TablePackageModel package,
            List<TablePackageModel> packages)
        {
            var model = new InfoSelectorNodeModel()
            {
                NodeId = $"package_{package.Id}",
                Title = package.Name,
                TablePackage = package,
                Childs = new List<InfoSelectorNodeModel>()
            };

            foreach (var childNode in packages.FindAll(m => m.ParentId == package.Id))
            {
                var node = FillPackageTreeForInfoSelector(childNode, packages);
                model.Childs.Add(node);
            }

            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnInfos);

            // Info packages are fetched for the whole unit project and filtered to this package
            // below; the result is used without a null check.
            var infoPackages = _commandSender
                .SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnPackages);

            var packageInfos = infoPackages.FindAll(m => m.TablePackageId == package.Id);

            foreach (var packageInfo in packageInfos)
            {
                var infoNode = model.Childs.AddReturn(new InfoSelectorNodeModel
                {
                    NodeId = $"info_package_{packageInfo.Id}",
                    Title = packageInfo.Name,
                    InfoPackage = packageInfo,
                    Childs = new List<InfoSelectorNodeModel>()
                });

                // The ?. comparison is false when Items is null, so an info package with null or
                // empty Items keeps an empty child list.
                if (packageInfo.Items?.Count > 0)
                {
                    foreach (var item in packageInfo.Items.OrderBy(m => m.SortNo))
                    {
                        // An item whose InfoId matches no loaded info is skipped silently.
                        var info = infos.Find(m => m.Id == item.InfoId);
                        if (info != null)
                        {
                            // Each info's own template node is looked up, official or self-made,
                            // since a package can mix infos from different templates.
                            var mbNode = _commandSender
                                .SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                    new GetUniteMbNodeCommand
                                    {
                                        MbNodeId = info.MbNodeId,
                                        OfficialMb = info.OfficialMb
                                    }, m => m.ReturnInfo);

                            // The title joins the template node title and the info title; for
                            // template node "A" and info "B" it is "A(B)", and "(B)" when the
                            // lookup returns null. NodeType then falls back to MbNodeType.Shi.
                            infoNode.Childs.Add(new InfoSelectorNodeModel
                            {
                                NodeId = $"info_{info.Id}",
                                Title = mbNode?.Title + "(" + info.Title + ")",
                                Info = info,
                                NodeType = mbNode?.NodeType ?? MbNodeType.Shi
                            });
                        }
                    }
                }
            }

            return model;
        }

        // Adds print nodes for one template node's infos under parentNode: a node per folder
        // holding that folder's infos, then the infos outside any folder. Infos and folders are
        // matched on both MbNodeId and OfficialMb, with isOfficial defaulting to true.
        void AddMbUserTable(PrintNodeModel parentNode, long mbNodeId, bool isOfficial = true)
        {
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnInfos);

            var folders =
                _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnFolders);

            var mbInfos = infos.FindAll(m => m.MbNodeId == mbNodeId && m.OfficialMb == isOfficial);
            // Unlike the selector builder, folders are used here without a null check.
            var mbFolders = folders.FindAll(m => m.MbNodeId == mbNodeId && m.OfficialMb == isOfficial);

            // The template node is looked up once and shared by every info node below, since all
            // of them belong to it.
            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand()
                {
                    MbNodeId = mbNodeId,
                    OfficialMb = isOfficial
                }, m => m.ReturnInfo);

            foreach (var folder in mbFolders.OrderBy(m => m.SortNo))
            {
                // A folder node is added even when none of the infos falls in that folder.
                var folderNode = new PrintNodeModel(folder.Name, folder.Id.ToString());
                // ChildNodes is created only when the first child is added, so a parent with no
                // matches keeps whatever list it had, possibly null.
                if (parentNode.ChildNodes == null) parentNode.ChildNodes = new List<PrintNodeModel>();
                parentNode.ChildNodes.Add(folderNode);

                foreach (var info in mbInfos.FindAll(m => m.FolderId == folder.Id).OrderBy(m => m.SortNo))
                {
                    // Each info node gets the form's QR-code, refresh-before-open and printed
                    // callbacks, so printing, opening and marking it as printed go back through
                    // this form.
                    var model = new PrintNodeModel(info, mbNode, CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                        CreateRefreshPrimaryTableBeforeOpenNode, CreateRefreshBaoYanTableBeforeOpenNode,
                        CreateRefreshYuanShiTableBeforeOpenNode, CreateInfoPrintedAction);
                    if (folderNode.ChildNodes == null) folderNode.ChildNodes = new List<PrintNodeModel>();
                    folderNode.ChildNodes.Add(model);
                }
            }

            // Unfiled infos come after all folder nodes, in SortNo order.
            foreach (var info in mbInfos.FindAll(m => !m.FolderId.HasValue).OrderBy(m => m.SortNo))
            {
                var model = new PrintNodeModel(info, mbNode, CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                    CreateRefreshPrimaryTableBeforeOpenNode, CreateRefreshBaoYanTableBeforeOpenNode,
                    CreateRefreshYuanShiTableBeforeOpenNode, CreateInfoPrintedAction);
                if (parentNode.ChildNodes == null) parentNode.ChildNodes = new List<PrintNodeModel>();
                parentNode.ChildNodes.Add(model);
            }
        }

        // Adds one print node per info package linked to tablePackage, each holding that package's
        // infos in item SortNo order. parentNode.ChildNodes is added to directly, so the caller
        // must pass a parent whose child list already exists.
        void AddTablePackageUserTable(PrintNodeModel parentNode, TablePackageModel tablePackage)
        {
            var infoPackages = _commandSender
                .SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnPackages);

            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnInfos);

            // Only packages linked directly to this table package are taken; child table packages
            // are not walked here.
            var packageInfos = infoPackages.FindAll(m => m.TablePackageId == tablePackage.Id);

            foreach (var packageInfo in packageInfos)
            {
                var packageNode = new PrintNodeModel(packageInfo.Name, packageInfo.Id.ToString());
                parentNode.ChildNodes.Add(packageNode);

                // Null or empty Items leaves the package node without info children.
                if (packageInfo.Items?.Count > 0)
                {
                    foreach (var item in packageInfo.Items.OrderBy(m => m.SortNo))
                    {
                        // Items that point to an info missing from the loaded list are skipped.
                        var info = infos.Find(m => m.Id == item.InfoId);
                        if (info != null)
                        {
                            // The template node is fetched per info because one package can hold
                            // infos from several templates.
                            var mbNode = _commandSender
                                .SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                                    new GetUniteMbNodeCommand
                                    {
                                        MbNodeId = info.MbNodeId,
                                        OfficialMb = info.OfficialMb
                                    }, m => m.ReturnInfo);

                            // The last argument is a display title such as "A(B)" for template "A"
                            // and info "B", the same form the selector tree uses.
                            var model = new PrintNodeModel(info, mbNode, CreateInfoPrintQrCodeFunc,
                                CreateInfoPdfQrCodeFunc, CreateRefreshPrimaryTableBeforeOpenNode,
                                CreateRefreshBaoYanTableBeforeOpenNode, CreateRefreshYuanShiTableBeforeOpenNode,
                                CreateInfoPrintedAction, $"{mbNode?.Title}({info.Title})");
                            packageNode.ChildNodes.Add(model);
                        }
                    }
                }
            }
        }
    }
}
