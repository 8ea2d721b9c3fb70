/*
 * Shows the keys of a dictionary as flat tree nodes, with the values as text, and lets the user
 * reorder them. The user can drag nodes, use the move-up and move-down buttons, restore the
 * original order or sort by value with a natural string comparer. Every reordering path rebuilds
 * or moves the root nodes of DataTreeView, which is the only ordering state. The OK button then
 * reads the node Tags back in display order into SortNoList, so that property stays null until OK
 * is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SyroRex.Extensions;
using GarroRa.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.UserControls;
using SyroRex.Exceptions;
using SyroRex.Utils;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 实现节点拖动调整顺序
    /// </summary>
    public class DragNode2AdjustSortNoForm : DialogBase
    {
        #region 新增字段
        /// <summary>
        /// Keys in final display order; filled only by OKButton_Click.
        /// </summary>
        private List<string> _list;
        /// <summary>
        /// The caller's dictionary, stored by reference. Revert and auto-sort both rebuild from it,
        /// so they start from the original enumeration order rather than the current tree order.
        /// </summary>
        private Dictionary<string, string> _originalList;
        /// <summary>
        /// Its name doubles as the ImageKey of every node, matching the "Node" and "Table" keys set
        /// on the image list.
        /// </summary>
        private NodeStyle _nodeStyle;
        #endregion

        #region 控件
        private Panel UserOperatingInterfacePanel;
        private Panel DragNodePanel;
        private Button OKButton;
        private Button RevertButton;
        private MyTreeView DataTreeView;
        private ImageList InfoTreeViewImageList;
        private Button MoveDownButton;
        private Button MoveUpButton;
        private Button AutoSortButton;
        private IContainer components = null;
        #endregion

        #region 重写

        /// <summary>
        /// Overrides the base dialog's Enter-key flag with false.
        /// </summary>
        protected override bool HandleEnterKey
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public DragNode2AdjustSortNoForm(NodeStyle nodeStyle, Dictionary<string, string> list)
        {
            // The fields are assigned before InitializeComponent runs. Nodes are added afterwards
            // because DataTreeView only exists once InitializeComponent has created it.
            _nodeStyle = nodeStyle;
            _originalList = list;
            InitializeComponent();
            foreach (KeyValuePair<string, string> item in list)
            {
                TreeNode node = new TreeNode(item.Value);
                // Tag carries the dictionary key so OKButton_Click can return keys, while Text
                // shows the value.
                node.Tag = item.Key;
                node.ImageKey = nodeStyle.ToString();
                node.SelectedImageKey = nodeStyle.ToString();
                DataTreeView.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 调整顺序后的节点键列表
        /// </summary>
        public List<string> SortNoList
        {
            get { return _list; }
        }

        #region 窗体事件

        private void DragNode2AdjustSortNoForm_Shown(object sender, EventArgs e)
        {
            // Docking is applied here, overriding the designer's fixed location and size, so the
            // tree fills DragNodePanel.
            DataTreeView.Dock = DockStyle.Fill;
            MessageBoxDialog.Show(this, "拖拽节点以调整顺序", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        #endregion

        #region 拖动节点事件

        private void DataTreeView_MouseHover(object sender, EventArgs e)
        {
            // Sets the cursor of the whole form, not just the tree.
            this.Cursor = Cursors.Hand;
        }

        private void DataTreeView_DragEnter(object sender, DragEventArgs e)
        {
            // This Move effect is what DataTreeView_DragDrop later checks before it reorders
            // anything.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// ItemDrag事件：当用户开始拖拽时引发，可用于检查单个节点
        /// </summary>
        private void DataTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Passes the TreeNode itself as drag data, which DataTreeView_DragDrop reads back
                // with GetData(typeof(TreeNode)).
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Drop targets: Top and Bottom are chosen when the cursor is over no node, and MiddleArea
        /// when it is over one.
        /// </summary>
        private enum DragPosition
        {
            Top, MiddleArea, Bottom
        }

        /// <summary>
        /// Drop事件：当某个元素被拖到一个有效区域上方时，发生此事件并实现效果。
        /// </summary>
        private void DataTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // This is the last index, captured before any removal. After the source node is
            // removed, the collection's count equals this value, so Insert(nodeCount) appends at
            // the end.
            int nodeCount = DataTreeView.Nodes.Count - 1;
            Point position = DataTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode destNode = DataTreeView.GetNodeAt(position);
            TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (sourceNode == null)
            {
                return;
            }
            DragPosition pos;
            if (destNode != null)
            {
                pos = DragPosition.MiddleArea;
            }
            else
            {
                // A negative Y means the drop point lies above the tree's client area. Any other
                // drop point that misses a node counts as the bottom.
                if (position.Y < 0)
                {
                    pos = DragPosition.Top;
                }
                else
                {
                    pos = DragPosition.Bottom;
                }
            }
            if (!sourceNode.Equals(destNode))//只有拖动节点和目标节点不地址相同时
            {
                if (e.Effect == DragDropEffects.Move)//判断是否可以拖动
                {
                    switch (pos)
                    {
                        case DragPosition.MiddleArea:
                            string message1 = "确定要拖拽\"" + sourceNode.Text + "\"至\"" + destNode?.Text + "\"下方？";
                            // Splits the prompt onto two lines when StringUtils.GetCharLen reports
                            // more than 12 for the dragged text.
                            if (destNode != null && StringUtils.GetCharLen(sourceNode.Text) > 12)
                            {
                                message1 = "确定要拖拽\"" + sourceNode.Text + "\"\n至\"" + destNode?.Text + "\"下方？";
                            }
                            if (MessageBoxDialog.Show(this, message1, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                            {
                                return;
                            }
                            // The removal happens first, so destNode.Index below is read after the
                            // shift. With A,B,C,D, dropping A on C leaves B,C,D, where C is index
                            // 1, so A is inserted at 2, giving B,C,A,D. Dropping D on B gives
                            // A,B,D,C.
                            DataTreeView.Nodes.Remove(sourceNode);
                            DataTreeView.Nodes.Insert(destNode.Index + 1, sourceNode);
                            break;
                        case DragPosition.Top:
                            // Dropping the first node at the top is rejected with a BizException
                            // instead of a no-op.
                            if (sourceNode.Index == 0)
                            {
                                throw new BizException("当前已是顶部, 无法继续上拖!");
                            }
                            string message3 = "确定要拖拽\"" + sourceNode.Text + "\"至最上方？";
                            if (MessageBoxDialog.Show(this, message3, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                            {
                                return;
                            }
                            DataTreeView.Nodes.Remove(sourceNode);
                            DataTreeView.Nodes.Insert(0, sourceNode);
                            break;
                        case DragPosition.Bottom:
                            if (sourceNode.Index == nodeCount)
                            {
                                throw new BizException("当前已是底部, 无法继续下拖!");
                            }
                            string message4 = "确定要拖拽\"" + sourceNode.Text + "\"至最下方？";
                            if (MessageBoxDialog.Show(this, message4, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                            {
                                return;
                            }
                            DataTreeView.Nodes.Remove(sourceNode);
                            DataTreeView.Nodes.Insert(nodeCount, sourceNode);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("pos");
                    }
                    // Keeps the moved node selected so it stays highlighted at its new place.
                    DataTreeView.SelectedNode = sourceNode;
                }
            }
        }
        #endregion

        #region 按钮事件
        private void RevertButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, "确定要还原?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
            {
                return;
            }
            // The tree is hidden while it is cleared and refilled, so the partial list is not
            // painted.
            DataTreeView.Visible = false;
            DataTreeView.Nodes.Clear();
            // Rebuilds the nodes exactly as the constructor does, discarding every manual move.
            foreach (KeyValuePair<string, string> item in _originalList)
            {
                TreeNode node = new TreeNode(item.Value);
                node.Tag = item.Key; ;
                node.ImageKey = _nodeStyle.ToString();
                node.SelectedImageKey = _nodeStyle.ToString();
                DataTreeView.Nodes.Add(node);
            }
            DataTreeView.Visible = true;
        }

        /// <summary>
        /// 上下移动
        /// </summary>
        private void MoveUpOrDown(List<TreeNode> nodes, bool isUp)
        {
            // An empty selection does nothing.
            if (nodes.Count <= 0)
            {
                return;
            }
            if (isUp)
            {
                // Only the first selected node is checked against the top, and only the last
                // against the bottom. If either is already at the edge, the whole move is rejected
                // before any node is moved.
                TreeNode first = nodes.FirstOrDefault();
                TreeNode firstRoot = first.TreeView.Nodes.FirstOrDefault<TreeNode>();
                if (firstRoot == first)
                {
                    throw new BizException("当前已是顶部, 无法继续上移!");
                }
            }
            else
            {
                TreeNode last = nodes.LastOrDefault();
                TreeNode lastRoot = last.TreeView.Nodes.LastOrDefault<TreeNode>();
                if (lastRoot == last)
                {
                    throw new BizException("当前已是底部, 无法继续下移!");
                }
            }
            // Nodes are moved one at a time in the order the selection list gives them, each by
            // TreeNodeUtils.
            foreach (TreeNode node in nodes)
            {
                if (isUp)
                {
                    TreeNodeUtils.MoveUp(node);
                }
                else
                {
                    TreeNodeUtils.MoveDown(node);
                }
            }
        }

        /// <summary>
        /// 上移 按钮
        /// </summary>
        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            MoveUpOrDown(DataTreeView.SelectedNodes, true);
        }

        /// <summary>
        /// 下移 按钮
        /// </summary>
        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            MoveUpOrDown(DataTreeView.SelectedNodes, false);
        }

        /// <summary>
        /// Orders key/value pairs by their value only, using StringLogicalComparer; the keys never
        /// take part.
        /// </summary>
        private class SpecialComparer : IComparer<KeyValuePair<string, string>>
        {

            public int Compare(KeyValuePair<string, string> xItem, KeyValuePair<string, string> yItem)
            {
                var x = xItem.Value;
                var y = yItem.Value;
                return StringLogicalComparer.Compare(x, y);
            }
        }

        /// <summary>
        /// 自动排序
        /// </summary>
        private void AutoSortButton_Click(object sender, EventArgs e)
        {
            // Turns the dictionary into a list of its pairs. Sorting that list leaves
            // _originalList as it is, so a later revert still sees the original order.
            List<KeyValuePair<string, string>> list = _originalList.Mapping(m => m);
            IComparer<KeyValuePair<string, string>> sc = new SpecialComparer();
            // 用自定义比较器排序列表
            list.Sort(sc);
            DataTreeView.Visible = false;
            DataTreeView.Nodes.Clear();
            foreach (var item in list)
            {
                TreeNode node = new TreeNode(item.Value);
                node.Tag = item.Key; ;
                node.ImageKey = _nodeStyle.ToString();
                node.SelectedImageKey = _nodeStyle.ToString();
                DataTreeView.Nodes.Add(node);
            }
            DataTreeView.Visible = true;
        }
        /// <summary>
        /// Member names must match image-list key names, since nodes use ToString() of the value as
        /// their ImageKey.
        /// </summary>
        public enum NodeStyle
        {
            Node,
            Table
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            _list = new List<string>();
            // Walks the root nodes in display order. Each Tag was set to a dictionary key when the
            // node was built.
            foreach (TreeNode dataNode in DataTreeView.Nodes)
            {
                _list.Add((string)dataNode.Tag);
            }
            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region 标准代码
        /// <summary>
        /// A natural-order string comparer. Runs of digits compare by numeric value, letters
        /// compare case-insensitively, and text that starts with a symbol sorts first.
        /// </summary>
        class StringLogicalComparer
        {
            /// <summary>
            /// Null sorts before everything, then empty sorts before non-empty. Past the first
            /// character, when both are letters they compare by lowercased char code, so Chinese
            /// characters order by code unit. A letter beats a non-letter, and a digit run sorts
            /// before a non-digit. If one string is a prefix of the other, the shorter one is
            /// smaller.
            /// </summary>
            public static int Compare(string s1, string s2)
            {
                //get rid of special cases
                if ((s1 == null) && (s2 == null)) return 0;//这是相等的情况
                else if (s1 == null) return -1;
                else if (s2 == null) return 1;

                if (s1.Equals(string.Empty) && s2.Equals(string.Empty)) return 0;
                else if (s1.Equals(string.Empty)) return -1;
                else if (s2.Equals(string.Empty)) return 1;

                // 先判断特殊符号和中英文  特殊字符排在中英文之前
                bool chStr_s1 = Char.IsLetterOrDigit(s1, 0);
                // Only the first character decides this rule. For example, "_x" sorts before "a",
                // and "a" sorts after "#".
                bool chStr_s2 = Char.IsLetterOrDigit(s2, 0);

                if (chStr_s1 && !chStr_s2) return 1;//如果1是中英文， 2为特殊符号
                else if (!chStr_s1 & chStr_s2) return -1;//如果1是符号，2是中英文

                // walk through the characters and compare them one by one
                int res = 0;
                int i_s1 = 0;
                int i_s2 = 0;
                while (true)
                {
                    bool isDigit_s1 = Char.IsDigit(s1, i_s1);
                    bool isDigit_s2 = Char.IsDigit(s2, i_s2);
                    if (isDigit_s1 == false && isDigit_s2 == false)
                    {
                        bool isLetter_s1 = Char.IsLetter(s1, i_s1);
                        bool isLetter_s2 = Char.IsLetter(s2, i_s2);
                        if ((isLetter_s1 && isLetter_s2) || (!isLetter_s1 && !isLetter_s2))
                        {
                            if (isLetter_s1 && isLetter_s2)
                            {
                                res = (Char.ToLower(s1[i_s1])).CompareTo(Char.ToLower(s2[i_s2]));
                            }
                            else
                            {
                                res = s1[i_s1].CompareTo(s2[i_s2]);
                            }
                            if (res != 0) return res;
                        }
                        else if (isLetter_s1 && !isLetter_s2) return 1;
                        else if (!isLetter_s1 && isLetter_s2) return -1;
                    }
                    else if (isDigit_s1 && isDigit_s2)
                    {
                        // Both indexes are advanced to the last digit of their runs, and the
                        // i_s1++ and i_s2++ below step past them. For example, "a2" against "a10"
                        // compares 2 with 10, so "a2" is smaller.
                        res = CompareNum(s1, ref i_s1, s2, ref i_s2);
                        if (res != 0) return res;
                    }
                    else if (isDigit_s1) return -1;
                    else if (isDigit_s2) return 1;
                    //  退出判断
                    i_s1++;
                    i_s2++;
                    // Reaching both ends together means equal. Otherwise the string that ran out
                    // first is the smaller one.
                    if ((i_s1 >= s1.Length) && (i_s2 >= s2.Length))
                        return 0;
                    if (i_s1 >= s1.Length)
                        return -1;//i_s1已经越界，而i_s2未越界，所以s1小
                    if (i_s2 >= s2.Length)
                        return 1;
                }
            }

            #region helper整理数值类型
            /// <summary>
            /// Compares two digit runs by value. Leading zeros are ignored first, then a longer
            /// significant part is larger, then the digits are compared one by one. On a full tie,
            /// the run with more leading zeros is smaller, so "007" sorts before "7".
            /// </summary>
            private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
            {
                int nzStart1 = i1; int nzStart2 = i2; // nz = nozero
                int end1 = i1; int end2 = i2;

                ScanNumEnd(s1, i1, out end1, out nzStart1);
                ScanNumEnd(s2, i2, out end2, out nzStart2);
                // i1 and i2 are left on the last digit rather than past it, because the caller
                // increments them after this returns.
                int start1 = i1; i1 = end1 - 1;
                int start2 = i2; i2 = end2 - 1;

                // Digit counts after the leading zeros. An all-zero run such as "00" gives 0, and
                // then the loop below does nothing.
                int nzLength1 = end1 - nzStart1;
                int nzLength2 = end2 - nzStart2;

                if (nzLength1 < nzLength2) return -1;
                else if (nzLength1 > nzLength2) return 1;
                else if (nzLength1 == nzLength2)
                {
                    // The lengths are equal here, so j stays in range while i runs from the first
                    // significant digit to the last one.
                    for (int i = nzStart1, j = nzStart2; i <= i1; i++, j++)
                    {
                        int result = s1[i].CompareTo(s2[j]);
                        if (result != 0) return result;
                    }
                    // compare # of zeroes
                    int nz1 = end1 - start1;
                    int nz2 = end2 - start2;
                    if (nz1 == nz2) return 0;
                    else if (nz1 > nz2) return -1;
                    else if (nz1 < nz2) return 1;
                }
                return 0;
            }

            /// <summary>
            /// Sets end to one past the digit run and nzStart to its first non-zero digit. For
            /// example, "0012" from 0 gives nzStart 2 and end 4.
            /// </summary>
            private static void ScanNumEnd(string s, int start, out int end, out int nzStart)
            {
                nzStart = start;
                end = start;
                bool countZeros = true;
                while (Char.IsDigit(s, end))
                {
                    if (countZeros && s[end].Equals('0')) { nzStart++; } else countZeros = false;
                    end++;
                    // The break stops the scan at the string's end, because Char.IsDigit(s,
                    // s.Length) would throw.
                    if (end >= s.Length) { break; }
                }
            }
            #endregion
        }
        #endregion

        #region 设计器代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowDrop on DataTreeView is what lets the tree raise DragEnter and DragDrop. The
        /// image-list keys "Node" and "Table" are the names NodeStyle produces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DragNode2AdjustSortNoForm));
            this.UserOperatingInterfacePanel = new Panel();
            this.AutoSortButton = new Button();
            this.MoveDownButton = new Button();
            this.MoveUpButton = new Button();
            this.OKButton = new Button();
            this.RevertButton = new Button();
            this.DragNodePanel = new Panel();
            this.DataTreeView = new MyTreeView();
            this.InfoTreeViewImageList = new ImageList(this.components);
            this.UserOperatingInterfacePanel.SuspendLayout();
            this.DragNodePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UserOperatingInterfacePanel
            // 
            this.UserOperatingInterfacePanel.Controls.Add(this.AutoSortButton);
            this.UserOperatingInterfacePanel.Controls.Add(this.MoveDownButton);
            this.UserOperatingInterfacePanel.Controls.Add(this.MoveUpButton);
            this.UserOperatingInterfacePanel.Controls.Add(this.OKButton);
            this.UserOperatingInterfacePanel.Controls.Add(this.RevertButton);
            this.UserOperatingInterfacePanel.Dock = DockStyle.Bottom;
            this.UserOperatingInterfacePanel.Location = new Point(0, 361);
            this.UserOperatingInterfacePanel.Name = "UserOperatingInterfacePanel";
            this.UserOperatingInterfacePanel.Size = new Size(375, 36);
            this.UserOperatingInterfacePanel.TabIndex = 0;
            // 
            // AutoSortButton
            // 
            this.AutoSortButton.Location = new Point(197, 5);
            this.AutoSortButton.Name = "AutoSortButton";
            this.AutoSortButton.Size = new Size(75, 23);
            this.AutoSortButton.TabIndex = 7;
            this.AutoSortButton.Text = "自动排序";
            this.AutoSortButton.UseVisualStyleBackColor = true;
            this.AutoSortButton.Click += new EventHandler(this.AutoSortButton_Click);
            // 
            // MoveDownButton
            // 
            this.MoveDownButton.Location = new Point(132, 5);
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.Size = new Size(58, 23);
            this.MoveDownButton.TabIndex = 6;
            this.MoveDownButton.Text = "下移";
            this.MoveDownButton.UseVisualStyleBackColor = true;
            this.MoveDownButton.Click += new EventHandler(this.MoveDownButton_Click);
            // 
            // MoveUpButton
            // 
            this.MoveUpButton.Location = new Point(69, 5);
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.Size = new Size(58, 23);
            this.MoveUpButton.TabIndex = 5;
            this.MoveUpButton.Text = "上移";
            this.MoveUpButton.UseVisualStyleBackColor = true;
            this.MoveUpButton.Click += new EventHandler(this.MoveUpButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OKButton.BackColor = Color.FromArgb(37, 146, 224);
            this.OKButton.FlatStyle = FlatStyle.Popup;
            this.OKButton.ForeColor = SystemColors.ButtonHighlight;
            this.OKButton.Location = new Point(294, 5);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "确定";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // RevertButton
            // 
            this.RevertButton.Location = new Point(5, 5);
            this.RevertButton.Name = "RevertButton";
            this.RevertButton.Size = new Size(58, 23);
            this.RevertButton.TabIndex = 4;
            this.RevertButton.Text = "还原";
            this.RevertButton.UseVisualStyleBackColor = true;
            this.RevertButton.Click += new EventHandler(this.RevertButton_Click);
            // 
            // DragNodePanel
            // 
            this.DragNodePanel.Controls.Add(this.DataTreeView);
            this.DragNodePanel.Dock = DockStyle.Fill;
            this.DragNodePanel.Location = new Point(0, 0);
            this.DragNodePanel.Name = "DragNodePanel";
            this.DragNodePanel.Size = new Size(375, 361);
            this.DragNodePanel.TabIndex = 1;
            // 
            // DataTreeView
            // 
            this.DataTreeView.AllowDrop = true;
            this.DataTreeView.CurrentNodeBackColor = SystemColors.Highlight;
            this.DataTreeView.CurrentNodeFontStyle = FontStyle.Regular;
            this.DataTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.DataTreeView.HideSelection = false;
            this.DataTreeView.ImageIndex = 0;
            this.DataTreeView.ImageList = this.InfoTreeViewImageList;
            this.DataTreeView.ItemHeight = 16;
            this.DataTreeView.Location = new Point(86, 61);
            this.DataTreeView.Name = "DataTreeView";
            this.DataTreeView.SelectedImageIndex = 0;
            this.DataTreeView.Size = new Size(205, 195);
            this.DataTreeView.TabIndex = 2;
            this.DataTreeView.ItemDrag += new ItemDragEventHandler(this.DataTreeView_ItemDrag);
            this.DataTreeView.DragDrop += new DragEventHandler(this.DataTreeView_DragDrop);
            this.DataTreeView.DragEnter += new DragEventHandler(this.DataTreeView_DragEnter);
            this.DataTreeView.MouseHover += new EventHandler(this.DataTreeView_MouseHover);
            // 
            // InfoTreeViewImageList
            // 
            this.InfoTreeViewImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("InfoTreeViewImageList.ImageStream")));
            this.InfoTreeViewImageList.TransparentColor = Color.Transparent;
            this.InfoTreeViewImageList.Images.SetKeyName(0, "Node");
            this.InfoTreeViewImageList.Images.SetKeyName(1, "Table");
            this.InfoTreeViewImageList.Images.SetKeyName(2, "Table1");
            this.InfoTreeViewImageList.Images.SetKeyName(3, "RelationTable");
            // 
            // DragNode2AdjustSortNoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(375, 397);
            this.Controls.Add(this.DragNodePanel);
            this.Controls.Add(this.UserOperatingInterfacePanel);
            this.MinimizeBox = false;
            this.Name = "DragNode2AdjustSortNoForm";
            this.ShowIcon = false;
            this.Text = "顺序调整";
            this.Shown += new EventHandler(this.DragNode2AdjustSortNoForm_Shown);
            this.UserOperatingInterfacePanel.ResumeLayout(false);
            this.DragNodePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
