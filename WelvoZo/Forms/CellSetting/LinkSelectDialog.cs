/*
 * Shows a dialog in which the user picks one link node from a tree; the nodes are grouped onto
 * tabs by the prefix of their Id. Each tab page is built lazily the first time it is shown: a tree
 * on the left, and a text box on the right that shows the selected node's DefaultContent. The
 * Shown handler uses the initial note to choose the starting tab. Changing tabs calls ShowPage,
 * which builds that tab's tree from the nodes whose Id prefix matches. Double-clicking an
 * acceptable node stores it in ReturnSelectNodeSetting and closes the dialog with OK.
 */
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using BraroRia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SyroRex.Utils;

namespace WelvoZo.Forms.CellSetting
{
    public class LinkSelectDialog : DialogBase
    {
        #region fields

        /// <summary>
        /// Stored by the constructor; no member shown here reads it.
        /// </summary>
        private ICommandSender _commandSender;

        private IEventPublisher _eventPublisher;

        private ILogFactory _logFactory;

        /// <summary>
        /// The complete node list. Each tab filters it by Id prefix, so it must be non-null before
        /// any tab is first shown.
        /// </summary>
        private List<LinkNodeModel> _links;

        /// <summary>
        /// Decides which double-clicked nodes count as a choice and whether the content box is
        /// read-only.
        /// </summary>
        private Mode _mode;

        /// <summary>
        /// Id of the node to preselect. It also decides the starting tab in the Shown handler.
        /// </summary>
        private string _initNote;

        /// <summary>
        /// Holds the text box of whichever tree last raised AfterSelect, across all tabs.
        /// </summary>
        private TextBox _textBoxCache;

        #endregion

        #region public methods

        /// <summary>
        /// Only stores its arguments. The tabs are filled later, by the Shown and tab-change
        /// handlers.
        /// </summary>
        public LinkSelectDialog(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory,
            Mode mode, List<LinkNodeModel> links, string note = null)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;

            InitializeComponent();

            _mode = mode;

            _initNote = note;

            _links = links;
        }

        #endregion

        #region private methods

