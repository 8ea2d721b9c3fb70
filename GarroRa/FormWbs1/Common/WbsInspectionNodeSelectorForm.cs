/*
 * Shows a WBS hierarchy in a checkbox tree so the user can pick which WBS nodes take part in
 * supervisory spot checks, and returns the picks as inspection node models. The constructors copy
 * the caller's data into private lists. The tree is built on Load from the root model, with batch,
 * folder and table nodes hung beneath their matching WBS nodes. Only nodes tagged with a
 * WbsNodeModel can be checked: BeforeCheck cancels the others and AfterCheck unchecks them. On OK
 * the checked WBS nodes go into SelectedNodes, and the root is added when it was left unchecked.
 */
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 监理抽查 WBS 节点勾选对话框。
    /// </summary>
    public class WbsInspectionNodeSelectorForm : Form
    {
        private readonly TreeView _tree = new TreeView();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();
        private readonly WbsNodeModel _rootModel;
        /// <summary>
        /// Only read to borrow its TreeView's image list, so the image keys set on nodes here
        /// resolve to the same icons as the source tree.
        /// </summary>
        private readonly TreeNode _sourceNode;
        /// <summary>
        /// Codes of previously chosen nodes; when non-empty they alone decide the initial checks,
        /// and when empty the default rules apply instead.
        /// </summary>
        private readonly List<string> _selectedCodes;
        /// <summary>
        /// Extra codes that mark a WBS node as a process node for icon purposes, kept unique
        /// case-insensitively.
        /// </summary>
        private readonly List<string> _processCodes;
        private readonly List<PartModel> _parts;
        private readonly List<WbsNodeFolder> _folders;
        private readonly List<MbNodeModel> _mbNodes;
        /// <summary>
        /// Re-entrancy flag so that unchecking a node inside AfterCheck does not run the handler's
        /// logic again.
        /// </summary>
        private bool _checking;

        /// <summary>
        /// Stays null until OK is clicked with at least one node checked.
        /// </summary>
        public List<WbsInspectionNodeModel> SelectedNodes { get; private set; }

        /// <summary>
        /// Takes the root model directly; with no source node, no image list is borrowed and parts,
        /// folders and table types are empty.
        /// </summary>
        public WbsInspectionNodeSelectorForm(WbsNodeModel root, IEnumerable<WbsInspectionNodeModel> selectedNodes)
            : this(null, root, selectedNodes, null, null, null, null)
        {
        }

        /// <summary>
        /// The root comes from the node's Tag; a Tag that is not a WbsNodeModel leaves the root
        /// null and the tree empty.
        /// </summary>
        public WbsInspectionNodeSelectorForm(TreeNode sourceNode, IEnumerable<WbsInspectionNodeModel> selectedNodes)
            : this(sourceNode, selectedNodes, null)
        {
        }

        /// <summary>
        /// The only overload that supplies batches, folders and table-type data, so it alone
        /// produces batch, folder and table child nodes and content-based default checks.
        /// </summary>
        internal WbsInspectionNodeSelectorForm(
            TreeNode sourceNode,
            IEnumerable<WbsInspectionNodeModel> selectedNodes,
            IEnumerable<string> processCodes,
            IEnumerable<PartModel> parts,
            IEnumerable<WbsNodeFolder> folders,
            IEnumerable<MbNodeModel> mbNodes)
            : this(
                sourceNode,
                sourceNode == null ? null : sourceNode.Tag as WbsNodeModel,
                selectedNodes,
                processCodes,
                parts,
                folders,
                mbNodes)
        {
        }

        public WbsInspectionNodeSelectorForm(
            TreeNode sourceNode,
            IEnumerable<WbsInspectionNodeModel> selectedNodes,
            IEnumerable<string> processCodes)
            : this(
                sourceNode,
                sourceNode == null ? null : sourceNode.Tag as WbsNodeModel,
                selectedNodes,
                processCodes,
                null,
                null,
                null)
        {
        }

        /// <summary>
        /// All public and internal overloads end here; null sequences become empty lists so the
        /// tree-building loops never need null checks.
        /// </summary>
        private WbsInspectionNodeSelectorForm(
            TreeNode sourceNode,
            WbsNodeModel root,
            IEnumerable<WbsInspectionNodeModel> selectedNodes,
            IEnumerable<string> processCodes,
            IEnumerable<PartModel> parts,
            IEnumerable<WbsNodeFolder> folders,
            IEnumerable<MbNodeModel> mbNodes)
        {
            _sourceNode = sourceNode;
            _rootModel = root;
            _parts = parts == null ? new List<PartModel>() : new List<PartModel>(parts);
            _folders = folders == null ? new List<WbsNodeFolder>() : new List<WbsNodeFolder>(folders);
            _mbNodes = mbNodes == null ? new List<MbNodeModel>() : new List<MbNodeModel>(mbNodes);
            _selectedCodes = new List<string>();
            _processCodes = new List<string>();
            // Selected entries with a null node or an empty code are dropped; duplicates are kept,
            // which is harmless since lookups only test membership.
            if (selectedNodes != null)
            {
                foreach (WbsInspectionNodeModel node in selectedNodes)
                {
                    if (node != null && !string.IsNullOrEmpty(node.WbsCode))
                    {
                        _selectedCodes.Add(node.WbsCode);
                    }
                }
            }

            if (processCodes != null)
            {
                foreach (string code in processCodes)
                {
                    // Empty codes and case-insensitive duplicates are skipped, so "p1" and "P1"
                    // keep only the first.
                    if (!string.IsNullOrEmpty(code) && !ContainsCode(_processCodes, code))
                    {
                        _processCodes.Add(code);
                    }
                }
            }
            Text = "配置监理抽查WBS节点";
            StartPosition = FormStartPosition.CenterParent;
            Width = 520;
            Height = 620;
            MinimizeBox = false;
            MaximizeBox = false;

            _tree.Dock = DockStyle.Fill;
            _tree.CheckBoxes = true;
            _tree.HideSelection = false;
            _tree.BeforeCheck += Tree_BeforeCheck;
            _tree.AfterCheck += Tree_AfterCheck;
            if (_sourceNode != null && _sourceNode.TreeView != null)
            {
                _tree.ImageList = _sourceNode.TreeView.ImageList;
            }

            Label tipLabel = new Label();
            tipLabel.Dock = DockStyle.Top;
            tipLabel.Height = 34;
            tipLabel.Text = "请选择参与监理抽查的WBS节点（批次和表格节点不可配置）";
            tipLabel.Padding = new Padding(8, 8, 8, 0);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 42;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Padding = new Padding(8, 6, 8, 6);

            _ok.Text = "确定";
            _ok.Width = 80;
            // The OK button closes the dialog through DialogResult, but Ok_Click runs first and
            // can reset it to None to keep the dialog open.
            _ok.DialogResult = DialogResult.OK;
            _ok.Click += Ok_Click;

            _cancel.Text = "取消";
            _cancel.Width = 80;
            _cancel.DialogResult = DialogResult.Cancel;

            buttonPanel.Controls.Add(_ok);
            buttonPanel.Controls.Add(_cancel);
            // The filled tree is added before the docked label and panel, so it is laid out last
            // and takes only the space they leave.
            Controls.Add(_tree);
            Controls.Add(buttonPanel);
            Controls.Add(tipLabel);
            AcceptButton = _ok;
            CancelButton = _cancel;

            // Building is deferred to Load, after all constructor fields are set.
            Load += (s, e) => BuildTree();
        }

        private void BuildTree()
        {
            _tree.BeginUpdate();
            try
            {
                _tree.Nodes.Clear();
                if (_rootModel != null)
                {
                    _tree.Nodes.Add(CreateNode(_rootModel, null));
                    // Only the root is expanded; deeper levels start collapsed.
                    _tree.Nodes[0].Expand();
                }
            }
            finally
            {
                _tree.EndUpdate();
            }
        }

        /// <summary>
        /// Builds nodes recursively: WBS children first, then batches whose WbsCode equals this
        /// code, then folders whose parent code matches after removing any "PD" prefix.
        /// </summary>
        private TreeNode CreateNode(WbsNodeModel model, TreeNode parent)
        {
            TreeNode node = new TreeNode(model.Name ?? model.Code);
            node.Tag = model;
            node.ImageKey = GetWbsImageKey(model);
            node.SelectedImageKey = node.ImageKey;

            // Example: with selected codes ["A"], only node A is checked; with no selected codes,
            // the root and every node with table content somewhere beneath it start checked.
            bool selected = _selectedCodes.Count > 0 && ContainsCode(_selectedCodes, model.Code);
            bool defaultChecked = _selectedCodes.Count == 0 && ShouldDefaultCheck(model);
            node.Checked = selected || defaultChecked;

            IEnumerable<WbsNodeModel> children = model.Children ?? new List<WbsNodeModel>();
            foreach (WbsNodeModel child in children)
            {
                node.Nodes.Add(CreateNode(child, node));
            }

            foreach (PartModel part in _parts)
            {
                if (!string.Equals(part.WbsCode, model.Code, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                node.Nodes.Add(CreatePartNode(part));
            }

            // Prefix stripping on both sides lets a model code "PD01" match a folder parent "01",
            // and the reverse.
            string folderParentCode = RemoveFolderPrefix(model.Code);
            foreach (WbsNodeFolder folder in _folders)
            {
                if (!string.Equals(
                    RemoveFolderPrefix(folder.ParentWbsCode),
                    folderParentCode,
                    StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                node.Nodes.Add(CreateFolderNode(folder));
            }

            node.ForeColor = Color.Black;
            return node;
        }

        /// <summary>
        /// Label is "第" + serial + "批", plus " " + name when a name exists, e.g. serial 3 and name
        /// "X" gives "第3批 X"; the gray color marks it as not selectable.
        /// </summary>
        private TreeNode CreatePartNode(PartModel part)
        {
            TreeNode partNode = new TreeNode("第" + part.SerialNumber + "批" +
                (string.IsNullOrEmpty(part.Name) ? string.Empty : " " + part.Name));
            partNode.Tag = part;
            partNode.ImageKey = "Part";
            partNode.SelectedImageKey = "Part";
            partNode.ForeColor = Color.Gray;
            partNode.Checked = false;

            IEnumerable<InfoModel> infos = part.Infos ?? new List<InfoModel>();
            foreach (InfoModel info in infos)
            {
                partNode.Nodes.Add(CreateInfoNode(info));
            }

            return partNode;
        }

        private TreeNode CreateFolderNode(WbsNodeFolder folder)
        {
            TreeNode folderNode = new TreeNode(folder.Name);
            folderNode.Tag = folder;
            folderNode.ImageKey = "Folder";
            folderNode.SelectedImageKey = "Folder";
            folderNode.ForeColor = Color.Gray;
            folderNode.Checked = false;

            IEnumerable<InfoModel> infos = folder.Infos ?? new List<InfoModel>();
            foreach (InfoModel info in infos)
            {
                folderNode.Nodes.Add(CreateInfoNode(info));
            }

            return folderNode;
        }

        /// <summary>
        /// The icon key is the NodeType text of the first table-type entry whose Id equals the
        /// info's MbNodeId, or "Shi" when none matches.
        /// </summary>
        private TreeNode CreateInfoNode(InfoModel info)
        {
            string imageKey = "Shi";
            foreach (MbNodeModel mbNode in _mbNodes)
            {
                if (mbNode.Id == info.MbNodeId)
                {
                    imageKey = mbNode.NodeType.ToString();
                    break;
                }
            }

            // Falls back to the numeric Id as the label when the title is null.
            TreeNode infoNode = new TreeNode(info.Title ?? info.Id.ToString());
            infoNode.Tag = info;
            infoNode.ImageKey = imageKey;
            infoNode.SelectedImageKey = imageKey;
            infoNode.ForeColor = Color.Gray;
            infoNode.Checked = false;
            return infoNode;
        }

        /// <summary>
        /// Removes a leading "PD" in any letter case, e.g. "pd12" becomes "12"; null and empty
        /// codes are returned unchanged.
        /// </summary>
        private static string RemoveFolderPrefix(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return code;
            }

            return code.StartsWith("PD", StringComparison.OrdinalIgnoreCase)
                ? code.Substring(2)
                : code;
        }

        /// <summary>
        /// Precedence: a node with its own ProcessCode or a code in the process list is "Process",
        /// before the unit-project check; everything else gets "Folder".
        /// </summary>
        private string GetWbsImageKey(WbsNodeModel model)
        {
            if (!string.IsNullOrEmpty(model.ProcessCode)
                || ContainsCode(_processCodes, model.Code))
            {
                return "Process";
            }

            if (model.IsUnitProjectNode)
            {
                return "UnitProject";
            }

            return "Folder";
        }

        /// <summary>
        /// Used only when no prior selection was passed in; the root is always checked by default.
        /// </summary>
        private bool ShouldDefaultCheck(WbsNodeModel model)
        {
            if (model == _rootModel)
            {
                return true;
            }

            return HasTableContent(model);
        }

        /// <summary>
        /// True when this node or any descendant has a batch or folder with at least one table
        /// entry; batches or folders with empty or null Infos do not count, and the search stops at
        /// the first hit.
        /// </summary>
        private bool HasTableContent(WbsNodeModel model)
        {
            foreach (PartModel part in _parts)
            {
                if (!string.Equals(part.WbsCode, model.Code, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (part.Infos != null && part.Infos.Count > 0)
                {
                    return true;
                }
            }

            string folderCode = RemoveFolderPrefix(model.Code);
            foreach (WbsNodeFolder folder in _folders)
            {
                if (!string.Equals(
                    RemoveFolderPrefix(folder.ParentWbsCode),
                    folderCode,
                    StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (folder.Infos != null && folder.Infos.Count > 0)
                {
                    return true;
                }
            }

            IEnumerable<WbsNodeModel> children = model.Children ?? new List<WbsNodeModel>();
            foreach (WbsNodeModel child in children)
            {
                if (HasTableContent(child))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lazy depth-first pre-order walk, so each parent is yielded before its children and the
        /// root comes first.
        /// </summary>
        private static IEnumerable<TreeNode> Enumerate(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Enumerate(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Case-insensitive linear search; a null entry matches a null code.
        /// </summary>
        private static bool ContainsCode(List<string> codes, string code)
        {
            foreach (string item in codes)
            {
                if (string.Equals(item, code, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Backs up BeforeCheck: if a non-WBS node still ends up checked, it is unchecked here,
        /// with _checking suppressing the event raised by that reset.
        /// </summary>
        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_checking)
            {
                return;
            }

            if (!(e.Node.Tag is WbsNodeModel))
            {
                _checking = true;
                e.Node.Checked = false;
                _checking = false;
            }
        }

        /// <summary>
        /// Cancelling here stops batch, folder and table nodes from ever being checked by the user.
        /// </summary>
        private void Tree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (!(e.Node.Tag is WbsNodeModel))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Collects checked WBS nodes in tree pre-order, so parents precede their children in the
        /// result.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            List<WbsInspectionNodeModel> nodes = new List<WbsInspectionNodeModel>();
            foreach (TreeNode node in Enumerate(_tree.Nodes))
            {
                if (!node.Checked || !(node.Tag is WbsNodeModel))
                {
                    continue;
                }

                WbsNodeModel model = (WbsNodeModel)node.Tag;
                WbsInspectionNodeModel item = new WbsInspectionNodeModel();
                // A null code becomes an empty string, and surrounding spaces are trimmed before
                // storage.
                item.WbsCode = (model.Code ?? string.Empty).Trim();
                item.WbsName = model.Name;
                item.ParentWbsCode = model.ParentCode;
                nodes.Add(item);
            }

            if (nodes.Count == 0)
            {
                MessageBox.Show(this, "请至少选择一个WBS节点。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Resetting DialogResult to None cancels the close the OK button would otherwise
                // trigger, keeping the user in the dialog.
                DialogResult = DialogResult.None;
                return;
            }

            bool hasRoot = false;
            foreach (WbsInspectionNodeModel item in nodes)
            {
                // Compares the stored, trimmed code case-insensitively with the root model's code
                // as it stands.
                if (string.Equals(item.WbsCode, _rootModel.Code, StringComparison.OrdinalIgnoreCase))
                {
                    hasRoot = true;
                    break;
                }
            }

            // An unchecked root is inserted at index 0 with no parent code, so the result always
            // starts with the root entry in this case.
            if (!hasRoot)
            {
                WbsInspectionNodeModel rootItem = new WbsInspectionNodeModel();
                rootItem.WbsCode = _rootModel.Code;
                rootItem.WbsName = _rootModel.Name;
                rootItem.ParentWbsCode = null;
                nodes.Insert(0, rootItem);
            }

            SelectedNodes = nodes;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ClientSize = new System.Drawing.Size(284, 261);
            Name = "WbsInspectionNodeSelectorForm";
            ShowIcon = false;
            ResumeLayout(false);
        }
    }
}
