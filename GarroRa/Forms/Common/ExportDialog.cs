/*
 * Shows a checkable tree of print nodes and exports the checked tables in one of three ways: as
 * separate PDFs in folders that mirror the hierarchy, as one merged PDF, or, in Excel mode, as
 * separate .xls files. When the dialog is shown, the node list is fetched through the supplied
 * function and kept unfiltered in _sourceNodes, then rendered into the tree view. Check states are
 * held in _checkedIds by node id, so they survive the re-render that each filter change causes.
 * Every export first calls GetSelectedTableNodes to get the checked tables, then runs a
 * ProgressTaskForm job. For each table the job loads its bytes through the node's data functions,
 * copies them from one cell control into a second, and writes files from the second. The folder
 * exports avoid overwriting through SavePdf and SaveExcel, while the single-file export writes
 * GUID-named parts to a temp folder and concatenates them with iTextSharp.
 */
using AxCELL50LibU;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Win32.IO;
using NPOI.HSSF.Util;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.AppSettings;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// Dialog built on DialogBase. The controls it uses are declared and laid out in the Designer
    /// region at the end of the class, and InitializeComponent must have run before any of them is
    /// touched.
    /// </summary>
    public class ExportDialog : DialogBase
    {

        #region Ctor

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="commandSender">命令发送</param>
        /// <param name="eventPublisher">事件发布</param>
        public ExportDialog(ICommandSender commandSender, IEventPublisher eventPublisher,ILogFactory logFactory, XFunc<List<PrintNodeModel>> getNodesFunc,bool isShowExcel=false)
        {
            // Collaborators used later. The command sender reads the print settings at the start
            // of each export. The log factory supplies loggers for the export jobs. The node
            // function is called once, when the dialog is first shown.
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _getNodesFunc = getNodesFunc;

            // Ids of checked nodes. This list outlives the TreeNodes, which are recreated on every
            // render.
            _checkedIds = new List<string>();

            // Creates panel1, panel2, the tree view, the buttons and the menu, so it has to come
            // before the docking and extra-control code below, which dereferences them.
            InitializeComponent();

            // The designer gave the tree a fixed location and size inside panel2, and Fill
            // replaces that so the tree takes the whole padded area of panel2.
            ProjectTreeListView.Dock = DockStyle.Fill;
            // The filter box exists only in Excel mode. Elsewhere _filterTextBox stays null and
            // RenderProjectTree always shows the unfiltered tree.
            if (isShowExcel)
            {
                // The label sits at x 92, just right of ExportExcelButton, which the designer
                // places at x 5 with width 80 and so ends at x 85.
                var label = new Label
                {
                    AutoSize = false,
                    BackColor = Color.White,
                    Location = new Point(92, 10),
                    Size = new Size(72, 18),
                    Text = "过滤表格："
                };
                // The box runs from x 168 to 378, left of the check boxes that start at x 414.
                // Left and Right anchoring lets it stretch when the dialog is resized.
                _filterTextBox = new TextBox
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    Location = new Point(168, 6),
                    Size = new Size(210, 23),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    TabIndex = 26
                };
                // Each keystroke in the box saves the check states and rebuilds the whole tree
                // through FilterTextBox_TextChanged.
                _filterTextBox.TextChanged += FilterTextBox_TextChanged;
                panel1.Controls.Add(label);
                panel1.Controls.Add(_filterTextBox);
            }


            // Enables F1 help on the dialog through helpProvider1.
            helpProvider1.SetShowHelp(this, true);
            // These sizes replace the designer's 784 by 461 client size before the dialog is
            // shown.
            Width = 800;
            Height = 500;

            // The Excel button is shown only when the caller asks for Excel mode.
            ExportExcelButton.Visible = false;
            if (isShowExcel)
            {
                ExportExcelButton.Visible = true;
            }
        }

        #endregion

        #region Fields

        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        /// <summary>
        /// Supplies the node hierarchy. Its result may be null, and BindProjectTree turns that into
        /// an empty list.
        /// </summary>
        private XFunc<List<PrintNodeModel>> _getNodesFunc;
        /// <summary>
        /// Ids of checked nodes, kept across re-renders of the tree.
        /// </summary>
        private List<String> _checkedIds;
        /// <summary>
        /// Unfiltered node list as loaded. Rendering and export selection both start from it.
        /// </summary>
        private List<PrintNodeModel> _sourceNodes;
        /// <summary>
        /// Created only when the constructor runs in Excel mode. Every read of it goes through a
        /// null-conditional.
        /// </summary>
        private TextBox _filterTextBox;
        /// <summary>
        /// True while RenderProjectTree rebuilds the view. AfterCheck ignores events while it is
        /// set.
        /// </summary>
        private bool _renderingTree;

        #endregion

        #region Event Handle

        private void SetNodeImage(TreeNode node)
        {
        }

        /// <summary>
        /// 绑定项目树
        /// </summary>
        /// <param name="_infos"></param>
        private void BindProjectTree(List<PrintNodeModel> _infos)
        {
           
            // A null result becomes an empty list, so rendering and selection never see null.
            _sourceNodes = _infos ?? new List<PrintNodeModel>();

            // May be called from the loading task's worker, so rendering is marshalled to the UI
            // thread when needed.
            if (InvokeRequired)
            {
                // BeginInvoke queues the render and returns at once, so the loading task does not
                // wait for the tree to be drawn.
                BeginInvoke(new MethodInvoker(RenderProjectTree));
            }
            else
            {
                // Already on the UI thread, so the tree is rendered synchronously before
                // BindProjectTree returns.
                RenderProjectTree();
            }
        }

        /// <summary>
        /// Rebuilds every TreeNode from _sourceNodes, using the current filter text. Callers that
        /// already have a visible tree must save its check states first, because Clear below throws
        /// them away; FilterTextBox_TextChanged does this.
        /// </summary>
        private void RenderProjectTree()
        {
            // Outside Excel mode the chain yields null. Inside it, whitespace-only text trims to
            // an empty string. Both count as no filter below.
            var filter = _filterTextBox?.Text?.Trim();
            // An empty or whitespace filter shows the full list; anything else shows the pruned
            // copy.
            var nodes = string.IsNullOrEmpty(filter)
                ? _sourceNodes ?? new List<PrintNodeModel>()
                : FilterPrintNodes(_sourceNodes, filter);
            
            // Suspends repainting while potentially many nodes are added. The finally block always
            // pairs it with EndUpdate.
            ProjectTreeListView.BeginUpdate();
            // Set inside BeginUpdate and cleared in finally, so an exception while building nodes
            // cannot leave cascading switched off.
            _renderingTree = true;
            try
            {
                // Removes every previous TreeNode. Their Checked flags are lost, and only the ids
                // already in _checkedIds carry state into the new nodes.
                ProjectTreeListView.Nodes.Clear();
                foreach (var node in nodes)
                {
                    // The whole subtree is built by CreateTreeNode before being attached, and each
                    // node already carries its restored check state.
                    var treeNode = CreateTreeNode(node);
                    ProjectTreeListView.Nodes.Add(treeNode);
                    // Unfiltered, only the first level is expanded. Filtered, everything is
                    // expanded so that every match is visible.
                    if (string.IsNullOrEmpty(filter))
                    {
                        // Expand opens only the root, so its direct children are visible and
                        // deeper folders stay collapsed.
                        treeNode.Expand();
                    }
                    else
                    {
                        treeNode.ExpandAll();
                    }
                }
            }
            finally
            {
                _renderingTree = false;
                ProjectTreeListView.EndUpdate();
            }
        }

        /// <summary>
        /// Builds one TreeNode per model and recurses through ChildNodes. The model is stored in
        /// Tag, which CaptureCheckedIds, GetSelectedTableNodes and GetNodeFolderPath all cast back
        /// to PrintNodeModel. The Name takes the form "pdf_" followed by the id.
        /// </summary>
        private TreeNode CreateTreeNode(PrintNodeModel info)
        {
            // The check state is restored from _checkedIds, which is what keeps selections across
            // filter changes.
            var treeNode = new TreeNode(info.DisplayTitle)
            {
                Tag = info,
                Name = $"pdf_{info.Id}",
                Checked = _checkedIds.Contains(info.Id)
            };
            // Tables use their TableType, or Shi when none is set, and everything else uses
            // Folder. The resulting key must exist in TreeViewNodeImageList.
            var imageKey = info.IsTable ? (info.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();
            // Both keys are set to the same value, so the icon does not change when the node is
            // selected. ImageList key lookup ignores case, so a key such as Folder matches the
            // designer key "folder".
            treeNode.ImageKey = imageKey;
            treeNode.SelectedImageKey = imageKey;
            // A null ChildNodes is treated like an empty list, so leaves need no children list.
            foreach (var child in info.ChildNodes ?? new List<PrintNodeModel>())
            {
                treeNode.Nodes.Add(CreateTreeNode(child));
            }
            return treeNode;
        }

        /// <summary>
        /// Builds the children of parentPrintNode under an existing treeItem. Each TreeNode is
        /// created and attached inside Invoke on the UI thread, while the recursion itself runs on
        /// the calling thread. parentPrintNode.ChildNodes must not be null, because it is
        /// enumerated without a check; deeper levels are entered only when ChildNodes has items.
        /// </summary>
        private void BindProjectTree2(TreeNode treeItem, PrintNodeModel parentPrintNode)
        {
            foreach (var info in parentPrintNode.ChildNodes)
            {
                // Invoke runs synchronously and returns the lambda's value, so the new node is
                // available to the recursive call below.
                var treeNode = this.Invoke(() =>
                {
                    var newNode = new TreeNode(info.DisplayTitle)
                    {
                        Tag = info,
                        Name = $"pdf_{info.Id}"
                    };

                    var imageKey = info.IsTable ? (info.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();
                    newNode.ImageKey = imageKey;
                    newNode.SelectedImageKey = imageKey;
                    newNode.Checked = _checkedIds.Contains(info.Id);
                    treeItem.Nodes.Add(newNode);
                    return newNode;
                });
                // With ChildNodes null, the ?. yields a null count, the comparison is false, and
                // the child is treated as a leaf.
                if (info.ChildNodes?.Count > 0)
                {
                    BindProjectTree2(treeNode, info);
                }
                // Expanding after the recursion means the node opens once its subtree is already
                // attached.
                this.Invoke(() =>
                {
                    treeNode.Expand();
                });
            }
        }

        /// <summary>
        /// Returns a pruned copy of the hierarchy for the filter. Only tables can match, by a
        /// case-insensitive ordinal substring of DisplayTitle. A folder is kept only when some
        /// descendant matches. For example, filter "test" on folder A {table "B-test", table "C"}
        /// keeps A with only "B-test".
        /// </summary>
        private List<PrintNodeModel> FilterPrintNodes(List<PrintNodeModel> nodes, string filter)
        {
            // Empty or null input yields an empty list, so the recursion stops at leaves.
            var result = new List<PrintNodeModel>();
            foreach (var node in nodes ?? new List<PrintNodeModel>())
            {
                // Children are filtered before their parent, so the decision to keep the parent
                // can use whether any descendant survived.
                var childNodes = FilterPrintNodes(node.ChildNodes, filter);
                // A null title is treated as empty, so it matches nothing.
                var selfMatch = node.IsTable && (node.DisplayTitle ?? string.Empty).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
                // Drops a node only when it neither matches itself nor has a surviving descendant.
                // For example, a folder whose tables all fail the filter returns an empty
                // childNodes and is skipped here.
                if (!selfMatch && childNodes.Count == 0)
                {
                    continue;
                }
                // A matching table keeps only those of its children that also matched.
                result.Add(new PrintNodeModel(node, childNodes));
            }
            // The result holds only the surviving nodes and preserves their source order at every
            // level.
            return result;
        }

        /// <summary>
        /// Runs on the UI thread for every change of the filter text, including clearing it.
        /// </summary>
        private void FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Clearing the tree discards the TreeNode objects and their Checked flags, so the
            // current states must be saved into _checkedIds before re-rendering.
            CaptureCheckedIds();
            RenderProjectTree();
        }

        /// <summary>
        /// Copies the check state of every node now in the view into _checkedIds. Nodes hidden by
        /// the current filter are not visited, so their ids keep whatever state was recorded
        /// earlier.
        /// </summary>
        private void CaptureCheckedIds()
        {
            // Only roots currently in the view are visited, and the action below is applied
            // through EachChildsDo with Nodes as the child selector. Every visited node has a
            // PrintNodeModel Tag, because CreateTreeNode sets one on each node.
            foreach (TreeNode rootNode in ProjectTreeListView.Nodes)
            {
                rootNode.EachChildsDo(
                    m => m.Nodes,
                    m =>
                    {
                        // Removing first and re-adding only if checked keeps each id at most once,
                        // however often this runs.
                        _checkedIds.Remove(((PrintNodeModel)m.Tag).Id);
                        if (m.Checked)
                        {
                            _checkedIds.Add(((PrintNodeModel)m.Tag).Id);
                        }
                    });

                // The root's own state is recorded here as well as its descendants'.
                _checkedIds.Remove(((PrintNodeModel)rootNode.Tag).Id);
                if (rootNode.Checked)
                {
                    _checkedIds.Add(((PrintNodeModel)rootNode.Tag).Id);
                }
            }
        }

        /// <summary>
        /// 更新选择按钮和菜单的启用状态
        /// </summary>
        private void UpdateSelectButtonStatus()
        {
            // Everything is reset first, then enabled according to the current node. The level
            // actions need a current node, and the child actions also need it to have children.
            MenuItemSelectLevel.Enabled = false;
            MenuItemSelectChild.Enabled = false;
            // Select all and clear all stay enabled even with no current node, since they act on
            // every root in the view.
            MenuItemSelectAll.Enabled = true;
            MenuItemUnSelectLevel.Enabled = false;
            MenuItemUnSelectChild.Enabled = false;
            MenuItemUnSelectAll.Enabled = true;
            SelectLevelButton.Enabled = false;
            SelectChildButton.Enabled = false;
            SelectAllButton.Enabled = true;
            UnSelectLevelButton.Enabled = false;
            UnSelectChildButton.Enabled = false;
            UnSelectAllButton.Enabled = true;

            
            // The current node is the one MyTreeView tracks as current. This method runs each time
            // TreeNodeChanged reports a change.
            var treeNode = ProjectTreeListView.CurrentNode;
            if (treeNode != null)
            {
                MenuItemSelectLevel.Enabled = true;
                MenuItemUnSelectLevel.Enabled = true;
                SelectLevelButton.Enabled = true;
                UnSelectLevelButton.Enabled = true;
                // For example, a table leaf enables only the level actions, while a folder with
                // children also enables the child actions.
                if (treeNode.Nodes.Count > 0)
                {
                    MenuItemSelectChild.Enabled = true;
                    MenuItemUnSelectChild.Enabled = true;
                    SelectChildButton.Enabled = true;
                    UnSelectChildButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 选择(下级)
        /// </summary>
        /// <param name="check"></param>
        private void SelectChild(bool check)
        {
            // Each descendant that changes raises AfterCheck, which applies the same value to that
            // descendant's own subtree again, so the result is the same whatever the traversal
            // order.
            var treeNode = ProjectTreeListView.CurrentNode;
            if (treeNode != null)
            {
                // Only descendants change; the current node's own state is left alone.
                treeNode.EachChildsDo(m => m.Nodes, m => m.Checked = check);
            }
        }

        /// <summary>
        /// 选择(同级)
        /// </summary>
        /// <param name="check"></param>
        private void SelectLevel(bool check)
        {
            // Each sibling's change raises AfterCheck, which cascades to its subtree. Checking the
            // level of a table inside folder F therefore also checks the contents of any sibling
            // folders under F.
            var treeNode = ProjectTreeListView.CurrentNode;
            // A root node has no parent, so this does nothing for roots.
            if (treeNode != null && treeNode.Parent != null)
            {
                // The sibling set includes the current node itself.
                treeNode.Parent.Nodes.Mapping(m => m as TreeNode).EachDo(m => m.Checked = check);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="check"></param>
        private void SelectAll(bool check)
        {
            // Works on the current view only. With a filter active, hidden nodes are not touched,
            // and their entries in _checkedIds stay as they were.
            foreach (TreeNode rootNode in ProjectTreeListView.Nodes)
            {
                // Descendants are set first and then the root. The root's AfterCheck cascades the
                // same value again.
                rootNode.EachChildsDo(m => m.Nodes, m => m.Checked = check);
                rootNode.Checked = check;
            }
        }

        /// <summary>
        /// 选择的表格
        /// </summary>
        /// <returns></returns>
        private IList<TreeNode> GetSelectedTableNodes()
        {
            // Builds the selection from the unfiltered _sourceNodes rather than from the view. A
            // table checked earlier and hidden by the current filter is still exported.
            CaptureCheckedIds();
            // Collects the checked tables in source order. An empty result is what the export
            // handlers reject.
            List<TreeNode> nodes = new List<TreeNode>();

            // For each root, CreateTreeNode builds a fresh subtree whose check states come from
            // the _checkedIds just refreshed by CaptureCheckedIds.
            foreach (var item in _sourceNodes ?? new List<PrintNodeModel>())
            {
                // These nodes are detached from the view, but their Parent chain mirrors the full
                // source hierarchy. That chain is what GetNodeFolderPath later turns into folders.
                var node = CreateTreeNode(item);
                //选中表格
                if (node.Checked)
                {
                    // A root can itself be a table. It is then collected before its descendants.
                    var printNode = (PrintNodeModel)node.Tag;
                    if (printNode.IsTable)
                    {

                        nodes.Add(node);
                    }
                }

                // Only checked tables are collected. A checked folder contributes nothing by
                // itself; its tables must be checked too, which the AfterCheck cascade normally
                // does. Output order is the source order, root first.
                var childNodes = node.GetChilds(m => m.Nodes.Mapping(m2 => m2 as TreeNode))
                    .FindAll(m =>
                    {
                        // The Tag is always a PrintNodeModel here, because the nodes were built by
                        // CreateTreeNode just above.
                        var pn = (PrintNodeModel)m.Tag;
                        return m.Checked && pn.IsTable;
                    });

                // Descendants are added only when the search found any, so folders with no checked
                // tables add nothing.
                if (childNodes.HasLength())
                {
                    nodes.AddRange(childNodes);
                }
            }

            // Each returned node is detached from the view but still linked to its parents, which
            // the exports use for folder paths.
            return nodes;
        }

        #endregion

        #region Button Clicked

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Export2Dialog_Shown(object sender, EventArgs e)
        {
            // The node list is fetched inside the loading task hosted on panel2, and the tree is
            // bound as soon as it arrives.
            LoadingTaskForm.StartInline(panel2, "加载...", false,
                (p, c, f) =>
                {
                    // Whatever the function returns, null included, is passed straight to
                    // BindProjectTree, which moves the rendering onto the UI thread if needed.
                    var nodes = _getNodesFunc();
                    BindProjectTree(nodes);
                },
                f =>
                {
                    
                },
                null,
                null,
                null
            );
        }

        /// <summary>
        /// 选择(下级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSelectChild_Click(object sender, EventArgs e)
        {
            // The context menu items and the bottom buttons share three helpers: true checks
            // nodes, and false clears them.
            SelectChild(true);
        }

        /// <summary>
        /// 选择(同级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        /// <summary>
        /// 取消(下级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemUnSelectChild_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        /// <summary>
        /// 取消(同级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemUnSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        /// <summary>
        /// 取消选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemUnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// 当前节点更改时
        /// </summary>
        /// <param name="node"></param>
        /// <param name="args"></param>
        private void ProjectTreeListView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // Keeps the enabled state of the menu items and buttons in line with the node that
            // just became current.
            UpdateSelectButtonStatus();
        }

        /// <summary>
        /// 选择(下级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        /// <summary>
        /// 取消(下级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        /// <summary>
        /// 选择(同级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }

        /// <summary>
        /// 取消(同级)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        /// <summary>
        /// 取消选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// 导出 PDF 组卷
        /// </summary> 
        private void ExportPdfsButton_Click(object sender, EventArgs e)
        {
            // Nothing checked, or only folders checked, stops the export before any folder dialog
            // is shown.
            var nodes = GetSelectedTableNodes();
            if (!nodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            // Both the job lambda and the completion lambda below capture rootFolder.
            string rootFolder = string.Empty;

            //文件夹
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            // Cancelling the folder dialog ends the click without starting a job.
            if (folderBrowser.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Every exported file for this job is placed under this path, with subfolders that
            // follow the table's ancestors.
            rootFolder = folderBrowser.SelectedPath;

            // The job lambda receives a progress reporter, a cancel check and the progress form.
            // The next lambda shows the completion message and opens the folder. The logger and
            // the 500 jobDelay are passed on to ProgressTaskForm.
            ProgressTaskForm.Start(
                "PDF组卷",
                true,               
                (progressReport, checkCancel, form) =>
                {
                    var logger = _logFactory.Create<ExportDialog>();
                    progressReport(-1, null);
                    // count is the number of checked tables, which is also the denominator in the
                    // progress label.
                    int idx = 0; int count = nodes.Count;
                    // The settings are read once per export. When SigleColorPrint is true,
                    // hasColor is false for every file this job writes.
                    var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                    bool hasColor = !setting.SigleColorPrint;
                    
                    // Two cells are created once and reused for every table and part. Data is
                    // loaded into cell, and its content is copied into cell1, which is the one
                    // exported. The using blocks dispose both cells, including on an early return.
                    using (AxCell cell = CellUtils.CreateCell())
                    using (AxCell cell1 = CellUtils.CreateCell()) {

                        foreach (TreeNode node in nodes)
                        {
                            idx++;
                            // Progress is reported before the cancel check, so the label shows the
                            // table about to run. For example, the third of four tables shows
                            // "3/4".
                            progressReport(NumberUtils.GetPercentage(idx, count), $"{idx}/{count}");
                            // Cancel is checked before each table. Files already written for
                            // earlier tables stay on disk.
                            if (checkCancel())
                            {
                                return;
                            }

                            // Node tags are PrintNodeModel instances set by CreateTreeNode.
                            var tag = (PrintNodeModel)node.Tag;
                             // GetNodeFolderPath returns null for a root-level table. Path.Combine
                             // rejects null, so the empty string puts the file directly in the
                             // chosen folder.
                             var nodeSavePath = Path.Combine(rootFolder, GetNodeFolderPath(node) ?? String.Empty);
                            // The ignored flag is reset for each table. It is set by Ignore in the
                            // primary or the inspection-request loop.
                            byte[] primaryCellData = null;
                            var ignored = false;

                            // Loads the table's data with a recovery prompt. Abort ends the whole
                            // export. Retry calls the function again. Ignore skips this table
                            // entirely, including its inspection request and original record. Any
                            // other answer throws.
                            while (true)
                            {
                                try
                                {
                                    // A null GetPrimaryCellDataFunc raises no exception. It leaves
                                    // primaryCellData null, and that null is passed on to
                                    // SetContent below.
                                    primaryCellData = tag.GetPrimaryCellDataFunc?.Invoke();
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    // The exception is logged before the user is asked, so it is
                                    // recorded whatever answer is given.
                                    logger.Error(ex.Message, ex);
                                    // The prompt is shown through form.Invoke with the progress
                                    // form as owner, and the chosen button is returned to this
                                    // loop.
                                    var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                        form,
                                        $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                        "提示",
                                        MessageBoxButtons.AbortRetryIgnore));
                                    switch (selectType)
                                    {
                                        case DialogResult.Abort:
                                            return;
                                        case DialogResult.Retry:
                                            // Inside the switch, continue applies to the enclosing
                                            // while, so this re-runs the try.
                                            continue;
                                        case DialogResult.Ignore:
                                            ignored = true;
                                            break;
                                        default:
                                            // Any result other than Abort, Retry or Ignore ends
                                            // the job with this exception.
                                            throw new ArgumentOutOfRangeException(nameof(selectType));
                                    }

                                    // The break inside the switch only leaves the switch; this one
                                    // leaves the retry loop after Ignore.
                                    break;
                                }
                            }

                            // A table skipped here writes no files at all, because its primary
                            // form was never exported.
                            if (ignored)
                            {
                                continue;
                            }

                            // cell1 always receives a fresh copy of whatever cell now holds, so
                            // content left from the previous table is replaced.
                            CellUtils.SetContent(cell, primaryCellData);
                            CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                            // PDF file names come from Title, while the Excel export uses
                            // DisplayTitle.
                            SavePdf(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.Title), cell1, hasColor);

                            // The check box is read again for each table while the job runs.
                            if (IncludeBaoYanCheckBox.Checked) {

                                byte[] baoYanCellData = null;

                                while (true)
                                {
                                    try
                                    {
                                        // Same Abort, Retry and Ignore handling as the primary
                                        // data. Here, though, Ignore also skips the original
                                        // record.
                                        baoYanCellData = tag.GetBaoYanCellDataFunc?.Invoke();
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Error(ex.Message, ex);
                                        var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                            form,
                                            $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                            "提示",
                                            MessageBoxButtons.AbortRetryIgnore));
                                        switch (selectType) {
                                            case DialogResult.Abort:
                                                return;
                                            case DialogResult.Retry:
                                                continue;
                                            case DialogResult.Ignore:
                                                // Setting ignored here makes the check below skip to
                                                // the next table after the primary PDF has already
                                                // been written.
                                                ignored = true;
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException(nameof(selectType));
                                        }

                                        break;
                                    }
                                }

                                // Ignoring the inspection request also skips this table's original
                                // record.
                                if (ignored)
                                {
                                    continue;
                                }

                                // A missing function or null data writes no file for this part.
                                if (baoYanCellData != null) {
                                    // The inspection request is loaded into the same pair of
                                    // cells, replacing the primary content.
                                    CellUtils.SetContent(cell, baoYanCellData);
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    SavePdf(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.Title + "_报验单"), cell1, hasColor);
                                }

                               

                            }

                            // The original record uses the same retry prompt, but Ignore does not
                            // set ignored.
                            if (IncludeYuanCheckBox.Checked) {

                                byte[] baoYuanCellData = null;

                                while (true)
                                {
                                    try
                                    {
                                        // A null GetYuanShiCellDataFunc leaves baoYuanCellData
                                        // null, so no file is written for this part.
                                        baoYuanCellData = tag.GetYuanShiCellDataFunc?.Invoke();
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Error(ex.Message, ex);
                                        var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                            form,
                                            $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                            "提示",
                                            MessageBoxButtons.AbortRetryIgnore));
                                        switch (selectType)
                                        {
                                            case DialogResult.Abort:
                                                return;
                                            case DialogResult.Retry:
                                                continue;
                                            case DialogResult.Ignore:
                                                // After Ignore, baoYuanCellData stays null, so the
                                                // null check below writes nothing. The loop then
                                                // moves to the next table, since this is the table's
                                                // last part.
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException(nameof(selectType));
                                        }

                                        break;
                                    }
                                }

                                // Files are named from Title with the suffix "_原始记录", and taken
                                // names get the -1, -2 scheme in SavePdf.
                                if (baoYuanCellData != null) {
                                    CellUtils.SetContent(cell, baoYuanCellData);
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    SavePdf(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.Title + "_原始记录"), cell1, hasColor);
                                }
                                  
                            }
                        }
                    }
                },
                form =>
                {
                    // The message box is owned by the progress form. Process.Start with a folder
                    // path opens that folder in the shell.
                    MessageBoxDialog.Show(form, "导出完成", "提示");
                    // Opens the chosen root folder once every table has been processed.
                    Process.Start(rootFolder);
                },
                null,
                null,
                _logFactory.Create<ExportDialog>(),
                jobDelay: 500);


        }

        /// <summary>
        /// 导出 PDF 到单份文件
        /// </summary>
        private void ExportPdfButton_Click(object sender, EventArgs e)
        {

            // Same selection rule as the other exports: without at least one checked table,
            // nothing is shown or written.
            var nodes = GetSelectedTableNodes();
            if (!nodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            // The filter lists only .pdf files, and the chosen name is used as the merge target.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = "pdf文件(*.pdf)|*.pdf" ,
            };

            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Captured by the job for the merge and by the completion callback to select the file.
            var saveFileName = saveFileDialog.FileName;
            // A GUID-named temp folder per export keeps parallel or repeated exports from sharing
            // part files.
            var tempSaveFolder = Path.Combine(ComputerUtils.GetTemplatePath(), Guid.NewGuid().ToString());
            // The temp folder is created before the job starts, so every part export can write
            // into it.
            Directory.CreateDirectory(tempSaveFolder);

            // 执行导出PDF 文件操作
            ProgressTaskForm.Start(
                "导出单份PDF",
                true,
                (progressReport, checkCancel, form) =>
                {
                    // No -1 report is made here, so progress first appears with the first table.
                    int idx = 0; int count = nodes.Count;
                    var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                    bool hasColor = !setting.SigleColorPrint;
                    // The same two-cell copy as the folder export: data goes into cell, and cell1
                    // receives its content and is exported.
                    using (var cell = CellUtils.CreateCell())
                    using (var cell1 = CellUtils.CreateCell())
                    {
                        // The order of this list is the page order of the merged file, so parts
                        // are appended exactly when they are written.
                        var tempSavePdfs = new List<string>();
                        foreach (TreeNode node in nodes)
                        {

                            idx++;
                            progressReport(NumberUtils.GetPercentage(idx, count), $"{idx}/{count}");
                            if (checkCancel())
                            {
                                // Cancelling returns before the merge, so no output file is
                                // written.
                                return;
                            }

                            
                            // No retry prompt in this mode: an exception from a data function
                            // propagates to ProgressTaskForm and ends the export.
                            var tag = (PrintNodeModel)node.Tag;

                            // Page order in the merged file is, per table, the inspection request,
                            // then the primary form, then the original record.
                            if (IncludeBaoYanCheckBox.Checked)
                            {
                                // A missing function or null data adds no part for this table, and
                                // the merge simply has fewer pages.
                                var baoYanCellData = tag.GetBaoYanCellDataFunc?.Invoke();
                                if (baoYanCellData != null) {
                                    CellUtils.SetContent(cell, baoYanCellData);
                                    // GUID part names keep parts apart even when titles repeat.
                                    // Their order comes from tempSavePdfs, not from the names.
                                    var tempSavePdfFileName = Path.Combine(tempSaveFolder, $"{Guid.NewGuid()}.pdf");
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    CellUtils.ExportPdf(cell1, tempSavePdfFileName, hasColor);
                                    tempSavePdfs.Add(tempSavePdfFileName);
                                }
                            }


                            // The primary form is exported for every table, whatever the check
                            // boxes say. For example, two tables with both boxes checked and all
                            // data present give six parts in this order: request 1, primary 1,
                            // record 1, request 2, primary 2, record 2.
                            var cellData = tag.GetPrimaryCellDataFunc?.Invoke();

                            // The same cells are reused for each part, so each SetContent replaces
                            // the previous part's content.
                            CellUtils.SetContent(cell, cellData);
                            var tempSavePdfFileName2 = Path.Combine(tempSaveFolder, $"{Guid.NewGuid()}.pdf");
                            CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                            CellUtils.ExportPdf(cell1, tempSavePdfFileName2, hasColor);
                            // Each part is added right after its export, which keeps the list
                            // order equal to the export order.
                            tempSavePdfs.Add(tempSavePdfFileName2);


                            if (IncludeYuanCheckBox.Checked)
                            {
                                // The original record's data function is also called without a
                                // retry prompt, so an exception here ends the job.
                                var baoYuanCellData = tag.GetYuanShiCellDataFunc?.Invoke();
                                if (baoYuanCellData != null)
                                {
                                    CellUtils.SetContent(cell, baoYuanCellData);
                                    var tempSavePdfFileName = Path.Combine(tempSaveFolder, $"{Guid.NewGuid()}.pdf");
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    CellUtils.ExportPdf(cell1, tempSavePdfFileName, hasColor);
                                    tempSavePdfs.Add(tempSavePdfFileName);
                                }
                            }

                        }

                        // The merge runs only after every part has been exported.
                        OutputToOnePDF(saveFileName, tempSavePdfs);
                    }
                },
                form =>
                {
                    // The message box is owned by this dialog rather than the progress form. After
                    // it closes, the shell opens the containing folder with the merged file
                    // selected.
                    MessageBoxDialog.Show(this, "导出完成", "提示");
                    ComputerUtils.OpenFolderAndSelectFile(saveFileName);
                },
                null,
                null,
                _logFactory.Create<ExportDialog>(),
                jobDelay: 500);
        }

        private void ExportExcelButton_Click(object sender, EventArgs e)
        {
            // Runs only in Excel mode, since the button is visible only then. The selection rule
            // matches the PDF exports.
            var nodes = GetSelectedTableNodes();
            if (!nodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            string rootFolder = string.Empty;

            //文件夹
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            if (folderBrowser.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // As in the PDF folder export, the path is captured by the job and by the completion
            // callback.
            rootFolder = folderBrowser.SelectedPath;

            ProgressTaskForm.Start(
                "导出Excel",
                true,
                (progressReport, checkCancel, form) =>
                {
                    // A logger is created for this job and used in every retry prompt below.
                    var logger = _logFactory.Create<ExportDialog>();
                    progressReport(-1, null);
                    int idx = 0; int count = nodes.Count;
                    // hasColor is passed to ExportExcel for each file, so the print setting also
                    // applies to the spreadsheets.
                    var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                    bool hasColor = !setting.SigleColorPrint;
                    // Same flow and retry rules as the PDF folder export, writing .xls files named
                    // from DisplayTitle.
                    using (AxCell cell = CellUtils.CreateCell())
                    using (AxCell cell1 = CellUtils.CreateCell())
                    {

                        // Tables are processed in the order GetSelectedTableNodes returned them:
                        // source order, with each root first.
                        foreach (TreeNode node in nodes)
                        {
                            idx++;
                            progressReport(NumberUtils.GetPercentage(idx, count), $"{idx}/{count}");
                            if (checkCancel())
                            {
                                return;
                            }

                            // Tags are PrintNodeModel instances set by CreateTreeNode.
                            var tag = (PrintNodeModel)node.Tag;
                            // The folder comes from the ancestor titles, so a table nested under
                            // "Unit" and "Part" lands in rootFolder\Unit\Part.
                            var nodeSavePath = Path.Combine(rootFolder, GetNodeFolderPath(node) ?? String.Empty);
                            byte[] primaryCellData = null;
                            var ignored = false;

                            while (true)
                            {
                                try
                                {
                                    // Retry re-runs this call, Ignore skips the table and its
                                    // extra records, and Abort ends the export.
                                    primaryCellData = tag.GetPrimaryCellDataFunc?.Invoke();
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex.Message, ex);
                                    var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                        form,
                                        $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                        "提示",
                                        MessageBoxButtons.AbortRetryIgnore));
                                    switch (selectType)
                                    {
                                        case DialogResult.Abort:
                                            return;
                                        case DialogResult.Retry:
                                            continue;
                                        case DialogResult.Ignore:
                                            ignored = true;
                                            break;
                                        default:
                                            throw new ArgumentOutOfRangeException(nameof(selectType));
                                    }

                                    break;
                                }
                            }

                            if (ignored)
                            {
                                continue;
                            }

                            // cell1 receives a fresh copy of the loaded data, replacing the
                            // previous table's content.
                            CellUtils.SetContent(cell, primaryCellData);
                            CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                            // The file name is DisplayTitle cleared of invalid characters, and
                            // SaveExcel adds the .xls extension and any -n suffix.
                            SaveExcel(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.DisplayTitle), cell1, hasColor);

                            // The check box is read again for each table while the job runs.
                            if (IncludeBaoYanCheckBox.Checked)
                            {

                                byte[] baoYanCellData = null;

                                while (true)
                                {
                                    try
                                    {
                                        baoYanCellData = tag.GetBaoYanCellDataFunc?.Invoke();
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Error(ex.Message, ex);
                                        var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                            form,
                                            $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                            "提示",
                                            MessageBoxButtons.AbortRetryIgnore));
                                        switch (selectType)
                                        {
                                            case DialogResult.Abort:
                                                return;
                                            case DialogResult.Retry:
                                                continue;
                                            case DialogResult.Ignore:
                                                ignored = true;
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException(nameof(selectType));
                                        }

                                        break;
                                    }
                                }

                                // An Ignore on the inspection request skips the original record
                                // too, but the primary .xls is already on disk.
                                if (ignored)
                                {
                                    continue;
                                }

                                if (baoYanCellData != null)
                                {
                                    CellUtils.SetContent(cell, baoYanCellData);
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    SaveExcel(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.DisplayTitle+"_报验单"), cell1, hasColor);
                                }



                            }

                            // The original record is exported after the inspection request, into
                            // the same folder.
                            if (IncludeYuanCheckBox.Checked)
                            {

                                byte[] baoYuanCellData = null;

                                while (true)
                                {
                                    try
                                    {
                                        baoYuanCellData = tag.GetYuanShiCellDataFunc?.Invoke();
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Error(ex.Message, ex);
                                        var selectType = form.Invoke(() => MessageBoxDialog.Show(
                                            form,
                                            $"处理“{tag.Title}” 出现异常 {ex.Message}",
                                            "提示",
                                            MessageBoxButtons.AbortRetryIgnore));
                                        switch (selectType)
                                        {
                                            case DialogResult.Abort:
                                                return;
                                            case DialogResult.Retry:
                                                continue;
                                            case DialogResult.Ignore:
                                                // Ignore leaves baoYuanCellData null, so no file is
                                                // written and the loop moves to the next table.
                                                break;
                                            default:
                                                throw new ArgumentOutOfRangeException(nameof(selectType));
                                        }

                                        break;
                                    }
                                }

                                // A null result, whether from a missing function or from Ignore,
                                // writes nothing for this part.
                                if (baoYuanCellData != null)
                                {
                                    CellUtils.SetContent(cell, baoYuanCellData);
                                    CellUtils.SetContent(cell1, CellUtils.GetContent(cell));
                                    SaveExcel(nodeSavePath, PathUtils.ClearFileNameInvalidChars(tag.DisplayTitle+"_原始记录"), cell1, hasColor);
                                }

                            }
                        }
                    }
                },
                form =>
                {
                    // The message box is owned by the progress form, and the shell then opens the
                    // chosen root folder.
                    MessageBoxDialog.Show(form, "导出完成", "提示");
                    Process.Start(rootFolder);
                },
                null,
                null,
                _logFactory.Create<ExportDialog>(),
                jobDelay: 500);
        }

        #endregion

        #region Private Function

        /// <summary>
        /// 组卷
        /// </summary>
        /// <param name="saveFile"></param>
        /// <param name="pdfFileNames"></param>
        private void OutputToOnePDF(string saveFile, List<string> pdfFileNames)
        {
            // Concatenates the PDFs in list order into saveFile, page by page.
            Document document = new Document();

            {

                // FileMode.Create replaces any existing file at saveFile. GetInstance ties the
                // writer to the document, so pages added to the document go to this stream.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(saveFile, FileMode.Create));
                // The document must be open before any page or template is added.
                document.Open();
                foreach (var pdfFileName in pdfFileNames)
                {
                    // Each part is opened in list order, which is the order its pages appear in
                    // the output.
                    PdfReader pdfreader = new PdfReader(pdfFileName);
                    int numberOfPages = pdfreader.NumberOfPages;
                    // iTextSharp numbers pages from 1, so the loop runs from 1 to NumberOfPages.
                    // For example, parts of 2 and 3 pages give 5 output pages.
                    for (int i = 1; i <= numberOfPages; i++)
                    {
                        // iTextSharp applies SetPageSize at the next NewPage, so each output page
                        // takes its source page's size. Mixed sizes and orientations are kept.
                        iTextSharp.text.Rectangle rect = pdfreader.GetPageSize(i);
                        document.SetPageSize(rect);
                        document.NewPage();
                        // The writer imports page i of the reader as a template that can be drawn
                        // on the current page.
                        PdfImportedPage importedPage = writer.GetImportedPage(pdfreader, i);
                        // The imported page is drawn at the origin on a page of exactly its size,
                        // so it fills the page without scaling.
                        writer.DirectContent.AddTemplate(importedPage, 0f, 0f);
                    }
                }
                // Closing the document also closes the writer and its FileStream.
                document.Close();
            }
        }

        /// <summary>
        /// 导出PDF
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="name"></param>
        /// <param name="cell"></param>
        /// <param name="hasColor"></param>
        private void SavePdf(string folderPath, string name, AxCell cell,bool hasColor)
        {

            // Creates the destination folder on first use. The hierarchy folders appear only when
            // a table in them is exported.
            if (!LongPathDirectory.Exists(folderPath))
            {
                // Creates the whole missing path, so nested hierarchy folders appear together when
                // the first table under them is exported.
                LongPathDirectory.Create(folderPath);
            }

            // Exports to a GUID temp file first, then moves it into place under the final name.
            var tempExportPdfPath = Path.Combine(ComputerUtils.GetTemplatePath(), $"{Guid.NewGuid()}.pdf");
            // The export goes to a new GUID-named file in the temp path, so two exports never
            // write to the same temporary file.
            CellUtils.ExportPdf(cell, tempExportPdfPath, hasColor);

            // For example, a folder of <root>\Unit\Part and a name of T1 give
            // <root>\Unit\Part\T1.pdf.
            var newFileName = Path.Combine(folderPath, name + ".pdf");

            // An existing name is never overwritten. For example, "A.pdf" taken gives "A-1.pdf",
            // then "A-2.pdf", up to "A-99.pdf".
            if (LongPathFile.Exists(newFileName))
            {
                // Tries suffixes 1 to 99 in order and uses the first free one. For example, with
                // A.pdf and A-1.pdf taken, the file becomes A-2.pdf.
                for (int i = 1; i < 100; i++)
                {
                    var newFileName2 = Path.Combine(folderPath, $"{name}-{i}.pdf");
                    if (!LongPathFile.Exists(newFileName2))
                    {
                        // A move rather than a copy, so no temporary file remains after a
                        // successful save.
                        LongPathFile.Move(tempExportPdfPath, newFileName2);
                        break;
                    }
                }
            }
            else
            {
                // A free name means a direct move, with no suffix.
                LongPathFile.Move(tempExportPdfPath, newFileName);
            }
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="name"></param>
        /// <param name="cell"></param>
        /// <param name="hasColor"></param>
        private void SaveExcel(string folderPath, string name, AxCell cell, bool hasColor)
        {

            // Creates missing hierarchy folders the same way SavePdf does.
            if (!LongPathDirectory.Exists(folderPath))
            {
                LongPathDirectory.Create(folderPath);
            }

            // Same scheme as SavePdf, with .xls files.
            var tempExportPdfPath = Path.Combine(ComputerUtils.GetTemplatePath(), $"{Guid.NewGuid()}.xls");
            // tempExportPdfPath holds an .xls temp name here, and ExportExcel writes the
            // spreadsheet to it.
            CellUtils.ExportExcel(cell, tempExportPdfPath, hasColor);

            // The final name is name plus .xls in the table's folder.
            var newFileName = Path.Combine(folderPath, name + ".xls");

            // "A.xls" taken gives "A-1.xls", and so on up to "A-99.xls".
            if (LongPathFile.Exists(newFileName))
            {
                // Tries suffixes 1 to 99 in order and uses the first free one. For example, with
                // A.xls taken, the file becomes A-1.xls.
                for (int i = 1; i < 100; i++)
                {
                    var newFileName2 = Path.Combine(folderPath, $"{name}-{i}.xls");
                    if (!LongPathFile.Exists(newFileName2))
                    {
                        // The move consumes the temp file, so it does not remain in the temp path.
                        LongPathFile.Move(tempExportPdfPath, newFileName2);
                        break;
                    }
                }
            }
            else
            {
                // A free name means a direct move, with no suffix.
                LongPathFile.Move(tempExportPdfPath, newFileName);
            }
        }

        /// <summary>
        /// Builds the relative folder path from the node's ancestors, root first, joined with
        /// backslashes. For example, a table under "Unit" &gt; "Part" gives "Unit\Part". Returns
        /// null for a root node.
        /// </summary>
        private string GetNodeFolderPath(TreeNode node)
        {
            // Walks Parent links upward. For nodes built by GetSelectedTableNodes, the chain ends
            // at the source root, even though those nodes are not in the view.
            var parents = node.GetParents(m => m.Parent);
            if (!parents.HasLength())
            {
                // A root-level table has no parents. The callers replace this null with an empty
                // string, so the table's files go straight into the chosen folder.
                return null;
            }
            // GetParents lists the nearest parent first, so the list is reversed to start from the
            // root.
            parents.Reverse();
            // Uses Title, not DisplayTitle, for each folder level, in both the PDF and the Excel
            // exports.
            var names = parents.Mapping(m =>
            {
                var printNode = (PrintNodeModel)m.Tag;
                // Titles are cleared of invalid folder characters and trimmed, and a null title
                // becomes an empty segment.
                return PathUtils.ClearFolderNameInvalidChars(printNode.Title ?? string.Empty).Trim();
            });
            // The joined relative path is appended to the chosen root folder by Path.Combine in
            // the callers.
            return string.Join(@"\", names.ToArray());
        }

        #endregion

        private void IncludeRelationCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Cascades a check change from a node down to all its descendants. A parent's state is
        /// never recomputed from its children, so a partly checked folder shows whatever was last
        /// set on it.
        /// </summary>
        private void ProjectTreeListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // While the tree is rebuilt, each node's state comes from _checkedIds one by one.
            // Cascading here would overwrite a child's restored state with its parent's.
            if (_renderingTree) return;
            // Each descendant that is set raises AfterCheck in turn, which applies the same value
            // to that descendant's own subtree again. The final state is the same either way.
            e.Node.EachChildsDo(
                    m => m.Nodes,
                    m => m.Checked = e.Node.Checked);
        }

        protected override bool HandleEnterKey
        {
            get { return false; }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // Cancels the default handling of the caption help button.
            e.Cancel = true;
        }

        #region Designer

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button ExportPdfButton;
        private System.Windows.Forms.Button ExportPdfsButton;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private SyroRex.WinForm.UserControls.MyTreeView ProjectTreeListView;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button UnSelectLevelButton;
        private System.Windows.Forms.Button SelectLevelButton;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectChild;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectChild;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectLevel;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectLevel;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator2;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUnSelectAll;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private System.Windows.Forms.CheckBox IncludeYuanCheckBox;
        private System.Windows.Forms.CheckBox IncludeBaoYanCheckBox;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button ExportExcelButton;
        /// <summary>
        /// Holds components created with it, such as the context menu and the image list, so that
        /// Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only when called from Dispose, not from a finalizer,
        /// then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three docked panels: panel1 along the top, 35 high, with the export buttons and
        /// the two check boxes; panel3 along the bottom, 30 high, with the selection buttons; and
        /// panel2 filling the rest with the tree. Both include check boxes start checked. The tree
        /// uses check boxes, the context menu and TreeViewNodeImageList, and raises TreeNodeChanged
        /// and AfterCheck into this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.IncludeYuanCheckBox = new System.Windows.Forms.CheckBox();
            this.IncludeBaoYanCheckBox = new System.Windows.Forms.CheckBox();
            this.ExportPdfButton = new System.Windows.Forms.Button();
            this.ExportPdfsButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectLevelButton = new System.Windows.Forms.Button();
            this.SelectLevelButton = new System.Windows.Forms.Button();
            this.UnSelectChildButton = new System.Windows.Forms.Button();
            this.SelectChildButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ProjectTreeListView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemSelectChild = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUnSelectChild = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSelectLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUnSelectLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUnSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ExportExcelButton = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.Menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ExportExcelButton);
            this.panel1.Controls.Add(this.IncludeYuanCheckBox);
            this.panel1.Controls.Add(this.IncludeBaoYanCheckBox);
            this.panel1.Controls.Add(this.ExportPdfButton);
            this.panel1.Controls.Add(this.ExportPdfsButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 35);
            this.panel1.TabIndex = 52;
            // 
            // IncludeYuanCheckBox
            // 
            this.IncludeYuanCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.IncludeYuanCheckBox.AutoSize = true;
            this.IncludeYuanCheckBox.Checked = true;
            this.IncludeYuanCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeYuanCheckBox.Location = new System.Drawing.Point(504, 11);
            this.IncludeYuanCheckBox.Name = "IncludeYuanCheckBox";
            this.IncludeYuanCheckBox.Size = new System.Drawing.Size(96, 16);
            this.IncludeYuanCheckBox.TabIndex = 25;
            this.IncludeYuanCheckBox.Text = "包含原始记录";
            this.IncludeYuanCheckBox.UseVisualStyleBackColor = true;
            // 
            // IncludeBaoYanCheckBox
            // 
            this.IncludeBaoYanCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.IncludeBaoYanCheckBox.AutoSize = true;
            this.IncludeBaoYanCheckBox.Checked = true;
            this.IncludeBaoYanCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeBaoYanCheckBox.Location = new System.Drawing.Point(414, 12);
            this.IncludeBaoYanCheckBox.Name = "IncludeBaoYanCheckBox";
            this.IncludeBaoYanCheckBox.Size = new System.Drawing.Size(84, 16);
            this.IncludeBaoYanCheckBox.TabIndex = 24;
            this.IncludeBaoYanCheckBox.Text = "包含报验单";
            this.IncludeBaoYanCheckBox.UseVisualStyleBackColor = true;
            // 
            // ExportPdfButton
            // 
            this.ExportPdfButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ExportPdfButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.ExportPdfButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ExportPdfButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ExportPdfButton.ForeColor = System.Drawing.Color.White;
            this.ExportPdfButton.Location = new System.Drawing.Point(690, 3);
            this.ExportPdfButton.Name = "ExportPdfButton";
            this.ExportPdfButton.Size = new System.Drawing.Size(90, 28);
            this.ExportPdfButton.TabIndex = 23;
            this.ExportPdfButton.Text = "导出单份PDF";
            this.ExportPdfButton.UseVisualStyleBackColor = false;
            this.ExportPdfButton.Click += new System.EventHandler(this.ExportPdfButton_Click);
            // 
            // ExportPdfsButton
            // 
            this.ExportPdfsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ExportPdfsButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.ExportPdfsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ExportPdfsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ExportPdfsButton.ForeColor = System.Drawing.Color.White;
            this.ExportPdfsButton.Location = new System.Drawing.Point(604, 3);
            this.ExportPdfsButton.Name = "ExportPdfsButton";
            this.ExportPdfsButton.Size = new System.Drawing.Size(80, 28);
            this.ExportPdfsButton.TabIndex = 21;
            this.ExportPdfsButton.Text = "PDF组卷";
            this.ExportPdfsButton.UseVisualStyleBackColor = false;
            this.ExportPdfsButton.Click += new System.EventHandler(this.ExportPdfsButton_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.UnSelectAllButton);
            this.panel3.Controls.Add(this.SelectAllButton);
            this.panel3.Controls.Add(this.UnSelectLevelButton);
            this.panel3.Controls.Add(this.SelectLevelButton);
            this.panel3.Controls.Add(this.UnSelectChildButton);
            this.panel3.Controls.Add(this.SelectChildButton);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 431);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(784, 30);
            this.panel3.TabIndex = 54;
            // 
            // UnSelectAllButton
            // 
            this.UnSelectAllButton.AutoSize = true;
            this.UnSelectAllButton.Location = new System.Drawing.Point(428, 3);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.UnSelectAllButton.TabIndex = 62;
            this.UnSelectAllButton.Text = "取消选择";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(350, 3);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.SelectAllButton.TabIndex = 61;
            this.SelectAllButton.Text = "全选";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // UnSelectLevelButton
            // 
            this.UnSelectLevelButton.AutoSize = true;
            this.UnSelectLevelButton.Location = new System.Drawing.Point(255, 3);
            this.UnSelectLevelButton.Name = "UnSelectLevelButton";
            this.UnSelectLevelButton.Size = new System.Drawing.Size(87, 23);
            this.UnSelectLevelButton.TabIndex = 60;
            this.UnSelectLevelButton.Text = "取消同级选择";
            this.UnSelectLevelButton.UseVisualStyleBackColor = true;
            this.UnSelectLevelButton.Click += new System.EventHandler(this.UnSelectLevelButton_Click);
            // 
            // SelectLevelButton
            // 
            this.SelectLevelButton.Location = new System.Drawing.Point(177, 3);
            this.SelectLevelButton.Name = "SelectLevelButton";
            this.SelectLevelButton.Size = new System.Drawing.Size(75, 23);
            this.SelectLevelButton.TabIndex = 59;
            this.SelectLevelButton.Text = "同级全选";
            this.SelectLevelButton.UseVisualStyleBackColor = true;
            this.SelectLevelButton.Click += new System.EventHandler(this.SelectLevelButton_Click);
            // 
            // UnSelectChildButton
            // 
            this.UnSelectChildButton.AutoSize = true;
            this.UnSelectChildButton.Location = new System.Drawing.Point(83, 3);
            this.UnSelectChildButton.Name = "UnSelectChildButton";
            this.UnSelectChildButton.Size = new System.Drawing.Size(87, 23);
            this.UnSelectChildButton.TabIndex = 58;
            this.UnSelectChildButton.Text = "取消下级选择";
            this.UnSelectChildButton.UseVisualStyleBackColor = true;
            this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
            // 
            // SelectChildButton
            // 
            this.SelectChildButton.Location = new System.Drawing.Point(5, 3);
            this.SelectChildButton.Name = "SelectChildButton";
            this.SelectChildButton.Size = new System.Drawing.Size(75, 23);
            this.SelectChildButton.TabIndex = 57;
            this.SelectChildButton.Text = "下级全选";
            this.SelectChildButton.UseVisualStyleBackColor = true;
            this.SelectChildButton.Click += new System.EventHandler(this.SelectAllChildButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ProjectTreeListView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 35);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.panel2.Size = new System.Drawing.Size(784, 396);
            this.panel2.TabIndex = 55;
            // 
            // ProjectTreeListView
            // 
            this.ProjectTreeListView.CheckBoxes = true;
            this.ProjectTreeListView.ContextMenuStrip = this.Menu;
            this.ProjectTreeListView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.ProjectTreeListView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.ProjectTreeListView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.ProjectTreeListView.ImageIndex = 0;
            this.ProjectTreeListView.ImageList = this.TreeViewNodeImageList;
            this.ProjectTreeListView.Location = new System.Drawing.Point(156, 25);
            this.ProjectTreeListView.Name = "ProjectTreeListView";
            this.ProjectTreeListView.SelectedImageIndex = 0;
            this.ProjectTreeListView.Size = new System.Drawing.Size(375, 258);
            this.ProjectTreeListView.TabIndex = 51;
            this.ProjectTreeListView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.ProjectTreeListView_TreeNodeChanged);
            this.ProjectTreeListView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.ProjectTreeListView_AfterCheck);
            // 
            // Menu
            // 
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSelectChild,
            this.MenuItemUnSelectChild,
            this.MenuItemSeparator,
            this.MenuItemSelectLevel,
            this.MenuItemUnSelectLevel,
            this.MenuItemSeparator2,
            this.MenuItemSelectAll,
            this.MenuItemUnSelectAll});
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(149, 148);
            // 
            // MenuItemSelectChild
            // 
            this.MenuItemSelectChild.Name = "MenuItemSelectChild";
            this.MenuItemSelectChild.Size = new System.Drawing.Size(148, 22);
            this.MenuItemSelectChild.Text = "下级全选";
            this.MenuItemSelectChild.Click += new System.EventHandler(this.MenuItemSelectChild_Click);
            // 
            // MenuItemUnSelectChild
            // 
            this.MenuItemUnSelectChild.Name = "MenuItemUnSelectChild";
            this.MenuItemUnSelectChild.Size = new System.Drawing.Size(148, 22);
            this.MenuItemUnSelectChild.Text = "取消下级选择";
            this.MenuItemUnSelectChild.Click += new System.EventHandler(this.MenuItemUnSelectChild_Click);
            // 
            // MenuItemSeparator
            // 
            this.MenuItemSeparator.Name = "MenuItemSeparator";
            this.MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemSelectLevel
            // 
            this.MenuItemSelectLevel.Name = "MenuItemSelectLevel";
            this.MenuItemSelectLevel.Size = new System.Drawing.Size(148, 22);
            this.MenuItemSelectLevel.Text = "同级全选";
            this.MenuItemSelectLevel.Click += new System.EventHandler(this.MenuItemSelectLevel_Click);
            // 
            // MenuItemUnSelectLevel
            // 
            this.MenuItemUnSelectLevel.Name = "MenuItemUnSelectLevel";
            this.MenuItemUnSelectLevel.Size = new System.Drawing.Size(148, 22);
            this.MenuItemUnSelectLevel.Text = "取消同级选择";
            this.MenuItemUnSelectLevel.Click += new System.EventHandler(this.MenuItemUnSelectLevel_Click);
            // 
            // MenuItemSeparator2
            // 
            this.MenuItemSeparator2.Name = "MenuItemSeparator2";
            this.MenuItemSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // MenuItemSelectAll
            // 
            this.MenuItemSelectAll.Name = "MenuItemSelectAll";
            this.MenuItemSelectAll.Size = new System.Drawing.Size(148, 22);
            this.MenuItemSelectAll.Text = "全选";
            this.MenuItemSelectAll.Click += new System.EventHandler(this.MenuItemSelectAll_Click);
            // 
            // MenuItemUnSelectAll
            // 
            this.MenuItemUnSelectAll.Name = "MenuItemUnSelectAll";
            this.MenuItemUnSelectAll.Size = new System.Drawing.Size(148, 22);
            this.MenuItemUnSelectAll.Text = "取消选择";
            this.MenuItemUnSelectAll.Click += new System.EventHandler(this.MenuItemUnSelectAll_Click);
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "other1");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "bu");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "jian");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "li");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "aqgn");
            this.TreeViewNodeImageList.Images.SetKeyName(7, "shi");
            this.TreeViewNodeImageList.Images.SetKeyName(8, "ggys");
            this.TreeViewNodeImageList.Images.SetKeyName(9, "other");
            this.TreeViewNodeImageList.Images.SetKeyName(10, "zlkz");
            this.TreeViewNodeImageList.Images.SetKeyName(11, "yuan");
            this.TreeViewNodeImageList.Images.SetKeyName(12, "otherFile_pdf");
            this.TreeViewNodeImageList.Images.SetKeyName(13, "otherFile_bmp");
            this.TreeViewNodeImageList.Images.SetKeyName(14, "otherFile_gif");
            this.TreeViewNodeImageList.Images.SetKeyName(15, "otherFile_xls");
            this.TreeViewNodeImageList.Images.SetKeyName(16, "otherFile_txt");
            this.TreeViewNodeImageList.Images.SetKeyName(17, "otherFile_doc");
            this.TreeViewNodeImageList.Images.SetKeyName(18, "otherFile_jpg");
            this.TreeViewNodeImageList.Images.SetKeyName(19, "otherFile_png");
            this.TreeViewNodeImageList.Images.SetKeyName(20, "otherFile_xlsx");
            this.TreeViewNodeImageList.Images.SetKeyName(21, "otherFile_docx");
            this.TreeViewNodeImageList.Images.SetKeyName(22, "otherFile_wps");
            this.TreeViewNodeImageList.Images.SetKeyName(23, "otherFile_et");
            this.TreeViewNodeImageList.Images.SetKeyName(24, "otherFile_rar");
            this.TreeViewNodeImageList.Images.SetKeyName(25, "otherFile_zip");
            this.TreeViewNodeImageList.Images.SetKeyName(26, "otherFile_dwg");
            this.TreeViewNodeImageList.Images.SetKeyName(27, "home");
            this.TreeViewNodeImageList.Images.SetKeyName(28, "folder");
            this.TreeViewNodeImageList.Images.SetKeyName(29, "szpd");
            this.TreeViewNodeImageList.Images.SetKeyName(30, "wu");
            this.TreeViewNodeImageList.Images.SetKeyName(31, "shi1");
            // 
            // ExportExcelButton
            // 
            this.ExportExcelButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.ExportExcelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ExportExcelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ExportExcelButton.ForeColor = System.Drawing.Color.White;
            this.ExportExcelButton.Location = new System.Drawing.Point(5, 3);
            this.ExportExcelButton.Name = "ExportExcelButton";
            this.ExportExcelButton.Size = new System.Drawing.Size(80, 28);
            this.ExportExcelButton.TabIndex = 26;
            this.ExportExcelButton.Text = "导出Excel";
            this.ExportExcelButton.UseVisualStyleBackColor = false;
            this.ExportExcelButton.Click += new System.EventHandler(this.ExportExcelButton_Click);
            // 
            // ExportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDialog";
            this.ShowIcon = false;
            this.Text = "导出组卷";
            this.Shown += new System.EventHandler(this.Export2Dialog_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.Menu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
