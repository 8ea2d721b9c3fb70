/*
 * Shows the current unit project's work-breakdown list as a tree and routes the work behind it
 * through an IoC container's command sender and event publisher. OpenUnitProject stores the
 * project and then calls ReloadNodes, which throws when no project is set. ReloadNodes disables
 * the toolbar, fetches the WBS list, infos and links, and builds the tree under one project root
 * node. Every loading outcome re-enables the toolbar. Moving a node sends the new sort numbers or
 * parent to the command sender first, then updates the local models and the TreeView to match.
 * Other helpers fetch table cell data, fill its serial number according to an app setting, and
 * read or save link content.
 */
using SyroRex.Extensions;
using SyroRex.WebViews;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.Ioc;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.UserControls;
using NortaNia;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form
        , ICommandHandler<Commands2.Commons.ShowCurrentNodePropertyEditCommand>
        , ICommandHandler<Commands2.WbsForms.CreateInfoCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildBaoYanCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildYuanShiCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildCollectionCommand>
        , ICommandHandler<Commands2.Commons.GetQrCodeContentCommand>
        , ICommandHandler<Commands2.Commons.ShowWbsSelectorCommand>
        , ICommandHandler<Commands2.Commons.ShowUnitProjectSelectCommand>
        , ICommandHandler<Commands2.Commons.PrintCommand>
        , ICommandHandler<Commands2.Commons.OpenUnitProjectInfoCommand>
        , ICommandHandler<Commands2.Mains.ReplacePrimaryTableCellContentCommand>
        , IEventHandler<Events2.Projects.ChangeUnitProjectEvent>
        , IEventHandler<Events2.InfoDatas.UpdateInfoStateEvent>
    {
        long _projectId;
        /// <summary>
        /// Set only by OpenUnitProject. ReloadNodes throws when it is null, and the move, link and
        /// cell helpers read its Id, so they assume a project has been opened.
        /// </summary>
        UnitProjectModel _currentUnitProject;

        /// <summary>
        /// When this flag or _infoSubmitEnabled is true, GetInfoNodeText puts the info's state in
        /// front of every table node's text.
        /// </summary>
        bool _signV1Enabled;
        bool _infoSubmitEnabled;
        bool _cellAiAskEnabled;
        string _cellAiAskMenuTextFormat;
        /// <summary>
        /// Every service property below resolves through this container, so it must be set before
        /// any of them is read.
        /// </summary>
        SyroRex.Ioc.IContainer _container;

        TreeNode _centerFormOpenNode;

        #region Designer

        private System.Windows.Forms.ToolStrip WbsTool;
        private System.Windows.Forms.ToolStripButton ExpandButton;
        private System.Windows.Forms.ToolStripButton CollapseButton;
        private System.Windows.Forms.ToolStripButton UpButton;
        private System.Windows.Forms.ToolStripButton DownButton;
        private System.Windows.Forms.ToolStripButton LeftButton;
        private System.Windows.Forms.ToolStripButton RightButton;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator;
        private System.Windows.Forms.ToolStripButton ReloadButton;
        private System.Windows.Forms.Panel panel2;
        private MyTreeView WbsTreeView;
        private System.Windows.Forms.ImageList NodeImageList;
        private System.Windows.Forms.ContextMenuStrip NodeMenu;
        private System.Windows.Forms.ToolStripMenuItem CollectionMenu;
        private System.Windows.Forms.ToolStripMenuItem CreateBaoYanMenu;
        private System.Windows.Forms.ToolStripMenuItem CreateYuanShiMenu;
        private System.Windows.Forms.ToolStripMenuItem OutputMenuItem;
        private System.Windows.Forms.ToolStripSeparator Separator2;
        private System.Windows.Forms.ToolStripMenuItem RenameMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteMenu;
        private System.Windows.Forms.ToolStripMenuItem AddFoldersMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem QuickyCopyMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton OpenUnitProjectButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem CreateBaoYanOfFolderNodesMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteBaoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteBaoYanOfFolderNodesMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem CreateYuanOfFolderNodesMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteYuanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteYuanOfFolderNodesMenu;
        private System.Windows.Forms.ToolStripMenuItem MoreMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OutputPdfMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OutputExcelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeUnitProjectMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem CreateBaoYanOfSameLevelMenu;
        private System.Windows.Forms.ToolStripMenuItem CreateYuanOfSameLevelMenu;
        private System.Windows.Forms.ToolStripMenuItem AddLiToSpaceMenu;
        private System.Windows.Forms.ToolStripMenuItem InfoSubmitSignMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InfoSubmitFileMenuItem;

        #endregion Designer

        /// <summary>
        /// These properties call GetObject on each read instead of caching the result; _log also
        /// asks the factory for a new log each time.
        /// </summary>
        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }
        private IEventPublisher _eventPublisher { get { return _container.GetObject<IEventPublisher>(); } }
        private ILogFactory _logFactory { get { return _container.GetObject<ILogFactory>(); } }
        private ILog _log { get { return _container.GetObject<ILogFactory>().Create<WbsForm>(); } }
        private IWebViewFactory _webViewFactory { get { return _container.GetObject<IWebViewFactory>(); } }

        /// <summary>
        /// The root node's Tag is the UnitProjectModel itself. MoveToNode uses that Tag type to
        /// turn a move onto the root into a null parent id.
        /// </summary>
        TreeNode CreateUnitProjectTreeNode()
        {
            var node = new TreeNode();
            node.Tag = _currentUnitProject;
            node.Text = _currentUnitProject.Name;
            node.Name = "UnitProject";
            node.ImageKey = "Mb";
            node.SelectedImageKey = "Mb";
            return node;
        }

        /// <summary>
        /// Builds the label for a table node in up to four parts: an optional "[state] " prefix,
        /// then the template title with the info title in parentheses (for example "T(Info)"), or
        /// the bare info title when no template is found, and a printed suffix when Printed is set.
        /// A null info gives only the fixed not-found text.
        /// </summary>
        string GetInfoNodeText(InfoModel info)
        {
            StringBuilder sb = new StringBuilder();

            // The state prefix is added only when at least one of the two feature flags is on, and
            // never for a null info.
            if ((_signV1Enabled || _infoSubmitEnabled) && info != null)
            {
                sb.Append($"[{EnumUtils.GetDisplay(info.State)}] ");
            }
            if (info != null)
            {
                var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, Commands2.Mbs.GetUniteMbNodeCommand>(new Commands2.Mbs.GetUniteMbNodeCommand()
                {
                    OfficialMb = info.OfficialMb,
                    MbNodeId = info.MbNodeId,
                }, m => m.ReturnInfo);
                if (mb != null)
                {
                    sb.Append(mb.Title + "(" + info.Title + ")");
                }
                else
                {
                    // A null Title becomes an empty string, so the label never shows null.
                    sb.Append((info.Title ?? ""));
                }
                if (info.Printed)
                {
                    sb.Append("（已打印）");
                }
            }
            else
            {
                sb.Append("表格不存在");
            }

            return sb.ToString();
        }


        /// <summary>
        /// Turns one WbsModel into a TreeNode. Its Name comes from NodeNames.GetNode(Id) and its
        /// Tag is the model. Folders use their own name and the "Folder" image. Other nodes look up
        /// their info and take the label from GetInfoNodeText.
        /// </summary>
        TreeNode CreateWbsTreeNode(WbsModel wbsNode)
        {
            TreeNode node = new TreeNode();
            node.Name = NodeNames.GetNode(wbsNode.Id);
            node.Tag = wbsNode;
            if (wbsNode.IsFolder)
            {
                node.Text = wbsNode.Name;
                node.ImageKey = "Folder";
                node.SelectedImageKey = "Folder";
            }
            else
            {
                // For a non-folder node, InfoId must have a value, because .Value is read here.
                var info = _commandSender.SendAndGetResult<InfoModel, Commands2.InfoDatas.GetInfoCommand>(new Commands2.InfoDatas.GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value,
                }, m => m.ReturnInfo);
                string nodeText = GetInfoNodeText(info);
                string imageKey;
                if (info != null)
                {
                    // The template is looked up again here to pick the image. Its NodeType name is
                    // the image key, and Shi is the fallback when either the info or the template
                    // is missing.
                    var mb = _commandSender.SendAndGetResult<UniteMbNodeModel, Commands2.Mbs.GetUniteMbNodeCommand>(new Commands2.Mbs.GetUniteMbNodeCommand()
                    {
                        OfficialMb = info.OfficialMb,
                        MbNodeId = info.MbNodeId,
                    }, m => m.ReturnInfo);
                    if (mb != null)
                    {
                        imageKey = mb.NodeType.ToString();
                    }
                    else
                    {
                        imageKey = MbNodeType.Shi.ToString();
                    }
                }
                else
                {
                    imageKey = MbNodeType.Shi.ToString();
                }
                node.Text = nodeText;
                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
            }
            return node;
        }

        /// <summary>
        /// Builds the tree depth-first. It finds the children whose ParentId equals parent.Id,
        /// orders them by SortNo and then Id, and for each one adds the node, reports progress,
        /// then recurses. Models whose ParentId points at an id not in the list are never reached
        /// and get no node.
        /// </summary>
        void RecursionAddWbsNode(List<WbsModel> wbsNodes, TreeNode parentNode, WbsModel parent, XAction addOneReportAction)
        {
            var children = wbsNodes.XFindAll(m => m.ParentId == parent.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (var child in children)
            {
                var childNode = CreateWbsTreeNode(child);
                parentNode.Nodes.Add(childNode);
                addOneReportAction();
                RecursionAddWbsNode(wbsNodes, childNode, child, addOneReportAction);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree for _currentUnitProject. refreshData is passed on as MustRefresh
        /// to each load command.
        /// </summary>
        void ReloadNodes(bool refreshData = true)
        {
            if (_currentUnitProject == null)
            {
                throw new Utils.UnOpenUnitProjectException();
            }

            // Clears the pending cut and copy selections, since they hold node ids from the tree
            // that is about to be cleared.
            _cutedWbsNodeIds = null;
            _copyedWbsNodeIds = null;

            // Everything except OpenUnitProjectButton is disabled while loading, so the user can
            // still switch projects.
            this.Invoke(() =>
            {
                WbsTreeView.Nodes.Clear();
                WbsTool.Enabled = false;
                foreach (ToolStripItem item in WbsTool.Items)
                {
                    if (item != OpenUnitProjectButton)
                    {
                        item.Enabled = false;
                    }
                }
            });

            // The completed, error and cancel callbacks all call this action, so the toolbar is
            // re-enabled whatever the outcome of the load.
            XAction completedAction = () =>
            {
                this.Invoke(() =>
                {
                    WbsTool.Enabled = true;
                    foreach (ToolStripItem item in WbsTool.Items) item.Enabled = true;
                });
            };

            LoadingTaskForm.StartInline(panel2, "加载WBS工作目录", false, (progressReport, checkCancel, f) =>
            {
                progressReport.Invoke("请求数据");
                // Only the WBS list is used directly. The infos and links commands are sent for
                // the same project with the same refresh flag, and their results are not read
                // here.
                var wbsNodes = _commandSender.SendAndGetResult<List<WbsModel>, Commands2.InfoDatas.GetOrLoadWbsCommand>(new Commands2.InfoDatas.GetOrLoadWbsCommand()
                {
                    UnitProjectId = _currentUnitProject.Id,
                    MustRefresh = refreshData,
                }, m => m.ReturnList);
                _commandSender.Send(new Commands2.InfoDatas.GetOrLoadInfosCommand()
                {
                    UnitProjectId = _currentUnitProject.Id,
                    MustRefresh = refreshData,
                });
                _commandSender.Send(new Commands2.UnitProjectDatas.GetOrLoadLinksCommand()
                {
                    UnitProjectId = _currentUnitProject.Id,
                    MustRefresh = refreshData,
                });
                progressReport.Invoke("载入数据");

                // Counts nodes as they are added and reports progress as "done/total". For
                // example, after 3 of 40 models the report ends in "3/40". Models that are
                // unreachable from a root are not counted, so the last report can stay below
                // total.
                int addAmount = 0;
                int total = wbsNodes.Count;
                XAction addOneReportAction = () =>
                {
                    addAmount++;
                    progressReport.Invoke(string.Format("载入数据 {0}/{1}", addAmount, total));
                };

                // The whole tree is built inside one Invoke because it creates TreeNodes and adds
                // them to the TreeView control.
                this.Invoke(() =>
                {
                    var unitProjectNode = CreateUnitProjectTreeNode();

                    WbsTreeView.Nodes.Add(unitProjectNode);

                    #region foreach tree

                    // Roots are the models with no ParentId. They go under the project node in
                    // SortNo, then Id, order.
                    var rootNodes = wbsNodes.XFindAll(m => !m.ParentId.HasValue).OrderBy(m => m.SortNo, true, m => m.Id, true);

                    foreach (var rootNode2 in rootNodes)
                    {
                        var rootNode = CreateWbsTreeNode(rootNode2);
                        unitProjectNode.Nodes.Add(rootNode);

                        addOneReportAction();

                        //展开根节点
                        if (!unitProjectNode.IsExpanded)
                        {
                            unitProjectNode.Expand();
                        }

                        RecursionAddWbsNode(wbsNodes, rootNode, rootNode2, addOneReportAction);
                    }

                    #endregion
                    unitProjectNode.EnsureVisible();
                    // Nodes[0] is the project node just added, because the tree was cleared before
                    // loading.
                    WbsTreeView.SetCurrentNode(WbsTreeView.Nodes[0]);
                });
            }, completed: f =>
            {
                completedAction();
            }, error: (ex, f) =>
            {
                // Re-enables the toolbar before showing the error message, so the controls are
                // usable again once the dialog closes.
                completedAction();
                this.Invoke(() =>
                {
                    MessageBoxDialog.Show(this, ex.Message, "错误提示", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Warning);
                });
            }, cancel: f =>
            {
                completedAction();
            }, log: _log);
        }

        /// <summary>
        /// Rejects a null project with ArgumentOutOfRangeException. It stores the project before
        /// ReloadNodes, which reads it, and publishes OpenUnitProjectEvent with the project's id
        /// and name after ReloadNodes returns.
        /// </summary>
        void OpenUnitProject(UnitProjectModel unitProject)
        {
            if (unitProject == null) throw new ArgumentOutOfRangeException(nameof(unitProject));
            _currentUnitProject = unitProject;
            ReloadNodes(refreshData: true);
            _eventPublisher.Publish(new Events2.Commons.OpenUnitProjectEvent()
            {
                DateTime = DateTime.Now,
                UnitProjectId = unitProject.Id,
                UnitProjectName = unitProject.Name,
            });
        }

        byte[] GetFileData(long infoId, InfoCellFileType cellFileType)
        {
            return _commandSender.SendAndGetResult<byte[], Commands2.InfoDatas.GetInfoCellDataCommand>(new Commands2.InfoDatas.GetInfoCellDataCommand()
            {
                InfoId = infoId,
                CellFileType = cellFileType,
            }, m => m.ReturnCellData);
        }
        /// <summary>
        /// Loads the BaoYan, Table or YuanShi cell data of an info and returns its content after
        /// the serial number has been filled. Any other cell type, or missing data, returns null.
        /// </summary>
        byte[] RefreshBeforeOpenNode(InfoModel currentNode, InfoCellFileType cellType)
        {
            byte[] data = null;
            switch (cellType)
            {
                case InfoCellFileType.BaoYan:
                    data = GetFileData(currentNode.Id, InfoCellFileType.BaoYan);
                    break;
                case InfoCellFileType.Table:
                    data = GetFileData(currentNode.Id, InfoCellFileType.Table);
                    break;
                case InfoCellFileType.YuanShi:
                    data = GetFileData(currentNode.Id, InfoCellFileType.YuanShi);
                    break;
            }
            if (data == null) return null;
            var cell = data.GetCell();
            var setting = _commandSender.SendAndGetResult<Commands.AppSettings.GetSettingsCommand.Setting, Commands.AppSettings.GetSettingsCommand>(new Commands.AppSettings.GetSettingsCommand(), m => m.ReturnSetting);
            // With AutoFillTableNumber on, the info's SerialNumber is written into the cell.
            // Otherwise the command is still sent, but with a null SerialNumber.
            if (setting.AutoFillTableNumber)
            {
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = (int?)currentNode.SerialNumber,
                });
            }
            else
            {
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = null,
                });
            }
            // The content is read before Release, because the cell object is released straight
            // afterwards.
            var s = cell.GetContent();
            cell.Release();
            return s;
        }

        /// <summary>
        /// Only the Submitting and Submitted states count as submitted.
        /// </summary>
        bool IsSubmit(InfoState state)
        {
            if (state == InfoState.Submitting || state == InfoState.Submitted) return true;
            return false;
        }

        /// <summary>
        /// Makes this form's parent control the active control of its parent form, on the UI
        /// thread.
        /// </summary>
        void SetCurrentFormActive()
        {
            this.Invoke(() =>
            {
                this.ParentForm.ActiveControl = this.Parent;
            });
        }

        /// <summary>
        /// Swaps the node with its previous sibling. PrevNode must not be null. For example, if the
        /// current SortNo is 5 and the previous one is 3, the server is sent prev→5 and current→3.
        /// </summary>
        void MoveUpWbsNode(TreeNode currentNode)
        {
            var prevWbsNode = currentNode.PrevNode.Tag as WbsModel;
            var currentWbsNode = currentNode.Tag as WbsModel;

            ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
            {
                _commandSender.Send(new Commands.Apis.Wbs.UpdateSortNosCommand()
                {
                    UnitProjectId = _currentUnitProject.Id,
                    IdAndSortNos = new Dictionary<long, int>()
                        .AddItem(prevWbsNode.Id, currentWbsNode.SortNo)
                        .AddItem(currentWbsNode.Id, prevWbsNode.SortNo)
                        .ToDictionary(),
                });
                // The local models are swapped only after Send returns. If Send throws, the local
                // sort numbers and the tree stay as they were.
                int b = currentWbsNode.SortNo;
                currentWbsNode.SortNo = prevWbsNode.SortNo;
                prevWbsNode.SortNo = b;
                this.Invoke(() =>
                {
                    GarroRa.Utils.TreeNodeUtils.MoveUp(currentNode);
                });
            });
        }

        /// <summary>
        /// Moves a node under toNode. A WbsModel target gives its Id as the new parent. The project
        /// root gives null, which makes the node top-level. Any other Tag throws before anything is
        /// sent.
        /// </summary>
        void MoveToNode(TreeNode currentNode, TreeNode toNode)
        {
            long? toNodeId;
            if (toNode.Tag is WbsModel)
            {
                toNodeId = ((WbsModel)toNode.Tag).Id;
            }
            else if (toNode.Tag is UnitProjectModel)
            {
                toNodeId = null;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(toNode));
            }

            var currentWbsNode = currentNode.Tag as WbsModel;
            ProgressTaskForm.Start("节点移动", false, (progressReport, checkCancel, f) =>
            {
                var newSortNos = _commandSender.SendAndGetResult<Dictionary<long, int>, Commands.Apis.Wbs.UpdateParentCommand>(new Commands.Apis.Wbs.UpdateParentCommand()
                {
                    UnitProjectId = _currentUnitProject.Id,
                    ToParentId = toNodeId,
                    Ids = new List<long>() { currentWbsNode.Id },
                }, m => m.ReturnNewSortNos);
                // The server may return new sort numbers. SortNo changes only if the returned
                // dictionary exists and holds this node's id; otherwise the old value is kept.
                if (newSortNos?.ContainsKey(currentWbsNode.Id) ?? false)
                {
                    currentWbsNode.SortNo = newSortNos[currentWbsNode.Id];
                }
                currentWbsNode.ParentId = toNodeId;
                this.Invoke(() =>
                {
                    // The TreeNode is detached and appended to the end of toNode's children, which
                    // is then expanded so the moved node can be selected.
                    currentNode.Remove();
                    toNode.Nodes.Add(currentNode);
                    if (!toNode.IsExpanded) toNode.Expand();
                    WbsTreeView.SetCurrentNode(currentNode);
                });
            });

        }

        /// <summary>
        /// Passes the current project id through to the shared helper, so a project must be open.
        /// </summary>
        void CellFillDefaultInfo(AxCELL50LibU.AxCell cell, bool fillAll)
        {
            GarroRa.Utils.InfoCellUtils.CellFillDefaultInfo(_commandSender, _currentUnitProject.Id, cell, fillAll);
        }

        /// <summary>
        /// Link content is keyed by the current project id together with linkId, and
        /// SaveLinkContent writes to the same key.
        /// </summary>
        string GetLinkContent(string linkId)
        {
            return _commandSender.SendAndGetResult<string, Commands2.UnitProjectDatas.GetLinkContentCommand>(new Commands2.UnitProjectDatas.GetLinkContentCommand()
            {
                UnitProjectId = _currentUnitProject.Id,
                LinkId = linkId,
            }, m => m.ReturnContent);
        }

        void SaveLinkContent(string linkId, string linkContent)
        {
            _commandSender.Send(new Commands2.UnitProjectDatas.SaveLinkCommand()
            {
                UnitProjectId = _currentUnitProject.Id,
                LinkId = linkId,
                Content = linkContent,
            });
        }

        /// <summary>
        /// Returns true when parentNode is any ancestor of node, walking up one Parent at a time.
        /// For example, with A&gt;B&gt;C, CheckParentNode(C, A) finds C.Parent is B, recurses on B,
        /// and B.Parent is A, so it returns true. The node itself does not count, the walk returns
        /// false when it reaches the top, and a null parentNode throws.
        /// </summary>
        bool CheckParentNode(TreeNode node, TreeNode parentNode)
        {
            if (parentNode == null) throw new ArgumentNullException(nameof(parentNode));
            if (node.Parent == parentNode)
            {
                return true;
            }
            else
            {
                if (node.Parent == null) return false;
                return CheckParentNode(node.Parent, parentNode);
            }
        }

        /// <summary>
        /// Asks for the center page URL and opens it as a page whose script object is bound to this
        /// form's sender, publisher and the form itself, then publishes ShowTableEvent.
        /// </summary>
        void ShowCenterPage()
        {
            var url = _commandSender.SendAndGetResult<string, Commands.PageUrls.GetCenterPageCommand>(new Commands.PageUrls.GetCenterPageCommand(), m => m.ReturnUrl);
            _commandSender.Send(new WelvoZo.Commands.CenterForms.OpenInfoCommand()
            {
                Infos = new List<WelvoZo.Commands.CenterForms.OpenInfoCommand.InfoModel>()
                {
                    new WelvoZo.Commands.CenterForms.OpenInfoCommand.PageInfoModel()
                    {
                        Title = "云上资料",
                        Url = url,
                        WebBrowserScriptObject = new Utils.CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this),
                        WebViewFactory = this._webViewFactory,
                    }
                },
            });
            _eventPublisher.Publish(new Events2.Commons.ShowTableEvent()
            {
                DateTime = DateTime.Now,
            });
        }
    }
}
