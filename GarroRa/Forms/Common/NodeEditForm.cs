using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using GarroRa.Models;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 编辑模板节点的类型、标题、表名和表号
    /// </summary>
    internal class NodeEditForm : DialogBase
    {
        private IContainer components = null;

        public class DataModel
        {
            public MbNodeType NodeType { get; set; }

            public string Title { get; set; }

            public string TableName { get; set; }

            public string TableNumber { get; set; }
        }

        public DataModel Data { get; private set; }

        private Action<DataModel> _validationAction;

        public NodeEditForm(NodeEditForm.DataModel data, Action<DataModel> validationAction)
        {
            this.InitializeComponent();
            foreach (MbNodeType nodeType in Enum.GetValues(typeof(MbNodeType)))
            {
                var index = this.NodeTypeComboBox.Items.Add(new ComboBoxItem<MbNodeType>(nodeType, EnumUtils.GetDisplay(nodeType)));
                if (nodeType == data.NodeType)
                {
                    this.NodeTypeComboBox.SelectedIndex = index;
                }
            }
            this.TitleTextBox.Text = data.Title;
            this.TableNameTextBox.Text = data.TableName;
            this.TableNumberTextBox.Text = data.TableNumber;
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
                NodeType = ((ComboBoxItem<MbNodeType>)this.NodeTypeComboBox.SelectedItem).Tag,
                Title = this.TitleTextBox.Text,
                TableName = this.TableNameTextBox.Text,
                TableNumber = this.TableNumberTextBox.Text,
            };

            this._validationAction?.Invoke(data);

            Data = data;
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.NodeTypeLabel = new Label();
            this.NodeTypeComboBox = new ComboBox();
            this.NodeTitleLabel = new Label();
            this.TitleTextBox = new TextBox();
            this.TableNameLabel = new Label();
            this.TableNameTextBox = new TextBox();
            this.TableNumberLabel = new Label();
            this.TableNumberTextBox = new TextBox();
            this.SubmitButton = new Button();
            this.SuspendLayout();
            // 
            // NodeTypeLabel
            // 
            this.NodeTypeLabel.AutoSize = true;
            this.NodeTypeLabel.Location = new Point(23, 15);
            this.NodeTypeLabel.Name = "NodeTypeLabel";
            this.NodeTypeLabel.Size = new Size(53, 12);
            this.NodeTypeLabel.Text = "节点类型";
            // 
            // NodeTypeComboBox
            // 
            this.NodeTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.NodeTypeComboBox.Location = new Point(91, 12);
            this.NodeTypeComboBox.Name = "NodeTypeComboBox";
            this.NodeTypeComboBox.Size = new Size(233, 20);
            this.NodeTypeComboBox.TabIndex = 0;
            // 
            // NodeTitleLabel
            // 
            this.NodeTitleLabel.AutoSize = true;
            this.NodeTitleLabel.Location = new Point(23, 48);
            this.NodeTitleLabel.Name = "NodeTitleLabel";
            this.NodeTitleLabel.Size = new Size(53, 12);
            this.NodeTitleLabel.Text = "节点标题";
            // 
            // TitleTextBox
            // 
            this.TitleTextBox.Location = new Point(91, 45);
            this.TitleTextBox.MaxLength = 100;
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new Size(233, 21);
            this.TitleTextBox.TabIndex = 1;
            // 
            // TableNameLabel
            // 
            this.TableNameLabel.AutoSize = true;
            this.TableNameLabel.Location = new Point(23, 81);
            this.TableNameLabel.Name = "TableNameLabel";
            this.TableNameLabel.Size = new Size(53, 12);
            this.TableNameLabel.Text = "表格名称";
            // 
            // TableNameTextBox
            // 
            this.TableNameTextBox.Location = new Point(91, 78);
            this.TableNameTextBox.MaxLength = 100;
            this.TableNameTextBox.Name = "TableNameTextBox";
            this.TableNameTextBox.Size = new Size(233, 21);
            this.TableNameTextBox.TabIndex = 2;
            // 
            // TableNumberLabel
            // 
            this.TableNumberLabel.AutoSize = true;
            this.TableNumberLabel.Location = new Point(23, 114);
            this.TableNumberLabel.Name = "TableNumberLabel";
            this.TableNumberLabel.Size = new Size(53, 12);
            this.TableNumberLabel.Text = "表格编号";
            // 
            // TableNumberTextBox
            // 
            this.TableNumberTextBox.Location = new Point(91, 111);
            this.TableNumberTextBox.MaxLength = 100;
            this.TableNumberTextBox.Name = "TableNumberTextBox";
            this.TableNumberTextBox.Size = new Size(233, 21);
            this.TableNumberTextBox.TabIndex = 3;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(135, 150);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(81, 25);
            this.SubmitButton.TabIndex = 4;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // NodeEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(351, 190);
            this.Controls.Add(this.NodeTypeLabel);
            this.Controls.Add(this.NodeTypeComboBox);
            this.Controls.Add(this.NodeTitleLabel);
            this.Controls.Add(this.TitleTextBox);
            this.Controls.Add(this.TableNameLabel);
            this.Controls.Add(this.TableNameTextBox);
            this.Controls.Add(this.TableNumberLabel);
            this.Controls.Add(this.TableNumberTextBox);
            this.Controls.Add(this.SubmitButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NodeEditForm";
            this.ShowIcon = false;
            this.Text = "表格属性";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label NodeTypeLabel;
        private ComboBox NodeTypeComboBox;
        private Label NodeTitleLabel;
        private TextBox TitleTextBox;
        private Label TableNameLabel;
        private TextBox TableNameTextBox;
        private Label TableNumberLabel;
        private TextBox TableNumberTextBox;
        private Button SubmitButton;
    }
}
