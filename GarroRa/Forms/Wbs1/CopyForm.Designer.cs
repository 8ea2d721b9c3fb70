using SyroRex.WinForm.UserControls;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms.Wbs1
{
    public partial class CopyForm
    {
        private Action<SelectInfoModel> _selectCallback;

        public class TableModel
        {
            public MbNodeType NodeType { get; set; }

            public string Name { get; set; }

            public long Id { get; set; }
        }

        public class SelectInfoModel
        {
            public string WbsCode { get; set; }

            public string WbsName { get; set; }

            public string ParentWbsCode { get; set; }

            public string ParentWbsName { get; set; }

            public string ProcessCode { get; set; }

            public string ProcessName { get; set; }

            public int SerialNumber { get; set; }

            public int Amount { get; set; }

            public List<TableModel> SelectedTables { get; set; }

        }


        private TreeNode CreateTableNode(TableModel model)
        {
            var node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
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
            var workAreaNode = CreateTableFolderNode(packageTitle + (tables?.Count > 0 ? "" : "（暂无表格）"));
            workAreaNode.Checked = true;
            TableTreeView.Nodes.Add(workAreaNode);
            foreach (var table in tables ?? new List<TableModel>())
            {
                var node = CreateTableNode(table);
                node.Checked = true;
                workAreaNode.Nodes.Add(node);
            }
            workAreaNode.Expand();
        }

    

        public CopyForm(string packageTitle,List<TableModel> tables, Action<SelectInfoModel> selectCallback, int serial = 1, int amount = 1)
        {
            InitializeComponent();
            groupBox1.Dock = DockStyle.Fill;
            TableTreeView.Dock = DockStyle.Fill;
            SerialNumber.Value = serial;
            AmountNumeric.Value = amount;
            TableTreeView.Nodes.Clear();
            LoadTableTree(packageTitle, tables);
            _selectCallback = selectCallback;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            var sel = new List<TableModel>();
            if (TableTreeView.Nodes.Count > 0)
            {
                var root = TableTreeView.Nodes[0];
                if (root.Nodes.Count == 0)
                {
                    MessageBox.Show("该工序暂无表格");
                    return;
                }
                foreach(TreeNode node in root.Nodes)
                {
                    if (node.Checked)
                    {
                        var model = node.Tag as TableModel;
                        sel.Add(model);
                    }
                }
            }
            if (sel.Count == 0)
            {
                MessageBox.Show("请选择工序表格");
                return;
            }

            var serial = Convert.ToInt32(Math.Floor(SerialNumber.Value));
            if (serial < 1)
            {
                MessageBox.Show("批次不能小于1");
                return;
            }
            var amount = Convert.ToInt32(Math.Floor(AmountNumeric.Value));
            if (amount < 1)
            {
                MessageBox.Show("数量不能小于1");
                return;
            }
            var model1 = new SelectInfoModel()
            {
                SerialNumber = serial,
                Amount = amount,
                SelectedTables = sel
            };

            _selectCallback.Invoke(model1);
        }

        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.TableTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.OkButton = new System.Windows.Forms.Button();
            this.SerialNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.AmountNumeric = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmountNumeric)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AmountNumeric);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Controls.Add(this.SerialNumber);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 447);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(799, 46);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(799, 447);
            this.panel2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TableTreeView);
            this.groupBox1.Location = new System.Drawing.Point(80, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(610, 381);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择工序表格";
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Process");
            // 
            // TableTreeView
            // 
            this.TableTreeView.AllowDrop = true;
            this.TableTreeView.CheckBoxes = true;
            this.TableTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.TableTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.TableTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.TableTreeView.HideSelection = false;
            this.TableTreeView.ImageIndex = 0;
            this.TableTreeView.ImageList = this.TreeViewNodeImageList;
            this.TableTreeView.Location = new System.Drawing.Point(138, 60);
            this.TableTreeView.Name = "TableTreeView";
            this.TableTreeView.SelectedImageIndex = 0;
            this.TableTreeView.Size = new System.Drawing.Size(335, 261);
            this.TableTreeView.TabIndex = 8;
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.AutoSize = true;
            this.OkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.OkButton.Location = new System.Drawing.Point(707, 6);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(87, 30);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "确 定";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // SerialNumber
            // 
            this.SerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SerialNumber.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SerialNumber.Location = new System.Drawing.Point(494, 8);
            this.SerialNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(85, 26);
            this.SerialNumber.TabIndex = 4;
            this.SerialNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(411, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "新建的批次：";
            // 
            // AmountNumeric
            // 
            this.AmountNumeric.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AmountNumeric.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AmountNumeric.Location = new System.Drawing.Point(633, 9);
            this.AmountNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.AmountNumeric.Name = "AmountNumeric";
            this.AmountNumeric.Size = new System.Drawing.Size(62, 26);
            this.AmountNumeric.TabIndex = 7;
            this.AmountNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(587, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "数量：";
            // 
            // CopyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(799, 493);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyForm";
            this.ShowIcon = false;
            this.Text = "复制批次";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SerialNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmountNumeric)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList TreeViewNodeImageList;
        private SyroRex.WinForm.UserControls.MyTreeView TableTreeView;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.NumericUpDown SerialNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown AmountNumeric;
        private System.Windows.Forms.Label label2;
    }
}
