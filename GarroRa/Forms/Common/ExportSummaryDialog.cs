/*
 * Shows the program's print nodes as a checkable tree, builds a summary ledger from the checked
 * table nodes into an embedded cell control, and exports that ledger to an Excel file. When the
 * dialog is shown, it loads the gctz template into the cell and fills the tree inside an inline
 * loading task. Several buttons and menu items check or clear nodes by child, level or all.
 * Building reads each selected table's primary cell data in a pooled temporary cell to find a
 * date. It then reloads the template, copies sheet 0 once per extra page and writes one row per
 * table into the template's area variables. Cancel restores the template, and export writes
 * whatever BuildCell currently holds.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using static BraroRia.CellVars;
using BraroRia.Links;
using GarroRa.Models;
using NYCCPApp.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    public partial class ExportSummaryDialog : DialogBase
    {
        /// <summary>
        /// Cell control placed in the right panel of the split container; it holds the template,
        /// then the built ledger, and is the source for the Excel export.
        /// </summary>
        private AxCELL50LibU.AxCell BuildCell;
        private readonly ICommandSender _commandSender;
        private readonly IEventPublisher _eventPublisher;
        private readonly ILogFactory _logFactory;
        /// <summary>
        /// Supplies the root print nodes for the tree; it is invoked inside the loading task
        /// started in ExportSummaryDialog_Shown.
        /// </summary>
        private readonly XFunc<List<PrintNodeModel>> _getNodesFunc;
        /// <summary>
        /// Maps a template link's Note to the text to write into that link cell; a null result
        /// leaves the cell as the template has it, and the field itself may be null because it is
        /// called with ?.Invoke.
        /// </summary>
        private readonly XFunc<string,string> _getTagValue;

        public ExportSummaryDialog(
            ICommandSender commandSender,
            IEventPublisher eventPublisher,
            ILogFactory logFactory,
            XFunc<List<PrintNodeModel>> getNodesFunc,
            XFunc<string, string> getTagValue)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _getNodesFunc = getNodesFunc;
            _getTagValue = getTagValue;
            InitializeComponent();

            // The designer gives the tree a fixed location and size; docking it here makes it fill
            // panel4 between the top and bottom button panels.
            ProjectTreeListView.Dock = DockStyle.Fill;

            // The cell is only created here; it is registered and given the template content in
            // ExportSummaryDialog_Shown.
            BuildCell = CellUtils.CreateCellToControl(MainSplitContainer1.Panel2);
            BuildCell.Dock = DockStyle.Fill;
            helpProvider1.SetShowHelp(this, true);
        }
        /// <summary>
        /// Called from the loading task, so every control access is wrapped in this.Invoke; the
        /// tree stays hidden until all nodes are added. Each node keeps its PrintNodeModel in Tag,
        /// which GetSelectedTableNodes and the build step cast back.
        /// </summary>
        private void BindProjectTree(List<PrintNodeModel> _infos)
        {

            this.Invoke(() =>
            {
                ProjectTreeListView.Nodes.Clear();
                ProjectTreeListView.Visible = false;
            });

            foreach (var info in _infos)
            {
                var node = this.Invoke(() =>
                {
                    var treeNode = new TreeNode(info.Title);

                    treeNode.Tag = info;
                    treeNode.Name = "pdf_" + info.Id;
                    // Table nodes use their TableType as the image key, falling back to Shi when
                    // it is null. Non-table nodes use the Folder key.
                    var key = info.IsTable ? (info.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();

                    treeNode.ImageKey = key;
                    treeNode.SelectedImageKey = key;

                    ProjectTreeListView.Nodes.Add(treeNode);

                    return treeNode;
                });

                // The recursion runs outside the Invoke, so each descendant is created by its own
                // Invoke call; Expand runs only after the subtree is added.
                if (info.ChildNodes?.Count > 0)
                {
                    BindProjectTree2(node, info);
                }

                this.Invoke(() =>
                {
                    node.Expand();
                });
            }

            this.Invoke(() =>
            {
                ProjectTreeListView.Visible = true;
            });
        }

        /// <summary>
        /// Adds the children of parentPrintNode under treeItem, using the same title, name,
        /// image-key and expand rules as the roots, and recursing once per tree level.
        /// </summary>
        private void BindProjectTree2(TreeNode treeItem, PrintNodeModel parentPrintNode)
        {
            foreach (var info in parentPrintNode.ChildNodes)
            {
                var node = this.Invoke(() =>
                {
                    var treeNode = new TreeNode(info.Title);

                    treeNode.Tag = info;
                    treeNode.Name = "pdf_" + info.Id;
                    var key = info.IsTable ? (info.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();

                    treeNode.ImageKey = key;
                    treeNode.SelectedImageKey = key;

                    treeItem.Nodes.Add(treeNode);

                    return treeNode;
                });

                if (info.ChildNodes?.Count > 0)
                {
                    BindProjectTree2(node, info);
                }

                this.Invoke(() =>
                {
                    node.Expand();
                });
            }
        }

        //根据选中的节点更新【选择】相关显示
        private void UpdateSelectButtonStatus()
        {
            // Baseline state: only the All actions are enabled. Level actions then need a current
            // node, and Child actions also need that node to have children; for example, a current
            // leaf enables Level but leaves Child disabled.
            MenuItemSelectLevel.Enabled = false;
            MenuItemSelectChild.Enabled = false;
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


            var curNode = ProjectTreeListView.CurrentNode;
            if (curNode != null)
            {
                MenuItemSelectLevel.Enabled = true;
                MenuItemUnSelectLevel.Enabled = true;

                SelectLevelButton.Enabled = true;
                UnSelectLevelButton.Enabled = true;

                if (curNode.Nodes.Count > 0)
                {
                    MenuItemSelectChild.Enabled = true;
                    MenuItemUnSelectChild.Enabled = true;

                    SelectChildButton.Enabled = true;
                    UnSelectChildButton.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Sets check on the nodes EachChildsDo reaches through Nodes from the current node; does
        /// nothing when there is no current node.
        /// </summary>
        private void SelectChild(bool check)
        {
            var curNode = ProjectTreeListView.CurrentNode;
            if (curNode != null)
            {
                curNode.EachChildsDo(m => m.Nodes, m => m.Checked = check);
            }
        }

        /// <summary>
        /// Sets check on every sibling of the current node, itself included, through its parent's
        /// Nodes. For a top-level node Parent is null, so nothing changes.
        /// </summary>
        private void SelectLevel(bool check)
        {
            var curNode = ProjectTreeListView.CurrentNode;
            if (curNode != null && curNode.Parent != null)
            {
                curNode.Parent.Nodes.Mapping(m => (TreeNode)m).EachDo(m => m.Checked = check);
            }
        }

        /// <summary>
        /// For each root, sets the whole subtree first and then the root itself; the root's
        /// AfterCheck also cascades the same state down.
        /// </summary>
        private void SelectAll(bool check)
        {
            foreach (TreeNode item in ProjectTreeListView.Nodes)
            {
                item.EachChildsDo(m => m.Nodes, m => m.Checked = check);

                item.Checked = check;
            }
        }

        /// <summary>
        /// Collects checked nodes whose model IsTable, root by root: each root first if it
        /// qualifies, then the matching nodes GetChilds returns from its subtree. Checked folder
        /// nodes are left out, and the resulting order becomes the ledger's row order.
        /// </summary>
        private IList<TreeNode> GetSelectedTableNodes()
        {
            var list = new List<TreeNode>();

            foreach (TreeNode treeNode in ProjectTreeListView.Nodes)
            {
                if (treeNode.Checked)
                {
                    // The cast relies on every tree node carrying a PrintNodeModel in Tag, as
                    // BindProjectTree sets.
                    var node = (PrintNodeModel)treeNode.Tag;
                    if (node.IsTable)
                    {
                        list.Add(treeNode);
                    }
                }

                var tns = treeNode.GetChilds(m => m.Nodes.Mapping(m2 => (TreeNode)m2))
                    .FindAll(m =>
                    {
                        var pnode = (PrintNodeModel)m.Tag;
                        return m.Checked && pnode.IsTable;
                    });

                if (tns.HasLength())
                {
                    list.AddRange(tns);
                }
            }

            return list;
        }

        private void ExportSummaryDialog_Shown(object sender, EventArgs e)
        {
            // The cell is registered before its content is set; the template shows an empty ledger
            // until a build runs.
            CellUtils.Register(BuildCell);
            CellUtils.SetContent(BuildCell, Resources.gctz);

            // Tree loading runs in an inline loading task over panel4; the completion callback
            // does nothing.
            LoadingTaskForm.StartInline(panel4, "加载...", false, (p, c, f) =>
            {
                var nodes = _getNodesFunc.Invoke();

                BindProjectTree(nodes);
            }, (f) =>
            {

            });
        }

        private void MenuItemSelectChild_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void MenuItemSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }

        private void MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void MenuItemUnSelectChild_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void MenuItemUnSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        private void MenuItemUnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// Raised by MyTreeView when its current node changes, so the Child and Level actions track
        /// the node under focus.
        /// </summary>
        private void ProjectTreeListView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            UpdateSelectButtonStatus();
        }

        private void SelectAllChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void SelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }
        private void UnSelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// Cancels the help-button event so the default help handling does not run.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        protected override bool HandleEnterKey => false;

        /// <summary>
        /// Copies a node's new check state to its descendants, so checking a folder checks its
        /// subtree; a parent's state is not changed when a child is checked.
        /// </summary>
        private void ProjectTreeListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.EachChildsDo(m => m.Nodes, m => m.Checked = e.Node.Checked);
        }

        /// <summary>
        /// Adds a copy of fromSheet at index toSheet. Cell variables and area variables on
        /// fromSheet are recorded before the insert and then defined again under the same names and
        /// positions. Link models on fromSheet are recreated at the same row and column on toSheet.
        /// </summary>
        private void CopySheet(AxCELL50LibU.AxCell cell, int fromSheet, int toSheet)
        {
            var cellPosDic = new Dictionary<string,CellPosition>();
            var areaDic = new Dictionary<string,CellArea>();
            foreach (var item in CellUtils.GetAllVars(cell))
            {
                if (item.Type == VarType.Cell)
                {
                    var cp = CellUtils.GetCellPositionByCellVar(cell, item.Name);
                    if (cp?.Sheet == fromSheet)
                    {
                        cellPosDic.Add(item.Name, cp);
                    }
                }
                else if(item.Type == VarType.AreaVar)
                {
                    var ca = CellUtils.GetAreaVarArea(cell,item.Name);
                    if (ca?.Sheet == fromSheet)
                    {
                        areaDic.Add(item.Name, ca);
                    }
                }
            }

            // Inserts one sheet at toSheet; the build calls this with toSheet rising from
            // fromSheet+1, so pages are appended in order.
            cell.InsertSheet(toSheet, 1);
            cell.CopySheet(toSheet, fromSheet);

            foreach (var varName in cellPosDic.Keys)
            {
                CellUtils.DefineCellVar(cell, varName, cellPosDic[varName]);
            }

            foreach (var varName in areaDic.Keys)
            {
                CellUtils.DefineAreaVar(cell, varName, areaDic[varName]);
            }

            var linkModels = LinkUtils.GetCellLinkModels(cell);
            foreach (var item in linkModels)
            {
                // Only links on the source sheet are copied, so each page carries the template's
                // link codes.
                if (item.Sheet == fromSheet)
                {
                    LinkUtils.SetLinkModel(cell, new CellPosition
                    {
                        Col = item.Col,
                        Row = item.Row,
                        Sheet = toSheet
                    },item);
                }
            }
        }

        /// <summary>
        /// One ledger row per selected table, gathered before the template is touched.
        /// </summary>
        private class BuildModel
        {
            public string TableName { get; set; }

            public string PartName { get; set; }

            public DateTime? BaoYanDate { get; set; }

            public int SerialNumber { get; set; }

            public string Remark { get; set; }
        }

        private void BuildSummaryButton_Click(object sender, EventArgs e)
        {

            var nodes = GetSelectedTableNodes();

            // An empty selection throws BizException with a prompt to select tables, before any
            // progress form opens.
            if (!nodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            ProgressTaskForm.Start("正在生成表格台账，请稍候...", true, (progressReport, checkCancel, form) =>
            {
                var i = 0;
                var total = nodes.Count;

                var buildList = new List<BuildModel>();

                // The pooled cell is used only to read each table's data and is returned to the
                // pool on the cancel path and after the loop.
                var cellTemp = CellUtils.GetCellFromPool();

                foreach (var treeItem in nodes)
                {
                    i++;
                    progressReport(i.GetPercentage(total), $"{i}/{total}");

                    // Cancelling returns before BuildCell is touched, so the displayed ledger
                    // stays as it was.
                    if (checkCancel())
                    {
                        CellUtils.ReleaseCellToPool(cellTemp);
                        return;
                    }
                    var treeNode = (PrintNodeModel)treeItem.Tag;

                    var model = new BuildModel();
                    model.TableName = treeNode.InfoMbNode?.Title;
                    model.PartName = treeNode.Info?.Title;
                    model.SerialNumber = treeNode.SerialNumber;

                    //单元中任务内容：e13
                    //边坡单元中任务内容： edw001001001001
                    //其他单元中任务内容： e1
                    CellUtils.SetContent(cellTemp, treeNode.GetPrimaryCellDataFunc());
                    // The three link codes are tried in order and the first non-empty content
                    // wins; text that does not match the format exactly leaves BaoYanDate null,
                    // which later prints as an empty cell.
                    var BaoYanDataStr = LinkUtils.GetFirstContentByLinkCode(cellTemp, "e13");
                    if (string.IsNullOrEmpty(BaoYanDataStr))
                    {
                        BaoYanDataStr = LinkUtils.GetFirstContentByLinkCode(cellTemp, "edw001001001001");
                    }

                    if (string.IsNullOrEmpty(BaoYanDataStr))
                    {
                        BaoYanDataStr = LinkUtils.GetFirstContentByLinkCode(cellTemp, "e1");
                    }
                    if(!string.IsNullOrEmpty(BaoYanDataStr))
                    {
                        String[] formats = {"yyyy年MM月dd日"};
                        if (DateTime.TryParseExact(BaoYanDataStr, formats, CultureInfo.CurrentCulture,
                            DateTimeStyles.None, out var dt))
                        {
                            model.BaoYanDate = dt;
                        }
                    }

                    buildList.Add(model);
                }

                CellUtils.ReleaseCellToPool(cellTemp);

                // Reloading the template drops sheets and values from any earlier build before the
                // new one is written.
                CellUtils.SetContent(BuildCell, Resources.gctz);

                var linkModels = LinkUtils.GetCellLinkModels(BuildCell);

                foreach (var item in linkModels)
                {
                    var value = _getTagValue?.Invoke(item.Note);

                    if (value != null)
                    {
                        BuildCell.SetCellString(item.Col, item.Row, item.Sheet, value);
                    }
                }

                // Each area variable becomes a list of cell positions, and position k in every
                // list is row k of a page.
                var areaTZXH = CellUtils.GetCellPositions(BuildCell, CellUtils.GetAreaVarArea(BuildCell, SummaryVars.AREAVAR_TZXH));
                var areaTZZLLB = CellUtils.GetCellPositions(BuildCell, CellUtils.GetAreaVarArea(BuildCell, SummaryVars.AREAVAR_TZZLLB));
                var areaTZBWMC = CellUtils.GetCellPositions(BuildCell, CellUtils.GetAreaVarArea(BuildCell, SummaryVars.AREAVAR_TZBWMC));
                var areaTZRQ = CellUtils.GetCellPositions(BuildCell, CellUtils.GetAreaVarArea(BuildCell, SummaryVars.AREAVAR_TZRQ));
                var areaTZBH = CellUtils.GetCellPositions(BuildCell, CellUtils.GetAreaVarArea(BuildCell, SummaryVars.AREAVAR_TZBH));

                // The sequence-number area sets rows per page; the page count rounds up, for
                // example 25 rows at 10 per page gives (25+9)/10 = 3 pages.
                var pageCount = areaTZXH.Count;//每页的条数
                var fromSheet = 0;
                var pageNumberLength = (buildList.Count + pageCount - 1) / pageCount;

                BuildCell.SetSheetLabel(fromSheet, "第1页");
                if (pageNumberLength > 1)
                {
                    // All extra pages are copied from sheet 0 before any row is written, so each
                    // copy starts as the blank template.
                    for (int j = 1; j < pageNumberLength; j++)
                    {
                        CopySheet(BuildCell, fromSheet, fromSheet+j);
                        BuildCell.SetSheetLabel(fromSheet + j, $"第{j + 1}页");
                    }
                }

                for (var buildIndex = 0; buildIndex < buildList.Count; buildIndex++)
                {
                    var buildItem = buildList[buildIndex];
                    // For example, with 10 rows per page, buildIndex 23 goes to page index 2 (the
                    // third sheet) at row index 3.
                    var pageIndex = buildIndex / pageCount;
                    var itemIndex = buildIndex % pageCount;
                    var sheet = fromSheet + pageIndex;

                    // Each column is written only when its area exists; the other areas are
                    // indexed with itemIndex, so they are expected to have as many positions as
                    // the sequence-number area. The shared position object's Sheet is overwritten
                    // before every write.
                    if (areaTZXH.Count > 0)
                    {
                        var p = areaTZXH[itemIndex];
                        p.Sheet = sheet;
                        // The sequence number runs on across pages (buildIndex+1), while the last
                        // column holds the node's own SerialNumber.
                        CellUtils.SetCellString(BuildCell, p, (buildIndex+1).ToString());
                    }
                    if (areaTZZLLB.Count > 0)
                    {
                        var p = areaTZZLLB[itemIndex];
                        p.Sheet = sheet;
                        CellUtils.SetCellString(BuildCell, p, buildItem.TableName);
                    }
                    if (areaTZBWMC.Count > 0)
                    {
                        var p = areaTZBWMC[itemIndex];
                        p.Sheet = sheet;
                        CellUtils.SetCellString(BuildCell, p, buildItem.PartName);
                    }
                    if (areaTZRQ.Count > 0)
                    {
                        var p = areaTZRQ[itemIndex];
                        p.Sheet = sheet;
                        CellUtils.SetCellString(BuildCell, p, buildItem.BaoYanDate.HasValue? buildItem.BaoYanDate.Value.ToString("yyyy年MM月dd日"):string.Empty);
                    }
                    if (areaTZBH.Count > 0)
                    {
                        var p = areaTZBH[itemIndex];
                        p.Sheet = sheet;
                        CellUtils.SetCellString(BuildCell, p, buildItem.SerialNumber.ToString());
                    }
                }

                // Brings the view back to the first page once writing is done.
                BuildCell.SetCurSheet(fromSheet);
            }, (form) =>
            {
            }, null, null, _logFactory.Create<ExportDialog>(), 500);
        }

        /// <summary>
        /// Reloads the template, discarding the built ledger and its extra sheets.
        /// </summary>
        private void CancelBuildButton_Click(object sender, EventArgs e)
        {
            CellUtils.SetContent(BuildCell, Resources.gctz);
        }

        /// <summary>
        /// Exports the cell's current content to the chosen file (the dialog filters on .xls), then
        /// opens the folder that contains it.
        /// </summary>
        private void OutputSummaryButton_Click(object sender, EventArgs e)
        {
            if (SaveSummaryFileDialog.ShowDialog() == DialogResult.OK)
            {
                var excelFileName = SaveSummaryFileDialog.FileName;

                CellUtils.ExportExcel(BuildCell, excelFileName, true);

                Process.Start(Path.GetDirectoryName(excelFileName));
            }
        }
    }
}
