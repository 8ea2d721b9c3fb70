using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex;
using SyroRex.WinForm.Dialogs;

namespace GarroRa.Forms.Common
{
    internal class NodeEditForm2 : DialogBase
    {
        private System.ComponentModel.IContainer components = null;

        public class DataModel
        {
            public string Title { get; set; }
        }

        public DataModel Data { get; private set; }

        public NodeEditForm2(NodeEditForm2.DataModel data, Action<DataModel> validationAction)
        {
            this.InitializeComponent();
            this.TitleTextBox.Text = data.Title;
            this._validationAction = validationAction;
        }

        public NodeEditForm2(Action<DataModel> validationAction)
        {
            this.InitializeComponent();
            this._validationAction = validationAction;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.EnterHandler();
        }

        protected override void EnterHandler()
        {
            var data = new DataModel
            {
                Title = this.TitleTextBox.Text,
            };

            this._validationAction?.Invoke(data);

            Data = data;
            this.DialogResult = DialogResult.OK;
        }

        private Action<DataModel> _validationAction;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.NodeTypeLabel = new System.Windows.Forms.Label();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.NodeTitleLabel = new System.Windows.Forms.Label();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.NodeTypeTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // NodeTypeLabel
            //
            this.NodeTypeLabel.AutoSize = true;
            this.NodeTypeLabel.Location = new System.Drawing.Point(23, 15);
            this.NodeTypeLabel.Name = "NodeTypeLabel";
            this.NodeTypeLabel.Size = new System.Drawing.Size(53, 12);
            this.NodeTypeLabel.TabIndex = 40;
            this.NodeTypeLabel.Text = "节点类型";
            //
            // SubmitButton
            //
            this.SubmitButton.Location = new System.Drawing.Point(120, 90);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(81, 25);
            this.SubmitButton.TabIndex = 5;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            //
            // NodeTitleLabel
            //
            this.NodeTitleLabel.AutoSize = true;
            this.NodeTitleLabel.Location = new System.Drawing.Point(23, 48);
            this.NodeTitleLabel.Name = "NodeTitleLabel";
            this.NodeTitleLabel.Size = new System.Drawing.Size(53, 12);
            this.NodeTitleLabel.TabIndex = 42;
            this.NodeTitleLabel.Text = "节点标题";
            //
            // TitleTextBox
            //
            this.TitleTextBox.Location = new System.Drawing.Point(91, 45);
            this.TitleTextBox.MaxLength = 100;
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new System.Drawing.Size(233, 21);
            this.TitleTextBox.TabIndex = 1;
            //
            // NodeTypeTextBox
            //
            this.NodeTypeTextBox.Location = new System.Drawing.Point(91, 12);
            this.NodeTypeTextBox.Name = "NodeTypeTextBox";
            this.NodeTypeTextBox.ReadOnly = true;
            this.NodeTypeTextBox.Size = new System.Drawing.Size(233, 21);
            this.NodeTypeTextBox.TabIndex = 4;
            this.NodeTypeTextBox.Text = "施";
            //
            // NodeEditForm2
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 130);
            this.Controls.Add(this.NodeTypeLabel);
            this.Controls.Add(this.NodeTypeTextBox);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.NodeTitleLabel);
            this.Controls.Add(this.TitleTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NodeEditForm2";
            this.ShowIcon = false;
            this.Text = "表格属性";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label NodeTypeLabel;
        private Button SubmitButton;
        private Label NodeTitleLabel;
        private TextBox TitleTextBox;
        private TextBox NodeTypeTextBox;
    }
}
