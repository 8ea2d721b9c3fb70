/*
 * Converts the WinForms template tree into nested MLTreeNode models with computed string ids,
 * flattens such models back into lists, copies node subtrees and finds a node's root. It also lays
 * out two owner-drawn tree views that share one context menu and one image list, and defines a
 * COM-visible callback object and two small data models. TraverseTreeNodes and GetTreeIntId share
 * a running index passed by reference, so ids depend on visiting order.
 */
using SyroRex.Delegates;
using SyroRex.Utils;
using GarroRa.Forms;
using GarroRa.Models;
using GarroRa.Utils;
using SyveNor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    public partial class MbForm
    {
        #region 需要绑定TreeNode拖动事件的控件
        private void CloneChildrenRecursively(TreeNode source, TreeNode target)
        {
            // Children are added to the target before recursing, so the copy keeps the source's
            // order and depth.
            foreach (TreeNode child in source.Nodes)
            {
                TreeNode clonedChild = CloneNodeWithoutChildren(child);
                target.Nodes.Add(clonedChild);
                // Recurses into the source child so grandchildren attach under the new copy, not
                // under target.
                CloneChildrenRecursively(child, clonedChild);
            }
        }
        #endregion
        #region 获取树根节点
        // 获取根节点的方法
        private TreeNode GetRootNodeWithParents(TreeNode currentNode)
        {
            if (currentNode == null) return null;

            TreeNode rootNode = currentNode;
            // Walks up through Parent links until a node with none is reached; a node that is
            // already a root returns itself.
            while (rootNode.Parent != null)
            {
                rootNode = rootNode.Parent;
            }
            return rootNode;
        }
        #endregion
        #region 节点遍历
        /// <summary>
        /// Builds one MLTreeNode per visited node and appends it to mlTreeNodes; children go into
        /// that model's own children list, so nesting is preserved.
        /// </summary>
        private void TraverseTreeNodes(TreeNode treeNode, List<MLTreeNode> mlTreeNodes, ref int index)
        {
            if (treeNode == null) return;
            MLTreeNode mlTreeNode = new MLTreeNode();
            mlTreeNode.title = treeNode.Text;
            if (treeNode.Parent != null)
            {
                // Index is the node's position among its siblings, so a root-level node always
                // gets sortNo 0.
                mlTreeNode.sortNo = treeNode.Index; //序号赋值
            }
            else
            {
                mlTreeNode.sortNo = 0; //序号赋值
            }

            // The first name check that matches wins, so a name containing two of these ids takes
            // the earlier branch.
            if (treeNode.Name.Contains(OfficialTreeNodeId))
            {
                mlTreeNode.nodeId = GetTreeIntId(OfficialTreeNodeId, mlTreeNode.sortNo, index).ToString();
            }
            else if (treeNode.Name.Contains(SelfRootTreeNodeId))
            {
                mlTreeNode.nodeId = GetTreeIntId(SelfRootTreeNodeId, mlTreeNode.sortNo, index).ToString();
            }
            else if (treeNode.Name.Contains(BaoYanDanMbRootTreeNodeId))
            {
                mlTreeNode.nodeId = GetTreeIntId(BaoYanDanMbRootTreeNodeId, mlTreeNode.sortNo, index).ToString();
            }
            else if (treeNode.Name.Contains(OriginalRecordMbRootTreeNodeId))
            {
                mlTreeNode.nodeId = GetTreeIntId(OriginalRecordMbRootTreeNodeId, mlTreeNode.sortNo, index).ToString();
            }
            else
            {
                // Other nodes keep their own id taken from the name, for example "mb_42" becomes
                // "42".
                mlTreeNode.nodeId = treeNode.Name.Replace("mb_", "").Replace("mbnode_", "");
            }
            // The index is advanced before the children are visited, so a parent gets a smaller
            // index than all of its descendants.
            var ind = index++;

            if (treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode item in treeNode.Nodes)
                {
                    TraverseTreeNodes(item, mlTreeNode.children, ref index);
                }
            }
            mlTreeNodes.Add(mlTreeNode);
        }
        #endregion
        #region 编辑节点
        private List<MLTreeNode> GetAllMLTreeNodes(MLTreeNode rootNode)//递归方法
        {
            List<MLTreeNode> allNodes = new List<MLTreeNode>();
            TraverseMLTreeNode(rootNode, allNodes);
            return allNodes;
        }

        /// <summary>
        /// Pre-order: each node is added before its children, so the root comes first in the list
        /// and a null root gives an empty list.
        /// </summary>
        private void TraverseMLTreeNode(MLTreeNode node, List<MLTreeNode> allNodes)
        {
            if (node == null) return;

            allNodes.Add(node);

            if (node.children != null && node.children.Count > 0)
            {
                foreach (MLTreeNode childNode in node.children)
                {
                    TraverseMLTreeNode(childNode, allNodes);
                }
            }
        }
        #endregion
        #region 树id解析
        /// <summary>
        /// Adds a base of 100, an offset chosen by tree name, treeId times 10000 and index; any
        /// other tree name uses offset 0.
        /// </summary>
        public string GetTreeIntId(string treeName, int treeId, int index)
        {
            var bu = 100; //各级树起始id
            var officialTreeNodeId = 0; //各级树起始id
            switch (treeName)
            {
                case OfficialTreeNodeId:
                    officialTreeNodeId = 0;
                    break;
                case SelfRootTreeNodeId:
                    officialTreeNodeId = 1000;
                    break;
                case BaoYanDanMbRootTreeNodeId:
                    officialTreeNodeId = 2000;
                    break;
                case OriginalRecordMbRootTreeNodeId:
                    officialTreeNodeId = 3000;
                    break;
                default:
                    break;
            }
            // For example, SelfRootTreeNodeId with treeId 2 and index 5 gives 100 + 1000 + 20000 +
            // 5 = 21105.
            return (bu + officialTreeNodeId + treeId * 10000 + index).ToString();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is only created in InitializeComponent, so the null check covers a form
            // disposed before layout ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MbForm));
            this.MbMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddTableMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CollectionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AddOfficialMbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManageSelfMbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManageSelfBYDMbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddToTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddToTemplateTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddToTemplateBydToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolexport = new System.Windows.Forms.ToolStripMenuItem();
            this.addTree = new System.Windows.Forms.ToolStripMenuItem();
            this.MBTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.AddToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseTreeNodeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchToolButton = new System.Windows.Forms.ToolStripButton();
            this.HadTableToolButton = new System.Windows.Forms.ToolStripButton();
            this.ReloadToolButton = new System.Windows.Forms.ToolStripButton();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.MbTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.MBSplitContainer = new System.Windows.Forms.SplitContainer();
            this.MBForHasTableTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.MbMenu.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.MBSplitContainer.Panel1.SuspendLayout();
            this.MBSplitContainer.Panel2.SuspendLayout();
            this.MBSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MbMenu
            // 
            this.MbMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MbMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTableMenu,
            this.CollectionMenu,
            this.AddOfficialMbMenuItem,
            this.ManageSelfMbMenuItem,
            this.ManageSelfBYDMbMenuItem,
            this.AddToTemplateToolStripMenuItem,
            this.ExportPdfToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolexport,
            this.addTree});
            this.MbMenu.Name = "ProjectContextMenuStrip";
            this.MbMenu.Size = new System.Drawing.Size(201, 286);
            this.MbMenu.Opening += new System.ComponentModel.CancelEventHandler(this.MBMenu_Opening);
            // 
            // AddTableMenu
            // 
            this.AddTableMenu.Image = ((System.Drawing.Image)(resources.GetObject("AddTableMenu.Image")));
            this.AddTableMenu.Name = "AddTableMenu";
            this.AddTableMenu.Size = new System.Drawing.Size(200, 26);
            this.AddTableMenu.Text = "新建表格";
            this.AddTableMenu.Click += new System.EventHandler(this.AddTableMenu_Click);
            // 
            // CollectionMenu
            // 
            this.CollectionMenu.Image = ((System.Drawing.Image)(resources.GetObject("CollectionMenu.Image")));
            this.CollectionMenu.Name = "CollectionMenu";
            this.CollectionMenu.Size = new System.Drawing.Size(200, 26);
            this.CollectionMenu.Text = "生成汇总";
            this.CollectionMenu.Click += new System.EventHandler(this.CollectionMenu_Click);
            // 
            // AddOfficialMbMenuItem
            // 
            this.AddOfficialMbMenuItem.Image = global::NYCCPApp.Properties.Resources.checklist_rtl;
            this.AddOfficialMbMenuItem.Name = "AddOfficialMbMenuItem";
            this.AddOfficialMbMenuItem.Size = new System.Drawing.Size(200, 26);
            this.AddOfficialMbMenuItem.Text = "选择模板";
            this.AddOfficialMbMenuItem.Click += new System.EventHandler(this.AddOfficialMbMenuItem_Click);
            // 
            // ManageSelfMbMenuItem
            // 
            this.ManageSelfMbMenuItem.Image = global::NYCCPApp.Properties.Resources.edit_note;
            this.ManageSelfMbMenuItem.Name = "ManageSelfMbMenuItem";
            this.ManageSelfMbMenuItem.Size = new System.Drawing.Size(200, 26);
            this.ManageSelfMbMenuItem.Text = "管理自建表格";
            this.ManageSelfMbMenuItem.Click += new System.EventHandler(this.ManageSelfMbMenuItem_Click);
            // 
            // ManageSelfBYDMbMenuItem
            // 
            this.ManageSelfBYDMbMenuItem.Image = global::NYCCPApp.Properties.Resources.edit_note;
            this.ManageSelfBYDMbMenuItem.Name = "ManageSelfBYDMbMenuItem";
            this.ManageSelfBYDMbMenuItem.Size = new System.Drawing.Size(200, 26);
            this.ManageSelfBYDMbMenuItem.Text = "管理自建报验单";
            this.ManageSelfBYDMbMenuItem.Click += new System.EventHandler(this.ManageSelfBYDMbMenuItem_Click);
            // 
            // AddToTemplateToolStripMenuItem
            // 
            this.AddToTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToTemplateTableToolStripMenuItem,
            this.AddToTemplateBydToolStripMenuItem});
            this.AddToTemplateToolStripMenuItem.Image = global::NYCCPApp.Properties.Resources.add_notes;
            this.AddToTemplateToolStripMenuItem.Name = "AddToTemplateToolStripMenuItem";
            this.AddToTemplateToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.AddToTemplateToolStripMenuItem.Text = "添加到自建模板";
            // 
            // AddToTemplateTableToolStripMenuItem
            // 
            this.AddToTemplateTableToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("AddToTemplateTableToolStripMenuItem.Image")));
            this.AddToTemplateTableToolStripMenuItem.Name = "AddToTemplateTableToolStripMenuItem";
            this.AddToTemplateTableToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.AddToTemplateTableToolStripMenuItem.Text = "添加到自建表格";
            this.AddToTemplateTableToolStripMenuItem.Click += new System.EventHandler(this.AddToTemplateTableToolStripMenuItem_Click);
            // 
            // AddToTemplateBydToolStripMenuItem
            // 
            this.AddToTemplateBydToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("AddToTemplateBydToolStripMenuItem.Image")));
            this.AddToTemplateBydToolStripMenuItem.Name = "AddToTemplateBydToolStripMenuItem";
            this.AddToTemplateBydToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.AddToTemplateBydToolStripMenuItem.Text = "添加到自建报验单";
            this.AddToTemplateBydToolStripMenuItem.Click += new System.EventHandler(this.AddToTemplateBydToolStripMenuItem_Click);
            // 
            // ExportPdfToolStripMenuItem
            // 
            this.ExportPdfToolStripMenuItem.Image = global::NYCCPApp.Properties.Resources.picture_as_pdf;
            this.ExportPdfToolStripMenuItem.Name = "ExportPdfToolStripMenuItem";
            this.ExportPdfToolStripMenuItem.Size = new System.Drawing.Size(200, 26);
            this.ExportPdfToolStripMenuItem.Text = "批量导出PDF";
            this.ExportPdfToolStripMenuItem.Click += new System.EventHandler(this.ExportPdfToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(200, 26);
            this.toolStripMenuItem1.Text = "导出树json数据";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolexport
            // 
            this.toolexport.Name = "toolexport";
            this.toolexport.Size = new System.Drawing.Size(200, 26);
            this.toolexport.Text = "执行示例工程数据导出";
            this.toolexport.Click += new System.EventHandler(this.toolexport_Click);
            // 
            // addTree
            // 
            this.addTree.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.addTree.Name = "addTree";
            this.addTree.Size = new System.Drawing.Size(200, 26);
            this.addTree.Text = "推送目录树";
            this.addTree.Click += new System.EventHandler(this.addTree_Click);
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
            this.MBTreeViewNodeImageList.Images.SetKeyName(5, "Folder1");
            this.MBTreeViewNodeImageList.Images.SetKeyName(6, "Mb1");
            this.MBTreeViewNodeImageList.Images.SetKeyName(7, "Mb");
            this.MBTreeViewNodeImageList.Images.SetKeyName(8, "Folder");
            this.MBTreeViewNodeImageList.Images.SetKeyName(9, "SelfBu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(10, "SelfZhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(11, "SelfXiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(12, "SelfShi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(13, "SelfJian");
            // 
            // TopTool
            // 
            this.TopTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolButton,
            this.toolStripSeparator2,
            this.ExpandTreeNodeButton,
            this.CollapseTreeNodeButton,
            this.toolStripSeparator1,
            this.SearchToolButton,
            this.HadTableToolButton,
            this.ReloadToolButton});
            this.TopTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(634, 30);
            this.TopTool.TabIndex = 6;
            this.TopTool.Text = "toolStrip1";
            // 
            // AddToolButton
            // 
            this.AddToolButton.Image = global::NYCCPApp.Properties.Resources.checklist_rtl;
            this.AddToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddToolButton.Name = "AddToolButton";
            this.AddToolButton.Size = new System.Drawing.Size(80, 27);
            this.AddToolButton.Text = "选择模板";
            this.AddToolButton.Click += new System.EventHandler(this.AddToolButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // ExpandTreeNodeButton
            // 
            this.ExpandTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ExpandTreeNodeButton.Image")));
            this.ExpandTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandTreeNodeButton.Name = "ExpandTreeNodeButton";
            this.ExpandTreeNodeButton.Size = new System.Drawing.Size(24, 27);
            this.ExpandTreeNodeButton.Text = "展开节点";
            this.ExpandTreeNodeButton.Click += new System.EventHandler(this.ExpandTreeNodeButton_Click);
            // 
            // CollapseTreeNodeButton
            // 
            this.CollapseTreeNodeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseTreeNodeButton.Image = ((System.Drawing.Image)(resources.GetObject("CollapseTreeNodeButton.Image")));
            this.CollapseTreeNodeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapseTreeNodeButton.Name = "CollapseTreeNodeButton";
            this.CollapseTreeNodeButton.Size = new System.Drawing.Size(24, 27);
            this.CollapseTreeNodeButton.Text = "折叠节点";
            this.CollapseTreeNodeButton.Click += new System.EventHandler(this.CollapseTreeNodeButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // SearchToolButton
            // 
            this.SearchToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SearchToolButton.Image")));
            this.SearchToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchToolButton.Name = "SearchToolButton";
            this.SearchToolButton.Size = new System.Drawing.Size(56, 27);
            this.SearchToolButton.Text = "查找";
            this.SearchToolButton.ToolTipText = "查找 Ctrl+F";
            this.SearchToolButton.Click += new System.EventHandler(this.SearchToolButton_Click);
            // 
            // HadTableToolButton
            // 
            this.HadTableToolButton.Image = ((System.Drawing.Image)(resources.GetObject("HadTableToolButton.Image")));
            this.HadTableToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HadTableToolButton.Name = "HadTableToolButton";
            this.HadTableToolButton.Size = new System.Drawing.Size(56, 27);
            this.HadTableToolButton.Text = "已做";
            this.HadTableToolButton.Click += new System.EventHandler(this.HadTableToolButton_Click);
            // 
            // ReloadToolButton
            // 
            this.ReloadToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReloadToolButton.Image = ((System.Drawing.Image)(resources.GetObject("ReloadToolButton.Image")));
            this.ReloadToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReloadToolButton.Name = "ReloadToolButton";
            this.ReloadToolButton.Size = new System.Drawing.Size(24, 27);
            this.ReloadToolButton.Text = "刷新模板";
            this.ReloadToolButton.Click += new System.EventHandler(this.ReloadToolButton_Click);
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.TopTool);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(634, 30);
            this.TopPanel.TabIndex = 7;
            // 
            // MbTreeView
            // 
            this.MbTreeView.ContextMenuStrip = this.MbMenu;
            this.MbTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.MbTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.MbTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MbTreeView.HideSelection = false;
            this.MbTreeView.ImageIndex = 0;
            this.MbTreeView.ImageList = this.MBTreeViewNodeImageList;
            this.MbTreeView.Location = new System.Drawing.Point(90, 25);
            this.MbTreeView.Name = "MbTreeView";
            this.MbTreeView.SelectedImageIndex = 0;
            this.MbTreeView.Size = new System.Drawing.Size(109, 101);
            this.MbTreeView.TabIndex = 5;
            this.MbTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.MBTreeView_TreeNodeDoubleClick);
            this.MbTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.MBTreeView_TreeNodeChanged);
            this.MbTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.MBTreeView_BeforeCollapse);
            this.MbTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.MBTreeView_BeforeExpand);
            this.MbTreeView.Enter += new System.EventHandler(this.MBTreeView_Enter);
            // 
            // MBSplitContainer
            // 
            this.MBSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MBSplitContainer.Location = new System.Drawing.Point(0, 30);
            this.MBSplitContainer.Name = "MBSplitContainer";
            // 
            // MBSplitContainer.Panel1
            // 
            this.MBSplitContainer.Panel1.Controls.Add(this.MbTreeView);
            // 
            // MBSplitContainer.Panel2
            // 
            this.MBSplitContainer.Panel2.Controls.Add(this.MBForHasTableTreeView);
            this.MBSplitContainer.Size = new System.Drawing.Size(634, 420);
            this.MBSplitContainer.SplitterDistance = 308;
            this.MBSplitContainer.TabIndex = 8;
            // 
            // MBForHasTableTreeView
            // 
            this.MBForHasTableTreeView.ContextMenuStrip = this.MbMenu;
            this.MBForHasTableTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.MBForHasTableTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.MBForHasTableTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.MBForHasTableTreeView.HideSelection = false;
            this.MBForHasTableTreeView.ImageIndex = 0;
            this.MBForHasTableTreeView.ImageList = this.MBTreeViewNodeImageList;
            this.MBForHasTableTreeView.Location = new System.Drawing.Point(50, 25);
            this.MBForHasTableTreeView.Name = "MBForHasTableTreeView";
            this.MBForHasTableTreeView.SelectedImageIndex = 0;
            this.MBForHasTableTreeView.Size = new System.Drawing.Size(97, 90);
            this.MBForHasTableTreeView.TabIndex = 6;
            this.MBForHasTableTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.MBTreeView_TreeNodeDoubleClick);
            this.MBForHasTableTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.MBForHasTableTreeView_TreeNodeChanged);
            this.MBForHasTableTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.MBForHasTableTreeView_BeforeCollapse);
            this.MBForHasTableTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.MBForHasTableTreeView_BeforeExpand);
            // 
            // MbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 450);
            this.Controls.Add(this.MBSplitContainer);
            this.Controls.Add(this.TopPanel);
            this.Name = "MbForm";
            this.Text = "MbForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MbForm_FormClosing);
            this.Shown += new System.EventHandler(this.MbForm_Shown);
            this.MbMenu.ResumeLayout(false);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.MBSplitContainer.Panel1.ResumeLayout(false);
            this.MBSplitContainer.Panel2.ResumeLayout(false);
            this.MBSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region 专业模板选则页面脚本执行器
        /// <summary>
        /// ComVisible lets COM reach the public members, which is how ReloadMbs can be called from
        /// outside .NET.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class MbSelectPageBrowserScriptExecuter : WebBrowserScriptExecuter
        {
            private XAction _reloadMbsCallback;

            public MbSelectPageBrowserScriptExecuter(XAction reloadMbsCallback)
            {
                _reloadMbsCallback = reloadMbsCallback;
            }

            public void ReloadMbs()
            {
                // Runs the callback given to the constructor; a null callback throws at this
                // point.
                _reloadMbsCallback();
            }
        }
        #endregion

        private class MbNodesModel
        {
            public List<MbNodeModel> Nodes { get; set; }
        }

        private class OutputModel
        {
            public long Id { get; set; }
            public string Specification { get; set; }
        }
    }
}
