using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    partial class JianGDSettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds one "label, read-only box, 获取 link" line of the position group.
        /// </summary>
        private void AddPositionLine(int index, string text, TextBox textBox, LinkLabel linkLabel, LinkLabelLinkClickedEventHandler handler)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Location = new Point(8 + (index % 4) * 200, 10 + (index / 4) * 28);
            label.Text = text;
            textBox.Location = new Point(90 + (index % 4) * 200, 6 + (index / 4) * 28);
            textBox.ReadOnly = true;
            textBox.Size = new Size(60, 21);
            linkLabel.AutoSize = true;
            linkLabel.LinkColor = Color.DodgerBlue;
            linkLabel.Location = new Point(155 + (index % 4) * 200, 10 + (index / 4) * 28);
            linkLabel.Text = "获取";
            linkLabel.LinkClicked += handler;
            this.PositionPanel.Controls.Add(label);
            this.PositionPanel.Controls.Add(textBox);
            this.PositionPanel.Controls.Add(linkLabel);
        }

        private void InitializeComponent()
        {
            this.TopPanel = new Panel();
            this.SaveButton = new Button();
            this.ClearButton = new Button();
            this.PartManagerButton = new Button();
            this.FormulaVariablesButton = new Button();
            this.DataPanel = new Panel();
            this.PositionPanel = new Panel();
            this.CapacityPositionTextBox = new TextBox();
            this.GetCapacityLinkLabel = new LinkLabel();
            this.TotalColumnTextBox = new TextBox();
            this.GetTotalColumnLinkLabel = new LinkLabel();
            this.MinCheckAmountColumnTextBox = new TextBox();
            this.GetMinCheckAmountColumnLinkLabel = new LinkLabel();
            this.CheckAmountColumnTextBox = new TextBox();
            this.GetCheckAmountColumnLinkLabel = new LinkLabel();
            this.RecordColumnTextBox = new TextBox();
            this.GetRecordColumnLinkLabel = new LinkLabel();
            this.ResultColumnTextBox = new TextBox();
            this.GetResultColumnLinkLabel = new LinkLabel();
            this.PassAmountColumnTextBox = new TextBox();
            this.GetPassAmountColumnLinkLabel = new LinkLabel();
            this.PartLabel = new Label();
            this.PartComboBox = new ComboBox();
            this.ProjectGridView = new DataGridView();
            this.ProjectGridView_IsPrimary = new DataGridViewTextBoxColumn();
            this.ProjectGridView_Name = new DataGridViewTextBoxColumn();
            this.ProjectGridView_Number = new DataGridViewTextBoxColumn();
            this.ProjectGridView_TotalSetting = new DataGridViewTextBoxColumn();
            this.ProjectGridView_CheckAmountSetting = new DataGridViewTextBoxColumn();
            this.ProjectGridView_RandomSetting = new DataGridViewTextBoxColumn();
            this.ProjectGridView_Formula = new DataGridViewTextBoxColumn();
            this.BottomPanel = new Panel();
            this.AddPrimaryProjectsLinkLabel = new LinkLabel();
            this.AddCommonProjectsLinkLabel = new LinkLabel();
            this.DeleteProjectsLinkLabel = new LinkLabel();
            this.TopPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            this.PositionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).BeginInit();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.ClearButton);
            this.TopPanel.Controls.Add(this.PartManagerButton);
            this.TopPanel.Controls.Add(this.FormulaVariablesButton);
            this.TopPanel.Dock = DockStyle.Top;
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new Size(800, 32);
            // 
            // PartManagerButton
            // 
            this.PartManagerButton.Location = new Point(5, 4);
            this.PartManagerButton.Name = "PartManagerButton";
            this.PartManagerButton.Size = new Size(80, 23);
            this.PartManagerButton.Text = "部位管理";
            this.PartManagerButton.Click += new System.EventHandler(this.PartManagerButton_Click);
            // 
            // FormulaVariablesButton
            // 
            this.FormulaVariablesButton.Location = new Point(90, 4);
            this.FormulaVariablesButton.Name = "FormulaVariablesButton";
            this.FormulaVariablesButton.Size = new Size(80, 23);
            this.FormulaVariablesButton.Text = "公式变量";
            this.FormulaVariablesButton.Click += new System.EventHandler(this.FormulaVariablesButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ClearButton.Location = new Point(635, 4);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new Size(75, 23);
            this.ClearButton.Text = "清除设置";
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SaveButton.BackColor = Color.FromArgb(37, 146, 224);
            this.SaveButton.FlatStyle = FlatStyle.Popup;
            this.SaveButton.ForeColor = Color.White;
            this.SaveButton.Location = new Point(717, 4);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(75, 23);
            this.SaveButton.Text = "保存设置";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // PositionPanel
            // 
            this.PositionPanel.Dock = DockStyle.Top;
            this.PositionPanel.Name = "PositionPanel";
            this.PositionPanel.Size = new Size(800, 62);
            this.AddPositionLine(0, "容量位置", this.CapacityPositionTextBox, this.GetCapacityLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetCapacityLinkLabel_LinkClicked));
            this.AddPositionLine(1, "样本总量列", this.TotalColumnTextBox, this.GetTotalColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetColumnLinkLabel_LinkClicked));
            this.AddPositionLine(2, "最小抽样列", this.MinCheckAmountColumnTextBox, this.GetMinCheckAmountColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetColumnLinkLabel_LinkClicked));
            this.AddPositionLine(3, "抽样数量列", this.CheckAmountColumnTextBox, this.GetCheckAmountColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetColumnLinkLabel_LinkClicked));
            this.AddPositionLine(4, "检查记录列", this.RecordColumnTextBox, this.GetRecordColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetRecordColumnLinkLabel_LinkClicked));
            this.AddPositionLine(5, "检查结果列", this.ResultColumnTextBox, this.GetResultColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetColumnLinkLabel_LinkClicked));
            this.AddPositionLine(6, "合格数列", this.PassAmountColumnTextBox, this.GetPassAmountColumnLinkLabel, new LinkLabelLinkClickedEventHandler(this.GetColumnLinkLabel_LinkClicked));
            // 
            // PartLabel
            // 
            this.PartLabel.AutoSize = true;
            this.PartLabel.Location = new Point(608, 38);
            this.PartLabel.Text = "部位";
            this.PositionPanel.Controls.Add(this.PartLabel);
            // 
            // PartComboBox
            // 
            this.PartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PartComboBox.FormattingEnabled = true;
            this.PartComboBox.Location = new Point(640, 34);
            this.PartComboBox.Name = "PartComboBox";
            this.PartComboBox.Size = new Size(150, 20);
            this.PartComboBox.Format += new ListControlConvertEventHandler(this.PartComboBox_Format);
            this.PartComboBox.SelectedIndexChanged += new System.EventHandler(this.PartComboBox_SelectedIndexChanged);
            this.PositionPanel.Controls.Add(this.PartComboBox);
            // 
            // ProjectGridView
            // 
            this.ProjectGridView.AllowUserToAddRows = false;
            this.ProjectGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ProjectGridView.BackgroundColor = Color.White;
            this.ProjectGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.ProjectGridView_IsPrimary,
                this.ProjectGridView_Name,
                this.ProjectGridView_Number,
                this.ProjectGridView_TotalSetting,
                this.ProjectGridView_CheckAmountSetting,
                this.ProjectGridView_RandomSetting,
                this.ProjectGridView_Formula});
            this.ProjectGridView.Dock = DockStyle.Fill;
            this.ProjectGridView.Name = "ProjectGridView";
            this.ProjectGridView.RowHeadersVisible = false;
            this.ProjectGridView.RowTemplate.Height = 24;
            this.ProjectGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.ProjectGridView_CellFormatting);
            this.ProjectGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.ProjectGridView_CellMouseDoubleClick);
            this.ProjectGridView.KeyDown += new KeyEventHandler(this.ProjectGridView_KeyDown);
            this.ProjectGridView_IsPrimary.FillWeight = 60F;
            this.ProjectGridView_IsPrimary.HeaderText = "类型";
            this.ProjectGridView_IsPrimary.Name = "ProjectGridView_IsPrimary";
            this.ProjectGridView_IsPrimary.ReadOnly = true;
            this.ProjectGridView_Name.DataPropertyName = "Name";
            this.ProjectGridView_Name.FillWeight = 160F;
            this.ProjectGridView_Name.HeaderText = "项目名称";
            this.ProjectGridView_Name.Name = "ProjectGridView_Name";
            this.ProjectGridView_Number.DataPropertyName = "Number";
            this.ProjectGridView_Number.FillWeight = 60F;
            this.ProjectGridView_Number.HeaderText = "编号";
            this.ProjectGridView_Number.Name = "ProjectGridView_Number";
            this.ProjectGridView_TotalSetting.HeaderText = "样本总量";
            this.ProjectGridView_TotalSetting.Name = "ProjectGridView_TotalSetting";
            this.ProjectGridView_TotalSetting.ReadOnly = true;
            this.ProjectGridView_CheckAmountSetting.HeaderText = "抽样数量";
            this.ProjectGridView_CheckAmountSetting.Name = "ProjectGridView_CheckAmountSetting";
            this.ProjectGridView_CheckAmountSetting.ReadOnly = true;
            this.ProjectGridView_RandomSetting.HeaderText = "随机数";
            this.ProjectGridView_RandomSetting.Name = "ProjectGridView_RandomSetting";
            this.ProjectGridView_RandomSetting.ReadOnly = true;
            this.ProjectGridView_Formula.FillWeight = 120F;
            this.ProjectGridView_Formula.HeaderText = "范围公式";
            this.ProjectGridView_Formula.Name = "ProjectGridView_Formula";
            this.ProjectGridView_Formula.ReadOnly = true;
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.AddPrimaryProjectsLinkLabel);
            this.BottomPanel.Controls.Add(this.AddCommonProjectsLinkLabel);
            this.BottomPanel.Controls.Add(this.DeleteProjectsLinkLabel);
            this.BottomPanel.Dock = DockStyle.Bottom;
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new Size(800, 26);
            this.AddPrimaryProjectsLinkLabel.AutoSize = true;
            this.AddPrimaryProjectsLinkLabel.LinkColor = Color.DodgerBlue;
            this.AddPrimaryProjectsLinkLabel.Location = new Point(7, 7);
            this.AddPrimaryProjectsLinkLabel.Name = "AddPrimaryProjectsLinkLabel";
            this.AddPrimaryProjectsLinkLabel.Text = "选中格为主控项目";
            this.AddPrimaryProjectsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.AddPrimaryProjectsLinkLabel_LinkClicked);
            this.AddCommonProjectsLinkLabel.AutoSize = true;
            this.AddCommonProjectsLinkLabel.LinkColor = Color.DodgerBlue;
            this.AddCommonProjectsLinkLabel.Location = new Point(127, 7);
            this.AddCommonProjectsLinkLabel.Name = "AddCommonProjectsLinkLabel";
            this.AddCommonProjectsLinkLabel.Text = "选中格为一般项目";
            this.AddCommonProjectsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.AddCommonProjectsLinkLabel_LinkClicked);
            this.DeleteProjectsLinkLabel.AutoSize = true;
            this.DeleteProjectsLinkLabel.LinkColor = Color.DodgerBlue;
            this.DeleteProjectsLinkLabel.Location = new Point(247, 7);
            this.DeleteProjectsLinkLabel.Name = "DeleteProjectsLinkLabel";
            this.DeleteProjectsLinkLabel.Text = "删除项目";
            this.DeleteProjectsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.DeleteProjectsLinkLabel_LinkClicked);
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.ProjectGridView);
            this.DataPanel.Controls.Add(this.BottomPanel);
            this.DataPanel.Controls.Add(this.PositionPanel);
            this.DataPanel.Dock = DockStyle.Fill;
            this.DataPanel.Name = "DataPanel";
            // 
            // JianGDSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 480);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.TopPanel);
            this.MinimizeBox = false;
            this.Name = "JianGDSettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "合格评定批范围设置";
            this.FormClosing += new FormClosingEventHandler(this.JianGDSettingForm_FormClosing);
            this.TopPanel.ResumeLayout(false);
            this.PositionPanel.ResumeLayout(false);
            this.PositionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectGridView)).EndInit();
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.DataPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Panel TopPanel;
        private Button SaveButton;
        private Button ClearButton;
        private Button PartManagerButton;
        private Button FormulaVariablesButton;
        private Panel DataPanel;
        private Panel PositionPanel;
        private TextBox CapacityPositionTextBox;
        private LinkLabel GetCapacityLinkLabel;
        private TextBox TotalColumnTextBox;
        private LinkLabel GetTotalColumnLinkLabel;
        private TextBox MinCheckAmountColumnTextBox;
        private LinkLabel GetMinCheckAmountColumnLinkLabel;
        private TextBox CheckAmountColumnTextBox;
        private LinkLabel GetCheckAmountColumnLinkLabel;
        private TextBox RecordColumnTextBox;
        private LinkLabel GetRecordColumnLinkLabel;
        private TextBox ResultColumnTextBox;
        private LinkLabel GetResultColumnLinkLabel;
        private TextBox PassAmountColumnTextBox;
        private LinkLabel GetPassAmountColumnLinkLabel;
        private Label PartLabel;
        private ComboBox PartComboBox;
        private DataGridView ProjectGridView;
        private DataGridViewTextBoxColumn ProjectGridView_IsPrimary;
        private DataGridViewTextBoxColumn ProjectGridView_Name;
        private DataGridViewTextBoxColumn ProjectGridView_Number;
        private DataGridViewTextBoxColumn ProjectGridView_TotalSetting;
        private DataGridViewTextBoxColumn ProjectGridView_CheckAmountSetting;
        private DataGridViewTextBoxColumn ProjectGridView_RandomSetting;
        private DataGridViewTextBoxColumn ProjectGridView_Formula;
        private Panel BottomPanel;
        private LinkLabel AddPrimaryProjectsLinkLabel;
        private LinkLabel AddCommonProjectsLinkLabel;
        private LinkLabel DeleteProjectsLinkLabel;
    }
}
