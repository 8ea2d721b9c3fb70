using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyroRex.WinForm.UserControls
{
    /// <summary>
    /// 树控件：维护一个当前节点（CurrentNode，变化时触发 TreeNodeChanged）和多选节点集合
    /// （SelectedNodes，Ctrl 点击增减、Shift 点击连选）。DrawMode 为 OwnerDrawText 时，
    /// 选中节点用 CurrentNodeBackColor 和 CurrentNodeFontStyle 绘制。
    /// </summary>
    public class MyTreeView : TreeView
    {
        public delegate void TreeNodeChangedHandle(TreeNode node, EventArgs args);

        public delegate void TreeNodeDoubleClickHandle(TreeNode node, EventArgs args);

        /// <summary>
        /// 当前节点变化（点击、键盘或 SetCurrentNode）
        /// </summary>
        public event TreeNodeChangedHandle TreeNodeChanged;

        /// <summary>
        /// 双击节点
        /// </summary>
        public event TreeNodeDoubleClickHandle TreeNodeDoubleClick;

        private TreeNode _currentNode;
        private readonly List<TreeNode> _selectedNodes = new List<TreeNode>();
        private Color _currentNodeBackColor = SystemColors.Highlight;
        private FontStyle _currentNodeFontStyle = FontStyle.Regular;
        /// <summary>
        /// Set while the control itself moves the native selection, so AfterSelect does not treat
        /// that as a user change.
        /// </summary>
        private bool _settingSelectedNode;
        private bool _handlingKeyDown;
        /// <summary>
        /// The current node when SetCurrentNode made it current without raising TreeNodeChanged; a
        /// left click on it raises the event then.
        /// </summary>
        private TreeNode _unreportedNode;

        /// <summary>
        /// 当前节点；已从树中移除的节点不再是当前节点
        /// </summary>
        public TreeNode CurrentNode
        {
            get { return _currentNode != null && _currentNode.TreeView == this ? _currentNode : null; }
        }

        /// <summary>
        /// 选中的节点，按选中的先后；返回副本，遍历时可以增删树节点
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get { return _selectedNodes.FindAll(m => m.TreeView == this); }
        }

        /// <summary>
        /// 选中节点的背景色
        /// </summary>
        public Color CurrentNodeBackColor
        {
            get { return _currentNodeBackColor; }
            set
            {
                _currentNodeBackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 选中节点的字体样式
        /// </summary>
        public FontStyle CurrentNodeFontStyle
        {
            get { return _currentNodeFontStyle; }
            set
            {
                _currentNodeFontStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 设置当前节点（null 为清除），选中集合随之只剩这个节点。节点与当前节点相同时不算变化，
        /// 不触发事件，所以要重新加载同一节点时先设为 null。
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="raiseEvent">节点变化时是否触发 TreeNodeChanged</param>
        public void SetCurrentNode(TreeNode node, bool raiseEvent = true)
        {
            _selectedNodes.Clear();
            if (node != null)
            {
                _selectedNodes.Add(node);
            }
            if (node == CurrentNode)
            {
                Invalidate();
                return;
            }
            _currentNode = node;
            _unreportedNode = raiseEvent ? null : node;
            _settingSelectedNode = true;
            try
            {
                SelectedNode = node;
            }
            finally
            {
                _settingSelectedNode = false;
            }
            Invalidate();
            if (raiseEvent && TreeNodeChanged != null)
            {
                TreeNodeChanged(node, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 全部节点（先序）
        /// </summary>
        public List<TreeNode> GetAllNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            AddNodes(Nodes, nodes);
            return nodes;
        }

        private static void AddNodes(TreeNodeCollection source, List<TreeNode> nodes)
        {
            foreach (TreeNode node in source)
            {
                nodes.Add(node);
                AddNodes(node.Nodes, nodes);
            }
        }

        /// <summary>
        /// 按类型名找节点：先序第一个 Name 等于 typeof(T).Name 的节点，返回它的 Tag；没有时为 null。
        /// </summary>
        public T FindNodeByName<T>() where T : class
        {
            string name = typeof(T).Name;
            TreeNode node = GetAllNodes().Find(m => m.Name == name);
            return node != null ? node.Tag as T : null;
        }

        /// <summary>
        /// Ctrl and Shift clicks change the selection set only, so the native selection is held
        /// where it is for them.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse && (ModifierKeys & (Keys.Control | Keys.Shift)) != 0)
            {
                e.Cancel = true;
            }
            base.OnBeforeSelect(e);
        }

        /// <summary>
        /// Keyboard moves make the newly selected node current. Mouse clicks are handled in
        /// OnNodeMouseClick, and the selection the control makes by itself (for example the first
        /// node when it is created) changes nothing.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (_settingSelectedNode || (e.Action != TreeViewAction.ByKeyboard && !_handlingKeyDown))
            {
                return;
            }
            SetCurrentNode(e.Node, true);
        }

        /// <summary>
        /// Some runtimes report a keyboard move as TreeViewAction.Unknown; a selection made while
        /// a key is being handled counts as a keyboard move.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            _handlingKeyDown = true;
            try
            {
                base.OnKeyDown(e);
            }
            finally
            {
                _handlingKeyDown = false;
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            TreeViewHitTestLocations location = HitTest(e.Location).Location;
            // Clicks on the expand glyph or the check box leave the selection alone.
            if (e.Node != null && location != TreeViewHitTestLocations.PlusMinus && location != TreeViewHitTestLocations.StateImage)
            {
                if (e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) != 0)
                {
                    // Ctrl toggles the node in the selection; the current node stays.
                    if (!_selectedNodes.Remove(e.Node))
                    {
                        _selectedNodes.Add(e.Node);
                    }
                    Invalidate();
                }
                else if (e.Button == MouseButtons.Left && (ModifierKeys & Keys.Shift) != 0 && CurrentNode != null)
                {
                    SelectRange(CurrentNode, e.Node);
                }
                else if (e.Button == MouseButtons.Left || !SelectedNodes.Contains(e.Node))
                {
                    // A right click inside the selection keeps it, so a context menu can act on
                    // all selected nodes.
                    if (e.Node == _unreportedNode)
                    {
                        _currentNode = null;
                    }
                    SetCurrentNode(e.Node, true);
                }
            }
            base.OnNodeMouseClick(e);
        }

        /// <summary>
        /// Selects the visible nodes from the anchor to the clicked node, both included, in tree
        /// order.
        /// </summary>
        private void SelectRange(TreeNode anchor, TreeNode node)
        {
            List<TreeNode> visible = new List<TreeNode>();
            for (TreeNode n = Nodes.Count > 0 ? Nodes[0] : null; n != null; n = n.NextVisibleNode)
            {
                visible.Add(n);
            }
            int from = visible.IndexOf(anchor);
            int to = visible.IndexOf(node);
            if (from < 0 || to < 0)
            {
                return;
            }
            _selectedNodes.Clear();
            int step = from <= to ? 1 : -1;
            for (int i = from; i != to + step; i += step)
            {
                _selectedNodes.Add(visible[i]);
            }
            Invalidate();
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left && e.Node != null && TreeNodeDoubleClick != null)
            {
                TreeNodeDoubleClick(e.Node, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With OwnerDrawText the control draws the node text itself, selected nodes in the
        /// current-node colours, then raises DrawNode so a form can draw more over it.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            if (DrawMode == TreeViewDrawMode.OwnerDrawText && e.Node != null && !e.Bounds.IsEmpty)
            {
                Font nodeFont = e.Node.NodeFont ?? Font;
                if (_selectedNodes.Contains(e.Node))
                {
                    using (Font font = new Font(nodeFont, _currentNodeFontStyle))
                    using (SolidBrush background = new SolidBrush(_currentNodeBackColor))
                    {
                        Size size = TextRenderer.MeasureText(e.Graphics, e.Node.Text, font);
                        Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, size.Width), e.Bounds.Height);
                        e.Graphics.FillRectangle(background, bounds);
                        TextRenderer.DrawText(e.Graphics, e.Node.Text, font, bounds, SystemColors.HighlightText,
                            TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
                    }
                }
                else
                {
                    Color foreColor = e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor;
                    Color backColor = e.Node.BackColor.IsEmpty ? BackColor : e.Node.BackColor;
                    using (SolidBrush background = new SolidBrush(backColor))
                    {
                        e.Graphics.FillRectangle(background, e.Bounds);
                    }
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, foreColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
                }
            }
            base.OnDrawNode(e);
        }
    }
}
