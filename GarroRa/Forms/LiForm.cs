/*
 * Shows the examples belonging to one template node in a tree and previews the selected example
 * read-only in a lazily created Cell control. LoadData fills the tree from two command queries:
 * official examples only when the node is official, plus space-self examples. Event handlers
 * change or refresh the current node, and any load that arrives before the form is first shown is
 * deferred to LiForm_Shown. Selecting a node previews it, double-clicking sends an add-table
 * command, the toolbar button copies the preview into the primary table, and managers can delete
 * space-self examples. Every reload or delete publishes a LoadLiEvent with the remaining node
 * count.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex;
using GarroRa.Commands;
using GarroRa.Events.Lis;
using GarroRa.Commands.UnitProjects;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using GarroRa.Commands2.Mains;
using System.Net;
using System.ComponentModel;
using SyroRex.Extensions;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.Apis.SpaceSelfExample;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Identities;
using GarroRa.Events2.Commons;
using GarroRa.Events.Packages;
using GarroRa.Commands.InfoCells;
using GarroRa.Events2.SpaceExamples;

namespace GarroRa.Forms
{
    public partial class LiForm : Form
        , IEventHandler<ShowTableEvent>
        , IEventHandler<ChangePackageNodeEvent>
        , IEventHandler<ChangeEvent>
    {
        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        private ILog _log;
        /// <summary>
        /// The node whose examples are listed. It is replaced only by ChangeMbNode and is null
        /// until an event supplies one.
        /// </summary>
        private UniteMbNodeModel _mbNode;
        /// <summary>
        /// Set in LiForm_Shown. Until then, node changes only store _mbNode and skip loading.
        /// </summary>
        private bool _showed = false;

        #region 表格和示例控件

        //表格控件
        private AxCell Cell;

        //cell是否已创建
        private bool _cellInited = false;

        #endregion

        /// <summary>
        /// The injected sender and publisher carry every data access and notification. The designer
        /// controls are built only after the fields are assigned.
        /// </summary>
        public LiForm(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory)
        {

            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _log = logFactory.Create<LiForm>();


            InitializeComponent();
        }

        //生成节点
        private TreeNode MappingExampleNode(MbExampleModel info)
        {
            // Official examples get the "li" image and carry their model in Tag, which the click,
            // double-click and delete handlers switch on.
            var ret = new TreeNode();

            ret.Text = info.Title;
            ret.Name = info.Id.ToString();
            ret.Tag = info;
            ret.ImageKey = "li";
            ret.SelectedImageKey = "li";
            return ret;
        }

        //生成空间自用示例
        private TreeNode MappingSpaceSelfExampleNode(SpaceSelfExampleModel info)
        {
            var ret = new TreeNode();

            ret.Text = info.Title;
            ret.Name = info.Id.ToString();
            ret.Tag = info;
            // The "kongli" image marks space-self examples. It is the second key set on the
            // designer's image list.
            ret.ImageKey = "kongli";
            ret.SelectedImageKey = "kongli";
            return ret;
        }

        //加载数据
        private void LoadData(UniteMbNodeModel mbNode)
        {
            // The tree is cleared and the preview hidden before the null check, so a null node
            // leaves an empty list and a count of 0.
            LiTreeView.Nodes.Clear();
            CellPanel.Visible = false;
            if (mbNode != null)
            {
                if (mbNode.OfficialMb == true)
                {
                    GetMbInfoByNodeIdCommand.MbInfoModel ret = _commandSender.SendAndGetResult(new GetMbInfoByNodeIdCommand { MbNodeId = mbNode.Id }, m => m.ReturnMbInfo);
                    // A null result, node or example list at any level makes the comparison false,
                    // so nothing is added.
                    if (ret?.MbNode?.Examples?.Count > 0)
                    {
                        foreach (MbExampleModel example in ret.MbNode.Examples)
                        {
                            TreeNode exampleNode = MappingExampleNode(example);
                            LiTreeView.Nodes.Add(exampleNode);
                        }
                    }
                }

                //加载空间自用示例
                try
                {
                    // Any exception here is caught and ignored, so the official examples already
                    // added stay in the tree.
                    List<SpaceSelfExampleModel> ret = _commandSender.SendAndGetResult(new GetSpaceSelfExampleListCommand { MbNodeId = mbNode.Id }, m => m.ReturnExamples);
                    if (ret?.Count > 0)
                    {
                        foreach (SpaceSelfExampleModel example in ret)
                        {
                            TreeNode exampleNode = MappingSpaceSelfExampleNode(example);
                            LiTreeView.Nodes.Add(exampleNode);
                        }
                    }
                }
                catch (Exception) { }
            }
            var nodeCount = LiTreeView.Nodes.Count;
            // Published on every load, including empty ones, so listeners always receive the
            // current count.
            _eventPublisher.Publish(new LoadLiEvent { LiAmount = nodeCount, DateTime = DateTime.Now });
        }

        //优先根据文件id从数据库读取文件数据，找不到再从文件服务器下载
        private byte[] GetFileData(long fileId, string fileUrl)
        {
            // The database copy is tried first. Only a null result falls through to downloading
            // fileUrl.
            var data = _commandSender.SendAndGetResult(new GetFileDataCommand { FileId = fileId },
                    m => m.ReturnFileData);
            if (data != null)
                return data;

            using (var wc = new WebClient())
            {
                // Download exceptions are not caught here. They propagate to the caller, such as
                // the progress task or the add-table callback.
                data = wc.DownloadData(fileUrl);
            }
            if (data == null)
                return null;
            //保存文件到数据库
            _commandSender.Send(new SaveFileDataCommand { FileId = fileId, FileData = data });
            return data;
        }

        //显示示例表格
        private void ShowExampleCell(MbExampleModel example)
        {
            ProgressTaskForm.Start("加载示例表格", false, (progressReport, checkCancel, form) =>
            {
                // The fetch runs inside the progress task. Control changes and cell creation go
                // through Invoke so they run on the form's thread.
                var cellData = _commandSender.SendAndGetResult(new GetMbCellDataCommand { CellInfoId = example.CellInfoId },
                    m => m.ReturnCellData);
                this.Invoke(() =>
                {
                    CellPanel.Visible = true;
                    InitCellIfNot();
                    NortaNia.CellUtils.SetContent(Cell, cellData);
                    // The preview is locked after each load, so users cannot edit the example in
                    // place.
                    Cell.WorkbookReadonly = true;
                });
            }, null, null, null, _log, 500);
        }

        //显示空间自用示例表格
        private void ShowSpaceSelfExampleCell(SpaceSelfExampleModel example)
        {
            ProgressTaskForm.Start("加载示例表格", false, (progressReport, checkCancel, form) =>
            {
                // Unlike official examples, space-self data goes through GetFileData, which may
                // download the file and cache it.
                var cellData = GetFileData(example.CellInfoId, example.CellInfoUrl);
                this.Invoke(() =>
                {
                    CellPanel.Visible = true;
                    InitCellIfNot();
                    NortaNia.CellUtils.SetContent(Cell, cellData);
                    Cell.WorkbookReadonly = true;
                });
            }, null, null, null, _log, 500);
        }

        //表格控件初始化，只做一次
        private void InitCellIfNot()
        {
            if (_cellInited == false)
            {
                // The cell is created once inside CellPanel2, and later previews reuse the same
                // control.
                Cell = CellUtils.CreateCellToControl(CellPanel2);
                Cell.Dock = DockStyle.Fill;

                _cellInited = true;
            }
        }

        #region 控件事件

        private void LiForm_Shown(object sender, EventArgs e)
        {
            _showed = true;

            // Non-managers get the delete item hidden here. The Opening handler only ever changes
            // its visibility for managers.
            var premission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);

            CellPanel.Visible = false;
            DelSpaceSelfExampleMenuItem.Visible = premission.IsManager;

            //调整分割位置
            this.splitContainer1.SplitterDistance = this.splitContainer1.Height - this.splitContainer1.SplitterWidth - 200;

            // Loads whatever node was stored by events that arrived before the form was shown.
            LoadData(_mbNode);
        }

        //单击事件 选中的是示例时显示示例表格
        private void LiTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // Nodes whose Tag is null or of another type are ignored, and the current preview
            // stays.
            if (node.Tag != null)
            {
                if (node.Tag is MbExampleModel)
                {
                    var model = (MbExampleModel)node.Tag;
                    ShowExampleCell(model);
                }
                else if (node.Tag is SpaceSelfExampleModel)
                {
                    var model = (SpaceSelfExampleModel)node.Tag;
                    ShowSpaceSelfExampleCell(model);
                }
            }
        }

        //从示例切换到编表
        private void LoadLiToolButton_Click(object sender, EventArgs e)
        {
            // Read-only is lifted only while the content is read, then restored.
            Cell.WorkbookReadonly = false;
            var cellData = NortaNia.CellUtils.GetContent(Cell);
            Cell.WorkbookReadonly = true;

            _commandSender.Send(new ReplacePrimaryTableCellContentCommand { CellContent = cellData });
        }

        //双击事件 选中的是示例时添加示例表格
        private void LiTreeView_TreeNodeDoubleClick(TreeNode node, EventArgs args)
        {
            if (node.Tag != null)
            {
                if (node.Tag is MbExampleModel)
                {
                    var model = (MbExampleModel)node.Tag;
                    //添加示例表格
                    _commandSender.Send(new ShowAddTableCommand { GetCellDataFunc = () => _commandSender.SendAndGetResult(new GetMbCellDataCommand { CellInfoId = model.CellInfoId }, m => m.ReturnCellData), FillAllProjectInfo = true });
                }
                else if (node.Tag is SpaceSelfExampleModel)
                {
                    var model = (SpaceSelfExampleModel)node.Tag;
                    //添加示例表格
                    _commandSender.Send(new ShowAddTableCommand { GetCellDataFunc = () => GetFileData(model.CellInfoId, model.CellInfoUrl), FillAllProjectInfo = true });
                }
            }
        }

        //删除自用示例
        private void DelSpaceSelfExampleMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = LiTreeView.SelectedNodes;
            if (nodes == null || nodes.Count <= 0)
                return;

            // Only OK continues. Cancel or closing the dialog leaves every node untouched.
            if (MessageBoxDialog.Show(this, "确定要删除选中的节点?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) !=
                DialogResult.OK) return;

            ProgressTaskForm.Start("正在删除空间示例...", false, (progressReport, checkCancel, form) =>
            {
                progressReport(0, "");

                var i = 0;
                var all = nodes.Count;

                // Every selected node counts toward progress, but only space-self examples are
                // deleted and removed. Official or untagged nodes are skipped yet still advance i.
                foreach (var node in nodes)
                {
                    if (node.Tag == null)
                        continue;
                    if (node.Tag is SpaceSelfExampleModel)
                    {
                        var spaceSelfExample = (SpaceSelfExampleModel)node.Tag;

                        _commandSender.SendAndGetResult(new DeleteSpaceSelfExampleCommand { ExampleId = spaceSelfExample.Id },
                            m => true);

                        this.Invoke(() =>
                        {
                            // The tree node is removed on the form's thread, right after its
                            // delete command has been sent.
                            node.Remove();
                        });
                    }

                    i++;
                    progressReport(NumberUtils.GetPercentage(i, all), "");
                }

                progressReport(100, "");
            }, (form) =>
            {
                // Runs after the task finishes and reports the count of nodes left in the tree.
                var nodeCount = LiTreeView.Nodes.Count;
                _eventPublisher.Publish(new LoadLiEvent { LiAmount = nodeCount, DateTime = DateTime.Now });
            }, null, null, _log, 500);
        }

        //右击菜单
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            var node = LiTreeView.CurrentNode;
            if (node == null)
            {
                // Cancelling keeps the menu from opening when no node is current.
                e.Cancel = true;
            }
            else
            {
                var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
                if (permission.IsManager)
                {
                    if (node.Tag is SpaceSelfExampleModel)
                    {
                        DelSpaceSelfExampleMenuItem.Visible = true;
                    }
                    else
                    {
                        DelSpaceSelfExampleMenuItem.Visible = false;
                    }
                }
            }
        }

        #endregion

        //切换节点
        private void ChangeMbNode(UniteMbNodeModel mbNode)
        {
            // A reload happens when either the id or the official flag differs. For example, id 5
            // changing from official to non-official reloads, and null replaced by null does not.
            if (_mbNode?.Id != mbNode?.Id
                || _mbNode?.OfficialMb != mbNode?.OfficialMb)
            {
                _mbNode = mbNode;
                LoadDataIfShowed();
            }
        }

        //加载数据
        private void LoadDataIfShowed()
        {
            if (_showed == true)
            {
                // Event handlers call this, so the load is routed through Invoke onto the form's
                // thread.
                this.Invoke(() =>
                {
                    LoadData(_mbNode);
                });
            }
        }



        #region 事件处理

        //切换示例列表树节点
        void IEventHandler<ShowTableEvent>.Handle(ShowTableEvent @event)
        {
            // Both values are needed to look up the node. If either is missing, the node becomes
            // null and the tree is cleared.
            var mbNode = @event.MbNodeId.HasValue && @event.OfficialMb.HasValue ?
                _commandSender.SendAndGetResult(new GetUniteMbNodeCommand { MbNodeId = @event.MbNodeId.Value, OfficialMb = @event.OfficialMb.Value }, m => m.ReturnInfo)
                : null;
            ChangeMbNode(mbNode);
        }

        //切换包节点后，重新加载示例
        void IEventHandler<ChangePackageNodeEvent>.Handle(ChangePackageNodeEvent @event)
        {
            var mbNode = @event.MbNode;
            ChangeMbNode(mbNode);
        }

        //示例有任何变化都在树中重新加载示例节点
        void IEventHandler<ChangeEvent>.Handle(ChangeEvent @event)
        {
            // Reloads the current node regardless of what changed, and only once the form has been
            // shown.
            LoadDataIfShowed();
        }

        #endregion

    }
}
