/*
 * Builds and maintains the package tree of the unit project form. LoadPackageTreeNodes clears
 * PackageTreeView, fetches infos and packages through _commandSender, and keeps only the packages
 * of _currentTablePackage. It adds one node per package with that package's infos as children,
 * then selects a default package and info node, and refreshes the Wbs1 selector's table list if
 * that form is open. The delete and rename helpers send a command first and then change the
 * matching TreeNode through this.Invoke. The Get*FocusNode helpers choose the node that stands in
 * for a given node: the previous sibling, else the next, else the parent or null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using NLog;
using NPOI.SS.Formula.Functions;
using NPOI.XWPF.UserModel;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Forms.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using DeleteFolderCommand = GarroRa.Commands2.InfoDatas.DeleteFolderCommand;
using DeletePackageCommand = GarroRa.Commands2.InfoDatas.DeletePackageCommand;

namespace GarroRa.Forms
{
    /// <summary>
    /// 单位工程窗口
    /// </summary>
    public partial class UnitProjectForm : Form, ICommandHandler<ShowAddTableCommand>,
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
        IEventHandler<GarroRa.Events2.Commons.OpenUnitProjectEvent>,
        IEventHandler<GarroRa.Events.Mains.RefreshDataEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 加载附件包树
        /// </summary>
        /// <param name="defaultOpenInfoPackageId">默认打开的附件包</param>
        /// <param name="defaultOpenMbNodeId">默认打开的格式</param>
        private void LoadPackageTreeNodes(long? defaultOpenInfoPackageId = null,
            long? defaultOpenMbNodeId = null,
            bool mustRefresh = false)
        {
            #region 不存在单位工程（不应该，但是做一个处理）

            // With no unit project the method returns before clearing, so the tree keeps whatever
            // nodes it already had.
            if (_unitProject == null)
            {
                return;
            }

            #endregion
            #region 未选择任何附件包 （请选择附件包）

            // Clearing comes before the package check, so a form with no selected table package
            // always ends with an empty tree.
            this.Invoke(() =>
            {
                PackageTreeView.Nodes.Clear();
            });

            // With no package the tree stays empty, but is shown again as its view mode has it:
            // closing the unit project on a reopen or 刷新 hid it
            if (_currentTablePackage == null)
            {
                this.Invoke(() =>
                {
                    PackageTreeView.Visible = _isPackageMode;
                });
                return;
            }

            #endregion

            #region 加载附件包树格式

            // The tree stays hidden while nodes are added in the loading task; its visibility is
            // set again from _isPackageMode once the load finishes.
            this.Invoke(() =>
            {
                PackageTreeView.Visible = false;
            });

            // Everything below runs in the StartInline callback, and each change to a control goes
            // through this.Invoke.
            LoadingTaskForm.StartInline(this, "正在加载", false, (content, isCanceled, frm) =>
            {
                // mustRefresh is forwarded unchanged to both the info query and the package query.
                var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand
                {
                    UnitProjectId = _unitProject.Id,
                    MustRefresh = mustRefresh
                }, m => m.ReturnInfos);
                // Only packages whose TablePackageId equals the current table package's Id are
                // kept; when none match, no nodes are added and the default-selection step is
                // skipped.
                var tablePackages = _commandSender.SendAndGetResult(new GetOrLoadPackagesCommand
                {
                    UnitProjectId = _unitProject.Id,
                    MustRefresh = mustRefresh
                }, m => m.ReturnPackages)
                                                  .FindAll(m => m.TablePackageId == _currentTablePackage.Id);

                #region Wbs1模式

                if (_wbs1Enabled)
                {
                    // Wbs1 records are fetched for the whole unit project and joined to packages
                    // by InfoPackageId.
                    var wbs1PackageInfos = _commandSender.SendAndGetResult(new GetOrLoadPackageWbs1InfosCommand()
                    {
                        UnitProjectId = _unitProject.Id
                    }, m => m.ReturnInfos);

                    // A package with no matching Wbs1 record is dropped, so it does not appear in
                    // Wbs1 mode; Find takes the first record when several share an InfoPackageId.
                    var packages = tablePackages
                        .Mapping(m => new Wbs1InfoPackageModel
                        {
                            InfoPackage = m,
                            WbsInfo = wbs1PackageInfos.Find(n => n.InfoPackageId == m.Id)
                        }).FindAll(m => m.WbsInfo != null);

                    // Packages are ordered by name, then by their Wbs1 SerialNumber, so batches of
                    // the same package sit together.
                    foreach (var tablePackage in packages.OrderBy(m => m.InfoPackage.Name, true, m => m.WbsInfo.SerialNumber, true))
                    {
                        var infoPackage = tablePackage.InfoPackage;
                        // The node text adds the batch number: a package named "A" with
                        // SerialNumber 2 shows as "A - 第2批".
                        TreeNode packageTreeNode =
                            MappingPackageNode(infoPackage,
                                $"{infoPackage.Name} - 第{tablePackage.WbsInfo.SerialNumber}批");
                        this.Invoke(() =>
                        {
                            // The tooltip shows the package's SortNo as text.
                            packageTreeNode.ToolTipText = infoPackage.SortNo+"";
                            PackageTreeView.Nodes.Add(packageTreeNode);
                        });

                        // A null Items list makes ?.Count > 0 false, so the package node is added
                        // without children.
                        if (infoPackage.Items?.Count > 0)
                        {
                            foreach (var info in infoPackage.Items.OrderBy(m => m.SortNo, true))
                            {
                                var infoId = info.InfoId;
                                // Items whose InfoId matches no loaded info are skipped without
                                // any message.
                                var infoInfo = infos.Find(m => m.Id == infoId);
                                if (infoInfo == null)
                                {
                                    continue;
                                }

                                TreeNode infoTreeNode = MappingPackageViewModeInfoNode(infoInfo);
                                this.Invoke(() =>
                                {
                                    infoTreeNode.ToolTipText = info.SortNo+"";
                                    packageTreeNode.Nodes.Add(infoTreeNode);
                                });
                            }
                        }
                    }
                }

                #endregion

                #region 默认模式

                else
                {
                    // Default mode orders by SortNo, then Id, so packages with equal SortNo keep a
                    // fixed order.
                    foreach (var tablePackage in tablePackages.OrderBy(m => m.SortNo, true, m => m.Id, true))
                    {
                        var infoPackage = tablePackage;
                        TreeNode packageTreeNode = MappingPackageNode(infoPackage, null);
                        this.Invoke(() =>
                        {
                            packageTreeNode.ToolTipText = infoPackage.SortNo+"";
                            PackageTreeView.Nodes.Add(packageTreeNode);
                        });
                        if (infoPackage.Items?.Count > 0)
                        {
                            foreach (var item in infoPackage.Items.OrderBy(m => m.SortNo, true))
                            {
                                long infoId = item.InfoId;
                                var info = infos.Find(m => m.Id == infoId);
                                if (info != null)
                                {
                                    TreeNode infoTreeNode = MappingPackageViewModeInfoNode(info);
                                    this.Invoke(() =>
                                    {
                                        infoTreeNode.ToolTipText = item.SortNo+"";
                                        packageTreeNode.Nodes.Add(infoTreeNode);
                                    });
                                }
                            }
                        }

                        // Every package node is expanded in default mode; the Wbs1 branch leaves
                        // its package nodes collapsed apart from the default one below.
                        this.Invoke(() =>
                        {
                            packageTreeNode.Expand();
                        });
                    }
                }

                #endregion



                if (PackageTreeView.Nodes.Count > 0)
                {
                    // With no requested package, the first root node's package is used; the cast
                    // relies on root Tags being InfoPackageModel.
                    if (defaultOpenInfoPackageId == null)
                    {
                        var n = PackageTreeView.Nodes[0];
                        var add = (InfoPackageModel)n.Tag;
                        defaultOpenInfoPackageId = add.Id;
                    }

                    // The search uses the key from GetInfoPackageNodeId and covers all levels; if
                    // the id is not in the tree, nothing is expanded or selected.
                    var findPackageNode =
                        PackageTreeView.Nodes.Find(GetInfoPackageNodeId(defaultOpenInfoPackageId.Value), true)
                            .FirstOrDefault();
                    if (findPackageNode != null)
                    {
                        // With no requested format, the current table package's mb node id is
                        // used, so the same format is chosen again after a reload.
                        if (defaultOpenMbNodeId == null && _currentTablePackageMbNode != null)
                        {
                            defaultOpenMbNodeId = _currentTablePackageMbNode.Id;
                        }

                        TreeNode findInfoNode = null;
                        // With no format id at all, the package's first child is chosen; this is
                        // null when the package has no infos.
                        if (defaultOpenMbNodeId == null)
                        {
                            findInfoNode = findPackageNode.FirstNode;
                        }
                        else
                        {
                            // Otherwise the first child whose MbNodeId matches is chosen; if none
                            // match, only the package node is expanded and made visible.
                            foreach (TreeNode childNode in findPackageNode.Nodes)
                            {
                                var info = (InfoModel)childNode.Tag;
                                if (info.MbNodeId == defaultOpenMbNodeId.Value)
                                {
                                    findInfoNode = childNode;
                                    break;
                                }
                            }
                        }

                        this.Invoke(() =>
                        {
                            findPackageNode.Expand();
                            findPackageNode.EnsureVisible();
                            if (findInfoNode != null)
                            {
                                PackageTreeView.SetCurrentNode(findInfoNode, false);
                            }
                        });
                    }
                }

                // Shown again as its view mode has it: after 新建工序表格 both trees are reloaded
                this.Invoke(() =>
                {
                    PackageTreeView.Visible = _isPackageMode;
                });

                // When the Wbs1 selector is open, its table list is rebuilt from the current table
                // package after each load.
                if (_wbs1NodeSelectorForm != null && _wbs1NodeSelectorForm.Visible && _currentTablePackage != null)
                {
                    // Copying to a local means the selection callback works on the package loaded
                    // here, even if _currentTablePackage changes later.
                    var tablePackage = _currentTablePackage;

                    var tables = new List<WbsNodeSelectorForm.TableModel>();
                    foreach (var item in tablePackage.Items)
                    {
                        // Only items built from official templates are offered in the selector.
                        if (!item.OfficialMb)
                        {
                            continue;
                        }
                        // Each official item costs one GetUniteMbNodeCommand round trip to get its
                        // title and node type.
                        var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                        {
                            MbNodeId = item.MbNodeId,
                            OfficialMb = item.OfficialMb
                        }, m => m.ReturnInfo);

                        tables.Add(new WbsNodeSelectorForm.TableModel
                        {
                            Id = item.MbNodeId,
                            Name = mbNode.Title,
                            NodeType = mbNode.NodeType
                        });
                    }

                    // A choice made in the selector is handled by CreateWbs1PackageInfo for the
                    // captured package.
                    this.Invoke(() =>
                    {
                        _wbs1NodeSelectorForm.ShowTableSelect(this,
                            tablePackage.Name,
                            tables, (response) =>
                            {
                                CreateWbs1PackageInfo(_wbs1NodeSelectorForm, response, tablePackage);
                            });
                    });
                }
            }, null, null, null, _log);

            #endregion
        }

        /// <summary>
        /// 单击附件树节点时
        /// </summary>
        /// <param name="node"></param>
        private void OpenPackageNode(TreeNode node)
        {
            // 关闭附件
            _commandSender.Send(new CloseInfoCommand());
            // The event is published only after CloseInfoCommand was sent, and it carries
            // DateTime.Now.
            _eventPublisher.Publish(new ShowTableEvent() { DateTime = DateTime.Now });
        }

        // Works on InfoTreeView and matches nodes by InfoModel Id, not by reference. With siblings
        // [a, b, c], passing a returns b and passing c returns b; a nested only child returns its
        // parent.
        private TreeNode GetFocusNodeForMb(TreeNode lastNode)
        {
            TreeNode node = null;
            int count = 0;
            if (lastNode.Parent == null)
            {
                // At root level, nodes whose Tag is not an InfoModel are skipped when searching,
                // but lastNode.Tag itself must be an InfoModel or the cast throws
                // InvalidCastException.
                count = InfoTreeView.Nodes.Count;
                for (int nodeIndex = 0; nodeIndex < count; nodeIndex++)
                {
                    node = InfoTreeView.Nodes[nodeIndex];
                    if (node.Tag is InfoModel
                        && ((InfoModel)node.Tag).Id == ((InfoModel)lastNode.Tag).Id)
                    {
                        if (nodeIndex > 0)
                        {
                            return InfoTreeView.Nodes[nodeIndex - 1];
                        }
                        else if (count >= 2)
                        {
                            // The neighbour returned is not type-checked, so it can be a folder
                            // node.
                            return InfoTreeView.Nodes[nodeIndex + 1];
                        }
                        else
                        {
                            // A single root node has no neighbour, so null is returned.
                            return null;
                        }
                    }
                }
            }
            else
            {
                count = lastNode.Parent.Nodes.Count;
                // A nested only child falls back to its parent.
                if (count == 1)
                {
                    return lastNode.Parent;
                }

                for (int i = 0; i < count; i++)
                {
                    node = lastNode.Parent.Nodes[i];
                    // Under a parent, every sibling's Tag is cast to InfoModel, so all children
                    // there must carry an InfoModel.
                    if (((InfoModel)node.Tag).Id == ((InfoModel)lastNode.Tag).Id)
                    {
                        if (i > 0)
                        {
                            return lastNode.Parent.Nodes[i - 1];
                        }
                        else if (count >= 2)
                        {
                            return lastNode.Parent.Nodes[i + 1];
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }

            // null is also returned when no node with lastNode's Id is found.
            return null;
        }

        /// <summary>
        /// 文件夹
        /// </summary>
        private TreeNode GetFolderFocusNode(TreeNode lastNode)
        {
            TreeNode node = null;
            int count = InfoTreeView.Nodes.Count;
            for (int i = 0; i < count; i++)
            {
                node = InfoTreeView.Nodes[i];
                if (node.Tag is FolderModel
                    && ((FolderModel)node.Tag).Id == ((FolderModel)lastNode.Tag).Id)
                {
                    if (i > 0)
                    {
                        return InfoTreeView.Nodes[i - 1];
                    }
                    else if (count >= 2)
                    {
                        return InfoTreeView.Nodes[i + 1];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        // The tree is not reloaded; only this node is removed once DeleteInfoCommand has been
        // sent. _unitProject must be set.
        private void DeleteInfoNode(TreeNode node)
        {
            var info = (InfoModel)node.Tag;
            _commandSender.Send(new DeleteInfoCommand
            {
                InfoId = info.Id,
                UnitProjectId = _unitProject.Id
            });

            this.Invoke(() =>
            {
                node.Remove();
            });

        }

        // TreeNode.Remove takes the folder node's children out of the tree together with it.
        private void DeleteFolderNode(TreeNode folderNode)
        {
            var folder = (FolderModel)folderNode.Tag;
            _commandSender.Send(new DeleteFolderCommand
            {
                UnitProjectId = _unitProject.Id,
                FolderId = folder.Id,
            });
            this.Invoke(() =>
            {
                folderNode.Remove();
            });

        }

        // Same order as the other deletes: the command is sent first, then the package node and
        // its info children are removed.
        private void DeletePackageNode(TreeNode packageNode)
        {
            var info = (InfoPackageModel)packageNode.Tag;
            _commandSender.Send(new DeletePackageCommand
            {
                UnitProjectId = _unitProject.Id,
                PackageId = info.Id
            });
            this.Invoke(() =>
            {
                packageNode.Remove();
            });

        }

        // An unchanged title does nothing. Otherwise the title is saved, the node text is rebuilt,
        // the open info is closed, cell part names are refreshed and the node is selected again.
        private void RenameInfoNode(TreeNode node, string newTitle)
        {
            var info = (InfoModel)node.Tag;
            if (newTitle != info.Title)
            {
                _commandSender.Send(new UpdateTitleCommand
                {
                    Id = info.Id,
                    Title = newTitle
                });

                // The model is updated in place so that GetInfoNodeText and the cell refresh see
                // the new title.
                info.Title = newTitle;
                this.Invoke(() =>
                {
                    node.Text = GetInfoNodeText(info, false);
                    AdjustNodeText(node);
                });

                // 关闭附件
                _commandSender.Send(new CloseInfoCommand());
                // Runs after CloseInfoCommand and after info.Title holds the new name.
                InfoCellUtils.RefreshCellPartName(_commandSender, _unitProject.Id, info);
                this.Invoke(() =>
                {
                    // Clearing the selection first means the node is set again from no selection,
                    // even when it was already current.
                    if (InfoTreeView.CurrentNode == node)
                    {
                        InfoTreeView.SetCurrentNode(null, true);
                    }

                    InfoTreeView.SetCurrentNode(node, true);
                    if (!InfoTreeView.Focused)
                    {
                        InfoTreeView.Focus();
                    }
                });
            }
        }

        // Unlike info renames, the folder node text is the raw name, with no AdjustNodeText call,
        // no close and no reselection.
        private void RenameFolderNode(TreeNode node, string newTitle)
        {
            var folder = (FolderModel)node.Tag;
            if (newTitle != folder.Name)
            {
                _commandSender.Send(new UpdateFolderNameCommand
                {
                    Id = folder.Id,
                    Name = newTitle
                });
                folder.Name = newTitle;
                this.Invoke(() =>
                {
                    node.Text = newTitle;
                });
            }
        }

        // A null node does nothing; otherwise node.Tag must be an InfoModel.
        private void CopyNode(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            var info = (InfoModel)node.Tag;
            var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
            {
                MbNodeId = info.MbNodeId,
                OfficialMb = info.OfficialMb
            }, m => m.ReturnInfo);
            // No copy is offered when the template cannot be resolved or when it is a static
            // table.
            if(mbNode == null)
            {
                return;
            }
            if (MbNodeUtils.IsStaticTable(mbNode.NodeType))
            {
                return;
            }

            // Any open cell is saved before the add-table dialog is shown.
            _commandSender.Send(new SaveCellIfOpenCommand());
            // The cell data is passed as a delegate, so it is fetched only when ShowAddTable calls
            // it, after the save above.
            ShowAddTable(null, () => _commandSender.SendAndGetResult(new GetInfoCellDataCommand
            {
                InfoId = info.Id,
                CellFileType = InfoCellFileType.Table
            }, m => m.ReturnCellData),
                true, info.FolderId, info);
        }


        /// <summary>
        /// 通过非官方表格新建的附件
        /// </summary>
        /// <param name="lastNode"></param>
        /// <returns></returns>
        private TreeNode GetFocusNodeForTablePackage(TreeNode lastNode)
        {
            TreeNode node = null;

            int count = lastNode.Parent.Nodes.Count;
            if (count == 1)
            {
                return lastNode.Parent;
            }

            for (int i = 0; i < count; i++)
            {
                node = lastNode.Parent.Nodes[i];
                if (((InfoModel)node.Tag).Id == ((InfoModel)lastNode.Tag).Id)
                {
                    if (i > 0)
                    {
                        return lastNode.Parent.Nodes[i - 1];
                    }
                    else if (count >= 2)
                    {
                        return lastNode.Parent.Nodes[i + 1];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        // Matches root nodes of PackageTreeView by InfoPackageModel Id, casting every root Tag.
        // For [p1, p2], passing p1 returns p2; a single package returns null.
        private TreeNode GetInfoPackageFocusNode(TreeNode lastNode)
        {
            TreeNode node = null;
            int count = PackageTreeView.Nodes.Count;
            for (int i = 0; i < count; i++)
            {
                node = PackageTreeView.Nodes[i];
                if (((InfoPackageModel)node.Tag).Id == ((InfoPackageModel)lastNode.Tag).Id)
                {
                    if (i > 0)
                    {
                        return PackageTreeView.Nodes[i - 1];
                    }
                    else if (count >= 2)
                    {
                        return PackageTreeView.Nodes[i + 1];
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }
    }
}
