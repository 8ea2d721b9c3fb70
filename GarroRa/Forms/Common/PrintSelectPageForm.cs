using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 选择要打印的表页：主表、报验单、原始记录各一列表页名（值为是否勾选）。
    /// 确认后三个属性给出勾选的表页名，按传入顺序。
    /// </summary>
    public class PrintSelectPageForm : DialogBase
    {
        private IContainer components = null;

        public PrintSelectPageForm(Dictionary<string, bool> mainTablePages, Dictionary<string, bool> bydPages, Dictionary<string, bool> originalRecordPages)
        {
            InitializeComponent();
            BindPages(MainTableListBox, mainTablePages);
            BindPages(BydListBox, bydPages);
            BindPages(OriginalRecordListBox, originalRecordPages);
        }

        /// <summary>
        /// 勾选的主表表页名
        /// </summary>
        public List<string> MainTableSelectedPageNames { get; private set; }

        /// <summary>
        /// 勾选的报验单表页名
        /// </summary>
        public List<string> BydSelectedPageNames { get; private set; }

        /// <summary>
        /// 勾选的原始记录表页名
        /// </summary>
        public List<string> OriginalRecordSelectedPageNames { get; private set; }

        private static void BindPages(CheckedListBox listBox, Dictionary<string, bool> pages)
        {
            foreach (var page in pages)
            {
                listBox.Items.Add(page.Key, page.Value);
            }
        }

        private static List<string> GetCheckedPages(CheckedListBox listBox)
        {
            var names = new List<string>();
            foreach (var item in listBox.CheckedItems)
            {
                names.Add((string)item);
            }
            return names;
        }

        protected override void EnterHandler()
        {
            MainTableSelectedPageNames = GetCheckedPages(MainTableListBox);
            BydSelectedPageNames = GetCheckedPages(BydListBox);
            OriginalRecordSelectedPageNames = GetCheckedPages(OriginalRecordListBox);
            base.EnterHandler();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
        }

        private void ReturnButton_Click(object sender, EventArgs e)
        {
            EscHandler();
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
            this.MainTableGroupBox = new GroupBox();
            this.MainTableListBox = new CheckedListBox();
            this.BydGroupBox = new GroupBox();
            this.BydListBox = new CheckedListBox();
            this.OriginalRecordGroupBox = new GroupBox();
            this.OriginalRecordListBox = new CheckedListBox();
            this.OkButton = new Button();
            this.ReturnButton = new Button();
            this.MainTableGroupBox.SuspendLayout();
            this.BydGroupBox.SuspendLayout();
            this.OriginalRecordGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTableGroupBox
            // 
            this.MainTableGroupBox.Controls.Add(this.MainTableListBox);
            this.MainTableGroupBox.Location = new Point(12, 12);
            this.MainTableGroupBox.Name = "MainTableGroupBox";
            this.MainTableGroupBox.Size = new Size(180, 300);
            this.MainTableGroupBox.TabIndex = 0;
            this.MainTableGroupBox.TabStop = false;
            this.MainTableGroupBox.Text = "主表";
            // 
            // MainTableListBox
            // 
            this.MainTableListBox.CheckOnClick = true;
            this.MainTableListBox.Dock = DockStyle.Fill;
            this.MainTableListBox.Name = "MainTableListBox";
            this.MainTableListBox.TabIndex = 0;
            // 
            // BydGroupBox
            // 
            this.BydGroupBox.Controls.Add(this.BydListBox);
            this.BydGroupBox.Location = new Point(204, 12);
            this.BydGroupBox.Name = "BydGroupBox";
            this.BydGroupBox.Size = new Size(180, 300);
            this.BydGroupBox.TabIndex = 1;
            this.BydGroupBox.TabStop = false;
            this.BydGroupBox.Text = "报验单";
            // 
            // BydListBox
            // 
            this.BydListBox.CheckOnClick = true;
            this.BydListBox.Dock = DockStyle.Fill;
            this.BydListBox.Name = "BydListBox";
            this.BydListBox.TabIndex = 0;
            // 
            // OriginalRecordGroupBox
            // 
            this.OriginalRecordGroupBox.Controls.Add(this.OriginalRecordListBox);
            this.OriginalRecordGroupBox.Location = new Point(396, 12);
            this.OriginalRecordGroupBox.Name = "OriginalRecordGroupBox";
            this.OriginalRecordGroupBox.Size = new Size(180, 300);
            this.OriginalRecordGroupBox.TabIndex = 2;
            this.OriginalRecordGroupBox.TabStop = false;
            this.OriginalRecordGroupBox.Text = "原始记录";
            // 
            // OriginalRecordListBox
            // 
            this.OriginalRecordListBox.CheckOnClick = true;
            this.OriginalRecordListBox.Dock = DockStyle.Fill;
            this.OriginalRecordListBox.Name = "OriginalRecordListBox";
            this.OriginalRecordListBox.TabIndex = 0;
            // 
            // OkButton
            // 
            this.OkButton.Location = new Point(396, 324);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(85, 30);
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = "确认";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // ReturnButton
            // 
            this.ReturnButton.Location = new Point(491, 324);
            this.ReturnButton.Name = "ReturnButton";
            this.ReturnButton.Size = new Size(85, 30);
            this.ReturnButton.TabIndex = 4;
            this.ReturnButton.Text = "取消";
            this.ReturnButton.UseVisualStyleBackColor = true;
            this.ReturnButton.Click += new EventHandler(this.ReturnButton_Click);
            // 
            // PrintSelectPageForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(588, 366);
            this.Controls.Add(this.MainTableGroupBox);
            this.Controls.Add(this.BydGroupBox);
            this.Controls.Add(this.OriginalRecordGroupBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReturnButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSelectPageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "选择打印表页";
            this.MainTableGroupBox.ResumeLayout(false);
            this.BydGroupBox.ResumeLayout(false);
            this.OriginalRecordGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private GroupBox MainTableGroupBox;
        private CheckedListBox MainTableListBox;
        private GroupBox BydGroupBox;
        private CheckedListBox BydListBox;
        private GroupBox OriginalRecordGroupBox;
        private CheckedListBox OriginalRecordListBox;
        private Button OkButton;
        private Button ReturnButton;
    }
}
