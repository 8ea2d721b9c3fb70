using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common.Package
{
    /// <summary>
    /// 工序表格的部位与表格选择：
    /// Copy 复制工序（勾选要复制的实例表格，输入新部位，可带报验单、原始记录）；
    /// Check 检查工序新增（勾选工序下新增、本工序实例中还没有的表格）。
    /// </summary>
    public class PartBuilderDialog4Package : DialogBase
    {
        public enum PackageHandleMode
        {
            Copy,
            Check
        }

        public class ResultModel
        {
            /// <summary>
            /// 输入的部位（Copy）
            /// </summary>
            public List<string> Parts { get; set; }

            /// <summary>
            /// 勾选的本工序实例表格（Copy）
            /// </summary>
            public List<InfoPackageModel.ItemModel> PackageCheckedItemFinishedTables { get; set; }

            /// <summary>
            /// 勾选的新增工序表格（Check）
            /// </summary>
            public List<TablePackageItemModel> PackageCheckedItemTables { get; set; }

            public bool IsCopyBy { get; set; }

            public bool IsCopyYs { get; set; }
        }

        private readonly PackageHandleMode _mode;
        private readonly TablePackageModel _tablePackage;
        private readonly XFunc<List<string>, List<string>> _getExistsPartsFunc;

        private IContainer components = null;
        private Label TableLabel;
        private CheckedListBox TableCheckedListBox;
        private Label PartLabel;
        private TextBox PartTextBox;
        private CheckBox chkCopyBy;
        private CheckBox chkCopyYs;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        /// <summary>
        /// packageItems are the template tables of the process now; package is the process instance
        /// being copied or checked and partName its part. getExistsPartsFunc gets the typed parts and
        /// returns those already used by the same table package, which are refused.
        /// </summary>
        public PartBuilderDialog4Package(PackageHandleMode mode, TablePackageModel tablePackage, List<UniteMbNodeModel> packageItems,
            InfoPackageModel package, string partName, XFunc<List<string>, List<string>> getExistsPartsFunc)
        {
            _mode = mode;
            _tablePackage = tablePackage;
            _getExistsPartsFunc = getExistsPartsFunc;
            InitializeComponent();

            if (mode == PackageHandleMode.Copy)
            {
                // Every table of the instance is offered, checked, under the title its tree node shows.
                foreach (var item in package.Items ?? new List<InfoPackageModel.ItemModel>())
                {
                    TableCheckedListBox.Items.Add(new ListItem(item.NodeTitle, item), true);
                }
                PartTextBox.Text = partName;
            }
            else
            {
                // Only the process tables that no table of the instance is made from are offered.
                foreach (var mbNode in packageItems ?? new List<UniteMbNodeModel>())
                {
                    if (package.Items?.Exists(m => m.MbNodeId == mbNode.Id) == true)
                    {
                        continue;
                    }
                    TableCheckedListBox.Items.Add(new ListItem(mbNode.Title, mbNode), true);
                }
                PartLabel.Text = "部位：" + partName;
                PartTextBox.Visible = false;
                chkCopyBy.Visible = false;
                chkCopyYs.Visible = false;
            }
        }

        public ResultModel ReturnResult { get; private set; }

        protected override bool HandleEnterKey => false;

        private class ListItem
        {
            public ListItem(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; }

            public object Value { get; }

            public override string ToString()
            {
                return Text;
            }
        }

        private void Submit()
        {
            if (TableCheckedListBox.CheckedItems.Count == 0)
            {
                MessageBoxDialog.Show(this, "请勾选表格", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            var result = new ResultModel();
            if (_mode == PackageHandleMode.Copy)
            {
                var lines = new List<string>(PartTextBox.Text.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                var parts = lines.Mapping(m => StringUtils.ClearSpaceAndMore(m))?.FindAll(m => !string.IsNullOrEmpty(m));
                if ((parts?.Count ?? 0) == 0)
                {
                    MessageBoxDialog.Show(this, "部位不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    PartTextBox.Focus();
                    return;
                }
                var existsParts = _getExistsPartsFunc?.Invoke(parts);
                if (existsParts?.Count > 0)
                {
                    MessageBoxDialog.Show(this, "部位已存在：" + string.Join("、", existsParts), "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    PartTextBox.Focus();
                    return;
                }
                result.Parts = parts;
                result.PackageCheckedItemFinishedTables = new List<InfoPackageModel.ItemModel>();
                foreach (ListItem item in TableCheckedListBox.CheckedItems)
                {
                    result.PackageCheckedItemFinishedTables.Add((InfoPackageModel.ItemModel)item.Value);
                }
                result.IsCopyBy = chkCopyBy.Checked;
                result.IsCopyYs = chkCopyYs.Checked;
            }
            else
            {
                result.PackageCheckedItemTables = new List<TablePackageItemModel>();
                foreach (ListItem item in TableCheckedListBox.CheckedItems)
                {
                    var mbNode = (UniteMbNodeModel)item.Value;
                    // The folder a table goes into is the one the table package names for it.
                    var packageItem = _tablePackage?.Items?.Find(m => m.MbNodeId == mbNode.Id && m.OfficialMb == mbNode.OfficialMb);
                    result.PackageCheckedItemTables.Add(new TablePackageItemModel
                    {
                        OfficialMb = mbNode.OfficialMb,
                        MbNodeId = mbNode.Id,
                        MbFolderName = packageItem?.MbFolderName
                    });
                }
            }

            ReturnResult = result;
            this.DialogResult = DialogResult.OK;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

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
            this.TableLabel = new Label();
            this.TableCheckedListBox = new CheckedListBox();
            this.PartLabel = new Label();
            this.PartTextBox = new TextBox();
            this.chkCopyBy = new CheckBox();
            this.chkCopyYs = new CheckBox();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLabel
            // 
            this.TableLabel.AutoSize = true;
            this.TableLabel.Location = new Point(12, 12);
            this.TableLabel.Name = "TableLabel";
            this.TableLabel.Text = "表格：";
            // 
            // TableCheckedListBox
            // 
            this.TableCheckedListBox.CheckOnClick = true;
            this.TableCheckedListBox.Location = new Point(12, 32);
            this.TableCheckedListBox.Name = "TableCheckedListBox";
            this.TableCheckedListBox.Size = new Size(400, 180);
            this.TableCheckedListBox.TabIndex = 0;
            // 
            // PartLabel
            // 
            this.PartLabel.AutoSize = true;
            this.PartLabel.Location = new Point(12, 222);
            this.PartLabel.Name = "PartLabel";
            this.PartLabel.Text = "部位（每行一个）：";
            // 
            // PartTextBox
            // 
            this.PartTextBox.AcceptsReturn = true;
            this.PartTextBox.Location = new Point(12, 242);
            this.PartTextBox.Multiline = true;
            this.PartTextBox.Name = "PartTextBox";
            this.PartTextBox.ScrollBars = ScrollBars.Vertical;
            this.PartTextBox.Size = new Size(400, 120);
            this.PartTextBox.TabIndex = 1;
            // 
            // chkCopyBy
            // 
            this.chkCopyBy.AutoSize = true;
            this.chkCopyBy.Checked = true;
            this.chkCopyBy.Location = new Point(12, 372);
            this.chkCopyBy.Name = "chkCopyBy";
            this.chkCopyBy.TabIndex = 2;
            this.chkCopyBy.Text = "复制报验单";
            // 
            // chkCopyYs
            // 
            this.chkCopyYs.AutoSize = true;
            this.chkCopyYs.Location = new Point(130, 372);
            this.chkCopyYs.Name = "chkCopyYs";
            this.chkCopyYs.TabIndex = 3;
            this.chkCopyYs.Text = "复制原始记录";
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(424, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(238, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 4;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(330, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 5;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // PartBuilderDialog4Package
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 444);
            this.Controls.Add(this.TableLabel);
            this.Controls.Add(this.TableCheckedListBox);
            this.Controls.Add(this.PartLabel);
            this.Controls.Add(this.PartTextBox);
            this.Controls.Add(this.chkCopyBy);
            this.Controls.Add(this.chkCopyYs);
            this.Controls.Add(this.ButtonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartBuilderDialog4Package";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "工序表格";
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
