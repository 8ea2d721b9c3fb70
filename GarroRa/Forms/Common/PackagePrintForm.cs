using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using GarroRa.Commands2.Stations;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 打印工序表格：勾选工序下的表格，选择打印主表、报验单、原始记录，打印到选定的打印机。
    /// 试用或过期时与其它打印入口一样不能打印。
    /// </summary>
    public class PackagePrintForm : DialogBase
    {
        public class NodeModel
        {
            public string Title { get; set; }

            /// <summary>
            /// 主表内容，打印时才取
            /// </summary>
            public XFunc<byte[]> GetTableCellFunc { get; set; }

            /// <summary>
            /// 原始记录内容；null 表示没有原始记录
            /// </summary>
            public XFunc<byte[]> GetYuanCellFunc { get; set; }

            /// <summary>
            /// 报验单内容；null 表示没有报验单
            /// </summary>
            public XFunc<byte[]> GetBaoCellFunc { get; set; }
        }

        private readonly ICommandSender _commandSender;

        private IContainer components = null;
        private CheckedListBox NodeCheckedListBox;
        private CheckBox BaoTableCheckBox;
        private CheckBox PrimaryTableCheckBox;
        private CheckBox YuanTableCheckBox;
        private Label PrinterLabel;
        private ComboBox PrinterComboBox;
        private Label AmountLabel;
        private NumericUpDown AmountNumericUpDown;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        public PackagePrintForm(List<NodeModel> nodes, ICommandSender commandSender)
        {
            _commandSender = commandSender;
            InitializeComponent();
            foreach (var node in nodes)
            {
                NodeCheckedListBox.Items.Add(new NodeItem(node), true);
            }
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                PrinterComboBox.Items.Add(printer);
            }
            // The system default printer is preselected when it is in the list.
            var defaultPrinter = new PrinterSettings().PrinterName;
            if (PrinterComboBox.Items.Contains(defaultPrinter))
            {
                PrinterComboBox.SelectedItem = defaultPrinter;
            }
        }

        protected override bool HandleEnterKey => false;

        private class NodeItem
        {
            public NodeItem(NodeModel node)
            {
                Node = node;
            }

            public NodeModel Node { get; }

            public override string ToString()
            {
                return Node.Title;
            }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
            if (state.IsNotLocalAndTrialOrExpired)
            {
                string tips = state.IsTrialPackage ? "试用期间" : "软件过期";
                new CannotPrintTipsDialog(tips + "不能打印!").ShowDialog(this);
                return;
            }
            if (NodeCheckedListBox.CheckedItems.Count == 0)
            {
                MessageBoxDialog.Show(this, "请勾选要打印的表格", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            if (PrinterComboBox.SelectedItem == null)
            {
                MessageBoxDialog.Show(this, "请选择打印机", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            var printerName = (string)PrinterComboBox.SelectedItem;
            var amount = Convert.ToInt32(AmountNumericUpDown.Value);
            foreach (NodeItem item in NodeCheckedListBox.CheckedItems)
            {
                // Each table prints in the order report, main table, original record.
                if (BaoTableCheckBox.Checked && item.Node.GetBaoCellFunc != null)
                {
                    Print(item.Node.GetBaoCellFunc(), printerName, amount);
                }
                if (PrimaryTableCheckBox.Checked && item.Node.GetTableCellFunc != null)
                {
                    Print(item.Node.GetTableCellFunc(), printerName, amount);
                }
                if (YuanTableCheckBox.Checked && item.Node.GetYuanCellFunc != null)
                {
                    Print(item.Node.GetYuanCellFunc(), printerName, amount);
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Prints every sheet of the content; the signature notes are cleared from the printed copy.
        /// </summary>
        private void Print(byte[] content, string printerName, int amount)
        {
            if (content == null)
            {
                return;
            }
            var cell = CellUtils.GetCell(content);
            try
            {
                SkUtils.ClearCellSkInfo(cell);
                CellUtils.PrintAllSheet(cell, false, amount, printerName);
            }
            finally
            {
                CellUtils.Release(cell);
            }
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
            this.NodeCheckedListBox = new CheckedListBox();
            this.BaoTableCheckBox = new CheckBox();
            this.PrimaryTableCheckBox = new CheckBox();
            this.YuanTableCheckBox = new CheckBox();
            this.PrinterLabel = new Label();
            this.PrinterComboBox = new ComboBox();
            this.AmountLabel = new Label();
            this.AmountNumericUpDown = new NumericUpDown();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            ((ISupportInitialize)(this.AmountNumericUpDown)).BeginInit();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NodeCheckedListBox
            // 
            this.NodeCheckedListBox.CheckOnClick = true;
            this.NodeCheckedListBox.Location = new Point(12, 12);
            this.NodeCheckedListBox.Name = "NodeCheckedListBox";
            this.NodeCheckedListBox.Size = new Size(420, 244);
            this.NodeCheckedListBox.TabIndex = 0;
            // 
            // BaoTableCheckBox
            // 
            this.BaoTableCheckBox.AutoSize = true;
            this.BaoTableCheckBox.Location = new Point(12, 266);
            this.BaoTableCheckBox.Name = "BaoTableCheckBox";
            this.BaoTableCheckBox.TabIndex = 1;
            this.BaoTableCheckBox.Text = "报验单";
            // 
            // PrimaryTableCheckBox
            // 
            this.PrimaryTableCheckBox.AutoSize = true;
            this.PrimaryTableCheckBox.Checked = true;
            this.PrimaryTableCheckBox.Location = new Point(100, 266);
            this.PrimaryTableCheckBox.Name = "PrimaryTableCheckBox";
            this.PrimaryTableCheckBox.TabIndex = 2;
            this.PrimaryTableCheckBox.Text = "主表";
            // 
            // YuanTableCheckBox
            // 
            this.YuanTableCheckBox.AutoSize = true;
            this.YuanTableCheckBox.Location = new Point(180, 266);
            this.YuanTableCheckBox.Name = "YuanTableCheckBox";
            this.YuanTableCheckBox.TabIndex = 3;
            this.YuanTableCheckBox.Text = "原始记录";
            // 
            // PrinterLabel
            // 
            this.PrinterLabel.AutoSize = true;
            this.PrinterLabel.Location = new Point(12, 300);
            this.PrinterLabel.Name = "PrinterLabel";
            this.PrinterLabel.Text = "打印机：";
            // 
            // PrinterComboBox
            // 
            this.PrinterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PrinterComboBox.Location = new Point(70, 296);
            this.PrinterComboBox.Name = "PrinterComboBox";
            this.PrinterComboBox.Size = new Size(220, 20);
            this.PrinterComboBox.TabIndex = 4;
            // 
            // AmountLabel
            // 
            this.AmountLabel.AutoSize = true;
            this.AmountLabel.Location = new Point(300, 300);
            this.AmountLabel.Name = "AmountLabel";
            this.AmountLabel.Text = "份数：";
            // 
            // AmountNumericUpDown
            // 
            this.AmountNumericUpDown.Location = new Point(346, 296);
            this.AmountNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.AmountNumericUpDown.Name = "AmountNumericUpDown";
            this.AmountNumericUpDown.Size = new Size(86, 21);
            this.AmountNumericUpDown.TabIndex = 5;
            this.AmountNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(444, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(258, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 6;
            this.SubmitButton.Text = "打印";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(350, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 7;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // PackagePrintForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(444, 376);
            this.Controls.Add(this.NodeCheckedListBox);
            this.Controls.Add(this.BaoTableCheckBox);
            this.Controls.Add(this.PrimaryTableCheckBox);
            this.Controls.Add(this.YuanTableCheckBox);
            this.Controls.Add(this.PrinterLabel);
            this.Controls.Add(this.PrinterComboBox);
            this.Controls.Add(this.AmountLabel);
            this.Controls.Add(this.AmountNumericUpDown);
            this.Controls.Add(this.ButtonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PackagePrintForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "打印工序表格";
            ((ISupportInitialize)(this.AmountNumericUpDown)).EndInit();
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
