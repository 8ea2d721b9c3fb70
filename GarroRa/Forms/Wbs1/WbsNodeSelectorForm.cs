/*
 * Shows a two-pane dialog: the user picks a WBS node on the left, checks process tables on the
 * right, and the choice is reported through a callback. The WBS tree is built once, when the form
 * is first shown, inside LoadingTaskForm.StartInline, with node creation and expansion routed
 * through Invoke. The last selected code and the expanded codes live in static fields, so a later
 * instance restores that state. ShowTableSelect fills the table tree and sets the callback, and it
 * can be called again on the same instance because user closing only hides the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using GarroRa.Models;
using GarroRa.Models.Wbs1;

namespace GarroRa.Forms.Wbs1
{
    public partial class WbsNodeSelectorForm : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance of this form; LoadWbs reselects this code
        /// after the tree loads.
        /// </summary>
        private static string _lastSelectedCode = null;
        /// <summary>
        /// Codes of expanded WBS nodes, shared across instances; the expand and collapse handlers
        /// add and remove codes, and the loaders use it to re-expand nodes deeper than
        /// _defaultExpandLevel.
        /// </summary>
        private static List<string> _expandCodes = new List<string>();
        private List<WbsNodeModel> _wbs;
        private int _defaultExpandLevel;
        /// <summary>
        /// Replaced on each ShowTableSelect call and invoked by OkButton_Click.
        /// </summary>
        private Action<SelectInfoModel> _selectCallback;

        /// <summary>
        /// One checkable table under the package node; NodeType names the image key and Id becomes
        /// the tree node name.
        /// </summary>
        public class TableModel
        {
            public MbNodeType NodeType { get; set; }
            public string Name { get; set; }
            public long Id { get; set; }
        }

        /// <summary>
        /// Result passed to the select callback, built from the chosen WBS node, its parent, the
        /// checked tables and the batch number.
        /// </summary>
        public class SelectInfoModel
        {
            /// <summary>
            /// 所选择的WBS编码
            /// </summary>
            public string WbsCode { get; set; }
            /// <summary>
            /// 所选择的WBS名称
            /// </summary>
            public string WbsName { get; set; }
            /// <summary>
            /// WBS的父级编码
            /// </summary>
            public string ParentWbsCode { get; set; }
            /// <summary>
            /// WBS的父级名称
            /// </summary>
            public string ParentWbsName { get; set; }
            /// <summary>
            /// 工序编码
            /// </summary>
            public string ProcessCode { get; set; }
            /// <summary>
            /// 工序名称
            /// </summary>
            public string ProcessName { get; set; }
            /// <summary>
            /// 批次
            /// </summary>
            public int SerialNumber { get; set; }
            /// <summary>
            /// 已选中的表格
            /// </summary>
            public List<TableModel> SelectedTables { get; set; }
        }

        public WbsNodeSelectorForm(List<WbsNodeModel> wbs, int defaultExpandLevel = 2)
        {
            _wbs = wbs;
            _defaultExpandLevel = defaultExpandLevel;
            InitializeComponent();
            // Docking is set after InitializeComponent so both trees fill their group boxes,
            // overriding the designer's fixed location and size.
            this.WbsTreeView.Dock = DockStyle.Fill;
            this.TableTreeView.Dock = DockStyle.Fill;
        }

        private TreeNode CreateWbsNode(WbsNodeModel model)
        {
            var node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            // The node name holds the WBS code; Nodes.Find in LoadWbs and the expand-state
            // handlers both rely on it.
            node.Name = model.Code;
            // Nodes that carry a process code get the "Process" icon; OkButton_Click accepts only
            // such nodes.
            if (!string.IsNullOrEmpty(model.ProcessCode))
            {
                node.ImageKey = "Process";
                node.SelectedImageKey = node.ImageKey;
            }
            else
            {
                node.ImageKey = "Folder";
                node.SelectedImageKey = node.ImageKey;
            }
            return node;
        }

        /// <summary>
        /// 加载Wbs子节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="children"></param>
        /// <param name="level"></param>
        private void LoadWbsTreeNode(TreeNode parentNode, List<WbsNodeModel> children, int level)
        {
            // The level argument is the depth of the children being added. With the default level
            // 2, a root is expanded (2 >= 2) and a depth-2 node is not (2 >= 3 fails) unless its
            // code is in _expandCodes.
            string parentCode = parentNode.Name;
            foreach (WbsNodeModel wbs in children)
            {
                // Node creation and insertion go through Invoke, and the created node is returned
                // so the recursion can attach grandchildren to it.
                var node = this.Invoke<TreeNode>(() =>
                {
                    var childNode = CreateWbsNode(wbs);
                    parentNode.Nodes.Add(childNode);
                    return childNode;
                });
                if (wbs.Children?.Count > 0)
                {
                    LoadWbsTreeNode(node, wbs.Children, level + 1);
                }
            }

            // Only nodes that have children reach this method, so this expand rule never applies
            // to leaves.
            if (_defaultExpandLevel >= level)
            {
                this.Invoke(() =>
                {
                    parentNode.Expand();
                });
            }
            else if (_expandCodes.Contains(parentCode))
            {
                this.Invoke(() =>
                {
                    parentNode.Expand();
                });
            }
        }

        private void LoadWbsTree()
        {
            foreach (var wbs in this._wbs)
            {
                var node = this.Invoke<TreeNode>(() =>
                {
                    var childNode = CreateWbsNode(wbs);
                    WbsTreeView.Nodes.Add(childNode);
                    return childNode;
                });
                if (wbs.Children?.Count > 0)
                {
                    // Roots count as level 1, so their children are loaded as level 2.
                    LoadWbsTreeNode(node, wbs.Children, 2);
                }
                if (_defaultExpandLevel >= 1)
                {
                    this.Invoke(() =>
                    {
                        node.Expand();
                    });
                }
                else if (_expandCodes.Contains(wbs.Code))
                {
                    this.Invoke(() =>
                    {
                        node.Expand();
                    });
                }
            }
        }

        /// <summary>
        /// The image key is the NodeType member name, so an icon appears only when the image list
        /// has a key with that exact name.
        /// </summary>
        private TreeNode CreateTableNode(TableModel model)
        {
            var node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            // The table Id, as text, becomes the node name.
            node.Name = model.Id.ToString();
            node.ImageKey = model.NodeType.ToString();
            node.SelectedImageKey = model.NodeType.ToString();
            return node;
        }

        private TreeNode CreateTableFolderNode(string title)
        {
            var node = new TreeNode();
            node.Text = title;
            node.ImageKey = "Folder";
            node.SelectedImageKey = node.ImageKey;
            return node;
        }

        private void LoadTableTree(string packageTitle, List<TableModel> tables)
        {
            // A null or empty table list is treated as empty, and the title gets a suffix marking
            // that there are no tables.
            TreeNode packageNode = CreateTableFolderNode(packageTitle + (tables?.Count > 0 ? "" : "（暂无表格）"));
            // The package node and every table start checked.
            packageNode.Checked = true;
            TableTreeView.Nodes.Add(packageNode);
            foreach (var tb in tables ?? new List<TableModel>())
            {
                var tableNode = CreateTableNode(tb);
                tableNode.Checked = true;
                packageNode.Nodes.Add(tableNode);
            }
            packageNode.Expand();
        }

        /// <summary>
        /// _wbsLoading blocks overlapping loads, and _wbsLoaded stops a second load after one
        /// completes.
        /// </summary>
        bool _wbsLoading = false;
        bool _wbsLoaded = false;
        private void LoadWbs()
        {
            if (_wbsLoading) return;
            _wbsLoading = true;
            this.Invoke(() =>
            {
                // The tree stays hidden while nodes are added and becomes visible in the
                // completion callback.
                WbsTreeView.Visible = false;
            });
            LoadingTaskForm.StartInline(WbsTreeGroupBox, "加载WBS", false, (update, isCancelled, form) =>
            {
                LoadWbsTree();
            }, (form) =>
            {
                _wbsLoading = false;
                _wbsLoaded = true;
                this.Invoke(() =>
                {
                    WbsTreeView.Visible = true;
                    // Restores the selection saved by WbsTreeView_AfterSelect, possibly from an
                    // earlier instance. EnsureVisible expands ancestors so the node can be seen.
                    if (!string.IsNullOrEmpty(_lastSelectedCode))
                    {
                        var nodes = WbsTreeView.Nodes.Find(_lastSelectedCode, true);
                        if (nodes?.Length > 0)
                        {
                            var sel_node = nodes[0];
                            sel_node.EnsureVisible();
                            WbsTreeView.SetCurrentNode(sel_node, true);
                        }
                    }
                });
            }, (error, form) =>
            {
                // On error only the loading flag is cleared, leaving _wbsLoaded false so a later
                // LoadWbsIfNot call can try again.
                _wbsLoading = false;
            });
        }

        private void LoadWbsIfNot()
        {
            if (_wbsLoading) return;
            if (_wbsLoaded)
            {
                return;
            }
            LoadWbs();
        }
        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="packageTitle"></param>
        /// <param name="tables"></param>
        /// <param name="selectCallback"></param>
        public void ShowTableSelect(IWin32Window owner, string packageTitle, List<TableModel> tables, Action<SelectInfoModel> selectCallback)
        {
            // The window is enlarged to at least 1000 by 700 and re-centred on its parent only if
            // it was resized.
            if (this.Opacity < 1.0)
            {
                this.Opacity = 1.0;
            }
            var changedSize = false;
            if (this.Width < 1000)
            {
                this.Width = 1000;
                changedSize = true;
            }
            if (this.Height < 700)
            {
                this.Height = 700;
                changedSize = true;
            }
            if (changedSize)
            {
                this.CenterToParent();
            }
            // The table tree is rebuilt on every call, so TableTreeView always holds exactly one
            // package node.
            this.TableTreeView.Nodes.Clear();
            LoadTableTree(packageTitle, tables);
            this._selectCallback = selectCallback;
            // If the form is already visible, only the table tree and callback are refreshed.
            if (!this.Visible)
            {
                this.Show(owner);
                this.TopMost = true;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            var select_node = WbsTreeView.SelectedNode;
            if (select_node == null)
            {
                MessageBox.Show("请选择WBS节点");
                return;
            }
            // A node with no parent is a root, and roots are rejected.
            var parent_node = select_node.Parent;
            if (parent_node == null)
            {
                MessageBox.Show("不允许选顶级WBS节点做资料");
                return;
            }
            WbsNodeModel wbs = select_node.Tag as WbsNodeModel;
            // The Tag always holds the WbsNodeModel set by CreateWbsNode; only nodes with a
            // process code qualify.
            if (string.IsNullOrEmpty(wbs.ProcessCode))
            {
                MessageBox.Show("请选择WBS工序节点");
                return;
            }
            WbsNodeModel parent_wbs = parent_node.Tag as WbsNodeModel;

            List<TableModel> selTables = new List<TableModel>();
            if (this.TableTreeView.Nodes.Count > 0)
            {
                // Only the first root is read, which is the single package node added by
                // ShowTableSelect.
                var packageNode = this.TableTreeView.Nodes[0];
                if (packageNode.Nodes.Count == 0)
                {
                    MessageBox.Show("该工序暂无表格");
                    return;
                }
                foreach (var tableNode in packageNode.Nodes.OfType<TreeNode>())
                {
                    if (tableNode.Checked)
                    {
                        var tb = tableNode.Tag as TableModel;
                        selTables.Add(tb);
                    }
                }
            }
            if (selTables.Count == 0)
            {
                MessageBox.Show("请选择工序表格");
                return;
            }
            // The numeric value is floored before conversion, so 3 stays 3; the check below guards
            // values under 1.
            int serialNumber = Convert.ToInt32(Math.Floor(this.SerialNumber.Value));
            if (serialNumber < 1)
            {
                MessageBox.Show("批次不能小于1");
                return;
            }
            var selectInfo = new SelectInfoModel()
            {
                WbsCode = wbs.Code,
                WbsName = wbs.Name,
                ParentWbsCode = parent_wbs.Code,
                ParentWbsName = parent_wbs.Name,
                ProcessCode = wbs.ProcessCode,
                ProcessName = wbs.ProcessName,
                SerialNumber = serialNumber,
                SelectedTables = selTables
            };
            // The form stays open after the callback, so the user can create more tables without
            // reopening it.
            this._selectCallback(selectInfo);
        }

        private void WbsNodeSelectorForm_Shown(object sender, EventArgs e)
        {
            // Shown runs when the form is first displayed, which starts the one-time WBS load.
            LoadWbsIfNot();
        }

        private void WbsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var code = e.Node.Name;
            _lastSelectedCode = code;
        }

        private void WbsTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            var code = e.Node.Name;
            // Writes to the shared static list are locked.
            lock (_expandCodes)
            {
                if (!_expandCodes.Contains(code))
                {
                    _expandCodes.Add(code);
                }
            }
        }

        private void WbsTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            var code = e.Node.Name;
            lock (_expandCodes)
            {
                if (_expandCodes.Contains(code))
                {
                    _expandCodes.Remove(code);
                }
            }
        }

        private void WbsNodeSelectorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user only hides the form, so the same instance and its loaded tree
            // can be shown again through ShowTableSelect.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            this.Hide();
        }

        private void TableTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var node = e.Node;
            // Only folder nodes from CreateTableFolderNode lack a Tag, so checking or unchecking
            // the package node sets every table to match. Tables have a Tag, so the AfterCheck
            // events raised for them cascade no further, and unchecking one table leaves the
            // package node unchanged.
            if (node.Tag == null)
            {
                bool itemChecked = node.Checked;
                foreach (var item in node.Nodes.OfType<TreeNode>())
                {
                    item.Checked = itemChecked;
                }
            }
        }
    }
}
