/*
 * A WinForms form that is wired to a command and event bus. The part shown opens and closes a unit
 * project and turns infos, folders and info packages into tree nodes. OpenUnitProject always calls
 * CloseUnitProjectIf first, then records the new project and reads its permission. It loads infos,
 * folders, packages and links inside a LoadingTaskForm, publishes OpenUnitProjectEvent, and then
 * re-enables the toolbar. The node builders share the fields _signV1Enabled and
 * _infoSubmitEnabled, which decide whether a state prefix appears in info node text. Each node's
 * Tag holds its model, and its Name is a prefixed id key.
 */
using AxCELL50LibU;

using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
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
using GarroRa.Forms.Wbs1;
using GarroRa.Forms2.Common;
using GarroRa.Models;

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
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
        private UnitProjectModel _initUnitProject;
        private long _projectId;
        // The unit project that is currently open. A null value means no project is open:
        // CloseUnitProjectIf returns early on null, and it sets the field back to null when it has
        // finished.
        private UnitProjectModel _unitProject;
        int _trialTimes;

        #region 展示模式下的初始化变量 由form创建时确定
        //展示模式下的模板节点
        private UniteMbNodeModel _currentMbNode;
        //展示模式下的分项节点
        private TablePackageModel _currentTablePackage;
        //展示模式下的分项节点对应的模板节点
        private UniteMbNodeModel _currentTablePackageMbNode;

        // When this is non-null, closing the project first sends CloseInfoCommand so that the info
        // opened from a tree node is closed as well.
        private TreeNode _centerFormOpenNode;
        private XAction<AxCell, bool> _cellFillProjectDefaultSettingAction;

        //签章v1可用
        private bool _signV1Enabled;
        //签章提交可用
        private bool _infoSubmitEnabled;

        //ai询问可用
        private bool _cellAiAskEnabled;
        private string _cellAiAskMenuTextFormat;

        //如果这个可用，则在Cell中各种设置可用
        private bool _cellSettingEnabled;

        private bool _structedExportEnabled;
        #endregion

        // These properties resolve their service from the container on every access rather than
        // caching it. _container must therefore be set before any of them is read. _log also asks
        // the factory for a new logger on each use.
        private IContainer _container;

        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        private ILogFactory _logFactory => _container.GetObject<ILogFactory>();
        private ILog _log => _logFactory.Create<UnitProjectForm>();
        private IWebViewFactory _webViewFactory => _container.GetObject<IWebViewFactory>();

        private SearchPackagePartDialog _searchForm;
        private WbsNodeSelectorForm _wbs1NodeSelectorForm;
        private bool _wbs1Enabled;
        private WebSocketServer _webSocketServer;
        private const string TestSendMessage = "test";
        private const string TestReceiveMessage = "test";

        // InfoTreeView and PackageTreeView are the two trees that CloseUnitProjectIf clears and
        // hides. The toolbar buttons listed below are the ones it disables and OpenUnitProject
        // re-enables.
        private MyTreeView InfoTreeView;
        private ContextMenuStrip InfoMenu;
        private ToolStripMenuItem CreateTableMenu;
        private ToolStripMenuItem CopyTableMenu;
        private ToolStripMenuItem RenameMenu;
        private ToolStripMenuItem DeleteMenu;
        private ImageList InfoTreeViewImageList;
        private Panel TopPanel;
        private ToolStripMenuItem CollectionMenu;
        private ToolStripMenuItem BaoYanMenu;
        private ToolStripMenuItem InfoMenuBaoSelectedNodes;
        private ToolStripMenuItem InfoMenuBaoSameLevelNodes;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem InfoDeleteBaoMenuItem;
        private ToolStripMenuItem InfoDeleteSameLevelBaoMenuItem;
        private ToolStripMenuItem YuanShiMenu;
        private ToolStripMenuItem HiddenEngineeringMenu;
        private ToolStripMenuItem HiddenEngineeringCreateMenuItem;
        private ToolStripMenuItem HiddenEngineeringRefreshMenuItem;
        private ToolStripMenuItem HiddenEngineeringClearMenuItem;
        private ToolStripMenuItem InfoMenuYuanSelectedNodes;
        private ToolStripMenuItem InfoMenuYuanSameLevelNodes;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem InfoDeleteYuanMenuItem;
        private ToolStripMenuItem InfoDeleteSameLevelYuanMenuItem;
        private MyTreeView PackageTreeView;
        private ContextMenuStrip PackageMenu;
        private ToolStripMenuItem PackageCopyMenuItem;
        private ImageList MBTreeViewNodeImageList;
        private ToolStripMenuItem PackageBaoMenuItem;
        private ToolStripMenuItem PackageBaoBuildMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem PackageDeleteBaoMenuItem;
        private ToolStripMenuItem PackageYuanMenuItem;
        private ToolStripMenuItem PackageYuanBuildMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem PackageDeleteYuanMenuItem;
        private ToolStripMenuItem PackageRenameMenuItem;
        private ToolStripMenuItem PackageDeleteMenuItem;
        private ToolStripMenuItem PackageCollectMenuItem;
        private ToolStrip TopTool;
        private ToolStripButton SwitchUnitProjectToolButton;
        private ToolStripButton AddInfoToolButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton AddPackageToolButton;
        private ToolStripButton RefreshToolButton;
        private ToolStripButton AddFolderToolButton;
        private ToolStripMenuItem MoveInfoToolMenu;
        private ToolStripMenuItem PackageRemoveItemToolMenu;
        private ToolStripMenuItem InfoNumberMenuItem;
        private ToolStripMenuItem AdjustSortMenuItem;
        private ToolStripMenuItem PackagePrintMenuItem;
        private ToolStripMenuItem PackageLoadPreInspectionMenuItem;
        private ToolStripMenuItem CopyToUnitProjectMenuItem;
        private ToolStripMenuItem PackageReNumberMenuItem;
        private ToolStripMenuItem ReplaceTextMenuItem;
        private ToolStripMenuItem PackageReplaceTextMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem SetDateMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem PackageSetDateMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem InfoSubmitSignatureMenuItem;
        private ToolStripMenuItem OutputPdfMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem InfoSignatureSettingMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem PackageSignatureSettingMenuItem;
        private ToolStripMenuItem PackageSubmitSignatureMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem PackageSetPlannedCompletionDateMenuItem;
        private ToolStripMenuItem CheckPackageUpdateOrNotAndUpdateToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem GenerateSameLevelBydToolStripMenuItem;
        private ProgressBar AddingProgressBar;
        private ToolStripMenuItem UploadSpaceLiMenuItem;
        private ToolStripMenuItem ExpandNodeToolStripMenuItem;
        private ToolStripMenuItem CollapseNodeToolStripMenuItem;
        private ToolStripMenuItem ExpandNodeAllToolStripMenuItem;
        private ToolStripMenuItem CollapseNodeAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem PackageUploadSpaceLiMenuItem;
        private ToolStripMenuItem PackageCopyToUnitProjectMenuItem;
        private ToolStripMenuItem OutputXmlMenuItem;
        private ToolStripMenuItem OutputExcelMenuItem;
        private ToolStripMenuItem OutputExcelSingleMenuItem;
        private ToolStripMenuItem OutputExcelSameLevelMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem PackageOutputPdfMenuItem;
        private ToolStripMenuItem PackageOutputXmlMenuItem;
        private ToolStripMenuItem PackageOutputExcelMenuItem;
        private ToolStripMenuItem PackageOutputExcelSingleMenuItem;
        private ToolStripMenuItem PackageOutputExcelSameLevelMenuItem;
        private ToolStripMenuItem PackageAdjustSortMenuItem;
        private ToolStripMenuItem InfoSubmitSignMenuItem;
        private ToolStripMenuItem PackageSubmitSignMenuItem;
        private ToolStripButton SearchPackagePartButton;
        private ToolStripMenuItem InfoSubmitFileMenuItem;
        private ToolStripMenuItem PackageSubmitFileMenuItem;
        private ToolStripMenuItem HandleMenu;
        private ToolStripMenuItem Wbs1PackageCopyMenuItem;

        // Resets the form to its no-project state: it closes any open info, empties and hides both
        // trees, and disables the add, refresh, folder and search buttons. Calling it when nothing
        // is open does nothing.
        private void CloseUnitProjectIf()
        {
            if (_unitProject == null)
            {
                return;
            }

            if (_centerFormOpenNode != null)
            {
                _commandSender.Send(new CloseInfoCommand());
            }

            // All tree and button changes are made inside one Invoke call, so the trees are
            // cleared and the buttons are disabled as a single step.
            this.Invoke(() =>
            {
                InfoTreeView.Nodes.Clear();
                InfoTreeView.Visible = false;
                PackageTreeView.Nodes.Clear();
                PackageTreeView.Visible = false;

                AddInfoToolButton.Enabled = false;
                AddPackageToolButton.Enabled = false;
                RefreshToolButton.Enabled = false;
                AddFolderToolButton.Enabled = false;
                SearchPackagePartButton.Enabled = false;
            });
            // _unitProject is cleared only after the UI reset. A second call therefore returns at
            // the null check instead of sending CloseInfoCommand again.
            _unitProject = null;
        }
        // Opens a unit project. refreshUnitProjectLinks is passed as MustRefresh for the links
        // load only; infos and folders are always loaded with MustRefresh = true.
        private void OpenUnitProject(UnitProjectModel unitProject, bool refreshUnitProjectLinks = true)
        {
            // This must run before _unitProject is assigned. CloseUnitProjectIf checks that field,
            // so assigning first would make it tear down the new project instead of the old one.
            CloseUnitProjectIf();
            _unitProject = unitProject;

            // The permission is read once, before loading starts, and the completion closure
            // captures it. A permission change during the load is not picked up until the project
            // is opened again.
            var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);

            // Every callback passed to StartInline after the work lambda calls this action. The
            // toolbar is therefore re-enabled whichever of them the loading form invokes, so a
            // failed load still leaves usable buttons.
            XAction completedActin = () =>
            {
                this.Invoke(() =>
                {
                    AddInfoToolButton.Enabled = true;
                    AddPackageToolButton.Enabled = true;
                    RefreshToolButton.Enabled = true;
                    AddFolderToolButton.Enabled = true;
                    SearchPackagePartButton.Enabled = true;
                    // Read-only mode turns off only the three add buttons. Refresh and search stay
                    // enabled, so a read-only project can still be browsed and reloaded.
                    if (unitProjectPermission.ReadOnly)
                    {
                        AddInfoToolButton.Enabled=false;
                        AddPackageToolButton.Enabled = false;
                        AddFolderToolButton.Enabled = false;
                    }
                });
            };
            // The work lambda is the only place the project's data is loaded. Its order is infos,
            // folders, packages, links, and then the open event.
            LoadingTaskForm.StartInline(this, "打开单位工程",
                false,
                (progressReport, checkCancel, form2) =>
                {
                    // Progress is reported with null both before the loads and after the event is
                    // published.
                    progressReport(null);
                    //加载infos
                    var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
                        new GetOrLoadInfosCommand() { UnitProjectId = unitProject.Id, MustRefresh = true }, m => m.ReturnInfos);
                    var folders = _commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(
                        new GetOrLoadFoldersCommand() { UnitProjectId = unitProject.Id, MustRefresh = true }, m => m.ReturnFolders);
                    // The packages load sets no MustRefresh, unlike the infos, folders and links
                    // loads.
                    var packages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(
                        new GetOrLoadPackagesCommand() { UnitProjectId = unitProject.Id }, m => m.ReturnPackages);
                    _commandSender.Send(new GetOrLoadLinksCommand() { UnitProjectId = unitProject.Id, MustRefresh = refreshUnitProjectLinks });
                    // The event is published only after all four loads have returned, so handlers
                    // can read the loaded data. The class itself implements
                    // IEventHandler<OpenUnitProjectEvent>.
                    _eventPublisher.Publish(new OpenUnitProjectEvent()
                    {
                        DateTime = DateTime.Now,
                        UnitProjectId = unitProject.Id,
                        UnitProjectName = unitProject.Name
                    });
                    progressReport(null);
                },
                _ => { completedActin(); },
                (e, f) => { completedActin(); },
                _ => { completedActin(); },
                _log
            );

        }

        // For nodes whose Tag is an InfoModel, this pads the text on the left with 3 spaces per
        // counted flag. Only HasAttachment is counted, so the padding is 0 or 3 spaces. For
        // example, "A1" with an attachment becomes "   A1" (length 2 padded to 5). Nodes with any
        // other Tag are left unchanged.
        private void AdjustNodeText(TreeNode node)
        {
            if (node.Tag is InfoModel info)
            {
                var showNumber = 0;
                if (info.HasAttachment)
                {
                    showNumber++;
                }
                node.Text = node.Text.PadLeft(node.Text.Length + 3 * showNumber);
            }
        }

        // Node keys carry a type prefix, for example "info_42", "folder_42" and "p_42". An info, a
        // folder and a package that share id 42 therefore still get different Names in the trees.
        private string GetInfoNodeId(long infoId)
        {
            return $"info_{infoId}";
        }

        private string GetFolderNodeId(long folderId)
        {
            return $"folder_{folderId}";
        }

        // Builds an info node for the non-package view: its text has no template title, it uses
        // the "Table2" image, and it gets the attachment padding.
        private TreeNode MappingInfoNode(InfoModel info)
        {
            TreeNode treeNode = new TreeNode();
            treeNode.Text = GetInfoNodeText(info, false);
            treeNode.Name = GetInfoNodeId(info.Id);
            treeNode.Tag = info;
            treeNode.ImageKey = "Table2";
            treeNode.SelectedImageKey = "Table2";
            AdjustNodeText(treeNode);
            return treeNode;
        }

        // Folder nodes use the plain folder name and the "Node" image, and they receive no
        // padding.
        private TreeNode MappingFolderNode(FolderModel folder)
        {
            TreeNode treeNode = new TreeNode();
            treeNode.Text = folder.Name;
            treeNode.Name = GetFolderNodeId(folder.Id);
            treeNode.Tag = folder;
            treeNode.ImageKey = "Node";
            treeNode.SelectedImageKey = "Node";
            return treeNode;
        }

        private string GetInfoPackageNodeId(long infoPackageId)
        {
            return "p_" + infoPackageId.ToString();
        }

        // A null or empty nodeTitle falls back to package.Name, so callers only pass a title when
        // they want to override the name.
        private TreeNode MappingPackageNode(InfoPackageModel package, string nodeTitle = null)
        {
            if (string.IsNullOrEmpty(nodeTitle))
            {
                nodeTitle = package.Name;
            }
            TreeNode treeNode = new TreeNode();
            treeNode.Text = nodeTitle;
            treeNode.Name = GetInfoPackageNodeId(package.Id);
            treeNode.Tag = package;
            treeNode.ImageKey = "Folder";
            treeNode.SelectedImageKey = "Folder";
            return treeNode;
        }

        // Builds an info node for the package view. The image key is the name of the template
        // node's MbNodeType, so the ImageList needs a key for each MbNodeType name that can occur.
        // If the lookup returns null, the type falls back to MbNodeType.Shi.
        private TreeNode MappingPackageViewModeInfoNode(InfoModel info)
        {
            var mbNodeId = info.MbNodeId;
            var official = info.OfficialMb;
            var unintMbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand() { MbNodeId = mbNodeId, OfficialMb = official }, m => m.ReturnInfo);
            var nodeType = unintMbNode?.NodeType ?? MbNodeType.Shi;
            TreeNode treeNode = new TreeNode();
            // GetInfoNodeText(info, true) sends the same GetUniteMbNodeCommand again, so this
            // method looks up the template node twice.
            treeNode.Text = GetInfoNodeText(info, true);
            treeNode.Name = GetInfoNodeId(info.Id);
            treeNode.Tag = info;
            treeNode.ImageKey = nodeType.ToString();
            treeNode.SelectedImageKey = nodeType.ToString();
            var showNumber = 0;

            if (info.HasAttachment)
            {
                showNumber++;
            }
            // This is the same padding that AdjustNodeText applies, written inline here because
            // the Tag here is always an InfoModel.
            treeNode.Text = treeNode.Text.PadLeft(treeNode.Text.Length + 3 * showNumber);
            return treeNode;
        }

        // Builds info node text in up to three parts: a "[state] " prefix when either signing flag
        // is on, then the title, then "（已打印）" when Printed is set. For example, with both flags
        // off, template title "Wall", info title "A1" and Printed true, it gives "Wall(A1)（已打印）".
        private string GetInfoNodeText(InfoModel info, bool showMbNodeTitle)
        {
            var sb = new StringBuilder();
            if (_signV1Enabled || _infoSubmitEnabled)
            {
                sb.Append("[" + EnumUtils.GetDisplay(info.State) + "] ");
            }
            if (showMbNodeTitle)
            {
                var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand() { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);
                var mbTitle = mbNode?.Title;
                // When no template node is found, mbTitle is null and the concatenation yields
                // just "(A1)".
                sb.Append(mbTitle + "(" + info.Title + ")");
            }
            else
            {
                sb.Append(info.Title);
            }
            if (info.Printed)
            {
                sb.Append("（已打印）");
            }
            return sb.ToString();
        }

        // Rebuilds the text from the model each time rather than editing the old text. The left
        // padding is therefore applied afresh and does not build up over repeated updates.
        private void ChangePackageViewModelInfoNodeText(TreeNode node,InfoModel info)
        {
            node.Text = GetInfoNodeText(info, true);
            AdjustNodeText(node);
        }
    }
}
