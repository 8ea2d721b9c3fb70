using Newtonsoft.Json;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.Mains;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    /// <summary>
    /// 模板树窗体：构造、数据字段、设计器连接的事件，以及窗体处理的命令和事件
    /// </summary>
    public partial class MbForm
        : ICommandHandler<OpenOnlyOnceTableCommand>
        , ICommandHandler<ShowTableCommand>
        , ICommandHandler<ShowMbInfoPanelCommand>
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 官方模板、官方模板节点、自建模板节点、报验单模板节点：由 ReloadMbs 加载
        /// </summary>
        private List<MbModel> _mbs = new List<MbModel>();
        private List<MbNodeModel> _nodes = new List<MbNodeModel>();
        private List<SelfMbNodeModel> _selfNodes = new List<SelfMbNodeModel>();
        private List<BaoYanDanModel> _baoYanDanNodes = new List<BaoYanDanModel>();

        /// <summary>
        /// 各模板根节点下选中节点时执行的方法（BuildMbTreeView 登记）
        /// </summary>
        private Dictionary<TreeNode, Action<TreeNode>> _rootNodeClickActions = new Dictionary<TreeNode, Action<TreeNode>>();

        /// <summary>
        /// 是否显示“已做”模板树
        /// </summary>
        private bool _hasTableMode = false;

        /// <summary>
        /// 树节点的图标类型
        /// </summary>
        private enum ModelType
        {
            Mb,
        }

        /// <summary>
        /// 服务从 AppContext 的容器取得；cellSettingEnabled 为表格设置是否可用，
        /// cellAiAskEnabled、cellAiAskMenuTextFormat 为模板表格上的 AI 提问菜单
        /// </summary>
        public MbForm(bool cellSettingEnabled, bool cellAiAskEnabled, string cellAiAskMenuTextFormat)
        {
            _container = SyroRex.AppContext.Container;
            _cellSettingEnabled = cellSettingEnabled;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            InitializeComponent();
            // “已做”模板树在打开前收起
            MBSplitContainer.Panel2Collapsed = true;
        }

        #region 模板树构建
        /// <summary>
        /// 重建一个模板根节点：清空其子节点，图标为 imageKey，登记在其下选中节点时执行的 nodeClickAction。
        /// mbs 为将要放到根节点下的模板，没有模板时根节点收起。
        /// </summary>
        private void BuildMbTreeView(string imageKey, TreeNode rootNode, Action<TreeNode> nodeClickAction, List<MbModel> mbs)
        {
            rootNode.Nodes.Clear();
            rootNode.ImageKey = imageKey;
            rootNode.SelectedImageKey = imageKey;
            _rootNodeClickActions[rootNode] = nodeClickAction;
            if (!(mbs?.Count > 0))
            {
                rootNode.Collapse();
            }
        }

        /// <summary>
        /// 取得或新建官方模板根节点下“省份+专业”的分类节点
        /// </summary>
        private TreeNode BuildOrGetOfficeModelTreeNode(ProvinceWithAll province, ProfessionWithAll profession)
        {
            return BuildOrGetModelTreeNode(_officeRootTreeNode, province, profession);
        }

        /// <summary>
        /// 取得或新建“已做”官方模板根节点下“省份+专业”的分类节点
        /// </summary>
        private TreeNode BuildOrGetOfficeHasTableModelTreeNode(ProvinceWithAll province, ProfessionWithAll profession)
        {
            return BuildOrGetModelTreeNode(_officeHasTableRootTreeNode, province, profession);
        }

        /// <summary>
        /// 分类节点按显示文字（省份+专业）查找，同一根节点下不重复
        /// </summary>
        private TreeNode BuildOrGetModelTreeNode(TreeNode rootNode, ProvinceWithAll province, ProfessionWithAll profession)
        {
            var typeNode = CreateMbTypeNode(province, profession);
            foreach (TreeNode node in rootNode.Nodes)
            {
                if (node.Tag == null && node.Text == typeNode.Text)
                {
                    return node;
                }
            }
            rootNode.Nodes.Add(typeNode);
            return typeNode;
        }

        /// <summary>
        /// 在分类节点下加入模板节点（图标为 imageKey）和它的节点树
        /// </summary>
        private void BuildMbTreeNode(string imageKey, ProvinceWithAll province, ProfessionWithAll profession, MbModel mb, List<MbNodeModel> nodes)
        {
            var typeNode = BuildOrGetOfficeModelTreeNode(province, profession);
            var mbTreeNode = MappingMbTreeNode(mb);
            mbTreeNode.ImageKey = imageKey;
            mbTreeNode.SelectedImageKey = imageKey;
            typeNode.Nodes.Add(mbTreeNode);
            BindMbTreeView(mbTreeNode, nodes ?? new List<MbNodeModel>(), (current, total) => true);
        }

        /// <summary>
        /// 复制节点的文字、名称、数据和图标，不含子节点
        /// </summary>
        private TreeNode CloneNodeWithoutChildren(TreeNode source)
        {
            return new TreeNode(source.Text)
            {
                Name = source.Name,
                Tag = source.Tag,
                ImageKey = source.ImageKey,
                SelectedImageKey = source.SelectedImageKey,
            };
        }

        /// <summary>
        /// 官方模板树中选中节点：打开节点内容
        /// </summary>
        private void OnReloadOfficeMbTreeNoteClick(TreeNode node)
        {
            OpenNodeContent(node);
        }

        /// <summary>
        /// “已做”模板树中选中节点：在模板树中选中同名的节点（由模板树打开内容）
        /// </summary>
        private void OnMbForHasTableTreeViewItemClick(TreeNode node)
        {
            var nodes = MbTreeView.Nodes.Find(node.Name, true);
            if (nodes.Length > 0 && nodes[0].Tag != null)
            {
                if (MbTreeView.CurrentNode != nodes[0])
                {
                    MbTreeView.SetCurrentNode(nodes[0], true);
                }
            }
            else
            {
                OpenNodeContent(node);
            }
        }
        #endregion

        #region 新建表格
        /// <summary>
        /// 以节点的模板新建表格：需要打开的单位工程和编辑权限；只有表格节点可以新建
        /// </summary>
        private void AddTable(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            if (!_unitProjectId.HasValue)
            {
                throw new UnOpenUnitProjectException();
            }
            var permission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProjectId.Value }, m => m.ReturnPermission);
            if (permission.ReadOnly)
            {
                return;
            }
            var uniteMbNode = GetUniteMbNode(node);
            if (uniteMbNode == null || uniteMbNode.NodeType == MbNodeType.Folder)
            {
                return;
            }
            // 新建表格按当前模板节点进行，先让单位工程窗体知道当前节点
            _eventPublisher.Publish(new ChangeMbNodeEvent() { DateTime = DateTime.Now, Node = uniteMbNode });
            _commandSender.Send(new ShowAddTableCommand());
            // 双击会同时展开或折叠节点，下一次展开折叠取消一次
            _stopCurrentMBNodeCollapseOrExpandOnce = true;
        }

        /// <summary>
        /// 官方或自建模板节点的统一模型，其它节点为 null
        /// </summary>
        private UniteMbNodeModel GetUniteMbNode(TreeNode node)
        {
            if (node?.Tag is MbNodeModel)
            {
                return UniteMbNodeModel.FromOfficialMbNode((MbNodeModel)node.Tag);
            }
            if (node?.Tag is SelfMbNodeModel)
            {
                return UniteMbNodeModel.FromSelfMbNode((SelfMbNodeModel)node.Tag);
            }
            return null;
        }
        #endregion

        #region 已做模板
        private void OpenHasTable()
        {
            _hasTableMode = true;
            _fillType = FillType.HadTable;
            _commandSender.Send(new ShowHasTableCommand() { HasTable = true, IsMbMode = true });
            MBSplitContainer.Panel2Collapsed = false;
            HadTableToolButton.Text = "关闭已做";
            MBSplitContainer.SplitterDistance = (MBSplitContainer.Width - MBSplitContainer.SplitterWidth) / 2;
            ReloadHasTable();
        }

        private void CloseHasTable()
        {
            _hasTableMode = false;
            _fillType = FillType.All;
            _commandSender.Send(new ShowHasTableCommand() { HasTable = false, IsMbMode = true });
            MBSplitContainer.Panel2Collapsed = true;
            HadTableToolButton.Text = "已做";
        }

        private void ReloadHasTable()
        {
            _selfHasTableRootTreeNode.Nodes.Clear();
            LoadingTaskForm.StartInline(MBSplitContainer.Panel2, "加载已做模板", false, (progressReport, checkCancel, f) =>
            {
                ReloadHasTableMbs(checkCancel);
            }, null, null, null, _log);
        }
        #endregion

        #region 模板树json
        /// <summary>
        /// 当前工程和单位工程的模板目录树
        /// </summary>
        private ProjectTree GetProjectTree()
        {
            var project = _commandSender.SendAndGetResult(new GetProjectCommand(), m => m.ReturnProject);
            var unitProject = _commandSender.SendAndGetResult(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            var engineering = new Engineering()
            {
                engineeringId = unitProject?.Id.ToString(),
                engineeringName = unitProject?.Name,
            };
            int index = 0;
            foreach (TreeNode rootNode in MbTreeView.Nodes)
            {
                TraverseTreeNodes(rootNode, engineering.tree, ref index);
            }
            var projectTree = new ProjectTree()
            {
                projectId = project?.Id.ToString(),
                projectName = project?.Name,
            };
            projectTree.engineering.Add(engineering);
            return projectTree;
        }

        /// <summary>
        /// 把模板目录树存为 json 文件
        /// </summary>
        private void SaveProjectTreeJson(string fileName)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "json文件|*.json";
                dialog.FileName = fileName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, JsonConvert.SerializeObject(GetProjectTree(), Formatting.Indented));
                }
            }
        }
        #endregion

        #region 设计器连接的事件
        private void MBMenu_Opening(object sender, CancelEventArgs e)
        {
            var treeView = (sender as ContextMenuStrip)?.SourceControl as SyroRex.WinForm.UserControls.MyTreeView ?? MbTreeView;
            var node = treeView.CurrentNode;
            if (node == null)
            {
                e.Cancel = true;
                return;
            }
            var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            var allowEdit = false;
            if (_unitProjectId.HasValue)
            {
                allowEdit = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProjectId.Value }, m => m.ReturnPermission)?.AllowEdit == true;
            }
            var isTable = GetUniteMbNode(node) != null && GetUniteMbNode(node).NodeType != MbNodeType.Folder;
            // 新建、汇总需要编辑权限；添加到自建模板只对官方表格；模板管理、树数据只给管理员
            AddTableMenu.Enabled = allowEdit && isTable;
            CollectionMenu.Enabled = allowEdit;
            AddOfficialMbMenuItem.Visible = permission.IsManager;
            ManageSelfMbMenuItem.Visible = permission.IsManager;
            ManageSelfBYDMbMenuItem.Visible = permission.IsManager;
            AddToTemplateToolStripMenuItem.Visible = permission.IsManager && node.Tag is MbNodeModel && isTable;
            ExportPdfToolStripMenuItem.Enabled = isTable && _centerFormOpenNode == node;
            toolStripMenuItem1.Visible = permission.IsManager;
            toolexport.Visible = permission.IsManager;
            addTree.Visible = permission.IsManager;
        }

        private void AddTableMenu_Click(object sender, EventArgs e)
        {
            AddTable(MbTreeView.CurrentNode);
        }

        private void CollectionMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowBuildCollectionCommand());
        }

        private void AddOfficialMbMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowMbSelectCommand());
        }

        private void ManageSelfMbMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowUserTableMbManagerFormCommand());
        }

        private void ManageSelfBYDMbMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowBaoYanDanMbManagerFormCommand());
        }

        /// <summary>
        /// 把选中的官方模板表格复制为自建表格（放在自建模板的最后），然后刷新自建模板
        /// </summary>
        private void AddToTemplateTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = MbTreeView.CurrentNode;
            if (!(node?.Tag is MbNodeModel) || ((MbNodeModel)node.Tag).CellInfoId == null)
            {
                return;
            }
            var mbNode = (MbNodeModel)node.Tag;
            ThreadUtils.Execute(this, _log, _commandSender, () =>
            {
                var cellData = GetCellData(mbNode.CellInfoId.Value);
                var maxSortNo = _selfNodes.FindAll(m => m.ParentNodeId == null).XMax(m => m.SortNo);
                _commandSender.Send(new GarroRa.Commands2.SelfMbs.CreateNodeCommand()
                {
                    ParentNodeId = null,
                    NodeType = mbNode.NodeType,
                    Title = mbNode.Title,
                    TableName = mbNode.TableName,
                    TableNumber = mbNode.TableNumber,
                    SortNo = maxSortNo + 1,
                    CellData = cellData,
                });
                _commandSender.Send(new ReloadSelfMbCommand());
            });
        }

        /// <summary>
        /// 把选中的官方模板表格复制为自建报验单（放在报验单模板的最后），然后刷新报验单模板
        /// </summary>
        private void AddToTemplateBydToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var node = MbTreeView.CurrentNode;
            if (!(node?.Tag is MbNodeModel) || ((MbNodeModel)node.Tag).CellInfoId == null)
            {
                return;
            }
            var mbNode = (MbNodeModel)node.Tag;
            ThreadUtils.Execute(this, _log, _commandSender, () =>
            {
                var cellData = GetCellData(mbNode.CellInfoId.Value);
                var maxSortNo = _baoYanDanNodes.FindAll(m => m.ParentId == null).XMax(m => m.SortNo);
                _commandSender.Send(new GarroRa.Commands2.BaoYanDans.CreateNodeCommand()
                {
                    ParentNodeId = null,
                    NodeType = BaoYanDanType.BaoYanDan,
                    Title = mbNode.Title,
                    SortNo = maxSortNo + 1,
                    CellData = cellData,
                });
                _commandSender.Send(new ReloadSelfBaoYanDanCommand());
            });
        }

        /// <summary>
        /// 把打开的模板表格导出为 PDF；试用或过期时不能导出
        /// </summary>
        private void ExportPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var state = _commandSender.SendAndGetResult(new GetStationStateCommand(), m => m.ReturnState);
            if (state.IsNotLocalAndTrialOrExpired)
            {
                string title = state.IsTrialPackage ? "试用期间" : "软件过期";
                new CannotPrintTipsDialog(title + "不能导出!").ShowDialog();
                return;
            }
            var node = MbTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }
            _commandSender.Send(new ShowExportPdfCommand()
            {
                DefaultName = PathUtils.ClearFileNameInvalidChars(node.Text),
                SigleColor = true,
            });
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveProjectTreeJson("tree.json");
        }

        /// <summary>
        /// 导出工程数据（组卷）
        /// </summary>
        private void toolexport_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ExportCommand());
        }

        /// <summary>
        /// 推送目录树：把当前的模板目录树交给右边的 AI 网页选项卡（页面脚本 pushTree）
        /// </summary>
        private void addTree_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new InvokeRightTabPageJsCommand()
            {
                TabKey = RightTabKeys.AiKey,
                JsCommandType = "pushTree",
                JsCommandData = JsonConvert.SerializeObject(GetProjectTree()),
            });
        }

        private void AddToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowMbSelectCommand());
        }

        private void ExpandTreeNodeButton_Click(object sender, EventArgs e)
        {
            MbTreeView.CurrentNode?.ExpandAll();
        }

        private void CollapseTreeNodeButton_Click(object sender, EventArgs e)
        {
            MbTreeView.CurrentNode?.Collapse();
        }

        private void SearchToolButton_Click(object sender, EventArgs e)
        {
            OpenSearchForm();
        }

        private void HadTableToolButton_Click(object sender, EventArgs e)
        {
            if (_hasTableMode)
            {
                CloseHasTable();
            }
            else
            {
                OpenHasTable();
            }
        }

        private void ReloadToolButton_Click(object sender, EventArgs e)
        {
            ReloadMbs(() =>
            {
                if (_hasTableMode)
                {
                    this.Invoke(() => ReloadHasTable());
                }
            });
        }

        private void MBTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            AddTable(node);
        }

        private void MBTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce = false;
            }
        }

        private void MBTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce = false;
            }
        }

        private void MBForHasTableTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
                return;
            }
            Action<TreeNode> nodeClickAction;
            if (_rootNodeClickActions.TryGetValue(GetRootNodeWithParents(node), out nodeClickAction) && nodeClickAction != null)
            {
                nodeClickAction(node);
            }
            else
            {
                OnMbForHasTableTreeViewItemClick(node);
            }
        }

        private void MBForHasTableTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce2)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce2 = false;
            }
        }

        private void MBForHasTableTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_stopCurrentMBNodeCollapseOrExpandOnce2)
            {
                e.Cancel = true;
                _stopCurrentMBNodeCollapseOrExpandOnce2 = false;
            }
        }

        /// <summary>
        /// 关闭时清空两棵树，节点的模型随树释放
        /// </summary>
        private void MbForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _searchForm?.Close();
            MbTreeView.Nodes.Clear();
            MBForHasTableTreeView.Nodes.Clear();
        }
        #endregion

        #region 命令
        /// <summary>
        /// 打开模板选择页面（模态）。没有工程模板时页面为精简版、窗口较矮；页面可以调用 ReloadMbs 刷新模板树
        /// </summary>
        void ICommandHandler<ShowMbSelectCommand>.Handle(ShowMbSelectCommand command)
        {
            var url = _commandSender.SendAndGetResult(new GetMbsPageCommand(), m => m.ReturnUrl);
            if (command.IsNullProject)
            {
                url = url + "?IsNullProject=" + command.IsNullProject.ToString();
            }
            var scriptExecuter = new MbSelectPageBrowserScriptExecuter(() =>
            {
                ReloadMbs();
            });
            this.Invoke(() =>
            {
                using (var frm = new WebBrowserForm(_webViewFactory, url, scriptExecuter))
                {
                    scriptExecuter.SetBelongForm(frm);
                    frm.CloseFormWhenEsc = true;
                    frm.Text = "选择模板";
                    frm.Size = command.IsNullProject ? new Size(1000, 395) : new Size(1000, 600);
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.ShowDialog(this);
                }
            });
        }

        /// <summary>
        /// 节点的子节点（官方或自建），按排序号
        /// </summary>
        void ICommandHandler<GetChildMbsCommand>.Handle(GetChildMbsCommand command)
        {
            if (command.OfficialMb)
            {
                command.ReturnChildNodes = _nodes.FindAll(m => m.ParentNodeId == command.MbNodeId)
                    .OrderBy(m => m.SortNo, m => m.Id)
                    .Mapping(m => UniteMbNodeModel.FromOfficialMbNode(m));
            }
            else
            {
                command.ReturnChildNodes = _selfNodes.FindAll(m => m.ParentNodeId == command.MbNodeId)
                    .OrderBy(m => m.SortNo, m => m.Id)
                    .Mapping(m => UniteMbNodeModel.FromSelfMbNode(m));
            }
        }

        void ICommandHandler<GetOpendMbsCommand>.Handle(GetOpendMbsCommand command)
        {
            command.ReturnMbs = new List<MbModel>(_mbs);
        }

        void ICommandHandler<GetOpenedMbNodesCommand>.Handle(GetOpenedMbNodesCommand command)
        {
            command.ReturnNodes = new List<MbNodeModel>(_nodes);
        }

        void ICommandHandler<GetOpenedSelfMbNodesCommand>.Handle(GetOpenedSelfMbNodesCommand command)
        {
            command.ReturnNodes = new List<SelfMbNodeModel>(_selfNodes);
        }

        void ICommandHandler<GetMbIdsCommand>.Handle(GetMbIdsCommand command)
        {
            command.ReturnNodes = _nodes.Mapping(m => m.Id);
        }

        void ICommandHandler<GarroRa.Commands.Mbs.RefreshDataCommand>.Handle(GarroRa.Commands.Mbs.RefreshDataCommand command)
        {
            this.Invoke(() => ReloadMbs());
        }

        void ICommandHandler<ReloadSelfMbCommand>.Handle(ReloadSelfMbCommand command)
        {
            ReloadSelfMb(() => false, (current, total) => { });
        }

        void ICommandHandler<ReloadSelfBaoYanDanCommand>.Handle(ReloadSelfBaoYanDanCommand command)
        {
            ReloadBaoYanDanMb(() => false, (current, total) => { });
        }

        /// <summary>
        /// 单位工程已用过的模板：用过的节点连同它们的上级节点，以及这些节点所在的模板
        /// </summary>
        void ICommandHandler<GetMbHasTableCommand>.Handle(GetMbHasTableCommand command)
        {
            var useMbNodeIds = _commandSender.SendAndGetResult(new GetInfoMbNodeIdsCommand(), m => m.ReturnMbNodeIds) ?? new List<long>();
            var useSelfMbNodeIds = _commandSender.SendAndGetResult(new GetInfoMbNodeIdsCommand(), m => m.ReturnSelfMbNodeIds) ?? new List<long>();
            var mbNodes = new List<MbNodeModel>();
            foreach (var node in _nodes.FindAll(m => useMbNodeIds.Contains(m.Id)))
            {
                var items = GetParentNodes(node) ?? new List<MbNodeModel>();
                items.Add(node);
                foreach (var item in items)
                {
                    if (!mbNodes.Contains(item))
                    {
                        mbNodes.Add(item);
                    }
                }
            }
            var selfMbNodes = new List<SelfMbNodeModel>();
            foreach (var node in _selfNodes.FindAll(m => useSelfMbNodeIds.Contains(m.Id)))
            {
                var items = GetSelfNodeParentNodes(node) ?? new List<SelfMbNodeModel>();
                items.Add(node);
                foreach (var item in items)
                {
                    if (!selfMbNodes.Contains(item))
                    {
                        selfMbNodes.Add(item);
                    }
                }
            }
            var mbIds = mbNodes.Mapping(m => m.MbId);
            command.ReturnMbs = new GetMbHasTableCommand.ReturnMbModel()
            {
                MbNodes = mbNodes,
                SelfMbNodes = selfMbNodes,
                Mbs = _mbs.FindAll(m => mbIds.Contains(m.MbId)),
            };
        }

        /// <summary>
        /// 在模板树中选中节点（按节点名称查找）：找到时执行 SuccessAction，否则执行 NotFoundAction
        /// </summary>
        void ICommandHandler<LocateMbNodeCommand>.Handle(LocateMbNodeCommand command)
        {
            var nodeName = command.IsSel ? GetSelfMbNodeTreeNodeName(command.NodeId) : GetMbNodeTreeNodeName(command.NodeId);
            var found = this.Invoke(() =>
            {
                var nodes = MbTreeView.Nodes.Find(nodeName, true);
                if (nodes.Length == 0)
                {
                    return false;
                }
                MbTreeView.SetCurrentNode(nodes[0], true);
                nodes[0].EnsureVisible();
                return true;
            });
            if (found)
            {
                command.SuccessAction?.Invoke();
            }
            else
            {
                command.NotFoundAction?.Invoke();
            }
        }

        /// <summary>
        /// 在模板树中查找文字包含关键字的官方和自建表格节点，逐个交给回调；CheckContinueFunc 返回 false 时停止
        /// </summary>
        void ICommandHandler<SearchMbCommand>.Handle(SearchMbCommand command)
        {
            if (string.IsNullOrEmpty(command.Keywords))
                throw new ArgumentNullException("Keywords");
            if (command.ReceiveSearchedMbCallback == null)
                throw new ArgumentNullException("ReceiveSearchedMbCallback");
            if (command.ReceiveSearchedSelMbCallback == null)
                throw new ArgumentNullException("ReceiveSearchedSelMbCallback");
            if (command.CheckContinueFunc == null)
                throw new ArgumentNullException("CheckContinueFunc");

            var allNodes = this.Invoke(() => new List<TreeNode>(TreeNodeUtils.GetAllNodes(MbTreeView)));
            foreach (var node in allNodes)
            {
                if (node.Text.Contains(command.Keywords))
                {
                    if (node.Tag is MbNodeModel)
                    {
                        command.ReceiveSearchedMbCallback((MbNodeModel)node.Tag);
                    }
                    else if (node.Tag is SelfMbNodeModel)
                    {
                        command.ReceiveSearchedSelMbCallback((SelfMbNodeModel)node.Tag);
                    }
                }
                if (!command.CheckContinueFunc())
                    break;
            }
        }

        /// <summary>
        /// 添加表格期间停用模板树
        /// </summary>
        void ICommandHandler<StartAddingMbCommand>.Handle(StartAddingMbCommand command)
        {
            this.Invoke(() => MBSplitContainer.Enabled = command.Enabled);
        }

        /// <summary>
        /// 在模板树中选中节点；找到时 ReturnState 为 true
        /// </summary>
        void ICommandHandler<ShowMbNodeCommand>.Handle(ShowMbNodeCommand command)
        {
            var nodeName = command.OfficialMb ? GetMbNodeTreeNodeName(command.MbNodeId) : GetSelfMbNodeTreeNodeName(command.MbNodeId);
            command.ReturnState = this.Invoke(() =>
            {
                var nodes = MbTreeView.Nodes.Find(nodeName, true);
                if (nodes.Length == 0)
                {
                    return false;
                }
                if (MbTreeView.CurrentNode != nodes[0])
                {
                    MbTreeView.SetCurrentNode(nodes[0], true);
                }
                return true;
            });
        }

        /// <summary>
        /// 只读打开官方模板表格：节点在模板树中时，表格与该节点关联
        /// </summary>
        void ICommandHandler<OpenOnlyOnceTableCommand>.Handle(OpenOnlyOnceTableCommand command)
        {
            var mbNode = _nodes.Find(m => m.Id == command.UniteMbNode.Id);
            if (mbNode == null)
            {
                return;
            }
            var node = this.Invoke(() => MbTreeView.Nodes.Find(GetMbNodeTreeNodeName(mbNode.Id), true).FirstOrDefault());
            ShowUnitEditCell(command.UniteMbNode, mbNode, node, command.ReadonlyAction);
        }

        /// <summary>
        /// 表格不能显示：中间区域回到云上资料页面
        /// </summary>
        void ICommandHandler<ShowTableCommand>.Handle(ShowTableCommand command)
        {
            this.Invoke(() => ShowCenterPage());
        }

        /// <summary>
        /// 显示模板栏：切到左侧模板页；给了官方模板节点时在模板树中选中它（已是当前节点时不重新打开）
        /// </summary>
        void ICommandHandler<ShowMbInfoPanelCommand>.Handle(ShowMbInfoPanelCommand command)
        {
            if (!command.ShowMb)
            {
                return;
            }
            _commandSender.Send(new ShowLeftTabCommand { Tab = ShowLeftTabCommand.TabType.Mb });
            if (command.MbNodeId.HasValue)
            {
                _commandSender.Send(new ShowMbNodeCommand { OfficialMb = true, MbNodeId = command.MbNodeId.Value });
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 模板使用次数变了：“已做”树打开时重新加载它（节点后显示使用次数）
        /// </summary>
        void IEventHandler<ChangeMbUsedCountEvent>.Handle(ChangeMbUsedCountEvent @event)
        {
            if (_hasTableMode)
            {
                this.Invoke(() => ReloadHasTable());
            }
        }

        void IEventHandler<RefreshDataEvent>.Handle(RefreshDataEvent @event)
        {
            if (@event.Mode == RefreshDataEvent.ViewMode.Mb)
            {
                this.Invoke(() => ReloadMbs());
            }
        }

        /// <summary>
        /// 记下打开的单位工程；“已做”树打开时按新单位工程重新加载
        /// </summary>
        void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
        {
            _unitProjectId = @event.UnitProjectId;
            if (_hasTableMode)
            {
                this.Invoke(() => ReloadHasTable());
            }
        }

        void IEventHandler<OpenSearchFormEvent>.Handle(OpenSearchFormEvent @event)
        {
            if (@event.Mode == OpenSearchFormEvent.ViewMode.Mb)
            {
                this.Invoke(() => OpenSearchForm());
            }
        }
        #endregion
    }
}
