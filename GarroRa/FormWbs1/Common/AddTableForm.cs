/*
 * Builds a dialog with a single folder node for the package, holding one checkable child node per
 * supplied TableModel. The user checks tables and can preview the current table's data in an
 * embedded read-only AxCell, and the checked tables are passed to the caller's callback. The
 * constructor creates the cell, loads the tree and sizes the form through UpdateUI. The view
 * checkbox sets _viewTableMode, which UpdateUI reads for size and layout and ShowCellIfNot reads
 * to show or hide the cell. Checking the folder cascades to its children, and the cell is disposed
 * when the form closes.
 */
using AxCELL50LibU;
using NPOI.SS.Formula;
using NortaNia;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.UserControls;
using BraroRia;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 添加表格
    /// </summary>
    public class AddTableForm : DialogBase
    {
        /// <summary>
        /// Created inside CellPanel by the constructor and set read-only; the FormClosing handler
        /// disposes it and sets it to null.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// Mirrors ViewTableCheckBox; it starts false, so the dialog opens at minimum size with the
        /// cell hidden.
        /// </summary>
        private bool _viewTableMode = false;
        /// <summary>
        /// minWidth and minHeight are the non-preview size and equal the designer's MinimumSize of
        /// 800 by 330.
        /// </summary>
        private int minWidth = 800;
        private int minHeight = 330;
        /// <summary>
        /// Called by OkButton_Click without a null check, so it must be non-null by the time the
        /// button is clicked.
        /// </summary>
        private Action<SelectInfoModel> _selectCallback;

        private System.ComponentModel.IContainer components = null;
        private Panel panel2;
        private GroupBox groupBox1;
        private MyTreeView TableTreeView;
        private ImageList TreeViewNodeImageList;
        private Panel CellPanel;
        private Panel ListPanel;
        private Button OkButton;
        private CheckBox ViewTableCheckBox;
        private Panel panel1;

        public AddTableForm(string packageTitle, List<TableModel> tables, Action<SelectInfoModel> selectCallback)
        {
            _selectCallback = selectCallback;
            InitializeComponent();
            // The cell must exist before UpdateUI runs below, because UpdateUI sets _cell.Height.
            _cell = CellUtils.CreateCellToControl(CellPanel);
            _cell.Dock = DockStyle.Fill;
            CellUtils.Register(_cell);
            _cell.WorkbookReadonly = true;
            groupBox1.Dock = DockStyle.Fill;
            TableTreeView.Dock = DockStyle.Fill;
            CellPanel.Dock = DockStyle.Fill;

            // Clearing before loading leaves exactly one root node, which OkButton_Click reads as
            // Nodes[0].
            TableTreeView.Nodes.Clear();
            LoadTableTree(packageTitle, tables);
            UpdateUI();
        }

        protected override bool HandleEnterKey { get { return false; } }

        /// <summary>
        /// The image key is the NodeType name, so an icon appears only when it matches a key in
        /// TreeViewNodeImageList. The non-null Tag is how AfterCheck and ShowCellIfNot recognise a
        /// table node.
        /// </summary>
        private TreeNode CreateTableNode(TableModel model)
        {
            TreeNode node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            node.Name = model.Id.ToString();
            node.ImageKey = model.NodeType.ToString();
            node.SelectedImageKey = model.NodeType.ToString();

            return node;
        }

        /// <summary>
        /// Folder nodes have no Tag, which marks them as the package node for AfterCheck and
        /// ShowCellIfNot.
        /// </summary>
        private TreeNode CreateTableFolderNode(string title)
        {
            TreeNode node = new TreeNode();
            node.Text = title;
            node.ImageKey = "Folder";
            node.SelectedImageKey = node.ImageKey;

            return node;
        }

        /// <summary>
        /// 构建工序表格树
        /// </summary>
        /// <param name="packageTitle"></param>
        /// <param name="tables"></param>
        private void LoadTableTree(string packageTitle, List<TableModel> tables)
        {
            // With title "A" and a null or empty list, the root reads "A（暂无表格）", because
            // tables?.Count > 0 is false for null.
            TreeNode packageNode = CreateTableFolderNode(packageTitle + ((tables?.Count > 0) ? "" : "（暂无表格）"));
            TableTreeView.Nodes.Add(packageNode);
            if (tables != null)
            {
                foreach (var info in tables)
                {
                    TreeNode packageTableNode = CreateTableNode(info);
                    // Setting Checked raises AfterCheck for this child, which returns at once
                    // because its Tag is set.
                    packageTableNode.Checked = info.DefaultChecked;
                    packageNode.Nodes.Add(packageTableNode);
                }
            }

            packageNode.Expand();
        }

        private void TableTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (TableTreeView.CurrentNode != node)
            {
                TableTreeView.SetCurrentNode(node, false);
            }
            ShowCellIfNot();
        }

        /// <summary>
        /// Hides the cell at the first failing check: preview off, no current node, a folder node,
        /// or no data function or null data. Only when all checks pass are the bytes loaded.
        /// </summary>
        private void ShowCellIfNot()
        {
            if (!_viewTableMode)
            {
                _cell.Visible = false;
                return;
            }
            var node = TableTreeView.CurrentNode;
            if (node == null)
            {
                _cell.Visible = false;
                return;
            }
            var model = node.Tag as TableModel;
            if (model == null)
            {
                _cell.Visible = false;
                return;
            }
            var data = model.GetCellDataFunc?.Invoke();
            if(data == null)
            {
                _cell.Visible = false;
                return;
            }

            _cell.Visible = true;
            _cell.SetContent(data);
        }

        /// <summary>
        /// Collects checked children of the single root in tree order. An empty root or no checked
        /// child shows a message and returns without calling the callback; the dialog is not closed
        /// here.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            List<TableModel> selectedTableModels = new List<TableModel>();
            if (TableTreeView.Nodes.Count > 0)
            {
                var packageNode = TableTreeView.Nodes[0];
                if (packageNode.Nodes.Count == 0)
                {
                    MessageBox.Show("该工序暂无表格");
                    return;
                }
                else
                {
                    foreach (TreeNode packageTableNode in packageNode.Nodes)
                    {
                        if (packageTableNode.Checked == true)
                        {
                            var model = packageTableNode.Tag as TableModel;
                            // Children always carry a TableModel from CreateTableNode, so the cast
                            // yields a model.
                            selectedTableModels.Add(model);
                        }
                    }
                }

            }

            if (selectedTableModels.Count == 0)
            {
                MessageBox.Show("请选择工序表格");
                return;
            }

            SelectInfoModel selectInfo = new SelectInfoModel()
            {
                SelectedTables = selectedTableModels
            };
            _selectCallback.Invoke(selectInfo);
        }


        /// <summary>
        /// Setting _cell to null after disposing keeps a repeated close from disposing it twice.
        /// </summary>
        private void CreateBatchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_cell != null)
            {
                _cell.Dispose();
                _cell = null;
            }
        }

        private void ViewTableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._viewTableMode = ViewTableCheckBox.Checked;
            UpdateUI();
            ShowCellIfNot();
        }
        /// <summary>
        /// With a 1920 by 1040 working area, preview mode gives 1536 by 832 at Left 192 and Top
        /// 104; otherwise 800 by 330 is centered.
        /// </summary>
        private void UpdateUI()
        {
            int width;
            int height;
            if (_viewTableMode)
            {
                width = (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.8);
                height = (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.8);
            }
            else
            {
                width = minWidth;
                height = minHeight;
            }
            this.Left = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - height) / 2;

            // In preview the list docks left beside the cell; otherwise it fills panel2.
            if (_viewTableMode)
            {
                CellPanel.Visible = true;
                ListPanel.Dock = DockStyle.Left;
            }
            else
            {
                CellPanel.Visible = false;
                ListPanel.Dock = DockStyle.Fill;
            }
            // MinimumSize is set before Width and Height so that leaving preview lowers the floor
            // first, letting the form shrink back to 800 by 330.
            this.MinimumSize = new System.Drawing.Size(width, height);
            this.Width = width;
            this.Height = height;


            // Read after resizing, so the cell takes panel2's new height.
            int topSpaceHeight = panel2.Height;
            ////设置cell区域大小
            CellPanel.Width = this.ClientSize.Width;
            CellPanel.Height = this.ClientSize.Height;
            CellPanel.Dock = DockStyle.Fill;
            CellPanel.Invalidate();
            CellPanel.Update();
            _cell.Height = topSpaceHeight;
        }




        /// <summary>
        /// Only the folder node, whose Tag is null, cascades its state to its children. Each
        /// child's own AfterCheck returns at the Tag check, so the cascade stops after one level.
        /// </summary>
        private void TableTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode checkedNode = e.Node;
            if (checkedNode.Tag != null)
            {
                //点击的不是不是树的包节点，也是表格，不做处理
                return;
            }
            if (checkedNode.Checked)
            {
                foreach (TreeNode node in checkedNode.Nodes)
                {
                    node.Checked = true;
                }
            }
            else
            {
                foreach (TreeNode node in checkedNode.Nodes)
                {
                    node.Checked = false;
                }
            }
        }

        /// <summary>
        /// Frees designer components only; _cell is released in the FormClosing handler instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTableForm));
            this.panel2 = new Panel();
            this.CellPanel = new Panel();
            this.ListPanel = new Panel();
            this.groupBox1 = new GroupBox();
            this.TableTreeView = new MyTreeView();
            this.TreeViewNodeImageList = new ImageList(this.components);
            this.OkButton = new Button();
            this.ViewTableCheckBox = new CheckBox();
            this.panel1 = new Panel();
            this.panel2.SuspendLayout();
            this.ListPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CellPanel);
            this.panel2.Controls.Add(this.ListPanel);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 250);
            this.panel2.TabIndex = 3;
            // 
            // CellPanel
            // 
            this.CellPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CellPanel.Dock = DockStyle.Fill;
            this.CellPanel.Location = new System.Drawing.Point(300, 0);
            this.CellPanel.Name = "CellPanel";
            this.CellPanel.Size = new System.Drawing.Size(484, 250);
            this.CellPanel.TabIndex = 3;
            // 
            // ListPanel
            // 
            this.ListPanel.Controls.Add(this.groupBox1);
            this.ListPanel.Dock = DockStyle.Left;
            this.ListPanel.Location = new System.Drawing.Point(0, 0);
            this.ListPanel.Name = "ListPanel";
            this.ListPanel.Size = new System.Drawing.Size(300, 250);
            this.ListPanel.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TableTreeView);
            this.groupBox1.Location = new System.Drawing.Point(45, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(139, 100);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择表格";
            // 
            // TableTreeView
            // 
            this.TableTreeView.AllowDrop = true;
            this.TableTreeView.CheckBoxes = true;
            this.TableTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.TableTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.TableTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.TableTreeView.HideSelection = false;
            this.TableTreeView.ImageIndex = 0;
            this.TableTreeView.ImageList = this.TreeViewNodeImageList;
            this.TableTreeView.Location = new System.Drawing.Point(20, 30);
            this.TableTreeView.Name = "TableTreeView";
            this.TableTreeView.SelectedImageIndex = 0;
            this.TableTreeView.Size = new System.Drawing.Size(86, 42);
            this.TableTreeView.TabIndex = 1;
            this.TableTreeView.TreeNodeChanged += new MyTreeView.TreeNodeChangedHandle(this.TableTreeView_TreeNodeChanged);
            this.TableTreeView.AfterCheck += new TreeViewEventHandler(this.TableTreeView_AfterCheck);
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Process");
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(37, 146, 224);
            this.OkButton.FlatStyle = FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(694, 6);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 28);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "确定添加";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // ViewTableCheckBox
            // 
            this.ViewTableCheckBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ViewTableCheckBox.AutoSize = true;
            this.ViewTableCheckBox.Location = new System.Drawing.Point(610, 12);
            this.ViewTableCheckBox.Name = "ViewTableCheckBox";
            this.ViewTableCheckBox.Size = new System.Drawing.Size(72, 16);
            this.ViewTableCheckBox.TabIndex = 17;
            this.ViewTableCheckBox.Text = "查看表格";
            this.ViewTableCheckBox.UseVisualStyleBackColor = true;
            this.ViewTableCheckBox.CheckedChanged += new EventHandler(this.ViewTableCheckBox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ViewTableCheckBox);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 250);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 41);
            this.panel1.TabIndex = 2;
            // 
            // AddTableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 291);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 330);
            this.Name = "AddTableForm";
            this.ShowIcon = false;
            this.Text = "添加表格";
            this.FormClosing += new FormClosingEventHandler(this.CreateBatchForm_FormClosing);
            this.panel2.ResumeLayout(false);
            this.ListPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Describes one table node; if GetCellDataFunc is null or returns null, the preview stays
        /// hidden.
        /// </summary>
        public class TableModel
        {
            /// <summary>
            /// 工序表格类型（区分表格还是文件夹）
            /// </summary>
            public MbNodeType NodeType { get; set; }
            /// <summary>
            /// 表格名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 表格ID是数据库记录ID
            /// </summary>
            public long Id { get; set; }

            /// <summary>
            /// 获取表格数据
            /// </summary>
            public XFunc<byte[]> GetCellDataFunc { get; set; }

            /// <summary>
            /// 默认选中状态
            /// </summary>
            public bool DefaultChecked { get; set; }

        }

        /// <summary>
        /// Built by OkButton_Click only when at least one table is checked, so SelectedTables is
        /// never empty there.
        /// </summary>
        public class SelectInfoModel
        {
            public List<TableModel> SelectedTables { get; set; }
        }
    }
}
