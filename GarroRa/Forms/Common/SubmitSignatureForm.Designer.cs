namespace GarroRa.Forms.Common
{
    partial class SubmitSignatureForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.SignatureGridView = new System.Windows.Forms.DataGridView();
            this.bsSubmitTable = new System.Windows.Forms.BindingSource(this.components);
            this.TopPanel = new System.Windows.Forms.Panel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.SaveNotButton = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SignatureGridView_Setting = new System.Windows.Forms.DataGridViewButtonColumn();
            this.SignatureGridView_SettingStauts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignatureGridView_SubmitStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignatureGridView_TableName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.SignatureGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSubmitTable)).BeginInit();
            this.TopPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SignatureGridView
            // 
            this.SignatureGridView.AllowUserToAddRows = false;
            this.SignatureGridView.AllowUserToDeleteRows = false;
            this.SignatureGridView.AutoGenerateColumns = false;
            this.SignatureGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SignatureGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SignatureGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SignatureGridView.ColumnHeadersHeight = 24;
            this.SignatureGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.SignatureGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SignatureGridView_TableName,
            this.SignatureGridView_SubmitStatus,
            this.SignatureGridView_SettingStauts,
            this.SignatureGridView_Setting});
            this.SignatureGridView.DataSource = this.bsSubmitTable;
            this.SignatureGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignatureGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.SignatureGridView.EnableHeadersVisualStyles = false;
            this.SignatureGridView.Location = new System.Drawing.Point(3, 17);
            this.SignatureGridView.Name = "SignatureGridView";
            this.SignatureGridView.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SignatureGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.SignatureGridView.RowHeadersWidth = 21;
            this.SignatureGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.SignatureGridView.RowTemplate.Height = 24;
            this.SignatureGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SignatureGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SignatureGridView.Size = new System.Drawing.Size(628, 401);
            this.SignatureGridView.TabIndex = 0;
            this.SignatureGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.SignatureGridView_CellClick);
            this.SignatureGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.SignatureGridView_CellFormatting);
            // 
            // bsSubmitTable
            // 
            this.bsSubmitTable.Sort = "";
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.SaveButton);
            this.TopPanel.Controls.Add(this.SaveNotButton);
            this.TopPanel.Controls.Add(this.btnCancel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TopPanel.Location = new System.Drawing.Point(0, 421);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(634, 40);
            this.TopPanel.TabIndex = 13;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveButton.ForeColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(526, 6);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(96, 26);
            this.SaveButton.TabIndex = 10;
            this.SaveButton.Text = "提交签章归档";
            this.SaveButton.UseVisualStyleBackColor = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // SaveNotButton
            // 
            this.SaveNotButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveNotButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SaveNotButton.ForeColor = System.Drawing.Color.Black;
            this.SaveNotButton.Location = new System.Drawing.Point(407, 6);
            this.SaveNotButton.Name = "SaveNotButton";
            this.SaveNotButton.Size = new System.Drawing.Size(113, 26);
            this.SaveNotButton.TabIndex = 88;
            this.SaveNotButton.Text = "提交无签章归档";
            this.SaveNotButton.UseVisualStyleBackColor = false;
            this.SaveNotButton.Click += new System.EventHandler(this.SaveNotButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(305, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 26);
            this.btnCancel.TabIndex = 88;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SignatureGridView);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 421);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "提交表格";
            // 
            // SignatureGridView_Setting
            // 
            this.SignatureGridView_Setting.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "签章设置";
            this.SignatureGridView_Setting.DefaultCellStyle = dataGridViewCellStyle3;
            this.SignatureGridView_Setting.HeaderText = "";
            this.SignatureGridView_Setting.Name = "SignatureGridView_Setting";
            this.SignatureGridView_Setting.ReadOnly = true;
            // 
            // SignatureGridView_SettingStauts
            // 
            this.SignatureGridView_SettingStauts.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SignatureGridView_SettingStauts.DataPropertyName = "SettingState";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SignatureGridView_SettingStauts.DefaultCellStyle = dataGridViewCellStyle4;
            this.SignatureGridView_SettingStauts.FillWeight = 199.362F;
            this.SignatureGridView_SettingStauts.HeaderText = "签章设置";
            this.SignatureGridView_SettingStauts.Name = "SignatureGridView_SettingStauts";
            this.SignatureGridView_SettingStauts.ReadOnly = true;
            this.SignatureGridView_SettingStauts.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SignatureGridView_SubmitStatus
            // 
            this.SignatureGridView_SubmitStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SignatureGridView_SubmitStatus.DataPropertyName = "InfoState";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SignatureGridView_SubmitStatus.DefaultCellStyle = dataGridViewCellStyle5;
            this.SignatureGridView_SubmitStatus.FillWeight = 216.6978F;
            this.SignatureGridView_SubmitStatus.HeaderText = "提交状态";
            this.SignatureGridView_SubmitStatus.Name = "SignatureGridView_SubmitStatus";
            this.SignatureGridView_SubmitStatus.ReadOnly = true;
            this.SignatureGridView_SubmitStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SignatureGridView_TableName
            // 
            this.SignatureGridView_TableName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SignatureGridView_TableName.DataPropertyName = "Title";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SignatureGridView_TableName.DefaultCellStyle = dataGridViewCellStyle6;
            this.SignatureGridView_TableName.FillWeight = 10.8349F;
            this.SignatureGridView_TableName.HeaderText = "表格名称";
            this.SignatureGridView_TableName.Name = "SignatureGridView_TableName";
            this.SignatureGridView_TableName.ReadOnly = true;
            this.SignatureGridView_TableName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SignatureGridView_TableName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SubmitSignatureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 461);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TopPanel);
            this.MinimizeBox = false;
            this.Name = "SubmitSignatureForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "提交签章归档";
            this.Shown += new System.EventHandler(this.SubmitSignatureForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.SignatureGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSubmitTable)).EndInit();
            this.TopPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView SignatureGridView;
        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.BindingSource bsSubmitTable;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button SaveNotButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignatureGridView_TableName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignatureGridView_SubmitStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignatureGridView_SettingStauts;
        private System.Windows.Forms.DataGridViewButtonColumn SignatureGridView_Setting;
    }
}
