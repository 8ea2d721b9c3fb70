using SyroRex.Exceptions;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    /// 常用轴线管理：左侧轴线列表，右侧所选轴线的子轴线（一行一个）。
    /// Storage is left to the subclass (the cloud edition stores through commands); this form only
    /// drives the list. A subclass calls InitializeComponent in its own constructor.
    /// The edited text is saved through UpdateAxesItemsListContent when another axis is chosen,
    /// when the text box is left and when the form closes.
    /// </summary>
    public abstract class AxesManageForm : Form
    {
        protected Action<string> _returnContentAction;

        protected TreeView AxesTreeView;
        protected TextBox AxesListContentTextBox;
        private Panel ButtonPanel;
        private Button AddAxisButton;
        private Button DeleteAxisButton;
        private Button InsertAxisButton;
        private SplitContainer AxesSplitContainer;

        /// <summary>
        /// 调入时接收轴线内容的回调
        /// </summary>
        public Action<string> ReturnAxisesContentAction
        {
            get { return _returnContentAction; }
            set { _returnContentAction = value; }
        }

        public abstract AxisModel AddAxis(AddAxisModel model);

        public abstract AddAxisModel GetAddAxisModel(InputAxisData data);

        public abstract void DeleteAxis(DeleteAxisModel model);

        public abstract void UpdateAxis(UpdateAxisModel model);

        public abstract List<AxisModel> GetAxes();

        public abstract void DeleteSelectedAxisNode(TreeNode node);

        public abstract void LoadAxesTreeNodes();

        public abstract TreeNode ReturnSingleAxisNodeTree(AxisModel model);

        /// <summary>
        /// 保存文本框中的子轴线到当前轴线
        /// </summary>
        public abstract void UpdateAxesItemsListContent();

        public abstract void ChangeSingleNodeInfoWhenChanged(TreeNode node);

        public abstract void AddSelectedNodeInText(TreeNode node);

        /// <summary>
        /// 新建一条轴线并保存其内容（每行一个子轴线）
        /// </summary>
        public abstract void AddAndSaveAxisContent(string axisName, string axisContent);

        /// <summary>
        /// 重新加载轴线列表
        /// </summary>
        public void ReloadAxesList()
        {
            LoadAxesTreeNodes();
        }

        /// <summary>
        /// 轴线节点：显示名称，Tag 为轴线
        /// </summary>
        protected TreeNode MappingAxisNode(AxisModel model)
        {
            return new TreeNode(model.AxisName)
            {
                Tag = model
            };
        }

        private void AxesManageForm_Shown(object sender, EventArgs e)
        {
            LoadAxesTreeNodes();
        }

        private void AxesTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // The text of the axis being left is saved before the new one is shown.
            UpdateAxesItemsListContent();
        }

        private void AxesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                ChangeSingleNodeInfoWhenChanged(e.Node);
            }
        }

        private void AxesTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            AddSelectedNodeInText(e.Node);
        }

        private void AxesListContentTextBox_Leave(object sender, EventArgs e)
        {
            UpdateAxesItemsListContent();
        }

        private void AxesListContentTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        private void AddAxisButton_Click(object sender, EventArgs e)
        {
            using (EditTextDialog dialog = new EditTextDialog("新增轴线", "名称", "", text =>
            {
                if (string.IsNullOrEmpty(text))
                {
                    MessageBoxDialog.Show(this, "请输入名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return false;
                }
                return true;
            }))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var axis = AddAxis(GetAddAxisModel(new InputAxisData() { AxisName = dialog.Content }));
                    var node = ReturnSingleAxisNodeTree(axis);
                    AxesTreeView.Nodes.Add(node);
                    AxesTreeView.SelectedNode = node;
                }
            }
        }

        private void DeleteAxisButton_Click(object sender, EventArgs e)
        {
            var node = AxesTreeView.SelectedNode;
            if (node == null)
            {
                throw new BizException("请选择轴线");
            }
            if (MessageBoxDialog.Show(this, $"确定删除轴线“{node.Text}”？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes)
            {
                // The content box no longer belongs to an axis once its node is gone.
                AxesListContentTextBox.Tag = null;
                AxesListContentTextBox.Text = string.Empty;
                DeleteSelectedAxisNode(node);
            }
        }

        private void InsertAxisButton_Click(object sender, EventArgs e)
        {
            var node = AxesTreeView.SelectedNode;
            if (node == null)
            {
                throw new BizException("请选择轴线");
            }
            UpdateAxesItemsListContent();
            AddSelectedNodeInText(node);
        }

        private void AxesManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            UpdateAxesItemsListContent();
        }

        protected void InitializeComponent()
        {
            this.AxesSplitContainer = new SplitContainer();
            this.AxesTreeView = new TreeView();
            this.AxesListContentTextBox = new TextBox();
            this.ButtonPanel = new Panel();
            this.AddAxisButton = new Button();
            this.DeleteAxisButton = new Button();
            this.InsertAxisButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.AxesSplitContainer)).BeginInit();
            this.AxesSplitContainer.Panel1.SuspendLayout();
            this.AxesSplitContainer.Panel2.SuspendLayout();
            this.AxesSplitContainer.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // AxesSplitContainer
            // 
            this.AxesSplitContainer.Dock = DockStyle.Fill;
            this.AxesSplitContainer.Name = "AxesSplitContainer";
            this.AxesSplitContainer.Panel1.Controls.Add(this.AxesTreeView);
            this.AxesSplitContainer.Panel2.Controls.Add(this.AxesListContentTextBox);
            this.AxesSplitContainer.Size = new Size(360, 400);
            this.AxesSplitContainer.SplitterDistance = 150;
            // 
            // AxesTreeView
            // 
            this.AxesTreeView.Dock = DockStyle.Fill;
            this.AxesTreeView.HideSelection = false;
            this.AxesTreeView.Name = "AxesTreeView";
            this.AxesTreeView.BeforeSelect += new TreeViewCancelEventHandler(this.AxesTreeView_BeforeSelect);
            this.AxesTreeView.AfterSelect += new TreeViewEventHandler(this.AxesTreeView_AfterSelect);
            this.AxesTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.AxesTreeView_NodeMouseDoubleClick);
            // 
            // AxesListContentTextBox
            // 
            this.AxesListContentTextBox.Dock = DockStyle.Fill;
            this.AxesListContentTextBox.Multiline = true;
            this.AxesListContentTextBox.Name = "AxesListContentTextBox";
            this.AxesListContentTextBox.ScrollBars = ScrollBars.Vertical;
            this.AxesListContentTextBox.Leave += new EventHandler(this.AxesListContentTextBox_Leave);
            this.AxesListContentTextBox.KeyDown += new KeyEventHandler(this.AxesListContentTextBox_KeyDown);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.AddAxisButton);
            this.ButtonPanel.Controls.Add(this.DeleteAxisButton);
            this.ButtonPanel.Controls.Add(this.InsertAxisButton);
            this.ButtonPanel.Dock = DockStyle.Top;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(360, 30);
            // 
            // AddAxisButton
            // 
            this.AddAxisButton.Location = new Point(5, 3);
            this.AddAxisButton.Name = "AddAxisButton";
            this.AddAxisButton.Size = new Size(60, 23);
            this.AddAxisButton.Text = "新增";
            this.AddAxisButton.UseVisualStyleBackColor = true;
            this.AddAxisButton.Click += new EventHandler(this.AddAxisButton_Click);
            // 
            // DeleteAxisButton
            // 
            this.DeleteAxisButton.Location = new Point(70, 3);
            this.DeleteAxisButton.Name = "DeleteAxisButton";
            this.DeleteAxisButton.Size = new Size(60, 23);
            this.DeleteAxisButton.Text = "删除";
            this.DeleteAxisButton.UseVisualStyleBackColor = true;
            this.DeleteAxisButton.Click += new EventHandler(this.DeleteAxisButton_Click);
            // 
            // InsertAxisButton
            // 
            this.InsertAxisButton.Location = new Point(135, 3);
            this.InsertAxisButton.Name = "InsertAxisButton";
            this.InsertAxisButton.Size = new Size(60, 23);
            this.InsertAxisButton.Text = "调入";
            this.InsertAxisButton.UseVisualStyleBackColor = true;
            this.InsertAxisButton.Click += new EventHandler(this.InsertAxisButton_Click);
            // 
            // AxesManageForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 430);
            this.Controls.Add(this.AxesSplitContainer);
            this.Controls.Add(this.ButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AxesManageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "常用轴线";
            this.Shown += new EventHandler(this.AxesManageForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.AxesManageForm_FormClosing);
            this.AxesSplitContainer.Panel1.ResumeLayout(false);
            this.AxesSplitContainer.Panel2.ResumeLayout(false);
            this.AxesSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AxesSplitContainer)).EndInit();
            this.AxesSplitContainer.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 轴线
        /// </summary>
        public class AxisModel
        {
            public string AxisName { get; set; }
        }

        /// <summary>
        /// 新增轴线的参数
        /// </summary>
        public class AddAxisModel
        {
        }

        /// <summary>
        /// 删除轴线的参数
        /// </summary>
        public class DeleteAxisModel
        {
        }

        /// <summary>
        /// 更新子轴线的参数
        /// </summary>
        public class UpdateAxisModel
        {
        }

        /// <summary>
        /// 界面输入的新轴线
        /// </summary>
        public class InputAxisData
        {
            public string AxisName { get; set; }
        }
    }
}
