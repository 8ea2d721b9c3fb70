/*
 * Shows a caller-supplied tip in a small fixed dialog with a buy button and a cancel button. Both
 * buttons reuse the base keyboard paths: the buy button goes through EnterHandler, which sends a
 * ShowBuyWindowCommand on the command bus, and cancel goes through EscHandler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Commands2.Commons;
using SyroRex;
using SyroRex.Bus;
using SyroRex.WinForm.Dialogs;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Forms.Common
{
    public class CannotPrintTipsDialog : DialogBase
    {
        private Panel ButtonPanel;
        private Button CancelButton;
        private Button OkButton;
        private Label TextLabel;
        private IContainer components = null;

        public CannotPrintTipsDialog(string tipsText)
        {
            // Must run before the label is set, because it creates TextLabel; the designer's label
            // text is only a default that the next line overwrites.
            InitializeComponent();
            TextLabel.Text = tipsText;
            // Centres the dialog over its owner when it is shown with a parent window.
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The base handling runs first. The purchase window is then requested through the
        /// ICommandSender resolved from the app container.
        /// </summary>
        protected override void EnterHandler()
        {
            base.EnterHandler();
            var commandSender = AppContext.Container.GetObject<ICommandSender>();
            commandSender.Send(new ShowBuyWindowCommand());
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The button takes the same path as the Enter key.
            EnterHandler();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel takes the same path as the Esc key.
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
            this.ButtonPanel = new Panel();
            this.CancelButton = new Button();
            this.OkButton = new Button();
            this.TextLabel = new Label();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.BackColor = SystemColors.Control;
            this.ButtonPanel.Controls.Add(this.CancelButton);
            this.ButtonPanel.Controls.Add(this.OkButton);
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Location = new Point(0, 106);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new Size(406, 50);
            this.ButtonPanel.TabIndex = 5;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelButton.Location = new Point(217, 10);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(100, 30);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkButton.Location = new Point(81, 10);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(100, 30);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "我要购买";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // TextLabel
            // 
            this.TextLabel.Dock = DockStyle.Top;
            this.TextLabel.Font = new Font("宋体", 13F);
            this.TextLabel.Location = new Point(0, 0);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new Size(406, 98);
            this.TextLabel.TabIndex = 6;
            this.TextLabel.Text = "试用期间不能打印!";
            this.TextLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // CannotPrintTipsDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(406, 156);
            this.Controls.Add(this.ButtonPanel);
            this.Controls.Add(this.TextLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CannotPrintTipsDialog";
            this.ShowIcon = false;
            this.Text = "温馨提示";
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
