/*
 * Loads the project's self-built template tree into a checkbox tree view, previews the selected
 * template in an embedded read-only cell editor, and returns the checked templates to the caller
 * as a nested selection. When the form is shown, the node list is fetched through the command
 * sender inside a progress task, with a retry prompt on failure, and the tree is built level by
 * level. Tree UI changes from that callback are routed through Invoke. Selecting a node loads its
 * cell data into the editor and passes the cell to any open setting forms. The import button walks
 * the checked nodes into SelectNodeModel trees and passes them to the submit callback given to the
 * constructor.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Forms;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia;
using BraroRia.Commands.Links;
using BraroRia.Links;
using BraroRia.Models;
using WelvoZo.Forms.CellSetting;
using GarroRa.Commands.Links;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCell = AxCELL50LibU.AxCell;

namespace GarroRa.Forms.MbManager
{
    public partial class SelectSelfMbForm : Form
    {
        /// <summary>
        /// One checked template in the returned selection. Childs holds checked descendants, nested
        /// under their nearest checked ancestor.
        /// </summary>
        public class SelectNodeModel
        {
            public SelfMbNodeModel Data { get; set; }
            /// <summary>
            /// Created empty for every checked node by RecursionGetSelectedNodes, so it is never
            /// null in results built there.
            /// </summary>
            public List<SelectNodeModel> Childs { get; set; }
        }
        private ICommandSender _commandSender;
        private IEventPublisher _eventPublisher;
        private ILogFactory _logFactory;
        private ILog _log;
        private ProjectModel _project;
        /// <summary>
        /// Called by the import button with the top-level selected nodes; the form does not close
        /// itself afterwards.
        /// </summary>
        private Action<List<SelectNodeModel>> _submitNodesAction;
        private EditFormV3 _cellForm;
        /// <summary>
        /// Both setting forms are set back to null in their own FormClosing handlers, so a non-null
        /// value means the window is still open. ShowMB relies on this when it passes the current
        /// cell to them.
        /// </summary>
        private RandomSettingForm _randomSettingForm;
        private JianV42SettingForm _jianV4SettingForm;
        /// <summary>
        /// All dependencies are stored before InitializeComponent. The project's Name and Id are
        /// read later for the title and for every command, so project must not be null.
        /// </summary>
        public SelectSelfMbForm(ICommandSender commandSender, IEventPublisher eventPublisher,
            ILogFactory logFactory, ProjectModel project, Action<List<SelectNodeModel>> submitNodesAction)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _log = logFactory.Create<SelectSelfMbForm>();
            _project = project;
            _submitNodesAction = submitNodesAction;
            InitializeComponent();
            Text = "选择自建表格-" + project.Name;

            //创建单元格工作区
            _cellForm = new EditFormV3();
            // A Form can only be placed inside another control when TopLevel is false; it is then
            // docked to fill CellPanel.
            _cellForm.TopLevel = false;
            _cellForm.FormBorderStyle = FormBorderStyle.None;
            _cellForm.Dock = DockStyle.Fill;
            _cellForm.SetTool1Visible(false);
            _cellForm.SetTool2Visible(false);
            _cellForm.AllowEditSheet = false;
            _cellForm.MenuEnabled = false;
            // The preview is view-only: sheet editing, the menu and both toolbars are turned off,
            // and the workbook is read-only.
            _cellForm.GetCell().WorkbookReadonly = true;
            this.CellPanel.Controls.Add(_cellForm);
            _cellForm.Show();
            // Stays hidden until ShowMB opens a non-folder template.
            CellPanel.Visible = false;

            // Docking is set here instead of in the designer. The designer gives these controls
            // fixed positions and sizes.
            MBTreeView.Dock = DockStyle.Fill;
            CellPanel.Dock = DockStyle.Fill;
            MainSplitContainer1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Builds a tree node for one template. The node's Name is the template Id as a string, and
        /// its Tag keeps the model for later reads.
        /// </summary>
        private TreeNode MappingMBNode(SelfMbNodeModel mb)
        {
            TreeNode node = new TreeNode();
            node.Text = mb.Title;
            node.Name = mb.Id.ToString();
            node.Tag = mb;
            SetMBNodeImage(node);
            return node;
        }
        /// <summary>
        /// The single top-level node. It has no Tag, so handlers that read Tag as SelfMbNodeModel
        /// get null for it, and ShowMB treats that as "show nothing".
        /// </summary>
        private TreeNode MappingRootNode()
        {
            TreeNode node = new TreeNode();
            node.Text = "自建模板";
            node.Name = string.Empty;
            node.ImageKey = "Folder";
            node.SelectedImageKey = "Folder";
            return node;
        }

        /// <summary>
        /// The image key is the enum member name of NodeType. An icon only appears when that name
        /// matches one of the keys set on MBTreeViewNodeImageList.
        /// </summary>
        private void SetMBNodeImage(TreeNode node)
        {
            var mb = (SelfMbNodeModel)node.Tag;
            string bindString = mb.NodeType.ToString();
            node.ImageKey = bindString;
            node.SelectedImageKey = bindString;
        }

        /// <summary>
        /// Adds the children of parentNode depth-first, ordered by SortNo and then Id. It returns
        /// false as soon as the progress callback asks to stop, and each caller up the recursion
        /// then returns false too. Nodes are searched in the full list on every call, so building n
        /// nodes scans the list about n times.
        /// </summary>
        private bool BindMBChildTreeViewAndContinue(TreeNode parentNode, List<SelfMbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            var parentNodeTag = (SelfMbNodeModel)parentNode.Tag;
            var childs = infos.FindAll(m => m.ParentNodeId == parentNodeTag.Id).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var c in childs)
            {
                var childNode = MappingMBNode(c);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(childNode);
                });
                // The count is taken after each node is added and before its subtree is built, so
                // cancelling leaves a partially built tree.
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }
                if (!BindMBChildTreeViewAndContinue(childNode, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the whole tree under a new root node. Templates whose ParentNodeId is null form
        /// the first level. A template whose ParentNodeId matches no loaded Id is never reached, so
        /// it is not shown.
        /// </summary>
        private void BindMBTreeView(List<SelfMbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            int addAmount = 0;
            int total = infos.Count;
            // Integer division sets the reporting step. With 250 templates the step is 2, so
            // progress is reported every 2 nodes. With fewer than 100 templates the step is 0, and
            // every node triggers a report.
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                // The last node always reports, even between steps, so the final count reaches the
                // callback.
                if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    // The callback receives the total first and the added count second.
                    return progressReportAndCheckContinue(total, addAmount);
                }
                return true;
            };
            TreeNode rootNode = MappingRootNode();
            this.Invoke(() => { this.MBTreeView.Nodes.Add(rootNode); });
            //第一级
            var nodes = infos.FindAll(m => m.ParentNodeId == null).OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var node in nodes)
            {
                TreeNode node1 = MappingMBNode(node);
                this.Invoke(() =>
                {
                    rootNode.Nodes.Add(node1);
                });
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }
                if (!BindMBChildTreeViewAndContinue(node1, infos, addOneReportAndCheckContinume))
                {
                    return;
                }
                // Only first-level nodes and the root are expanded; deeper levels stay collapsed.
                this.Invoke(() =>
                {
                    node1.Expand();
                });
            }
            this.Invoke(() => { rootNode.Expand(); });
        }

        /// <summary>
        /// The model is kept in CellPanel.Tag even when it is null or a folder. A null model or a
        /// folder hides the preview and detaches the cell from any open setting forms.
        /// </summary>
        private void ShowMB(SelfMbNodeModel mb)
        {
            this.CellPanel.Tag = mb;
            if (mb == null || mb.NodeType == MbNodeType.Folder)
            {
                this.CellPanel.Visible = false;
                this._jianV4SettingForm?.SetCell(null);
                this._randomSettingForm?.SetCell(null);
            }
            else
            {
                ProgressTaskForm.Start("加载表格内容", true, (progressReport, checkCancel, form) =>
                {
                    // When the command returns no cell data, a blank cell is opened instead, so
                    // the preview never receives null. OtherProjectId limits the lookup to this
                    // form's project.
                    var cellContent = _commandSender.SendAndGetResult(new GetNodeCellDataCommand() { NodeId = mb.Id, OtherProjectId = _project.Id }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();
                    this.Invoke(() =>
                    {
                        this._cellForm.OpenCell(cellContent);
                        this.CellPanel.Visible = true;
                        AxCell cell = this._cellForm.GetCell();
                        this._jianV4SettingForm?.SetCell(cell);
                        this._randomSettingForm?.SetCell(cell);
                    });
                }, null, null, null, _log, 500);
            }
        }

        /// <summary>
        /// Finds a label for the active cell. A variable name set on the cell takes precedence;
        /// otherwise a link on the cell is resolved through GetLinkPathStringCommand to a path
        /// joined with arrows; otherwise the label is empty.
        /// </summary>
        private void UpdateCurrentCellTagName()
        {
            AxCell cell = _cellForm.GetCell();
            CellPosition currentPosition = CellUtils.GetCurrentPosition(cell);
            string varName = CellUtils.GetCellVarName(cell, currentPosition);
            string linkPath;
            if (!string.IsNullOrEmpty(varName))
            {
                linkPath = varName;
            }
            else
            {
                LinkModel cellLinkModel = LinkUtils.GetCellLinkModel(cell, currentPosition);
                if (cellLinkModel != null)
                {
                    // The link model's Note holds the link Id that is sent as LinkId.
                    linkPath = _commandSender.SendAndGetResult(new GetLinkPathStringCommand() { LinkId = cellLinkModel.Note, SplitChar = "→" }, m => m.ReturnPathString);
                }
                else
                {
                    linkPath = string.Empty;
                }
            }
        }
        /// <summary>
        /// Sets the check state of the current node's descendants through EachChildsDo. Unlike
        /// SelectAll, it does not set the current node itself here. Nothing happens when no node is
        /// current.
        /// </summary>
        private void SelectChild(bool check)
        {
            var node = MBTreeView.CurrentNode;
            if (null != node)
            {
                node.EachChildsDo(m => m.Nodes, m => m.Checked = check);
            }
        }
        /// <summary>
        /// Goes through the top-level nodes (only the root after loading), setting each node and
        /// everything below it.
        /// </summary>
        private void SelectAll(bool check)
        {
            foreach (TreeNode node in (MBTreeView as MyTreeView).Nodes)
            {
                node.EachChildsDo(m => m.Nodes, m => m.Checked = check);
                node.Checked = check;
            }
        }

        /// <summary>
        /// Returns the selection found at or below node. A checked node becomes one entry that
        /// holds its checked descendants. An unchecked node adds nothing itself, and its checked
        /// descendants move up a level. Example: A checked, child B unchecked, grandchild C checked
        /// gives [A{C}]; with A unchecked as well it gives [C].
        /// </summary>
        private List<SelectNodeModel> RecursionGetSelectedNodes(TreeNode node)
        {
            var result = new List<SelectNodeModel>();
            SelectNodeModel data;
            if (node.Checked)
            {
                var tag = node.Tag as SelfMbNodeModel;
                data = new SelectNodeModel() { Data = tag, Childs = new List<SelectNodeModel>() };
                result.Add(data);
            }
            else
            {
                data = null;
            }
            foreach (TreeNode node1 in node.Nodes)
            {
                var childs = RecursionGetSelectedNodes(node1);
                if (childs?.Count > 0)
                {
                    if (data != null)
                    {
                        data.Childs.AddRange(childs);
                    }
                    else
                    {
                        result.AddRange(childs);
                    }
                }
            }
            return result;
        }

        #region M:SelectSelfMbForm_Shown(object,EventArgs)
        /// <summary>
        /// Fixes the final splitter distance and size on first show, then loads the tree inside a
        /// progress task. The loop only runs again when loading fails and the user chooses to
        /// retry.
        /// </summary>
        private void SelectSelfMbForm_Shown(object sender, EventArgs e)
        {
            MBTreeView.Dock = DockStyle.Fill;
            MainSplitContainer1.SplitterDistance = 300;
            this.Width = 1200;
            this.Height = 700;
            ProgressTaskForm.Start("加载模板", true, (progressReport, checkCancel, f) =>
            {
                while (true)
                {
                    progressReport(-1, "");
                    // Cancellation is checked before each fetch, including retries.
                    if (checkCancel())
                    {
                        return;
                    }
                    List<SelfMbNodeModel> infos;
                    try
                    {
                        // A null result is treated as an empty list, which still builds the root
                        // node.
                        infos = _commandSender.SendAndGetResult(new GetOrLoadProjectNodesCommand() { ProjectId = this._project.Id }, m => m.ReturnNodes) ?? new List<SelfMbNodeModel>();
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        progressReport(0, "");
                        // The prompt is invoked on the progress form f and uses it as owner, so it
                        // appears above the progress window.
                        var retryGetInfoProjectOutline = f.Invoke(() =>
                        {
                            return MessageBoxDialog.Show(f, "加载数据失败,是否重试？" + Environment.NewLine + "错误描述：" + ex.Message, "提示", MessageBoxButtons.YesNo) == DialogResult.Yes;
                        });
                        if (retryGetInfoProjectOutline)
                        {
                            continue;
                        }
                        else
                        {
                            this.Invoke(() =>
                            {
                                // When the user declines a retry, the whole selection form closes.
                                this.Close();
                            });
                            return;
                        }
                    }
                    // The tree is hidden while nodes are added one by one and shown again once
                    // binding stops. Binding also stops when cancelled partway, so the tree can
                    // show a partial result.
                    this.Invoke(() =>
                    {
                        (this.MBTreeView as MyTreeView).Visible = false;
                    });
                    BindMBTreeView(infos, (current, total) =>
                    {
                        progressReport(NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                        if (checkCancel())
                        {
                            return false;
                        }
                        return true;
                    });
                    progressReport(100, "");
                    this.Invoke(() =>
                    {
                        (this.MBTreeView as MyTreeView).Visible = true;
                    });
                    break;
                }
            }, f =>
            {
            }, null, null, _log, 500);
        }
        #endregion
        #region M:SelfMbManageForm_FormClosing(object,FormClosingEventArgs)
        private void SelfMbManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// Raised by MyTreeView when the current node changes; that node's template is previewed.
        /// </summary>
        private void MBTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            var mb = node.Tag as SelfMbNodeModel;
            ShowMB(mb);
        }

        #region M:SetRandomButton_Click(object,EventArgs)
        /// <summary>
        /// Only one random-settings window exists at a time. Any open one is closed before a new
        /// owned window is opened and attached to the current preview cell.
        /// </summary>
        private void SetRandomButton_Click(object sender, EventArgs e)
        {
            if (_randomSettingForm != null)
            {
                _randomSettingForm.Close();
            }
            _randomSettingForm = new RandomSettingForm();
            _randomSettingForm.FormClosing += (a, b) =>
            {
                _randomSettingForm = null;
            };
            _randomSettingForm.Owner = this;
            _randomSettingForm.Show();
            var cell = _cellForm.GetCell();
            _randomSettingForm.SetCell(cell);
        }
        #endregion
        /// <summary>
        /// Same single-window pattern as the random settings window, for JianV42SettingForm. The
        /// false argument is passed through unchanged.
        /// </summary>
        private void JianSetButton_Click(object sender, EventArgs e)
        {
            if (_jianV4SettingForm != null)
            {
                _jianV4SettingForm.Close();
            }
            _jianV4SettingForm = new JianV42SettingForm(_commandSender, _logFactory, false);
            _jianV4SettingForm.FormClosing += (a, b) =>
            {
                _jianV4SettingForm = null;
            };
            _jianV4SettingForm.Owner = this;
            _jianV4SettingForm.Show();
            var cell = _cellForm.GetCell();
            _jianV4SettingForm.SetCell(cell);
        }

        #region M:CellLinkSetReLinkButton_Click(object,EventArgs)
        /// <summary>
        /// The active cell's current link Id is passed to the dialog as its initial choice. When
        /// the user confirms, the chosen leaf link is applied to the whole selected area, and the
        /// label is refreshed.
        /// </summary>
        private void CellLinkSetReLinkButton_Click(object sender, EventArgs e)
        {
            AxCell cell = _cellForm.GetCell();
            string id = LinkUtils.GetCellLinkModel(cell, CellUtils.GetCurrentPosition(cell))?.Note;
            List<LinkNodeModel> links = _commandSender.SendAndGetResult(new GetLinksCommand(), m => m.ReturnLinks);
            using (LinkSelectDialog dialog = new LinkSelectDialog(_commandSender, _eventPublisher, _logFactory, LinkSelectDialog.Mode.SelectLeaf, links, id))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _commandSender.Send(new SetLinkToCellAreaCommand()
                    {
                        Cell = cell,
                        LinkNodeCode = dialog.ReturnSelectNodeSetting.Id,
                        Area = CellUtils.GetSelectedArea(cell)
                    });
                    UpdateCurrentCellTagName();
                }
            }
        }
        #endregion
        #region M:CellLinkSetClearButton_Click(object,EventArgs)
        /// <summary>
        /// Removes links from the selected area only, then refreshes the active cell's label.
        /// </summary>
        private void CellLinkSetClearButton_Click(object sender, EventArgs e)
        {
            AxCell cell = _cellForm.GetCell();
            _commandSender.Send(new ClearLinkToCellCommand() { Cell = cell, Area = CellUtils.GetSelectedArea(cell) });
            UpdateCurrentCellTagName();
        }
        #endregion
        #region M:ClearAllCellLinkButton_Click(object,EventArgs)
        /// <summary>
        /// Removes every link in the workbook, not just the selection.
        /// </summary>
        private void ClearAllCellLinkButton_Click(object sender, EventArgs e)
        {
            AxCell cell = _cellForm.GetCell();
            _commandSender.Send(new ClearAllLinkToCellCommand() { Cell = cell });
            UpdateCurrentCellTagName();
        }
        #endregion
        #region M:SelectChildToolStripButton_Click(object,EventArgs)
        private void SelectChildToolStripButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }
        #endregion
        #region M:UnSelectChildToolStripButton_Click(object,EventArgs)
        private void UnSelectChildToolStripButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }
        #endregion
        #region M:SelectAllToolStripButton_Click(object,EventArgs)
        private void SelectAllToolStripButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }
        #endregion
        #region M:UnSelectAllToolStripButton_Click(object,EventArgs)
        private void UnSelectAllToolStripButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        #endregion

        /// <summary>
        /// Copies a node's new check state to all of its descendants. The top-level checkbox
        /// therefore checks or clears the whole tree.
        /// </summary>
        private void MBTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.EachChildsDo(i => i.Nodes, i => i.Checked = e.Node.Checked);
        }
        #region M:InputToolStripButton_Click(object,EventArgs)
        /// <summary>
        /// Closes the setting windows before collecting the selection. The search starts below
        /// Nodes[0], the root folder, so the root itself is never part of the result. It depends on
        /// the tree having been loaded.
        /// </summary>
        private void InputToolStripButton_Click(object sender, EventArgs e)
        {
            if (_randomSettingForm != null)
            {
                _randomSettingForm.Close();
            }
            if (_jianV4SettingForm != null)
            {
                _jianV4SettingForm.Close();
            }
            List<SelectNodeModel> nodes = new List<SelectNodeModel>();
            var rootNode = this.MBTreeView.Nodes[0];
            foreach (TreeNode node in rootNode.Nodes)
            {
                var childs = RecursionGetSelectedNodes(node);
                if (childs?.Count > 0)
                {
                    nodes.AddRange(childs);
                }
            }
            // The list can be empty when nothing is checked, and the callback is still invoked.
            _submitNodesAction(nodes);
        }
        #endregion

        #region M:SelectAllMenuItem_Click(object,EventArgs)
        /// <summary>
        /// The context-menu items reuse the same check helpers as the matching toolbar handlers.
        /// </summary>
        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }
        #endregion
        #region M:UnSelectAllMenuItem_Click(object,EventArgs)
        private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        #endregion
        #region M:SelectAllChildMenuItem_Click(object,EventArgs)
        private void SelectAllChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }
        #endregion
        #region M:UnSelectAllChildMenuItem_Click(object,EventArgs)
        private void UnSelectAllChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }
        #endregion
    }
}
