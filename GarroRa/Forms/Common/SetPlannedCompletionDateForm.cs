using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Commands.Apis.TablePackages;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 设置一个工序（表格包实例）的计划完成时间：打开时读取已有的日期，确定后保存；
    /// 不勾选日期即清除计划完成时间。
    /// </summary>
    public class SetPlannedCompletionDateForm : DialogBase
    {
        private readonly ICommandSender _commandSender;
        private readonly long _infoPackageId;

        private IContainer components = null;
        private Label DateLabel;
        private DateTimePicker PlannedCompletionDatePicker;
        private Panel ButtonPanel;
        private Button SubmitButton;
        private new Button CancelButton;

        public SetPlannedCompletionDateForm(ICommandSender commandSender, ILogFactory logFactory, long infoPackageId)
        {
            _commandSender = commandSender;
            _infoPackageId = infoPackageId;
            InitializeComponent();
        }

        private void SetPlannedCompletionDateForm_Shown(object sender, EventArgs e)
        {
            var date = _commandSender.SendAndGetResult<DateTime?, GetPlannedCompletionDateCommand>(new GetPlannedCompletionDateCommand
            {
                InfoPackageId = _infoPackageId
            }, m => m.ReturnPlannedCompletionDate);
            PlannedCompletionDatePicker.Checked = date.HasValue;
            if (date.HasValue)
            {
                PlannedCompletionDatePicker.Value = date.Value;
            }
        }

        protected override void EnterHandler()
        {
            DateTime? date = PlannedCompletionDatePicker.Checked ? PlannedCompletionDatePicker.Value.Date : (DateTime?)null;
            _commandSender.Send(new UpdatePlannedCompletionDateCommand
            {
                InfoPackageId = _infoPackageId,
                PlannedCompletionDate = date
            });
            base.EnterHandler();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            EnterHandler();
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
            this.DateLabel = new Label();
            this.PlannedCompletionDatePicker = new DateTimePicker();
            this.ButtonPanel = new Panel();
            this.SubmitButton = new Button();
            this.CancelButton = new Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DateLabel
            // 
            this.DateLabel.AutoSize = true;
            this.DateLabel.Location = new Point(12, 22);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Text = "计划完成时间：";
            // 
            // PlannedCompletionDatePicker
            // 
            this.PlannedCompletionDatePicker.Format = DateTimePickerFormat.Short;
            this.PlannedCompletionDatePicker.Location = new Point(108, 18);
            this.PlannedCompletionDatePicker.Name = "PlannedCompletionDatePicker";
            this.PlannedCompletionDatePicker.ShowCheckBox = true;
            this.PlannedCompletionDatePicker.Size = new Size(150, 21);
            this.PlannedCompletionDatePicker.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SubmitButton);
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(284, 44);
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(98, 9);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(80, 26);
            this.SubmitButton.TabIndex = 1;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Location = new Point(190, 9);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(80, 26);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // SetPlannedCompletionDateForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 104);
            this.Controls.Add(this.DateLabel);
            this.Controls.Add(this.PlannedCompletionDatePicker);
            this.Controls.Add(this.ButtonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetPlannedCompletionDateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置计划完成时间";
            this.Shown += new EventHandler(this.SetPlannedCompletionDateForm_Shown);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
