/*
 * Manages a tree of self-built inspection-form templates: folders and table nodes on the left, and
 * a hosted cell editor on the right that shows the selected table. On Shown, every node is loaded
 * through the command sender and the tree is built depth-first, with siblings ordered by SortNo,
 * then by Id. Selecting a node first saves the previous table if its cell is marked modified, then
 * loads the new node's cell bytes. Each create, rename, delete, move, paste or import sends a
 * command, then updates the TreeNode and its BaoYanDanModel Tag and sets _hadChange, so closing
 * sends one reload command. The root node is the only node without a model Tag, and that marks it
 * as root and maps it to a null parent Id.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands.Links;
using BraroRia.Links;
using BraroRia.Models;
using WelvoZo.Forms.CellSetting;
using WelvoZo.Utils.XlsXlsxUtils;
using GarroRa.Commands.Apis.BaoYanDanMbs;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Links;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.MbForms;
using GarroRa.Forms.Common;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Utils;
using System.IO;

namespace GarroRa.Forms.MbManager
{
    /// <summary>
    /// 自建报验单 模板管理
    /// </summary>
    public class BaoYanDanMbManager : Form
    {
        #region 依赖

        /// <summary>
        /// 命令发送器
        /// </summary>
        private readonly ICommandSender _commandSender;
        /// <summary>
        /// 事件发送器
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// 日志
        /// </summary>
        private readonly ILogFactory _logFactory;
        /// <summary>
        /// Logger for this type, created in the constructor and passed to each progress task;
        /// RecursionAddNode creates its own.
        /// </summary>
        private readonly ILog _log;
        /// <summary>
        /// 复制的节点数据
        /// </summary>
        private List<CopyModel> _copyDatas;
        /// <summary>
        /// 是否有修改
        /// </summary>
        private bool _hadChange;

        /// <summary>
        /// Set once in the constructor; it controls whether CellSetButton is visible and is passed
        /// on to CellVarManagerForm.
        /// </summary>
        private bool _isAdmin;
        #endregion

        #region 表格控件声明

        /// <summary>
        /// 单元格表单
        /// </summary>
        private NortaNia.Forms.EditFormV3 _cellForm;

        /// <summary>
        /// 检验批设置窗口
        /// </summary>
        private JianV42SettingForm _jianV4SettingForm;

        /// <summary>
        ///  示例数设置窗口
        /// </summary>
        private RandomSettingForm _randomSettingForm;

        /// <summary>
        /// Holds at most one open settings window. The click handler closes any previous one, and
        /// the window's FormClosing handler sets this back to null, so null means none is open. The
        /// random-count and inspection-batch windows follow the same pattern, and ShowNode hands
        /// each open one the current cell.
        /// </summary>
        private CellVarManagerForm _cellManagerForm;

        /// <summary>
        /// Used only when Import opens the project selector.
        /// </summary>
        private IWebViewFactory _webViewFactory;

        #endregion

        #region 控件声明

        /// <summary>
        /// Designer container that owns the context menu and the image list; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 模板节点右键菜单
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip MbNodeMenu;

        /// <summary>
        /// 新建表格菜单项
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem AddTableMenuItem;

        /// <summary>
        /// 新建目录菜单项
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MBMenu_AddFolder;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// 导入Excel菜单项
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MBMenu_ImportExcel;

        /// <summary>
        /// 删除菜单项
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MBMenu_Delete;

        /// <summary>
        /// 重命名菜单项
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MBMenu_Rename;

        /// <summary>
        /// 表格设置按钮:设置随机示例数
        /// </summary>
        private System.Windows.Forms.Button SetRandomButton;

        /// <summary>
        /// 表格设置按钮:设置链接
        /// </summary>
        private System.Windows.Forms.Button CellLinkSetReLinkButton;

        /// <summary>
        /// 表格设置按钮:清除全部链接
        /// </summary>
        private System.Windows.Forms.Button ClearAllCellLinkButton;

        /// <summary>
        /// 表格设置按钮:检验批设置
        /// </summary>
        private System.Windows.Forms.Button JianSetButton;

        /// <summary>
        /// 表格设置按钮:当前表格变量名称显示
        /// </summary>
        private System.Windows.Forms.TextBox CurrentCellTagNameTextBox;

        /// <summary>
        /// 表格设置按钮:底部链接设置面板 一个划分框的下半部分
        /// </summary>
        private System.Windows.Forms.SplitContainer CellFormLinkToolSplitContainer2;

        /// <summary>
        /// 表格设置按钮:清除链接
        /// </summary>
        private System.Windows.Forms.Button CellLinkSetClearButton;

        /// <summary>
        /// 链接标签
        /// </summary>
        private System.Windows.Forms.Label CellLinkSetLabel;

        /// <summary>
        /// 表格设置按钮:底部链接设置面板 左边一块作为是一个划分框的左上部分
        /// </summary>
        private System.Windows.Forms.SplitContainer CellFormLinkToolSplitContainer;

        /// <summary>
        /// 底部链接设置面板
        /// </summary>
        private System.Windows.Forms.Panel ButtonPanel;

        /// <summary>
        /// 表格编辑主面板
        /// </summary>
        private System.Windows.Forms.Panel CellPanel;

        /// <summary>
        /// 列表面板
        /// </summary>
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// 报验单模板树形列表
        /// </summary>
        private MyTreeView MBTreeView;

        /// <summary>
        /// 报验单模板树形列表项图标列表
        /// </summary>
        private System.Windows.Forms.ImageList MBTreeViewNodeImageList;

        /// <summary>
        /// 主分割框
        /// </summary>
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer1;

        /// <summary>
        /// 新建多张表格菜单项
        /// </summary>
        private ToolStripMenuItem AddMutipleTableMenuItem;

        /// <summary>
        /// 工具栏
        /// </summary>
        private ToolStrip Tool;

        /// <summary>
        /// "左移" 按钮
        /// </summary>
        private ToolStripButton ToolMoveLeft;

        /// <summary>
        /// "上移" 按钮
        /// </summary>
        private ToolStripButton ToolMoveUp;

        /// <summary>
        /// "下移" 按钮
        /// </summary>
        private ToolStripButton ToolMoveDown;

        /// <summary>
        /// "右移" 按钮
        /// </summary>
        private ToolStripButton ToolMoveRight;

        /// <summary>
        ///  左侧list容器
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// 复制菜单项
        /// </summary>
        private ToolStripMenuItem CopyMenuItem;

        /// <summary>
        /// 粘贴菜单项
        /// </summary>
        private ToolStripMenuItem PasteMenuItem;

        /// <summary>
        /// 从其它项目导入菜单项
        /// </summary>
        private ToolStripMenuItem ImportFromProjectMenuItem;

        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// 导入按钮
        /// </summary>
        private ToolStripButton ImportButton;

        /// <summary>
        /// 打印预览按钮
        /// </summary>
        private ToolStripButton PrintButton;

        /// <summary>
        /// 新建目录按钮
        /// </summary>
        private ToolStripButton CreateFolderButton;

        /// <summary>
        /// 新建表格按钮
        /// </summary>
        private ToolStripButton CreateTableButton;

        private ToolStripSeparator toolStripSeparator3;

        /// <summary>
        /// 表格设置按钮:表格变量设置
        /// </summary>
        private System.Windows.Forms.Button CellSetButton;

        #endregion

        #region 构造

        /// <summary>
        /// The editor is set up after InitializeComponent because it is added to CellPanel, which
        /// that call creates.
        /// </summary>
        public BaoYanDanMbManager(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, IWebViewFactory webViewFactory, bool isAdmin)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _webViewFactory = webViewFactory;
            _log = logFactory.Create<BaoYanDanMbManager>();
            _isAdmin = isAdmin;
            // Creates every designer control; the lines below use CellPanel, ButtonPanel,
            // MBTreeView and MainSplitContainer1, so they must come after this call.
            InitializeComponent();

            //表格编辑窗口
            _cellForm = new NortaNia.Forms.EditFormV3();
            // TopLevel is false so the editor form can be added to CellPanel.Controls as a child
            // control; Windows Forms does not accept a top-level form as a child.
            _cellForm.TopLevel = false;
            _cellForm.FormBorderStyle = FormBorderStyle.None;
            _cellForm.Dock = DockStyle.Fill;
            _cellForm.AllowEditSheet = true;
            // Opening a cell, changing sheet, changing selection and left clicks all refresh the
            // tag-name box. Sheet delete and add adjust link variables, and the other handlers are
            // empty.
            _cellForm.OnCellOpend += _cellForm_OnCellOpend;
            _cellForm.OnCellFormatChanged += _cellForm_OnCellFormatChanged;
            _cellForm.OnCellSheetDeleted += _cellForm_OnCellSheetDeleted;
            _cellForm.OnCellSheetAdded += _cellForm_OnCellSheetAdded;
            _cellForm.OnCellSheetChanged += _cellForm_OnCellSheetChangedEvent;
            _cellForm.OnCellSelectChanged += _cellForm_OnCellSelectChanged;
            _cellForm.OnCellCheckCellChanged += _cellForm_OnCellCheckCellChanged;
            _cellForm.OnCellEditFinish += _cellForm_OnCellEditFinish;
            _cellForm.OnCellMouseLClick += _cellForm_OnCellMouseLClick;
            _cellForm.OnCellMouseDClick += _cellForm_OnCellMouseDClick;
            _cellForm.OnCellCellMove += _cellForm_OnCellCellMove;
            CellPanel.Controls.Add(_cellForm);

            // Both panels stay hidden until ShowNode opens a table node.
            CellPanel.Visible = false;
            ButtonPanel.Visible = false;
            MBTreeView.Dock = DockStyle.Fill;
            CellPanel.Dock = DockStyle.Fill;
            MainSplitContainer1.Dock = DockStyle.Fill;
            // The variable settings button is shown only for admin users.
            CellSetButton.Visible = _isAdmin;
        }

        protected override void Dispose(bool disposing)
        {
            // Standard dispose; only the designer container is released here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 生成用于绑定在界面上的子节点
        /// </summary>
        /// <param name="mb"></param>
        /// <returns></returns>
        private TreeNode MappingBaoYanDanNode(BaoYanDanModel mb)
        {
            // Name holds the Id as text, and Tag holds the model object itself. Later changes to
            // its Title, SortNo or ParentId are therefore seen wherever the node's Tag is read.
            var node = new TreeNode();
            node.Text = mb.Title;
            node.Name = mb.Id.ToString();
            node.Tag = mb;
            SetNodeImage(node);
            return node;
        }

        /// <summary>
        /// 生成用于绑定在界面上的根节点
        /// </summary>
        /// <returns></returns>
        private TreeNode MappingRootNode()
        {
            // The root has no Tag and an empty Name. Code elsewhere relies on the missing model
            // Tag: toParentId, parentId and toId become null, and the menu, copy, rename and
            // delete paths skip it.
            var node = new TreeNode();
            node.Text = "报验单模板";
            node.Name = string.Empty;
            node.ImageKey = "Folder";
            node.SelectedImageKey = "Folder";
            return node;
        }

        /// <summary>
        /// 根据节点文件类型，设置节点图标
        /// </summary>
        /// <param name="node"></param>
        private void SetNodeImage(TreeNode node)
        {
            // The direct cast needs a model Tag, so this is never called for the root. Folders get
            // the "Folder" image key and every other type gets "SelfShi"; both keys are set on the
            // image list in InitializeComponent.
            BaoYanDanModel model = (BaoYanDanModel)node.Tag;
            if (model.Type == BaoYanDanType.Folder)
            {
                node.ImageKey = "Folder";
                node.SelectedImageKey = "Folder";
            }
            else
            {
                node.ImageKey = "SelfShi";
                node.SelectedImageKey = "SelfShi";
            }
        }

        /// <summary>
        /// 更新节点的信息
        /// </summary>
        /// <param name="node"></param>
        private void UpdateNode(TreeNode node)
        {
            // Only the text is refreshed; the icon and position are unchanged. A null title shows
            // as an empty label.
            if (node.Tag is BaoYanDanModel model)
            {
                node.Text = model.Title ?? "";
            }
        }

        /// <summary>
        /// 向节点绑定子节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="infos"></param>
        /// <param name="addOneReportAndCheckContinume"></param>
        /// <returns></returns>
        private bool BindChildTreeViewAndContinue(TreeNode parentNode, List<BaoYanDanModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // parentNode must carry a model Tag, so this runs only below the first level. The top
            // level is chosen by ParentId == null in BindTreeView.
            BaoYanDanModel parentNodeTag = (BaoYanDanModel)parentNode.Tag;
            // Scans the whole list for each parent, so every level sees all nodes. Children are
            // ordered by SortNo, then by Id.
            var nodeList = infos.FindAll(m => (m.ParentId == parentNodeTag.Id)).OrderBy(m => m.SortNo, true, m => m.Id, true);

            foreach (BaoYanDanModel nodeData in nodeList)
            {
                TreeNode node = MappingBaoYanDanNode(nodeData);
                //界面树绑定
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });
                // Each node is counted and reported before its children are bound. A false from
                // the progress check, meaning cancel, returns false up through every level of
                // recursion.
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }
                // Depth-first: a node's whole subtree is bound before its next sibling.
                if (!BindChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 绑定树形列表
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="progressReportAndCheckContinue"></param>
        private void BindTreeView(List<BaoYanDanModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            //增加数据报告
            int addAmount = 0;
            // The step between progress reports is one hundredth of the node count, using integer
            // division. With 250 nodes the step is 2, so a report goes out at 2, 4, … and at 250.
            // With 50 nodes the step is 0, so every added node reports.
            int total = infos.Count;
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                // The addAmount >= total case makes sure the last node always reports, even when
                // the count is not a multiple of the step.
                if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    return progressReportAndCheckContinue(total, addAmount);
                }
                return true;
            };
            //根节点
            TreeNode rootNode = MappingRootNode();
            // The root goes in first, so every first-level node can be added under it.
            this.Invoke(() =>
            {
                MBTreeView.Nodes.Add(rootNode);
            });
            //一级报验单
            var nodes = infos.FindAll(m => m.ParentId == null).OrderBy(m => m.SortNo, true, m => m.Id, true);
            // First-level templates are those with no ParentId, ordered by SortNo, then by Id.
            foreach (BaoYanDanModel nodeData in nodes)
            {
                TreeNode node = MappingBaoYanDanNode(nodeData);
                //界面树绑定
                this.Invoke(() =>
                {
                    rootNode.Nodes.Add(node);
                });
                // On cancel, the method returns before the expand calls, so nodes bound so far
                // stay collapsed.
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }
                //遍历子节点
                if (!BindChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return;
                }
                // A first-level node is expanded only after its whole subtree is bound; deeper
                // levels stay collapsed.
                this.Invoke(() =>
                {
                    node.Expand();
                });
            }
            this.Invoke(() =>
            {
                // The root is expanded last, and only if binding was not cancelled.
                rootNode.Expand();
            });
        }

        /// <summary>
        /// 当前表格有修改时保存表格内容
        /// </summary>
        private void SaveCellIfChange()
        {
            // CellPanel.Tag is the model last passed to ShowNode, meaning the table currently open
            // in the editor. It is null, or a folder, when nothing is open, and then nothing is
            // saved.
            BaoYanDanModel mb = CellPanel.Tag as BaoYanDanModel;
            if (mb != null && mb.Type != BaoYanDanType.Folder)
            {
                AxCELL50LibU.AxCell cell = _cellForm.GetCell();
                // SaveEdit commits any in-progress cell edit first, so that edit counts toward the
                // modified check and is included in the saved bytes.
                cell.SaveEdit();
                // Nothing is sent, and _hadChange is not touched, when the cell has no pending
                // changes.
                if (!CellUtils.CheckModified(cell))
                {
                    return;
                }
                _hadChange = true;
                byte[] cellContent = CellUtils.GetContent(cell);
                // The modified flag is cleared as soon as the bytes are read, before the send
                // runs.
                CellUtils.SetModified(cell, false);
                ProgressTaskForm.Start("保存表格内容", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
                {
                    // Loops until the send succeeds or the user declines a retry. Yes resends the
                    // same bytes; No, or success, falls through to return.
                    while (true)
                    {
                        progressReport(-1, "");
                        try
                        {
                            _commandSender.Send(new UpdateNodeCellDataCommand()
                            {
                                NodeId = mb.Id,
                                CellData = cellContent
                            });
                        }
                        catch (Exception ex)
                        {
                            _log.Error(ex.Message, ex);
                            // Reports 0 before the retry question, then the loop reports -1 again
                            // when it resends.
                            progressReport(0, "");
                            bool goRetry = form.Invoke(() =>
                            {
                                return MessageBoxDialog.Show(form, "保存数据失败,是否重试？" +
                                    Environment.NewLine + "错误描述：" + ex.Message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes;
                            });
                            if (goRetry)
                            {
                                continue;
                            }
                        }
                        return;
                    }
                }, null, null, null, _log);
            }
        }

        /// <summary>
        /// 根据节点信息，显示表格
        /// </summary>
        /// <param name="baoyan"></param>
        private void ShowNode(BaoYanDanModel baoyan)
        {
            // Save must run before CellPanel.Tag is replaced on the next line, because
            // SaveCellIfChange reads the outgoing node from that Tag.
            SaveCellIfChange();
            CellPanel.Tag = baoyan;
            // A null model, which the root or a delete produces, or a folder, hides the editor and
            // detaches every open settings window from the cell.
            if (baoyan == null || baoyan.Type == BaoYanDanType.Folder)
            {
                CellPanel.Visible = false;
                ButtonPanel.Visible = false;
                _jianV4SettingForm?.SetCell(null);
                _randomSettingForm?.SetCell(null);
                _cellManagerForm?.SetCell(null);
            }
            else
            {
                ProgressTaskForm.Start("加载表格内容", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
                {
                    // A node with no stored cell data opens as blank content, so the editor never
                    // receives null.
                    byte[] cellContent = _commandSender.SendAndGetResult(new GetNodeCellDataCommand() { NodeId = baoyan.Id }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();
                    //设置表格内容和显示表格
                    this.Invoke(() =>
                    {
                        // The editor, both panels, the tag-name box and every open settings window
                        // switch to the new cell together, and only after the bytes have arrived.
                        _cellForm.OpenCell(cellContent);
                        CellPanel.Visible = true;
                        ButtonPanel.Visible = true;
                        CurrentCellTagNameTextBox.Text = string.Empty;
                        AxCELL50LibU.AxCell cell = _cellForm.GetCell();
                        _jianV4SettingForm?.SetCell(cell);
                        _randomSettingForm?.SetCell(cell);
                        _cellManagerForm?.SetCell(cell);
                    });
                }, null, null, null, _log);
            }
        }

        /// <summary>
        /// 执行向上移动或者向下移动节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="upOrDown"></param>
        private bool MoveUpOrDown(List<TreeNode> nodes, bool upOrDown)
        {
            // Null or empty selection returns false without any command.
            if (!(nodes?.Count > 0))
            {
                return false;
            }
            var firstNode = nodes.FirstOrDefault();
            var parent = firstNode.Parent;

            // Only the root has no Parent, so the root alone is refused. First-level templates
            // have the root as their parent and can move.
            if (parent == null)
            {
                throw new BizException("顶级节点不允许移动");
            }

            // Every selected node must share the first node's parent. The check runs before any
            // command is sent, so a mixed selection changes nothing.
            foreach (var node in nodes)
            {
                if (node.Parent != parent)
                {
                    throw new BizException("移动节点须为同一级");
                }
            }

            // Rebuilds the selection in tree order rather than selection order; the swaps below
            // depend on that order.
            List<TreeNode> currentForward = new List<TreeNode>();
            foreach (TreeNode n in parent.Nodes)
            {
                if (nodes.Contains(n))
                {
                    currentForward.Add(n);
                }
            }

            // Moving up: if the topmost selected node is already first, nothing moves and false is
            // returned. For siblings X, A, B with A and B selected, A swaps with X to give A, X,
            // B, then B swaps with X to give A, B, X.
            if (upOrDown)
            {
                if (currentForward[0].PrevNode != null)
                {
                    foreach (TreeNode n in currentForward)
                    {
                        var before = n.PrevNode;
                        var nodeTag = n.Tag as BaoYanDanModel;
                        var beforeNodeTag = before.Tag as BaoYanDanModel;
                        // Each swap is sent as two id-to-SortNo pairs. The server is updated
                        // first, then the two models swap SortNo, then the tree node moves.
                        _commandSender.Send(new UpdateBaoYanDanSortCommand()
                        {
                            BaoYanDanIdAndSortNos = new Dictionary<long, int>()
                            {
                                {nodeTag.Id,beforeNodeTag.SortNo},
                                {beforeNodeTag.Id,nodeTag.SortNo}
                            }.ToDictionary()
                        });
                        //交换位置
                        var t = nodeTag.SortNo;
                        nodeTag.SortNo = beforeNodeTag.SortNo;
                        beforeNodeTag.SortNo = t;
                        _hadChange = true;
                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveUp(n);
                        });
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Moving down: the list is reversed so the lowest selected node moves first. For
                // A, B, X with A and B selected, B swaps with X, then A swaps with X, giving X, A,
                // B.
                if (currentForward[currentForward.Count - 1].NextNode != null)
                {
                    currentForward.Reverse();
                    foreach (TreeNode n in currentForward)
                    {
                        var after = n.NextNode;
                        var nodeTag = n.Tag as BaoYanDanModel;
                        var afterNodeTag = after.Tag as BaoYanDanModel;
                        _commandSender.Send(new UpdateBaoYanDanSortCommand()
                        {
                            BaoYanDanIdAndSortNos = new Dictionary<long, int>()
                            {
                                {nodeTag.Id,afterNodeTag.SortNo},
                                {afterNodeTag.Id,nodeTag.SortNo}
                            }.ToDictionary()
                        });
                        //交换位置
                        var t = nodeTag.SortNo;
                        nodeTag.SortNo = afterNodeTag.SortNo;
                        afterNodeTag.SortNo = t;
                        _hadChange = true;
                        this.Invoke(() =>
                        {
                            TreeNodeUtils.MoveDown(n);
                        });
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 执行升级或降级
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="toNode"></param>
        /// <param name="upOrDown"></param>
        private bool MoveUpGradeOrDownGrade(List<TreeNode> nodes, TreeNode toNode, bool upOrDown)
        {
            // A null target, such as no grandparent or no unselected previous sibling, means no
            // move and returns false.
            if (toNode == null)
            {
                return false;
            }

            if (!(nodes?.Count > 0))
            {
                return false;
            }
            // The first selected node decides the shared parent; other nodes are checked against
            // it below.
            var minNode = nodes.FirstOrDefault();
            var parent = minNode.Parent;
            if (parent == null)
            {
                return false;
            }
            // Moving left needs a grandparent, so nodes directly under the root cannot move left
            // and false is returned.
            if (upOrDown)
            {
                //升级
                if (parent.Parent == null)
                {
                    return false;
                }
            }

            // A mixed-parent selection throws before anything is sent.
            foreach (var node in nodes)
            {
                if (node.Parent != parent)
                {
                    throw new BizException("移动节点须为同一级");
                }
            }

            // A null toId happens when the target is the root, so the moved nodes become
            // first-level templates with no ParentId.
            var toId = toNode.Tag is BaoYanDanModel ? ((BaoYanDanModel)toNode.Tag).Id : (long?)null;//移动到的父级Id
            int sortNo;
            // The new SortNo is one past the last child of the target, or 1 when the target is
            // empty, and counts up per moved node; for example, three nodes moved under a folder
            // whose last child has SortNo 4 get 5, 6 and 7.
            if (toNode.Nodes.Count > 0)
            {
                sortNo = (toNode.Nodes.LastOrDefault<TreeNode>().Tag as BaoYanDanModel).SortNo + 1;
            }
            else
            {
                sortNo = 1;
            }

            foreach (var moveNode in nodes)
            {
                var moveNodeTag = moveNode.Tag as BaoYanDanModel;
                // Per node: the server gets the new parent and SortNo, then the model's SortNo and
                // ParentId are updated, then the tree node moves.
                _commandSender.Send(new UpdateBaoYanDanParentCommand()
                {
                    NodeId = moveNodeTag.Id,
                    SortNo = sortNo,
                    ToParentId = toId
                });
                moveNodeTag.SortNo = sortNo;
                moveNodeTag.ParentId = toId;
                sortNo += 1;
                _hadChange = true;
                this.Invoke(() =>
                {
                    // The node is removed and appended as the target's last child, which matches
                    // the new SortNo.
                    moveNode.Remove();
                    moveNode.AddTo(toNode);
                    if (!toNode.IsExpanded)
                    {
                        toNode.Expand();
                    }
                });

            }

            return true;
        }

        /// <summary>
        /// 转换为用于DTO传输的复制数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private CopyModel GetCopyData(TreeNode node)
        {
            // The root, which has no model Tag, gives null and the caller skips it. Only type,
            // title and Id are kept, so cell content is fetched again at paste time.
            if (!(node.Tag is BaoYanDanModel nodeData))
            {
                return null;
            }
            CopyModel copyData = new CopyModel()
            {
                NodeType = nodeData.Type,
                Title = nodeData.Title,
                NodeId = nodeData.Id
            };
            // Recurses over the whole subtree so a paste rebuilds the same shape. Children always
            // carry model Tags, so no child entry is null.
            if (node.Nodes?.Count > 0)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    var childCopyData = GetCopyData(child);
                    copyData.ChildNodeDatas.Add(childCopyData);
                }
            }
            return copyData;
        }

        /// <summary>
        /// 递归粘贴拷贝的节点数据
        /// </summary>
        /// <param name="node"></param>
        /// <param name="copyData"></param>
        private void PasteCopiedData(TreeNode node, CopyModel copyData)
        {
            // Reads the source node's cell data by Id when pasting, not when copying. Folders
            // carry their stored data, or null, through unchanged.
            var cellData = _commandSender.SendAndGetResult(new GetNodeCellDataCommand()
            {
                NodeId = copyData.NodeId
            }, m => m.ReturnCellData);

            // The copy goes under the paste target, and its children then go under the new node,
            // keeping the copied structure one level down.
            TreeNode copyNode = AddMbNode(node, cellData, copyData.NodeType, copyData.Title);
            //子节点递归
            if (copyData.ChildNodeDatas?.Count > 0)
            {
                foreach (CopyModel childCopyData in copyData.ChildNodeDatas)
                {
                    PasteCopiedData(copyNode, childCopyData);
                }
            }
        }

        /// <summary>
        /// 递归导入
        /// </summary>
        /// <param name="project"></param>
        /// <param name="selectNode"></param>
        /// <param name="toNode"></param>
        /// <param name="checkCancel"></param>
        /// <param name="form"></param>
        private bool RecursionAddNode(ProjectModel project, SelectBaoYanDanForm.SelectNodeModel selectNode, TreeNode toNode, XFunc<bool> checkCancel, Form form)
        {
            // Creates its own logger on each call, including retries.
            var log = _logFactory.Create<BaoYanDanMbManager>();

            try
            {
                // Cancel is checked before any work and again after the file lookup, so a
                // cancelled import stops before creating the next node.
                if (checkCancel())
                {
                    return false;
                }

                // The root has no model Tag, so creating under it gives a null parent.
                long? toParentId = toNode.Tag is BaoYanDanModel tag ? tag.Id : (long?)null; //toNode为根节点时 父级Id为null
                int sortNo;
                if (toNode.Nodes.Count > 0)
                {
                    // SortNo is worked out again on each call, from the target's current last
                    // child. For example, a target whose last child has SortNo 6 gets the new node
                    // at 7.
                    sortNo = (((BaoYanDanModel)toNode.Nodes.LastOrDefault<TreeNode>().Tag).SortNo + 1);
                }
                else
                {
                    sortNo = 1;
                }

                string cellFileFullPath;
                // Folders, and tables with no CellCloudFileId, get a null path. Otherwise the path
                // comes from the other project's file info, and is also null if that lookup
                // returns nothing.
                if (selectNode.Data.Type == BaoYanDanType.Folder)
                {
                    cellFileFullPath = null;
                }
                else
                {
                    if (selectNode.Data.CellCloudFileId.HasValue)
                    {
                        cellFileFullPath = this._commandSender
                            .SendAndGetResult(new GetOtherProjectFileInfoCommand()
                            {
                                ProjectId = project.Id,
                                FileId = selectNode.Data.CellCloudFileId.Value
                            }, m => m.ReturnFileInfo)?.Path;
                    }
                    else
                    {
                        cellFileFullPath = null;
                    }
                }

                if (checkCancel())
                {
                    return false;
                }

                // The node is created from the source node's type and title, with the file path,
                // parent and SortNo worked out above.
                var newNodeData = this._commandSender.SendAndGetResult(new CreateNodeCommand()
                {
                    NodeType = selectNode.Data.Type,
                    ParentNodeId = toParentId,
                    Title = selectNode.Data.Title,
                    CellFilePath = cellFileFullPath,
                    SortNo = sortNo++
                }, (m) => m.ReturnNode);
                this._hadChange = true;
                //界面绑定
                var newNode = this.Invoke(() =>
                {
                    // The new node is appended to the target. It is expanded and scrolled into
                    // view only when the target was collapsed.
                    var n = MappingBaoYanDanNode(newNodeData).AddTo(toNode);
                    if (!toNode.IsExpanded)
                    {
                        toNode.Expand();
                        n.EnsureVisible();
                    }

                    return n;
                });
                // Children are imported under the newly created node. The first child that returns
                // false stops the rest and returns false upward.
                if (selectNode.Childs?.Count > 0)
                {
                    foreach (SelectBaoYanDanForm.SelectNodeModel child in selectNode.Childs)
                    {
                        bool suc = RecursionAddNode(project, child, newNode, checkCancel, form);
                        if (!suc)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the user chooses: Abort returns false and stops the whole
                // import, Retry runs this same node again with the same arguments, and Ignore
                // returns true so the next sibling continues without this node's children.
                log.Error(ex.Message, ex);
                var r = form.Invoke(() =>
                {
                    return MessageBoxDialog.Show(form, $"导入“{selectNode.Data.Title}” 出现异常 {ex.Message}", "提示", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.None);
                });
                switch (r)
                {
                    case DialogResult.Abort:
                        return false;
                    case DialogResult.Retry:
                        return RecursionAddNode(project, selectNode, toNode, checkCancel, form);
                    case DialogResult.Ignore:
                        return true;
                    default:
                        // Any other dialog result throws.
                        throw new ArgumentOutOfRangeException("selectType");
                }
            }

            return true;
        }

        /// <summary>
        /// 从其它项目导入
        /// </summary>
        private void Import()
        {
            // Imports go under the current node, or under the root when nothing is selected. The
            // target is fixed here, before either dialog opens.
            TreeNode toNode;
            var selectNode = MBTreeView.CurrentNode;
            if (selectNode == null)
            {
                toNode = MBTreeView.Nodes[0];
            }
            else
            {
                toNode = selectNode;
            }

            Form selectProjectForm = null;
            // Two nested dialogs: the project selector calls ok with the chosen project, ok opens
            // the node selector, and the node selector calls ok2 with the chosen nodes, which runs
            // the import.
            var ok = new System.Action<ProjectModel>(project =>
            {
                Form selectNodeForm = null;
                var ok2 = new System.Action<List<SelectBaoYanDanForm.SelectNodeModel>>((nodes) =>
                {
                    // An empty choice shows a message and leaves the node selector open.
                    if (!(nodes?.Count > 0))
                    {
                        MessageBoxDialog.Show(selectNodeForm, "请选择要导入的节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                        return;
                    }

                    //导入
                    ProgressTaskForm.Start("导入表格", true, (XAction<int, string> progressReport, XFunc<bool> checkChancel, Form form) =>
                    {
                        progressReport(-1, string.Empty);
                        // Each chosen top-level entry, with its subtree, goes under the target in
                        // order. The first false from RecursionAddNode, meaning abort or cancel,
                        // returns early and leaves both dialogs open.
                        foreach (var node in nodes)
                        {
                            #region 导入节点

                            // The node selector is passed as the owner for retry dialogs raised
                            // during the import.
                            var suc = RecursionAddNode(project, node, toNode, checkChancel, selectNodeForm);
                            if (!suc)
                            {
                                return;
                            }
                            #endregion
                        }

                        progressReport(100, string.Empty);
                        // Only a complete import closes both dialogs.
                        this.Invoke(new XAction(() =>
                        {
                            selectNodeForm.Close();
                            selectProjectForm.Close();
                        }));
                    }, form =>
                    {

                    }, (ex, form) =>
                    {

                    }, form =>
                    {

                    }, null);
                });
                // The node selector is created after ok2, and ok2 reads selectNodeForm only when
                // it runs, so the captured variable holds the form by then.
                selectNodeForm = new SelectBaoYanDanForm(
                    this._commandSender,
                    this._eventPublisher,
                    this._logFactory,
                    project, 
                    ok2);
                selectNodeForm.StartPosition = FormStartPosition.CenterScreen;
                selectNodeForm.ShowDialog(selectProjectForm);
            });
            // selectProjectForm is assigned before ShowDialog, so the close call in ok2 finds it
            // set.
            selectProjectForm = new TableProjectSelectorForm(this._webViewFactory, this._commandSender, this._logFactory, ok);
            selectProjectForm.StartPosition = FormStartPosition.CenterScreen;
            selectProjectForm.ShowDialog(this);
        }

        /// <summary>
        /// 添加新报验单
        /// </summary>
        /// <param name="toNode"></param>
        /// <param name="cellData"></param>
        /// <param name="nodeType"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private TreeNode AddMbNode(TreeNode toNode, byte[] cellData, BaoYanDanType nodeType, string title)
        {
            // A null target means the root, so new nodes go to the first level.
            if (toNode == null)
            {
                toNode = MBTreeView.Nodes[0];
            }

            // The root has no model Tag, so parentId is null there.
            long? parentId = (toNode.Tag as BaoYanDanModel)?.Id;
            // SortNo is the child count plus one; a target with 3 children gives 4. This uses the
            // count, not the last child's SortNo as the move and import paths do.
            int sortNo = toNode.Nodes.Count + 1;

            var newBaoYan = _commandSender.SendAndGetResult(new CreateNodeCommand()
            {
                CellData = cellData,
                NodeType = nodeType,
                ParentNodeId = parentId,
                SortNo = sortNo,
                Title = title
            }, m => m.ReturnNode);
            _hadChange = true;
            //界面树绑定
            var newBaoYanNode = MappingBaoYanDanNode(newBaoYan);
            //控件绑定和表格展示
            this.Invoke(() =>
            {
                // The tree node is added as the last child after the server returns the created
                // model.
                toNode.Nodes.Add(newBaoYanNode);
            });

            return newBaoYanNode;
        }

        /// <summary>
        /// 新建表格
        /// </summary>
        private void CreateTable()
        {
            var node = MBTreeView.CurrentNode;

            // The validator throws BizException when the title is empty.
            using (NodeEditForm2 form = new NodeEditForm2(item =>
            {
                //判空
                if (string.IsNullOrEmpty(item.Title))
                {
                    throw new BizException("请输入标题");
                }
            }))
            {
                form.Text = "新建表格";
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var data = form.Data;

                    //获取空白Cell的byte[]内容
                    AxCELL50LibU.AxCell cell = CellUtils.GetCell(CellUtils.GetBlankCellContent());
                    // A blank cell is built once, given the default image, turned into bytes and
                    // released. Only those bytes go on to AddMbNode.
                    CellUtils.SetDefaultImage(cell);
                    byte[] emptyCellContent = CellUtils.GetContent(cell);
                    CellUtils.Release(cell);

                    ProgressTaskForm.Start("新建表格", false, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form progressTaskForm) =>
                    {
                        progressReport(-1, null);

                        // The target is the node that was current before the dialog opened; null
                        // falls back to the root inside AddMbNode.
                        TreeNode newNode = AddMbNode(node, emptyCellContent, BaoYanDanType.BaoYanDan, data.Title);
                        this.Invoke(() =>
                        {
                            MBTreeView.SetCurrentNode(newNode, true);
                        });

                        progressReport(100, null);
                    }, null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// 新建目录
        /// </summary>
        private void CreateFolder()
        {
            var node = MBTreeView.CurrentNode;
            // The validator requires at least one non-empty line.
            using (EditMultipleTextForm form = new EditMultipleTextForm(null, (form1, values) =>
            {
                if (!CollectionUtils.Any(values, m => !string.IsNullOrEmpty(m)))
                {
                    throw new BizException("请输入目录名称");
                }
            }))
            {
                form.Text = "新建目录";
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Empty lines are dropped. Lines "A", "", "B" create two folders, A then B,
                    // with SortNo set by the child count at each step.
                    List<string> titles = form.Content.XFindAll(m => !string.IsNullOrEmpty(m));
                    ProgressTaskForm.Start("新建目录", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form progressTaskForm) =>
                    {
                        progressReport(-1, null);
                        foreach (var item in titles)
                        {
                            // Each folder goes under the same captured node and becomes current.
                            // Cancel is checked after each one, so folders already created stay.
                            TreeNode newNode = AddMbNode(node, null, BaoYanDanType.Folder, item);
                            this.Invoke(() =>
                            {
                                MBTreeView.SetCurrentNode(newNode, true);
                            });

                            if (checkCancel())
                            {
                                return;
                            }
                        }

                        progressReport(100, null);
                    }
                    , null, null, null, _log);
                }
            }

        }

        /// <summary>
        /// 递归选择第一个表格节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool RecursionSelectFirstTableNode(TreeNode node)
        {
            // Pre-order search: the first non-folder node found becomes current and stops the
            // search. The root has no model Tag, so it is skipped.
            if (node.Tag is BaoYanDanModel tag && tag.Type != BaoYanDanType.Folder)
            {
                this.Invoke(() =>
                {
                    MBTreeView.SetCurrentNode(node, true);
                });
                return true;
            }

            foreach (TreeNode child in node.Nodes)
            {
                if (RecursionSelectFirstTableNode(child))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 选择第一个表格节点
        /// </summary>
        /// <returns></returns>
        private bool SelectFirstTableNode()
        {
            // After BindTreeView the top-level collection holds just the root, so the search
            // covers the whole tree.
            foreach (TreeNode node in MBTreeView.Nodes)
            {
                if (RecursionSelectFirstTableNode(node))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 更新当前表格的标记标签：只要当前表格选择的Cell发生改变或者点击了表格都要调用这个
        /// </summary>
        private void UpdateCurrentCellTagName()
        {
            string showName;
            // The editor's current cell position is read once and used for both lookups.
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            var cellPosition = CellUtils.GetCurrentPosition(cell);

            string cellVarName = CellUtils.GetCellVarName(cell, cellPosition);
            // A variable name wins over a link.
            if (!string.IsNullOrEmpty(cellVarName))
            {
                showName = cellVarName;
            }
            else
            {
                // With no variable name, a linked cell shows the link's path, built by the command
                // sender and joined with "→".
                var linkModel = LinkUtils.GetCellLinkModel(cell, cellPosition);
                if (linkModel != null)
                {
                    showName = _commandSender.SendAndGetResult(new GetLinkPathStringCommand()
                    {
                        LinkId = linkModel.Note,
                        SplitChar = "→"
                    }, m => m.ReturnPathString);
                }
                else
                {
                    // A cell with neither a variable nor a link clears the box.
                    showName = string.Empty;
                }
            }

            // The text box is set through Invoke, so this can run from any of the cell event
            // handlers.
            this.Invoke(() =>
            {
                CurrentCellTagNameTextBox.Text = showName;
            });
        }

        #endregion

        #region 常见事件

        /// <summary>
        /// 表格打开
        /// </summary>
        private void _cellForm_OnCellOpend(NortaNia.Forms.EditFormV3 cellForm, AxCELL50LibU.AxCell cell)
        {
            // The tag-name box is refreshed whenever the editor opens a cell.
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 工作页删除
        /// </summary>
        private void _cellForm_OnCellSheetDeleted(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, int deletedIndex)
        {
            // Links on the deleted sheet are cleared first. The following call is then given the
            // sheet after the deleted one and the current sheet count, because "- 1 + 1" cancels
            // out. With 3 sheets left after deleting index 1, origin is 2 and current is 3.
            LinkUtils.ClearSheetLink(cell, deletedIndex);//删除链接为对应的工作表赋值
            int originSheetIndex = deletedIndex + 1;
            int currentSheetIndex = cell.GetTotalSheets() - 1 + 1;
            LinkUtils.MoveSheetLinkVarForward(cell, originSheetIndex, currentSheetIndex);
        }

        /// <summary>
        /// 工作页新增
        /// </summary>
        private void _cellForm_OnCellSheetAdded(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, int addedSheetIndex, int? copyFromSheetIndex)
        {
            // Only a copied sheet copies variables from its source; a blank new sheet needs
            // nothing.
            if (copyFromSheetIndex != null)
            {
                LinkUtils.CopySheetVar(cell, (int)copyFromSheetIndex, addedSheetIndex);
            }
        }

        /// <summary>
        /// 工作页改变
        /// </summary>
        private void _cellForm_OnCellSheetChangedEvent(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_SheetChangedEvent e)
        {
            // Skips the refresh when the sheet did not really change.
            if (e.newsheet == e.oldsheet)
                return;
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 选择改变
        /// </summary>
        private void _cellForm_OnCellSelectChanged(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_SelChangedEvent e)
        {
            // Every selection change refreshes the tag-name box.
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        private void _cellForm_OnCellMouseLClick(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_MouseLClickEvent e)
        {
            // A left click also refreshes it.
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 格式改变
        /// </summary>
        private void _cellForm_OnCellFormatChanged(NortaNia.Forms.EditFormV3 cellForm, AxCELL50LibU.AxCell e)
        {
        }

        /// <summary>
        /// 多选框改变
        /// </summary>
        private void _cellForm_OnCellCheckCellChanged(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_CheckCellChangedEvent e)
        {

        }

        /// <summary>
        /// 编辑结束
        /// </summary>
        private void _cellForm_OnCellEditFinish(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_EditFinishEvent e)
        {

        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        private void _cellForm_OnCellMouseDClick(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_MouseDClickEvent e)
        {

        }

        /// <summary>
        /// 单元格移动
        /// </summary>
        private void _cellForm_OnCellCellMove(NortaNia.Forms.EditFormV3 form, AxCELL50LibU.AxCell cell, AxCELL50LibU._DCell2000Events_AllowMoveEvent e)
        {

        }

        //窗口显示后
        private void BaoYanDanMbManager_Shown(object sender, EventArgs e)
        {
            // The hosted editor is shown only now: under Mono, ShowDialog disables every form
            // already shown, a hosted one too, so it would take no input while this window is open.
            _cellForm.Show();
            // The splitter position is set after showing, and replaces the 409 set in
            // InitializeComponent.
            MainSplitContainer1.SplitterDistance = 350;

            ProgressTaskForm.Start("加载模板", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form f) =>
            {
                List<BaoYanDanModel> infos;
                // Retries the load until it succeeds, the user cancels, or the user declines a
                // retry.
                while (true)
                {
                    progressReport(-1, "");
                    if (checkCancel())
                    {
                        return;
                    }
                    try
                    {
                        // A null result is treated as an empty list, which yields a tree with only
                        // the root.
                        infos = this._commandSender.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes) ?? new List<BaoYanDanModel>();
                        break;
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        progressReport(0, "");
                        bool goRetry = f.Invoke(() =>
                        {
                            return MessageBoxDialog.Show(f, "加载数据失败,是否重试？" +
                                Environment.NewLine + "错误描述：" + ex.Message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes;
                        });
                        if (goRetry)
                        {
                            continue;
                        }
                        else
                        {
                            // Declining a retry closes the whole window.
                            this.Invoke(() =>
                            {
                                Close();
                            });
                            return;
                        }
                    }
                }

                //加载树
                this.Invoke(() =>
                {
                    // The tree is hidden while thousands of Invoke calls add nodes, and shown
                    // again afterwards.
                    MBTreeView.Visible = false;
                });
                // Progress is the current count as a percentage of the total, plus "current/total"
                // text. Cancel makes BindTreeView stop early.
                BindTreeView(infos, (total, current) =>
                {
                    progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                    if (checkCancel())
                    {
                        return false;
                    }
                    return true;
                });
                // This runs even after a cancelled bind, so the partial tree is shown and the
                // first-table search still runs.
                progressReport(100, "");
                this.Invoke(() =>
                {
                    MBTreeView.Visible = true;
                });

                // Selects the first table found, if any, once the tree is visible.
                SelectFirstTableNode();
            }, f =>
            {
            }, null, null, _log);
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        private void BaoYanDanMbManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings windows close first, then any pending cell edit is saved, and only after
            // that is the reload sent, so the saved change sets _hadChange in time.
            _randomSettingForm?.Close();
            _jianV4SettingForm?.Close();
            _cellManagerForm?.Close();
            SaveCellIfChange();
            if (_hadChange)
            {
                _commandSender.Send(new ReloadSelfBaoYanDanCommand());
            }
        }

        /// <summary>
        /// 选择某个节点
        /// </summary>
        private void MBTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // The root has no model Tag, so selecting it passes null and hides the editor.
            BaoYanDanModel baoyanDanNode = node.Tag as BaoYanDanModel;
            //更新表格信息
            ShowNode(baoyanDanNode);
        }

        /// <summary>
        /// 节点菜单打开前
        /// </summary>
        private void BaoYanMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no current node the menu keeps the enabled states from its last opening.
            TreeNode node = MBTreeView.CurrentNode;
            if (node == null)
            {
                return;
            }

            BaoYanDanModel part = node.Tag as BaoYanDanModel;

            // Defaults for the root: only the two add items are enabled.
            MBMenu_AddFolder.Enabled = true;
            AddTableMenuItem.Enabled = true;
            MBMenu_ImportExcel.Enabled = false;
            MBMenu_Delete.Enabled = false;
            MBMenu_Rename.Enabled = false;
            CopyMenuItem.Enabled = false;
            PasteMenuItem.Enabled = false;

            if (part == null)
            {
                return;
            }

            // Any template node can be renamed, deleted or copied; Excel import is for tables
            // only.
            MBMenu_Rename.Enabled = true;
            MBMenu_Delete.Enabled = true;
            MBMenu_ImportExcel.Enabled = part.Type != BaoYanDanType.Folder;
            CopyMenuItem.Enabled = true;
            // Paste is enabled only after a copy has stored at least one entry.
            PasteMenuItem.Enabled = _copyDatas?.Count > 0;
        }

        /// <summary>
        /// 新建表格
        /// </summary>
        private void AddTableMenuItem_Click(object sender, EventArgs e)
        {
            CreateTable();
        }

        /// <summary>
        /// 新建多张表格
        /// </summary>
        private void AddMutipleTableMenuItem_Click(object sender, EventArgs e)
        {
            // Works like CreateFolder, but each non-empty line becomes a table with default blank
            // content.
            TreeNode node = MBTreeView.CurrentNode;

            using (EditMultipleTextForm form = new EditMultipleTextForm(null, (form1, values) =>
            {
                if (!CollectionUtils.Any(values, m => !string.IsNullOrEmpty(m)))
                {
                    throw new BizException("请输入表格名称");
                }
            }))
            {
                form.Text = "新建表格";
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    //获取Cell的byte[]内容
                    AxCELL50LibU.AxCell cell = CellUtils.GetCell(CellUtils.GetBlankCellContent());
                    // One set of blank bytes is shared by every table created below.
                    CellUtils.SetDefaultImage(cell);
                    byte[] emptyCellContent = CellUtils.GetContent(cell);
                    CellUtils.Release(cell);

                    List<string> titles = form.Content.XFindAll(m => !string.IsNullOrEmpty(m));
                    ProgressTaskForm.Start("新建表格", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form progressTaskForm) =>
                    {
                        progressReport(-1, null);

                        foreach (var item in titles)
                        {
                            // Each table goes under the same captured node and becomes current;
                            // cancel is checked after each one.
                            TreeNode newNode = AddMbNode(node, emptyCellContent, BaoYanDanType.BaoYanDan, item);
                            this.Invoke(() =>
                            {
                                MBTreeView.SetCurrentNode(newNode, true);
                            });

                            if (checkCancel())
                            {
                                return;
                            }
                        }

                        progressReport(100, null);
                    }, null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// 新建目录
        /// </summary>
        private void AddFolderMenuItem_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        /// <summary>
        /// 重命名菜单
        /// </summary>
        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            //更新控件信息
            TreeNode node = MBTreeView.CurrentNode;
            // The root has no model, so nothing happens for it.
            BaoYanDanModel part = node.Tag as BaoYanDanModel;
            if (part == null)
            {
                return;
            }

            //显示窗口
            var fp = new NodeEditForm2.DataModel();
            fp.Title = part.Title;
            using (NodeEditForm2 form = new NodeEditForm2(fp, data =>
            {
                if (string.IsNullOrEmpty(data.Title))
                {
                    throw new BizException("请输入标题");
                }
            }))
            {
                form.Text = "属性";
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var data = form.Data;
                    // The server is updated first, then the model title, then the node text
                    // through UpdateNode.
                    _commandSender.Send(new UpdateBaoYanDanInfoCommand()
                    {
                        BaoYanDanId = part.Id,
                        Title = data.Title
                    });
                    _hadChange = true;
                    part.Title = data.Title;

                    UpdateNode(node);
                }
            }
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            // 获取选中的节点
            List<TreeNode> nodes = new List<TreeNode>();
            // Root and null entries are skipped; an empty result throws BizException.
            foreach (TreeNode node in MBTreeView.SelectedNodes)
            {
                if (node == null)
                {
                    continue;
                }

                BaoYanDanModel part = node.Tag as BaoYanDanModel;
                if (part == null)
                {
                    continue;
                }

                nodes.Add(node);
            }

            if (nodes.Count == 0)
            {
                throw new BizException("请选择节点");
            }

            if (MessageBoxDialog.Show(this, "确定要删除选中项？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
            {
                return;
            }

            // ShowNode(null) saves any pending edit and hides the editor before the nodes are
            // deleted.
            ShowNode(null);
            ProgressTaskForm.Start("删除节点", true, (XAction<int, string> p, XFunc<bool> q, Form f) =>
            {
                foreach (var node in nodes)
                {
                    BaoYanDanModel part = (BaoYanDanModel)node.Tag;

                    // One delete command per selected node. Removing a tree node also removes its
                    // child nodes from the view.
                    _commandSender.Send(new DeleteNodeCommand()
                    {
                        NodeId = part.Id
                    });
                    _hadChange = true;
                    this.Invoke(() =>
                    {
                        node.Remove();
                    });
                }
            }, null, null, null, _log);
        }

        /// <summary>
        /// 导入Excel菜单
        /// </summary>
        private void ImportExcelMenuItem_Click(object sender, EventArgs e)
        {
            //获取文件
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                // The filter allows .xls and .xlsx, and a single file.
                fileDialog.Filter = "所有表格文件 (*.xls/*.xlsx)|*.xls;*.xlsx|Excel 97-2003版本(*.xls)|*.xls|Excel 2007+版本(*.xlsx)|*.xlsx";
                fileDialog.Multiselect = false;
                if (fileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                var filePath = fileDialog.FileName;
                // All existing cell variables are deleted only after the user confirms the
                // overwrite.
                if (MessageBoxDialog.Show(this, "导入表格将覆盖当前表格，继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes)
                {
                    AxCELL50LibU.AxCell cell = _cellForm.GetCell();
                    CellUtils.DeleteAllVar(cell);

                    ProgressTaskForm.Start("导入Excel", false, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form progressTaskForm) =>
                    {
                        // An exact ".xlsx" goes through the conversion path. Anything else,
                        // including an upper-case extension, is imported directly.
                        if (Path.GetExtension(filePath) == ".xlsx")
                        {
                            // The .xlsx is converted to an intermediate file, which is imported
                            // and then deleted from the source file's directory. Failed
                            // conversions are turned into messages.
                            var copyStatus = CopyATableFile.CopyWorkbook(filePath, false);
                            if (copyStatus == CopyATableFile.ProcessStatus.ConvertSuccess)
                            {
                                //把中间文件导入到cell中
                                cell.ImportExcelFile(CopyATableFile.ExcelName);

                                var deleteTempFileStatus = CopyATableFile.DeleteTempFile(Path.GetDirectoryName(filePath));
                                if (deleteTempFileStatus != CopyATableFile.ProcessStatus.DeleteSuccess)
                                {
                                    throw new Exception("删除临时文件发生意外");
                                }
                            }
                            else
                            {
                                //异常处理
                                switch (copyStatus)
                                {
                                    case CopyATableFile.ProcessStatus.NoExists:
                                        throw new BizException("所选的excel文件不存在");
                                    case CopyATableFile.ProcessStatus.IsOccupied:
                                        throw new BizException("所选的excel文件被占用");
                                    default:
                                        throw new Exception("导入excel文件失败");
                                }
                            }
                        }
                        else
                        {
                            cell.ImportExcelFile(filePath);
                        }

                        // Marks the cell modified so the next SaveCellIfChange, on switching node
                        // or closing, stores the imported content.
                        CellUtils.SetModified(cell, true);

                    }, null, null, null, _log);
                }
            }
        }

        /// <summary>
        /// 按钮：表格设置：设置随机示例数
        /// </summary>
        private void SetRandomButton_Click(object sender, EventArgs e)
        {
            // Any open instance is closed first, so only one window exists at a time.
            _randomSettingForm?.Close();
            _randomSettingForm = new RandomSettingForm();
            _randomSettingForm.FormClosing += (a, b) =>
            {
                _randomSettingForm = null;
            };
            // Setting Owner keeps the window above this form and tied to it.
            _randomSettingForm.Owner = this;
            _randomSettingForm.Show();
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            // The window starts on the current cell; ShowNode hands it later cells.
            _randomSettingForm.SetCell(cell);
        }

        /// <summary>
        /// 按钮：表格设置：检验批设置
        /// </summary>
        private void JianSetButton_Click(object sender, EventArgs e)
        {
            _jianV4SettingForm?.Close();
            // Same single-instance pattern as SetRandomButton_Click.
            _jianV4SettingForm = new JianV42SettingForm(this._commandSender, this._logFactory, false);
            _jianV4SettingForm.FormClosing += (a, b) =>
            {
                _jianV4SettingForm = null;
            };
            _jianV4SettingForm.Owner = this;
            _jianV4SettingForm.Show();
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            _jianV4SettingForm.SetCell(cell);
        }

        /// <summary>
        /// 按钮：表格设置：表格变量设置(区域名、工作页名、图片名等变量)
        /// </summary>
        private void CellSetButton_Click(object sender, EventArgs e)
        {
            _cellManagerForm?.Close();
            // Same pattern; the admin flag is passed on.
            _cellManagerForm = new CellVarManagerForm(this._isAdmin);
            _cellManagerForm.FormClosing += (a, b) =>
            {
                _cellManagerForm = null;
            };
            _cellManagerForm.Owner = this;
            _cellManagerForm.Show();
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            _cellManagerForm.SetCell(cell);
        }

        /// <summary>
        /// 按钮：表格设置：链接设置
        /// </summary>
        private void CellLinkSetReLinkButton_Click(object sender, EventArgs e)
        {
            // The current cell's link Note, if any, is passed so the dialog starts on that link.
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            string selectedTreePath = LinkUtils.GetCellLinkModel(cell, CellUtils.GetCurrentPosition(cell))?.Note;
            var nodes = _commandSender.SendAndGetResult(new GetLinksCommand(), m => m.ReturnLinks);
            using (LinkSelectDialog viewer = new LinkSelectDialog(_commandSender, _eventPublisher, _logFactory, LinkSelectDialog.Mode.SelectLeaf, nodes, selectedTreePath))
            {
                viewer.StartPosition = FormStartPosition.CenterScreen;
                if (viewer.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen link is applied to the whole selected area, then the tag-name box
                    // is refreshed.
                    _commandSender.Send(new SetLinkToCellAreaCommand()
                    {
                        Cell = cell,
                        LinkNodeCode = viewer.ReturnSelectNodeSetting.Id,
                        Area = CellUtils.GetSelectedArea(cell)
                    });
                    UpdateCurrentCellTagName();
                }
            }
        }

        /// <summary>
        /// 按钮：表格设置：清除链接
        /// </summary>
        private void CellLinkSetClearButton_Click(object sender, EventArgs e)
        {
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            // Clears links in the selected area only.
            _commandSender.Send(new ClearLinkToCellCommand()
            {
                Cell = cell,
                Area = CellUtils.GetSelectedArea(cell)
            });
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 按钮：表格设置：清除表格链接
        /// </summary>
        private void ClearAllCellLinkButton_Click(object sender, EventArgs e)
        {
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            // Clears every link in the cell.
            _commandSender.Send(new ClearAllLinkToCellCommand()
            {
                Cell = cell
            });
            UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 按钮："移上"
        /// </summary>
        private void ToolMoveUp_Click(object sender, EventArgs e)
        {
            // The result is ignored. The root, or a mixed-parent selection, throws BizException.
            MoveUpOrDown(MBTreeView.SelectedNodes, true);
        }

        /// <summary>
        /// 按钮："移下"
        /// </summary>
        private void ToolMoveDown_Click(object sender, EventArgs e)
        {
            MoveUpOrDown(MBTreeView.SelectedNodes, false);
        }

        /// <summary>
        /// 按钮："移左"
        /// </summary>
        private void ToolMoveLeft_Click(object sender, EventArgs e)
        {
            // The target is the grandparent of the current node. It is null for the root or its
            // direct children, and then nothing moves.
            TreeNode node = MBTreeView.CurrentNode?.Parent?.Parent;
            if (MoveUpGradeOrDownGrade(MBTreeView.SelectedNodes, node, true))
            {
                // Makes sure the new parent is expanded when the move succeeded.
                if (!node.IsExpanded)
                {
                    node.Expand();
                }
            }
        }

        /// <summary>
        /// 按钮："移右"
        /// </summary>
        private void ToolMoveRight_Click(object sender, EventArgs e)
        {
            // Move right puts the nodes under the nearest previous sibling that is not selected,
            // which becomes their parent. With no such sibling, nothing moves.
            TreeNode node = MBTreeView.CurrentNode?.PrevNode;
            // For siblings A, B, C with B and C selected and C current: B is selected, so the
            // search goes on to A, and A becomes the parent.
            while (node != null && MBTreeView.SelectedNodes.Contains(node))
            {
                node = node.PrevNode;
            }
            // On success the new parent is expanded to show the moved nodes.
            if (MoveUpGradeOrDownGrade(MBTreeView.SelectedNodes, node, false))
            {
                if (!node.IsExpanded)
                {
                    node.Expand();
                }
            }
        }

        /// <summary>
        /// 复制菜单
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            // Each copy replaces the stored list. Selected root nodes give null and are skipped.
            var nodes = MBTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择模板节点");
            }
            _copyDatas = new List<CopyModel>();
            foreach (TreeNode node in nodes)
            {
                CopyModel copyData = GetCopyData(node);
                if (copyData != null)
                {
                    _copyDatas.Add(copyData);
                }
            }
        }

        /// <summary>
        /// 粘贴菜单
        /// </summary>
        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            // Pasting needs a current node and a non-empty copied list; either missing throws
            // BizException.
            var node = MBTreeView.CurrentNode;
            if (node == null)
            {
                throw new BizException("请选择模板节点");
            }

            if (!(_copyDatas?.Count > 0))
            {
                throw new BizException("请先复制自建模板");
            }

            ProgressTaskForm.Start("粘贴自建模板", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form f) =>
            {
                progressReport(-1, string.Empty);

                // Each copied subtree is pasted under the current node in order. The list is kept,
                // so the same copy can be pasted again.
                foreach (var copyData in _copyDatas)
                {
                    PasteCopiedData(node, copyData);
                }
                progressReport(100, string.Empty);
            }, null, null, null, _log);
        }

        /// <summary>
        /// 菜单项;;;从其它项目导入
        /// </summary>
        private void ImportFromProjectMenuItem_Click(object sender, EventArgs e)
        {
            Import();
        }

        /// <summary>
        /// 按钮"导入"
        /// </summary>
        private void ImportButton_Click(object sender, EventArgs e)
        {
            Import();
        }

        /// <summary>
        /// 打印预览按钮事件
        /// </summary>
        private void PrintButton_Click(object sender, EventArgs e)
        {
            //更新控件信息
            TreeNode node = MBTreeView.CurrentNode;
            // Preview runs only for a table node; the root and folders return.
            if (node == null)
            {
                return;
            }

            if (!(node.Tag is BaoYanDanModel))
            {
                return;
            }

            BaoYanDanModel mb = node.Tag as BaoYanDanModel;
            if (mb.Type == BaoYanDanType.Folder)
            {
                return;
            }
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            // Prints from the editor's current cell, which ShowNode keeps in step with the
            // selected node.
            CellUtils.PrintView(cell, false, true);
        }

        /// <summary>
        /// 按钮"新建目录"
        /// </summary>
        private void CreateFolderButton_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }

        /// <summary>
        /// 按钮"新建表格"
        /// </summary>
        private void CreateTableButton_Click(object sender, EventArgs e)
        {
            CreateTable();
        }

        #endregion

        #region 界面布局

        /// <summary>
        /// Designer layout. It wires the tree's context menu, whose Opening event sets the menu
        /// items, sets the image keys used by SetNodeImage, and connects the Shown and FormClosing
        /// handlers that start loading and finish saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaoYanDanMbManager));
            this.MbNodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddTableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddMutipleTableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MBMenu_AddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportFromProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MBMenu_ImportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MBMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.MBMenu_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.MBTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainSplitContainer1 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MBTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.Tool = new System.Windows.Forms.ToolStrip();
            this.CreateFolderButton = new System.Windows.Forms.ToolStripButton();
            this.CreateTableButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolMoveLeft = new System.Windows.Forms.ToolStripButton();
            this.ToolMoveUp = new System.Windows.Forms.ToolStripButton();
            this.ToolMoveDown = new System.Windows.Forms.ToolStripButton();
            this.ToolMoveRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportButton = new System.Windows.Forms.ToolStripButton();
            this.PrintButton = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CellPanel = new System.Windows.Forms.Panel();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.CellFormLinkToolSplitContainer = new System.Windows.Forms.SplitContainer();
            this.CellLinkSetLabel = new System.Windows.Forms.Label();
            this.CellFormLinkToolSplitContainer2 = new System.Windows.Forms.SplitContainer();
            this.CurrentCellTagNameTextBox = new System.Windows.Forms.TextBox();
            this.JianSetButton = new System.Windows.Forms.Button();
            this.SetRandomButton = new System.Windows.Forms.Button();
            this.CellLinkSetReLinkButton = new System.Windows.Forms.Button();
            this.CellLinkSetClearButton = new System.Windows.Forms.Button();
            this.ClearAllCellLinkButton = new System.Windows.Forms.Button();
            this.CellSetButton = new System.Windows.Forms.Button();
            this.MbNodeMenu.SuspendLayout();
            this.MainSplitContainer1.Panel1.SuspendLayout();
            this.MainSplitContainer1.Panel2.SuspendLayout();
            this.MainSplitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.Tool.SuspendLayout();
            this.panel2.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.CellFormLinkToolSplitContainer.Panel1.SuspendLayout();
            this.CellFormLinkToolSplitContainer.Panel2.SuspendLayout();
            this.CellFormLinkToolSplitContainer.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.Panel1.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.Panel2.SuspendLayout();
            this.CellFormLinkToolSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MbNodeMenu
            // 
            this.MbNodeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MbNodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTableMenuItem,
            this.AddMutipleTableMenuItem,
            this.MBMenu_AddFolder,
            this.ImportFromProjectMenuItem,
            this.toolStripSeparator2,
            this.MBMenu_ImportExcel,
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.MBMenu_Delete,
            this.MBMenu_Rename});
            this.MbNodeMenu.Name = "ProjectContextMenuStrip";
            this.MbNodeMenu.Size = new System.Drawing.Size(165, 244);
            this.MbNodeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.BaoYanMenu_Opening);
            // 
            // AddTableMenuItem
            // 
            this.AddTableMenuItem.Image = global::NYCCPApp.Properties.Resources.add_notes;
            this.AddTableMenuItem.Name = "AddTableMenuItem";
            this.AddTableMenuItem.Size = new System.Drawing.Size(164, 26);
            this.AddTableMenuItem.Text = "新建表格";
            this.AddTableMenuItem.Click += new System.EventHandler(this.AddTableMenuItem_Click);
            // 
            // AddMutipleTableMenuItem
            // 
            this.AddMutipleTableMenuItem.Image = global::NYCCPApp.Properties.Resources.add_notes;
            this.AddMutipleTableMenuItem.Name = "AddMutipleTableMenuItem";
            this.AddMutipleTableMenuItem.Size = new System.Drawing.Size(164, 26);
            this.AddMutipleTableMenuItem.Text = "新建多张表格";
            this.AddMutipleTableMenuItem.Click += new System.EventHandler(this.AddMutipleTableMenuItem_Click);
            // 
            // MBMenu_AddFolder
            // 
            this.MBMenu_AddFolder.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.MBMenu_AddFolder.Name = "MBMenu_AddFolder";
            this.MBMenu_AddFolder.Size = new System.Drawing.Size(164, 26);
            this.MBMenu_AddFolder.Text = "新建目录";
            this.MBMenu_AddFolder.Click += new System.EventHandler(this.AddFolderMenuItem_Click);
            // 
            // ImportFromProjectMenuItem
            // 
            this.ImportFromProjectMenuItem.Image = global::NYCCPApp.Properties.Resources.database;
            this.ImportFromProjectMenuItem.Name = "ImportFromProjectMenuItem";
            this.ImportFromProjectMenuItem.Size = new System.Drawing.Size(164, 26);
            this.ImportFromProjectMenuItem.Text = "从其它项目导入";
            this.ImportFromProjectMenuItem.Click += new System.EventHandler(this.ImportFromProjectMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // MBMenu_ImportExcel
            // 
            this.MBMenu_ImportExcel.Image = global::NYCCPApp.Properties.Resources.text_ad;
            this.MBMenu_ImportExcel.Name = "MBMenu_ImportExcel";
            this.MBMenu_ImportExcel.Size = new System.Drawing.Size(164, 26);
            this.MBMenu_ImportExcel.Text = "导入Excel";
            this.MBMenu_ImportExcel.Click += new System.EventHandler(this.ImportExcelMenuItem_Click);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Size = new System.Drawing.Size(164, 26);
            this.CopyMenuItem.Text = "复制";
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Image = global::NYCCPApp.Properties.Resources.content_paste;
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Size = new System.Drawing.Size(164, 26);
            this.PasteMenuItem.Text = "粘贴";
            this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // MBMenu_Delete
            // 
            this.MBMenu_Delete.Image = global::NYCCPApp.Properties.Resources.delete;
            this.MBMenu_Delete.Name = "MBMenu_Delete";
            this.MBMenu_Delete.Size = new System.Drawing.Size(164, 26);
            this.MBMenu_Delete.Text = "删除";
            this.MBMenu_Delete.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // MBMenu_Rename
            // 
            this.MBMenu_Rename.Image = global::NYCCPApp.Properties.Resources.edit;
            this.MBMenu_Rename.Name = "MBMenu_Rename";
            this.MBMenu_Rename.Size = new System.Drawing.Size(164, 26);
            this.MBMenu_Rename.Text = "属性";
            this.MBMenu_Rename.Click += new System.EventHandler(this.RenameMenuItem_Click);
            // 
            // MBTreeViewNodeImageList
            // 
            this.MBTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MBTreeViewNodeImageList.ImageStream")));
            this.MBTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MBTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.MBTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.MBTreeViewNodeImageList.Images.SetKeyName(6, "SelfBu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(7, "SelfZhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(8, "SelfXiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(9, "SelfJian");
            this.MBTreeViewNodeImageList.Images.SetKeyName(10, "SelfShi");
            // 
            // MainSplitContainer1
            // 
            this.MainSplitContainer1.ButtonBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(236)))));
            this.MainSplitContainer1.ButtonHoverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(189)))), ((int)(((byte)(251)))));
            this.MainSplitContainer1.ButtonHoverTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.ButtonSize = 100;
            this.MainSplitContainer1.ButtonTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplitContainer1.IsCollapse = false;
            this.MainSplitContainer1.Location = new System.Drawing.Point(34, 10);
            this.MainSplitContainer1.Name = "MainSplitContainer1";
            // 
            // MainSplitContainer1.Panel1
            // 
            this.MainSplitContainer1.Panel1.Controls.Add(this.panel1);
            this.MainSplitContainer1.Panel1.Controls.Add(this.Tool);
            this.MainSplitContainer1.Panel1MinSize = 0;
            // 
            // MainSplitContainer1.Panel2
            // 
            this.MainSplitContainer1.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MainSplitContainer1.Panel2.Controls.Add(this.panel2);
            this.MainSplitContainer1.Panel2.Controls.Add(this.ButtonPanel);
            this.MainSplitContainer1.Size = new System.Drawing.Size(1112, 460);
            this.MainSplitContainer1.SplitterDistance = 409;
            this.MainSplitContainer1.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Panel1;
            this.MainSplitContainer1.SplitterWidth = 10;
            this.MainSplitContainer1.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.MBTreeView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(409, 433);
            this.panel1.TabIndex = 8;
            // 
            // MBTreeView
            // 
            this.MBTreeView.AllowDrop = true;
            this.MBTreeView.ContextMenuStrip = this.MbNodeMenu;
            this.MBTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.MBTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.MBTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MBTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MBTreeView.HideSelection = false;
            this.MBTreeView.ImageIndex = 0;
            this.MBTreeView.ImageList = this.MBTreeViewNodeImageList;
            this.MBTreeView.Location = new System.Drawing.Point(0, 0);
            this.MBTreeView.Name = "MBTreeView";
            this.MBTreeView.SelectedImageIndex = 0;
            this.MBTreeView.Size = new System.Drawing.Size(409, 433);
            this.MBTreeView.TabIndex = 5;
            this.MBTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.MBTreeView_TreeNodeChanged);
            // 
            // Tool
            // 
            this.Tool.BackColor = System.Drawing.Color.Transparent;
            this.Tool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.Tool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.Tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateFolderButton,
            this.CreateTableButton,
            this.toolStripSeparator3,
            this.ToolMoveLeft,
            this.ToolMoveUp,
            this.ToolMoveDown,
            this.ToolMoveRight,
            this.toolStripSeparator1,
            this.ImportButton,
            this.PrintButton});
            this.Tool.Location = new System.Drawing.Point(0, 0);
            this.Tool.Name = "Tool";
            this.Tool.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.Tool.Size = new System.Drawing.Size(409, 27);
            this.Tool.TabIndex = 7;
            this.Tool.Text = "toolStrip1";
            // 
            // CreateFolderButton
            // 
            this.CreateFolderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CreateFolderButton.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.CreateFolderButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateFolderButton.Name = "CreateFolderButton";
            this.CreateFolderButton.Size = new System.Drawing.Size(24, 24);
            this.CreateFolderButton.Text = "新建目录";
            this.CreateFolderButton.Click += new System.EventHandler(this.CreateFolderButton_Click);
            // 
            // CreateTableButton
            // 
            this.CreateTableButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CreateTableButton.Image = global::NYCCPApp.Properties.Resources.add_notes;
            this.CreateTableButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CreateTableButton.Name = "CreateTableButton";
            this.CreateTableButton.Size = new System.Drawing.Size(24, 24);
            this.CreateTableButton.Text = "新建表格";
            this.CreateTableButton.Click += new System.EventHandler(this.CreateTableButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolMoveLeft
            // 
            this.ToolMoveLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolMoveLeft.Image = global::NYCCPApp.Properties.Resources.arrow_back;
            this.ToolMoveLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMoveLeft.Name = "ToolMoveLeft";
            this.ToolMoveLeft.Size = new System.Drawing.Size(24, 24);
            this.ToolMoveLeft.Text = "移左";
            this.ToolMoveLeft.ToolTipText = "选中节点移至上级";
            this.ToolMoveLeft.Click += new System.EventHandler(this.ToolMoveLeft_Click);
            // 
            // ToolMoveUp
            // 
            this.ToolMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolMoveUp.Image = global::NYCCPApp.Properties.Resources.arrow_upward;
            this.ToolMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMoveUp.Name = "ToolMoveUp";
            this.ToolMoveUp.Size = new System.Drawing.Size(24, 24);
            this.ToolMoveUp.Text = "移上";
            this.ToolMoveUp.ToolTipText = "选中节点向上移动一个位置";
            this.ToolMoveUp.Click += new System.EventHandler(this.ToolMoveUp_Click);
            // 
            // ToolMoveDown
            // 
            this.ToolMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolMoveDown.Image = global::NYCCPApp.Properties.Resources.arrow_downward;
            this.ToolMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMoveDown.Name = "ToolMoveDown";
            this.ToolMoveDown.Size = new System.Drawing.Size(24, 24);
            this.ToolMoveDown.Text = "移下";
            this.ToolMoveDown.ToolTipText = "选中节点向下移动一个位置";
            this.ToolMoveDown.Click += new System.EventHandler(this.ToolMoveDown_Click);
            // 
            // ToolMoveRight
            // 
            this.ToolMoveRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolMoveRight.Image = global::NYCCPApp.Properties.Resources.arrow_forward;
            this.ToolMoveRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolMoveRight.Name = "ToolMoveRight";
            this.ToolMoveRight.Size = new System.Drawing.Size(24, 24);
            this.ToolMoveRight.Text = "移右";
            this.ToolMoveRight.ToolTipText = "选中节点移至下级";
            this.ToolMoveRight.Click += new System.EventHandler(this.ToolMoveRight_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // ImportButton
            // 
            this.ImportButton.Image = global::NYCCPApp.Properties.Resources.database;
            this.ImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(56, 24);
            this.ImportButton.Text = "导入";
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // PrintButton
            // 
            this.PrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PrintButton.Image = global::NYCCPApp.Properties.Resources.print;
            this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(24, 24);
            this.PrintButton.Text = "打印预览";
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel2.Controls.Add(this.CellPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(693, 432);
            this.panel2.TabIndex = 2;
            // 
            // CellPanel
            // 
            this.CellPanel.Location = new System.Drawing.Point(70, 47);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new System.Drawing.Size(260, 283);
            this.CellPanel.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.CellFormLinkToolSplitContainer);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Location = new System.Drawing.Point(0, 432);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(693, 28);
            this.ButtonPanel.TabIndex = 1;
            // 
            // CellFormLinkToolSplitContainer
            // 
            this.CellFormLinkToolSplitContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CellFormLinkToolSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.CellFormLinkToolSplitContainer.IsSplitterFixed = true;
            this.CellFormLinkToolSplitContainer.Location = new System.Drawing.Point(0, 4);
            this.CellFormLinkToolSplitContainer.Name = "CellFormLinkToolSplitContainer";
            // 
            // CellFormLinkToolSplitContainer.Panel1
            // 
            this.CellFormLinkToolSplitContainer.Panel1.Controls.Add(this.CellLinkSetLabel);
            // 
            // CellFormLinkToolSplitContainer.Panel2
            // 
            this.CellFormLinkToolSplitContainer.Panel2.Controls.Add(this.CellFormLinkToolSplitContainer2);
            this.CellFormLinkToolSplitContainer.Size = new System.Drawing.Size(693, 24);
            this.CellFormLinkToolSplitContainer.SplitterDistance = 35;
            this.CellFormLinkToolSplitContainer.TabIndex = 16;
            // 
            // CellLinkSetLabel
            // 
            this.CellLinkSetLabel.AutoSize = true;
            this.CellLinkSetLabel.Location = new System.Drawing.Point(5, 3);
            this.CellLinkSetLabel.Name = "CellLinkSetLabel";
            this.CellLinkSetLabel.Size = new System.Drawing.Size(29, 12);
            this.CellLinkSetLabel.TabIndex = 24;
            this.CellLinkSetLabel.Text = "链接";
            // 
            // CellFormLinkToolSplitContainer2
            // 
            this.CellFormLinkToolSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CellFormLinkToolSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.CellFormLinkToolSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.CellFormLinkToolSplitContainer2.Name = "CellFormLinkToolSplitContainer2";
            // 
            // CellFormLinkToolSplitContainer2.Panel1
            // 
            this.CellFormLinkToolSplitContainer2.Panel1.Controls.Add(this.CurrentCellTagNameTextBox);
            // 
            // CellFormLinkToolSplitContainer2.Panel2
            // 
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellSetButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.JianSetButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.SetRandomButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellLinkSetReLinkButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.CellLinkSetClearButton);
            this.CellFormLinkToolSplitContainer2.Panel2.Controls.Add(this.ClearAllCellLinkButton);
            this.CellFormLinkToolSplitContainer2.Size = new System.Drawing.Size(654, 24);
            this.CellFormLinkToolSplitContainer2.SplitterDistance = 251;
            this.CellFormLinkToolSplitContainer2.TabIndex = 0;
            // 
            // CurrentCellTagNameTextBox
            // 
            this.CurrentCellTagNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentCellTagNameTextBox.Location = new System.Drawing.Point(0, 0);
            this.CurrentCellTagNameTextBox.Name = "CurrentCellTagNameTextBox";
            this.CurrentCellTagNameTextBox.ReadOnly = true;
            this.CurrentCellTagNameTextBox.Size = new System.Drawing.Size(251, 21);
            this.CurrentCellTagNameTextBox.TabIndex = 22;
            // 
            // JianSetButton
            // 
            this.JianSetButton.Location = new System.Drawing.Point(282, 0);
            this.JianSetButton.Name = "JianSetButton";
            this.JianSetButton.Size = new System.Drawing.Size(73, 23);
            this.JianSetButton.TabIndex = 29;
            this.JianSetButton.Text = "检验批设置";
            this.JianSetButton.UseVisualStyleBackColor = true;
            this.JianSetButton.Click += new System.EventHandler(this.JianSetButton_Click);
            // 
            // SetRandomButton
            // 
            this.SetRandomButton.Location = new System.Drawing.Point(210, 0);
            this.SetRandomButton.Name = "SetRandomButton";
            this.SetRandomButton.Size = new System.Drawing.Size(73, 23);
            this.SetRandomButton.TabIndex = 28;
            this.SetRandomButton.Text = "示例数设置";
            this.SetRandomButton.UseVisualStyleBackColor = true;
            this.SetRandomButton.Click += new System.EventHandler(this.SetRandomButton_Click);
            // 
            // CellLinkSetReLinkButton
            // 
            this.CellLinkSetReLinkButton.AutoSize = true;
            this.CellLinkSetReLinkButton.Location = new System.Drawing.Point(0, 0);
            this.CellLinkSetReLinkButton.Name = "CellLinkSetReLinkButton";
            this.CellLinkSetReLinkButton.Size = new System.Drawing.Size(63, 23);
            this.CellLinkSetReLinkButton.TabIndex = 25;
            this.CellLinkSetReLinkButton.Text = "设置链接";
            this.CellLinkSetReLinkButton.UseVisualStyleBackColor = true;
            this.CellLinkSetReLinkButton.Click += new System.EventHandler(this.CellLinkSetReLinkButton_Click);
            // 
            // CellLinkSetClearButton
            // 
            this.CellLinkSetClearButton.AutoSize = true;
            this.CellLinkSetClearButton.Location = new System.Drawing.Point(62, 0);
            this.CellLinkSetClearButton.Name = "CellLinkSetClearButton";
            this.CellLinkSetClearButton.Size = new System.Drawing.Size(63, 23);
            this.CellLinkSetClearButton.TabIndex = 26;
            this.CellLinkSetClearButton.Text = "清除链接";
            this.CellLinkSetClearButton.UseVisualStyleBackColor = true;
            this.CellLinkSetClearButton.Click += new System.EventHandler(this.CellLinkSetClearButton_Click);
            // 
            // ClearAllCellLinkButton
            // 
            this.ClearAllCellLinkButton.AutoSize = true;
            this.ClearAllCellLinkButton.Location = new System.Drawing.Point(124, 0);
            this.ClearAllCellLinkButton.Name = "ClearAllCellLinkButton";
            this.ClearAllCellLinkButton.Size = new System.Drawing.Size(87, 23);
            this.ClearAllCellLinkButton.TabIndex = 27;
            this.ClearAllCellLinkButton.Text = "清除所有链接";
            this.ClearAllCellLinkButton.UseVisualStyleBackColor = true;
            this.ClearAllCellLinkButton.Click += new System.EventHandler(this.ClearAllCellLinkButton_Click);
            // 
            // CellSetButton
            // 
            this.CellSetButton.Location = new System.Drawing.Point(354, 0);
            this.CellSetButton.Name = "CellSetButton";
            this.CellSetButton.Size = new System.Drawing.Size(43, 23);
            this.CellSetButton.TabIndex = 30;
            this.CellSetButton.Text = "CELL";
            this.CellSetButton.UseVisualStyleBackColor = true;
            this.CellSetButton.Click += new System.EventHandler(this.CellSetButton_Click);
            // 
            // BaoYanDanMbManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1373, 558);
            this.Controls.Add(this.MainSplitContainer1);
            this.MinimizeBox = false;
            this.Name = "BaoYanDanMbManager";
            this.ShowIcon = false;
            this.Text = "自建报验单管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaoYanDanMbManageForm_FormClosing);
            this.Shown += new System.EventHandler(this.BaoYanDanMbManager_Shown);
            this.MbNodeMenu.ResumeLayout(false);
            this.MainSplitContainer1.Panel1.ResumeLayout(false);
            this.MainSplitContainer1.Panel1.PerformLayout();
            this.MainSplitContainer1.Panel2.ResumeLayout(false);
            this.MainSplitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.Tool.ResumeLayout(false);
            this.Tool.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.Panel1.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.Panel1.PerformLayout();
            this.CellFormLinkToolSplitContainer.Panel2.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel1.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel1.PerformLayout();
            this.CellFormLinkToolSplitContainer2.Panel2.ResumeLayout(false);
            this.CellFormLinkToolSplitContainer2.Panel2.PerformLayout();
            this.CellFormLinkToolSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region 复制数据

        /// <summary>
        /// 复制的节点数据
        /// </summary>
        private class CopyModel
        {
            /// <summary>
            /// 节点类型
            /// </summary>
            public BaoYanDanType NodeType { get; set; }

            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// 节点Id
            /// </summary>
            public long NodeId { get; set; }

            /// <summary>
            /// 子节点数据
            /// </summary>
            public List<CopyModel> ChildNodeDatas { get; set; }

            /// <summary>
            /// ChildNodeDatas starts empty, so GetCopyData can add to it directly and
            /// PasteCopiedData finds no null list.
            /// </summary>
            public CopyModel()
            {
                ChildNodeDatas = new List<CopyModel>();
            }
        }

        #endregion
    }
}