        /// <summary>
        /// The tag comes from Tab.SelectedTab, not from tabPage; every caller in this class passes
        /// Tab.SelectedTab, so the two agree. Any other tab throws. Once a page has controls it is
        /// left untouched, so selectedNote has an effect only on that page's first visit.
        /// </summary>
        private void ShowPage(TabPage tabPage, string selectedNote = null)
        {
            string tag;

            if (Tab.SelectedTab == TabPageA)
                tag = "a";
            else if (Tab.SelectedTab == TabPageB)
                tag = "b";
            else if (Tab.SelectedTab == TabPageD)
                tag = "d";
            else if (Tab.SelectedTab == TabPageE)
                tag = "e";
            else if (Tab.SelectedTab == TabPageF)
                tag = "f";
            else if (Tab.SelectedTab == TabPageH)
                tag = "h";
            else if (Tab.SelectedTab == TabPageE43_8)
                tag = "e43-8";
            else
                throw new ArgumentOutOfRangeException();

            //只有第一次访问tabPage时重新生成数据，后续打开直接读取已生成好的数据
            if (tabPage.Controls.Count == 0)
            {
                //唯一的树形菜单
                TreeView treeView = new TreeView();
                // The tree is docked and given its handlers before it is filled, so selecting a
                // preset node below already raises AfterSelect.
                treeView.Dock = DockStyle.Fill;
                // Keeps the selected node highlighted while focus is in the text box.
                treeView.HideSelection = false;
                treeView.AfterSelect += treeView_AfterSelect;
                treeView.NodeMouseDoubleClick += treeView_NodeMouseDoubleClick;

                TextBox textBox = new TextBox();
                textBox.Multiline = true;
                textBox.Dock = DockStyle.Fill;
                textBox.Font = new System.Drawing.Font("宋体", 13F,
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                // With only the two Mode values, this is always true, so the content is shown
                // read-only.
                textBox.ReadOnly = _mode == Mode.Select || _mode == Mode.SelectLeaf;

                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Dock = DockStyle.Fill;
                // Keeps the tree panel at a fixed width while the dialog is resized.
                splitContainer.FixedPanel = FixedPanel.Panel1;
                // The size is set before SplitterDistance so that the 200-pixel splitter falls
                // inside the container's width.
                splitContainer.Size = new System.Drawing.Size(600, 400);
                splitContainer.SplitterDistance = 200;

                // treeView_AfterSelect depends on this nesting: tree, then Panel1, then
                // SplitContainer, then Panel2.Controls[0], which is the text box.
                splitContainer.Panel1.Controls.Add(treeView);
                splitContainer.Panel2.Controls.Add(textBox);

                tabPage.Controls.Add(splitContainer);

                List<LinkNodeModel> curData = null;

                if (tag == "e")
                {
                    // The E tab takes the Ids starting with e, but not those starting with e43 to
                    // e48. The comparison ignores case. For example, "e12" and "E49" land here,
                    // while "E45x" goes to the e43-8 tab.
                    curData = _links.FindAll(m => m.Id.StartsWith(tag, StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e43", StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e44", StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e45", StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e46", StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e47", StringComparison.OrdinalIgnoreCase) &&
                                                  !m.Id.StartsWith("e48", StringComparison.OrdinalIgnoreCase));
                }
                else if (tag == "e43-8")
                {
                    // Collects exactly the Ids that the E tab excludes, so no Id appears on both
                    // tabs.
                    curData = _links.FindAll(m => m.Id.StartsWith("e43", StringComparison.OrdinalIgnoreCase) ||
                                                      m.Id.StartsWith("e44", StringComparison.OrdinalIgnoreCase) ||
                                                      m.Id.StartsWith("e45", StringComparison.OrdinalIgnoreCase) ||
                                                      m.Id.StartsWith("e46", StringComparison.OrdinalIgnoreCase) ||
                                                      m.Id.StartsWith("e47", StringComparison.OrdinalIgnoreCase) ||
                                                      m.Id.StartsWith("e48", StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    // A plain case-insensitive prefix test, so tag "a" picks up every Id that
                    // begins with a or A.
                    curData = _links.FindAll(m => m.Id.StartsWith(tag, StringComparison.OrdinalIgnoreCase));
                }

                BindTreeViewData(treeView, curData);

                //默认选中的节点
                if (!string.IsNullOrEmpty(selectedNote))
                {
                    // Find matches on node Name, which holds the Id, and searches every level
                    // because the second argument is true.
                    var node = treeView.Nodes.Find(selectedNote, true).GetFirstOrDefault();
                    if (node != null)
                    {
                        // Setting SelectedNode raises AfterSelect, and that is how the text box
                        // gets filled for a preset selection.
                        node.TreeView.SelectedNode = node;
                        node.TreeView.Select();
                        node.TreeView.Focus();
                    }
                }
                else
                {
                    if (treeView.Nodes.Count > 0)
                    {
                        // With no preset note, only the first root is expanded.
                        treeView.Nodes[0].Expand();
                    }
                }

            }
        }

        /// <summary>
        /// Roots are the nodes whose ParentId is null or empty. Each root is added and then its
        /// descendants are attached recursively. A node whose ParentId names an Id that is not in
        /// this list is never shown.
        /// </summary>
        private void BindTreeViewData(TreeView treeView, List<LinkNodeModel> list)
        {
            var parentNodeSettings = list.FindAll(m => string.IsNullOrEmpty(m.ParentId));

            foreach (var parentSetting in parentNodeSettings)
            {
                string name = parentSetting.Name;
                TreeNode treeNode = new TreeNode(name);
                treeNode.Tag = parentSetting;
                treeNode.Name = parentSetting.Id;
                treeView.Nodes.Add(treeNode);
                ReBindTreeView(treeNode, list);
            }
        }

        /// <summary>
        /// Attaches the children whose ParentId equals the parent's Id (case-sensitive string
        /// equality). Each level scans the whole list again, so the cost grows with the number of
        /// nodes times the number of tree nodes.
        /// </summary>
        private void ReBindTreeView(TreeNode parentNode, List<LinkNodeModel> list)
        {
            var parentSetting = (LinkNodeModel)parentNode.Tag;
            var nodeSettings = list.FindAll(m => m.ParentId == parentSetting.Id);

            foreach (var nodeSetting in nodeSettings)
            {
                string name = nodeSetting.Name;
                TreeNode treeNode = new TreeNode(name);
                treeNode.Tag = nodeSetting;
                treeNode.Name = nodeSetting.Id;
                parentNode.Nodes.Add(treeNode);
                ReBindTreeView(treeNode, list);
            }
        }

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // In Select mode any node is accepted. In SelectLeaf mode only nodes without children
            // are accepted, so double-clicking a branch node is ignored.
            if (_mode == Mode.Select || (_mode == Mode.SelectLeaf && e.Node.Nodes?.Count == 0))
            {
                _returnSelectNodeSetting = (LinkNodeModel)e.Node.Tag;
                // Setting DialogResult on a modal dialog closes it. The caller then reads
                // ReturnSelectNodeSetting.
                DialogResult = DialogResult.OK;
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var treeView = (TreeView)sender;
            var nodeSetting = (LinkNodeModel)e.Node.Tag;
            string info = nodeSetting.DefaultContent;
            // Walks back up the layout that ShowPage built to reach the text box on the same tab
            // page.
            TextBox textBox = (TextBox)((SplitContainer)treeView.Parent.Parent).Panel2.Controls[0];
            textBox.Text = info;
            // Keeps the node Id and a copy of the text as it was when the node was selected.
            textBox.Tag = new TextBoxContentModel
            {
                Note = nodeSetting.Id,
                Content = textBox.Text
            };

            _textBoxCache = textBox;
        }

        private class TextBoxContentModel
        {
            public string Note { get; set; }
            public string Content { get; set; }
        }

        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes _initNote on every tab change. It matters only the first time a tab is built,
            // and only if that Id is on the tab.
            ShowPage(Tab.SelectedTab, _initNote);
        }

        /// <summary>
        /// Selecting a tab other than the current one raises SelectedIndexChanged, which builds the
        /// page. TabPageA is already selected at index 0, so selecting it raises no change event,
        /// and that branch calls ShowPage itself. A note with no known prefix builds the current
        /// tab without any preselection.
        /// </summary>
        private void SystemLinkSelectDialog_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_initNote))
            {
                if (_initNote.StartsWith("a", StringComparison.OrdinalIgnoreCase))
                {
                    Tab.SelectedTab = TabPageA;
                    ShowPage(Tab.SelectedTab, _initNote);
                }

                else if (_initNote.StartsWith("b", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageB;

                else if (_initNote.StartsWith("d", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageD;

                else if (_initNote.StartsWith("e", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e43", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e44", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e45", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e46", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e47", StringComparison.OrdinalIgnoreCase) &&
                         !_initNote.StartsWith("e48", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageE;

                else if (_initNote.StartsWith("e43", StringComparison.OrdinalIgnoreCase) ||
                         _initNote.StartsWith("e44", StringComparison.OrdinalIgnoreCase) ||
                         _initNote.StartsWith("e45", StringComparison.OrdinalIgnoreCase) ||
                         _initNote.StartsWith("e46", StringComparison.OrdinalIgnoreCase) ||
                         _initNote.StartsWith("e47", StringComparison.OrdinalIgnoreCase) ||
                         _initNote.StartsWith("e48", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageE43_8;

                else if (_initNote.StartsWith("f", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageF;

                else if (_initNote.StartsWith("h", StringComparison.OrdinalIgnoreCase))
                    Tab.SelectedTab = TabPageH;

                else
                    ShowPage(Tab.SelectedTab);
            }
            else
            {
                // With no note, E43_8 is selected. The change event builds the page, and the
                // following ShowPage call finds the page already filled and does nothing.
                Tab.SelectedTab = TabPageE43_8;
                ShowPage(Tab.SelectedTab);
            }
        }

        private void SystemLinkSelectDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        #region properties
        protected override bool HandleEnterKey => false;

        /// <summary>
        /// Null until a node is accepted by double-click.
        /// </summary>
        public LinkNodeModel ReturnSelectNodeSetting => _returnSelectNodeSetting;

        private LinkNodeModel _returnSelectNodeSetting;
        #endregion

        #region enum
        /// <summary>
        /// Select accepts any node; SelectLeaf accepts only nodes without children.
        /// </summary>
        public enum Mode
        {
            Select,
            SelectLeaf
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Tab = new System.Windows.Forms.TabControl();
            this.TabPageA = new System.Windows.Forms.TabPage();
            this.TabPageB = new System.Windows.Forms.TabPage();
            this.TabPageD = new System.Windows.Forms.TabPage();
            this.TabPageF = new System.Windows.Forms.TabPage();
            this.TabPageH = new System.Windows.Forms.TabPage();
            this.TabPageE = new System.Windows.Forms.TabPage();
            this.TabPageE43_8 = new System.Windows.Forms.TabPage();
            this.Tab.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tab
            // 
            this.Tab.Controls.Add(this.TabPageA);
            this.Tab.Controls.Add(this.TabPageB);
            this.Tab.Controls.Add(this.TabPageD);
            this.Tab.Controls.Add(this.TabPageF);
            this.Tab.Controls.Add(this.TabPageH);
            this.Tab.Controls.Add(this.TabPageE);
            this.Tab.Controls.Add(this.TabPageE43_8);
            this.Tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab.Location = new System.Drawing.Point(0, 0);
            this.Tab.Name = "Tab";
            this.Tab.SelectedIndex = 0;
            this.Tab.Size = new System.Drawing.Size(608, 455);
            this.Tab.TabIndex = 0;
            this.Tab.SelectedIndexChanged += new System.EventHandler(this.Tab_SelectedIndexChanged);
            // 
            // TabPageA
            // 
            this.TabPageA.Location = new System.Drawing.Point(4, 22);
            this.TabPageA.Name = "TabPageA";
            this.TabPageA.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageA.Size = new System.Drawing.Size(600, 429);
            this.TabPageA.TabIndex = 0;
            this.TabPageA.Text = "工程概况";
            this.TabPageA.UseVisualStyleBackColor = true;
            // 
            // TabPageB
            // 
            this.TabPageB.Location = new System.Drawing.Point(4, 22);
            this.TabPageB.Name = "TabPageB";
            this.TabPageB.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageB.Size = new System.Drawing.Size(600, 429);
            this.TabPageB.TabIndex = 1;
            this.TabPageB.Text = "验收结论";
            this.TabPageB.UseVisualStyleBackColor = true;
            // 
            // TabPageD
            // 
            this.TabPageD.Location = new System.Drawing.Point(4, 22);
            this.TabPageD.Name = "TabPageD";
            this.TabPageD.Size = new System.Drawing.Size(600, 429);
            this.TabPageD.TabIndex = 2;
            this.TabPageD.Text = "分部信息";
            this.TabPageD.UseVisualStyleBackColor = true;
            // 
            // TabPageF
            // 
            this.TabPageF.Location = new System.Drawing.Point(4, 22);
            this.TabPageF.Name = "TabPageF";
            this.TabPageF.Size = new System.Drawing.Size(600, 429);
            this.TabPageF.TabIndex = 4;
            this.TabPageF.Text = "签名图片";
            this.TabPageF.UseVisualStyleBackColor = true;
            // 
            // TabPageH
            // 
            this.TabPageH.Location = new System.Drawing.Point(4, 22);
            this.TabPageH.Name = "TabPageH";
            this.TabPageH.Size = new System.Drawing.Size(600, 429);
            this.TabPageH.TabIndex = 5;
            this.TabPageH.Text = "签章位";
            this.TabPageH.UseVisualStyleBackColor = true;
            // 
            // TabPageE
            // 
            this.TabPageE.Location = new System.Drawing.Point(4, 22);
            this.TabPageE.Name = "TabPageE";
            this.TabPageE.Size = new System.Drawing.Size(600, 429);
            this.TabPageE.TabIndex = 3;
            this.TabPageE.Text = "其他设置";
            this.TabPageE.UseVisualStyleBackColor = true;
            // 
            // TabPageE43_8
            // 
            this.TabPageE43_8.Location = new System.Drawing.Point(4, 22);
            this.TabPageE43_8.Name = "TabPageE43_8";
            this.TabPageE43_8.Size = new System.Drawing.Size(600, 429);
            this.TabPageE43_8.TabIndex = 6;
            this.TabPageE43_8.Text = "渝建竣";
            this.TabPageE43_8.UseVisualStyleBackColor = true;
            // 
            // LinkSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 455);
            this.Controls.Add(this.Tab);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkSelectDialog";
            this.ShowIcon = false;
            this.Text = "选择链接";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SystemLinkSelectDialog_FormClosing);
            this.Shown += new System.EventHandler(this.SystemLinkSelectDialog_Shown);
            this.Tab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Hosts the seven link tabs. Its SelectedIndexChanged event drives ShowPage.
        /// </summary>
        private TabControl Tab;
        private TabPage TabPageA;
        private TabPage TabPageB;
        private TabPage TabPageD;
        private TabPage TabPageE;
        private TabPage TabPageF;
        private TabPage TabPageH;
        private TabPage TabPageE43_8;
        private IContainer components = null;
        #endregion
    }
}
