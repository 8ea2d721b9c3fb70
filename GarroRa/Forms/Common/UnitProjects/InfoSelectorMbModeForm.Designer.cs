using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.UserControls;
using GarroRa.Models;
using GarroRa.Models.UnitProjects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.Forms.Common.UnitProjects
{
    public class InfoSelectorMbModeForm : Form
    {
        private List<long> _checkedInfoIds;
        private long? _ensureVisibleInfoId;
        private SyroRex.Delegates.XFunc<List<InfoSelectorNodeModel>> _getNodesFunc;
        private Action<List<InfoSelectorNodeModel>> _nodesSubmitAction;
        private List<InfoSelectorNodeModel> _data;
        private TreeNode _ensureVisibleNode;
        private bool _singleMode;
        private List<TreeNode>  _initCheckedNodes = new List<TreeNode>();
        private List<TreeNode> _checkedNodes = new List<TreeNode>();
        private int _checkedAmount = 0;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public InfoSelectorMbModeForm(bool singleMode, 
                                        List<long> checkedInfoIds, 
                                        long? ensureVisibleInfoId, 
                                        SyroRex.Delegates.XFunc<List<GarroRa.Models.UnitProjects.InfoSelectorNodeModel>> getNodesFunc, 
                                        Action<System.Collections.Generic.List<GarroRa.Models.UnitProjects.InfoSelectorNodeModel>> nodesSubmitAction)
        {
            _checkedInfoIds = checkedInfoIds;
            _ensureVisibleInfoId = ensureVisibleInfoId;
            _getNodesFunc = getNodesFunc;
            _nodesSubmitAction = nodesSubmitAction;
            _singleMode = singleMode;
            InitializeComponent();

            this.InfoTreeListView.Dock = DockStyle.Fill;
            this.LoadingPictureBox.Dock = DockStyle.Fill;
            this.InfoTreeListView.Visible = false;
            this.LoadingPictureBox.Visible = true;
            this.ToolPanel.Enabled = false;
            if(singleMode){
                this.SelectButtonPanel.Visible = false;
                this.InfoTreeListView.ContextMenuStrip = null;
            }
        }       
        private void InfoSelectorMbModeForm_Shown(object sender, EventArgs e)
        {
            GarroRa.Utils.ThreadUtils.QueueUserWorkItem(_ =>
            {
                _data = _getNodesFunc();
                this.Invoke(()=>{
                    foreach(var item in _data){
                        var treeNode = BuildNode(item);
                        this.InfoTreeListView.Nodes.Add(treeNode);
                        treeNode.ExpandAll();
                    }

                    this.InfoTreeListView.Visible = true;
                    this.LoadingPictureBox.Visible = false;
                    this.ToolPanel.Enabled = true;
                    if(_ensureVisibleNode!=null){
                        _ensureVisibleNode.EnsureVisible();
                    }else if(this.InfoTreeListView.Nodes.Count > 0){
                        this.InfoTreeListView.Nodes[0].EnsureVisible();
                    }
                    if(_initCheckedNodes.Count > 0){
                        for (var i = 0; i < _initCheckedNodes.Count; i++)
                        {
                            _initCheckedNodes[i].Checked = true;
                        }
                    }
                });
               
            }, null);
        }
        private TreeNode BuildNode(GarroRa.Models.UnitProjects.InfoSelectorNodeModel item)
        {
            var type = (MbNodeType)(item.NodeType ?? 0);
            var typeStr = type.ToString();
            var curr = new TreeNode(item.Title){
                            Tag = item,
                            ImageKey = typeStr,
                            SelectedImageKey = typeStr
                        };
            if(item.Info!=null){
                if(_checkedInfoIds?.Contains(item.Info.Id) ?? false){
                    _initCheckedNodes.Add(curr);
                }
                if(item.Info.Id == _ensureVisibleInfoId){
                     _ensureVisibleNode = curr;
                }
            }
            if(item.Childs?.Count > 0){
                
                foreach(var child in item.Childs){
                    var childNode = BuildNode(child);
                    curr.Nodes.Add(childNode);
                }
            }
            return curr;
        }
        
        private List<InfoSelectorNodeModel> FindCheckedNodes(TreeNode treeNode)
        {
            List<InfoSelectorNodeModel> nodes = new List<InfoSelectorNodeModel>();
            if (treeNode.Checked)
            {
                var oldInfoNode = (InfoSelectorNodeModel)treeNode.Tag;
                var newInfoNode = new InfoSelectorNodeModel()
                {
                    NodeId = oldInfoNode.NodeId,
                    MbNode = oldInfoNode.MbNode,
                    Info = oldInfoNode.Info,
                    NodeType = oldInfoNode.NodeType,
                    SelfMbNode = oldInfoNode.SelfMbNode,
                    Title = oldInfoNode.Title,
                    Childs = new List<InfoSelectorNodeModel>()
                };
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    var childNodes = FindCheckedNodes(childNode);
                    if (childNodes?.Count > 0)
                    {
                        newInfoNode.Childs.AddRange(childNodes);
                    }
                }
                nodes.Add(newInfoNode);
            }
            else
            {
                foreach (TreeNode childNode in treeNode.Nodes)
                {
                    var childNodes = FindCheckedNodes(childNode);
                    nodes.AddRange(childNodes);
                }
            }
            return nodes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoSelectorMbModeForm));
            this.ToolPanel = new System.Windows.Forms.Panel();
            this.SubmitButtonPanel = new System.Windows.Forms.Panel();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.SelectButtonPanel = new System.Windows.Forms.Panel();
            this.SelectChildButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectAllButton = new System.Windows.Forms.Button();
            this.UnSelectChildButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LoadingPictureBox = new System.Windows.Forms.PictureBox();
            this.InfoTreeListView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.InfoTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.ToolPanel.SuspendLayout();
            this.SubmitButtonPanel.SuspendLayout();
            this.SelectButtonPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).BeginInit();
            this.InfoTreeMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolPanel
            // 
            this.ToolPanel.Controls.Add(this.SubmitButtonPanel);
            this.ToolPanel.Controls.Add(this.SelectButtonPanel);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolPanel.Location = new System.Drawing.Point(0, 515);
            this.ToolPanel.Name = "ToolPanel";
            this.ToolPanel.Size = new System.Drawing.Size(684, 40);
            this.ToolPanel.TabIndex = 63;
            // 
            // SubmitButtonPanel
            // 
            this.SubmitButtonPanel.Controls.Add(this.SubmitButton);
            this.SubmitButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.SubmitButtonPanel.Location = new System.Drawing.Point(580, 0);
            this.SubmitButtonPanel.Name = "SubmitButtonPanel";
            this.SubmitButtonPanel.Size = new System.Drawing.Size(104, 40);
            this.SubmitButtonPanel.TabIndex = 64;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(6, 7);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(94, 26);
            this.SubmitButton.TabIndex = 31;
            this.SubmitButton.Text = "确认";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // SelectButtonPanel
            // 
            this.SelectButtonPanel.Controls.Add(this.SelectChildButton);
            this.SelectButtonPanel.Controls.Add(this.SelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectAllButton);
            this.SelectButtonPanel.Controls.Add(this.UnSelectChildButton);
            this.SelectButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.SelectButtonPanel.Name = "SelectButtonPanel";
            this.SelectButtonPanel.Size = new System.Drawing.Size(684, 40);
            this.SelectButtonPanel.TabIndex = 63;
            // 
            // SelectChildButton
            // 
            this.SelectChildButton.Location = new System.Drawing.Point(4, 8);
            this.SelectChildButton.Name = "SelectChildButton";
            this.SelectChildButton.Size = new System.Drawing.Size(62, 22);
            this.SelectChildButton.TabIndex = 57;
            this.SelectChildButton.Text = "下级全选";
            this.SelectChildButton.UseVisualStyleBackColor = true;
            this.SelectChildButton.Click += new System.EventHandler(this.SelectChildButton_Click);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Location = new System.Drawing.Point(167, 8);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(60, 22);
            this.SelectAllButton.TabIndex = 61;
            this.SelectAllButton.Text = "全选";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // UnSelectAllButton
            // 
            this.UnSelectAllButton.AutoSize = true;
            this.UnSelectAllButton.Location = new System.Drawing.Point(234, 8);
            this.UnSelectAllButton.Name = "UnSelectAllButton";
            this.UnSelectAllButton.Size = new System.Drawing.Size(63, 22);
            this.UnSelectAllButton.TabIndex = 62;
            this.UnSelectAllButton.Text = "取消选择";
            this.UnSelectAllButton.UseVisualStyleBackColor = true;
            this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
            // 
            // UnSelectChildButton
            // 
            this.UnSelectChildButton.AutoSize = true;
            this.UnSelectChildButton.Location = new System.Drawing.Point(73, 8);
            this.UnSelectChildButton.Name = "UnSelectChildButton";
            this.UnSelectChildButton.Size = new System.Drawing.Size(87, 22);
            this.UnSelectChildButton.TabIndex = 58;
            this.UnSelectChildButton.Text = "取消下级选择";
            this.UnSelectChildButton.UseVisualStyleBackColor = true;
            this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LoadingPictureBox);
            this.panel1.Controls.Add(this.InfoTreeListView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(684, 515);
            this.panel1.TabIndex = 64;
            // 
            // LoadingPictureBox
            // 
            this.LoadingPictureBox.BackColor = System.Drawing.SystemColors.Window;
            this.LoadingPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("LoadingPictureBox.Image")));
            this.LoadingPictureBox.Location = new System.Drawing.Point(73, 243);
            this.LoadingPictureBox.Name = "LoadingPictureBox";
            this.LoadingPictureBox.Size = new System.Drawing.Size(185, 163);
            this.LoadingPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LoadingPictureBox.TabIndex = 54;
            this.LoadingPictureBox.TabStop = false;
            // 
            // InfoTreeListView
            // 
            this.InfoTreeListView.CheckBoxes = true;
            this.InfoTreeListView.ContextMenuStrip = this.InfoTreeMenu;
            this.InfoTreeListView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.InfoTreeListView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.InfoTreeListView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.InfoTreeListView.ImageIndex = 0;
            this.InfoTreeListView.ImageList = this.InfoTreeViewNodeImageList;
            this.InfoTreeListView.Location = new System.Drawing.Point(73, 56);
            this.InfoTreeListView.Name = "InfoTreeListView";
            this.InfoTreeListView.SelectedImageIndex = 0;
            this.InfoTreeListView.Size = new System.Drawing.Size(174, 159);
            this.InfoTreeListView.TabIndex = 52;
            this.InfoTreeListView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.InfoTreeListView_AfterCheck);
            // 
            // InfoTreeMenu
            // 
            this.InfoTreeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.InfoTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectChildMenuItem,
            this.UnSelectChildMenuItem,
            this.MenuItemSeparator,
            this.SelectAllMenuItem,
            this.UnSelectAllMenuItem});
            this.InfoTreeMenu.Name = "Menu";
            this.InfoTreeMenu.Size = new System.Drawing.Size(149, 98);
            // 
            // SelectChildMenuItem
            // 
            this.SelectChildMenuItem.Name = "SelectChildMenuItem";
            this.SelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectChildMenuItem.Text = "下级全选";
            this.SelectChildMenuItem.Click += new System.EventHandler(this.SelectChildMenuItem_Click);
            // 
            // UnSelectChildMenuItem
            // 
            this.UnSelectChildMenuItem.Name = "UnSelectChildMenuItem";
            this.UnSelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectChildMenuItem.Text = "取消下级选择";
            this.UnSelectChildMenuItem.Click += new System.EventHandler(this.UnSelectChildMenuItem_Click);
            // 
            // MenuItemSeparator
            // 
            this.MenuItemSeparator.Name = "MenuItemSeparator";
            this.MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.SelectAllMenuItem.Text = "全选";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // UnSelectAllMenuItem
            // 
            this.UnSelectAllMenuItem.Name = "UnSelectAllMenuItem";
            this.UnSelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.UnSelectAllMenuItem.Text = "取消选择";
            this.UnSelectAllMenuItem.Click += new System.EventHandler(this.UnSelectAllMenuItem_Click);
            // 
            // InfoTreeViewNodeImageList
            // 
            this.InfoTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("InfoTreeViewNodeImageList.ImageStream")));
            this.InfoTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.InfoTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.InfoTreeViewNodeImageList.Images.SetKeyName(6, "Mb");
            // 
            // InfoSelectorMbModeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 555);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ToolPanel);
            this.Name = "InfoSelectorMbModeForm";
            this.Text = "InfoSelectorMbModeForm";
            this.Shown += new System.EventHandler(this.InfoSelectorMbModeForm_Shown);
            this.ToolPanel.ResumeLayout(false);
            this.SubmitButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.ResumeLayout(false);
            this.SelectButtonPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).EndInit();
            this.InfoTreeMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ToolPanel;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Button SelectChildButton;
        private System.Windows.Forms.Button UnSelectChildButton;
        private System.Windows.Forms.Button UnSelectAllButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel SubmitButtonPanel;
        private System.Windows.Forms.Panel SelectButtonPanel;
        private MyTreeView InfoTreeListView;
        private System.Windows.Forms.ImageList InfoTreeViewNodeImageList;
        private System.Windows.Forms.ContextMenuStrip InfoTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem SelectChildMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnSelectChildMenuItem;
        private System.Windows.Forms.ToolStripSeparator MenuItemSeparator;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnSelectAllMenuItem;
        private System.Windows.Forms.PictureBox LoadingPictureBox;
        
        // 选中指定节点的下级节点
        private void SelectChild(bool check)
        {
            var currentNode = this.InfoTreeListView.CurrentNode;
            if(currentNode!=null)
            {
                currentNode.EachChildsDo(m=>m.Nodes, m=>m.Checked = check);
            }
        }
        // 全选
        private void SelectAll(bool check)
        {
            foreach (var node in this.InfoTreeListView.Nodes)
            {
                var treeNode = (TreeNode)node;
                treeNode.EachChildsDo(m=>m.Nodes, m=>m.Checked = check);
                treeNode.Checked = check;
            }
        }
       
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            var selectedNodeList = new List<InfoSelectorNodeModel>();
            foreach (TreeNode node in this.InfoTreeListView.Nodes)
            {
                var nodes = FindCheckedNodes(node);
                if (nodes?.Count > 0)
                {
                    selectedNodeList.AddRange(nodes);
                }
            }
            // 返回前台数据
            _nodesSubmitAction(selectedNodeList);
        }
        private void SelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }
        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }
        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        private void SelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }
        private void UnSelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }
        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }
        private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        private void InfoTreeListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if(_singleMode ){
                //处理 单选模式
                if(_checkedNodes.Count > 0){
                    for(var i = 0; i< _checkedNodes.Count; i++){
                        var treeNode = _checkedNodes[i];
                        {
                            if(treeNode != e.Node && treeNode.Checked){
                                treeNode.Checked = false;
                            }
                        }
                    }
                    _checkedNodes.Clear();
                }
            }
            //记录变动值
            if(e.Node.Checked){
                _checkedNodes.Add(e.Node);
            }else{
                _checkedNodes.Remove(e.Node);
            }
            lock(this)
            {
                if(e.Node.Checked){
                    _checkedAmount++;
                }else{
                    _checkedAmount--;
                }
            }
            // 设置确定按钮文字
            SubmitButton.Text = _checkedAmount > 0 ? $"确定({_checkedAmount})" : "确定";
            
        }
    }
}
